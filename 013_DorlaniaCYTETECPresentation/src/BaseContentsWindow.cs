/*
 * Shows a content page as a window and restores the objects drawn on it from a per-class XML save
 * file. The constructor records the content path, title and read-only/material flags. It turns on
 * file mode when the path lies outside the book's content directory. On Loaded, a default title is
 * chosen and the menu is checked, then prepareData applies read-only styling and resolves the save
 * path, edit-file list and copy button. After that, checkTempContentObjectPath loads or creates
 * the XML documents and loadTextData restores the objects. In presentation mode, picking another
 * class in the menu builds settings for that class, and setOtherClassWindow lays a comparison
 * window beside this one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Xml;
using Path = System.IO.Path;
using Dorlania.CYTETEC.Common;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common;
using Dorlania.CYTETEC.Presentation.Common.Book;
using Dorlania.CYTETEC.Presentation.Common.Xml;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// ペスタロッチ教材表示ウィンドウクラス
    /// BaseVerticalContentsWindowクラス用基底クラス
    /// </summary>
    public class BaseContentsWindow : PresenTemplateWindow
    {
        #region コンストラクタ

        /// <summary>
        /// The parameterless constructor sets no path, title or mode flag, so Tag stays null and
        /// Window_Loaded skips the save-data loading block.
        /// </summary>
        public BaseContentsWindow()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BaseContentsWindow(BookSettingData bookSettingData)
            : base(bookSettingData)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="bookSettingData"></param>
        /// <param name="contentsPath"></param>
        /// <param name="isReadOnly"></param>
        /// <param name="isMaterial"></param>
        /// <param name="title"></param>
        public BaseContentsWindow(BookSettingData bookSettingData, string contentsPath, bool isReadOnly, bool isMaterial, string title)
            : base(bookSettingData)
        {
            BookSettingData = bookSettingData;
            ContentsPath = contentsPath;
            // Tag doubles as a one-shot marker: Window_Loaded restores saved objects only while
            // Tag is non-null and clears it afterwards, so a later Loaded event does not reload
            // them.
            Tag = ContentsPath;

            // Both sides are upper-cased, so the containment test ignores case: a content
            // directory "C:\Book" and a path "c:\book\p1.png" keep file mode off, while a path
            // elsewhere turns it on. With no content directory set, file mode stays off.
            if (BookSettingData.ContentDirectoryPath != null && !ContentsPath.ToUpper().Contains(BookSettingData.ContentDirectoryPath.ToUpper()))
            {
                isFileMode = true;
            }

            // A null or empty title keeps the inherited Title, and Window_Loaded later fills in a
            // default.
            if (!string.IsNullOrEmpty(title))
            {
                FirstTitle = title;
                Title = title;
            }
            
            //画面タイトル

            //メニュータイトル
            menuTitle = "【コンテンツ】";

            // isReadOnly also sets IsContentReadMode, and prepareData uses it to add the not-saved
            // notice and restyle the menu.
            this.isReadOnly = isReadOnly;
            // isMaterial chooses the subject-specific default title and lets prepareData resolve
            // the save file even in file mode.
            this.isMaterial = isMaterial;
            IsContentReadMode = this.isReadOnly;
        }

        #endregion //コンストラクタ

        #region プロパティ

        /// <summary>
         /// コンテンツパス
         /// </summary>
         public string ContentsPath { get; protected set; }

         /// <summary>
        /// 最初表示用タイトル
        /// </summary>
        public string FirstTitle { get; protected set; }

        #endregion //プロパティ

        #region メンバ変数
        
        /// <summary>
        /// テンポラリコンテンツデータファイルパス
        /// </summary>
        protected string tempContentObjectPath;

        /// <summary>
        /// 読込専用モード
        /// </summary>
        protected bool isReadOnly;
            
        /// <summary>
        /// 部品・公式モード
        /// </summary>
        protected bool isMaterial;

        /// <summary>
        /// ファイルモード
        /// </summary>
        protected bool isFileMode;

        /// <summary>
        /// 他学級モード
        /// </summary>
        protected bool isOtherClassMode;
        
        /// <summary>
        /// サブメニュー背景ボーダー
        /// </summary>
        protected Border baseBorderSubMenu;

        /// <summary>
        /// メニュー背景ボーダー
        /// </summary>
        protected Border baseBorderMenu;

        /// <summary>
        /// ユーザーコントロール編集用メニュー
        /// </summary>
        protected UCSubEngMenu baseUCSubEngMenuItem;

        #endregion //メンバ変数

        #region イベントハンドラ

        /// <summary>
        /// Loadedイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Material windows without a title are named from the start type; a start type not
            // listed leaves Title empty, and FirstTitle is not set on this branch.
            if (isMaterial && string.IsNullOrEmpty(Title))
            {
                startType = InitializePresentation.StartType;

                //タイトル
                switch (startType)
                {
                    case ConstMembers.StartType.MathAndScience:
                        Title = "部品・公式";
                        break;
                    case ConstMembers.StartType.Japanese:
                        Title = "資料";
                        break;
                    case ConstMembers.StartType.English:
                        Title = "指導素材・活動素材";   //2014/11 指導素材・活動素材
                        break;
                    case ConstMembers.StartType.Social:
                        Title = "部品";
                        break;
                }

            }
            else if (string.IsNullOrEmpty(Title))
            {
                Title = "板書・コンテンツ　";

                // FirstTitle keeps the plain default before prepareData appends any read-only or
                // other-class suffix to Title.
                FirstTitle = Title;
            }

            if (InitializePresentation.VisibleClassWindow && MenuControl != null)
            {
                MenuControl.VisibleControlFromName("buttonComparison", Visibility.Visible);
            }

            // Close() does not stop this handler by itself, so the handler returns right after it
            // and prepareData never reads a missing MenuControl.
            if (MenuControl == null)
            {
                MessageBoxEx.Show(this, "メニュー情報の読み込みに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", string.Empty);
                Close();
                return;
            }

            // prepareData must run before the loading block because it computes
            // tempContentObjectPath, which checkTempContentObjectPath reads, and it appends its
            // suffixes to the title chosen above.
            prepareData();

            if (Tag != null)
            {
                // Loads or creates the per-class object XML and the shared class0 XML before any
                // saved objects are restored.
                checkTempContentObjectPath();   //事前準備 各ファイルの存在確認

                //縦書きコンテンツはロードしない
                if (!GetType().Equals(typeof(FlashContentsWindow)) && !GetType().Equals(typeof(HTMLContentsWindow)))
                {
                    loadTextData(objectDataDocument);     //textでの保存分をロード
                }

                //EmulationExecutionModeでタッチが有効になっている場合（スクロールが使えない）
                //黒板消しモードを表示しない
                if (FlashControl != null && !FlashControl.EmulationExecutionMode)
                {
                    VisibleDorlaniaBlindMode(true);
                }
                Tag = null;
            }

            // Menu setup runs on every Loaded event, whether or not data was loaded.
            setMenuStatus();            
        }

        /// <summary>
        /// 初期設定
        /// </summary>
        protected virtual void prepareData()
        {            
            //読込専用モード
            bool isReadOnlyMode = true;
            // The read-only notice is prefixed with the selected class name between markers on
            // other-class windows. isOtherClassMode is set on such a window before it is shown, so
            // it is already true when its Loaded event calls this.
            if (isReadOnly)
            {
                if (isOtherClassMode)
                {
                    Title = Title + "◆◆◆" + BookSettingData.SelectClassName + "◆◆◆　";
                }

                Title = Title + "＊この画面への書き込みは保存されません＊";
            }
            else
            {
                isReadOnlyMode = false;
            }

            if (isReadOnlyMode)
            {
                ReadOnlyMode();
            }            

            //管理ツールで、テンポラリをサブクラスより先に使っているため、ここで定義呼び出し
            //ファイルを開いて修正するメニューを設定
            //ファイルを開いた状態なら、アクティブにするメニューを設定
            if (!isFileMode || isMaterial)
            {
                getTempContentObjectPath();

                // For a rendered image whose name ends in _swf, the edit list is built from the
                // matching .swf; any other path falls back to the content path itself.
                string documentPath = getOriginalContentPath(ContentsPath);
                if (documentPath == null)
                {
                    documentPath = ContentsPath;
                }

                string folderPath = Path.GetDirectoryName(documentPath);

                MenuControl.DocumentInformations = EditFileInformation.CreateList(documentPath);

                if (MenuControl.DocumentInformations != null && MenuControl.DocumentInformations.Count > 0)
                {
                    // Several editable files show the edit button with a list and clear
                    // DocumentPath so none is preselected. Exactly one file is bound directly
                    // through DocumentPath with no list, and none hides the edit button.
                    if (MenuControl.DocumentInformations.Count > 1)
                    {
                        baseUCSubEngMenuItem.buttonEdit.Visibility = Visibility.Visible;
                        baseUCSubEngMenuItem.listBoxEditFileList.ItemsSource = MenuControl.DocumentInformations;
                        MenuControl.DocumentPath = null;
                    }
                    else if (MenuControl.DocumentInformations.Count == 1)
                    {
                        baseUCSubEngMenuItem.buttonEdit.Visibility = Visibility.Visible;
                        baseUCSubEngMenuItem.listBoxEditFileList.ItemsSource = null;
                        MenuControl.DocumentPath = MenuControl.DocumentInformations[0].FilePath;
                    }
                }
                else
                {
                    baseUCSubEngMenuItem.buttonEdit.Visibility = Visibility.Collapsed;
                    baseUCSubEngMenuItem.listBoxEditFileList.ItemsSource = null;
                    MenuControl.DocumentPath = null;
                }
            }

            //コピーボタンを表示
            if (InitializePresentation.StartType == ConstMembers.StartType.Japanese || InitializePresentation.StartType == ConstMembers.StartType.English)
            {
                string sourcePath = getOriginalContentPath(ContentsPath);
                if (sourcePath == null)
                {
                    sourcePath = ContentsPath;
                }

                string baseContentPath = Path.ChangeExtension(sourcePath, ".png");
                if (File.Exists(baseContentPath))
                {
                    baseUCSubEngMenuItem.buttonCopy.Visibility = Visibility.Visible;
                    // The button's Tag carries the PNG path for the copy action and is cleared
                    // whenever the file is missing.
                    baseUCSubEngMenuItem.buttonCopy.Tag = baseContentPath;
                }
                else
                {
                    baseUCSubEngMenuItem.buttonCopy.Visibility = Visibility.Collapsed;
                    baseUCSubEngMenuItem.buttonCopy.Tag = null;
                }
            }

            return;
        }

        /// <summary>
        /// 元となるコンテンツのパスを取得
        /// intent: 元となるファイルのパスを取得するときに使う
        /// </summary>
        /// <param name="path"></param>
        /// <returns>取得した元となるコンテンツのパス。取れない場合はnull</returns>
        private string getOriginalContentPath(string path)
        {
            // Only .png, .jpg and .jpeg qualify, compared after lowering the extension; any other
            // extension returns null.
            string fileNameWithoutExt = Path.GetFileNameWithoutExtension(path);
            string ext = Path.GetExtension(path).ToLower();
            if (ext != ".png" && ext != ".jpg" && ext != ".jpeg")
            {
                return null;
            }

            int swfIndex = fileNameWithoutExt.IndexOf("_swf");
            if (swfIndex != -1 && swfIndex == fileNameWithoutExt.Length - "_swf".Length)
            {
                // _swfで終わっていた
                return Path.GetDirectoryName(path) + @"\" + fileNameWithoutExt.Substring(0, swfIndex) + ".swf";
            }

            return null;
        }

        /// <summary>
        /// 読込専用モードにする
        /// </summary>
        protected virtual void ReadOnlyMode()
        {
            //読込専用モード
            if (MenuControl != null)
            {
                // Each style below is looked up with TryFindResource and skipped when missing, so
                // the window still works without the read-only theme.
                MenuControl.ReadOnlyMode(true);
            }

            //サブメニューを薄くする
            Style sstyle = TryFindResource("BorderReadOnlyMenuStyle") as Style;
            if (sstyle != null)
            {
                if (baseBorderSubMenu != null)
                {
                    baseBorderSubMenu.Style = sstyle;
                }
            }

            //背景を薄くする
            Style bstyle = TryFindResource("ReadOnlyButtonStyle") as Style;
            if (bstyle != null)
            {
                baseBorderMenu.Style = sstyle;

                // A style stored under a control type acts as the implicit style for every Button
                // in this window that has no explicit style. The old entry is removed first
                // because adding a duplicate key to a ResourceDictionary throws.
                if (Resources.Contains(typeof(Button)))
                {
                    Resources.Remove(typeof(Button));
                }

                Resources.Add(typeof(Button), bstyle);
            }

            Style tstyle = TryFindResource("ReadOnlyToggleButtonStyle") as Style;
            if (tstyle != null)
            {
                // Toggle and repeat buttons get the same implicit-style swap, so all three button
                // kinds take the read-only look.
                if (Resources.Contains(typeof(ToggleButton)))
                {
                    Resources.Remove(typeof(ToggleButton));
                }

                Resources.Add(typeof(ToggleButton), tstyle);
            }

            Style rstyle = TryFindResource("ReadOnlyRepeatButtonStyle") as Style;
            if (rstyle != null)
            {
                if (Resources.Contains(typeof(RepeatButton)))
                {
                    Resources.Remove(typeof(RepeatButton));
                }

                Resources.Add(typeof(RepeatButton), rstyle);
            }
        }



        /// <summary>
        /// 保存用ファイル取得
        /// </summary>
        protected virtual void getTempContentObjectPath()
        {
            // The save file takes the content's file name inside SaveContentsObjectDirectoryPath
            // with an .xml extension, so content p01.swf is saved as p01.xml.
            string contentFileName = Path.GetFileName(ContentsPath);
            tempContentObjectPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(
                false, BookSettingData.SaveContentsObjectDirectoryPath, contentFileName);

            // A null combine result is left as is, which makes checkTempContentObjectPath return
            // false.
            if (tempContentObjectPath != null)
            {
                tempContentObjectPath = Path.ChangeExtension(tempContentObjectPath, ".xml");
            }
        }
        #endregion //イベントハンドラ

        #region 独自メソッド

        /// <summary>
        /// 保存用ファイルの存在確認
        /// </summary>
        /// <returns></returns>
        protected bool checkTempContentObjectPath()
        {
            // Returns false when no save path is known or a needed save fails; true means
            // objectDataDocument is ready or was deliberately kept.
            if (tempContentObjectPath != null)
            {
                // A FlashContentsVerticalWindow that already holds a document keeps it and also
                // skips reloading the shared data; every other window rebuilds both documents from
                // disk.
                if (!(this is FlashContentsVerticalWindow) || objectDataDocument == null)  //縦書きコンテンツの一時データをロードしないようにする
                {
                    objectDataDocument = new XmlDocument();

                    // A missing save file is created at once as an empty presentation document
                    // with a do-not-edit note, so later saves have a file to update.
                    if (!File.Exists(tempContentObjectPath))
                    {
                        Dorlania.CYTETEC.Presentation.Common.Xml.Document.CreatePresentationDocument(objectDataDocument, "このデータはコンテンツ上に配置したオブジェクトの保存データです。直接編集は行わないでください。");
                        if (!Dorlania.CYTETEC.Presentation.Common.Xml.Document.Save(objectDataDocument, tempContentObjectPath))
                        {
                            MessageBoxEx.Show(this, "コンテンツの保存データファイルの作成に失敗しました。");
                            return false;
                        }
                    }
                    else
                    {
                        try
                        {
                            objectDataDocument.Load(tempContentObjectPath);
                        }
                        catch
                        {
                            // An unreadable save file is discarded and overwritten with a fresh
                            // empty document, so the objects it held are lost.
                            objectDataDocument = new XmlDocument();
                            Dorlania.CYTETEC.Presentation.Common.Xml.Document.CreatePresentationDocument(objectDataDocument, "このデータはコンテンツ上に配置したオブジェクトの保存データです。直接編集は行わないでください。");
                            if (!Dorlania.CYTETEC.Presentation.Common.Xml.Document.Save(objectDataDocument, tempContentObjectPath))
                            {
                                MessageBoxEx.Show(this, "コンテンツの保存データファイルの読み込みに失敗しました。");
                                return false;
                            }
                        }
                    }

                    commonObjectDataDoc = new XmlDocument();
                    // Shared objects sit at the same path with the selected class directory name
                    // replaced by "class0": "S:\class3\obj\p01.xml" with class directory "class3"
                    // reads "S:\class0\obj\p01.xml". Replace changes every occurrence of the name.
                    string commonObjectDataPath = tempContentObjectPath.Replace(BookSettingData.SelectClassDirectoryName, "class0");
                    if (File.Exists(commonObjectDataPath))//共通XMLデータの読込み
                    {
                        try
                        {
                            commonObjectDataDoc.Load(commonObjectDataPath);
                        }
                        catch
                        {
                            // A missing or unreadable shared file leaves commonObjectDataDoc null
                            // rather than empty, so readers must check for null.
                            commonObjectDataDoc = null;
                        }
                    }
                    else
                    {
                        commonObjectDataDoc = null;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// メニュー設定
        /// </summary>
        protected virtual void setMenuStatus()
        {
            // Only the link and presentation start modes change the menu; any other mode leaves it
            // as loaded.
            switch (startMode)
            {
                case ConstMembers.StartMode.LinkMode:
                    if (MenuControl != null)
                    {
                        MenuControl.Visibility = Visibility.Visible;
                        // Link mode swaps the normal menu panel for the link panel.
                        MenuControl.VisibleControlFromName("stackPanelLink", Visibility.Visible);
                        MenuControl.VisibleControlFromName("stackpanelMenuPanel", Visibility.Collapsed);
                        if (isReadOnly)//読込専用の場合は
                        {
                            MenuControl.EnableControlFromName("stackPanelLink", false);//リンクボタンを押下できないようにする
                        }
                    }
                    break;

                case ConstMembers.StartMode.PresentationMode:
                    if (MenuControl != null)
                    {
                        MenuControl.Visibility = Visibility.Visible;

                        // The class list is filled with the current class selected, and picking
                        // another class opens a comparison through
                        // listBoxClassList_SelectionChanged.
                        MenuControl.GetClassList(BookSettingData.SelectClassName);
                        if (MenuControl.ListBoxClassListData != null)
                        {
                            MenuControl.ListBoxClassListData.SelectionChanged += new SelectionChangedEventHandler(listBoxClassList_SelectionChanged);
                            if (InitializePresentation.VisibleClassWindow && MenuControl != null)
                            {
                                MenuControl.VisibleControlFromName("buttonComparison", Visibility.Visible);
                            }
                            // Adding to the personal collection is offered only for writable,
                            // non-material content.
                            if (!isReadOnly && !isMaterial)
                            {
                                MenuControl.VisibleControlFromName("buttonAddMyCollection", Visibility.Visible);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Acts only while the class-list popup is open, so selection changes made while it is
        /// closed open nothing. The popup is closed before the other class's data is prepared.
        /// </summary>
        protected void listBoxClassList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (MenuControl.PopupClassListData != null)
            {
                if (MenuControl.PopupClassListData.IsOpen)
                {
                    MenuControl.PopupClassListData.IsOpen = false;

                    ListBox itembox = sender as ListBox;
                    if (itembox != null && itembox.SelectedItem != null)
                    {
                        // Each step must succeed in order: valid book info, an XmlElement item,
                        // user data, load data and a save directory. Any failure returns silently
                        // without opening a window.
                        BookInfo bookinfo = new BookInfo(BookSettingData.BookId);
                        if (!bookinfo.HasValue)
                        {
                            return;
                        }

                        XmlElement element = itembox.SelectedItem as XmlElement;
                        if (element == null)
                        {
                            return;
                        }

                        BookSettingData bookSettingData = new BookSettingData();

                        //各アプリのデータを保存するファイルの名称を取得
                        string objectDataDocumentName = GetObjectDataDocumentName();

                        // The new settings describe the selected class but copy the book id,
                        // content directory and read-only flag from this window, so the comparison
                        // shows the same book.
                        prepareCompData(itembox, bookSettingData, null, objectDataDocumentName, "Content");
                        bookSettingData.BookId = bookinfo.BookId;
                        bookSettingData.ContentDirectoryPath = BookSettingData.ContentDirectoryPath;
                        bookSettingData.ReadOnly = BookSettingData.ReadOnly;

                        BookData bookdata = new BookData();
                        if (!bookdata.prepareUserData(bookSettingData, bookinfo.BookDirectory, true))
                        {
                            return;
                        }
                        if (!bookdata.prepareLoadData(bookSettingData))
                        {
                            return;
                        }

                        if (string.IsNullOrEmpty(bookSettingData.SaveContentsObjectDirectoryPath))
                        {
                            return;
                        }

                        // CreateCompWindow returns null in this class, so only overriding
                        // subclasses open a new window. isOtherClassMode is set before
                        // setOtherClassWindow shows it, so its prepareData adds the class-name
                        // marker.
                        BaseContentsWindow cwnd = CreateCompWindow(bookSettingData);
                        if (cwnd != null)
                        {
                            cwnd.OpenOwner = this;
                            cwnd.UpdateLayout();
                            cwnd.isOtherClassMode = true;

                            //他ウィンドウがサイズを書き換えていた場合、cwndのサイズ変更をすると
                            //画面からはみ出してしまうので、先に親ウィンドウを変更する必要あり。
                            //よく設定が変わるので、メソッドにしておく。
                            setOtherClassWindow(cwnd);
                        }
                        else
                        {
                            // With no new window, each window owned by the same owner whose exact
                            // type matches this one is laid out again, and any exception from the
                            // loop is ignored.
                            if (Owner != null)
                            {
                                if(Owner.OwnedWindows.Count > 0)
                                {
                                    try
                                    {
                                        BaseContentsWindow wnd = null;
                                        foreach (Window item in Owner.OwnedWindows)
                                        {
                                            wnd = item as BaseContentsWindow;
                                            if (wnd != null && this.GetType().Equals(wnd.GetType()))
                                            {
                                                //他学級ウィンドウがすでに表示されているので、
                                                //別のページを開く必要がない。
                                                setOtherClassWindow(wnd);
                                            }
                                        }
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 各アプリのデータを保存するファイルの名称を取得
        /// </summary>
        /// <returns></returns>
        protected virtual string GetObjectDataDocumentName()
        {
            // The base returns null; subclasses return the file name used for their object data
            // when building other-class settings.
            return null;
        }

        /// <summary>
        /// 他学級のコンテンツウィンドウを取得
        /// </summary>
        /// <param name="otherClassSettingData"></param>
        protected virtual BaseContentsWindow CreateCompWindow(BookSettingData otherClassSettingData)
        {
            // The base creates nothing, which sends the class-list handler to its fallback of
            // re-laying out windows already open.
            return null;
        }

        /// <summary>
        /// 他学級のコンテンツウィンドウを設定
        /// </summary>
        /// <param name="otherClassWindow"></param>
        protected void setOtherClassWindow(BaseContentsWindow otherClassWindow)
        {
            // Puts the comparison window on the right half and this one on the left. With
            // ScreenWidth 1920 and LeftMargin 0, both become 960 wide, the other at Left 960 and
            // this at Left 0, both full height at TopMargin.
            if (otherClassWindow != null)
            {
                // The minimum width scales with the system DPI factor, for example 750 at a scale
                // of 1.5, while the 580 minimum height does not.
                otherClassWindow.MinWidth = 500 * InitializePresentation.SystemDpiScale;
                otherClassWindow.MinHeight = 580;

                otherClassWindow.Width = InitializePresentation.ScreenWidth / 2;
                otherClassWindow.Height = InitializePresentation.ScreenHeight;
                otherClassWindow.Left = InitializePresentation.ScreenWidth / 2 + InitializePresentation.LeftMargin;
                otherClassWindow.Top = InitializePresentation.TopMargin;
                // Manual startup location makes Show honour the Left and Top set above instead of
                // centring the window.
                otherClassWindow.WindowStartupLocation = WindowStartupLocation.Manual;
                otherClassWindow.Show();

                otherClassWindow.WindowState = WindowState.Normal;//2012.01.29　他学級画面がサイズ変更と同時に最大化されてしまうため
                otherClassWindow.CloseSideMenu();//2012.03.05　他学級表示時サイドメニュー非表示
                otherClassWindow.WindowState = WindowState.Normal;

                // This window is resized only after the other is shown, and both close their side
                // menus and leave any maximized state.
                this.Width = InitializePresentation.ScreenWidth / 2;
                this.Height = InitializePresentation.ScreenHeight;
                Left = InitializePresentation.LeftMargin;
                Top = InitializePresentation.TopMargin;
                CloseSideMenu();//2012.03.05　他学級表示時、自分の画面のサイドメニュー非表示
                WindowState = WindowState.Normal;//2012.01.30　他学級画面がサイズ変更と同時に最大化されてしまうため
            }
        }
        

        #endregion //独自メソッド

        
    }
}
