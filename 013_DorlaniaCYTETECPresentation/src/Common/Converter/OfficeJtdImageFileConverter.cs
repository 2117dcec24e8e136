/*
 * Converts office documents, XPS files and images into page images under a "Document" subfolder of
 * the given output directory. Word, PowerPoint and Excel files are first exported to an XPS file
 * in a "work" subfolder by the matching Office application through COM interop. XpsToJpg then
 * renders each XPS page with WPF into numbered pageNNN.jpg files. Files handled by the COM server
 * registered as JXW.Application are saved as images by that server directly, bitmaps are
 * re-encoded to JPEG, and other images are copied as page001 with their own extension. Every
 * public method first passes the Document folder to Directory.DeleteFile, and each reports success
 * as a bool.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using Dorlania.CYTETEC.Presentation.Common.IO;
using Dorlania.CYTETEC.Presentation.Common.Object;
using Directory = Dorlania.CYTETEC.Presentation.Common.IO.Directory;
using File = System.IO.File;

namespace Dorlania.CYTETEC.Presentation.Common.Converter
{
  internal class OfficeJtdImageFileConverter
  {
    /// <summary>
    /// Render DPI per axis, fixed once in the constructor; XpsToJpg scales WPF's 96-per-inch page
    /// units by it to size each bitmap.
    /// </summary>
    private double xDpi = 0.0;
    private double yDpi = 0.0;
    /// <summary>
    /// Multiplies both pixel size and DPI, so a page renders at twice the density without changing
    /// its physical size.
    /// </summary>
    private int multipleDpiDoc = 2;    // 调高质量时，Xps→jpg转换前dpi翻倍
    #region クラス初期化

    /// <summary>
    /// クラス初期化
    /// </summary>
    public OfficeJtdImageFileConverter()
    {
      // Example: a system DPI of 96 with a scale of 1.25 gives 120 on both axes.
      this.xDpi = this.yDpi = InitializePresentation.SystemDpi * InitializePresentation.SystemDpiScale;
    }
    #endregion

    #region 公開メソッド
    /// <summary>
    /// Wordファイルをjpgファイルへ変換
    /// </summary>
    /// <param name="targetFilePath">変換対象ファイルパス</param>
    /// <param name="outputDirectory">ページ毎jpegイメージ出力ディレクトリパス</param>
    /// <returns>変換結果</returns>
    public bool docToJpgConvert(string targetFilePath, string outputDirectory)
    {
      // The XPS exporter returns null on any failure, and XpsToJpg turns a null path into false
      // without rendering anything.
      Directory.DeleteFile(Path.Combine(outputDirectory, "Document"), new string[] { "" });
      string targetXPSPath = this.doc2Xps(targetFilePath, outputDirectory);
      return this.XpsToJpg(targetXPSPath, outputDirectory);
    }

    /// <summary>
    /// Powerpointファイルをjpgファイルへ変換
    /// </summary>
    /// <param name="targetFilePath">変換対象ファイルパス</param>
    /// <param name="outputDirectory">ページ毎jpegイメージ出力ディレクトリパス</param>
    /// <returns>変換結果</returns>
    public bool pptToJpgConvert(string targetFilePath, string outputDirectory)
    {
      // Same pipeline as Word: PowerPoint writes the XPS into the work folder, then its pages are
      // rendered.
      Directory.DeleteFile(Path.Combine(outputDirectory, "Document"), new string[] { "" });
      string targetXPSPath = this.ppt2Xps(targetFilePath, outputDirectory);
      return this.XpsToJpg(targetXPSPath, outputDirectory);
    }

    /// <summary>
    /// Excelファイルをjpgファイルへ変換
    /// </summary>
    /// <param name="targetFilePath">変換対象ファイルパス</param>
    /// <param name="outputDirectory">ページ毎jpegイメージ出力ディレクトリパス</param>
    /// <returns>変換結果</returns>
    public bool xlsToJpgConvert(string targetFilePath, string outputDirectory)
    {
      Directory.DeleteFile(Path.Combine(outputDirectory, "Document"), new string[] { "" });
      string targetXPSPath = this.xls2Xps(targetFilePath, outputDirectory);
      // If the Excel export fails, the null path makes this call return false.
      return this.XpsToJpg(targetXPSPath, outputDirectory);
    }

    /// <summary>
    /// XPSファイルをjpgファイルへ変換
    /// </summary>
    /// <param name="targetFilePath">変換対象ファイルパス</param>
    /// <param name="outputDirectory">ページ毎jpegイメージ出力ディレクトリパス</param>
    /// <returns>変換結果</returns>
    public bool xpsToJpgConvert(string targetFilePath, string outputDirectory)
    {
      Directory.DeleteFile(Path.Combine(outputDirectory, "Document"), new string[] { "" });
      // The given XPS is rendered in place; no work folder or Office application is involved.
      return this.XpsToJpg(targetFilePath, outputDirectory);
    }

    /// <summary>
    /// 一太郎ファイルをjpgファイルへ変換
    /// </summary>
    /// <param name="targetFilePath">変換対象ファイルパス</param>
    /// <param name="outputDirectory">ページ毎jpegイメージ出力ディレクトリパス</param>
    /// <returns>変換結果</returns>
    public bool jtdToJpgConvert(string targetFilePath, string outputDirectory)
    {
      Directory.DeleteFile(Path.Combine(outputDirectory, "Document"), new string[] { "" });
      // No XPS step here: the COM server writes the page images into the Document folder itself.
      return this.jtd2jpg(targetFilePath, outputDirectory);
    }

    /// <summary>
    /// Bitmapファイルをjpgファイルへ変換
    /// </summary>
    /// <param name="targetFilePath">変換対象ファイルパス</param>
    /// <param name="outputDirectory">ページ毎jpegイメージ出力ディレクトリパス</param>
    /// <returns>変換結果</returns>
    public bool bmpToJpgConvert(string targetFilePath, string outputDirectory)
    {
      bool result = true;

      string outputDir = Path.Combine(outputDirectory, "Document");
      Directory.DeleteFile(outputDir, new string[] { "" });

      System.Drawing.Bitmap bmp = null;
      try
      {
        string targetPath = Path.Combine(outputDir, "page001.jpg");   // 出力パス

        if (!System.IO.Directory.Exists(Path.GetDirectoryName(targetPath)))
        {
          System.IO.Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
        }

        // GDI+ decodes the source whatever its format, and Save re-encodes it as a single JPEG
        // page.
        bmp = new System.Drawing.Bitmap(targetFilePath);
        bmp.Save(targetPath, System.Drawing.Imaging.ImageFormat.Jpeg);
      }
      catch
      {
        result = false;
      }
      finally
      {
        // Disposing in finally releases the handle GDI+ keeps on the source file, even when saving
        // threw.
        if (bmp != null)
        {
          bmp.Dispose();
        }
      }

      return result;
    }

    /// <summary>
    /// 画像ファイルをjpgファイルへ変換
    /// </summary>
    /// <param name="targetFilePath">変換対象ファイルパス</param>
    /// <param name="outputDirectory">ページ毎jpegイメージ出力ディレクトリパス</param>
    /// <returns>変換結果</returns>
    public bool imageCopy(string targetFilePath, string outputDirectory)
    {
      bool result = true;

      string outputDir = Path.Combine(outputDirectory, "Document");
      Directory.DeleteFile(outputDir, new string[] { "" });

      try
      {
        // The source extension is kept, e.g. "photo.png" becomes Document\page001.png.
        string targetPath = Path.Combine(outputDir, string.Format("page001{0}", Path.GetExtension(targetFilePath)));   // 出力パス

        if (!System.IO.Directory.Exists(Path.GetDirectoryName(targetPath)))
        {
          System.IO.Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
        }

        // Overwrite is allowed, so an existing page001 with the same extension is replaced.
        File.Copy(targetFilePath, targetPath, true);
      }
      catch
      {
        result = false;
      }

      return result;
    }
    #endregion

    #region 非公開メソッド
    /// <summary>
    /// 一太郎ファイルをjpgファイルへ変換
    /// </summary>
    /// <param name="targetFilePath">変換対象ファイルパス</param>
    /// <param name="outputDirectory">ページ毎jpegイメージ出力ディレクトリパス</param>
    /// <returns>変換結果</returns>
    private bool jtd2jpg(string targetFilePath, string outputDirectory)
    {
      bool result = true;

      string outputDir = Path.Combine(outputDirectory, "Document");

      // All server objects are late-bound through dynamic, so member names resolve only at run
      // time and a missing member throws into the outer catch.
      dynamic objApp = null;
      dynamic objDoc = null;
      dynamic objPrev = null;
      dynamic version = "";

      int taroVer = 0;

      try
      {
        System.IO.Directory.CreateDirectory(outputDir);

        objApp = this.CreateObject("JXW.Application");
        objApp.Visible = false;

        // 今のところ一太郎12未満は未対応とする。
        version = objApp.Version(2);
        // A null, empty or non-numeric version leaves taroVer at 0, which the check below treats
        // as unsupported.
        try
        {
          if (version != null)
          {
            string temp = version.ToString();
            if (!string.IsNullOrEmpty(temp))
            {
              taroVer = int.Parse(temp);
            }
          }
          else
          {
            taroVer = 0;
          }
        }
        catch
        {
          taroVer = 0;
        }

        // For versions below 12 nothing is opened and the method reports false.
        if (taroVer >= 12)
        {
          objPrev = objApp.TaroLibrary;

          // 警告ダイアログを表示しない
          objPrev.WarningMode(0);

          objDoc = objApp.Documents;

          objDoc.Open(targetFilePath);

          objApp.WindowState = 2;

          // The requested image width follows the display scale, e.g. 400 × 1.5 = 600.
          int imageWidth = (int)(400.0 * InitializePresentation.SystemDpiScale);

          try
          {
            result = objPrev.SaveAsImageHTML(outputDir, null, imageWidth, 0, 1, 2);
          }
          catch
          {
            try
            {
              // Fallback attempt with a fixed width of 200 when the scaled width call throws.
              result = objPrev.SaveAsImageHTML(outputDir, null, 200, 0, 1, 2);
            }
            catch
            {
              result = false;
            }
          }
        }
        else
        {
          result = false;
        }
      }
      catch
      {
        result = false;
      }
      finally
      {
        // Close and Quit each have their own empty catch, so a failure in one still lets the other
        // run and the objects be released.
        if (objDoc != null)
        {
          try
          {
            objDoc.Close(3);
          }
          catch
          {
          }
        }

        if (objApp != null)
        {
          try
          {
            objApp.Quit(3);
          }
          catch
          {
          }
        }

        COMObject.FinalReleaseObjects(new object[] { objDoc, objPrev, objApp });
        // Collect, wait for finalizers, collect again: wrappers that are still unreachable get
        // finalized, so their references to the COM server are dropped.
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
      }

      // Runs after the server has quit, on both success and failure, and is given the JPEG
      // extensions.
      Directory.DeleteFile(outputDir, new string[] { ".jpg", ".jpeg" });

      return result;
    }

    /// <summary>
    /// Wordファイルをjpgファイルへ変換
    /// </summary>
    /// <param name="targetFilePath">変換対象ファイルパス</param>
    /// <param name="outputDirectory">ページ毎jpegイメージ出力ディレクトリパス</param>
    /// <returns>変換結果</returns>
    private string doc2Xps(string targetFilePath, string outputDirectory)
    {
      dynamic application = null;
      dynamic document = null;

      string workDir = System.IO.Path.Combine(outputDirectory, "work");
      // Example: "C:\in\report.docx" with output "C:\out" gives "C:\out\work\report.xps".
      string resultPath = System.IO.Path.Combine(workDir, System.IO.Path.GetFileNameWithoutExtension(targetFilePath) + ".xps");
      try
      {
        System.IO.Directory.CreateDirectory(workDir);

        application = new Microsoft.Office.Interop.Word.Application();

        // OfficeのバージョンがVS2008で開発した使用を利用できないバージョン以降かを確認
        int version = (int)double.Parse(application.Version);
        // The Version string such as "16.0" is parsed as a double and truncated, giving 16.
        if (version >= 12)
        {
          // 警告ダイアログを表示しない
          application.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsNone;

          // The third argument opens the document read-only, so the source file is not changed.
          document = application.Documents.Open(targetFilePath, Type.Missing, true);
          // Print view is set before exporting so pages are laid out as they would print.
          document.ActiveWindow.View.Type = Microsoft.Office.Interop.Word.WdViewType.wdPrintView;
          // Exports the whole document including markup; From and To of 0 are unused with this
          // range, and it keeps document properties, Word bookmarks and structure tags, without
          // ISO 19005-1 output.
          document.ExportAsFixedFormat(resultPath, Microsoft.Office.Interop.Word.WdExportFormat.wdExportFormatXPS, false, Microsoft.Office.Interop.Word.WdExportOptimizeFor.wdExportOptimizeForPrint,
            Microsoft.Office.Interop.Word.WdExportRange.wdExportAllDocument, 0, 0, Microsoft.Office.Interop.Word.WdExportItem.wdExportDocumentWithMarkup, true, true,
            Microsoft.Office.Interop.Word.WdExportCreateBookmarks.wdExportCreateWordBookmarks, true, true, false);
        }
      }
      catch
      {
        // Any COM or export error yields null, which callers treat as a failed conversion.
        resultPath = null;
      }
      finally
      {
        if (application != null)
        {
          try
          {
            // 保存しないで閉じる
            application.Quit(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges);
          }
          catch
          {
          }
        }

        // document may still be null when opening failed; both references are handed over
        // together.
        COMObject.FinalReleaseObjects(new object[] { document, application });
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
      }

      return resultPath;
    }

    /// <summary>
    /// Powerpointファイルをjpgファイルへ変換
    /// </summary>
    /// <param name="targetFilePath">変換対象ファイルパス</param>
    /// <param name="outputDirectory">ページ毎jpegイメージ出力ディレクトリパス</param>
    /// <returns>変換結果</returns>
    private string ppt2Xps(string targetFilePath, string outputDirectory)
    {
      dynamic application = null;
      dynamic document = null;

      string workDir = System.IO.Path.Combine(outputDirectory, "work");
      string resultPath = System.IO.Path.Combine(workDir, System.IO.Path.GetFileNameWithoutExtension(targetFilePath) + ".xps");

      try
      {
        System.IO.Directory.CreateDirectory(workDir);

        application = new Microsoft.Office.Interop.PowerPoint.Application();

        // OfficeのバージョンがVS2008で開発した使用を利用できないバージョン以降かを確認
        int version = (int)double.Parse(application.Version);
        if (version >= 12)
        {
          // 警告ダイアログを表示しない
          application.DisplayAlerts = Microsoft.Office.Interop.PowerPoint.PpAlertLevel.ppAlertsNone;

          // Opened read-only, as a named presentation, and without a window.
          document = application.Presentations.Open(targetFilePath,
            Microsoft.Office.Core.MsoTriState.msoCTrue,
            Microsoft.Office.Core.MsoTriState.msoFalse,
            Microsoft.Office.Core.MsoTriState.msoFalse);
          // Saved as XPS with TrueType fonts embedded.
          document.SaveAs(resultPath,
            Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsXPS, Microsoft.Office.Core.MsoTriState.msoTrue);
        }
      }
      catch (Exception)
      {
        resultPath = null;
      }
      finally
      {
        if (application != null)
        {
          try
          {
            application.Quit();
          }
          catch
          {
          }
        }

        COMObject.FinalReleaseObjects(new object[] { document, application });
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
      }

      return resultPath;
    }

    /// <summary>
    /// Excelファイルをjpgファイルへ変換
    /// </summary>
    /// <param name="targetFilePath">変換対象ファイルパス</param>
    /// <param name="outputDirectory">ページ毎jpegイメージ出力ディレクトリパス</param>
    /// <returns>変換結果</returns>
    private string xls2Xps(string targetFilePath, string outputDirectory)
    {
      dynamic application = null;
      dynamic document = null;

      string workDir = System.IO.Path.Combine(outputDirectory, "work");
      string resultPath = System.IO.Path.Combine(workDir, System.IO.Path.GetFileNameWithoutExtension(targetFilePath) + ".xps");
      try
      {
        System.IO.Directory.CreateDirectory(workDir);

        application = new Microsoft.Office.Interop.Excel.Application();

        // OfficeのバージョンがVS2008で開発した使用を利用できないバージョン以降かを確認
        int version = (int)double.Parse(application.Version);
        if (version >= 12)
        {
          // 警告ダイアログを表示しない
          application.DisplayAlerts = false;
          // UpdateLinks 0 and ReadOnly true: links are not refreshed and the workbook cannot be
          // saved back.
          document = application.Workbooks.Open(targetFilePath, 0, true);

          // 警告ダイアログを表示しない
          application.DisplayAlerts = false;

          // 印刷範囲の改行コードがおかしくなるので、整形しておく
          foreach (dynamic ws in document.Worksheets)
          {
            // Selection refers to the active sheet, so each sheet must be activated before its
            // cells are selected.
            ws.Activate();
            ws.Cells.Select();
            // The replacement changes only the in-memory copy; the workbook was opened read-only
            // and is never saved.
            application.Selection.Replace("\r\n", "\n");
          }

          // IgnorePrintAreas is false, so defined print areas decide what reaches the XPS pages.
          document.ExportAsFixedFormat(Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypeXPS,
            resultPath,
            Microsoft.Office.Interop.Excel.XlFixedFormatQuality.xlQualityStandard,
            false, false, Type.Missing, Type.Missing, false);
        }
      }
      catch (Exception)
      {
        resultPath = null;
      }
      finally
      {
        if (application != null)
        {
          try
          {
            application.Quit();
          }
          catch
          {
          }
        }

        COMObject.FinalReleaseObjects(new object[] { document, application });
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
      }

      return resultPath;
    }

    /// <summary>
    /// XPSファイルをjpgファイルへ変換
    /// </summary>
    /// <param name="targetFilePath">変換対象ファイルパス</param>
    /// <param name="outputDirectory">ページ毎jpegイメージ出力ディレクトリパス</param>
    /// <returns>変換結果</returns>
    private bool XpsToJpg(string targetFilePath, string outputDirectory)
    {
      bool result = true;

      // Covers a failed Office export before any folder is created or file opened.
      if (string.IsNullOrEmpty(targetFilePath))
      {
        return false;
      }

      // 出力ディレクトリを作成
      string outputDir = System.IO.Path.Combine(outputDirectory, "Document");
      string targetPath = string.Empty;
      System.IO.Directory.CreateDirectory(outputDir);

      // Opened for reading only, so the XPS in the work folder stays as written.
      using (XpsDocument document = new XpsDocument(targetFilePath, FileAccess.Read))
      {
        try
        {
          BitmapEncoder encoder = null;

          FixedDocumentSequence fixedDocumentSequence = document.GetFixedDocumentSequence();
          DocumentPaginator pag = fixedDocumentSequence.DocumentPaginator;

          RenderTargetBitmap bitmap = null;
          int prevPageWidth = 0;
          int prevPageHeight = 0;
          // An XPS with zero pages writes nothing and still returns true.
          for (int p = 0; p < pag.PageCount; p++)
          {
            using (DocumentPage page = pag.GetPage(p))
            {
              // The bitmap is reused while consecutive pages share the same integer size and
              // reallocated only when it changes.
              if (prevPageWidth != (int)page.Size.Width || prevPageHeight != (int)page.Size.Height)
              {
                // Example: an A4 page of 793.7 × 1122.5 at 96 DPI gives 793 × 2 = 1586 by 1122 × 2
                // = 2244 pixels, rendered at 192 DPI.
                bitmap = new RenderTargetBitmap((int)(page.Size.Width * this.xDpi / 96.0) * this.multipleDpiDoc,
                  (int)(page.Size.Height * this.yDpi / 96.0) * this.multipleDpiDoc, this.xDpi * this.multipleDpiDoc,
                  this.yDpi * this.multipleDpiDoc, PixelFormats.Pbgra32);
                prevPageWidth = (int)page.Size.Width;
                prevPageHeight = (int)page.Size.Height;
              }

              // Clearing is needed because a reused bitmap still holds the previous page.
              bitmap.Clear();
              bitmap.Render(page.Visual);

              // Page numbers are 1-based and zero-padded to three digits, e.g. page 7 becomes
              // page007.jpg; page 1000 widens to page1000.jpg.
              targetPath = Path.Combine(outputDir, string.Format("page{0:000}.jpg", p + 1));

              // A fresh encoder per page keeps each file to a single frame.
              encoder = new JpegBitmapEncoder();
              encoder.Frames.Add(BitmapFrame.Create(bitmap));
              using (FileStream outputStream = File.Open(targetPath, FileMode.Create))
              {
                encoder.Save(outputStream);
              }

              encoder = null;
            }
          }
        }
        catch
        {
          // An error on one page stops the loop; pages already written stay in the folder.
          result = false;
        }
        finally
        {
          if (document != null)
          {
            document.Close();
          }
        }
      }

      return result;
    }

    private object CreateObject(string progID, string serverName)
    {
      Type objType;

      // An empty or null server name resolves the ProgID on the local machine.
      if ((serverName == null) || (serverName.Length == 0))
      {
        objType = Type.GetTypeFromProgID(progID);
      }
      else
      {
        // With a server name, an unknown ProgID throws instead of returning null.
        objType = Type.GetTypeFromProgID(progID, serverName, true);
      }

      // For a local ProgID that is not registered, objType is null and this throws, which
      // jtd2jpg's outer catch turns into false.
      return Activator.CreateInstance(objType);
    }

    private object CreateObject(string progID)
    {
      // Local-machine shortcut used for the JXW.Application server.
      return this.CreateObject(progID, null);
    }
    #endregion
  }
}
