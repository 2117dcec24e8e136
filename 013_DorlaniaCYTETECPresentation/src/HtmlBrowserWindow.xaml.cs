/*
 * A window that unpacks an embedded zip resource of HTML files into a temp folder so that a page
 * inside it can be shown. The constructor runs the extraction right after InitializeComponent. The
 * embedded archive is first saved to a Temp/Zips folder under its resource name, then reopened
 * with Shift_JIS entry names and extracted beside itself. Callers read indexHtmlPath for the page
 * to show and IsError to learn whether any step threw.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Reflection;
using Ionic.Zip;
using Dorlania.CYTETEC.Common;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// HtmlBrowserWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class HtmlBrowserWindow : Window
    {
        /// <summary>
        /// Location where the archive is written before extraction. Its name without the extension
        /// gives the folder that should hold the index page.
        /// </summary>
        string zipFilePath;
        public string indexHtmlPath;

        /// <summary>
        /// Set only by the catch in InitializeHtmlFiles. It stays false when every step succeeds.
        /// </summary>
        public bool IsError;

        public HtmlBrowserWindow(string ResourceZipFileName, string IndexFileName = "index.html")
        {
            InitializeComponent();

            this.InitializeHtmlFiles(ResourceZipFileName, IndexFileName);
        }

        private void InitializeHtmlFiles(string ResourceZipFileName, string IndexFileName)
        {
            try
            {
                // The scratch folder is built from TempDataPath, "Temp" and "Zips". It is created
                // when missing and shared by every archive.
                String tempPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, new string[]{ InitializePresentation.TempDataPath, "Temp", "Zips" });
               
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
                this.zipFilePath = System.IO.Path.Combine(tempPath, string.Format("{0}", ResourceZipFileName));
                if (File.Exists(this.zipFilePath))
                {
                    // Removes a copy left by an earlier run, so the save below writes a fresh
                    // file.
                    File.Delete(this.zipFilePath);
                }
                // The archive must hold a top-level folder named after the zip. For example,
                // "manual.zip" expects Zips/manual/index.html.
                this.indexHtmlPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, new string[] { tempPath, System.IO.Path.GetFileNameWithoutExtension(this.zipFilePath), IndexFileName });

                //  リソースからファイルを取り出して一時フォルダに配置
                Assembly asm = Assembly.GetExecutingAssembly();
                // Manifest resource names are the namespace plus the folder path, joined with
                // dots, so the zip must be embedded under Resources with this exact file name.
                String resourcePath = String.Format("Dorlania.CYTETEC.Presentation.Resources.{0}", ResourceZipFileName);

                using (Stream resource = asm.GetManifestResourceStream(resourcePath))
                {
                    using (var zip = ZipFile.Read(resource))
                    {
                        // Copies the archive out of the resource stream onto disk, so it can be
                        // reopened with an explicit name encoding.
                        zip.Save(this.zipFilePath);
                    }
                }

                // Shift_JIS decodes Japanese entry names. Files are extracted into tempPath
                // itself, and files left by earlier runs are overwritten.
                using (ZipFile zip = new ZipFile(this.zipFilePath, System.Text.Encoding.GetEncoding("shift_jis")))
                {
                   zip.ExtractAll(tempPath, ExtractExistingFileAction.OverwriteSilently);

                }

                // A missing index page counts as a failure. The path is cleared, and the throw
                // routes to the catch that sets IsError.
                if (!File.Exists(this.indexHtmlPath))
                {
                    this.indexHtmlPath = string.Empty;
                    throw new Exception();
                }
            }
            catch
            {
                IsError = true;
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
