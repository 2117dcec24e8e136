/*
 * Shows one page of the book's paper data in the Flash control with a mask region applied, along
 * with menu buttons that depend on the start type and the content information. The constructor
 * stores the page number, mask coordinates and content paths and sets which buttons are visible.
 * Window_Loaded chooses emulation mode, hooks the Flash event and loads the loader, and only if
 * that succeeds runs prepareData and the later setup steps. prepareData fixes the read-only title,
 * the temporary object-data path and the link XML path, which loadFlashContents then reads or
 * creates before calling LoadPage with the mask coordinates. In presentation mode, shared data and
 * per-class object data for the page are merged and passed to the Flash content through
 * CatchPresenObjectData.
 */
using System;
using System.IO;
using System.Xml;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Presentation;
using Dorlania.CYTETEC.Presentation.Common.IO;
using System.Windows.Forms;
using Dorlania.CYTETEC.Common.KeyBoard;
using Dorlania.CYTETEC.Presentation.Classes;
using File = System.IO.File;
using Book = Dorlania.CYTETEC.Common.FlashLoader.Book;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// MaskContentsWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MaskContentsWindow : FlashContentsWindow
    {
        /// <summary>
        /// Page number the window opens. Zero makes loadFlashContents return without loading
        /// anything, and the number is part of both the temporary object file name and the object
        /// data document name.
        /// </summary>
        private int startPageNo;
        /// <summary>
        /// Set by prepareData. loadFlashContents loads this file when it exists; otherwise, in link
        /// mode, it creates the file here.
        /// </summary>
        private string linkXmlPath;
        /// <summary>
        /// Set when subscribing to the Flash event or loading the loader fails, so that
        /// Window_Loaded shows an error and closes instead of preparing data.
        /// </summary>
        private bool isError;
        /// <summary>
        /// Passed unchanged to LoadPage and to the read-only copy built by CreateCompWindow.
        /// </summary>
        public string MaskCoordinates { get; private set; }
        /// <summary>
        /// Holds the OuterXml of contentInformation, or stays empty when that is null, and is
        /// handed to LoadPage as extra menu data.
        /// </summary>
        private string additionalMenu="";

        /// <summary>
        /// 画面イベントを受け取るためのコンストラクタ
        /// </summary>
        public MaskContentsWindow(BookSettingData bookSettingData, int startPageNo, string contentName, string maskCoordinates, string contentDirectory, string fitType = "fit", string title = "", XmlElement contentInformation = null, bool isReadOnly = false)
            : base(bookSettingData)
        {
            InitializeComponent();
            textSize = 30;
            this.startPageNo = startPageNo;
            ContentsName = contentName ?? string.Empty;
            MaskCoordinates = maskCoordinates;
            this.isReadOnly = isReadOnly;
            Title = string.IsNullOrEmpty(title) ? "板書・コンテンツ　" : title;
            // FirstTitle keeps the unmodified title, because prepareData appends read-only notices
            // to Title. CreateCompWindow passes FirstTitle, so a copy window does not repeat those
            // notices.
            FirstTitle = string.IsNullOrEmpty(title) ? "板書・コンテンツ　" : title;
            IsContentReadMode = true;
            FitType = fitType;

            this.contentInformation = contentInformation;

            // This assignment replaces the true set a few lines above, so the final read mode
            // follows isReadOnly.
            this.IsContentReadMode = this.isReadOnly;

            ContentsDirectory = contentDirectory ?? string.Empty;

            ContentsPath = System.IO.Path.Combine(this.BookSettingData.ContentDirectoryPath, ContentsDirectory, ContentsName);

            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.English:
                case ConstMembers.StartType.Japanese:
                    ucBoardMenu.InitializeControl(this.BookSettingData, ContentsPath, this.contentInformation);
                    break;
                case ConstMembers.StartType.MathAndScience:
                case ConstMembers.StartType.Social:
                    ucBoardMenu.Visibility = Visibility.Collapsed;
                    //サクッとプリントの場合「作成」ボタンを表示
                    if (this.contentInformation != null)
                    {
                        // Content information without child nodes shows the add button only when
                        // its palecolors or monochrome attribute is "true". Any child node shows
                        // the button unconditionally.
                        if (this.contentInformation.ChildNodes.Count == 0)
                        {
                            string paleColors = this.contentInformation.GetAttribute("palecolors");
                            string monochrome = this.contentInformation.GetAttribute("monochrome");
                            // The comparison ignores case, so "TRUE" or "True" also match. A
                            // missing attribute gives an empty string, which does not match.
                            if (string.Compare(paleColors, "true", true) == 0
                                || string.Compare(monochrome, "true", true) == 0)
                            {
                                this.buttonAddContent.Visibility = Visibility.Visible;
                            }
                        }
                        else
                        {
                            this.buttonAddContent.Visibility = Visibility.Visible;
                        }
                    }
                    break;
                default:
                    ucBoardMenu.Visibility = Visibility.Collapsed;
                    break;
            }

            if (this.contentInformation != null)
            {
                additionalMenu = this.contentInformation.OuterXml;
            }

            // The window shows a single page, so paging buttons are hidden; Hidden rather than
            // Collapsed keeps their layout space.
            UCChangeMenuLeft.buttonPrevious.Visibility = Visibility.Hidden;
            UCChangeMenuRight.buttonNext.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// ウィンドウが読み込まれた後のイベント
        /// </summary>
        protected override void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Emulation mode is enabled when paper image data exists. An owning PresenWindow whose
            // Flash control is not emulating then switches it back off, so the owner's mode takes
            // precedence.
            if (this.BookSettingData.PaperImageDataPath != null)
            {
                this.uCFlashControl.EmulationExecutionMode = true;
            }

            if (this.OpenOwner != null && this.OpenOwner is PresenWindow)
            {
                PresenWindow presenWindow = this.OpenOwner as PresenWindow;
                if (presenWindow.FlashControl != null && !presenWindow.FlashControl.EmulationExecutionMode)
                {
                    this.uCFlashControl.EmulationExecutionMode = false;
                }
            }

            // The ruler button is removed whenever emulation mode is on.
            if (uCFlashControl.EmulationExecutionMode)
            {
                UCSubMenuItem.buttonRuler.Visibility = Visibility.Collapsed;
            }

            try
            {
                // The handler is attached before LoadLoader so events raised during loading are
                // received.
                uCFlashControl.FlashEvent += new UCFlashControl.FlashEventHandler(uCFlashControl_FlashEvent);
                if (!(uCFlashControl.LoadLoader(false)))
                {
                    // A false return is turned into an exception so that both failure forms reach
                    // the same catch block and set isError.
                    throw new Exception();
                }
            }
            catch
            {
                isError = true;
            }

            if (!isError)
            {
                // prepareData runs first because it assigns tempContentObjectPath, linkXmlPath and
                // pageLinkDocument.
                prepareData();
                checkTempContentObjectPath();
                //表示モード読み込み時
                if (!(uCFlashControl.EmulationExecutionMode))
                {
                    // Blind mode is only turned on for the non-emulation display.
                    VisibleDorlaniaBlindMode(true);
                }
                setMenuStatus();
                createAudioPlayer();
            }
            else
            {
                // On failure the user is told initialization failed and the window closes without
                // loading data.
                MessageBoxEx.Show(this, "データの初期化に失敗しました。");
                Close();
            }
        }

        /// <summary>
        /// データを読み込む
        /// </summary>
        protected override void prepareData()
        {
            // isOutput ends up true only for read-only windows, which get a title notice that
            // writing is not saved and run ReadOnlyMode. In other-class mode, the selected class
            // name is also inserted between ◆ marks.
            bool isOutput = true;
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
                isOutput = false;
            }

            if (isOutput)
            {
                ReadOnlyMode();
            }

            // Temporary object file path, e.g. content "p10" and page 3 give
            // "<SaveContentsObjectDirectoryPath>\p10_page3.xml" once the extension is changed. If
            // CombinePath yields null, the path stays null.
            tempContentObjectPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, new string[] { BookSettingData.SaveContentsObjectDirectoryPath, ContentsName + "_page" + startPageNo.ToString() });
            if (tempContentObjectPath != null)
            {
                tempContentObjectPath = System.IO.Path.ChangeExtension(tempContentObjectPath, "xml");
            }
            else
            {
                tempContentObjectPath = null;
            }

            // Link file name, e.g. "Linkp10.xml" for content "p10".
            string linkXmlName = "Link" + ContentsName + ".xml";

            // In presentation mode, an existing link document is first saved back to the file at
            // its BaseURI. A failed save shows a warning and returns, skipping all of the path and
            // menu setup below.
            if (startMode == ConstMembers.StartMode.PresentationMode)
            {
                if (this.pageLinkDocument != null && !Common.Xml.Document.Save(this.pageLinkDocument, new Uri(this.pageLinkDocument.BaseURI).LocalPath))
                {
                    MessageBoxEx.Show(this, "リンクデータ読み込み時時にエラーが発生しました。", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    return;
                }

                pageLinkDocument = new XmlDocument();
                linkXmlPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, new string[] { BookSettingData.LinkTempDirectoryPath, linkXmlName });
                // When no link file exists yet in the temporary link directory, mergeLinkData is
                // called; it receives the path by ref and may change it.
                if (!File.Exists(linkXmlPath))
                {
                    mergeLinkData(linkXmlName, ref linkXmlPath);
                }
            }
            else
            {
                pageLinkDocument = new XmlDocument();
                // Other modes read and write the link file directly in the book's link directory.
                linkXmlPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, new string[] { BookSettingData.LinkDirectoryPath, linkXmlName });
            }

            //ファイル名を省いた相対パスで保存(windowsでは512byteまでしか保存するパスの文字列長が足りない)
            string filePath = System.IO.Path.GetDirectoryName(ContentsPath);
            setCustomPath(filePath);

            if (MenuControl != null)
            {
                // Link-create mode is set only when a menu control exists and the content is not
                // being changed.
                if (!isChangeContent)
                {
                    MenuControl.SetLinkCreateMode();
                }
            }

            // For English, the edit button and file list are always cleared, so no sample answer
            // document can be opened.
            if (InitializePresentation.StartType == ConstMembers.StartType.English)
            {
                //見本解答の表示を禁止
                UCSubEngMenuItem.buttonEdit.Visibility = Visibility.Collapsed;
                UCSubEngMenuItem.listBoxEditFileList.ItemsSource = null;
                MenuControl.DocumentPath = null;
            }
            else
            {
                MenuControl.DocumentInformations = EditFileInformation.CreateList(ContentsPath);
                // More than one edit file shows the list and leaves DocumentPath null for the user
                // to pick. Exactly one sets DocumentPath to that file. A null or empty list hides
                // the edit button.
                if (MenuControl.DocumentInformations != null && MenuControl.DocumentInformations.Count > 0)
                {
                    if (MenuControl.DocumentInformations.Count > 1)
                    {
                        UCSubEngMenuItem.buttonEdit.Visibility = Visibility.Visible;
                        UCSubEngMenuItem.listBoxEditFileList.ItemsSource = MenuControl.DocumentInformations;
                        MenuControl.DocumentPath = null;
                    }
                    else if (MenuControl.DocumentInformations.Count == 1)
                    {
                        UCSubEngMenuItem.buttonEdit.Visibility = Visibility.Visible;
                        UCSubEngMenuItem.listBoxEditFileList.ItemsSource = null;
                        MenuControl.DocumentPath = MenuControl.DocumentInformations[0].FilePath;
                    }
                }
                else
                {
                    UCSubEngMenuItem.buttonEdit.Visibility = Visibility.Collapsed;
                    UCSubEngMenuItem.listBoxEditFileList.ItemsSource = null;
                    MenuControl.DocumentPath = null;
                }
            }

            // Only English and Japanese start types touch the copy button. Other types leave it as
            // it was.
            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.English:
                case ConstMembers.StartType.Japanese:
                    string imgPath = this.ContentsPath + ".png";
                    if (File.Exists(imgPath))
                    {
                        UCSubEngMenuItem.buttonCopy.Visibility = Visibility.Visible;
                        UCSubEngMenuItem.buttonCopy.Tag = imgPath;
                    }
                    else
                    {
                        UCSubEngMenuItem.buttonCopy.Visibility = Visibility.Collapsed;
                        UCSubEngMenuItem.buttonCopy.Tag = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// フラッシュコンテンツ
        /// </summary>
        protected override void loadFlashContents()
        {
            //ページ情報の取得
            bool retBool = false;
            string paperType = "";
            string group = "";
            int retPageNo = 0;
            int copyPageCount = 0;

            // Page 0 means no page to show, so nothing is loaded.
            if (startPageNo == 0)
            {
                return;
            }

            //見開き番号取得
            int spreadNo = Book.Page.GetSpreadNo(this.BookSettingData.FileListDocument, startPageNo);
            // A spread number of 0 stops loading without a message.
            if (spreadNo == 0)
            {
                return;
            }

            //ページ番号取得
            retBool = Book.Page.GetPageData(this.BookSettingData.FileListDocument, ref paperType, ref retPageNo, ref group, ref copyPageCount, spreadNo);
            if (!retBool)
            {
                MessageBoxEx.Show(this, "指定したデータに誤りがあるためページを表示できませんでした。");
                return;
            }

            // Emulation mode builds the page path from the image data, and the normal mode from
            // the paper data. Both write into the temporary paper directory and may rewrite
            // paperType and group by ref.
            if (uCFlashControl.EmulationExecutionMode)
            {
                //ページパス取得
                retBool = Book.Page.CreatePagePath(this.BookSettingData.PaperImageDataPath, this.BookSettingData.TempPaperDirectoryPath, ref paperType, ref group);
            }
            else
            {
                //ページパス取得
                retBool = Book.Page.CreatePagePath(this.BookSettingData.PaperDataPath, this.BookSettingData.TempPaperDirectoryPath, ref paperType, ref group);
            }

            if (!retBool)
            {
                MessageBoxEx.Show(this, "紙面のデータまたはエラー用の表示データが見つかりませんでした。\nデータが正しくインストールされていない可能性があります。");
                Close();
            }

            // An existing link file is loaded. Malformed XML shows the parser message and returns
            // before LoadPage, so the page stays empty.
            if (File.Exists(linkXmlPath))
            {
                try
                {
                    // リンク情報ファイルロード
                    pageLinkDocument.Load(linkXmlPath);
                }
                catch (XmlException ex)
                {
                    MessageBoxEx.Show(this, "リンクデータ読み込み時にエラーが発生しました。\n\nリンクデータのファイルのデータが正しいXML形式でない可能性があります。\n\n【エラー詳細】\n" + ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    return;
                }
            }
            else
            {
                // With no link file, link mode creates one and stops if that fails. Every other
                // mode sets the link document to null, so LoadPage gets no link data.
                switch (startMode)
                {
                    case ConstMembers.StartMode.LinkMode:

                        //リンク情報ファイルを作る
                        if (!Common.Link.LinkEditor.CreateLinkXml(linkXmlPath, pageLinkDocument))
                        {
                            return;
                        }
                        break;
                    case ConstMembers.StartMode.PresentationMode:

                        //リンクデータ
                        pageLinkDocument = null;
                        break;
                    default:

                        //リンクデータ
                        pageLinkDocument = null;
                        break;
                }
            }

            try
            {
                // The control is marked as a mask window before LoadPage so the page is loaded
                // with the mask coordinates. nextLinkId is updated by ref.
                this.uCFlashControl.IsMaskWindow = true;
                bool loadPage = this.uCFlashControl.LoadPage(pageLinkDocument, paperType, group, retPageNo, ref nextLinkId, this.BookSettingData.BookOpenMode, this.MaskCoordinates, additionalMenu, this.FitType);
                if (loadPage)
                {
                    string selectObjectDataXml = "";
                    string dorlaniaBlindObjectDataXml = "";
                    if (startMode == ConstMembers.StartMode.PresentationMode)
                    {
                        XmlDocumentFragment objectFragment = this.objectDataDocument.CreateDocumentFragment();
                        // XPath for this page's object data, e.g. page 12 gives
                        // "/presentation/page[@pageno='12']".
                        string selectNode = "/presentation/page[@pageno='" + retPageNo + "']"; // pageno
                        // Shared data is merged only when a common document exists and the
                        // selected class directory is not "class0".
                        if (this.commonObjectDataDoc != null && this.BookSettingData.SelectClassDirectoryName != "class0")
                        {
                            XmlNode commonNode = this.commonObjectDataDoc.SelectSingleNode(selectNode);
                            if (commonNode != null)
                            {
                                // 作業用DocumentFragmentに複製
                                objectFragment.InnerXml = commonNode.OuterXml;
                                //共通データの<page>開始タグへの属性値追加用
                                XmlNode pageElem = objectFragment.SelectSingleNode("//page");
                                // In emulation mode, the shared page XML is sent separately as the
                                // second argument and the fragment is emptied. The per-class node
                                // is then used on its own below.
                                if (this.uCFlashControl.EmulationExecutionMode)
                                {
                                    dorlaniaBlindObjectDataXml = objectFragment.OuterXml;
                                    objectFragment.InnerXml = null;
                                }
                                else
                                {
                                    if (pageElem != null && pageElem.ChildNodes != null)
                                    {
                                        XmlNodeList itemElems = pageElem.ChildNodes;
                                        foreach (XmlElement itemElem in itemElems)
                                        {
                                            // Outside emulation, each child of the shared page is
                                            // marked common="True" before the fragment is
                                            // serialized.
                                            itemElem.SetAttribute("common", "True");
                                        }
                                        selectObjectDataXml = objectFragment.OuterXml;
                                    }
                                }
                            }
                        }
                        // ページ情報取得
                        XmlNode objectDataNode = this.objectDataDocument.SelectSingleNode(selectNode);
                        if (objectDataNode != null)
                        {
                            // When the fragment holds shared data, every item of the per-class
                            // page is moved into the fragment's page after the shared items. With
                            // two shared and three class items, the result is one page with five
                            // items, shared ones first. Without shared data, the per-class page
                            // XML is used as is.
                            if (!String.IsNullOrEmpty(objectFragment.OuterXml))
                            {
                                // 作業用DocumentFragmentに複製
                                XmlDocumentFragment fullObjectFragment = this.objectDataDocument.CreateDocumentFragment();
                                fullObjectFragment.InnerXml = objectDataNode.OuterXml;
                                //全人データの<item>タグを個人データの<page>タグへ追加
                                XmlNode fullDataPageNode = fullObjectFragment.SelectSingleNode("//page");
                                if (fullDataPageNode != null)
                                {
                                    XmlNode pageNode = objectFragment.SelectSingleNode("//page");
                                    if (pageNode != null)
                                    {
                                        XmlNodeList fullDataItemNodes = fullDataPageNode.SelectNodes("//item");
                                        for (int i = 0, len = fullDataItemNodes.Count; i < len; i++)
                                        {
                                            // 個人データの一つ目のpageの中に順番にitemをいれる
                                            pageNode.AppendChild(fullDataItemNodes[i]);
                                        }
                                    }

                                    selectObjectDataXml = objectFragment.OuterXml;
                                }
                            }
                            else
                            {
                                selectObjectDataXml = objectDataNode.OuterXml;
                            }
                        }

                        // The emulation build receives the shared data as an extra argument. The
                        // normal build receives only the merged XML.
                        if (this.uCFlashControl.EmulationExecutionMode)
                        {
                            this.uCFlashControl.CallFunction("CatchPresenObjectData", new object[] { selectObjectDataXml, dorlaniaBlindObjectDataXml });
                        }
                        else
                        {
                            this.uCFlashControl.CallFunction("CatchPresenObjectData", new object[] { selectObjectDataXml });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during loading is shown to the user and the page is left unloaded.
                MessageBoxEx.Show(this, ex.Message);
                return;//ページが見れない時は、見れない状態になる
            }
        }

        #region イベント
        private void buttonWindowState_Click(object sender, RoutedEventArgs e)
        {
            // Passes true to the shared window-size button handler.
            updateWindowSizeButton(true);
        }

        private void buttonCustom_Click(object sender, RoutedEventArgs e)
        {
        }

        private void buttonAnswerForEnglish_Click(object sender, RoutedEventArgs e)
        {
        }

        private void buttonJapanese_Click(object sender, RoutedEventArgs e)
        {
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion

        #region 別クラス用のウィンドウの作成

        protected override BaseContentsWindow CreateCompWindow(BookSettingData otherClassSettingData)
        {
            // A copy for another class is created only when OpenCheck allows it for that class
            // name and content name. Otherwise null is returned.
            if (Common.IO.Open.OpenCheck(typeof(MaskContentsWindow), this, otherClassSettingData.SelectClassName, this.ContentsName, "", false))
            {
                // The copy shows the same page, mask, directory and fit type, uses FirstTitle
                // without the appended notices, and is always read-only.
                MaskContentsWindow imgContents = new MaskContentsWindow(otherClassSettingData, this.startPageNo, this.ContentsName, this.MaskCoordinates, this.ContentsDirectory, this.FitType, this.FirstTitle, this.contentInformation, true);
                return imgContents;
            }

            return null;
        }

        protected override string GetObjectDataDocumentName()
        {
            // Same base name as the temporary object file, e.g. "p10_page3.xml" for content "p10"
            // and page 3.
            return this.ContentsName + "_page" + this.startPageNo.ToString() + ".xml";
        }

        #endregion

        protected override void keyHook_KeyboardHooked(object sender, KeyboardHookedEventArgs e)
        {
            // Key events reach the base handling only when keyDownActiveCheck accepts them.
            if (keyDownActiveCheck(e))
            {
                base.keyHook_KeyboardHooked(sender, e);
            }

        }

    }
}
