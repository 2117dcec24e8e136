/*
 * Shows one page at a time of a board file's page images in the hosted uCFlashControl, lets the
 * user place objects over each page, and keeps those objects in ObjectData.xml inside
 * targetDirectory. The constructor runs prepareData, which opens or creates that document and
 * sorts the file by extension. Window_Loaded then starts the loader. Either Window_Loaded or the
 * loader's FlashLoadComplete event calls loadImage, which finds nowPage's image in
 * ImageListDocument, hands it and that page's stored objects to the loader, and updates the paging
 * buttons and title. Each page change first pulls the current objects out through
 * SavePresenObjectData and writes them under the current nowPage and nowLayoutMode, so nowPage may
 * only change after that write. Window_Closing does the same for the last page, deletes
 * unreferenced Material files, saves ObjectData.xml and asks whether to write a new board file if
 * the XML differs from the snapshot taken at load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Xml;
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Common.IO;
using Dorlania.CYTETEC.Common.KeyBoard;
using Dorlania.CYTETEC.Common.SprOperator;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common.Import;
using Dorlania.CYTETEC.Presentation.Common.Object;
using Dorlania.CYTETEC.Presentation.Common.Tool;
using Dorlania.CYTETEC.Presentation.Common.Xml;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// PrinTImageWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class PrinTImageWindow : PresenTemplateWindow
    {
        /// <summary>
        /// イメージパス
        /// </summary>
        private string imagePath = null;
        /// <summary>
        /// 現在のIDEイメージ名称
        /// </summary>
        protected string nowImageName = null;

        /// <summary>
        /// 画像リストドキュメント
        /// </summary>
        public XmlDocument ImageListDocument = null;
        /// <summary>
        /// 表示中のコンテンツ格納ディレクトリパス
        /// </summary>
        protected string contentObjectDataDocumentPath = null;
        /// <summary>
        /// ターゲットディレクトリパス
        /// </summary>
        protected string targetDirectory = null;
        /// <summary>
        /// Sprファイルパス
        /// </summary>
        public string LoadSprFilePath { get; protected set; }
        /// <summary>
        /// ページ数
        /// </summary>
        protected string pageCount = null;
        /// <summary>
        /// Sprxファイルの場合はtrue
        /// </summary>
        private bool isSprxFile = false;
        /// <summary>
        /// 読み取り専用モードの板書だったらtrue
        /// </summary>
        private bool isReadOnlySpr = false;
        /// <summary>
        /// 現在のレイアウトモード
        /// </summary>
        protected string nowLayoutMode = null;
        /// <summary>
        /// どれか１個でもエラー発生
        /// </summary>
        protected bool isError = false;

        /// <summary>
        /// 板書ファイルの形式タイプ
        /// </summary>
        enum imageType : int
        {
            /// <summary>
            /// prepareData stores 0, 1 or 2 in fileType. fileType keeps its initial -1 when the
            /// extension is none of .spr, .sprx, .tme or .tmcx, and savePrinTData's switch then
            /// writes no file.
            /// </summary>
            sprImage,
            sprxImage,
            tmxImage
        }

        /// <summary>
        /// 拡張名称
        /// </summary>
        private string fileExtension = null;
        /// <summary>
        /// 最初のウィンドウのタイトル
        /// </summary>
        private string firstWindowTitle = string.Empty;

        /// <summary>
        /// ファイルタイプ
        /// </summary>
        private int fileType = -1;

        /// <summary>
        /// 現在のページ
        /// </summary>
        protected int nowPage = 1;

        /// <summary>
        /// 頁が更新されていたらtrue
        /// </summary>
        protected bool isPageUpdate = true;

        /// <summary>
        /// 読込時のオブジェクト保存データ
        /// </summary>
        private string oldObjectData = "";

        /// <summary>
        /// ページ数と問題番号の対応
        /// </summary>
        private Dictionary<string, string> pageNumberSettingPair = new Dictionary<string, string>();

        /// <summary>
        /// Window_Closing sets this. It is null when the object data did not change, None when
        /// closing was cancelled (by Cancel or by a failed or aborted save), and otherwise the
        /// user's answer, Yes or No.
        /// </summary>
        public Nullable<MessageBoxResult> SaveDialog { get; protected set; }

        /// <summary>
        /// Only hands the settings to the base class; none of the loading steps of the other
        /// constructor run, so every field keeps its initializer value.
        /// </summary>
        public PrinTImageWindow(BookSettingData bookSettingData)
            : base(bookSettingData)
        {
        }

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public PrinTImageWindow(BookSettingData bookSettingData, string targetDirectory, string loadSprFilePath, string layoutMode, XmlDocument imageListDocument, bool isReadOnly = false)
            : base(bookSettingData)
        {
            // Loads the document state right away, but the loader itself is only started later in
            // Window_Loaded. The window stays disabled until flashLoadComplete enables it.
            InitializeComponent();

            //文字サイズの初期値３０
            this.textSize = 30;

            //この画面を描画するまで無効
            this.IsEnabled = false;

            // A read-only .spr gets the same read-only menu styling as .sprx in Window_Loaded, and
            // Window_Closing returns before saving anything for it.
            this.isReadOnlySpr = isReadOnly;

            this.targetDirectory = targetDirectory;
            this.LoadSprFilePath = loadSprFilePath;
            this.nowLayoutMode = layoutMode;
            this.ImageListDocument = imageListDocument;
            // Without an image list nothing is prepared. isError then makes Window_Loaded close
            // the window and lets Window_Closing allow the close.
            if (this.ImageListDocument != null)
            {
                this.prepareData("オリジナル板書");
            }
            else
            {
                this.isError = true;
            }
            // Runs after prepareData so the paging buttons are arranged before the loader starts.
            this.directionChange();
            // Captured after prepareData has set Title, so the base already holds any read-only
            // suffix or the .sprx title; loadImage appends the file name and question number to
            // this base. The question-number map built on the next lines is read once here and
            // never refreshed.
            this.firstWindowTitle = this.Title;

            //問題番号対応
            this.pageNumberSettingPair = GetPageNumberSettingPair();
        }

        /// <summary>
        /// MWT-3044 AST学習ソフトの画面の外向きの矢印を、日本語/英語仕様どちらでも、右向き矢印ボタンで「ページ戻る」左向き矢印ボタンで「ページ進む」動作にしてください。
        /// 矢印に関わらず、「前へ」「次へ」で動作してください。
        /// </summary>
        protected void directionChange() 
        {
            // Only the Japanese start type rearranges the page buttons; every other type keeps the
            // layout from the markup.
            ConstMembers.StartType startType = InitializePresentation.StartType;
            switch (startType)
            {
                // Clearing the panel first matters because a WPF element can be a child of only
                // one panel; re-adding it without the Clear would throw. The two Adds put
                // buttonNext on the left and buttonPrevious on the right.
                case ConstMembers.StartType.Japanese:
                    //クリア
                    this.wrapPanelMovePage.Children.Clear();
                    // The arrow images are detached from their buttons before being swapped.
                    // Assigning an image that is still another button's content would fail,
                    // because an element can have only one logical parent.
                    this.buttonNext.Content = null;
                    this.buttonPrevious.Content = null;
                    //ボタンを配置
                    this.wrapPanelMovePage.Children.Add(this.buttonNext);//左側
                    this.wrapPanelMovePage.Children.Add(this.buttonPrevious);//右側
                    // After the swap, the left button (next page) shows the right-pointing arrow
                    // and the right button (previous page) shows the left-pointing arrow.
                    this.buttonNext.Content = this.imagePrev;//左ボタンに右向き矢印
                    this.buttonPrevious.Content = this.imageNext;//右ボタンに左向き矢印
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Reads the page count, opens or creates the object-data document, and records the file
        /// type from LoadSprFilePath's extension. Any failure sets isError, which Window_Loaded
        /// acts on by closing the window.
        /// </summary>
        protected void prepareData(string title)
        {
            // menuTitle and Title both get the caption; a null title becomes an empty string.
            this.menuTitle = this.Title = (title == null ? "" : title);//MWT-101 オリジナル板書　を選択し、ウィンドウタイトルの「原本サブストア」ファイルがすでに開いている場合、警告(1)のみ表示してください。

            try
            {
                // Kept as the raw attribute string and shown as is in the page counter. A missing
                // attribute gives an empty string.
                this.pageCount = this.ImageListDocument.DocumentElement.GetAttribute("pagecount");

                #region コンテンツドキュメントを作成

                this.objectDataDocument = new XmlDocument();
                this.contentObjectDataDocumentPath = System.IO.Path.Combine(this.targetDirectory, "ObjectData.xml");
                // An existing ObjectData.xml keeps the objects from earlier sessions; otherwise a
                // new document is created and written at once. In both cases the XML is then
                // snapshotted into oldObjectData, which Window_Closing compares against to decide
                // whether to offer saving.
                if (System.IO.File.Exists(this.contentObjectDataDocumentPath))
                {
                    this.objectDataDocument.Load(this.contentObjectDataDocumentPath);
                }
                else
                {
                    Document.CreatePresentationDocument(this.objectDataDocument, "このデータはコンテンツ上に配置したオブジェクトの保存データです。直接編集は行わないでください。");
                    // When the new document cannot be written, the method returns before the file
                    // type is set and before FlashEvent is subscribed. The error flag then closes
                    // the window in Window_Loaded.
                    if (!Document.Save(this.objectDataDocument, this.contentObjectDataDocumentPath))
                    {
                        this.isError = true;

                        MessageBoxEx.Show(this, "読み込みファイルにエラーが発生しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
                        return;
                    }
                }
                //新規オブジェクトを追加するために元のデータを保存
                this.oldObjectData = this.objectDataDocument.OuterXml;
                #endregion

                // All comparisons ignore case (third argument true), so ".SPR" and ".spr" both
                // give sprImage.
                this.fileExtension = System.IO.Path.GetExtension(this.LoadSprFilePath);
                if (!string.IsNullOrEmpty(this.fileExtension))
                {
                    if (string.Compare(this.fileExtension, ".sprx", true) == 0)
                    {
                        this.fileType = (int)imageType.sprxImage;
                        // isSprxFile makes Window_Loaded apply the read-only styles and makes
                        // Window_Closing skip all saving. Hiding the layout panel removes the way
                        // to reach buttonChangeLayout_Click.
                        this.isSprxFile = true;
                        //レイアウトメニューを非表示
                        this.stackPanelLayout.Visibility = Visibility.Collapsed;
                        this.Title = "板書・コンテンツ";
                    }
                    else if (string.Compare(this.fileExtension, ".spr", true) == 0)
                    {
                        this.fileType = (int)imageType.sprImage;

                        // The suffix becomes part of firstWindowTitle, so it stays in every page
                        // title set by loadImage.
                        if (this.isReadOnlySpr)
                        {
                            this.Title += " ＊この画面への書き込みは保存されません＊";
                        }
                    }
                    else if ((string.Compare(this.fileExtension, ".tme", true) == 0) || (string.Compare(this.fileExtension, ".tmcx", true) == 0))
                    {
                        // Both .tme and .tmcx map to tmxImage, which savePrinTData writes through
                        // TmxFile.
                        this.fileType = (int)imageType.tmxImage;
                    }
                }

                // All loader callbacks (load complete, zoom, book id, stamps, page moves) reach
                // this window only through this subscription.
                this.uCFlashControl.FlashEvent += new UCFlashControl.FlashEventHandler(this.uCFlashControl_FlashEvent);
            }
            catch (Exception e)
            {
                // isError also stops Window_Closing from saving, and Window_Loaded closes the
                // window.
                this.isError = true;
                MessageBoxEx.Show(this, "読み込みファイルにエラーが発生しました。\n【エラー詳細】\n" + e.Message, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
            }
        }

        /// <summary>
        /// 最後の状態を処理します。
        /// </summary>
        protected void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Emulation mode is on by default. It is switched off only when the window was opened
            // from a PresenWindow whose own loader is not in emulation mode.
            this.uCFlashControl.EmulationExecutionMode = true;

            if ((this.OpenOwner != null) && (this.OpenOwner is PresenWindow))
            {
                PresenWindow presenWindow = this.OpenOwner as PresenWindow;
                if ((presenWindow.FlashControl != null) && (!presenWindow.FlashControl.EmulationExecutionMode))
                {
                    this.uCFlashControl.EmulationExecutionMode = false;
                }
            }
            // The ruler button is hidden whenever the loader runs in emulation mode.
            if (this.uCFlashControl.EmulationExecutionMode)
            {
                this.UCSubMenuItem.buttonRuler.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (!this.isError)
            {
                // Read-only styling is applied only when all three styles are found and
                // MenuControl exists; if any is missing, the normal look stays.
                if (this.isSprxFile || this.isReadOnlySpr)
                {
                    System.Windows.Style styleBorderRO = this.TryFindResource("BorderReadOnlyMenuStyle") as System.Windows.Style;
                    if (styleBorderRO != null)
                    {
                        System.Windows.Style styleButtonRO = this.TryFindResource("ReadOnlyButtonStyle") as System.Windows.Style;
                        if (styleButtonRO != null)
                        {
                            System.Windows.Style style = this.TryFindResource("BorderReadOnlyMainUnderLineStyle") as System.Windows.Style;
                            if (style != null)
                            {
                                if (this.MenuControl != null)
                                {
                                    this.MenuControl.ReadOnlyMode(true);

                                    this.borderMenu.Style = styleBorderRO;
                                    // ResourceDictionary.Add throws on a key that already exists,
                                    // so any earlier entry is removed first. Keying the styles by
                                    // type makes them the implicit style for every Border and
                                    // Button in the window that has no explicit style.
                                    if (this.Resources.Contains(typeof(Border)))
                                    {
                                        this.Resources.Remove(typeof(Border));
                                    }
                                    this.Resources.Add(typeof(Border), style);
                                    if (this.Resources.Contains(typeof(Button)))
                                    {
                                        this.Resources.Remove(typeof(Button));
                                    }
                                    this.Resources.Add(typeof(Button), styleButtonRO);
                                }
                            }
                        }
                    }
                }
                try
                {
                    // A false return is turned into an exception so both failures share one
                    // message. The return then skips loadImage and setMenuStatus.
                    if (!this.uCFlashControl.LoadLoader(false))//透明状態読み込み
                    {
                        throw new Exception();
                    }
                }
                catch (Exception loaderException)
                {
                    MessageBoxEx.Show(this, "読み込みファイルにエラーが発生しました。\n【エラー詳細】\n" + loaderException.Message, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
                    return;
                }

                //二重起動の場合は処理をしない。
                if (!this.uCFlashControl.EmulationExecutionMode)
                {
                    // In emulation mode the first page is not loaded here; the FlashLoadComplete
                    // case in uCFlashControl_FlashEvent calls loadImage once the loader reports
                    // ready.
                    this.loadImage();
                }

                this.setMenuStatus();
            }
            else
            {
                // Window_Closing sees isError and sets e.Cancel to false, so this close is never
                // refused.
                this.Close();
            }
        }

        /// <summary>
        /// イメージを読み込みます。
        /// </summary>
        protected void loadImage()
        {
            // Draws page nowPage and sets the state that depends on it: paging buttons, title and
            // page counter. When the list has no image with that pageno, nothing is drawn and the
            // buttons, title and counter keep their old values.
            if (this.ImageListDocument != null)
            {
                // isPageUpdate is true on first load and after a layout change, so
                // layoutPageUpdate runs once then and may reset nowPage before the lookup below.
                if (this.isPageUpdate)
                {
                    this.layoutPageUpdate(true);
                }

                //表示更新用データ取得
                XmlElement nowPageImageNode = this.ImageListDocument.SelectSingleNode("/presentation/images/image[@pageno=" + this.nowPage + "]") as XmlElement;
                // The query builds the page number into the XPath as a number, for example
                // image[@pageno=3] for nowPage 3.
                if (nowPageImageNode != null)
                {
                    /////ページ指定対応
                    this.imagePath = CYTETEC.Common.IO.Path.CombinePath(true, new string[] { this.targetDirectory, nowPageImageNode.GetAttribute("filename") }); //MWT-954 フォルダ名とファイル名のsplのパスを短く修正

                    // imagePath is shared state: it is set here only so that loadFlashContents can
                    // read it, and it is cleared again right after.
                    if (!string.IsNullOrEmpty(this.imagePath))
                    {
                        this.nowImageName = System.IO.Path.GetFileName(this.imagePath);

                        //フラッシュローダーにＩＤＥを読み込ませる
                        this.loadFlashContents();
                        this.imagePath = null;
                    }

                    //nextチェック
                    XmlElement nextPageImage = this.ImageListDocument.SelectSingleNode("/presentation/images/image[@pageno=" + (this.nowPage + 1) + "]") as XmlElement;
                    // Paging is enabled by looking up neighbour pages in the list rather than
                    // comparing against pageCount, so a gap in pageno values disables the button
                    // at the gap.
                    Button ucChangePreviousButton = null;
                    Button ucChangeNextButton = null;

                    //ボタンの位置が、日本語/英語の場合で逆さまになっているので入替
                    ConstMembers.StartType startType = InitializePresentation.StartType;
                    // The side menus' buttons change meaning with the start type. In Japanese mode
                    // the left menu's buttonPrevious follows next-page availability and the right
                    // menu's buttonNext follows previous-page availability; for other types it is
                    // the other way round.
                    switch (startType)
                    {
                        case ConstMembers.StartType.Japanese:
                            ucChangePreviousButton = this.UCChangeMenuLeft.buttonPrevious;
                            ucChangeNextButton = this.UCChangeMenuRight.buttonNext;
                            break;
                        default:
                            ucChangePreviousButton = this.UCChangeMenuRight.buttonNext;
                            ucChangeNextButton = this.UCChangeMenuLeft.buttonPrevious;
                            break;
                    }

                    // On the last page, for example nowPage 10 with no pageno 11, both
                    // next-direction buttons are disabled; otherwise they are re-enabled.
                    if (nextPageImage == null)
                    {
                        this.buttonNext.IsEnabled = false;
                        ucChangePreviousButton.IsEnabled = false;
                    }
                    else
                    {
                        if (!this.buttonNext.IsEnabled)
                        {
                            this.buttonNext.IsEnabled = true;
                        }
                        if (!ucChangePreviousButton.IsEnabled)
                        {
                            ucChangePreviousButton.IsEnabled = true;
                        }
                    }

                    //previousチェック
                    XmlElement previousPageImageNode = this.ImageListDocument.SelectSingleNode("/presentation/images/image[@pageno=" + (this.nowPage - 1) + "]") as XmlElement;
                    // On page 1 the pageno=0 lookup fails, so both previous-direction buttons are
                    // disabled.
                    if (previousPageImageNode == null)
                    {
                        this.buttonPrevious.IsEnabled = false;
                        ucChangeNextButton.IsEnabled = false;
                    }
                    else
                    {
                        if (!this.buttonPrevious.IsEnabled)
                        {
                            this.buttonPrevious.IsEnabled = true;
                        }
                        if (!ucChangeNextButton.IsEnabled)
                        {
                            ucChangeNextButton.IsEnabled = true;
                        }
                    }

                    // TryGetValue sets dispNo to null when there is no entry, and null
                    // concatenates as an empty string in the title. In Whole layout mode no
                    // question number is shown at all.
                    string dispNo = "";

                    //問題番号対応
                    if (this.nowLayoutMode != "Whole" && this.pageNumberSettingPair.TryGetValue(this.nowPage.ToString(), out dispNo))
                    {
                        // For example, entry "3"->"2" turns the suffix into "  【問題番号2】" on page 3.
                        dispNo = String.Format("  【問題番号{0}】", dispNo);
                    }

                    // For example: base title "オリジナル板書", file sample.spr and suffix above give
                    // "オリジナル板書 - sample.spr  【問題番号2】".
                    this.Title = this.firstWindowTitle + " - " + System.IO.Path.GetFileName(this.LoadSprFilePath) + dispNo;

                    this.textBlockNo.Text = this.nowPage + "　/　" + this.pageCount;
                }
            }
        }

        /// <summary>
        /// ウィンドウが閉じられます。
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Saving runs only for a window that loaded without error.
            if ((this.ImageListDocument != null) && (!this.isError))
            {
                //開いている子画面を閉じる
                bool? closeResult = WindowOperator.CloseChildWindows(this);
                // Saving and prompting happen only when every child window closed. Otherwise
                // nothing here runs and e.Cancel is left untouched.
                if ((closeResult.GetValueOrDefault()) && (closeResult.HasValue))
                {
                    // Read-only and .sprx windows close without writing the object data, cleaning
                    // Material or asking to save.
                    if (this.isSprxFile || this.isReadOnlySpr)
                    {
                        return;
                    }

                    // Pulls the objects currently drawn on the last page, so they are written
                    // under nowPage before the document is saved.
                    string saveData = this.uCFlashControl.CallFunction("SavePresenObjectData", new object[] { "true" });

                    //FlashControl_PreviewMouseDown イベントが発報しない対応(Flashがデザイナーモード時にイベントが発報されない）
                    if (this.uCFlashControl.EmulationExecutionMode)
                    {
                        this.uCFlashControl.LoadLoader(false);
                    }

                    // The blind-visibility state is removed only after fresh data has been
                    // written.
                    if (!string.IsNullOrEmpty(saveData))
                    {
                        this.writePresenData(saveData);


                        //コンテンツ上のオブジェクトの保存データを保存
                        Save.DeleteBlindVisibleStatus(this.objectDataDocument);
                    }

                    XmlElement root = this.objectDataDocument.SelectSingleNode("/presentation") as XmlElement;
                    if (root != null)
                    {
                        // Records the layout mode in use at close in the document root.
                        root.SetAttribute("savemode", this.nowLayoutMode);
                    }
                    try
                    {
                        //参照されなくなったマテリアルの画像をフォルダから削除
                        string materialDir = CYTETEC.Common.IO.Path.CombinePath(true, new string[] { this.targetDirectory, "Material" });
                        // Each file in Material is kept only when some Material item's filepath
                        // value equals "Material\" plus its name. For example, Material\a.png
                        // stays if an item has filepath value="Material\a.png"; any other file is
                        // deleted from disk. Errors here and in the save below are ignored.
                        if (!string.IsNullOrEmpty(materialDir))
                        {
                            DirectoryInfo materialInfo = new DirectoryInfo(materialDir);
                            FileInfo[] infos = materialInfo.GetFiles();
                            string str = "";
                            foreach (FileInfo info in infos)
                            {
                                str = "Material\\" + info.Name;
                                XmlNode filterNode2 = this.objectDataDocument.SelectSingleNode("//objectname[text()='Material']/parent::item/filepath[@value='" + str + "']");
                                if (filterNode2 == null)
                                {
                                    info.Delete();
                                }
                            }
                        }

                        // The object data is written to disk before the user is asked anything, so
                        // ObjectData.xml holds the changes whatever the answer below.
                        Document.Save(this.objectDataDocument, this.contentObjectDataDocumentPath);
                    }
                    catch
                    {
                    }

                    #region 保存処理
                    // Compared against the XML snapshot from prepareData; saves from layout
                    // changes during the session do not move this baseline.
                    if (this.oldObjectData != this.objectDataDocument.OuterXml)
                    {
                        //保存ダイアログ
                        this.SaveDialog = MessageBoxEx.Show(this, "オリジナル板書への変更を保存しますか？", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
                        // On Yes a new board file is written through savePrinTData; a null or
                        // empty name (dialog dismissed or writing failed) keeps the window open.
                        if ((this.SaveDialog.GetValueOrDefault() == MessageBoxResult.Yes) && (this.SaveDialog.HasValue))
                        {
                            string fileName = this.savePrinTData();
                            if (string.IsNullOrEmpty(fileName))
                            {
                                e.Cancel = true;
                                this.SaveDialog = MessageBoxResult.None;
                                return;
                            }
                        }
                        else if ((this.SaveDialog.GetValueOrDefault() == MessageBoxResult.Cancel) && (this.SaveDialog.HasValue))
                        {
                            // Cancel keeps the window open, with SaveDialog reset to None. No lets
                            // the close go on with SaveDialog left at No.
                            e.Cancel = true;
                            this.SaveDialog = MessageBoxResult.None;
                            return;
                        }
                    }
                    else
                    {
                        // No changes means no question, and SaveDialog is null.
                        this.SaveDialog = null;
                    }
                    #endregion
                }
            }
            else
            {
                // With isError set the close is allowed. Without an image list and without an
                // error it is refused.
                e.Cancel = !this.isError;
            }
        }

        /// <summary>
        /// ウィンドウを閉じた時の後処理を行います。
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            // An option window opened from here is closed together with this one.
            if (this.openedSettingWindow != null)
            {
                this.openedSettingWindow.Close();
            }
            // The loader is disposed after Closing has used it for its last SavePresenObjectData
            // call.
            this.uCFlashControl.Dispose();

            //MWT-870 付属板書ウィンドウに戻った時の状態が、フルスクリーンのままだとほかのアプリを起動しても狭い画面のままになるので挙動を統一
            if (this.UCChangeMenuLeft.IsExPand == true || this.UCChangeMenuRight.IsExPand == true)
            {
                // The shared flag records whether either side menu was left expanded;
                // startMenuPosition reads it to decide whether to collapse the side menus.
                InitializePresentation.MenuBarVisible = true;
            }
            else
            {
                InitializePresentation.MenuBarVisible = false;
            }

            if (this.Owner != null)
            {
                // Gives focus back to the owner, if there is one, after this window is gone.
                this.Owner.Activate();
            }
        }

        /// <summary>
        /// ウィンドウのサイズが変更されました。
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Called without isChange, so only the button labels follow the new state and no
            // toggle happens.
            this.updateWindowSizeButton();
            ///オプションウィンドウの座標調整をする
            this.AdjustOptionWindow();
        }


        /// <summary>
        /// 右下の最大化か標準に戻すボタンを切り替える
        /// </summary>
        /// <param name="isChange">変更すれば>true,変更しなければ>false</param>
        protected void updateWindowSizeButton(bool isChange = false)
        {
            // The labels name the action the button will take: "小さく表示" while maximized or
            // minimized and "最大化" while normal. With isChange true the state is also toggled, and
            // a resulting resize comes back through Window_SizeChanged to refresh the labels.
            switch (this.WindowState)
            {
                case System.Windows.WindowState.Maximized:
                    this.buttonWindowStateRight.Content = "小さく表示";
                    this.buttonWindowStateLeft.Content = "小さく表示";
                    if (isChange)
                    {
                        this.WindowState = System.Windows.WindowState.Normal;
                    }
                    break;
                case System.Windows.WindowState.Normal:
                    this.buttonWindowStateRight.Content = "最大化";
                    this.buttonWindowStateLeft.Content = "最大化";
                    if (isChange)
                    {
                        this.WindowState = System.Windows.WindowState.Maximized;
                    }
                    break;
                // Minimized is treated like Maximized: the label offers the smaller view and a
                // toggle returns to Normal.
                case System.Windows.WindowState.Minimized:
                    this.buttonWindowStateRight.Content = "小さく表示";
                    this.buttonWindowStateLeft.Content = "小さく表示";
                    if (isChange)
                    {
                        this.WindowState = System.Windows.WindowState.Normal;
                    }
                    break;
            }
        }

        /// <summary>
        /// ウィンドウの位置が変更されました。
        /// </summary>
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // The layout is brought up to date first so the option window is placed against the
            // window's current position.
            this.UpdateLayout();
            ///オプションウィンドウの座標調整をする
            this.AdjustOptionWindow();
        }

        /// <summary>
        /// サイドメニューの初期化を行います。
        /// </summary>
        protected override void startMenuPosition()
        {
            // When the flag left by Window_Closed says a side menu was expanded, the base
            // positioning is kept; otherwise the side menus are collapsed.
            base.startMenuPosition();

            //MWT-870 付属板書ウインドウの状態調整
            if (InitializePresentation.MenuBarVisible == true)
            {
                return;
            }

            this.CloseSideMenu();
        }

        /// <summary>
        /// ウィンドウサイズ変更ボタン（右下）を押しました。
        /// </summary>
        private void buttonWindowState_Click(object sender, RoutedEventArgs e)
        {
            // isChange true makes this call toggle the window state as well as relabel the
            // buttons.
            this.updateWindowSizeButton(true);
        }

        /// <summary>
        /// 閉じるボタン（右下）を押しました。
        /// </summary>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            // Close raises Window_Closing, so the save prompt and its cancel paths apply here too.
            this.Close();
        }

        /// <summary>
        /// レイアウト変更ボタンを押しました。
        /// </summary>
        protected virtual void buttonChangeLayout_Click(object sender, RoutedEventArgs e)
        {
            // Asks for a new layout in a modal dialog; nothing changes unless it returns true.
            SelectPrinTImageWindow selectWindow = new SelectPrinTImageWindow(this.BookSettingData, this.LoadSprFilePath, this.targetDirectory);
            selectWindow.Owner = this;
            Nullable<bool> showResult = selectWindow.ShowDialog();
            if ((showResult.GetValueOrDefault()) && (showResult.HasValue))
            {
                // The current page's objects are written under the old layout mode before
                // nowLayoutMode changes, so they are stored with the layout they were drawn in.
                string saveData = this.uCFlashControl.CallFunction("SavePresenObjectData", new object[] { "true" });
                if (!string.IsNullOrEmpty(saveData))
                {
                    this.writePresenData(saveData);
                }
                // Called with false, this only resets nowPage to 1 when the old mode was Whole and
                // leaves isPageUpdate alone.
                this.layoutPageUpdate(false);

                // Makes the next loadImage call layoutPageUpdate(true), which resets nowPage to 1
                // if the new mode is Whole.
                this.isPageUpdate = true;

                // A "PC" choice keeps the previous nowLayoutMode for object storage, but the image
                // list below is still loaded for "PC".
                if (selectWindow.LayoutMode != "PC")
                {
                    this.nowLayoutMode = selectWindow.LayoutMode;
                }

                XmlElement root = this.objectDataDocument.SelectSingleNode("/presentation") as XmlElement;
                if (root != null)
                {
                    root.SetAttribute("savemode", this.nowLayoutMode);
                }
                try
                {
                    Document.Save(this.objectDataDocument, this.contentObjectDataDocumentPath);
                }
                catch
                {
                }

                //新しいレイアウト画像を取得
                PrinTImage ptImg = new PrinTImage(this.BookSettingData.TempPrinTImageDirectoryPath, LoadSprFilePath, this.targetDirectory);
                if (ptImg != null)
                {
                    // The image list is rebuilt for the chosen mode. A null result keeps the old
                    // list and the old page on screen.
                    XmlDocument doc = ptImg.LoadSprFile(selectWindow.LayoutMode);
                    if (doc != null)
                    {
                        this.ImageListDocument = doc;
                        this.pageCount = this.ImageListDocument.DocumentElement.GetAttribute("pagecount");
                        // For example, switching to Whole while on page 5: isPageUpdate is true,
                        // so layoutPageUpdate(true) sets nowPage to 1 before the page lookup.
                        this.loadImage();
                    }
                }
            }
        }

        /// <summary>
        /// layoutが変更されたときに頁数を整合する　読込時だけ
        /// </summary>
        protected virtual void layoutPageUpdate(bool isLoad = true)
        {
            //全て表示ならば
            if (this.nowLayoutMode == "Whole")
            {
                // Whole mode always shows from page 1, whichever page was current.
                this.nowPage = 1;
            }

            //読込直後以外変更をしなければ常に処理をしない。true＞＞最初の一頁のみ更新
            if (isLoad)
            {
                // Only the load path clears the flag, so each time isPageUpdate is set the page
                // reset runs once.
                this.isPageUpdate = false;
            }
        }

        /// <summary>
        /// prtファイルから画像の問題番号データを取得
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> GetPageNumberSettingPair()
        {
            //<ページ数、問題番号>
            Dictionary<string, string> pageNumberSettingPair = new Dictionary<string, string>();

            //<ページ数、スキップ数>
            Dictionary<string, string> skipNumberSettingPair = new Dictionary<string, string>();

            try
            {
                // The settings file is read as Shift_JIS text. A missing or unreadable file
                // throws, and the catch below returns an empty map.
                string prtPath = System.IO.Path.Combine(this.targetDirectory, @"Document.prt");

                string[] strs = System.IO.File.ReadAllLines(prtPath, Encoding.GetEncoding("shift_jis"));

                //初期化
                bool flag = false;
                bool titlePageDisp = false;//初期問題番号の前にタイトルページを含めるかどうか(KaisiNo0Disp)
                int kaisiNo = -1;//初期問題番号(KaisiNo)

                //最初の存在確認。
                flag = false;
                // The [PrinTStyle] flag is never cleared, so after that header every later line is
                // checked for MonNoFuyo=, not only lines of that section.
                foreach (string str in strs)
                {
                    //「PrinTStyle]」セクションの範囲内判定
                    if (str.Contains(@"[PrinTStyle]")) { flag = true; continue; }

                    if (flag)
                    {
                        if (str.Contains(@"MonNoFuyo="))
                        {
                            int result;
                            // Substring(10) skips "MonNoFuyo=". This works only when the line
                            // starts with that key; otherwise the parse fails and the scan goes
                            // on.
                            if (int.TryParse(str.Substring(10), out result))
                            {
                                // A nonzero value goes on to read numbering. Zero throws, so the
                                // catch returns an empty map and no question numbers are shown.
                                if (result != 0) { break; }

                                //MWT-957 ここに fault exception発生
                                throw new Exception();
                            }
                        }
                    }
                }

                //問題番号変更設定を読込
                flag = false;
                // Reads only the run of MonNo= lines right after [MonNoReset2]; the first other
                // line ends the scan.
                foreach (string str in strs)
                {
                    //「MonNoReset2]」セクションの範囲内判定
                    if (str.Contains(@"[MonNoReset2]")) { flag = true; continue; }

                    if (flag)
                    {
                        if (str.Contains("MonNo="))
                        {
                            // "MonNo=3,10" gives key "3" and value "10": question section 3
                            // restarts numbering at 10. A line without a comma throws, which
                            // empties the result.
                            string[] matches = str.Substring(6).Split(new char[] { ',' });

                            // For duplicate section numbers, the first entry wins.
                            if (!skipNumberSettingPair.ContainsKey(matches[0]))
                            {
                                skipNumberSettingPair.Add(matches[0], matches[1]);
                            }

                            continue;
                        }

                        break;
                    }
                }

                //開始問題番号を取得
                flag = false;
                foreach (string str in strs)
                {
                    // "KaisiNo0Disp=" does not contain "KaisiNo=", so the two branches never match
                    // the same line.
                    if (str.Contains("KaisiNo="))
                    {
                        int result;
                        if (int.TryParse(str.Substring(8), out result))
                        {
                            //初期問題番号
                            kaisiNo = result;
                        }
                    }
                    else if (str.Contains("KaisiNo0Disp="))
                    {
                        int result;
                        if (int.TryParse(str.Substring(13), out result))
                        {
                            //初期問題番号の前にタイトルページを含めるかどうか
                            titlePageDisp = result == 1 ? true : false;
                            flag = true;
                        }
                    }

                    // The scan stops once both a starting number and the title-page setting are
                    // found; if the title-page setting is missing, it runs to the end and the last
                    // KaisiNo= wins.
                    if (flag && kaisiNo >= 0)
                    {
                        break;
                    }
                }

                // Without a usable starting number no map is built.
                if (kaisiNo < 0)
                {
                    throw new Exception("prt read error.");
                }

                // monNo starts one below the starting number because each section header
                // increments it before use.
                int monNo = kaisiNo - 1;//初期問題番号
                int no = 0;//問題番号

                //問題番号表示設定を読込
                flag = false;
                // Each [問題プロパティ] header starts a question section numbered by no from 1. Example
                // with KaisiNo=1, no resets and MonNoDisp values 1, 0, 1: section 1 gets monNo 1
                // and is stored as "1"->"1". Section 2 gets monNo 2, but it is hidden, so monNo
                // drops back to 1. Section 3 gets monNo 2 and is stored as "3"->"2".
                foreach (string str in strs)
                {
                    //問題ごとに情報を格納
                    if (str.Contains(@"[問題プロパティ]"))
                    {
                        no++;

                        //問題変更設定に問題番号があれば取得
                        string result;
                        if (skipNumberSettingPair.TryGetValue(no.ToString(), out result))
                        {
                            // A reset entry replaces the running number outright; later sections
                            // count on from it.
                            monNo = int.Parse(result);
                        }
                        else
                        {
                            monNo++;
                        }
                        flag = true;
                    }

                    if (flag && (str.Contains("MonNoDisp=")))
                    {
                        // Substring(10) skips "MonNoDisp=". A value that does not parse throws and
                        // empties the whole map.
                        int dispSetting = int.Parse(str.Substring(10));
                        if (dispSetting == 1)
                        {
                            // A question that would be numbered 0 (for example KaisiNo=0 on the
                            // first section) is shown only when KaisiNo0Disp=1.
                            if (monNo != 0 || titlePageDisp)
                            {
                                //表示指定はページ数で
                                pageNumberSettingPair.Add(no.ToString(), monNo.ToString());
                            }
                        }
                        else
                        {
                            //非表示の問題は番号を消費しない
                            monNo--;
                        }

                        flag = false;
                    }
                }
            }
            catch
            {
                // Any failure discards even the entries already collected, so pages show no
                // question numbers.
                pageNumberSettingPair.Clear();
            }

            return pageNumberSettingPair;
        }


        /// <summary>
        /// Flashからフィードバックされた情報を取得する処理を行います。
        /// </summary>
        private void uCFlashControl_FlashEvent(object sender, FlashEventArgs e)
        {
            // Null arguments are reported and ignored before any case reads them.
            if (e.Arguments == null)
            {
                MessageBoxEx.Show(this, "Flashから不正な値を受け取りました");
                return;
            }

            try
            {
                switch (e.FunctionName)
                {
                    // The argument must be a boolean. In emulation mode Window_Loaded skipped
                    // loadImage, so the first page is loaded here once the loader is ready.
                    case "FlashLoadComplete":
                        this.flashLoadComplete((bool)e.Arguments[0]);
                        if (this.uCFlashControl.EmulationExecutionMode)
                        {
                            this.loadImage();
                            this.MenuControl.ChangeColoModeIcon(this.IsBlackColorMode);
                        }
                        break;
                    case "ZoomCheck":
                        this.zoomCheck(e.Arguments);
                        break;
                    //Startとの連携のため BookIdを受け取る
                    case "GetBookId":
                        // The loader's request gets an answer through CatchBookId only when a book
                        // id is set; otherwise there is no reply.
                        if (string.IsNullOrEmpty(BookSettingData.BookId) == false)
                        {
                            this.uCFlashControl.CallFunction("CatchBookId", new object[] { BookSettingData.BookId });
                        }
                        break;
                    case "GetStampData":
                        // Stamp data is sent only when a content directory is configured.
                        if (string.IsNullOrEmpty(this.BookSettingData.ContentDirectoryPath) == false)
                        {
                            this.uCFlashControl.CallFunction("CatchStampData", new object[] { Data.GetStampData(this.BookSettingData.StampFilePath, this.BookSettingData.ContentDirectoryPath) });
                        }
                        break;
                    case "MovePage":
                        ConstMembers.StartType startType = InitializePresentation.StartType;
                        int moveitem;

                        switch (startType)
                        {
                            case ConstMembers.StartType.Japanese:
                                // The loader's boolean maps to a direction that depends on the
                                // start type. In Japanese mode true means one page back (-1); for
                                // other types true means one page forward (+1).
                                if ((bool)e.Arguments[0] == true)
                                {
                                    moveitem = -1;
                                }
                                else
                                {
                                    moveitem = 1;
                                }
                                break;
                            default:
                                if ((bool)e.Arguments[0] == true)
                                {
                                    moveitem = 1;
                                }
                                else
                                {
                                    moveitem = -1;
                                }
                                break;
                        }
                        {
                            // The move happens only when the matching button is enabled: forward
                            // needs buttonNext, back needs buttonPrevious. For example, moveitem 1
                            // on the last page does nothing.
                            if (((this.buttonNext.IsEnabled) || (moveitem <= 0)) && ((this.buttonPrevious.IsEnabled) || (moveitem >= 0)))
                            {
                                // The current page's objects are saved before nowPage changes,
                                // because writePresenData stores them under nowPage.
                                string saveData = this.uCFlashControl.CallFunction("SavePresenObjectData", new object[] { "true" });
                                if (!string.IsNullOrEmpty(saveData))
                                {
                                    this.writePresenData(saveData);
                                }
                                this.nowPage += moveitem;
                                this.loadImage();
                            }
                        }
                        break;
                }
            }
            catch
            {
                // Any failure in a case, such as an argument that is not a boolean, ends in this
                // one generic message.
                MessageBoxEx.Show(this, "エラーが発生しました。\n\nFlashとの連携に失敗しました。");
            }
        }

        /// <summary>
        /// Flashコントロールを読み込みました。
        /// </summary>
        private object flashLoadComplete(bool result)
        {
            // The window becomes usable as soon as the loader reports ready, even when a setup
            // step below then fails.
            this.IsEnabled = true;

            try
            {
                this.changeColorMode();
                this.mouseCursorSetting();
                // Loader setup runs in this order: color mode, cursor, InitializeLoader with 3,
                // then fonts. An exception shows its message and skips the remaining steps.
                this.uCFlashControl.CallFunction("InitializeLoader", new object[] { 3 });

                this.embedFont();
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, ex.Message);
            }

            // Always returns true; the caller ignores the value.
            return true;
        }

        /// <summary>
        /// フラッシュローダーに素材を読み込ませます。
        /// </summary>
        private void loadFlashContents()
        {
            string result = null;

            // The loader gets the image path (set by loadImage just before) and the page number,
            // and answers with a string.
            result = this.uCFlashControl.CallFunction("LoadImage", new object[] { this.imagePath, this.nowPage });

            // bool.Parse accepts only "true" or "false" (any case); any other answer throws and is
            // caught by whoever called loadImage. On false, no objects are sent.
            if (bool.Parse(result))
            {
                // Objects are stored per layout mode and then per page, so the same page can hold
                // different objects in each layout.
                XmlNode mNode = this.objectDataDocument.SelectSingleNode(@"/presentation/mode[@value='" + nowLayoutMode + "']");
                if (mNode != null)
                {
                    XmlNode oNode = this.getObjectData(mNode);
                    if (oNode != null)
                    {
                        ///コンテンツのパス名にデータがあれば
                        XmlNode cloneNode = oNode.Clone();
                        // The page node is cloned so the stored document keeps the relative
                        // Material paths while the copy sent to the loader gets paths joined with
                        // targetDirectory.
                        XmlNodeList materialList = cloneNode.SelectNodes(@"//objectname[text()='Material']/parent::item/filepath");

                        foreach (XmlElement filterNode2 in materialList)
                        {
                            if (filterNode2 != null)
                            {
                                string filter = filterNode2.GetAttribute("value");
                                if (!string.IsNullOrEmpty(filter))
                                {
                                    filter = CYTETEC.Common.IO.Path.CombinePath(false, new string[] { this.targetDirectory, filter });

                                    filterNode2.SetAttribute("value", filter);
                                }
                            }
                        }
                        // In emulation mode CatchPresenObjectData gets an extra empty string
                        // argument.
                        if (this.uCFlashControl.EmulationExecutionMode)
                        {
                            result = this.uCFlashControl.CallFunction("CatchPresenObjectData", new object[] { cloneNode.OuterXml, "" });
                        }
                        else
                        {
                            result = this.uCFlashControl.CallFunction("CatchPresenObjectData", new object[] { cloneNode.OuterXml });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// フラッシュローダー上のデータを保存
        /// </summary>
        private string savePrinTData()
        {
            try
            {
                // The dialog starts in the loaded file's folder with its name, limited to its
                // extension.
                System.IO.FileInfo fi = new System.IO.FileInfo(this.LoadSprFilePath);
                System.Windows.Forms.SaveFileDialog saveImageDialog = new System.Windows.Forms.SaveFileDialog();
                saveImageDialog.DefaultExt = this.fileExtension;
                saveImageDialog.Filter = "Studyaid D.B. オリジナル板書ファイル(*" + this.fileExtension + ")|*" + this.fileExtension;
                saveImageDialog.Title = "保存ファイル名を入力してください";
                saveImageDialog.InitialDirectory = fi.Directory.FullName;
                saveImageDialog.FileName = fi.Name;

                if (saveImageDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string fileName = saveImageDialog.FileName;

                    if (!string.IsNullOrEmpty(fileName))
                    {
                        // A .spr is rebuilt from targetDirectory through SprFile and a .tme/.tmcx
                        // through TmxFile. Any other fileType writes nothing but still returns the
                        // chosen name.
                        switch (this.fileType)
                        {
                            case (int)imageType.sprImage:
                                SprFile sprFile = new SprFile(fileName);
                                // A failed write shows a message and returns null, which makes
                                // Window_Closing keep the window open.
                                if (!sprFile.SaveSprFile(this.targetDirectory, true))
                                {
                                    MessageBoxEx.Show(this, "ファイルの作成に失敗しました。");
                                    return null;
                                }
                                break;
                            case (int)imageType.tmxImage:
                                TmxFile tmxFile = new TmxFile(fileName);
                                if (!tmxFile.SaveTmxFile(this.targetDirectory))
                                {
                                    MessageBoxEx.Show(this, "ファイルの作成に失敗しました。");
                                    return null;
                                }
                                break;
                        }
                    }
                    // Returns the chosen path, which Window_Closing treats as a successful save.
                    return fileName;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                // Any exception, for example from a bad path, is treated like a dismissed dialog.
                return null;
            }
        }

        /// <summary>
        /// ページを切り替えるボタンを押しました。
        /// </summary>
        public override void MovePage_Click(object sender, RoutedEventArgs e)
        {
            // The step comes from the clicked button's Tag, parsed as an integer and added to
            // nowPage. The buttons' enabled state is not checked here; callers rely on it.
            Button button = sender as Button;
            if (button != null)
            {
                // Saves the objects of the page being left before the page number changes.
                string saveData = this.uCFlashControl.CallFunction("SavePresenObjectData", new object[] { "true" });
                if (!string.IsNullOrEmpty(saveData))
                {
                    this.writePresenData(saveData);
                }
                this.nowPage += Int32.Parse(button.Tag.ToString());
                this.loadImage();
            }
        }

        /// <summary>
        /// オブジェクト保存データを保存する。
        /// </summary>
        protected virtual bool writePresenData(string saveData)
        {
            // Writes the loader's data into objectDataDocument under nowLayoutMode and nowPage, so
            // callers must call it before changing either. The file on disk is only written later
            // by Document.Save.
            return Save.PresenObject(this.objectDataDocument, saveData, this.targetDirectory, this.nowLayoutMode, this.nowPage);
        }

        /// <summary>
        /// オブジェクト保存データを取得する。
        /// </summary>
        protected virtual XmlNode getObjectData(XmlNode modeNode)
        {
            // Finds the page node by nowPage under the given layout-mode node; returns null when
            // that page has no stored objects.
            return modeNode.SelectSingleNode("page[@pageno=" + this.nowPage + "]");
        }

        /// <summary>
        /// 各メニューの状態を設定する
        /// </summary>
        protected virtual void setMenuStatus()
        {
            // Nothing changes when MenuControl is missing.
            if (this.MenuControl != null)
            {
                this.MenuControl.Visibility = System.Windows.Visibility.Visible;
                this.UCChangeMenuLeft.ucScrollPanel.Visibility = System.Windows.Visibility.Visible;
                this.UCChangeMenuLeft.ucScrollPanel.buttonFillUp.Visibility = System.Windows.Visibility.Collapsed;
                this.UCChangeMenuLeft.ucScrollPanel.buttonFillDown.Visibility = System.Windows.Visibility.Collapsed;
                // UpdateLayout is needed so that TranslatePoint below measures the layout just
                // changed by the visibility settings.
                this.UCChangeMenuLeft.UpdateLayout();
                this.UCChangeMenuRight.ucScrollPanel.Visibility = System.Windows.Visibility.Visible;
                this.UCChangeMenuRight.ucScrollPanel.buttonFillUp.Visibility = System.Windows.Visibility.Collapsed;
                this.UCChangeMenuRight.ucScrollPanel.buttonFillDown.Visibility = System.Windows.Visibility.Collapsed;
                this.UCChangeMenuRight.UpdateLayout();
                Point p1 = this.UCChangeMenuLeft.buttoblank.TranslatePoint(new Point(0, 0), this.UCChangeMenuLeft);
                Point p2 = this.UCChangeMenuLeft.buttonPrevious.TranslatePoint(new Point(0, 0), this.UCChangeMenuLeft);
                // cha is how far buttoblank sits below buttonPrevious in the left menu. For
                // example, 120 and 100 give cha 20, and both side buttons get a top margin of 40.
                double cha = p1.Y - p2.Y;
                this.UCChangeMenuLeft.buttonPrevious.Margin = new Thickness(0, (cha * 2), 0, 0);
                this.UCChangeMenuRight.buttonNext.Margin = new Thickness(0, (cha * 2), 0, 0);
            }
        }

        /// <summary>
        /// keyHook_KeyboardHookedイベントを受けますコード
        /// </summary>
        protected override void keyHook_KeyboardHooked(object sender, KeyboardHookedEventArgs e)
        {
            // Keys are handled only when keyDownActiveCheck accepts the event; the base handler
            // also runs only then.
            if (this.keyDownActiveCheck(e))
            {
                switch (e.Key)
                {
                    // F5 pages back and F6 forward through MovePage_Click, each only while the
                    // matching bottom button is enabled. The passed side-panel button supplies the
                    // step through its Tag.
                    case Key.F5:
                        if (this.buttonPrevious.IsEnabled)
                        {
                            this.MovePage_Click(this.ChangeMenuPanelLeft.buttonPrevious, null);
                        }
                        break;
                    case Key.F6:
                        if (this.buttonNext.IsEnabled)
                        {
                            this.MovePage_Click(this.ChangeMenuPanelRight.buttonNext, null);
                        }
                        break;
                }
                // Called for every accepted key, including F5 and F6, so the base handler's keys
                // keep working.
                base.keyHook_KeyboardHooked(sender, e);
            }
        }
    }
}
