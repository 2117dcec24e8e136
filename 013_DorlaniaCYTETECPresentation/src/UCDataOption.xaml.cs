/*
 * A WPF user control on the options window that manages the application's data folder. It shows
 * and changes where data is saved, exports the whole folder to a .spd zip archive and imports one
 * back, and exports or imports the my-collection XML file. Export, import and save-path changes
 * first close any presentation window that owns the options window, then make the options window
 * the application's main window. Import backs up the data folder, extracts the archive into a
 * temporary folder, copies class directories across while prompting on name clashes, and merges
 * the imported class list into the app's classlist.xml. A save-path change is checked by
 * checkUnavailable, flagged on the options window, and applied by ChangeSavePath.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Windows.Forms;
using Ionic.Zip;
using Dorlania.CYTETEC.Presentation.Common;
using Dorlania.CYTETEC.Presentation.Common.Class;
using Dorlania.CYTETEC.Presentation.Common.Book;
using Dorlania.CYTETEC.Presentation.Classes;
using IO = Dorlania.CYTETEC.Presentation.Common.IO;
using Path = Dorlania.CYTETEC.Common.IO.Path;

namespace Dorlania.CYTETEC.Presentation
{
  /// <summary>
  /// UCDataOption.xaml の相互作用ロジック
  /// </summary>
  public partial class UCDataOption : System.Windows.Controls.UserControl
  {

    #region fieldsシステム
    /// <summary>
    /// Set only in the Loaded handler, and only when a data save path exists; while it is null the
    /// data export and import handlers return without doing anything.
    /// </summary>
    OptionWindow _ownerOptionWindow;
     #endregion

    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public UCDataOption()
    {
      InitializeComponent();
    }
    #endregion

    #region 保存先

    /// <summary>
    /// ロードされる時にウィンドウハンドルをセット
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      // With no save path configured, the text box stays empty and the owner reference stays null.
      if (!string.IsNullOrEmpty(InitializePresentation.DataSavePath))
      {
        // The text is assigned before the owner field is set, so the TextChanged handler sees a
        // null owner and does not flag this initial value as a user change.
        textBoxSavePath.Text = parentOfDataFolder(InitializePresentation.DataSavePath);

        _ownerOptionWindow = System.Windows.Window.GetWindow(this) as OptionWindow;
      }
    }

    /// <summary>
    /// データのエクスポートを行う
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonExport_Click(object sender, RoutedEventArgs e)
    {
      // Prompt passed to CloseWindow when the open presentation is editable; the read-only case
      // uses its own yes/no message below.
      String msg = "データをエクスポートするには現在開いているプレゼンテーションを終了する必要があります。" +
        Environment.NewLine + Environment.NewLine + "書き込んだデータを保存しますか？";
      //終了しますか？
      if (_ownerOptionWindow == null) return;

      // The options window being owned by a presentation window is how the code detects that a
      // presentation is currently open.
      PresenWindow ownerPresenWindow = (_ownerOptionWindow.Owner as PresenWindow);
      
      //プレゼンテーションが有効になっていたら処理を中断する
      if (ownerPresenWindow != null)
      {
        //読み取り専用のウィンドウは問答無用で閉じる
        if (ownerPresenWindow.BookSettingData.ReadOnly == true)
        {
          // A read-only presentation has nothing to save, so the user only confirms closing it;
          // answering No cancels the export.
          if (MessageBoxEx.Show(_ownerOptionWindow, "データをエクスポートするには現在開いているプレゼンテーションを終了する必要があります。" +
          "\n終了してもよろしいですか？", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
          {
            ownerPresenWindow.IsSaved = true;  //最初に警告文を出すので 保存済みフラグは立ていても大丈夫なはず
            return;
          }
        }
        else if (!((PresenWindow)ownerPresenWindow).CloseWindow(msg).HasValue)
        {
          // CloseWindow returning null means the user backed out of closing, so the export is
          // abandoned with the presentation still open.
          return;
        }

        //オプションに可視状態を戻す
        _ownerOptionWindow.Owner = null;
        // Detaching the owner and showing the options window in the taskbar keeps it usable on its
        // own once the presentation window it belonged to is closed.
        _ownerOptionWindow.ShowInTaskbar = true;
        // The options window becomes the application's main window before the presentation window
        // is closed, so it is no longer the closing window's child.
        InitializePresentation.AppClass.MainWindow = _ownerOptionWindow;
        ownerPresenWindow.Close();
      }


      //Studyaid D.B.プレゼンテーションのデータをエクスポートする
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Title = "データの書き出し先を指定してください";
      // Only .spd files are offered; the archive written below is a plain zip regardless of the
      // extension.
      saveFileDialog.Filter = "Studyaid D.B.プレゼンテーションデータ(*.spd)|*.spd";
      //保存先が決められたらzipファイルを作成
      if (saveFileDialog.ShowDialog() == DialogResult.OK)
      {
        string createFileName = saveFileDialog.FileName;

        // An empty string means success; any exception thrown while building or saving the archive
        // stores its message here.
        string errorMessege = "";   //エラー内容を格納

        //書き出し
        using (ZipFile zip = new ZipFile(Encoding.UTF8))
        {
          try
          {
            // DotNetZip selection criteria: every file under the data folder except the collection
            // file, the config file and .bak backups, added recursively with paths relative to the
            // archive root; the Captures folder is then removed from the entries.
            string fileNames = "name != mycollection.xml AND name != config.xml AND name != *.bak";

            //保存先のデータを追加
            zip.AddSelectedFiles(fileNames, InitializePresentation.DataSavePath, "", true);
            //キャプチャを除外する
            zip.RemoveSelectedEntries("Captures/*");
            //書き出し！
            zip.Save(createFileName);
          }
          catch (Exception ex)
          {
            errorMessege = ex.Message;
          }
        }
        // Only a generic failure message is shown; the stored exception text is used just as a
        // flag.
        if (errorMessege != "")
        {
          MessageBoxEx.Show(_ownerOptionWindow, "エクスポートに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
        else
        {
          MessageBoxEx.Show(_ownerOptionWindow, "エクスポートが完了しました。\n\nエクスポートしたデータはインポートから取り込むことができます。", 
            MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
      }
    }

    /// <summary>
    /// データのインポートを行う
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonImport_Click(object sender, RoutedEventArgs e)
    {
      // Same close-the-presentation sequence as export; the prompt text differs only in naming
      // import.
      String msg = "データをインポートするには現在開いているプレゼンテーションを終了する必要があります。" +
        Environment.NewLine + Environment.NewLine + "書き込んだデータを保存しますか？";
      //終了しますか？

      if (_ownerOptionWindow == null) return;

      // A non-null result means a presentation is open and must be closed before the data folder
      // is replaced.
      PresenWindow ownerPresenWindow = (_ownerOptionWindow.Owner as PresenWindow);

      //プレゼンテーションが有効になっていたら処理を中断する
      if (ownerPresenWindow != null)
      {
        //読み取り専用のウィンドウは問答無用で閉じる
        if (ownerPresenWindow.BookSettingData.ReadOnly == true)
        {
          // Read-only presentations are confirmed with a simple yes/no; No cancels the import.
          if (MessageBoxEx.Show(_ownerOptionWindow, "データをインポートするには現在開いているプレゼンテーションを終了する必要があります。" +
          "\n終了してもよろしいですか？", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
          {
            ownerPresenWindow.IsSaved = true;  //最初に警告文を出すので 保存済みフラグは立ていても大丈夫なはず
            return;
          }
        }
        else if (!((PresenWindow)ownerPresenWindow).CloseWindow(msg).HasValue)
        {
          // A null CloseWindow result means closing was cancelled, so nothing is imported.
          return;
        }

        //オプションに可視状態を戻す
        _ownerOptionWindow.Owner = null;
        _ownerOptionWindow.ShowInTaskbar = true;
        // The options window is made the main window before the presentation closes, mirroring the
        // export path.
        InitializePresentation.AppClass.MainWindow = _ownerOptionWindow;
        ownerPresenWindow.Close();
      }


      //Studyaid D.B.プレゼンテーションのデータをインポートする
      OpenFileDialog openFileDialog = new OpenFileDialog();
      openFileDialog.Title = "読み込むデータを指定してください";
      openFileDialog.Filter = "Studyaid D.B.プレゼンテーションデータ(*.spd)|*.spd";
      if (openFileDialog.ShowDialog() == DialogResult.OK)
      {
        // The file is checked twice: it must be a readable zip, and it must contain a
        // classlist.xml entry at the archive root.
        string importSpdFilePath = openFileDialog.FileName;

        //spdファイルであるかどうかの判定
        
        if (ZipFile.IsZipFile(importSpdFilePath))
        {
          ReadOptions readOptions = new ReadOptions();
          readOptions.Encoding = Encoding.UTF8;

          // The archive is opened here only for the entry check and is disposed before importClass
          // reopens it.
          using (ZipFile zip = ZipFile.Read(importSpdFilePath, readOptions))
          {
            // classlist.xmlがあるかどうか
            ZipEntry en = zip["classlist.xml"];
            // A zip without classlist.xml is rejected as not being presentation data.
            if (en == null)
            {
              MessageBoxEx.Show(_ownerOptionWindow, "指定されたファイルはStudyaid D.B.プレゼンテーションデータではありません。");
              return;
            }
          }

          try
          {
            // Any exception thrown by importClass is caught here and reported as a failure; its
            // bool return value is not used.
            importClass(importSpdFilePath);
          }
          catch
          {
            MessageBoxEx.Show(_ownerOptionWindow, "Studyaid D.B.プレゼンテーションデータのインポートに失敗しました。",
              MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return;
          }

          //クラスリストを更新して保存・画面更新
          _ownerOptionWindow.ClearSettingData(true);
        }
        else
        {
          // A file that is not a zip at all gets the same rejection message as a zip lacking
          // classlist.xml, and ClearSettingData is not called.
          MessageBoxEx.Show(_ownerOptionWindow, "指定されたファイルはStudyaid D.B.プレゼンテーションデータではありません。");
        }
      }
      else
      {
        // Cancelling the file dialog still calls ClearSettingData, but with false instead of the
        // true used after an import.
        _ownerOptionWindow.ClearSettingData(false);
      }
    }
    
    /// <summary>
    /// マイコレクションをエクスポートする
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonFExport_Click(object sender, RoutedEventArgs e)
    {
      // The collection file lives at the root of the data folder; an empty result from CombinePath
      // is treated as there being no collection to export.
      string exportFilePath = Path.CombinePath(
                 true, InitializePresentation.DataSavePath, "mycollection.xml");

      if (string.IsNullOrEmpty(exportFilePath))
      {
        MessageBoxEx.Show(_ownerOptionWindow, "マイコレクションを一度も利用していないかアイテムが登録されていません。");
        return;
      }
      
      //マイコレクションのデータをエクスポートする
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Title = "データの書き出し先を指定してください";
      // The exported collection is the XML file itself, copied as is.
      saveFileDialog.Filter = "Studyaid D.B.プレゼンテーション マイコレクションデータ(*.xml)|*.xml";

      if (saveFileDialog.ShowDialog() == DialogResult.OK)
      {
        string saveFilePath = saveFileDialog.FileName;
        // A false return from AddBookInfoFromBookId ends the export with the failure message,
        // and nothing is copied.
        if (!BookInfo.AddBookInfoFromBookId(exportFilePath))
        {
          MessageBoxEx.Show(_ownerOptionWindow, "マイコレクションのエクスポートに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          return;
        }

        // Overwrite is true so an existing target is replaced; the copy's bool result, not an
        // exception, decides which message appears.
        if (IO.File.Copy(exportFilePath, saveFilePath, true, FileAttributes.Normal))
        {
          MessageBoxEx.Show(_ownerOptionWindow, "マイコレクションのエクスポートが完了しました。");
        }
        else
        {
          MessageBoxEx.Show(_ownerOptionWindow, "マイコレクションのエクスポートに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
      }
    }

    /// <summary>
    ///  マイコレクションをインポートする
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonFImport_Click(object sender, RoutedEventArgs e)
    {
      //Studyaid D.B.プレゼンテーションマイコレクションのインポートを行う
      OpenFileDialog openFileDialog = new OpenFileDialog();
      openFileDialog.Title = "読み込むデータを指定してください";
      // The file is validated below by loading it as XML and checking for a mycollection element
      // under presentation.
      openFileDialog.Filter = "Studyaid D.B.プレゼンテーション マイコレクションデータ(*.xml)|*.xml";

      if (openFileDialog.ShowDialog() == DialogResult.OK)
      {
        string importFileCollectionPath = openFileDialog.FileName;
        
        //xmlファイル自体に読み込みエラーがないかを確認
        XmlDocument cxl = new XmlDocument();
        // With no resolver, external resources such as DTDs are not fetched while the user-chosen
        // file is parsed.
        cxl.XmlResolver = null;
        try
        {
          // Any parse or read error ends the import with the failure message before anything is
          // written.
          cxl.Load(importFileCollectionPath);
        }
        catch
        {
          MessageBoxEx.Show(_ownerOptionWindow, "マイコレクションのインポートに失敗しました。",
            MessageBoxButton.OK, MessageBoxImage.Exclamation);
          return;
        }
        
        //マイコレクションを含む正しいファイルか
        XmlNodeList nconverLenots = cxl.SelectNodes(@"/presentation/mycollection");

        // The file must contain at least one /presentation/mycollection node to count as a
        // collection file.
        if (nconverLenots.Count > 0)
        {
          // The target is always the fixed collection file name in the data folder, so an import
          // replaces the whole collection.
          string createFileName = Path.CombinePath(
               false, InitializePresentation.DataSavePath, "mycollection.xml");
          
          //既に存在した時の処理
          if (System.IO.File.Exists(createFileName))
          {
            // The default button is No, so an accidental Enter keeps the existing collection.
            if (MessageBoxEx.Show(_ownerOptionWindow, "マイコレクションが既に存在します。\n\n" +
              "データを上書きしますがよろしいですか？", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
            {
              MessageBoxEx.Show(_ownerOptionWindow, "マイコレクションのインポートをキャンセルしました。");
              return;
            }
          }
         
          //読み込み専用ファイルを通常に戻す
          try
          {
            // A read-only target is reset to normal attributes first so the overwriting copy can
            // replace it.
            FileInfo createFileInfo = new FileInfo(createFileName);
            if (createFileInfo.Exists)
              if ((createFileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                createFileInfo.Attributes = FileAttributes.Normal;
              
            // Copy failure is reported through the return value; the book conversion and success
            // message run only when the copy succeeds.
            if (!IO.File.Copy(importFileCollectionPath, createFileName, true, FileAttributes.Normal))
            {
              MessageBoxEx.Show(_ownerOptionWindow, "マイコレクションのインポートに失敗しました。",
              MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
              //正常に処理が終了した時にBookNameをBookIdにコンバートする
              BookInfo.ConvertFileBookInfoToBookId(createFileName);
              // This and the following messages take their owner from the visual tree rather than
              // the cached field.
              MessageBoxEx.Show(Window.GetWindow(this), "マイコレクションのインポートが完了しました。");
            }

          }
          catch
          {
            // Exceptions from attribute changes, the copy or the book conversion all end in the
            // same failure message.
            MessageBoxEx.Show(Window.GetWindow(this), "マイコレクションのインポートに失敗しました。",
              MessageBoxButton.OK, MessageBoxImage.Exclamation);
          }
        }
        else
        {
          MessageBoxEx.Show(Window.GetWindow(this), "指定されたファイルはマイコレクションではありません。",
            MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
      }
    }
   
    /// <summary>
    /// クラスのインポート
    /// </summary>
    /// <param name="spdFilePath"></param>
    /// <returns></returns>
    private bool importClass(string spdFilePath)
    {
      //インポートされたクラスがあればtrue、一部失敗した場合はnull
      bool? importResult = false;

      // Steps in order: back up the data folder, extract the archive into a fresh temporary
      // folder, bring in the class0 folder, copy each listed class directory, then merge the class
      // list and save it. importResult is tri-state: false means nothing imported yet, true means
      // something was imported, and null means at least one step failed; the final save result
      // overwrites it.
      ReadOptions readOptions = new ReadOptions();
      readOptions.Encoding = Encoding.UTF8;

      //バックアップディレクトリをコピー＆圧縮する

      string fileName = DateTime.Now.ToString("yyyyMMdd_HH-mm-ss");
      // The backup is named from the current time in the yyyyMMdd_HH-mm-ss pattern inside the
      // BackupData folder, so each import gets a distinct backup.
      string bkPath = Path.CombinePath(false, InitializePresentation.DataSavePath, "BackupData", fileName);

      if (string.IsNullOrEmpty(bkPath))
      {
        return false;
      }

      // BackupData itself is excluded so the backup does not copy earlier backups into the new
      // one.
      IO.Directory.CopyDirectoryWithoutDesignatedDirectory(new DirectoryInfo(InitializePresentation.DataSavePath),
          new DirectoryInfo(bkPath), false, "BackupData");

      using (ZipFile zip2 = new ZipFile(Encoding.UTF8))
      {
        try
        {
          // The copied folder is zipped into a sibling file with a .bak extension and then
          // deleted; any failure here is ignored and the import continues.
          zip2.AddSelectedFiles("name = *", bkPath, "", true);
          zip2.Save(bkPath + ".bak");
          DirectoryInfo di = new DirectoryInfo(bkPath);
          di.Delete(true);
        }
        catch
        { }
      }

      //----------ここからインポート用のフォルダにファイルを一時的に出力する

      string tempImportDirPath = Path.CombinePath(false, InitializePresentation.TempDataPath, "ImportData");
      // Each early exit from here on removes the backup folder before returning false.
      if (string.IsNullOrEmpty(tempImportDirPath))
      {
        IO.Directory.DeleteDirectory(new DirectoryInfo(bkPath), false);
        return false;
      }

      // A randomly named subfolder keeps this extraction apart from other contents of the
      // temporary import folder.
      DirectoryInfo extractDir = Dorlania.CYTETEC.Common.IO.Directory.CreateRandomNameDirecory(tempImportDirPath);
      extractDir.Create();

      using (ZipFile zip = ZipFile.Read(spdFilePath, readOptions))
      {
        // Existing files in the extraction folder are overwritten without prompting.
        zip.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;

        //指定したディレクトリに解凍する          
        foreach (ZipEntry e in zip)
        {
          // An entry is extracted only if its combined path resolves inside the extraction folder;
          // a name such as ../x resolves outside and is skipped.
          if (!isPathInDirectory(extractDir.FullName, System.IO.Path.Combine(extractDir.FullName, e.FileName)))
          {
            continue;
          }
          e.Extract(extractDir.FullName, zip.ExtractExistingFile);
        }
      }


      // The first CombinePath argument differs from the app list's; an empty result for either
      // list ends the import.
      string importClassListFilePath = Path.CombinePath(true, extractDir.FullName, "classlist.xml");
      string appClassListFilePath = Path.CombinePath(false, InitializePresentation.DataSavePath, "classlist.xml");

      if (string.IsNullOrEmpty(importClassListFilePath) || string.IsNullOrEmpty(appClassListFilePath))
      {
        IO.Directory.DeleteDirectory(new DirectoryInfo(bkPath), false);
        return false;
      }

      // Counts every class element in the imported list, including ones later skipped, and is used
      // to decide the final message.
      int allClassImportNum = 0; //インポートすべきデータの数
      // Counts classes actually copied in, whether added, renamed or replacing an existing one;
      // the merge and save only run when it is above zero.
      int mergeClassNum = 0;     //実際にマージする

      //アプリ側にクラスリストが存在するなら
      if ( System.IO.File.Exists(appClassListFilePath))
      {
        //インポートするクラスリスト
        XmlDocument importClassList = new XmlDocument();
        importClassList.XmlResolver = null;
        importClassList.Load(importClassListFilePath);

        //現時点でアプリ内に存在するクラスリスト
        XmlDocument appClassList = new XmlDocument();
        appClassList.Load(appClassListFilePath);

        string importClassName = "";

        // class0 holds the data the prompts call common to all classes; an empty path means the
        // archive has none and this part is skipped.
        string classAlldirectoryName = Dorlania.CYTETEC.Common.IO.Path.CombinePath(
             true, extractDir.FullName, "class0");

        if (!string.IsNullOrEmpty(classAlldirectoryName))
        {
          string appClassAlldirectoryName = Dorlania.CYTETEC.Common.IO.Path.CombinePath(
               false, InitializePresentation.DataSavePath, "class0");

          // If the app already has its own class0, the user chooses how to handle the clash;
          // otherwise the folder is copied straight in.
          if (Directory.Exists(appClassAlldirectoryName))
          {
            //全クラス共通データの重複処理
            string newClassName = "";
            string searchClassName = "";

            // Tries suffixes _1 to _999 on the common-data label and stops at the first name found
            // in neither class list; if _1 and _2 are taken, _3 is used.
            for (int i = 1; i < 1000; i++)
            {
              newClassName = "(全クラス共通)_" + i;

              searchClassName = Dorlania.CYTETEC.Common.Xml.Element.SingleQuoteConvert(newClassName);

              XmlNode appRedundancyClass 
                = appClassList.SelectSingleNode( "/presentation/classes/class[@name =" + searchClassName + "]");
              XmlNode importRedundancyClass 
                = importClassList.SelectSingleNode("/presentation/classes/class[@name =" + searchClassName + "]");

              if (appRedundancyClass != null || importRedundancyClass != null)
                continue;

              break;
            }
            
            // Custom labels map the results: Yes renames and imports, No replaces the current
            // common data, Cancel imports no common data; Cancel is the default.
            MessageBoxResult result = MessageBoxEx.Show(_ownerOptionWindow, 
                            "お使いの環境にはすでに全クラス共通データが存在します。\n" +
                            "クラス名を「" + newClassName + " 」に変更してインポートしますか？",
                            MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel,
                            "", "クラス名を変更して取り込む", "現在のデータと置き換える", "全クラス共通データをインポートしない", "");

            if (result == MessageBoxResult.Yes)
            {
              //クラス名を変更してから取り込む処理

              XmlElement importNode = appClassList.CreateElement("class");
              // A new class element is built in the app document so the renamed common data
              // becomes an ordinary class entry.
              importNode.SetAttribute("name", newClassName);

              string dir = "";
              // CheckNewClassDirectory supplies the directory name through dir; an empty return
              // skips the renamed import without a message.
              if (!string.IsNullOrEmpty(Dorlania.CYTETEC.Presentation.Common.Class.ClassData.CheckNewClassDirectory(importClassList, ref dir)))
              {
                importNode.SetAttribute("directory", dir);

                if (!importClassDirectory(dir, classAlldirectoryName, importClassList, importNode, false))
                {
                  MessageBoxEx.Show(_ownerOptionWindow, "全クラス共通データのインポートに失敗しました。");
                  importResult = null;
                }
                else
                {
                  //ディレクトリの読み込みの成功で classList.xmlの編集を始める
                  try
                  {
                    // This entry is appended and saved right away, separate from the merge save at
                    // the end of the method.
                    XmlNode classes = appClassList.SelectSingleNode("//classes");

                    if (classes != null)
                    {
                      classes.AppendChild(importNode);

                      if (Dorlania.CYTETEC.Presentation.Common.Xml.Document.Save(appClassList, appClassListFilePath))
                      {
                        importResult = true;
                      }
                      else
                      {
                        MessageBoxEx.Show(_ownerOptionWindow, "全クラス共通データのインポートに失敗しました。");
                        importResult = null;
                      }
                    }
                    else
                    {
                      MessageBoxEx.Show(_ownerOptionWindow, "全クラス共通データのインポートに失敗しました。");
                      importResult = null;
                    }

                  }
                  catch
                  {
                    MessageBoxEx.Show(_ownerOptionWindow, "全クラス共通データのインポートに失敗しました。");
                    importResult = null;
                  }
                }

              }
            }
            else if (result == MessageBoxResult.No)
            {
              // Replace: files in the app's class0 are deleted, the imported class0 is copied over
              // them, and attributes are cleared on the result.
              try
              {
                //現在の全クラス共通データを消去して置き換える処理
                Dorlania.CYTETEC.Presentation.Common.IO.Directory.DeleteFiles(new DirectoryInfo(appClassAlldirectoryName), false);
                Dorlania.CYTETEC.Presentation.Common.IO.Directory.CopyDirectory(
                    new DirectoryInfo(classAlldirectoryName), new DirectoryInfo(appClassAlldirectoryName));
                Dorlania.CYTETEC.Presentation.Common.IO.Directory.RemoveAttribute(new DirectoryInfo(appClassAlldirectoryName));

                importResult = true;
              }
              catch
              {
                MessageBoxEx.Show(_ownerOptionWindow, "全クラス共通データのインポートに失敗しました。");
                importResult = null;
              }
            }
          }
          else
          {
            // No existing class0, so no prompt; exceptions here are not caught in this method and
            // reach the caller's catch.
            Dorlania.CYTETEC.Presentation.Common.IO.Directory.CopyDirectory(
                    new DirectoryInfo(classAlldirectoryName), new DirectoryInfo(appClassAlldirectoryName));
            Dorlania.CYTETEC.Presentation.Common.IO.Directory.RemoveAttribute(new DirectoryInfo(appClassAlldirectoryName));

            importResult = true;
          }
        }
        
        //クラスのインポート処理
        string importClassDirPath;
        string className = "";
        string searchQuestionPath = "";

        // Each class element needs both a name and a directory attribute to be processed.
        XmlNodeList importNodeList = importClassList.SelectNodes(@"/presentation/classes/class");
        foreach (XmlElement nc in importNodeList)
        {
          allClassImportNum++;

          className = nc.GetAttribute("name");
          importClassName = nc.GetAttribute("directory");
          
          if (string.IsNullOrEmpty(className) || string.IsNullOrEmpty(importClassName))
          {
            continue;
          }
          else
          {
            // The directory comes from the archive's own list, so it is checked to resolve inside
            // the extraction folder before use.
            importClassDirPath = Path.CombinePath(false, extractDir.FullName, importClassName);

            if (!isPathInDirectory(extractDir.FullName, importClassDirPath))
            {
              continue;
            }

            // The converted name is placed directly into the XPath predicate, so the conversion
            // must supply the literal's quotes.
            searchQuestionPath = Dorlania.CYTETEC.Common.Xml.Element.SingleQuoteConvert(className);
            XmlNode redundancyClass = appClassList.SelectSingleNode("/presentation/classes/class[@name =" + searchQuestionPath + "]");


            //重複データがない場合
            if (redundancyClass == null)
            {
              // No clash: the directory keeps its archive name, though importClassDirectory picks
              // a free one if that directory already exists in the app.
              if (!importClassDirectory(importClassName, importClassDirPath, importClassList, nc, false))
              {
                MessageBoxEx.Show(_ownerOptionWindow, "クラス名:" + className + "\nのインポートに失敗しました。");
                importResult = null;
              }
              else
              {
                mergeClassNum++;
                // The imported marker tells mergeClassListFile which elements to add to the app
                // list.
                nc.SetAttribute("imported", "true");
              }
            }
            else
            {
              string newClassName = "";

              //重複処理
              for (int i = 1; i < 1000; i++)
              {
                // Suffixes are tried against both lists so a new name cannot clash with another
                // class still waiting to be imported; for class A with A_1 already present, A_2 is
                // offered.
                newClassName = className + "_" + i;

                searchQuestionPath = Dorlania.CYTETEC.Common.Xml.Element.SingleQuoteConvert(newClassName);
                XmlNode redundancyAppClass = appClassList.SelectSingleNode("/presentation/classes/class[@name =" + searchQuestionPath + "]");
                XmlNode redundancyClass2 = importClassList.SelectSingleNode("/presentation/classes/class[@name =" + searchQuestionPath + "]");

                if (redundancyAppClass != null || redundancyClass2 != null)
                  continue;

                break;
              }

              // On this path the extraction folder is deleted and the data folder is restored from
              // the backup copy before returning false.
              if (string.IsNullOrEmpty(newClassName))
              {
                MessageBoxEx.Show(_ownerOptionWindow, "Studyaid D.B.プレゼンテーションデータのインポートに失敗しました。",
                MessageBoxButton.OK, MessageBoxImage.Exclamation);

                IO.Directory.DeleteDirectory(extractDir, false);
                IO.Directory.DeleteFilesWithoutDesignatedDirectory(new DirectoryInfo(InitializePresentation.DataSavePath), "BackupData");
                IO.Directory.CopyDirectory(new DirectoryInfo(bkPath), new DirectoryInfo(InitializePresentation.DataSavePath));
                IO.Directory.RemoveAttribute(new DirectoryInfo(InitializePresentation.DataSavePath));

                return false;
              }
              else
              {
                // Same three choices as for the common data; Cancel, the default, skips only this
                // class.
                MessageBoxResult result = MessageBoxEx.Show(_ownerOptionWindow, 
                            "お使いの環境にはすでにクラス名「" + className + "」が存在します。\n" +
                            "クラス名を「" + newClassName + " 」に変更してインポートしますか？",
                            MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel,
                            "", "クラス名を変更して取り込む", "現在のクラスと置き換える", "このクラスをインポートしない", "");

                if (result == MessageBoxResult.Yes)
                {
                  //クラス名を変更してから取り込む処理
                  nc.SetAttribute("name", newClassName);

                  string dir = "";
                  if (!string.IsNullOrEmpty(Dorlania.CYTETEC.Presentation.Common.Class.ClassData.CheckNewClassDirectory(importClassList, ref dir)))
                  {
                    nc.SetAttribute("directory", dir);

                    // The class gets a newly chosen free directory rather than its archive
                    // directory name.
                    if (!importClassDirectory(dir, importClassDirPath, importClassList, nc, false))
                    {
                      MessageBoxEx.Show(_ownerOptionWindow, "クラス名:" + newClassName + "\nのインポートに失敗しました。");
                      importResult = null;
                    }
                    else
                    {
                      mergeClassNum++;
                      nc.SetAttribute("imported", "true");
                    }
                  }
                }
                else if (result == MessageBoxResult.No)
                {
                  // Replace: the existing class keeps its app entry and directory, and its
                  // contents are overwritten.
                  searchQuestionPath = Dorlania.CYTETEC.Common.Xml.Element.SingleQuoteConvert(className);

                  XmlElement node
                    = appClassList.SelectSingleNode("/presentation/classes/class[@name =" + searchQuestionPath + "]") as XmlElement;

                  if (node != null)
                  {
                    string dirName = node.GetAttribute("directory");
                    if (!string.IsNullOrEmpty(dirName))
                    {
                      // Passing true empties the existing directory before copying; the element is
                      // not marked imported because the app list already has this name.
                      if (!importClassDirectory(dirName, importClassDirPath, importClassList, nc, true))
                      {
                        MessageBoxEx.Show(_ownerOptionWindow, "クラス名:" + className + "\nのインポートに失敗しました。");
                        importResult = null;
                      }
                      else
                      {
                        mergeClassNum++;
                      }
                    }
                  }
                }
              }
            }
          }
        }

        //classlist.xmlの編集および保存
        if (mergeClassNum > 0)
        {
          //appにメージする過程を入れる
          mergeClassListFile(importClassList, appClassList);

          // When saving fails, the import is reported as partly failed.
          if (Dorlania.CYTETEC.Presentation.Common.Xml.Document.Save(appClassList,appClassListFilePath))
          {
            // A successful save sets importResult to true even if an earlier step set it to null.
            importResult = true;
          }
          else
          {
            importResult = null;
          }
        }
      }
      
      //最終的に処理が終了した時のメッセージを出す
      if (importResult ?? false)	
      {
        // true: full success; null: finished with some class failures; false splits into nothing
        // importable versus everything declined.
        MessageBoxEx.Show(_ownerOptionWindow, "Studyaid D.B.プレゼンテーションデータのインポートが完了しました。");
      }
      else if (!importResult.HasValue)
      {
        MessageBoxEx.Show(_ownerOptionWindow, "Studyaid D.B.プレゼンテーションデータのインポート処理が完了しましたが" +
                   "\n一部のクラスデータのインポートに失敗しました。");
      }
      else if (allClassImportNum < 1)
      {
        MessageBoxEx.Show(_ownerOptionWindow, "インポート可能なデータが存在しませんでした。");
        // When nothing was imported, the backup folder is removed; other outcomes leave it in
        // place.
        IO.Directory.DeleteDirectory(new DirectoryInfo(bkPath), false);        
      }
      else if (mergeClassNum < 1)
      {
        MessageBoxEx.Show(_ownerOptionWindow, "Studyaid D.B.プレゼンテーションデータのインポートをキャンセルしました。");
        IO.Directory.DeleteDirectory(new DirectoryInfo(bkPath), false);
      }
     
      // The temporary extraction folder is removed in every outcome that reaches this point.
      IO.Directory.DeleteDirectory(extractDir, false);
      return true;
    }
    
    /// <summary>
    /// インポートクラスのimportProcess用
    /// </summary>
    /// <param name="directoryName"></param>
    /// <param name="importDirectoryPath"></param>
    /// <param name="importClassListDocument"></param>
    /// <param name="classElement"></param>
    /// <param name="isOverwrite"></param>
    /// <returns></returns>
    private bool importClassDirectory( 
        string directoryName, string importDirectoryPath, XmlDocument importClassListDocument, XmlElement classElement, bool isOverwrite)
    {
      // Returns false when the directory name is empty, the target resolves outside the data
      // folder, the source path is empty, or any file operation throws.
      bool result = true;

      if (string.IsNullOrEmpty(directoryName))
      {
        return false;
      }

      string appDirectoryPath = Path.CombinePath(false, InitializePresentation.DataSavePath, directoryName);
      // directoryName may come from the imported list, so the combined target must stay under the
      // data folder.
      if (!isPathInDirectory(InitializePresentation.DataSavePath, appDirectoryPath))
      {
        return false;
      }
      if (!string.IsNullOrEmpty(importDirectoryPath))
      {
        try
        {
          DirectoryInfo classDirectory;
          // A target that does not exist yet is created below, just before the copy.
          if ( !System.IO.Directory.Exists(appDirectoryPath))
          {
            //クラスが新規作成の旨の処理
            classDirectory = new DirectoryInfo(appDirectoryPath);
          }
          else
          {
            if (isOverwrite)
            {
              // Overwrite mode empties the existing directory and recreates it so stale files from
              // the old class do not remain.
              IO.Directory.DeleteDirectories(new DirectoryInfo(appDirectoryPath));
              classDirectory = new DirectoryInfo(appDirectoryPath);
              classDirectory.Create();
            }
            else
            {
              // Without overwrite, an existing directory is not reused: a free name is chosen and
              // written back to the class element so the class list points to the new folder.
              classDirectory = new DirectoryInfo(Dorlania.CYTETEC.Presentation.Common.Class.ClassData.CheckNewClassDirectory(importClassListDocument, ref directoryName));
              classElement.SetAttribute("directory", directoryName);
            }
          }

          // If the archive has no folder for this class, an empty directory is created at the
          // target path instead of copying.
          if (System.IO.Directory.Exists(importDirectoryPath))
          {
            if (!System.IO.Directory.Exists(appDirectoryPath))
            {
              classDirectory.Create();
            }

            //ディレクトリをコピー
            IO.Directory.CopyDirectory(
                new DirectoryInfo(importDirectoryPath), classDirectory);
            // Attributes are cleared on the copied tree, as after the other directory copies in
            // this file.
            IO.Directory.RemoveAttribute(classDirectory);
          }
          else
          {
            DirectoryInfo cloneclassDirectory = new DirectoryInfo(appDirectoryPath);
            cloneclassDirectory.Create();
          }
        }
        catch
        {
          result = false;
        }
      }
      else
      {
        result = false;
      }
      return result;
    }

    /// <summary>
    /// パスが指定ディレクトリの配下にあるかどうか
    /// </summary>
    /// <param name="baseDirectory"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    private static bool isPathInDirectory(string baseDirectory, string path)
    {
      // Empty arguments count as outside.
      if (string.IsNullOrEmpty(baseDirectory) || string.IsNullOrEmpty(path))
        return false;
      try
      {
        // Both paths are made absolute and a single trailing separator is forced on the base, so
        // base C:\a\b matches C:\a\b\x but not C:\a\bc\x.
        string basePath = System.IO.Path.GetFullPath(baseDirectory).TrimEnd(
            System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
        string fullPath = System.IO.Path.GetFullPath(path);
        // Because GetFullPath resolves .. segments, C:\a\b\..\c\x becomes C:\a\c\x and fails the
        // check; the comparison ignores case.
        return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
      }
      catch
      {
        // Paths GetFullPath cannot handle are treated as outside.
        return false;
      }
    }

    /// <summary>
    /// プラスでクラスリストのマージを行う
    /// </summary>
    /// <param name="importClassListDocument"></param>
    /// <param name="appClassListDocument"></param>
    /// <returns></returns>
    private bool mergeClassListFile(
        XmlDocument importClassListDocument, XmlDocument appClassListDocument)
    {
      // The result is never set to false, so this method always reports true.
      bool result = true;
      string clsName = "";
      string searchClsName = "";
      
      // Nodes are appended to this element; the caller saves the document afterwards.
      XmlNode appDocClasses = (appClassListDocument.SelectSingleNode("/presentation/classes"));

      // Each element of the imported list is visited, including ones skipped during import, but
      // only those meeting the condition below are copied.
      XmlNodeList importNodeList = importClassListDocument.SelectNodes(@"/presentation/classes/class");
      foreach (XmlElement c in importNodeList)
      {
        XmlElement node = appClassListDocument.CreateElement("class");
        //先にクラス名を文字列で取得しておいて下さい
        clsName = c.GetAttribute("name");
        if (!string.IsNullOrEmpty(clsName))
        {
          searchClsName = Dorlania.CYTETEC.Common.Xml.Element.SingleQuoteConvert(clsName);
          XmlNode redundancyClass = appClassListDocument.SelectSingleNode(
                  "/presentation/classes/class[@name =" + searchClsName + "]");

          // Only imported classes whose names are absent from the app list are added, so classes
          // replaced in place are not duplicated.
          if (redundancyClass == null && c.GetAttribute("imported") == "true")
          {
            try
            {
              // Only name and directory are carried over; the imported marker stays on the import
              // document.
              node.SetAttribute("name", c.GetAttribute("name"));
              node.SetAttribute("directory", c.GetAttribute("directory"));
              // An append failure is ignored and the remaining elements are still processed.
              appDocClasses.AppendChild(node);
            }
            catch
            { }
          }
        }
      }
      return result;
    }
    #endregion

    /// <summary>
    /// 変更ボタン
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonChange_Click(object sender, RoutedEventArgs e)
    {
      //データの保存先を変更
      string selectedPath = IO.Directory.SelectDirectory(textBoxSavePath.Text, "保存先を指定してください");


      //保存先が同じなら終了
      if (String.Compare(textBoxSavePath.Text, selectedPath, true) == 0)
        return;

      // An empty result, presumably from cancelling the folder dialog, leaves the current setting
      // untouched.
      if (!string.IsNullOrEmpty(selectedPath))
      {
        //データフォルダそのものが選択された場合はその親フォルダを保存先とする
        // Choosing the data folder itself is treated as choosing its parent, matching how the path
        // is shown on load.
        selectedPath = parentOfDataFolder(selectedPath);

        // checkUnavailable shows its own message on failure, so this branch only restores the
        // displayed path.
        if (!checkUnavailable(selectedPath))
        {
          RedoSavePath();
          return;
        }

        // The new path is only shown and flagged here; ChangeSavePath applies it.
        textBoxSavePath.Text = selectedPath;
        //変更フラグを立てて保存
        OptionWindow ownerWin = _ownerOptionWindow ?? System.Windows.Window.GetWindow(this) as OptionWindow;
        // The cached owner may be null if the control loaded without a save path, so the window is
        // looked up from the visual tree as a fallback.
        if (ownerWin != null) ownerWin.IsDataSavePathChanged = true;
      }
    }

    /// <summary>
    /// テキストボックスのテキスト内容が変更されたら変更フラグを立てる
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void textBoxSavePath_TextChanged(object sender, TextChangedEventArgs e)
    {
      // Sets the flag only once the options window has loaded and only if it is not already set,
      // so typing directly into the box also marks the path as changed.
      if (_ownerOptionWindow != null && _ownerOptionWindow.IsLoaded &&
        !_ownerOptionWindow.IsDataSavePathChanged )
      {
        //保存先が変更された
        _ownerOptionWindow.IsDataSavePathChanged = true;
      }
    }


    /// <summary>
    /// リセットボタンが押されたら標準位置に戻す
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonReset_Click(object sender, RoutedEventArgs e)
    {
      // Resets to the application's default data path without the checkUnavailable validation used
      // for chosen folders.
      textBoxSavePath.Text = InitializePresentation.AppDataPath;
      //変更フラグを立てて保存
      OptionWindow ownerWin = _ownerOptionWindow ?? System.Windows.Window.GetWindow(this) as OptionWindow;
      if (ownerWin != null) ownerWin.IsDataSavePathChanged = true;
    }

    /// <summary>
    /// 保存先を変更するのから最終的に有効にする時の認可ルーチン
    /// </summary>
    public bool ChangeSavePath()
    {
      // With an empty text box, no path is changed, but the configuration is still saved and true
      // returned.
      if (!string.IsNullOrEmpty(textBoxSavePath.Text))
      {
         string savePath = textBoxSavePath.Text;

        String msg = "保存先を変更する前に実行中のプレゼンテーションを終了する必要があります。" +
          Environment.NewLine + Environment.NewLine + "書き込んだデータを保存しますか？";
        //終了しますか？

        OptionWindow optionWin = System.Windows.Window.GetWindow(this) as OptionWindow;
        // Returns false without changing anything when the control is not hosted in an options
        // window.
        if (optionWin == null)
        {
          return false;
        }

        PresenWindow presenWin = (optionWin.Owner as PresenWindow);
        //プレゼンテーションが有効になっていたら処理を中断する

        if (presenWin != null)
        {
          //読み取り専用のウィンドウは問答無用で閉じる
          if (presenWin.BookSettingData.ReadOnly == true)
          {
            // The message is owned by the cached field while the checks use the window found from
            // the visual tree.
            if (MessageBoxEx.Show(_ownerOptionWindow, "保存先を変更する前に実行中のプレゼンテーションを終了する必要があります。" +
            "\n終了してもよろしいですか？", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
              // Answering No keeps the presentation open and leaves the path unchanged.
              presenWin.IsSaved = true;  //最初に警告文を出すので 保存済みフラグは立ていても大丈夫なはず
              return false;
            }
          }
          else if (!((PresenWindow)presenWin).CloseWindow(msg).HasValue)
          {
            //オプションを終了しないが変更した結果も反映しない
            //そしてプレゼンの有効状態も戻さない
           
            return false;
          }
          
          //MainWindowを元に戻してウィンドウを閉じる
          InitializePresentation.AppClass.MainWindow = _ownerOptionWindow;
          //オプションに可視状態を戻す
          optionWin.Owner = null;
          // The presentation closes before SetDataSavePath, so it is no longer open when the data
          // path changes.
          presenWin.Close();
        }
        
        //保存先を変更する
        if (InitializePresentation.SetDataSavePath(savePath))
        {
          // DataSavePath is read back after SetDataSavePath rather than using the entered text,
          // and that folder is created if missing.
          DirectoryInfo savePathInfo = new DirectoryInfo(InitializePresentation.DataSavePath);
          if (!savePathInfo.Exists)
          {
            try
            {
              savePathInfo.Create();
            }
            catch
            {
              MessageBoxEx.Show(_ownerOptionWindow, "指定した場所にデータを作成できませんでした。",
                MessageBoxButton.OK, MessageBoxImage.Exclamation);
              return false;
            }
          }

          //再度設定し直す（もしかしたら作成に失敗しているかもしれないので）
          if (!InitializePresentation.SetDataSavePath(savePath))
          {
            // SetDataSavePath is called a second time once the folder exists, and a failure now
            // reports the folder as not created.
            MessageBoxEx.Show(_ownerOptionWindow, "指定した場所にデータを作成できませんでした。",
               MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return false;
          }
        }
      }
      
      // The configuration is saved on every path that reaches here, whether or not the location
      // changed.
      InitializePresentation.SaveConfigData();
      return true;
    }   

    /// <summary>
    /// 変更できなかったデータを元に戻す
    /// </summary>
    public void RedoSavePath()
    {
      // The text box is reverted to the current DataSavePath, shown as its parent when it is the
      // data folder itself, as on load.
      string path = InitializePresentation.DataSavePath;
      // An empty or null path is copied as is because a DirectoryInfo cannot be built from an
      // empty string.
      textBoxSavePath.Text = string.IsNullOrEmpty(path) ? path : parentOfDataFolder(path);
    }

    /// <summary>
    /// データフォルダそのもののパスならその親フォルダのパスを、それ以外はそのままを返す
    /// </summary>
    private static string parentOfDataFolder(string path)
    {
      // Throws on an empty path, which is why callers check for empty first.
      DirectoryInfo di = new DirectoryInfo(path);
      // Only the final folder name is compared, so a path ending in the data folder name, with a
      // parent, yields the parent; any other path, or a root, comes back unchanged.
      return (di.Name == "数研プレゼンテーションデータ" && di.Parent != null) ? di.Parent.FullName : path;
    }

    /// <summary>
    /// 設定できるファイルかどうか
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private bool checkUnavailable(string path)
    {
      // Returns true when the folder can hold the data folder, either newly created or already
      // present; every false return has already shown its own message.
      DirectoryInfo dInfo = new DirectoryInfo(path);

      // The roaming application data folder and the temp folder are refused as locations.
      string appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
      string tempPath = System.IO.Path.GetTempPath();
      // The test is a case-sensitive substring match, so any path containing either folder's text
      // is refused, not only paths beneath it.
      if (path.Contains(appPath) || path.Contains(tempPath))
      {
        MessageBoxEx.Show(_ownerOptionWindow, "設定できない場所が指定されています",
          MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return false;
      }

      try
      {
        // A missing chosen folder is created first so the data subfolder can be made inside it.
        if (!dInfo.Exists)
          dInfo.Create();

        //データフォルダが無ければ作成し、既にあればそのまま使う
        if (dInfo.GetDirectories("数研プレゼンテーションデータ").Length == 0)
          dInfo.CreateSubdirectory("数研プレゼンテーションデータ");
        else
          throw new Common.CustomException.OverwriteException();
      }
      catch (System.Security.SecurityException)
      {
        // Security and access-denied errors both mean the location cannot be written.
        MessageBoxEx.Show(_ownerOptionWindow, "指定先に書き込み権限がないため設定できません。",
          MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return false;
      }
      catch (System.UnauthorizedAccessException)
      {
        MessageBoxEx.Show(_ownerOptionWindow, "指定先に書き込み権限がないため設定できません。",
          MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return false;
      }
      catch (System.IO.IOException)
      {
        // IOException covers existing-file conflicts as well as write failures, hence the combined
        // wording.
        MessageBoxEx.Show(_ownerOptionWindow, "指定先にすでにデータが存在するか書き込み権限が無いため設定できません。",
          MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return false;
      }

      catch (Common.CustomException.OverwriteException)
      {
        // The custom exception is thrown when the data subfolder already exists, so an existing
        // data folder is accepted for reuse without a message.
        return true;
      }
      catch
      {
        // Any other failure gets a generic message and the path is rejected.
        MessageBoxEx.Show(_ownerOptionWindow, "指定先の設定に失敗しました。",
          MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return false;
      }

      //全て問題がなかったらTrueを返却する
      return true;
    }
  }
}
