/*
 * Converts a PDF into numbered PNG page images under a "Document" folder inside the output
 * directory, using a native converter library called through P/Invoke. The public entry point
 * clears that folder, then calls PdfToPng. PdfToPng opens the file to get a handle, rejects known
 * error codes, and warns when the PDF is long. It then sets the output folder, prefix, image type
 * and DPI on the handle, converts, and renames every file in the folder in name order. The DPI
 * comes from the system DPI times its scale and a multiplier, capped at 400. The handle is closed
 * in a finally block, and the cursor is reset on every path that reaches the end.
 */
using System;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Input;
using Dorlania.CYTETEC.Common.IO;
using Dorlania.CYTETEC.Presentation.Classes;

namespace Dorlania.CYTETEC.Presentation.Common.Converter
{
    class PDFFileConverter
    {
        [DllImport("pdf2image", CallingConvention = CallingConvention.StdCall, EntryPoint = "Pdf2img_Open")]
        public static extern int Pdf2img_Open(String lpFileName, String lpOwnerPw, String lpUserPw);

        [DllImport("pdf2image", CallingConvention = CallingConvention.StdCall, EntryPoint = "Pdf2img_GetPagesCount")]
        public static extern int Pdf2img_GetPagesCount(Int32 nHandle);

        [DllImport("pdf2image", CallingConvention = CallingConvention.StdCall, EntryPoint = "Pdf2img_SetProperty")]
        public static extern int Pdf2img_SetProperty(Int32 nHandle, Int32 nIndex, String lpValue, Int32 nValue, Int32 nOther);

        [DllImport("pdf2image", CallingConvention = CallingConvention.StdCall, EntryPoint = "Pdf2img_Convert")]
        public static extern int Pdf2img_Convert(Int32 nHandle);

        [DllImport("pdf2image", CallingConvention = CallingConvention.StdCall, EntryPoint = "Pdf2img_Close")]
        public static extern int Pdf2img_Close(Int32 nHandle);

        private const int PROP_OUTDIR = 1;
        private const int PROP_PREFIX = 2;
        private const int PROP_IMAGETYPE = 5;
        private const int PROP_XDPI = 7;
        private const int PROP_YDPI = 8;
        private const int PROP_QUALITY = 9;

        private double xDpi;
        private double yDpi;
        /// <summary>
        /// Factor applied to the screen DPI before the 400 cap in PdfToPng.
        /// </summary>
        private int multipleDpi = 2;

        private const int ERR_OVER_MAXTHREADS = -1;
        private const int ERR_FILE_UNEXIST = -2;
        private const int ERR_FILE_DAMAGED = -3;
        private const int ERR_FILE_RESTRICTED = -4;

        private const int TYPE_JPG = 3;
        private const int TYPE_PNG = 4;

        public PDFFileConverter()
        {
            // Both axes start from the same screen-derived value, so X and Y resolution are equal
            // unless the fields are changed elsewhere.
            xDpi = yDpi = InitializePresentation.SystemDpi * InitializePresentation.SystemDpiScale;
        }

        public bool pdfToPngConvert(string targetFilePath, string outputDirectory)
        {
            //ファイルをすべて破棄
            Common.IO.Directory.DeleteFile(System.IO.Path.Combine(outputDirectory, "Document"), "");
            // Clearing first matters because the renaming loop numbers every file in the folder,
            // so leftover images would be renumbered together with the new pages.
            return this.PdfToPng(targetFilePath, outputDirectory);
        }

        /// <summary>
        /// PDFファイルを画像に変換する(PNG)
        /// </summary>
        /// <param name="targetFilePath"></param>
        private bool PdfToPng(string targetFilePath, string outputDirectory)
        {
            bool result = true;
            string dirPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, outputDirectory, "Document");

            // A path that CombinePath cannot build ends the conversion with false before anything
            // is opened.
            if (string.IsNullOrEmpty(dirPath))
            {
                return false;
            }

            DirectoryInfo pdfImageDirectory = new DirectoryInfo(dirPath);

            // Starting at 0 lets the finally block skip Close when Open was never reached or
            // returned a non-positive value.
            Int32 nHandle = 0;

            try
            {
                pdfImageDirectory.Create();

                //ファイルオープン
                nHandle = Pdf2img_Open(targetFilePath, "", "");

                // Only the four listed negative codes mark failure; any other value is used as a
                // handle for the later calls.
                switch (nHandle)
                {
                    case ERR_FILE_RESTRICTED:
                    case ERR_FILE_DAMAGED:
                    case ERR_FILE_UNEXIST:
                    case ERR_OVER_MAXTHREADS:
                        result = false;
                        break;
                }

                if (result)
                {
                    //ページ数取得
                    Int64 pageCount = Pdf2img_GetPagesCount(nHandle);

                    //ページ数10ページ以上であるならばメッセージを表示
                    if (pageCount > 9)
                    {
                        MessageBoxEx.Show(null, "指定したPDFファイルは" + pageCount + "ページあります。\nページ数が多い、または画像が多く存在すると時間がかかることがあります。\nこのメッセージを閉じた後、しばらくお待ちください。\n");
                        Mouse.SetCursor(Cursors.Wait);
                    }

                    // The comparison uses the full double value, but the result truncates xDpi
                    // before multiplying. For example, 96 × 1.0 gives 96 × 2 = 192, while 240
                    // gives 480, which is capped to 400.
                    int xDPI = (xDpi * multipleDpi > 400 ? 400 : (int)xDpi * multipleDpi);
                    int yDPI = (yDpi * multipleDpi > 400 ? 400 : (int)yDpi * multipleDpi);

                    //出力先設定(出力フォルダ)
                    //プレフィックスを書かないため、0は関係なし
                    Pdf2img_SetProperty(nHandle, PROP_OUTDIR, dirPath, 0, 0);

                    //プレフィックス(先頭につけるファイル名)
                    //プレフィックスを書かないため、0は関係なし
                    Pdf2img_SetProperty(nHandle, PROP_PREFIX, "0", 0, 0);

                    //画像タイプ指定
                    //パラメータが入らないため、string.emptyは関係なし
                    Pdf2img_SetProperty(nHandle, PROP_IMAGETYPE, string.Empty, TYPE_PNG, 0);

                    //画像X解像度指定(150x150が標準で150以下なら解像度が落ちます)
                    Pdf2img_SetProperty(nHandle, PROP_XDPI, string.Empty, xDPI, 0);

                    //画像Y解像度指定
                    Pdf2img_SetProperty(nHandle, PROP_YDPI, string.Empty, yDPI, 0);

                    //画像出力
                    Pdf2img_Convert(nHandle);

                    /************************
                     * Html表示用、画像連番作成
                     ************************/
                    int fileCount=1;                                           //ファイルをカウントする
                    // Files are renamed in name order to page001.png, page002.png and so on; the
                    // format gives at least three digits. MoveTo throws if a target name already
                    // exists, and the catch turns that into false.
                    foreach (FileInfo st in pdfImageDirectory.GetFiles().OrderBy(st=>st.Name))
                    {
                        st.MoveTo(Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, st.DirectoryName, string.Format("page{0:000}.png",fileCount)));
                        fileCount++;
                    }
                }
            }
            catch
            {
                // Any exception, including a failure to load the native library, makes the method
                // return false instead of propagating.
                result = false;
            }
            finally
            {
                if (nHandle > 0)
                {
                    // A failing Close is swallowed so it cannot change the result already decided.
                    try
                    {
                        //ファイルクローズ
                        Pdf2img_Close(nHandle);
                    }
                    catch
                    {
                    }
                }
            }

            // Runs after both success and the caught failure, undoing the wait cursor set for long
            // PDFs.
            Mouse.SetCursor(Cursors.Arrow);
            return result;
        }
    }
}
