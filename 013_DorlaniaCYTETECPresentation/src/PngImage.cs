/*
 * Produces numbered marker icons for coordinate capture from a single PNG embedded in the
 * assembly. The constructor extracts that resource into a fresh temporary work folder and makes
 * sure the output folder exists. MakeIcons must run after it: it copies the plain image out as
 * 0.png and draws the numbers 1 to 20 in a white circle on copies of it. Each output path is
 * recorded in the static CaptureIconsDictionary under its number, which CapturePngPath,
 * ZeroCapturePngPath and IsIcon0Exist read. LoadIconImage separately scales any image file to a
 * 32x32 WPF image, and the finalizer removes the extracted work files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows;

using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Interop;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// PNG画像の処理を管理するクラス
    /// </summary>
    internal class PngImage
    {
        #region CaptureIconに関する公開メソッド・プロパティ

        /// <summary>
        /// ゼロ回答アイコンのパスを返す
        /// </summary>
        public static string ZeroCapturePngPath
        {
            get
            {
                // Gives an empty string until some instance's MakeIcons has registered icon 0.
                return PngImage.CapturePngPath(0);
            }
        }

        /// <summary>
        /// 指定番号のアイコン画像のパスを返す
        /// </summary>
        /// <param name="n"></param>
        /// <returns>アイコン画像のパス。取得できなかった場合には空文字</returns>
        public static string CapturePngPath(int n)
        {
            // path stays empty when the dictionary is null or empty, or has no entry for n, so
            // callers get "" rather than null.
            string path = "";
            string _path = "";


            if ((CaptureIconsDictionary != null)
                && (CaptureIconsDictionary.Count() > 0)
                && (CaptureIconsDictionary.TryGetValue(n, out _path)))
            {
                path = _path;
            }

            return path;
        }

        #endregion

        /// <summary>
        /// PNG画像の処理を行うクラス コンストラクタ
        /// </summary>
        /// <param name="OrgResourcePngName">生成元PNG画像ファイル名</param>
        /// <param name="OutputFolderPath">画像出力フォルダ</param>
        public PngImage(string OrgResourcePngName, string OutputFolderPath)
        {

            // The dictionary is static and shared by all instances. It is only created here when
            // still null, so icons registered by earlier instances are kept.
            if (CaptureIconsDictionary == null)
            {
                CaptureIconsDictionary = new Dictionary<int, string>();
            }

            // If either argument is empty, nothing is prepared and the three path fields stay
            // null.
            if ((!string.IsNullOrEmpty(OrgResourcePngName)) && (!string.IsNullOrEmpty(OutputFolderPath)))
            {

                // Any failure in here is swallowed and leaves the remaining fields unset. For
                // example, a missing resource yields a null stream, and the Bitmap constructor
                // throws before orgPngPath is assigned.
                try
                {

                    //一時作業フォルダ作成
                    workFolderPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName().Replace(".", ""));
                    // GetRandomFileName with its dot removed gives a new subfolder name under the
                    // user's temp folder, so each instance works in its own folder.
                    System.IO.Directory.CreateDirectory(workFolderPath);

                    // リソースファイルをテンポラリに読み込む
                    System.Reflection.Assembly thisExe;
                    thisExe = System.Reflection.Assembly.GetExecutingAssembly();

                    // The manifest name is the resource namespace prefix followed by the given
                    // file name. For example, "x.png" is looked up as
                    // Dorlania.CYTETEC.Presentation.Resources.x.png.
                    string resourceName = string.Format("Dorlania.CYTETEC.Presentation.Resources.{0}", OrgResourcePngName);

                    using (System.IO.Stream data = thisExe.GetManifestResourceStream(resourceName))
                    {
                        using (Bitmap bmp = new Bitmap(data))
                        {
                            // The decoded bitmap is written under the resource's file name.
                            // orgPngPath is the source every icon is later copied from.
                            orgPngPath = System.IO.Path.Combine(workFolderPath, OrgResourcePngName);
                            bmp.Save(orgPngPath);
                            bmp.Dispose();
                        }

                        data.Dispose();
                    }

                    outputFolderPath = OutputFolderPath;
                    if (!System.IO.Directory.Exists(outputFolderPath))
                    {
                        System.IO.Directory.CreateDirectory(outputFolderPath);
                    }
                }
                catch
                {
                    // 発生したとしても問題なし
                }
            }
        }

        /// <summary>
        /// クラス破棄時処理
        /// </summary>
        ~PngImage()
        {
            // Runs when the object is garbage collected, at no fixed time. The non-recursive
            // Directory.Delete succeeds only once MakeIcons has removed its own work files.
            // Errors, including null paths left by a failed constructor, are ignored.
            try
            {
                // 一時ファイル削除
                System.IO.File.Delete(orgPngPath);
                System.IO.Directory.Delete(workFolderPath);
            }
            catch
            {
            }

        }

        /// <summary>
        /// 32ピクセルに縮小されたアイコンを読み込み、ビットマップソースとして返す。
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>縮小されたビットマップソースの画像。取り出せなかった場合にはnull</returns>
        public static System.Windows.Media.ImageSource LoadIconImage(string fileName)
        {
            // Any failure, such as a missing or unreadable file, yields null instead of an
            // exception.
            BitmapSource source = null;

            try
            {
                using (System.Drawing.Bitmap originalBitmap = new System.Drawing.Bitmap(fileName))
                {
                    // The source is stretched to fill 32x32 whatever its aspect ratio, so a 64x32
                    // image is squeezed to half its width.
                    using (System.Drawing.Bitmap squareBitmap = new System.Drawing.Bitmap(IconSize, IconSize))
                    {
                        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(squareBitmap))
                        {
                            g.DrawImage(originalBitmap, new System.Drawing.Rectangle(0, 0, IconSize, IconSize));
                            // GetHbitmap creates a GDI handle that the garbage collector does not
                            // track. The finally block frees it with DeleteObject even when the
                            // conversion fails.
                            IntPtr hBitmap = squareBitmap.GetHbitmap();

                            try
                            {
                                // Int32Rect.Empty takes the whole bitmap, and the size option
                                // keeps the result at 32x32.
                                source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                                    hBitmap,
                                    IntPtr.Zero,
                                    Int32Rect.Empty,
                                    BitmapSizeOptions.FromWidthAndHeight(IconSize, IconSize));
                            }
                            catch
                            {
                                source = null;
                            }
                            finally
                            {
                                DeleteObject(hBitmap);
                            }
                            g.Dispose();
                        }

                        squareBitmap.Dispose();
                    }
                }
            }
            catch
            {
                source = null;
            }
            return source;
        }

        /// <summary>
        /// 一時ファイルに保存されているアイコン0の画像が存在するかどうか
        /// </summary>
        /// <returns></returns>
        public static bool IsIcon0Exist()
        {
            // ZeroCapturePngPath is never null here, so File.Exists decides the result.
            // File.Exists("") is false, so this returns false until MakeIcons has run.
            return ((ZeroCapturePngPath != null) && System.IO.File.Exists(ZeroCapturePngPath));
        }
        
    
        /// <summary>
        /// 座標取得用のアイコンを作る
        /// 1,～20,は○＋数字
        /// 0.はゼロ回答アイコン
        /// </summary>
        public void MakeIcons()
        {
            // 一時用途でのファイル名
            string resultImagePath = string.Empty;            
            // Copies into the work folder do not overwrite, so a second run into the same work
            // folder throws once 0.png already exists there; copies to the output folder overwrite.
            string workOrgImagePath = System.IO.Path.Combine(workFolderPath, "0.png");
            string outputImageFileName = string.Empty;
            
            // Needs the constructor to have set orgPngPath and workFolderPath. If either is null,
            // this copy throws and no icon is registered.
            System.IO.File.Copy(orgPngPath, workOrgImagePath);            
            
            // ゼロ回答アイコンファイルを出力先にコピー
            outputImageFileName = System.IO.Path.Combine(outputFolderPath, System.IO.Path.GetFileName(workOrgImagePath));
            // The output copy of 0.png overwrites any existing file of that name in the output
            // folder.
            System.IO.File.Copy(workOrgImagePath, outputImageFileName, true);                    
            string existingPath;
            // TryGetValue keeps the first path registered for each number. A later instance
            // writing to another output folder therefore leaves the dictionary pointing at the
            // earlier folder's files.
            if (!CaptureIconsDictionary.TryGetValue(0, out existingPath))
            {                
                CaptureIconsDictionary.Add(0, outputImageFileName);
            }
            
            // 作業用ゼロ回答アイコンファイルに「○＋数字」を描く
            for (int i = 1; i <= 20; ++i)
             {

                resultImagePath = System.IO.Path.Combine(workFolderPath, string.Format("{0}.png", i));

                // 出力用パスを再作成
                outputImageFileName = System.IO.Path.Combine(outputFolderPath, System.IO.Path.GetFileName(resultImagePath));

                // 画像にテキストを描画する
                DrawStringOnPng(workOrgImagePath, resultImagePath, 
                    ConvertDigitToWideString(i),
                    Color.Red, new Font("Arial", 9), Brushes.White);

                // 描画したPNG画像を出力先にコピー
                System.IO.File.Copy(resultImagePath, outputImageFileName, true);
                
                // 配列番号にその数のパスを書き込む
                if (!CaptureIconsDictionary.TryGetValue(i, out existingPath))
                {
                    CaptureIconsDictionary.Add(i, outputImageFileName);
                }

                // 作業用ファイルを削除
                File.Delete(resultImagePath);
             }

            // Once 0.png is removed, the work folder holds only the extracted source, which the
            // finalizer deletes before removing the folder.
            File.Delete(workOrgImagePath);

        }


        /// <summary>
        /// PNG画像へのテキスト描画
        /// </summary>
        /// <param name="OrgPngPath">処理を行うもとのPNG画像ファイルパス</param>
        /// <param name="OutputPngPath">出力先PNG画像ファイルパス</param>
        /// <param name="OverrapStr">描画する文字</param>
        /// <param name="TextColor">描画文字色</param>
        /// <param name="TextFont">描画文字のフォント</param>
        /// <param name="backGroundRectColor">埋め込み指定用丸枠のブラシ</param>
        private void DrawStringOnPng(string OrgPngPath, string OutputPngPath,
            string OverrapStr, Color TextColor, Font TextFont, Brush backGroundRectColor)
        {

            // A missing source returns without writing OutputPngPath.
            if (!System.IO.File.Exists(OrgPngPath) ) 
            {
                return;
            }

            // The bitmap is opened from a temporary copy because GDI+ keeps the opened file
            // locked. This copy does not overwrite, so a leftover _tmp file makes it throw.
            string tmpPath = OutputPngPath + "_tmp";
            System.IO.File.Copy(OrgPngPath, tmpPath);

            using (Bitmap layerUnderBitmap = new Bitmap(tmpPath))
            {
                using (Graphics g = Graphics.FromImage(layerUnderBitmap))
                {
                    // 文字位置 高さの大きい方を丸枠＋中心に
                    StringFormat stringFormat = new StringFormat();
                    // The text is measured with the bitmap width as its layout width.
                    SizeF strMeasuredSize = g.MeasureString(OverrapStr, TextFont, layerUnderBitmap.Width, stringFormat);

                    float rectSize;
                    float notLongSide;
                    RectangleF rect;
                    // The sides are compared after truncating to hundredths, and the longer side
                    // becomes the circle's diameter. For example, a measured 20.5 x 14.2 takes the
                    // wide branch with a circle 20.5 across.
                    if ((int)(strMeasuredSize.Width * 100) > (int)(strMeasuredSize.Height * 100))
                    {
                        // 横長
                        rectSize = strMeasuredSize.Width;
                        notLongSide = strMeasuredSize.Height;
                        // The circle sits flush in the top-right corner; on a 32-pixel-wide image
                        // with rectSize 20.5 it starts at x 11.5.
                        rect = new RectangleF(layerUnderBitmap.Width - rectSize, 0, rectSize, rectSize);

                        g.DrawImage(layerUnderBitmap, 0, 0, layerUnderBitmap.Width, layerUnderBitmap.Height);
                        g.FillEllipse(backGroundRectColor, rect);
                        using (Brush brush = new SolidBrush(TextColor))
                        {
                            // The text starts at the circle's left edge and is centred vertically.
                            // For example, (20.5 - 14.2) / 2 puts it at y 3.15.
                            g.DrawString(OverrapStr, TextFont, brush, layerUnderBitmap.Width - rectSize,
                                 ((rectSize - notLongSide) / 2));
                        }
                    }
                    else
                    {
                        // 縦長
                        rectSize = strMeasuredSize.Height;
                        notLongSide = strMeasuredSize.Width;
                        // For tall text the circle's diameter is the text height. With a
                        // 32-pixel-wide image and text measured at 10 x 14.2, the circle starts at
                        // x 17.8.
                        RectangleF rect2 = new RectangleF(layerUnderBitmap.Width - rectSize, 0, rectSize, rectSize);

                        g.DrawImage(layerUnderBitmap, 0, 0, layerUnderBitmap.Width, layerUnderBitmap.Height);
                        g.FillEllipse(backGroundRectColor, rect2);
                        using (Brush brush = new SolidBrush(TextColor))
                        {
                            // The text is centred horizontally in the circle: 32 - (14.2 + 10) / 2
                            // = 19.9, which equals 17.8 + (14.2 - 10) / 2.
                            g.DrawString(OverrapStr, TextFont, brush, 
                                    layerUnderBitmap.Width - ((rectSize + notLongSide) / 2), 0);
                        }
                    }

                    // PNGで出力
                    using (EncoderParameters encoderParams = new EncoderParameters(1)) // 1はパラメータの数
                    {
                        //出力品質を「100%」に指定
                        encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (byte)100);

                        //出力先・フォーマットを指定してBitmapを出力
                        System.Drawing.Imaging.ImageCodecInfo codecInfo = this.GetEncoderInfo("image/png");

                        layerUnderBitmap.Save(OutputPngPath, codecInfo, encoderParams);
                    }
                }

                DeleteObject(layerUnderBitmap.GetHbitmap());           
            }
            // This must come after the using block, because the Bitmap keeps the temporary file
            // open until it is disposed.
            System.IO.File.Delete(tmpPath);
        }

        /// <summary>
        /// ファイル出力のエンコーダを決定する
        /// </summary>
        /// <param name="MineType"></param>
        /// <returns></returns>
        private ImageCodecInfo GetEncoderInfo(string MineType)
        {
            ImageCodecInfo findEncoder = null;

            // 使用可能なエンコーダのリストを取得
            System.Drawing.Imaging.ImageCodecInfo[] imageEncoders =
            System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();

            // リストから指定形式のMIMEタイプを持つエンコーダを探す
            foreach (System.Drawing.Imaging.ImageCodecInfo enc in imageEncoders)
            {
                // The MIME type must match exactly, case included; if no encoder matches, null is
                // returned.
                if (enc.MimeType == MineType)
                {
                    // 見つかったらそれを使うので抜ける
                    findEncoder = enc;
                    break;
                }
            }

            return findEncoder;

        }
        
        /// <summary>
        /// 整数を一桁を表す全角文字(数字)に変換する
        /// </summary>
        /// <param name="i">変換元の整数値</param>
        /// <returns>一桁を表す全角文字(数字)</returns>
        public static string ConvertDigitToWideString(int i)
        {
            string n_str = string.Empty;
            // Values of 10 and above use ordinary ASCII digits, and 0 to 9 map to full-width
            // digits. Negative values reach the default case and return an empty string; for
            // example, -1 gives "".
            if ( 10 <= i )
            {
                n_str=i.ToString();
            }
            else
            {
                switch (i)
                {
                case 0:
                    n_str = "０";
                    break;
                case 1:
                    n_str = "１";
                    break;
                case 2:
                    n_str = "２";
                    break;
                case 3:
                    n_str = "３";
                    break;
                case 4:
                    n_str = "４";
                    break;
                case 5:
                    n_str = "５";
                    break;
                case 6:
                    n_str = "６";
                    break;
                case 7:
                    n_str = "７";
                    break;
                case 8:
                    n_str = "８";
                    break;
                case 9:
                    n_str = "９";
                    break;
                default:
                    break;
                }
            }

            return n_str;
        }

        /// <summary>
        /// 整数を一桁を表す丸数字に変換する
        /// </summary>
        /// <param name="i">変換元の整数値</param>
        /// <returns>一桁を表す丸数字</returns>
        public static string ConvertDigitToCircleNumber(int i)
        {

            string n_str = "";

            // Only 1 to 20 map to circled numerals; 0 and any value outside 1 to 20 return an
            // empty string.
            switch (i)
            {

                case 0:
                    n_str = ""; // ０だと未記入と間違うのでブランク
                    break;
                case 1:
                    n_str = "①";
                    break;
                case 2:
                    n_str = "②";
                    break;
                case 3:
                    n_str = "③";
                    break;
                case 4:
                    n_str = "④";
                    break;
                case 5:
                    n_str = "⑤";
                    break;
                case 6:
                    n_str = "⑥";
                    break;
                case 7:
                    n_str = "⑦";
                    break;
                case 8:
                    n_str = "⑧";
                    break;
                case 9:
                    n_str = "⑨";
                    break;
                case 10:
                    n_str = "⑩";
                    break;
                case 11:
                    n_str = "⑪";
                    break;
                case 12:
                    n_str = "⑫";
                    break;
                case 13:
                    n_str = "⑬";
                    break;
                case 14:
                    n_str = "⑭";
                    break;
                case 15:
                    n_str = "⑮";
                    break;
                case 16:
                    n_str = "⑯";
                    break;
                case 17:
                    n_str = "⑰";
                    break;
                case 18:
                    n_str = "⑱";
                    break;
                case 19:
                    n_str = "⑲";
                    break;
                case 20:
                    n_str = "⑳";
                    break;
                          
                default:

                        break;
            }


            return n_str;
        }



        ///////////////
        // プロパティ //
        ///////////////


        /// <summary>
        /// アイコンのサイズ
        /// </summary>
        private static int IconSize = 32; // 32x32

        ////////////////////
        /////フィールド/////
        ////////////////////

        /// <summary>
        /// 出力先フォルダ
        /// </summary>
        private string outputFolderPath;

        /// <summary>
        /// 処理をかけるもとのPNG画像ファイルパス
        /// </summary>
        private string orgPngPath;

        /// <summary>
        /// 作業用一時フォルダ
        /// </summary>
        private string workFolderPath;

        /// <summary>
        /// 作成したアイコン画像のパス
        /// </summary>
        public static  System.Collections.Generic.Dictionary<int, string> CaptureIconsDictionary; 


        /// <summary>
        /// アイコン32ピクセル縮小に用いた不要なビットマップを解放する
        /// </summary>
        /// <param name="hObject">解放するオブジェクトへのハンドル</param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
    }
}
