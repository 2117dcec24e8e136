/*
 * Shows a custom modal message box modelled on the WPF MessageBox. The constructor fills in the
 * title from the application name resource, the message and the button captions. It then calls
 * visibleIcon to pick the icon bitmap and visibleButton to show the button set and mark the Enter
 * and Esc buttons. A click on any button bubbles to StackPanel_Click, which records the choice in
 * AnswerButton and sets DialogResult, so the caller reads AnswerButton after ShowDialog returns.
 * When InitializePresentation.AppClass.isLoaed is true, the constructor asks flashEnable to
 * disable the owner's flash control, and only the Cancel button asks to enable it again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ControlClass = Dorlania.CYTETEC.Common.Object.Control;
using Dorlania.CYTETEC.Presentation.Properties;
using System.Drawing;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using Dorlania.CYTETEC.Common.Object;
using Dorlania.CYTETEC.Common.FlashLoader;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// メッセージボックス
    /// </summary>
    public partial class MessageBoxWindow : Window
    {
        #region 構造体
        /// <summary>
        /// ボタンテキスト
        /// </summary>
        public struct DefaultButtonText
        {
            /// <summary>
            /// OK
            /// </summary>
            public const String Ok = "OK";
            /// <summary>
            /// はい
            /// </summary>
            public const String Yes = "はい";
            /// <summary>
            /// いいえ
            /// </summary>
            public const String No = "いいえ";
            /// <summary>
            /// キャンセル
            /// </summary>
            public const String Cancel = "キャンセル";
            /// <summary>
            /// 再試行
            /// </summary>
            public const String additional = "再試行";
        }
        /// <summary>
        /// イメージ
        /// </summary>
        private struct imageList
        {
            /// <summary>
            /// クエッション
            /// </summary>
            public const String Question = "Question";
            /// <summary>
            /// とりあえず参照
            /// </summary>
            public const String Information = "Information";
            /// <summary>
            /// ウォーニング
            /// </summary>
            public const String Warning = "Warning";
            /// <summary>
            /// エラー
            /// </summary>
            public const String Error = "Error";
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// メッセージボタンを取得
        /// </summary>
        public MessageBoxResult AnswerButton { get; private set; }
        #endregion

        #region フィールド
        /// <summary>
        /// Button layout chosen by the caller; visibleButton reads it once, from the constructor.
        /// </summary>
        private MessageBoxButton messageButton;
        /// <summary>
        /// Read by visibleIcon to pick the bitmap.
        /// </summary>
        private MessageBoxImage messageImage;
        /// <summary>
        /// Preferred Enter button, used only for the OKCancel, YesNo and YesNoCancel layouts; a
        /// value that matches no shown button falls back to Cancel, or to No in YesNo.
        /// </summary>
        private MessageBoxResult defaultButton;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="messageButton">表示したいボタン</param>
        /// <param name="messageImage">表示したい画像</param>
        /// <param name="defaultButton">デフォルトボタン</param>
        /// <param name="okButtonText">OKボタンテキスト</param>
        /// <param name="yesButtonText">Yesボタンテキスト</param>
        /// <param name="noButtonText">Noボタンテキスト</param>
        /// <param name="canselButtonText">キャンセルボタンテキスト</param>
        public MessageBoxWindow(String message = "", 
            MessageBoxButton messageButton = MessageBoxButton.OK,
            MessageBoxImage messageImage = MessageBoxImage.None,
            MessageBoxResult defaultButton = MessageBoxResult.Cancel,
            String okButtonText = DefaultButtonText.Ok,
            String yesButtonText = DefaultButtonText.Yes,
            String noButtonText = DefaultButtonText.No,
            String canselButtonText = DefaultButtonText.Cancel,
            String additionalButtonText = "")
        {
            // Must run first, because every following line writes to controls that
            // InitializeComponent creates.
            InitializeComponent();
            this.textBlockTitle.Text = Properties.Resources.APPLICATION_NAME;
            this.messageButton = messageButton;
            this.messageImage = messageImage;
            this.textBlockMessage.Text = message;
            // The underscore marks the next letter as the access key, so "OK" becomes "OK(_O)" and
            // Alt+O presses it; the underscore itself is not drawn.
            this.buttonOk.Content = okButtonText + "(_O)";
            this.buttonYes.Content = yesButtonText + "(_Y)";
            this.buttonNo.Content = noButtonText + "(_N)";
            this.buttonCancel.Content = canselButtonText + "(_C)";

            // An empty or null caption leaves Content null, which visibleButton reads as the
            // signal not to show the extra button; otherwise, for example, "再試行" becomes
            // "再試行(_R)".
            this.buttonadditional.Content = String.IsNullOrEmpty(additionalButtonText) == true ? null :additionalButtonText + "(_R)";
            this.defaultButton = defaultButton;
            
            
            // Runs only when isLoaed is true, and flashEnable has an effect only if Owner is
            // already set.
            if (InitializePresentation.AppClass.isLoaed == true) flashEnable(false);
            visibleIcon();
            visibleButton();
        }
        #endregion
        #region メソッド

        /// <summary>
        /// 画面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// ウィンドウ移動処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove must be called while the left button is down, which holds inside this
            // handler, so dragging the grid moves the window.
            DragMove();
        }

        /// <summary>
        /// FlashControlをEnableにするか、Disableにするが(Falseが出来ない)
        /// その後にOwnerがnullで無ければ(nullだと落ちます)
        /// あ、GetVisualChild<UCFlashControl>でOnwerがnullだと落ちるから
        /// メインページからメッセージボックスを開かないといけない
        /// ・・・
        /// MessageBoxExであった、無視でｏｋです
        /// ・・・
        /// あ、flash関数使うからEnable絶対にfalseにしなきゃいけんくなったｗ
        /// </summary>
        /// <param name="isEnable"></param>
        private void flashEnable(Boolean isEnable)
        {
            // Without an owner there is no visual tree to search, so the call does nothing.
            if (Owner != null)
            {
                // Searches the owner's visual tree for a UCFlashControl; a null result leaves
                // everything unchanged.
                UCFlashControl flashControl = ControlClass.GetVisualChild<UCFlashControl>(Owner);

                if (flashControl != null) flashControl.IsEnabled = isEnable;
            }
        }

        /// <summary>
        /// アイコン画像表示
        /// </summary>
        private void visibleIcon()
        {
            Bitmap icon = null;
            // In the WPF enum, Asterisk, Exclamation and Hand share their values with Information,
            // Warning and Error, so those names are covered too; None or any other value leaves
            // icon null and shows no image.
            switch (this.messageImage)
            {
                case MessageBoxImage.Question:
                    icon = Properties.Resources.Question;
                    break;

                case MessageBoxImage.Asterisk:
                    icon = Properties.Resources.Information;
                    break;

                case MessageBoxImage.Exclamation:
                    icon = Properties.Resources.Warning;
                    break;

                case MessageBoxImage.Hand:
                    icon = Properties.Resources.Error;
                    break;
            }

            if (icon != null)
            {
                // Converts the GDI+ bitmap to a WPF BitmapSource through an HBITMAP handle,
                // because Image.Source cannot take a System.Drawing.Bitmap directly.
                BitmapSource bitmap = Imaging.CreateBitmapSourceFromHBitmap(icon.GetHbitmap(), System.IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                this.imageIcon.Source = bitmap;
            }
        }

        /// <summary>
        /// ボタン表示
        /// </summary>
        private void visibleButton()
        {
            // Only the buttons of the chosen layout are set Visible here; the others keep the
            // visibility given in the XAML.
            switch (this.messageButton)
            {
                case MessageBoxButton.OK:
                    this.buttonOk.Visibility = Visibility.Visible;
                    // IsDefault makes Enter press this button.
                    this.buttonOk.IsDefault = true;
                    break;

                case MessageBoxButton.OKCancel:
                    this.buttonOk.Visibility = Visibility.Visible;
                    this.buttonCancel.Visibility = Visibility.Visible;
                    // Example: OKCancel with the constructor default Cancel makes Cancel the Enter
                    // button; passing OK moves it to OK.
                    if (this.defaultButton == MessageBoxResult.OK)
                    {
                        this.buttonOk.IsDefault = true;
                    }
                    else
                    {
                        this.buttonCancel.IsDefault = true;
                    }
                    // IsCancel makes Esc press Cancel, which then records Cancel in
                    // StackPanel_Click.
                    this.buttonCancel.IsCancel = true;
                    break;

                // This layout has no IsCancel button, so Esc presses nothing; any default other
                // than Yes, including the constructor's Cancel, makes No the Enter button.
                case MessageBoxButton.YesNo:
                    this.buttonYes.Visibility = Visibility.Visible;
                    this.buttonNo.Visibility = Visibility.Visible;
                    if (this.defaultButton == MessageBoxResult.Yes)
                    {
                        this.buttonYes.IsDefault = true;
                    }
                    else
                    {
                        this.buttonNo.IsDefault = true;
                    }
                    break;

                case MessageBoxButton.YesNoCancel:
                    this.buttonYes.Visibility = Visibility.Visible;
                    this.buttonNo.Visibility = Visibility.Visible;
                    this.buttonCancel.Visibility = Visibility.Visible;
                    if (this.defaultButton == MessageBoxResult.No)
                    {
                        this.buttonNo.IsDefault = true;
                    }
                    else if (this.defaultButton == MessageBoxResult.Yes)
                    {
                        this.buttonYes.IsDefault = true;
                    }
                    else
                    {
                        this.buttonCancel.IsDefault = true;
                    }

                    this.buttonCancel.IsCancel = true;
                    break;

                // Any other MessageBoxButton value is shown as a plain OK box.
                default:
                    this.buttonOk.Visibility = Visibility.Visible;
                    this.buttonOk.IsDefault = true;
                    break;
            }

            // Content is null only when the constructor got an empty extra caption.
            if (this.buttonadditional.Content != null)
            {
                this.buttonadditional.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// ボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StackPanel_Click(object sender, RoutedEventArgs e)
        {
            // Receives the Click bubbling up from any button inside the panel; OriginalSource
            // tells which button it was.
            if (e.OriginalSource is Button)
            {
                Button button = e.OriginalSource as Button;

                if (button == this.buttonOk)
                {
                    this.AnswerButton = MessageBoxResult.OK;
                }
                else if (button == this.buttonYes)
                {
                    this.AnswerButton = MessageBoxResult.Yes;
                }
                else if (button == this.buttonNo)
                {
                    this.AnswerButton = MessageBoxResult.No;
                }
                else if (button == this.buttonadditional)
                {
                    // The extra button reports None, the same value AnswerButton holds before any
                    // click.
                    this.AnswerButton = MessageBoxResult.None;
                }
                else if (button == this.buttonCancel)
                {
                    // Only this branch re-enables the flash control, and only while isLoaed is
                    // true.
                    this.AnswerButton = MessageBoxResult.Cancel;
                    //put focus to flash because flash receive key event
                    if (InitializePresentation.AppClass.isLoaed == true) flashEnable(true);
                }

                // Setting DialogResult closes a window opened with ShowDialog and makes ShowDialog
                // return true; it is set for every button, so the answer is found only in
                // AnswerButton.
                this.DialogResult = true;
            }
        }
        #endregion
    }
}
