/*
 * A checkable thumbnail of one image file inside the capture list window. The constructor copies
 * the file into a GDI+ bitmap so the stream can close, converts it through an HBITMAP into a WPF
 * ImageSource, and shows the file's last write time. A missing file leaves imagePath null and no
 * image. Checking enables the window's remove and export buttons, and unchecking disables them
 * once nothing remains checked. Both then select and focus the matching item in the parent
 * ListBox.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Runtime.InteropServices;

using DrawingImage = System.Drawing.Image;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCCheckImage.xaml の相互作用ロジック
    /// </summary>
    public partial class UCCheckImage : UserControl
    {
        /// <summary>
        /// Set only when the file exists. FocusInListBox matches items by this path, so two items
        /// with the same path both select the first one.
        /// </summary>
        public string imagePath { get; private set; }
        private CaptureListWindow captureListWindow;

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public UCCheckImage(CaptureListWindow w, string ImageFilePath)
        {
            this.InitializeComponent();
            
            if (File.Exists(ImageFilePath))
            {
                this.imagePath = ImageFilePath;

                //GDI+形式の画像を作る
                DrawingImage img = null;

                // Copying into a new Bitmap inside these using blocks lets the stream and the
                // loaded image be released, so the file is not held open by the displayed image.
                using (FileStream objStream = new FileStream(this.imagePath, FileMode.Open, FileAccess.Read))
                {
                    using (DrawingImage loaded = DrawingImage.FromStream(objStream))
                    {
                        img = new System.Drawing.Bitmap(loaded);
                    }
                    objStream.Close();
                }

                if (img != null)
                {
                    //Bitmapに変換して
                    var bmp = new System.Drawing.Bitmap(img);

                    //ハンドルを渡して
                    var hbmp = bmp.GetHbitmap();

                    ImageSource source;
                    // The handle is freed right after conversion, because GDI does not release it
                    // on its own.
                    source = Imaging.CreateBitmapSourceFromHBitmap(hbmp, IntPtr.Zero, Int32Rect.Empty,
                                                  BitmapSizeOptions.FromEmptyOptions());

                    DeleteObject(hbmp);

                    //画像が残ると次に使えないのでDispose()

                    img.Dispose();
                    //WPFの表示領域に設定
                    this.img.Source = source;
                    // The thumbnail height is fixed at 120 px for every item.
                    this.img.Height = 120;

                    DateTime captureDateTime = File.GetLastWriteTime(this.imagePath);

                    // The format string puts a full-width space on each side of the timestamp.
                    this.textBlock_date.Text = captureDateTime.ToString("\u3000yyyy/MM/dd HH:mm\u3000");

                }
            }

            // The owner is stored even when the file is missing, because the check handlers need
            // it.
            this.captureListWindow = w;
        }

        ~UCCheckImage()
        {
        }

        private void CheckBoxBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the border toggles the box. An indeterminate (null) state becomes checked.
            if (this.CheckBoxImage.IsChecked == true)
                this.CheckBoxImage.IsChecked = false;
            else
                this.CheckBoxImage.IsChecked = true;
        }

        private void CheckBoxImage_Checked(object sender, RoutedEventArgs e)
        {
            // Any check enables both buttons without counting how many items are checked.
            this.captureListWindow.RecommendedButtons.buttonRemove.IsEnabled = true;
            this.captureListWindow.RecommendedButtons.buttonExport.IsEnabled = true;
            FocusInListBox();
        }

        private void CheckBoxImage_Unchecked(object sender, RoutedEventArgs e)
        {
            // The buttons are disabled only when the window reports no checked images left.
            if (this.captureListWindow.GetCheckedImageCount() == 0)
            {
                this.captureListWindow.RecommendedButtons.buttonRemove.IsEnabled = false;
                this.captureListWindow.RecommendedButtons.buttonExport.IsEnabled = false;
            }
            FocusInListBox();
        }

        private void FocusInListBox()
        {
            // A null parent skips the search. A parent that is not a ListBox throws on this cast,
            // and each item in the list must also be a UCCheckImage.
            ListBox itemlist = (ListBox)this.Parent;
            if (itemlist != null)
            {
                for (var index = 0; index < itemlist.Items.Count; index++)
                {
                    var item = (UCCheckImage)itemlist.Items[index];
                    if (this.imagePath == item.imagePath)
                    {
                        // Selects and focuses the first item whose path matches, then stops
                        // searching.
                        itemlist.SelectedIndex = index;
                        item.Focus();
                        return;
                    }
                }
            }
        }
    }
}
