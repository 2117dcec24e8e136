/*
 * Displays a print ID and its formatted expiry through a view model bound as the DataContext, and
 * gives buttons to copy the ID, show it as a QR code, open help or close. Callers set SprInfo and
 * IsLicenseValid after construction, and both write through to the view model. Closing sets
 * DialogResult to true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader {
  public partial class SprUploadCompletedWindow : BaseWindow {
    /// <summary>
    /// Created by the field initializer, so it already exists when the constructor assigns
    /// DataContext.
    /// </summary>
    private SprUploadCompletedWindowViewModel viewModel = new SprUploadCompletedWindowViewModel();
    private SprFileInfo sprInfo;

    public SprUploadCompletedWindow() {
      this.InitializeComponent();
      this.DataContext = this.viewModel;
    }

    public SprFileInfo SprInfo {
      get { return this.sprInfo; }
      set {
        this.sprInfo = value;
        // A null value is stored, but the view model keeps its previous PrintId and ExpDatetime.
        if (this.sprInfo != null) {
          this.viewModel.PrintId = this.sprInfo.PrintId;
          this.viewModel.ExpDatetime = GlobalMethod.GetExpDatetimeString(this.sprInfo.ExpDatetime);
        }
      }
    }

    /// <summary>
    /// Has no backing field; the value lives only in the view model.
    /// </summary>
    public bool IsLicenseValid {
      get { return this.viewModel.IsLicenseValid; }
      set { this.viewModel.IsLicenseValid = value; }
    }

    private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e) {
      try {
        System.Diagnostics.Process.Start(e.Uri.AbsoluteUri);
      }
      catch (System.Exception ex) {
        // Any failure to start the link is shown to the user with the exception text instead of
        // propagating.
        MessageBox.Show(this, ex.Message, Properties.Resources.APPLICATION_NAME);
      }
    }

    private void buttonCopyPrintId_Click(object sender, RoutedEventArgs e) {
      // Clipboard.Clear and SetText can throw when another process holds the clipboard open; the
      // catch turns that into the retry advice instead of an unhandled exception.
      try {
        Clipboard.Clear();
        // When PrintId is null the clipboard is still cleared, but no confirmation is shown.
        if (this.viewModel.PrintId != null) {
          Clipboard.SetText(this.viewModel.PrintId);
          MessageBox.Show(this, "プリントID をコピーしました。\n任意の場所に貼り付けて使用してください。", Properties.Resources.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
      }
      catch {
        string message = "プリントID のコピーに失敗しました。\n" +
                         "お使いのパソコンでコピー操作を監視するソフトが動作していると、このメッセージが表示されることがあります。\n" +
                         "該当するソフトを一旦終了するか、何度かコピー操作を試みてください。";
        MessageBox.Show(this, message, Properties.Resources.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    private void buttonShowQRCode_Click(object sender, RoutedEventArgs e) {
      var printId = this.viewModel.PrintId;
      if (printId == null) return;

      // Owner plus CenterOwner centres the QR window over this one, and ShowDialog blocks until it
      // closes.
      var win = new QRCodeWindow() { PrintId = printId, Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner };
      win.ShowDialog();
    }

    private void buttonClose_Click(object sender, RoutedEventArgs e) {
      // Setting DialogResult on a window opened with ShowDialog closes it and returns true to the
      // caller.
      this.DialogResult = true;
    }

    private void helpButton_Click(object sender, RoutedEventArgs e) {
      Help.ShowHelp("0817");
    }
  }
}
