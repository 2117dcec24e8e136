/*
 * Runs the trim workflow for a caller that passes a file path, an extension code and starting
 * margins as plain values. It keeps an untouched copy of the image beside the file, loads that
 * copy and shows the TrimImage dialog. On OK it overwrites the file at the given path with the
 * cropped result. InitImage fills bi, filePath and extension, which CreateTrimImage needs, and
 * GetTrimSize reads the last dialog's margins afterwards.
 */
using System;
using System.Windows.Interop;
using Imaging = System.Windows.Media.Imaging;

namespace Dorlania.CYTETEC.PrintCreator.PrintControls {
    /// <summary>
    /// Numeric codes that the caller passes as an int. The cast in InitImage accepts any value,
    /// including one not listed here.
    /// </summary>
    public enum EXTENSIONTYPE {
        JPG = 1,
        BMP = 2,
        WMF = 3,
        EMF = 4,
        PNG = 5
    }

    /// <summary>
    /// Return codes of ShowTrimImageDialog. INITERROR means loading failed, and TRIMERROR means
    /// cropping or saving failed.
    /// </summary>
    public enum RETVAL {
        TRIMERROR = -2,
        INITERROR = -1,
        CANCEL = 0,
        SUCCEED = 1
    }

    public class TrimImageMain {
        public int ImageWidth {get; private set; }
        public int ImageHeight {get; private set; }

        /// <summary>
        /// Extension of the backup copy: pic.jpg is kept as pic.TMP2 in the same folder.
        /// </summary>
        private const string ORG_EXT = "TMP2";

        private Imaging.BitmapImage bi;
        private string filePath;
        private string originalFilePath;
        private EXTENSIONTYPE extension;
        private TrimImage trimImageWindow;

        public TrimImageMain() {
        }

        public int GetImageWidth() {
            return this.ImageWidth;
        }

        public int GetImageHeight() {
            return this.ImageHeight;
        }

        /// <summary>
        /// pos 0 to 3 selects the top, bottom, left or right margin in pixels. Any other pos, or no
        /// dialog shown yet, gives -1.
        /// </summary>
        public int GetTrimSize(int pos) {
            if (this.trimImageWindow == null) {
                return -1;
            }

            int ret = -1;
            switch (pos) {
                case 0:
                    ret = this.trimImageWindow.TrimSizeTop;
                    break;

                case 1:
                    ret = this.trimImageWindow.TrimSizeBottom;
                    break;

                case 2:
                    ret = this.trimImageWindow.TrimSizeLeft;
                    break;

                case 3:
                    ret = this.trimImageWindow.TrimSizeRight;
                    break;
            }
            return ret;
        }

        public int ShowTrimImageDialog(IntPtr hwndOwner, string filePath, int extension, int top, int bottom, int left, int right, int originalWidth, int originalHeight) {
            // 画像ファイルの読み込み
            if (this.InitImage(filePath, extension, originalWidth, originalHeight)) {
                // トリミング画像を生成するウィンドウ生成
                this.trimImageWindow = new TrimImage(top, bottom, left, right, this.bi);

                // Sets the native handle as the dialog's owner, since the owner is not a WPF
                // window.
                this.trimImageWindow.ShowInTaskbar = false;
                WindowInteropHelper helper = new WindowInteropHelper(this.trimImageWindow);
                helper.Owner = hwndOwner;
                this.trimImageWindow.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

                // ダイアログ表示
                if (this.trimImageWindow.ShowDialog().GetValueOrDefault()) {
                    // 表示結果がtrueならトリミング画像を出力
                    if (this.CreateTrimImage(this.trimImageWindow.TrimSizeTop,
                                             this.trimImageWindow.TrimSizeBottom,
                                             this.trimImageWindow.TrimSizeLeft,
                                             this.trimImageWindow.TrimSizeRight)) {
                        return (int)RETVAL.SUCCEED;
                    } else {
                        return (int)RETVAL.TRIMERROR;
                    }
                } else {
                    return (int)RETVAL.CANCEL;
                }
            } else {
                return (int)RETVAL.INITERROR;
            }
        }

        /// <summary>
        /// Any exception, such as a missing file, makes this method return false.
        /// </summary>
        public bool InitImage(string filePath, int extension, int originalWidth, int originalHeight) {
            try {
                this.filePath = filePath;
                this.extension = (EXTENSIONTYPE)extension;
                // Only the first call makes the copy. Later calls load the existing copy, so each
                // trim starts again from the untouched image, while filePath holds the last
                // result.
                this.originalFilePath = System.IO.Path.ChangeExtension(this.filePath, ORG_EXT);

                // オリジナルが無ければコピーしておく
                if (!System.IO.File.Exists(this.originalFilePath)) {
                    System.IO.File.Copy(this.filePath, this.originalFilePath);
                }

                // For a declared EMF or WMF type, the copy is opened with System.Drawing, and the
                // method returns false when its content really is EMF or WMF. Other content goes
                // on to load.
                if (this.extension == EXTENSIONTYPE.EMF ||
                    this.extension == EXTENSIONTYPE.WMF) {
                    // 拡張子がEMFかWMFだったら、本当にそうかチェックする
                    bool isEmfOrWmf = false;
                    System.Drawing.Image img = System.Drawing.Image.FromFile(this.originalFilePath);
                    if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Emf) ||
                        img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Wmf)) {
                        isEmfOrWmf = true;
                    }
                    img.Dispose();
                    if (isEmfOrWmf) {
                        return false;
                    }
                }

                this.bi = new Imaging.BitmapImage();
                this.bi.BeginInit();
                // OnLoad decodes the whole file during EndInit, so the copy is not held open.
                // IgnoreImageCache skips any cached image for the same URI, and Freeze makes the
                // bitmap read-only.
                this.bi.CacheOption = Imaging.BitmapCacheOption.OnLoad;
                this.bi.CreateOptions = Imaging.BitmapCreateOptions.IgnoreImageCache;
                this.bi.UriSource = new Uri(this.originalFilePath);
                this.bi.EndInit();
                this.bi.Freeze();

                this.ImageWidth = this.bi.PixelWidth;
                this.ImageHeight = this.bi.PixelHeight;

                return true;
            } catch {
                return false;
            }
        }

        public bool CreateTrimImage(int top, int bottom, int left, int right) {
            try {
                // 切り抜く領域の計算
                int height = this.bi.PixelWidth - left - right;
                int width = this.bi.PixelHeight - top - bottom;

                // トリミングした画像を作成
                Imaging.CroppedBitmap crop = new Imaging.CroppedBitmap(this.bi, new System.Windows.Int32Rect(left, top, height, width));

                // 描画領域作成
                System.Windows.Media.DrawingVisual drawVisual = new System.Windows.Media.DrawingVisual();
                // Redraws the crop at its DIP size into a bitmap of its pixel size and DPI, giving
                // a Pbgra32 result.
                System.Windows.Media.DrawingContext drawContext = drawVisual.RenderOpen();
                drawContext.DrawImage(crop, new System.Windows.Rect(0, 0, crop.Width, crop.Height));
                drawContext.Close();
                Imaging.RenderTargetBitmap destImage = new Imaging.RenderTargetBitmap(crop.PixelWidth, crop.PixelHeight, crop.DpiX, crop.DpiY, System.Windows.Media.PixelFormats.Pbgra32);
                destImage.Render(drawVisual);

                // 保存
                if (this.extension == EXTENSIONTYPE.JPG) {
                    Imaging.JpegBitmapEncoder encoder = new Imaging.JpegBitmapEncoder();
                    encoder.Frames.Add(Imaging.BitmapFrame.Create(destImage));
                    using (System.IO.Stream stream = System.IO.File.Create(this.filePath)) {
                        encoder.Save(stream);
                    }
                } else {
                    Imaging.PngBitmapEncoder encoder = new Imaging.PngBitmapEncoder();
                    encoder.Frames.Add(Imaging.BitmapFrame.Create(destImage));
                    using (System.IO.Stream stream = System.IO.File.Create(this.filePath)) {
                        encoder.Save(stream);
                    }
                }

                return true;
            } catch {
                return false;
            }
        }
    }
}
