/*
 * Shows one .stpg problem file in an embedded Flash control and lets the user switch between the
 * problem and its hint, answer and explanation layers. Drawn objects and link data are kept as
 * XML. The nested OneProblem class resolves every companion path once, in the constructor, and
 * setMenuStatus shows a button only for each path it found. prepareData opens or creates the
 * object data document and subscribes to Flash events before Window_Loaded starts the loader.
 * loadFlashContents pushes saved objects and links into Flash, layer switches and closing pull
 * objects back into objectDataDocument, and closing writes it to disk.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using System.IO;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Xsl;
using System.Xml.Linq;
using System.Xml.XPath;
using Microsoft.Win32;
using System.Windows.Media.Animation;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common;
using Dorlania.CYTETEC.Presentation.Common.Book;
using Dorlania.CYTETEC.Presentation.Common.Link;
using Dorlania.CYTETEC.Common.FlashLoader;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Dorlania.CYTETEC.Presentation.Common.Class;

namespace Dorlania.CYTETEC.Presentation
{
    public partial class OnlyOneProblemWindow : PresenTemplateWindow
    {

        /// <summary>
        /// Full path of the XML file holding this problem's saved objects. It is the problem's file
        /// name with its extension changed to .xml, placed in SaveContentsObjectDirectoryPath.
        /// prepareData sets it, Window_Closing saves to it, and listBoxClassList_SelectionChanged
        /// passes its file name to prepareCompData.
        /// </summary>
        protected string contentObjectDataDocumentPath;
        protected bool isPageUpdate = true;

        protected string targetDirectory;

        /// <summary>
        /// Page number sent with every LoadImage call to Flash and used by getObjectData to pick
        /// the matching page element.
        /// </summary>
        protected int nowPage;

        /// <summary>
        /// Companion paths for the open problem, built once in the constructor. Layer buttons, the
        /// link file name and setOtherClassWindow all read from it.
        /// </summary>
        OneProblem OneProblemFilePaths;

        /// <summary>
        /// Serialized text of objectDataDocument as prepareData loaded or created it.
        /// </summary>
        private string oldObjectData = "";

        /// <summary>
        /// Holds the paths that belong to one problem file. Each companion file is found by adding
        /// a suffix to the problem path without its extension: _A for the answer, _H for the hint,
        /// _E for the explanation and _M for the explanation video. A path stays null when the
        /// problem file does not exist. It is an empty string when no companion file was found.
        /// Callers test both cases with string.IsNullOrEmpty.
        /// </summary>
        public class OneProblem
        {
            public string orgFileName;
            public string orgFilePath;
            public string orgFilePathNoExt;
            public string AnswerFilePath;
            public string HintFilePath;
            public string ContentFilePath;
            public string ExplanationFilePath;
            public string ExplanationVideoFilePath;
            /// <summary>
            /// Receives every attribute of the content element that GetContentPath reaches through
            /// refname, keyed by attribute name. Only "directory" and "filename" are read here.
            /// </summary>
            public Dictionary<string, string> RefContentInfo = new Dictionary<string, string>();

            /// <summary>
            /// Nothing is resolved unless OrgFilePath names an existing file, so for a missing file
            /// every path stays null.
            /// </summary>
            public OneProblem(string OrgFilePath, string ContentName, string ContentDirectoryPath, XmlDocument LinkXmlDoc)
            {
                string strOrgFileDirectoryPath = string.Empty;

                try
                {
                    if (File.Exists(OrgFilePath))
                    {
                        orgFilePath = System.IO.Path.GetFullPath(OrgFilePath);
                        orgFileName = Path.GetFileNameWithoutExtension(orgFilePath);
                        strOrgFileDirectoryPath = Path.GetDirectoryName(orgFilePath);

                        // Example: "books\q1.stpg" gives orgFileName "q1" and orgFilePathNoExt
                        // "<full dir>\q1". The answer is then sought as q1_A.png, then q1_A.stpg,
                        // then q1_A.mp4 in that directory.
                        orgFilePathNoExt = Path.Combine(strOrgFileDirectoryPath, Path.GetFileNameWithoutExtension(orgFilePath));

                        AnswerFilePath = GetSubContentFilePath(orgFilePathNoExt + "_A");
                        HintFilePath = GetSubContentFilePath(orgFilePathNoExt + "_H");
                        ExplanationFilePath = GetSubContentFilePath(orgFilePathNoExt + "_E");

                        // Resolved after orgFilePathNoExt is set, because GetContentPath falls
                        // back to a folder at that path.
                        ContentFilePath = GetContentPath(ContentName, ContentDirectoryPath, LinkXmlDoc);
                        ExplanationVideoFilePath = GetSubContentFilePath(orgFilePathNoExt + "_M");
                    }
                }
                catch
                {
                    // On any exception the path fields are cleared to null, so every layer and
                    // link button stays hidden. orgFileName and orgFilePathNoExt keep whatever was
                    // set before the failure.
                    orgFilePath = AnswerFilePath = HintFilePath = ExplanationFilePath = ContentFilePath = ExplanationVideoFilePath = null;
                }
            }


            /// <summary>
            /// Tries .png, .stpg and .mp4 in that order and returns the first file that exists, so
            /// a .png companion wins over an .stpg one with the same base name. Returns an empty
            /// string when none of them exist.
            /// </summary>
            private string GetSubContentFilePath(string FilePathWithoutExt)
            {
                string rtnFilePath = string.Empty;

                ReadOnlyCollection<string> allowedExtentions = Array.AsReadOnly(new[] { ".png", ".stpg", ".mp4" });

                foreach (string allowedExtention in allowedExtentions)
                {
                    string fileName = String.Format("{0}{1}", FilePathWithoutExt, allowedExtention);
                    if (File.Exists(fileName))
                    {
                        rtnFilePath = fileName;
                        break;
                    }
                }

                return rtnFilePath;
            }

            /// <summary>
            /// Two-step lookup in the link list. It finds the single content element whose name
            /// equals ContentName. If that element's refname names a different content, it finds
            /// that element too and builds ContentDirectoryPath\directory\filename from its
            /// attributes. When this yields nothing and a folder named like the problem file
            /// exists, index.xhtml in that folder is used. Any exception returns null without
            /// trying the folder.
            /// </summary>
            private string GetContentPath(string ContentName, string ContentDirectoryPath, XmlDocument LinkXmlDoc)
            {
                string rtnFilePath = null;

                try
                {
                    if (LinkXmlDoc != null && !string.IsNullOrEmpty(ContentName) && !string.IsNullOrEmpty(ContentDirectoryPath))
                    {
                        string targetContentNodeXPath = string.Format("{0}[@{1}='{2}']", "/presentation/contents/content", "name", ContentName);
                        XmlNodeList targetContentNodeList = LinkXmlDoc.SelectNodes(targetContentNodeXPath);
                        // Zero matches and several matches are both treated as no match, leaving
                        // the folder fallback.
                        if (targetContentNodeList.Count == 1)
                        {
                            string refName = string.Empty;
                            foreach (XmlAttribute xa in targetContentNodeList[0].Attributes)
                            {
                                // Attribute names and values compare case-insensitively. A refname
                                // equal to ContentName means the content points at itself, so
                                // refName stays empty and the folder fallback applies.
                                if ("refname".Equals(xa.Name, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    if (ContentName.Equals(xa.Value, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        refName = xa.Value;
                                        break;
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(refName))
                            {
                                targetContentNodeXPath = string.Format("{0}[@{1}='{2}']", "/presentation/contents/content", "name", refName);
                                targetContentNodeList = LinkXmlDoc.SelectNodes(targetContentNodeXPath);
                                if (targetContentNodeList.Count == 1)
                                {
                                    string targetContentsDir = string.Empty;
                                    string targetContentFileName = string.Empty;
                                    foreach (XmlAttribute xa in targetContentNodeList[0].Attributes)
                                    {
                                        // RefContentInfo is still empty here because
                                        // GetContentPath runs only from the constructor. One
                                        // element's attribute names are distinct, so Add meets no
                                        // duplicate key.
                                        RefContentInfo.Add(xa.Name, xa.Value);
                                    }

                                    // Both attributes must be present. If either is missing the
                                    // path stays null and the folder fallback below is tried.
                                    if (RefContentInfo.TryGetValue("directory", out targetContentsDir)
                                        && RefContentInfo.TryGetValue("filename", out targetContentFileName))
                                    {
                                        rtnFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, ContentDirectoryPath, targetContentsDir, targetContentFileName);
                                    }
                                }
                            }
                        }
                    }

                    // Covers both cases: no usable link data, and a link lookup that produced no
                    // path.
                    if (string.IsNullOrEmpty(rtnFilePath))
                    {
                        if (Directory.Exists(orgFilePathNoExt))
                        {
                            rtnFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, orgFilePathNoExt, "index.xhtml");
                        }
                    }
                }
                catch
                {
                    rtnFilePath = null;
                }

                return rtnFilePath;
            }
        }



        /// <summary>
        /// Content name from the caller. OneProblem uses it to look up related content, and
        /// CreateCompWindow hands it unchanged to a window for another class.
        /// </summary>
        string contentName;
        /// <summary>
        /// Set when loading or saving fails. Window_Loaded then closes the window, and
        /// Window_Closing skips saving.
        /// </summary>
        public bool isError = false;
        /// <summary>
        /// Lower-cased extension of the problem file, which prepareData requires to be ".stpg".
        /// </summary>
        string fileExtension;

        /// <summary>
        /// When true, nothing is saved on close, the title carries a notice, and ReadOnlyMode
        /// restyles the buttons.
        /// </summary>
        private bool isReadOnly;
        /// <summary>
        /// Marks a window opened for another class. Its only effect here is adding the class name
        /// to the read-only title.
        /// </summary>
        private bool isOtherClassWindow;

        /// <summary>
        /// Id for the next link. It is set to the link count after a link file loads, and to the id
        /// returned by LinkEditor.Link_EditItem after an edit.
        /// </summary>
        protected int nextLinkId;
        #region コンストラクタ

        #region 初期化処理

        public OnlyOneProblemWindow(BookSettingData bookSettingData,
            string loadImageFilePath, string layoutMode = "", XmlDocument imageListDocument = null, bool IsReadOnly = false, bool IsOtherClassWindow = false, string ContentName = null)
            : base(bookSettingData)
        {

            InitializeComponent();

            textSize = 30;

            // The window stays disabled until flashLoadComplete runs, so no button works before
            // Flash is ready.
            this.IsEnabled = false;

            this.isReadOnly = IsReadOnly;
            this.IsContentReadMode = this.isReadOnly;
            targetDirectory = "";
            this.LoadImageFilePath = loadImageFilePath;

            contentName = ContentName;

            this.isOtherClassWindow = IsOtherClassWindow;

            // Built before prepareData and before the window loads, so the paths exist when
            // setMenuStatus runs from Window_Loaded. LoadImageFilePath must already be set at this
            // point.
            OneProblemFilePaths = new OneProblem(LoadImageFilePath,
                                                contentName,
                                                this.BookSettingData.ContentDirectoryPath,
                                                this.BookSettingData.LinkListFileData);
            prepareData("問題板書");
        }

        #endregion

        #region プロパティ



        public string LoadImageFilePath { get; protected set; }

        public MessageBoxResult? SaveDialog { get; protected set; }


        #region 初期化

        /// <summary>
        /// The title becomes both the menu title and the window title, and a null title becomes
        /// empty. A missing or unreadable object data file is replaced by a fresh presentation
        /// document, which is saved at once. A non-.stpg extension throws and is reported by the
        /// outer catch, which also sets isError.
        /// </summary>
        protected void prepareData(string title)
        {
            menuTitle = this.Title = title ?? "";

            bool readObjectData = false;
            try
            {
                if (isReadOnly)
                {
                    if (isOtherClassWindow)
                    {
                        // Windows for another class show that class name between marks, ahead of
                        // the read-only notice.
                        this.Title += "◆◆◆" +  this.BookSettingData.SelectClassName + "◆◆◆　";
                    }
                    this.Title += "＊この画面への書き込みは保存されません＊";
                }
                objectDataDocument = new XmlDocument();
                // Example: SaveContentsObjectDirectoryPath "save" and problem "dir\q1.stpg" give
                // "save\q1.xml".
                contentObjectDataDocumentPath = System.IO.Path.ChangeExtension(System.IO.Path.Combine(this.BookSettingData.SaveContentsObjectDirectoryPath, Path.GetFileName(this.LoadImageFilePath)), ".xml");
                if (File.Exists(contentObjectDataDocumentPath))
                {
                    try
                    {
                        // A load failure is swallowed. readObjectData then stays false, so a new
                        // document is built below and saved over the same path.
                        objectDataDocument.Load(contentObjectDataDocumentPath);
                        readObjectData = true;
                    }
                    catch
                    {
                    }
                }
                if (!readObjectData)
                {
                    Common.Xml.Document.CreatePresentationDocument(objectDataDocument, "このデータはコンテンツ上に配置したオブジェクトの保存データです。直接編集は行わないでください。");
                    if (!Common.Xml.Document.Save(objectDataDocument, contentObjectDataDocumentPath))
                    {
                        isError = true;
                        // Returning here skips the extension check and the FlashEvent
                        // subscription, and Window_Loaded then closes the window.
                        MessageBoxEx.Show(this, "読み込みファイルにエラーが発生しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                }
                oldObjectData = objectDataDocument.OuterXml;

                fileExtension = Path.GetExtension(LoadImageFilePath).ToLower();
                // This check comes after the object data file may already have been created, so a
                // wrong extension can still leave a new .xml file behind.
                if (fileExtension != ".stpg")
                {
                    string message = "問題ファイル形式が不適切です。" + Environment.NewLine +
                                             string.Format("(拡張子:{0})", fileExtension);
                    throw (new Exception(message));
                }

                // Reached only when every step above succeeded. Without this subscription
                // FlashLoadComplete is never handled and the window stays disabled.
                this.uCFlashControl.FlashEvent += new UCFlashControl.FlashEventHandler(this.uCFlashControl_FlashEvent);
            }
            catch (Exception ex)
            {
                isError = true;
                MessageBoxEx.Show(this, "読み込みファイルにエラーが発生しました。\n【エラー詳細】\n" + ex.Message, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        #endregion

        #region 終了処理(Window)

        /// <summary>
        /// Emulation mode is the default. It is turned off only when the opener is a PresenWindow
        /// whose Flash control runs outside emulation. In emulation mode the ruler button is hidden
        /// and the problem is drawn later, from the FlashLoadComplete event. Otherwise it is drawn
        /// right after the loader starts.
        /// </summary>
        protected void Window_Loaded(object sender, RoutedEventArgs e)
        {
            uCFlashControl.EmulationExecutionMode = true;
            if (OpenOwner != null && OpenOwner is PresenWindow)
            {
                PresenWindow projectWin = OpenOwner as PresenWindow;
                if (projectWin.FlashControl != null && !projectWin.FlashControl.EmulationExecutionMode)
                {
                    this.uCFlashControl.EmulationExecutionMode = false;
                }
            }
            if (this.uCFlashControl.EmulationExecutionMode)
            {
                UCSubMenuItem.buttonRuler.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (!this.isError)
            {
                try
                {
                    // A false return is turned into an exception so both failures share the
                    // message and early return below. The window then stays disabled, with menus
                    // and read-only styling not applied.
                    bool result = uCFlashControl.LoadLoader(false);
                    if (result == false)
                        throw new Exception();
                }
                catch (Exception ex)
                {
                    MessageBoxEx.Show(this, "読み込みファイルにエラーが発生しました。\n【エラー詳細】\n" + ex.Message, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                if (!this.uCFlashControl.EmulationExecutionMode)
                    this.loadImage(LoadImageFilePath);
                this.setMenuStatus();
                if (isReadOnly)
                {
                    ReadOnlyMode();
                }
            }
            else
            {
                // A window whose prepareData failed closes at once, and Window_Closing skips
                // saving because isError is set.
                Close();
            }
        }

        #endregion

        #region 画面更新

        /// <summary>
        /// A path that does not name an existing file, including null or empty, is ignored and the
        /// current content stays on screen.
        /// </summary>
        protected void loadImage(string ImagePath)
        {
            if (File.Exists(ImagePath))
            {
                loadFlashContents(ImagePath);
            }
        }

        /// <summary>
        /// Pulls the current objects from Flash into objectDataDocument before loading the next
        /// file, so drawings on the current layer are kept in memory. Nothing is written to disk
        /// here.
        /// </summary>
        protected void reloadImage(string ImagePath)
        {
            var objData = this.uCFlashControl.CallFunction("SavePresenObjectData");
            if (!string.IsNullOrEmpty(objData))
            {
                writePresenData(objData);
            }
            loadImage(ImagePath);
        }

        #endregion

        #endregion

        #region 終了処理

        /// <summary>
        /// クローズボタン
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Only a writable window without a load error saves. A window with isError closes
            // without saving.
            if (!isError)
            {
                // Saving requires CloseChildWindows to succeed. When it returns false this handler
                // neither saves nor cancels the close.
                if (!isReadOnly)
                {
                    // 子ウィンドウのチェック
                    if (Common.Object.WindowOperator.CloseChildWindows(this) == true)
                    {

                        // An empty reply leaves objectDataDocument as it is, and it is still saved
                        // below.
                        var objectData = this.uCFlashControl.CallFunction("SavePresenObjectData");

                        if (!string.IsNullOrEmpty(objectData))
                        {
                            writePresenData(objectData);
                            // Blind visibility status is removed only when fresh data was just
                            // written into the document.
                            Common.Xml.Save.DeleteBlindVisibleStatus(objectDataDocument);
                        }
                        try
                        {
                            // The fallback below runs only when Save throws. It discards the
                            // document's contents and writes a new empty presentation document. If
                            // that also fails it reports the error and sets isError.
                            Common.Xml.Document.Save(objectDataDocument, contentObjectDataDocumentPath);
                        }
                        catch
                        {
                            Common.Xml.Document.CreatePresentationDocument(objectDataDocument, "このデータはコンテンツ上に配置したオブジェクトの保存データです。直接編集は行わないでください。");
                            if (!Common.Xml.Document.Save(objectDataDocument, contentObjectDataDocumentPath))
                            {
                                isError = true;
                                MessageBoxEx.Show(this, "保存ファイルの作成に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                e.Cancel = false;
            }

        }

        /// <summary>
        /// Runs in a fixed order: any open setting window is closed, the Flash control is disposed,
        /// the shared menu bar flag is recorded, and the owner is activated.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (this.openedSettingWindow != null)
            {
                this.openedSettingWindow.Close();
            }
            if (this.uCFlashControl != null)
            {
                this.uCFlashControl.Dispose();
            }
            if (this.UCChangeMenuLeft != null && this.UCChangeMenuRight != null)
            {
                // MenuBarVisible becomes true when either side menu was expanded;
                // startMenuPosition reads this flag.
                if (!this.UCChangeMenuLeft.IsExPand && !this.UCChangeMenuRight.IsExPand)
                {
                    InitializePresentation.MenuBarVisible = false;
                }
                else
                {
                    InitializePresentation.MenuBarVisible = true;
                }
            }
            if (this.Owner != null)
            {
                this.Owner.Activate();
            }
        }

        #endregion

        #endregion

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.updateWindowSizeButton();
            this.AdjustOptionWindow();
        }

        /// <summary>
        /// 最大化・最小化ボタンの表示更新
        /// </summary>
        protected void updateWindowSizeButton(bool isChange = false)
        {
            // Labels show the action the button would take. A maximized window offers the smaller
            // view, and a normal window offers maximizing. With isChange true the state flips:
            // Maximized and Minimized both go to Normal, and Normal goes to Maximized.
            switch (this.WindowState)
            {
                case WindowState.Maximized:
                    buttonWindowStateRight.Content = "小さく表示";
                    buttonWindowStateLeft.Content = "小さく表示";
                    if (isChange)
                    {
                        this.WindowState = WindowState.Normal;
                    }
                    break;
                case WindowState.Normal:
                    buttonWindowStateRight.Content = "最大化";
                    buttonWindowStateLeft.Content = "最大化";
                    if (isChange)
                    {
                        this.WindowState = WindowState.Maximized;
                    }
                    break;
                case WindowState.Minimized:
                default:
                    buttonWindowStateRight.Content = "小さく表示";
                    buttonWindowStateLeft.Content = "小さく表示";
                    if (isChange)
                    {
                        this.WindowState = WindowState.Normal;
                    }
                    break;
            }
        }


        /// <summary>
        /// ウインドウが移動したとき
        /// </summary>
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            this.UpdateLayout();

            //拡大・縮小ウィンドウが現れている場合、もろともに移動する。
            this.AdjustOptionWindow();

        }

        protected override void startMenuPosition()
        {
            // The base positions the menus first. The side menu is then closed unless the shared
            // flag says the menu bar was left visible.
            base.startMenuPosition();

            //メニュバー表示ならスライドメニュー出さない。
            if (!InitializePresentation.MenuBarVisible)
            {
                CloseSideMenu();
            }
        }

        private void buttonWindowState_Click(object sender, RoutedEventArgs e)
        {
            this.updateWindowSizeButton(true);
        }

        /// <summary>
        /// ウィンドウクローズ
        /// </summary>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// SUKENブラインドボタン
        /// </summary>
        private void buttonBlind_Click(object sender, RoutedEventArgs e)
        {
            // Thin weight marks the pressed state, as with the layer buttons. The checked state,
            // with null treated as false, is sent to Flash as DorlaniaBlindVisible.
            this.buttonBlind.FontWeight = this.buttonBlind.IsChecked == true ? FontWeights.Thin : FontWeights.Bold;
            this.uCFlashControl.CallFunction("DorlaniaBlindVisible", this.buttonBlind.IsChecked ?? false);
        }

        #region レイヤー切り替えボタン

        /// <summary>
        /// ヒントボタン
        /// </summary>
        private void buttonHint_Click(object sender, RoutedEventArgs e)
        {
            // The three layer buttons act as a radio group that can also be fully off. Checking
            // one saves the current objects, loads its file and unchecks the other two. Unchecking
            // it returns to the original problem. Example: with Answer shown, clicking Hint saves
            // the answer-layer objects, loads the _H file and clears Answer.
            if (buttonHint.IsChecked == true)
            {
                buttonHint.FontWeight = FontWeights.Thin;
                this.reloadImage(OneProblemFilePaths.HintFilePath);
                buttonAnswer.IsChecked = false;
                buttonAnswer.FontWeight = FontWeights.Bold;
                buttonExplanation.IsChecked = false;
                buttonExplanation.FontWeight = FontWeights.Bold;
            }
            else
            {
                buttonHint.FontWeight = FontWeights.Bold;
                this.reloadImage(OneProblemFilePaths.orgFilePath);
            }
        }
        /// <summary>
        /// 解答ボタン
        /// </summary>
        private void buttonAnswer_Click(object sender, RoutedEventArgs e)
        {
            if (buttonAnswer.IsChecked == true)
            {
                buttonAnswer.FontWeight = FontWeights.Thin;
                // Same pattern as buttonHint_Click, for the answer file.
                this.reloadImage(OneProblemFilePaths.AnswerFilePath);
                buttonHint.IsChecked = false;
                buttonHint.FontWeight = FontWeights.Bold;
                buttonExplanation.IsChecked = false;
                buttonExplanation.FontWeight = FontWeights.Bold;
            }
            else
            {
                buttonAnswer.FontWeight = FontWeights.Bold;
                this.reloadImage(OneProblemFilePaths.orgFilePath);
            }
        }
        /// <summary>
        /// 解説ボタン
        /// </summary>
        private void buttonExplanation_Click(object sender, RoutedEventArgs e)
        {
            if (this.buttonExplanation.IsChecked == true)
            {
                buttonExplanation.FontWeight = FontWeights.Thin;
                // Same pattern as buttonHint_Click, for the explanation file.
                this.reloadImage(OneProblemFilePaths.ExplanationFilePath);
                buttonHint.IsChecked = false;
                buttonHint.FontWeight = FontWeights.Bold;
                buttonAnswer.IsChecked = false;
                buttonAnswer.FontWeight = FontWeights.Bold;
            }
            else
            {
                buttonExplanation.FontWeight = FontWeights.Bold;
                this.reloadImage(OneProblemFilePaths.orgFilePath);
            }
        }
        #endregion

        #region 画面遷移

        /// <summary>
        /// 関連コンテンツリンクボタンのクリックイベントハンドラー
        /// </summary>
        private void buttonSubContents_Click(object sender, RoutedEventArgs e)
        {
            // ContentFilePath is either the linked content or the problem folder's index.xhtml.
            // setMenuStatus hides this button when the path is empty.
            Common.IO.Open.OpenFile(OneProblemFilePaths.ContentFilePath, this, this.BookSettingData, false);
        }
        /// <summary>
        /// 解説動画リンクボタンのクリックイベントハンドラー
        /// </summary>
        private void buttonExplanationVideo_Click(object sender, RoutedEventArgs e)
        {
            // Opens the _M companion file; setMenuStatus hides this button when none was found.
            Common.IO.Open.OpenFile(OneProblemFilePaths.ExplanationVideoFilePath, this, this.BookSettingData, false);
        }
        #endregion


        #region Flash呼び出し処理
        /// <summary>
        /// Dispatches calls from Flash by function name, and unknown names are ignored. Any
        /// exception, such as a non-bool or missing first argument for FlashLoadComplete, ends in
        /// one generic error message.
        /// </summary>
        private void uCFlashControl_FlashEvent(object sender, FlashEventArgs e)
        {
            if (e.Arguments == null)
            {
                MessageBoxEx.Show(this, "Flashから不正な値を受け取りました");
                return;
            }
            try
            {
                switch (e.FunctionName)
                {
                    // In emulation mode this is where the problem is first drawn, since
                    // Window_Loaded skipped loadImage. The color mode icon is refreshed
                    // afterwards.
                    case "FlashLoadComplete": flashLoadComplete((bool)e.Arguments[0]); if (this.uCFlashControl.EmulationExecutionMode) { loadImage(this.LoadImageFilePath); this.MenuControl.ChangeColoModeIcon(this.IsBlackColorMode); } break;
                    case "ZoomCheck": zoomCheck(e.Arguments); break;
                    // Replies only when a book id is set; otherwise Flash gets no answer.
                    case "GetBookId": if (!string.IsNullOrEmpty(this.BookSettingData.BookId)) this.uCFlashControl.CallFunction("CatchBookId", this.BookSettingData.BookId); break;
                    // Stamp data is sent only when a content directory is set.
                    case "GetStampData": if (!string.IsNullOrEmpty(this.BookSettingData.ContentDirectoryPath)) this.uCFlashControl.CallFunction("CatchStampData", Dorlania.CYTETEC.Presentation.Common.Tool.Data.GetStampData(this.BookSettingData.StampFilePath, this.BookSettingData.ContentDirectoryPath)); break;
                    case "CreateLinkData": createLinkData(e.Arguments); break;
                    default: break;
                }
            }
            catch
            {
                MessageBoxEx.Show(this, "エラーが発生しました。\n\nFlashとの連携に失敗しました。");
            }
        }

        #region 標準Flash呼び出し処理

        /// <summary>
        /// Enables the window, then sets colour mode, cursor, blind mode (off), the loader and
        /// embedded fonts. Errors are shown but do not disable the window again, and true is
        /// returned either way.
        /// </summary>
        private object flashLoadComplete(bool result)
        {
            this.IsEnabled = true;
            try
            {
                this.changeColorMode(null);
                mouseCursorSetting();
                VisibleDorlaniaBlindMode(false);
                this.uCFlashControl.CallFunction("InitializeLoader", 3);
                embedFont(false);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, ex.Message);
            }
            return true;
        }

        /// <summary>
        /// Reloads one file into Flash. Flash's LoadImage reply is parsed as a bool, and nothing
        /// further happens unless it is true; a reply other than "True" or "False" makes bool.Parse
        /// throw. Saved objects for the current page are then sent, followed by the problem's link
        /// file with renumbered ids.
        /// </summary>
        private void loadFlashContents(string ImagePath)
        {
            var objData = this.uCFlashControl.CallFunction("LoadImage", ImagePath, this.nowPage); 
            if (bool.Parse(objData))
            {
                // Only the mode element whose value attribute is empty is used for saved objects.
                var modeNode = this.objectDataDocument.SelectSingleNode("/presentation/mode[@value='']");
                if (modeNode != null)
                {
                    var objectData = getObjectData(modeNode);
                    if (objectData != null)
                    {
                        var mode = objectData.Clone();
                        // Emulation mode passes an extra empty string argument to
                        // CatchPresenObjectData.
                        if(this.uCFlashControl.EmulationExecutionMode)
                            objData = this.uCFlashControl.CallFunction("CatchPresenObjectData", mode.OuterXml, "");
                        else
                            objData = this.uCFlashControl.CallFunction("CatchPresenObjectData", mode.OuterXml);
                    }
                }

                // The link file is named per problem, such as Linkq1.xml for q1.stpg, so every
                // layer of one problem shares one link file.
                string linkFileName = "Link" + OneProblemFilePaths.orgFileName + ".xml";
                string linkFilePath;

                // In presentation mode links live in a temp directory. The previously loaded link
                // document is first written back to the path it came from. A missing temp file is
                // handled by mergeLinkData, which receives the path by reference. A failed
                // write-back returns here without sending any links.
                if (this.startMode == ConstMembers.StartMode.PresentationMode)
                {
                    if (pageLinkDocument != null)
                    {
                        if (!Common.Xml.Document.Save(pageLinkDocument, new Uri(pageLinkDocument.BaseURI).LocalPath))
                        {
                            MessageBoxEx.Show(this, "リンクデータ読み込み時時にエラーが発生しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }
                    }

                    pageLinkDocument = new XmlDocument();
                    linkFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, this.BookSettingData.LinkTempDirectoryPath, linkFileName);
                    if (!File.Exists(linkFilePath))
                    {
                        this.mergeLinkData(linkFileName, ref linkFilePath);
                    }
                }
                else
                {
                    // Other modes read the link file directly from LinkDirectoryPath.
                    pageLinkDocument = new XmlDocument();
                    linkFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, this.BookSettingData.LinkDirectoryPath, linkFileName);
                }

                if (File.Exists(linkFilePath))
                {
                    try
                    {
                        pageLinkDocument.Load(linkFilePath);
                        bool blindExists = false;
                        // Each child gets an id equal to its position, and nextLinkId ends at the
                        // child count. Example: three links get ids "0", "1" and "2", and
                        // nextLinkId becomes 3. With no children nextLinkId keeps its earlier
                        // value.
                        for (int i = 0; i < pageLinkDocument.DocumentElement.ChildNodes.Count; i++)
                        {
                            XmlElement linkItemElement = pageLinkDocument.DocumentElement.ChildNodes[i] as XmlElement;
                            linkItemElement.SetAttribute("id", i.ToString());
                            nextLinkId = i + 1;
                            if (!blindExists)
                            {
                                XmlNode borderType = linkItemElement.SelectSingleNode("bordertype");
                                if (borderType != null && borderType.InnerText == "BlindBlue")
                                {
                                    blindExists = true;
                                }
                            }
                        }
                        // The blind button appears only when some link has bordertype BlindBlue
                        // and the DorlaniaBlind setting is on. This method never hides it again.
                        if (blindExists && InitializePresentation.DorlaniaBlind)
                        {
                            this.buttonBlind.Visibility = Visibility.Visible;
                        }

                        objData = this.uCFlashControl.CallFunction("CatchLinkData", pageLinkDocument.OuterXml);
                    }
                    catch
                    {
                        MessageBoxEx.Show(this, "リンクデータ読み込み時時にエラーが発生しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
                else
                {
                    // Without a link file the document is cleared, so a later edit starts from a
                    // new document.
                    pageLinkDocument = null;
                }
            }
        }

        /// <summary>
        /// Handles an edit reported by the link dialog. The path here always uses
        /// LinkDirectoryPath, whatever the start mode. A missing file is created from
        /// pageLinkDocument, or from a new document if none is loaded. An existing file is loaded
        /// only when no document is in memory. A non-zero id from Link_EditItem becomes nextLinkId,
        /// the draft link is removed from Flash, and the original problem file is reloaded.
        /// </summary>
        protected override void inputLinkWindow_EditItem(object sender, EventArgs e)
        {
            this.IsEnabled = true;
            InputLinkWindow inputLinkWindow = sender as InputLinkWindow;

            if (string.IsNullOrEmpty(OneProblemFilePaths.orgFileName))
            {
                MessageBoxEx.Show(this, "リンクのファイルが開けませんでした。");
                return;
            }

            string linkFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, this.BookSettingData.LinkDirectoryPath, "Link" + OneProblemFilePaths.orgFileName + ".xml");
            if (!File.Exists(linkFilePath))
            {
                if (pageLinkDocument == null)
                {
                    pageLinkDocument = new XmlDocument();
                }
                if (!LinkEditor.CreateLinkXml(linkFilePath, pageLinkDocument))
                {
                    MessageBoxEx.Show(this, "リンクのファイルが作成できませんでした。");
                    return;
                }
            }
            else if (pageLinkDocument == null)
            {
                try
                {
                    pageLinkDocument = new XmlDocument();
                    pageLinkDocument.Load(linkFilePath);
                }
                catch (Exception kx)
                {
                    MessageBoxEx.Show(this, kx.Message);
                    return;
                }
            }

            int id = LinkEditor.Link_EditItem(inputLinkWindow, this, this.BookSettingData, linkFilePath, pageLinkDocument, nextLinkId);
            if (id != 0)
            {
                this.nextLinkId = id;
                try
                {
                    this.uCFlashControl.CallFunction("DeleteDraftLink");
                    this.loadFlashContents(OneProblemFilePaths.orgFilePath);
                }
                catch (Exception kx)
                {
                    MessageBoxEx.Show(this, kx.Message);
                }
            }
        }

        /// <summary>3.7.1 画像表示コンポーネントの更新</summary>
        protected override void RefreshPage()
        {
            this.loadFlashContents(OneProblemFilePaths.orgFilePath);
        }

        /// <summary>
        /// Deletes through LinkEditor using the same per-problem link file. It then reloads the
        /// original problem file, even if another layer was shown.
        /// </summary>
        protected override void inputLinkWindow_DeleteItem(object sender, EventArgs e)
        {
            this.IsEnabled = true;
            InputLinkWindow inputLinkWindow = sender as InputLinkWindow;

            if (string.IsNullOrEmpty(OneProblemFilePaths.orgFileName))
            {
                MessageBoxEx.Show(this, "リンクデータ書き込み時にエラーが発生しました。\n\nリンクデータのフォルダに書き込み権限がないか、確認して下さい。", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            string linkFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, this.BookSettingData.LinkDirectoryPath, "Link" + OneProblemFilePaths.orgFileName + ".xml");
            if (!string.IsNullOrEmpty(linkFilePath))
            {
                LinkEditor.Link_DeleteItem(inputLinkWindow, this, this.BookSettingData, linkFilePath, pageLinkDocument);
                this.loadFlashContents(OneProblemFilePaths.orgFilePath);
            }
        }


        /// <summary>
        /// データを書き込む。
        /// 既に書き込みがある場合は差し換え。
        /// </summary>
        /// <param name="saveData">書き込むデータ</param>
        /// <returns>書き込みの正否</returns>
        protected virtual bool writePresenData(string saveData)
        {
            // Returns the result of Common.Xml.Save.PresenObject; reloadImage and Window_Closing
            // do not check it.
            return Common.Xml.Save.PresenObject(objectDataDocument, saveData, 0);
        }

        /// <summary>
        /// データを展開する。
        /// 現状は単純にページで区切っただけだが、オーバーライドされて具体的に処理される。
        /// </summary>
        protected virtual XmlNode getObjectData(XmlNode modeNode)
        {
            // Returns the page element whose pageno equals nowPage, or null when there is none.
            // Example: nowPage 0 selects page[@pageno=0].
            return modeNode.SelectSingleNode("page[@pageno=" + this.nowPage + "]");
        }
        #endregion
        #endregion
        /// <summary>
        /// Does nothing when MenuControl is null. Link mode shows only the link panel, disabled
        /// when read-only. Presentation mode loads the class list and hooks its selection. Each
        /// layer or link button is shown only when its path is non-empty, and the spacer is hidden
        /// when all five are empty. Page-turn and fill buttons are always hidden, while both scroll
        /// panels stay visible.
        /// </summary>
        protected virtual void setMenuStatus()
        {
            if (this.MenuControl != null)
            {
                switch (this.startMode)
                {
                    case ConstMembers.StartMode.LinkMode:
                        this.MenuControl.Visibility = Visibility.Visible;
                        this.MenuControl.VisibleControlFromName("stackPanelLink", Visibility.Visible);
                        this.MenuControl.VisibleControlFromName("stackpanelMenuPanel", Visibility.Collapsed);
                        if (isReadOnly)
                        {
                            this.MenuControl.EnableControlFromName("stackPanelLink", false); ;
                        }
                        break;
                    case ConstMembers.StartMode.PresentationMode:
                        this.MenuControl.Visibility = Visibility.Visible;
                        this.MenuControl.GetClassList(BookSettingData.SelectClassName);
                        if (this.MenuControl.ListBoxClassListData != null)
                        {
                            // A handler is added each time this method runs; Window_Loaded calls
                            // it once.
                            this.MenuControl.ListBoxClassListData.SelectionChanged += new SelectionChangedEventHandler(this.listBoxClassList_SelectionChanged);
                            this.MenuControl.VisibleControlFromName("buttonComparison", (InitializePresentation.VisibleClassWindow ? Visibility.Visible : Visibility.Collapsed));
                            this.MenuControl.VisibleControlFromName("buttonAddMyCollection", (isReadOnly ? Visibility.Collapsed : Visibility.Visible));
                        }
                        break;
                }

                this.buttonHint.Visibility = string.IsNullOrEmpty(OneProblemFilePaths.HintFilePath) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                this.buttonAnswer.Visibility = string.IsNullOrEmpty(OneProblemFilePaths.AnswerFilePath) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                this.buttonExplanation.Visibility = string.IsNullOrEmpty(OneProblemFilePaths.ExplanationFilePath) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                this.buttonSubContents.Visibility = string.IsNullOrEmpty(OneProblemFilePaths.ContentFilePath) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                this.buttonExplanationVideo.Visibility = string.IsNullOrEmpty(OneProblemFilePaths.ExplanationVideoFilePath) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;

                if (string.IsNullOrEmpty(OneProblemFilePaths.HintFilePath)
                    && string.IsNullOrEmpty(OneProblemFilePaths.AnswerFilePath)
                    && string.IsNullOrEmpty(OneProblemFilePaths.ExplanationFilePath)
                    && string.IsNullOrEmpty(OneProblemFilePaths.ContentFilePath) 
                    && string.IsNullOrEmpty(OneProblemFilePaths.ExplanationVideoFilePath))
                {
                    this.textBlockSpace.Visibility = Visibility.Collapsed;
                }

                UCChangeMenuLeft.buttonPrevious.Visibility = Visibility.Collapsed;
                UCChangeMenuRight.buttonNext.Visibility = Visibility.Collapsed;

                UCChangeMenuLeft.ucScrollPanel.Visibility = Visibility.Visible;
                UCChangeMenuLeft.ucScrollPanel.buttonFillUp.Visibility = Visibility.Collapsed;
                UCChangeMenuLeft.ucScrollPanel.buttonFillDown.Visibility = Visibility.Collapsed;
                UCChangeMenuRight.ucScrollPanel.Visibility = Visibility.Visible;
                UCChangeMenuRight.ucScrollPanel.buttonFillUp.Visibility = Visibility.Collapsed;
                UCChangeMenuRight.ucScrollPanel.buttonFillDown.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Acts only while the class list popup is open, and closes it first. Builds settings for
        /// the selected class from this book's id, content directory and read-only flag, passing
        /// the object data file name to prepareCompData. Both BookData steps must succeed and yield
        /// a save directory. A new window from CreateCompWindow is placed beside this one;
        /// otherwise existing windows of exactly this type under the same owner are rearranged,
        /// with errors ignored.
        /// </summary>
        protected void listBoxClassList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.MenuControl.PopupClassListData != null && this.MenuControl.PopupClassListData.IsOpen)
            {
                this.MenuControl.PopupClassListData.IsOpen = false;

                ListBox listBox = sender as ListBox;
                if (listBox == null || listBox.SelectedItem == null)
                {
                    return;
                }

                BookInfo bookInfo = new BookInfo(this.BookSettingData.BookId);
                if (!bookInfo.HasValue)
                {
                    return;
                }

                if (listBox.SelectedItem as XmlElement == null)
                {
                    return;
                }

                BookSettingData bookSettingData = new BookSettingData();
                prepareCompData(listBox, bookSettingData, null, Path.GetFileName(this.contentObjectDataDocumentPath), "Content");
                bookSettingData.BookId = bookInfo.BookId;
                bookSettingData.ContentDirectoryPath = this.BookSettingData.ContentDirectoryPath;
                bookSettingData.ReadOnly = this.BookSettingData.ReadOnly;
                var bd = new BookData();
                if (bd.prepareUserData(bookSettingData, bookInfo.BookDirectory, true) && bd.prepareLoadData(bookSettingData))
                {
                    if (string.IsNullOrEmpty(bookSettingData.SaveContentsObjectDirectoryPath))
                    {
                        return;
                    }
                    var win = this.CreateCompWindow(bookSettingData);
                    if (win != null)
                    {
                        win.OpenOwner = this;
                        setOtherClassWindow(win);
                    }
                    else
                    {
                        if (this.Owner != null && this.Owner.OwnedWindows.Count > 0)
                        {

                            try
                            {
                                OnlyOneProblemWindow ownWin = null;

                                foreach (Window item in this.Owner.OwnedWindows)
                                {
                                    ownWin = item as OnlyOneProblemWindow;
                                    if (ownWin != null && this.GetType().Equals(ownWin.GetType()))
                                    {
                                        if (ownWin != null)
                                            setOtherClassWindow(ownWin);
                                    }

                                }
                            }
                            catch
                            {
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Returns null when Common.IO.Open.OpenCheck refuses. Otherwise returns a read-only window
        /// for the other class on the same problem file and content name.
        /// </summary>
        protected virtual OnlyOneProblemWindow CreateCompWindow(BookSettingData otherClassSettingData)
        {
            if (Common.IO.Open.OpenCheck(this.GetType(), this, otherClassSettingData.SelectClassName, "", this.LoadImageFilePath, false))
            {
                return new OnlyOneProblemWindow(otherClassSettingData, this.LoadImageFilePath, IsReadOnly: true, IsOtherClassWindow: true, ContentName: this.contentName);
            }
            return null;
        }

        /// <summary>
        /// Places the windows side by side: the other window on the right half of the screen, this
        /// one on the left. Example: ScreenWidth 1920 and LeftMargin 0 give both windows width 960,
        /// this one at Left 0 and the other at Left 960. At DPI scale 1.5, MinWidth is 750. The
        /// other window is shown before its state is reset and its side menu closed.
        /// </summary>
        protected void setOtherClassWindow(OnlyOneProblemWindow otherClassWindow)
        {
            if (otherClassWindow != null)
            {
                otherClassWindow.MinWidth = 500d * InitializePresentation.SystemDpiScale;
                otherClassWindow.MinHeight = 580d;
                otherClassWindow.Width = InitializePresentation.ScreenWidth / 2;
                otherClassWindow.Height = InitializePresentation.ScreenHeight;
                otherClassWindow.Left = InitializePresentation.ScreenWidth / 2 + InitializePresentation.LeftMargin;
                otherClassWindow.Top = InitializePresentation.TopMargin;
                otherClassWindow.WindowStartupLocation = WindowStartupLocation.Manual;
                otherClassWindow.Show();
                //画面更新させる。
                otherClassWindow.WindowState = WindowState.Normal;

                otherClassWindow.CloseSideMenu();

                otherClassWindow.WindowState = System.Windows.WindowState.Normal;

                this.Width = InitializePresentation.ScreenWidth / 2;
                this.Height = InitializePresentation.ScreenHeight;
                this.Left = InitializePresentation.LeftMargin;
                this.Top = InitializePresentation.TopMargin;

                this.CloseSideMenu();

                this.WindowState = WindowState.Normal;
                // The checked layer is copied to the other window. Setting IsChecked from code
                // does not raise Click, so the matching file is loaded with loadImage, using this
                // window's resolved paths. Only the first checked button in the order answer,
                // hint, explanation is copied.
                if (this.buttonAnswer.IsChecked == true)
                {
                    otherClassWindow.buttonAnswer.IsChecked = true;
                    otherClassWindow.loadImage(OneProblemFilePaths.AnswerFilePath);
                }
                else if (this.buttonHint.IsChecked == true)
                {
                    otherClassWindow.buttonHint.IsChecked = true;
                    otherClassWindow.loadImage(OneProblemFilePaths.HintFilePath);
                }
                else if (this.buttonExplanation.IsChecked == true)
                {
                    otherClassWindow.buttonExplanation.IsChecked = true;
                    otherClassWindow.loadImage(OneProblemFilePaths.ExplanationFilePath);
                }
            }
        }

        /// <summary>
        /// Switches the menu control to read-only. Where the resources are found, it also replaces
        /// the window's implicit styles for Button, ToggleButton and RepeatButton with the
        /// read-only styles. An existing implicit style for a type is removed first, because
        /// ResourceDictionary.Add throws on a key that is already present.
        /// </summary>
        private void ReadOnlyMode()
        {

            if (this.MenuControl != null)
            {
                this.MenuControl.ReadOnlyMode(true);
            }

            var readOnlyMenu = this.TryFindResource("BorderReadOnlyMenuStyle") as Style;
            var readOnlyButton = this.TryFindResource("ReadOnlyButtonStyle") as Style;
            var readOnlyToggleButton = this.TryFindResource("ReadOnlyToggleButtonStyle") as Style;
            var readOnlyRepeatButton = this.TryFindResource("ReadOnlyRepeatButtonStyle") as Style;

            if (readOnlyMenu != null)
            {
                this.borderMenu.Style = readOnlyMenu;
            }


            if (readOnlyButton != null)
            {
                this.borderMenu.Style = readOnlyMenu;
                if (Resources.Contains(typeof(Button)))
                {
                    Resources.Remove(typeof(Button));
                }
                Resources.Add(typeof(Button), readOnlyButton);
            }

            if (readOnlyToggleButton != null)
            {
                if (Resources.Contains(typeof(ToggleButton)))
                {
                    Resources.Remove(typeof(ToggleButton));
                }
                Resources.Add(typeof(ToggleButton), readOnlyToggleButton);
            }

            if (readOnlyRepeatButton != null)
            {
                if (Resources.Contains(typeof(RepeatButton)))
                {
                    Resources.Remove(typeof(RepeatButton));
                }
                Resources.Add(typeof(RepeatButton), readOnlyRepeatButton);
            }


        }

        /// <summary>
        /// A key reaches the base handler only when keyDownActiveCheck accepts the event.
        /// </summary>
        protected override void keyHook_KeyboardHooked(object sender, Dorlania.CYTETEC.Common.KeyBoard.KeyboardHookedEventArgs e)
        {
            if (keyDownActiveCheck(e))
            {
                base.keyHook_KeyboardHooked(sender, e);
            }
        }
    }
}
