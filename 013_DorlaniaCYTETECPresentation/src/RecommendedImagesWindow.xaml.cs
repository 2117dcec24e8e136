/*
 * Shows the image files supplied by the owning CaptureListWindow as a thumbnail list beside a
 * large preview, and copies the previewed image into that window's capture folder and list. The
 * constructor loads each path into a ThumbnailImage, keeps only those that decode, and previews
 * the first. Selection changes then keep MainImage and NowShowingImage in step, and AddCaptureList
 * copies the file that NowShowingImage points to. A window-message hook added once the native
 * window exists blocks minimizing.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using Dorlania.CYTETEC.Presentation;
using Dorlania.CYTETEC.Presentation.Classes;
using System.Windows.Ink;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// RecommendedImagesWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class RecommendedImagesWindow : Window
    {
        //最小化ボタンを無効（ボタンが消えるわけではなく、グレーとなる）
        private const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// Only the upper bits of a WM_SYSCOMMAND wParam identify the command, so the low four bits
        /// are masked off before comparing.
        /// </summary>
        private const int SC_MASK = 0xFFF0;
        private const int SC_MINIMIZE = 0xF020;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RecommendedImagesWindow(CaptureListWindow w)
        {
            InitializeComponent();

            this.ParentCaptureWindow = w;
            this.Owner = w;

            // The list box is built in code and only placed in the panel when at least one image
            // loaded.
            ListBox ThumbnailListBox = new ListBox();
            ThumbnailListBox.Style = this.FindResource("ThumbnailStyle") as Style;

            RecommendedImagesWindow.ThumbnailImage item;
            foreach( string file in this.ParentCaptureWindow.GetRecommendImageFilePathList())
            {
                item = new RecommendedImagesWindow.ThumbnailImage(file);
                // Files that fail to decode are skipped without any message.
                if (item.IsInitSuccess)
                {
                    ThumbnailListBox.Items.Add(item);
                }
            }

            if (ThumbnailListBox.Items.Count > 0)
            {
                this.ImageListStackPanel.Children.Add(ThumbnailListBox);

                ThumbnailListBox.SelectedIndex = 0;
                // The first item is shown by hand because the selection handler is attached only
                // after SelectedIndex is set, so it does not fire for this first selection.
                this.MainImage.Source = ((Image)ThumbnailListBox.Items[ThumbnailListBox.SelectedIndex]).Source;
                this.NowShowingImage = (ThumbnailImage)ThumbnailListBox.Items[ThumbnailListBox.SelectedIndex];

                this.NowShowingImage.Focusable = true;
                this.NowShowingImage.Focus();
                ThumbnailListBox.SelectionChanged += new SelectionChangedEventHandler(ThumbnailListBox_SelectionChanged);
            }
            else
            {
                // With no thumbnails the panel stays empty, MainImage has no source and
                // NowShowingImage stays null.
                this.IsInitSuccess = false;
            }
        }

        /// <summary>
        /// サムネイルのリストボックス項目の選択状態が変更したときに呼び出されます
        /// </summary>
        public void ThumbnailListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox list = (ListBox)sender;

            // SelectedItem is null when the selection is cleared; the preview then keeps showing
            // the last image.
            if((Image)list.SelectedItem != null)
            {
                this.MainImage.Source = ((Image)list.SelectedItem).Source;
                this.NowShowingImage = (ThumbnailImage)list.SelectedItem;
            }
        }

        public void AddCaptureList()
        {
            if (this.ParentCaptureWindow.IsOverMaxImageCount())
            {
                // The limit shown in the text is the literal 20, separate from whatever
                // IsOverMaxImageCount checks.
                var message = string.Format("保存できるキャプチャ画像の上限は{0}枚です。", 20) + Environment.NewLine + "先にキャプチャ画像リストから削除してください。";

                MessageBoxEx.Show(null, message, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
                return;
            }

            string message2 = string.Empty;
            try
            {
                var captureDateTime = DateTime.Now;
                // The name is the capture time as yyMMdd_HHmmssfff followed by S and .png.
                // Millisecond precision keeps names apart unless two copies land in the same
                // millisecond, in which case the earlier file is overwritten.
                var path = Path.Combine(this.ParentCaptureWindow.GetCaptureFolderPath(), string.Format("{0}{1}{2}", captureDateTime.ToString("yyMMdd_HHmmssfff"), 'S', ".png"));

                File.Copy(this.NowShowingImage.path, path, true);
                // File.Copy carries over the source's last write time, so it is reset to the
                // moment of capture.
                File.SetLastWriteTime(path, captureDateTime);

                // The path joins the list only after the copy succeeded; any exception here or
                // above is reported by the single failure message.
                this.ParentCaptureWindow.AddImageList(path);

                message2 = "表示中の画像をキャプチャ画像リストに追加しました。";
                
                MessageBoxEx.Show(this, message2, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
            }
            catch
            {
                message2 = "キャプチャ画像リストに追加できませんでした。";
                
                MessageBoxEx.Show(this, message2, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            HwndSource hwndSource = (HwndSource)PresentationSource.FromVisual(this);
            // The HWND only exists from OnSourceInitialized on, so the hook cannot be added
            // earlier, for example in the constructor.
            hwndSource.AddHook(WndHookProc);
        }

        private IntPtr WndHookProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SYSCOMMAND)
            {
                int param = wParam.ToInt32();
                int type = param & SC_MASK;

                switch (type)
                {
                    case SC_MINIMIZE:
                        // Marking the message handled stops the minimize; every other system
                        // command passes through to normal processing.
                        handled = true;
                        break;
                    default:
                        break;
                }
            }

            return IntPtr.Zero;
        }

        public CaptureListWindow ParentCaptureWindow;
        public bool IsInitSuccess = true;
        public ThumbnailImage NowShowingImage;

        public class ThumbnailImage : System.Windows.Controls.Image
        {
            public string path;
            public bool IsInitSuccess = true;

            public ThumbnailImage(string ImagePath)
            {
                if (File.Exists(ImagePath))
                {
                    MemoryStream stream = null;

                    try
                    {
                        // Reading all bytes first means the file itself is not kept open.
                        // WriteableBitmap copies the decoded pixels, so the stream can be closed
                        // straight away.
                        stream = new MemoryStream(File.ReadAllBytes(ImagePath));
                        WriteableBitmap bitmap = new WriteableBitmap(BitmapFrame.Create(stream));

                        stream.Close();
                        stream = null;

                        this.path = ImagePath;
                        this.Source = bitmap;
                        this.Height = 160;
                        // The width keeps a 40:27 box at 160 high, about 237 units wide.
                        this.Width = (160d / 27) * 40;
                    }
                    catch
                    {
                        this.IsInitSuccess = false;

                        if (stream != null)
                        {
                            stream.Close();
                            stream = null;
                        }
                    }
                }
            }
        }
    }
}
