/*
 * Hosts one page of content in uCFlashControl and keeps the window's buttons, object data and link
 * data in step with it. The constructor records paths and chooses emulation mode when the file is
 * not a .swf. Window_Loaded starts the loader, which then raises FlashEvent;
 * uCFlashControl_FlashEvent routes each named call to a handler, and the FlashLoadComplete handler
 * enables the window and sends the initial settings. Page moves and menu picks go through
 * ChangeContentData, which saves the current objects and then runs prepareData to rebuild the
 * previous and next paths before loadFlashContents sends the content, links and objects back.
 * Window_Closing saves the objects once more and disposes the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;

using Dorlania.CYTETEC.Presentation.Classes;

using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Common.IO;
using Dorlania.CYTETEC.Presentation.Common.IO;
using Dorlania.CYTETEC.Presentation.Common.Link;
using Dorlania.CYTETEC.Presentation.Common.Object;
using Dorlania.CYTETEC.Presentation.Common.Xml;
using Dorlania.CYTETEC.Presentation.Common.Export;
using Dorlania.CYTETEC.Presentation.Common.Tool;
using CYTETEC_Common = Dorlania.CYTETEC.Common;

using Dorlania.CYTETEC.Common.KeyBoard;


namespace Dorlania.CYTETEC.Presentation {
	/// <summary>
	/// FlashContentsWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class FlashContentsWindow : BaseContentsWindow
    {
        #region クラス変数 //
        /// <summary>
        /// テキストフォント用SWF相対パス取得<br/>
        /// </summary>
        public string fontSwfPath
        {
            // Passed as the font argument of LoadContent in loadFlashContents; only this class or
            // a derived one can assign it.
            get;
            protected set;
        }
        // 取扱いには注意するべき変数
        protected string CustomPath = "";

        /// <summary>
        /// Handed to embedFont once the loader has been initialized in flashLoadComplete.
        /// </summary>
        protected  bool isFontEmbed = false;

        /// <summary>
        /// Set by loadFlashContents to the number of link elements it renumbers, and replaced by
        /// the id that LinkEditor.Link_EditItem returns after an edit.
        /// </summary>
        protected int nextLinkId = 0;
        
        // フィットタイプ
        public string FitType;

        /// <summary>
        /// 表示モードフラグ
        /// </summary>
        /// <value>1:複数ページ表示 0:個別ページ表示</value>
        protected int currentDispMode = 0;
        /// <summary>
        /// Page count reported by the CanChangeDispMode call; it is the upper bound for
        /// contentPageNo in the multi-page question view.
        /// </summary>
        protected int contentPageCount = 0;

		/// <summary>
		/// 解答表示フラグ
		/// </summary>
		protected bool answerVisible = false;
		/// <summary>
		/// 追加問題表示フラグ
		/// </summary>
		protected bool additionalQuestionVisible = false;
		/// <summary>
		/// 追加コンテンツフラグ
		/// </summary>
		protected bool additionalContentVisible = false;

		/// <summary>
		/// When true, createAudioPlayer builds the audio path from the directory and name fields,
		/// and GetObjectDataDocumentName may name the object file after the current file instead of
		/// ContentsName.
		/// </summary>
		protected bool isOverLoad = false;
		
        /// <summary>
        ///　コンテンツをロードしたかのフラグ <br/>
        /// </summary>
        protected bool isChangeContent = false;

        /// <summary>
        /// 読込コンテンツファイル名のゲッタ、セッタ<br/>
        /// </summary>
        public string ContentsName
        {
            // Uses the constructor's contentsName when it is not blank, otherwise the file name of
            // ContentsPath without its extension, otherwise an empty string.
            get;protected set;
        }

        /// <summary>
        /// 外部ファイル用ディレクトリ名のゲッタ、セッタ<br/>
        /// </summary>
        public string ContentsDirectory
        {
            // Uses the constructor's contentsDirectory when it is not blank, otherwise the
            // directory of ContentsPath, otherwise an empty string.
            get;protected set;
        }

        /// <summary>
        ///　戻る用パス変数 <br/>
        /// </summary>
        private string prevContentsPath = null;

        /// <summary>
        /// 取込時コンテンツパス <br/>
        /// </summary>
        public string FirstContentsPath = null;

        /// <summary>
        /// 次へ用パス変数 <br/>
        /// </summary>
        private string nextContentsPath = null;

        /// <summary>
        /// 開いているコンテンツのXMLElement
        /// </summary>
        protected XmlElement contentInformation = null;

        /// <summary>
        /// Zero-based index of the page shown in a paged series. MovePage and MovePage_Click change
        /// it, and ChangeContentData sets it back to 0 for any switch that is not a page move;
        /// prepareData uses it to build the previous and next file names.
        /// </summary>
        private int nowPage = 0;

        /// <summary>
        /// One-based page shown in the multi-page question view. It is kept in the range 1 to
        /// contentPageCount by the P and N buttons.
        /// </summary>
        protected int contentPageNo = 1;
        
        /// <summary>
        /// ページ移動情報を保持する <br/>
        /// </summary>
        private bool isLoadAdditionalMenus = false;
        /// <summary>
        /// ページ内容保持情報を保持する
        /// </summary>
        private bool pageContent = false;



	    /// <summary>
	    /// Colour fields filled by setTextColor as six-digit hex RGB strings with no prefix, for
	    /// use by the text view windows.
	    /// </summary>
	    protected string selectedColor;
        protected string hoverColor;
		protected string defalutColor;
        protected string listColor;
        protected string roleColor;

	    public ContentsScene WorkSheetScenes = new ContentsScene();
        #endregion

        #region メソッド //

        /// <summary>
        /// コンストラクタ<br/>
        /// </summary>
        public FlashContentsWindow(BookSettingData bookSettingData)
            : base(bookSettingData)
        {
            // The base fields are pointed at this window's own menu borders so that shared
            // base-class code works on these controls.
            InitializeComponent();
            baseBorderMenu = borderMenu;
            baseBorderSubMenu = borderSubMenu;
            baseUCSubEngMenuItem = UCSubEngMenuItem;
        }

        /// <summary>
        /// コンストラクタ<br/>
        /// </summary>
        /// <param name="contentsPath"></param>
        public FlashContentsWindow(BookSettingData bookSettingData, string contentsPath, bool isReadOnly = false, bool isMaterial = false, string fitType = "fit", string title = "", string contentsDirectory = "", string contentsName = "", bool isOverLoad = false, XmlElement contentInformation = null, int nowPage = 0)
            : base(bookSettingData, contentsPath, isReadOnly, isMaterial, title)
        {
            InitializeComponent();

            // An empty or missing extension also counts as not .swf, so such paths run in
            // emulation mode as well; the lower-casing lets ".SWF" match.
            string extension = System.IO.Path.GetExtension(contentsPath);
            if (!string.IsNullOrEmpty(extension)) extension = extension.ToLower();
            if (extension != ".swf") uCFlashControl.EmulationExecutionMode = true;

            baseBorderMenu = borderMenu;
            baseBorderSubMenu = borderSubMenu;
            baseUCSubEngMenuItem = UCSubEngMenuItem;

            // Sets the inherited text size to 30 before any content loads.
            textSize = 30;

            // 処理が完了するまで操作を不能とする。
            IsEnabled = false;

            // Keeps the path the window was opened with, so it is still known after page moves
            // replace ContentsPath.
            FirstContentsPath = contentsPath;
          
            this.isOverLoad = isOverLoad;
            // A non-zero nowPage lets a copy of the window made by CreateCompWindow start on the
            // same page of a series.
            this.nowPage = nowPage;
            //パスだけじゃ問題が発生するので、外部でセットする事にします
            // 各パスのセット
            // コンテンツデータディレクトリ
            if (!string.IsNullOrWhiteSpace(contentsDirectory))
            {
                ContentsDirectory = contentsDirectory;
            }
            else if (!string.IsNullOrWhiteSpace(ContentsPath))
            {
                ContentsDirectory = System.IO.Path.GetDirectoryName(ContentsPath);
            }
            else
            {
                ContentsDirectory = string.Empty;
            }
            //コンテンツ名
            if (!string.IsNullOrWhiteSpace(contentsName))
            {
                ContentsName = contentsName;
            }
            else if (!string.IsNullOrWhiteSpace(ContentsPath))
            {
                ContentsName = System.IO.Path.GetFileNameWithoutExtension(ContentsPath);
            }
            else
            {
                ContentsName = string.Empty;
            }
            // Kept so it can be sent as XML with every LoadContent call and so CreateCompWindow
            // can pass it on.
            this.contentInformation = contentInformation;

            // 縦書きの場合はページ送りボタンの向きを変更
            directionChange();
            
            // English and Japanese get the board menu wired to menuButton_Click. MathAndScience
            // and Social hide the board menu and show the add-content button when
            // contentInformation has child nodes, or when its palecolors or monochrome attribute
            // equals "true" ignoring case. Every other start type only hides the board menu.
            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.English:
                case ConstMembers.StartType.Japanese:
                    // 独自の表紙メニュー追加
                    ucBoardMenu.MenuButtonClick += new RoutedEventHandler(menuButton_Click);
                    // 押しボタンの有無等設定を行い、メニューボタンのコンテンツを読み込む
                    ucBoardMenu.InitializeControl(BookSettingData, ContentsPath, contentInformation);
                    break;
                case ConstMembers.StartType.MathAndScience:
                case ConstMembers.StartType.Social:
                    ucBoardMenu.Visibility = Visibility.Collapsed;


                    //追加表示なし
                    if (contentInformation != null)
                    {

                        // An element with no children only shows the button when one of the two
                        // colour attributes is set. For example, palecolors="TRUE" matches because
                        // the comparison ignores case.
                        if (contentInformation.ChildNodes.Count == 0)
                        {
                            //ないなら表示条件を満たすか

                            string palecolors = contentInformation.GetAttribute("palecolors");
                            string monochrome = contentInformation.GetAttribute("monochrome");
                            if (string.Compare(palecolors, "true", true) == 0 || string.Compare(monochrome, "true", true) == 0)
                            {
                                buttonAddContent.Visibility = Visibility.Visible;
                            }
                        }
                        else
                        {
                            buttonAddContent.Visibility = Visibility.Visible;
                        }
                    }
                    break;
                default:
                    ucBoardMenu.Visibility = Visibility.Collapsed;
                    break;
            }
            FitType = fitType;
           
            // イベントハンドラの登録
            uCFlashControl.FlashEvent += new UCFlashControl.FlashEventHandler(uCFlashControl_FlashEvent);
        }
        
        #region 共通事項 //
        /// <summary>
        /// A PresenWindow owner whose control runs outside emulation switches this window out of
        /// emulation too, so both work the same way. The loader is started for every window except
        /// the text view types. If it fails, a warning is shown and the method returns before
        /// base.Window_Loaded and createAudioPlayer run.
        /// </summary>
        protected override void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (OpenOwner is PresenWindow)
            {
                PresenWindow popen = OpenOwner as PresenWindow;
                if (popen.FlashControl != null && !popen.FlashControl.EmulationExecutionMode)
                {
                    uCFlashControl.EmulationExecutionMode = false;
                }
            }
            // 再生モードなら罫線ボタンは出さない
            if (uCFlashControl.EmulationExecutionMode)
            {
                UCSubMenuItem.buttonRuler.Visibility = Visibility.Collapsed;
            }
            // Clears Topmost so that dialogs and child windows can appear in front of this window.
            Topmost = false;

            // Flash部分を読み込む
            if (!(this is TextViewWindow || this is TextViewVerticalWindow))
            {
                try
                {
                    if (uCFlashControl.LoadLoader(false) == false) // ロードできなかったらthrow
                    {
                        // A false return value from LoadLoader is turned into an exception so that
                        // it shares the catch block below. In that case the message has no
                        // specific detail.
                        throw new Exception();
                    }
                }
                catch (Exception ex)
                {
                    MessageBoxEx.Show(this,
                        "読み込みファイルにエラーが発生しました。" +
                        "\n【エラー詳細】\n" + ex.Message, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }

            // Runs only after the loader has started, so the base load logic can rely on it.
            base.Window_Loaded(sender, e);

            createAudioPlayer();
        }

        /// <summary>
        /// Returns at once if another handler has already cancelled the close. Object data is saved
        /// only when the window is writable and is either not in file mode or is material. The data
        /// must be read from uCFlashControl before that control is disposed further down.
        /// </summary>
        protected virtual void Window_Closing(object sender, CancelEventArgs e)
        {
            //キャンセルされたらセーブしない
            if (e.Cancel == true) return;
            if (!isReadOnly)
            {
                // オブジェクトデータの保存を行う
                if (!isFileMode || isMaterial)
                {
                    // Pulls the current object state from the content; it is merged only when the
                    // result is non-empty.
                    string docText = uCFlashControl.CallFunction("SavePresenObjectData");

                    try
                    {
                        // An object document with no root element is first replaced by a new
                        // presentation document and saved to tempContentObjectPath. Later saves
                        // then have a file to write to.
                        if (objectDataDocument.DocumentElement == null)
                        {
                            objectDataDocument = new System.Xml.XmlDocument();
                            Common.Xml.Document.CreatePresentationDocument(objectDataDocument, "このデータはコンテンツ上に配置したオブジェクトの保存データです。直接編集は行わないでください。");
                            if (!Document.Save(objectDataDocument, tempContentObjectPath))
                            {
                                throw new Exception("保存ファイルの作成に失敗しました。");
                            }
                        }

                        // 取得したオブジェクトデータがnullでなければ、追記を行う
                        if (!string.IsNullOrEmpty(docText))
                        {
                            // Merges the returned object XML into the document and then removes
                            // the blind visibility status from it.
                            Dorlania.CYTETEC.Presentation.Common.Xml.Save.PresenObject(objectDataDocument, docText);
                            Dorlania.CYTETEC.Presentation.Common.Xml.Save.DeleteBlindVisibleStatus(objectDataDocument);
                        }
                        // テキストデータの設定を行う
                        if (!setTextData(objectDataDocument))
                        {
                            MessageBoxEx.Show(this, "設定情報の保存に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }

                        // メニューの設定情報を保存。
                        if (!MenuControl.setMenuInfo(objectDataDocument))
                        {
                            MessageBoxEx.Show(this, "メニューの設定情報保存に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        // カスタムディクテーション設定を行う
                        if (!setCustomSetting(objectDataDocument))
                        {
                            MessageBoxEx.Show(this, "設定情報の保存に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        // xml保存
                        if (!Document.Save(objectDataDocument, tempContentObjectPath))
                        {
                            MessageBoxEx.Show(this, "書き込みの保存に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                    catch
                    {
                        // Any exception in the save sequence shows one generic warning, and
                        // closing continues.
                        MessageBoxEx.Show(this, "データの保存に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }

            }

            if (openedSettingWindow != null) openedSettingWindow.Close();

            // Child windows are closed before the control is disposed.
            WindowOperator.CloseChildWindows(this);
            uCFlashControl.Dispose();

            // 必須メニューが出ていたら
            if (UCChangeMenuLeft.IsExPand || UCChangeMenuRight.IsExPand) InitializePresentation.MenuBarVisible = true;
            else InitializePresentation.MenuBarVisible = false;

            
            // The window that opened this one is activated in preference to the WPF Owner.
            if (OpenOwner != null)
            {
                OpenOwner.Activate();
            }
            else if (Owner != null)
            {
                Owner.Activate();
            }

            // リンクが0件だったら、空のリンクファイルの削除を行う
            if (startMode == ConstMembers.StartMode.LinkAndPaintMode && pageLinkDocument != null 
                && pageLinkDocument.DocumentElement != null && pageLinkDocument.DocumentElement.ChildNodes.Count == 0)
            {
                string contentsName = System.IO.Path.GetFileNameWithoutExtension(ContentsPath);
                if (string.IsNullOrEmpty(contentsName))
                {
                    MessageBoxEx.Show(this,
                        "リンクデータ読み込み時時にエラーが発生しました。" +
                        "\n\n", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // The file name is "Link" followed by the content file's name without its
                // extension, followed by ".xml", inside LinkDirectoryPath.
                string linkFileName = "Link" + contentsName + ".xml";
                string linkFilePath = CYTETEC_Common.IO.Path.CombinePath(true, BookSettingData.LinkDirectoryPath, linkFileName);
                if (!string.IsNullOrEmpty(linkFilePath)) try { System.IO.File.Delete(linkFilePath); }catch { }
            }
        }

        /// <summary>
        /// Runs only for the Japanese start type. It puts buttonNext before buttonPrevious in the
        /// panel and swaps their images, so the next button shows imagePrev and the previous button
        /// shows imageNext. Content is set to null first so that each image is detached before it
        /// is given to the other button.
        /// </summary>
        private void directionChange()
        {
            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.Japanese:
                    wrapPanelMovePage.Children.Clear();
                    buttonNext.Content = null;
                    buttonPrevious.Content = null;

                    wrapPanelMovePage.Children.Add(buttonNext);
                    wrapPanelMovePage.Children.Add(buttonPrevious);

                    buttonNext.Content = imagePrev;
                    buttonPrevious.Content = imageNext;
                    break;
            }
        }

        /// <summary>
        /// Keeps the size-button labels and the option window's position in line with the new size.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            updateWindowSizeButton();
            AdjustOptionWindow();
        }

        /// <summary>
        /// カスタムディクテーション設定を行います<br/>
        /// </summary>
        /// <returns></returns>
        protected virtual bool setCustomSetting(XmlDocument targetDocument)
        {
            return true;
        }

        /// <summary>
        /// After the base positions the menus, they are hidden again when the global menu-bar flag
        /// is off; Window_Closing sets that flag.
        /// </summary>
        protected override void startMenuPosition()
        {
            base.startMenuPosition();
            // メニューバー非表示の場合、メニューを隠す
            if (!InitializePresentation.MenuBarVisible) CloseSideMenu();
        }
         
        /// <summary>
        /// Windowの位置移動をしたら動く処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // 座標更新
            this.UpdateLayout();
            AdjustOptionWindow();
        }
       
        /// <summary>
        /// 子ウィンドウ作成
        /// </summary>
        /// <param name="otherClassSettingData"></param>
        /// <returns></returns>
        protected  override BaseContentsWindow CreateCompWindow(BookSettingData otherClassSettingData)
        {
            if (Dorlania.CYTETEC.Presentation.Common.IO.Open.OpenCheck(GetType(), this, otherClassSettingData.SelectClassName, ContentsName, ContentsPath, false))
            {
                return new FlashContentsWindow(otherClassSettingData, ContentsPath, true, false, FitType, FirstTitle, ContentsDirectory, ContentsName, isOverLoad, contentInformation, nowPage);
            }
            return null;
        }


        /// <summary>
        /// オブジェクトデータファイル名を取得<br/>
        /// </summary>
        /// <returns></returns>
        protected override string GetObjectDataDocumentName()
        {
            if (isOverLoad || pageContent)
            {
                // filePathのファイル名部
                string stemFileName = System.IO.Path.GetFileNameWithoutExtension(ContentsPath);
                // 上とコンテンツ名が異なっているとき
                if (string.Compare(stemFileName, ContentsName, true) != 0)
                {   // stemFileNameを用いる
                    return stemFileName + ".xml";
                }
            }
            // 上記以外はジャンルメニューからの決まったファイル名
            return ContentsName + ".xml";
        }

        #endregion

        private void buttonWindowState_Click(object sender, RoutedEventArgs e)
        {
            // Passing true makes updateWindowSizeButton switch the window state as well as relabel
            // the buttons.
            updateWindowSizeButton(true);
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        

        /// <summary>
        /// Dispatches each call from the hosted content by FunctionName. A call with null Arguments
        /// is rejected with a message. Any exception from a handler, such as a failed cast of an
        /// argument, is caught here and shown as one generic error. Names that are not listed are
        /// ignored.
        /// </summary>
        protected void uCFlashControl_FlashEvent(object sender, FlashEventArgs e)
        {
            if(e.Arguments == null)
            {
                MessageBoxEx.Show(this, "Flashコンテンツから不正な値を受け取りました。");
                return;
            }

            try
            {
                switch (e.FunctionName)
                {
                    case "FlashLoadComplete":
                        bool isDocument;
                        // The first argument must parse as a bool. If it does not, nothing
                        // happens, the window stays disabled and no loader settings are sent.
                        if (bool.TryParse(e.Arguments[0].ToString(), out isDocument))
                        {
                            flashLoadComplete(isDocument);
							// In emulation mode the blind mode is also shown and the menu's
							// colour-mode icon is updated after loading.
							if (uCFlashControl.EmulationExecutionMode)
							{
								VisibleDorlaniaBlindMode(true);

								MenuControl.ChangeColoModeIcon(IsBlackColorMode);
							}
                        }
                        break;

                    case "GetBookId":
                        // The book id and the stamp data are sent back only when the related
                        // setting is non-empty. Otherwise the request gets no reply.
                        if(!string.IsNullOrEmpty(BookSettingData.BookId))
                        {
                            uCFlashControl.CallFunction("CatchBookId", BookSettingData.BookId);
                        }
                        break;

                    case "GetStampData":
                        if (!string.IsNullOrEmpty(BookSettingData.ContentDirectoryPath))
                        {
                            uCFlashControl.CallFunction("CatchStampData",
                                Dorlania.CYTETEC.Presentation.Common.Tool.Data.GetStampData(BookSettingData.StampFilePath, BookSettingData.ContentDirectoryPath));
                        }
                        break;

                    case "ZoomCheck":
                        zoomCheck(e.Arguments);
                        break;

                    case "CreateLinkData":
                        createLinkData(e.Arguments);
                        break;

                    case "ClickLinkData":
                        clickLinkData(e.Arguments);
                        break;

                    case "CanChangeDispMode":
                        int result;
                        // A page count that does not parse as an int is ignored, so the
                        // display-mode panel stays hidden.
                        if(int.TryParse(e.Arguments[0].ToString(), out result))
                        {
                            setCanChangeDispMode(result);
                        }
                        break;

                    case "ExistsAdditionalQuestion":
                        setExistsAdditionalQuestion();
                        break;

                    case "ExistsAdditionalContent":
                        setExistsAdditionalContent();
                        break;
                    case "ExistsAnswer":
                        setExistsAnswer();
                        break;
                    case "BlindReload":
                        // Reloads the blind status from the current link document.
                        Dorlania.CYTETEC.Presentation.Common.Xml.Save.ReloadLinkBlindStatus(pageLinkDocument);
                        break;
                    case "OpenContentData":
            			openContentData(e.Arguments);
            			break;
					
            		case "OpenAddContentData":
            			openAddContentData(e.Arguments);
            			break;

                    case "DataLoadComplete":
                        dataLoadComplete(e.Arguments);
                        break;

                    case "TextViewClicked":
                        textViewClicked(e.Arguments);
                        break;
                    case "TextViewTranslationClicked":
                        textViewTranslationClicked(e.Arguments);
                        break;

                    case "FontsLoadComplete":
                        fontLoaedComplete(e.Arguments);
                        break;
                    case "MovePage":
                        bool isGoNext;
                        // The first argument is a bool that means forward. For the Japanese start
                        // type it is inverted, so true moves to the previous file, matching the
                        // reversed buttons set by directionChange.
                        if (startType == ConstMembers.StartType.Japanese)
                            isGoNext = !(bool)e.Arguments[0] ? true : false;
                        else
                            isGoNext = (bool)e.Arguments[0] ? true : false;


                        // A move toward a button that prepareData left disabled is ignored. This
                        // stops nowPage from moving past the ends of the series.
                        if (buttonNext.IsEnabled == false && isGoNext || buttonPrevious.IsEnabled == false && !isGoNext)
                            break;

                        // 次ページ・前ページ
                        nowPage += isGoNext ? 1 : -1;
                        pageContent = true;

                        if (isGoNext)
                        {
                            ChangeContentData(nextContentsPath, FirstTitle, true);
                        }
                        else
                        {
                            ChangeContentData(prevContentsPath, FirstTitle, true);
                        }
                        break;
                    case "HorizontalScroll":
                        // 縦表示の時だけ水平スクロールを適正化
                        if (this is TextViewVerticalWindow)
                        {
                            // Only the vertical text window handles this call. The incoming
                            // position runs from 0 at the right edge to 100 at the left, so it is
                            // inverted for the scroll bar.
                            double value = (double)e.Arguments[0];      // ここが一番右で0、左が100になる　0-100
                            double allHeight = (double)e.Arguments[1];  // スクロールのエリア 100が標準
                            double viewHeight = (double)e.Arguments[2]; // Viewの高さ

                            if (double.IsNaN(value) || double.IsNaN(allHeight) || double.IsNaN(viewHeight))
                                break;

                            // Viewとエリアの比率
                            double per = viewHeight / allHeight * 100.0;

                            if (per >= 99.0)
                            {
                                // 何も表示しないようにして終了
                                ContentHorizontalPositionBar.Visibility = Visibility.Collapsed;
                                break;
                            }
                            else
                            {
                                ContentHorizontalPositionBar.Visibility = Visibility.Visible;
                            }

                            // 範囲規制
                            if (value < 0.0) value = 0.0;
                            if (value > 100.0) value = 100.0;
                            if (per < 0.0) per = 0.0;
                            if (per > 100.0) per = 100.0;

                            // Continuing the example, with a Track width of 400 and a bar width of
                            // 420, the thumb is 420 × 25 / 100 = 105 wide and can move over 400 −
                            // 105 = 295. limitWidth is forced to at least 1 to avoid dividing by
                            // zero or a negative number.
                            double barHeight = ContentHorizontalPositionBar.Track.ActualWidth;    // バーの高さ
                            double trackHeight = (ContentHorizontalPositionBar.ActualWidth) * per / 100.0; // トラックの高さ
                            double limitWidth = barHeight - trackHeight;    // トラックの移動可能範囲
                            if (limitWidth <= 0) limitWidth = 1;

                            // Position 30 becomes Value 70. ViewportSize is 105 × 100 / 295, about
                            // 35.6, which sizes the thumb against the track space left over.
                            ContentHorizontalPositionBar.Value = 100.0 - value;
                            ContentHorizontalPositionBar.ViewportSize = (trackHeight * 100.0) / limitWidth;
                        }
                        break;
                }
            }
            catch
            {
                MessageBoxEx.Show(this, "エラーが発生しました。\n\nFlashとの連携に失敗しました。");
            }
        }

        /// <summary>
        /// Called when the content reports that it can show several pages. It saves the count and
        /// shows the display-mode switch.
        /// </summary>
        private void setCanChangeDispMode(int pageCount)
        {
            contentPageCount = pageCount;
            wrapPanelDispMode.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The add-question and answer toggles share uniformGridAddQuestion, so each of them makes
        /// that grid visible.
        /// </summary>
        private void setExistsAdditionalQuestion()
        {
            buttonAddQuestion.Visibility = Visibility.Visible;
            uniformGridAddQuestion.Visibility = Visibility.Visible;
        }

        private void setExistsAdditionalContent()
        {
            buttonAddContent.Visibility = Visibility.Visible;
        }

		private void setExistsAnswer()
		{
			buttonAnswer.Visibility = Visibility.Visible;
			uniformGridAddQuestion.Visibility = Visibility.Visible;
		}

        /// <summary>
        /// Switches between single-page mode (0) and multi-page mode (1). On entering mode 1 the
        /// current page is read from the content, falling back to 1 if the reply is not a number.
        /// The P and N buttons are enabled only when a lower or higher page exists. On leaving,
        /// they are hidden but keep their layout space. The new mode is sent to the content either
        /// way.
        /// </summary>
        private void buttonQuestionChangeMode_Click(object sender, RoutedEventArgs e)
        {
            if (currentDispMode == 0)
            {
                // いま何頁目かを取得
                int pageNo;
                if(int.TryParse(uCFlashControl.CallFunction("GetCurrentPageNo"), out pageNo))
                {
                    contentPageNo = pageNo;
                }
                else
                {
                    contentPageNo = 1;
                }

                currentDispMode = 1;
                imageQuestion_one.Visibility = Visibility.Collapsed;
                imageQuestion_all.Visibility = Visibility.Visible;
                if (contentPageNo > 1) buttonQuestionP.IsEnabled = true;
                // With contentPageCount 3 and page 1, only N is enabled; with page 3, only P is.
                if (contentPageNo < contentPageCount) buttonQuestionN.IsEnabled = true;
                buttonQuestionP.Visibility = Visibility.Visible;
                buttonQuestionN.Visibility = Visibility.Visible;
            }
            else
            {
                currentDispMode = 0;
                imageQuestion_one.Visibility = Visibility.Visible;
                imageQuestion_all.Visibility = Visibility.Collapsed;
                buttonQuestionP.Visibility = Visibility.Hidden;
                buttonQuestionN.Visibility = Visibility.Hidden;
            }

            uCFlashControl.CallFunction("CurrentDispMode", currentDispMode);
        }

        /// <summary>
        /// Moves one page back, never below 1, and tells the content. Reaching page 1 disables P. N
        /// is always re-enabled because a later page now exists. Example: count 3 and page 2 moves
        /// to 1, disables P and enables N.
        /// </summary>
        private void buttonQuestionP_Click(object sender, RoutedEventArgs e)
        {
            if (contentPageNo > 1)
            {
                contentPageNo--;

                uCFlashControl.CallFunction("CurrentPage", contentPageNo);

                if (contentPageNo == 1)
                {
                    buttonQuestionP.IsEnabled = false;

                    if (buttonQuestionN.IsEnabled == false) buttonQuestionN.IsEnabled = true;
                }
                else
                {
                    if (buttonQuestionN.IsEnabled == false) buttonQuestionN.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Mirrors the P button. It moves forward while below contentPageCount, disables N on the
        /// last page and re-enables P.
        /// </summary>
        private void buttonQuestionN_Click(object sender, RoutedEventArgs e)
        {
            if (contentPageCount > contentPageNo)
            {
                contentPageNo++;

                uCFlashControl.CallFunction("CurrentPage", contentPageNo);

                if (contentPageNo == contentPageCount)
                {
                    buttonQuestionN.IsEnabled = false;

                    if (buttonQuestionP.IsEnabled == false) buttonQuestionP.IsEnabled = true;
                }
                else
                {
                    if (buttonQuestionP.IsEnabled == false) buttonQuestionP.IsEnabled = true;
                }
            }
        }
		
        /// <summary>
        /// Flips the flag, swaps the on and off images, and sends the new flag to the content. The
        /// answer and add-content buttons follow the same pattern.
        /// </summary>
        private void buttonAddQuestion_Click(object sender, RoutedEventArgs e)
        {
            additionalQuestionVisible = !additionalQuestionVisible;

            if (additionalQuestionVisible)
            {
                imageAddQuestionOn.Visibility = Visibility.Collapsed;
                imageAddQuestionOff.Visibility = Visibility.Visible;
            }
            else
            {
                imageAddQuestionOff.Visibility = Visibility.Collapsed;
                imageAddQuestionOn.Visibility = Visibility.Visible;
            }

            uCFlashControl.CallFunction("AdditionalQuestionVisible", additionalQuestionVisible);
        }
		
        /// <summary>
        /// When a content element from the menu is present, the flag is sent as
        /// AdditionalMenuVisible. Otherwise it is sent as AdditionalContentVisible, except in
        /// MaskContentsWindow, where only the images change.
        /// </summary>
        protected void buttonAddContent_Click(object sender, RoutedEventArgs e)
        {
            additionalContentVisible = !additionalContentVisible;

            if (additionalContentVisible)
            {
                imageAddContentOn.Visibility = Visibility.Collapsed;
                imageAddContentOff.Visibility = Visibility.Visible;
            }
            else
            {
                imageAddContentOff.Visibility = Visibility.Collapsed;
                imageAddContentOn.Visibility = Visibility.Visible;
            }
            // メニューでの追加コンテンツ
            if (contentInformation != null)
            {
                uCFlashControl.CallFunction("AdditionalMenuVisible", additionalContentVisible);
            } // 赤のみやカラーの付与の移行ボタン
            else if (!(this is MaskContentsWindow))
            {
                uCFlashControl.CallFunction("AdditionalContentVisible", additionalContentVisible);
            }
        }
		
        private void buttonAnswer_Click(object sender, RoutedEventArgs e)
        {
            answerVisible = !answerVisible;

            if (answerVisible)
            {
                imageAnswerOn.Visibility = Visibility.Collapsed;
                imageAnswerOff.Visibility = Visibility.Visible;
            }
            else
            {
                imageAnswerOff.Visibility = Visibility.Collapsed;
                imageAnswerOn.Visibility = Visibility.Visible;
            }

            uCFlashControl.CallFunction("AnswerVisible", answerVisible);
		}

        /// <summary>
        /// Opens the file that setCustomPath placed in CustomPath, with mode "E" and the current
        /// window title.
        /// </summary>
        private void buttonCustom_Click(object sender, RoutedEventArgs e)
        {
            // 再生モードで読み込みにする
            Dorlania.CYTETEC.Presentation.Common.IO.Open.OpenFile(CustomPath, this, BookSettingData, "E", this.Title);
        }

        #region プロパティ //

        /// <summary>
        /// Runs after the loader reports completion. It first applies colours: a vertical window
        /// that has switched content in emulation mode reuses its current colour mode and resends
        /// the visual setting, and every other case resolves the mode through changeColorMode. It
        /// then enables the window and sends the loader settings. Errors from those calls are
        /// shown, but the method still returns true.
        /// </summary>
        protected virtual object flashLoadComplete(bool result)
        {
            if (this is TextViewVerticalWindow || this is TextViewWindow)
            {
                // テキストウィンドウで上書きするメソッドです
                setTextColor();
            }
            // Flash部分の変更はここで。
            if (FlashControl.EmulationExecutionMode && this is FlashContentsVerticalWindow && isChangeContent)
            {
                changeColorMode(IsBlackColorMode);
                FlashControl.CallFunction("VisualVisible",
                                          MenuControl.VisualVisible);
            } // 初期化の際に、設定値を取ってきて、色付けを行う
            else
            {
                changeColorMode();
            }


            // クリック状態で静止している時の画像表示を分ける
            mouseCursorSetting();

            // 操作可能にする。
            IsEnabled = true;

            // flashに渡す必要がある値を渡す
            try
            {
                // ローダー初期化
                startType = InitializePresentation.StartType;
                // The load mode and the start type name must be sent before embedFont and
                // CheckLinkData, because these later calls are made to the initialized loader.
                uCFlashControl.CallFunction("InitializeLoader", getLoadMode(), startType.ToString());
                // フォントの埋め込み
                embedFont(isFontEmbed);

                if (startMode == ConstMembers.StartMode.LinkAndPaintMode)
                {
                    // In link-and-paint mode a read-only window sends 4 and a writable one sends
                    // 1.
                    if (isReadOnly) uCFlashControl.CallFunction("CheckLinkData", 4);
                    else uCFlashControl.CallFunction("CheckLinkData", 1);
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, ex.Message);
            }
            return true;
        }

        /// <summary>
        /// The type checks run in order and the first match wins: text view windows get 6,
        /// MaskContentsWindow gets 1, FlashContentsVerticalWindow gets 5, and every other window
        /// gets 4.
        /// </summary>
        private int getLoadMode()
        {
            if (this is TextViewWindow || this is TextViewVerticalWindow)
            {
                return 6;
            }
            if (this is MaskContentsWindow)
            {
                return 1;
            }
            // コンテンツ数制に横スクロールのロードモードがあります
            if (this is FlashContentsVerticalWindow)
            {
                return 5;
            }
            return 4;
        }

        /// <summary>
        /// Expects a kind in the first argument and a path relative to ContentDirectoryPath in the
        /// second; either one being empty returns false. Fewer than two arguments throw before the
        /// try and reach the catch in uCFlashControl_FlashEvent. Errors while opening are shown as
        /// warnings that depend on the exception type.
        /// </summary>
        private object openContentData(object[] sendData)
        {
            if (string.IsNullOrEmpty(sendData[0].ToString()) || string.IsNullOrEmpty(sendData[1].ToString()))
            {
                return false;
            }

            try
            {
                string itemKind = sendData[0].ToString();
                string itemData = sendData[1].ToString();

                // 相対パスから絶対パスへ変換
                itemData = CYTETEC_Common.IO.Path.CombinePath(true, BookSettingData.ContentDirectoryPath, itemData);

                return openAddData(itemKind, itemData);
            }
            catch (System.IO.FileNotFoundException)
            {
                MessageBoxEx.Show(this, "ファイルが見つからないか、アプリケーションを起動できませんでした。",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBoxEx.Show(this, "指定されたアプリケーションを起動できませんでした。",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, "不明なエラーが発生しました。\n" + ex.Message, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            return false;
        }
		
		/// <summary>
		/// The kind "http" opens only absolute http or https links in the default handler, ignores
		/// launch errors and always returns false. For other kinds, an optional third argument that
		/// parses as a bool decides whether the relative path is resolved against
		/// ContentDirectoryPath or against the current file's folder. A value that does not parse
		/// reaches the general catch.
		/// </summary>
		protected object openAddContentData(object[] sendData)
        {
            if(string.IsNullOrEmpty(sendData[0].ToString()) || string.IsNullOrEmpty(sendData[1].ToString()))
            {
                return false;
            }

            try
            {
                string itemKind = sendData[0].ToString();
                string itemData = sendData[1].ToString();

				if(itemKind == "http")
				{
					Uri linkUri;
					if (Uri.TryCreate(itemData, UriKind.Absolute, out linkUri)
						&& (linkUri.Scheme == Uri.UriSchemeHttp || linkUri.Scheme == Uri.UriSchemeHttps))
					{
						try{
							Process.Start(linkUri.AbsoluteUri);	
						}catch
						{
						}
					}
					return false;
				}

                bool isSameContentsDirectory = false;
                if (sendData.Length > 2)
                {
                    isSameContentsDirectory = bool.Parse(sendData[2].ToString());
                }

                if (isSameContentsDirectory)
                {
                    // 相対パスから絶対パスへ変換
                    itemData = CYTETEC_Common.IO.Path.CombinePath(true, BookSettingData.ContentDirectoryPath, itemData);
                }
                else
                {
                    // 相対パスから絶対パスへ変換
                    string directorypath = System.IO.Path.GetDirectoryName(ContentsPath);
                    itemData = CYTETEC_Common.IO.Path.CombinePath(true, directorypath, itemData);
                }


                string arrayFilePath = System.IO.Path.GetDirectoryName(itemData) + "\\" +
                                       System.IO.Path.GetFileNameWithoutExtension(itemData) + "_swf\\viewer.xhtml";
                if(string.Equals(System.IO.Path.GetExtension(itemData), ".swf",StringComparison.CurrentCultureIgnoreCase) && System.IO.File.Exists(arrayFilePath))
                {
                    itemData = arrayFilePath;
                }

                return openAddData(itemKind, itemData);
            }
            catch (System.IO.FileNotFoundException)
            {
                MessageBoxEx.Show(this, "ファイルが見つからないか、アプリケーションを起動できませんでした。",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBoxEx.Show(this, "指定されたアプリケーションを起動できませんでした。",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, "不明なエラーが発生しました。\n" + ex.Message, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            return false;
        }
        /// <summary>
        /// 子階層のファイルを開く処理
        /// </summary>
        /// <param name="itemKind"></param>
        /// <param name="itemData"></param>
        /// <returns></returns>
        private bool openAddData(string itemKind, string itemData)
        {
            if (string.IsNullOrEmpty(itemData))
            {
                return false;
            }

            switch (itemKind)
            {
                case "file":
                    Dorlania.CYTETEC.Presentation.Common.IO.Open.OpenFile(itemData, this, BookSettingData, true, "");
                    break;

                case "copy":
                    if (!Dorlania.CYTETEC.Presentation.Common.IO.Open.OpenCheck(typeof(ImageCopyWindow), this, "", "", itemData, true)) return false;
                    
                    Window copyWindow = new ImageCopyWindow(itemData)
                    {
                        OpenOwner = this,
                        Owner = InitializePresentation.AppClass.MainWindow,
                    };
                    copyWindow.Show();
                    break;

                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Hook for derived windows, called for DataLoadComplete; here it just returns true.
        /// textViewClicked, textViewTranslationClicked and fontLoaedComplete below are the same
        /// kind of hook.
        /// </summary>
        protected virtual object dataLoadComplete(object[] sendData)
        {
            return true;
        }

        /// <summary>
        /// The player's option group is hidden. In overload mode the path is ContentDirectoryPath,
        /// ContentsDirectory and ContentsName joined without an extension; otherwise ContentsPath
        /// is used. If the player cannot initialize with that path, it is hidden.
        /// </summary>
        protected virtual void createAudioPlayer()
        {
            //音声ボタンを表示しているとき
            UCmPlayer.groupBoxOption.Visibility = Visibility.Collapsed;
            string filePath = ContentsPath;
            if (isOverLoad)
                filePath = System.IO.Path.Combine(BookSettingData.ContentDirectoryPath, ContentsDirectory, ContentsName);

            if (!UCmPlayer.InitializeControl(BookSettingData, filePath))
                UCmPlayer.Visibility = Visibility.Collapsed;
        }
        protected virtual object textViewClicked(object[] sendData)
        {
            return true;
        }

        protected virtual object textViewTranslationClicked(object[] sendData)
        {
            // 中身は継承先で作っても継承しなおす必要がある。
            return true;
        }

        protected virtual object fontLoaedComplete(object[] sendData)
        {
            return true;

        }

        #endregion

        #region 各クラスごとの必要最低限処理//
        #region リンク処理 //
        /// <summary>
        /// Re-enables the window, then finds the link file named from ContentsName. If the file is
        /// missing, it is created from pageLinkDocument; if it exists but nothing is loaded, it is
        /// read into a new document. A non-zero id from Link_EditItem becomes nextLinkId, and the
        /// content is reloaded so that links are renumbered and resent.
        /// </summary>
        protected override void inputLinkWindow_EditItem(object sender, EventArgs e)
        {
            IsEnabled = true;
            var inputLinkWindow = sender as InputLinkWindow;

            if(string.IsNullOrEmpty(ContentsName))
            {
                MessageBoxEx.Show(this, "リンクのファイルが開けませんでした。");
                return;
            }

            string linkFilePath = CYTETEC_Common.IO.Path.CombinePath(false, BookSettingData.LinkDirectoryPath,
                                               "Link" + ContentsName + ".xml");
            if(!System.IO.File.Exists(linkFilePath))
            {
                if(pageLinkDocument == null) pageLinkDocument = new XmlDocument();
                
                if(!LinkEditor.CreateLinkXml(linkFilePath, pageLinkDocument))
                {
                    MessageBoxEx.Show(this, "リンクのファイルが作成できませんでした。");
                    return;
                }
            }
            else  // linkDocumentがなかったときに開くようにした
                if(pageLinkDocument == null)
                    try
                    {
                        pageLinkDocument = new XmlDocument();
                        pageLinkDocument.Load(linkFilePath);
                    }
                    catch (Exception ex)
                    {
                        MessageBoxEx.Show(this, ex.Message);
                        return;
                    }

            int currentId = LinkEditor.Link_EditItem(inputLinkWindow, this, BookSettingData, linkFilePath, pageLinkDocument,
                                                     nextLinkId);
            // A zero return leaves nextLinkId and the shown content unchanged.
            if(currentId != 0)
            {
                nextLinkId = currentId;
                try
                {
                    // リンク作成モードの解除
                    uCFlashControl.CallFunction("DeleteDraftLink");
                    loadFlashContents();
                }
                catch (Exception ex)
                {
                    MessageBoxEx.Show(this, ex.Message);
                }
            }
        }

        protected override void RefreshPage()
        {
            loadFlashContents();
        }

        /// <summary>
        /// The link file name here comes from the file name of ContentsPath. A file name that is
        /// empty stops with a warning. After LinkEditor removes the item, the content is reloaded
        /// to show the remaining links.
        /// </summary>
        protected override void inputLinkWindow_DeleteItem(object sender, EventArgs e)
        {
            // ウィンドウを更新して次から次で出てくるのを防ぐ
            this.IsEnabled = true;

            var inputLinkWindow = sender as InputLinkWindow;

            string contentsName = System.IO.Path.GetFileNameWithoutExtension(ContentsPath);
            if (string.IsNullOrEmpty(contentsName))
            {
                MessageBoxEx.Show(this,
                    "リンクデータ書き込み時にエラーが発生しました。" +
                    "\n\nリンクデータのフォルダに書き込み権限がないか、確認して下さい。", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            string linkFilePath = CYTETEC_Common.IO.Path.CombinePath(true, BookSettingData.LinkDirectoryPath,
                                               "Link" + contentsName + ".xml");
            if (!string.IsNullOrEmpty(linkFilePath))
            {
                LinkEditor.Link_DeleteItem(inputLinkWindow, this, BookSettingData, linkFilePath, pageLinkDocument);
                loadFlashContents();
            }
        }
        #endregion

        /// <summary>
        /// Runs after base.prepareData, once per content switch. It sets the custom-file button,
        /// fills the board menu once per new content, rebuilds the previous and next page paths
        /// from nowPage, and hides the page panel when neither direction is available.
        /// </summary>
        protected override void prepareData()
        {
			base.prepareData();

            // パスのセット

            string contentsDirectory = System.IO.Path.GetDirectoryName(ContentsPath);

            setCustomPath(contentsDirectory);

            // データリンク一覧表示関連のプロパティをセット

            if (!isLoadAdditionalMenus)
            {
                ucBoardMenu.StemFileName = ContentsPath;
                ucBoardMenu.SetButton();
                // The flag is cleared only by a ChangeContentData call that is not a page move, so
                // the board menu keeps its buttons while paging.
                isLoadAdditionalMenus = true;
            }

            #region 前後のページ描画ロジック
            
            {
                // ファイル名に"_"が含まれているかチェック
                string str = System.IO.Path.GetFileNameWithoutExtension(ContentsPath);

                // ファイル名から"_swf"という文言があるかを確認、存在していた場合は削る。
                // ファイル名が01_swf.swfみたいになっているとき、swfで止めに行くので、。
                int index = str.IndexOf("_swf");
                // A trailing "_swf" is removed only at the very end of the name. For example,
                // "01_swf" from a replacement image becomes "01", while "a_swfx" stays as it is.
                if (index != -1 && index == str.Length - "_swf".Length)
                {
                    str = str.Substring(0, index);
                }

                string extension = System.IO.Path.GetExtension(ContentsPath);
                // The page suffix is an underscore followed by the number padded to at least two
                // digits: nowPage 0 gives "_01", and nowPage 11 gives "_12".
                string nowText = string.Format("_{0,0:D2}", nowPage + 1);

                //一枚目
                if (nowPage == 0)
                {
                    // The first page has no previous page. For example, with lesson.swf and
                    // nowPage 0, prev is null and next is lesson_01.swf.
                    setPrevContentPath(null);
                }
                else
                {
                    string uniqueText = string.Format("_{0,0:D2}", nowPage);
                    string prevText = string.Format("_{0,0:D2}", nowPage - 1);

                    // 単一ページの可能性があるのでページ移動ボタンがある場合はもう一回確認しておく
                    if (str.EndsWith(uniqueText, true, null))
                    {
                        // The current page's own suffix is removed to get the series name. For
                        // example, with lesson_02.swf and nowPage 2, "_02" is removed, giving
                        // lesson.
                        str = str.Remove(str.Length - uniqueText.Length);
                    }

                    //二枚目
                    if (nowPage == 1)
                    {
                        // Page 1's predecessor is the file without a suffix; lesson_01.swf goes
                        // back to lesson.swf.
                        setPrevContentPath(System.IO.Path.Combine(contentsDirectory, 
                            string.Format("{0}{1}", str, extension)));
                    }
                    else
                    {
                        // Later pages go back to the previous suffix; with nowPage 2 this is
                        // lesson_01.swf, and the next file is lesson_03.swf.
                        setPrevContentPath(System.IO.Path.Combine(contentsDirectory,
                            string.Format("{0}{1}{2}", str, prevText, extension)));
                    }

                }

                // ボタンを活性化して次のページを指定する

                IsEnabled = true;

                setNextContentPath(System.IO.Path.Combine(contentsDirectory,
                    string.Format("{0}{1}{2}", str, nowText, extension)));
                
                // スタックパネル自体を削除
                setStackPanelVisibility();
            }
            #endregion

            #region プロパティ 汎用処理 // 

            // 色選択メニュー
            if (MenuControl != null && !isChangeContent)
            {
                // The menu is set to link-create mode only on the first load, not after a content
                // switch.
                MenuControl.SetLinkCreateMode();
            }
            #endregion
        }
        /// <summary>
        /// 読み取りのみの時の処理
        /// </summary>
        protected override void ReadOnlyMode()
        {
            // The audio player is made read-only before the base applies read-only mode to the
            // rest of the window.
            if (UCmPlayer != null)
            {
                UCmPlayer.ReadOnlyMode();
            }
            base.ReadOnlyMode();
        }


        /// <summary>
        /// The button Tag is split on ';': the first part is the target and the second is the kind.
        /// Only the kind "file" acts. It switches content without a page move, so nowPage goes back
        /// to 0.
        /// </summary>
        protected void menuButton_Click(object sender, RoutedEventArgs e)
        {
            var button = e.OriginalSource as Button;
            if (button != null)
            {
                var tagData = button.Tag.ToString().Split(';');
                object tagType = tagData.GetValue(1);
                object tagGikakuData = tagData.GetValue(0);

                if (tagType != null && tagGikakuData != null)
                {
                    switch (tagType.ToString())
                    {
                        case "file":
                            ChangeContentData(tagGikakuData.ToString(), FirstTitle);
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Sends LoadContent with the path, 0, the fit type, the font path and the content
        /// element's XML, and expects a bool string in return. It stops after that if the load
        /// fails or the window is in file mode without being material. Otherwise it loads and sends
        /// link data, then object data for page 0.
        /// </summary>
        protected virtual void loadFlashContents()
        {
            string element = contentInformation != null ? contentInformation.OuterXml : "";

            //コンテンツの読み込み
            string result = uCFlashControl.CallFunction("LoadContent", ContentsPath, 0, FitType, fontSwfPath, element);
            bool bresult;

            try
            {
                bresult = bool.Parse(result);
            }
            catch
            {
                MessageBoxEx.Show(this, "コンテンツの読み込みに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (!bresult || (isFileMode && !isMaterial))
            {
                return;
            }

            // リンクデータの読み込み
            if (!isMaterial && BookSettingData.LinkDirectoryPath != null)
            {
                #region パスチェック

                string contentsName = System.IO.Path.GetFileNameWithoutExtension(ContentsPath);

                if (string.IsNullOrEmpty(contentsName))
                {
                    MessageBoxEx.Show(this,
                        "リンクデータ読み込み時時にエラーが発生しました。" +
                        "\n\n", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                string linkFileName = "Link" + contentsName + ".xml";
                string linkFilePath;
                #endregion

                // プレゼンテーションモードならば、一時フォルダにもあるか見る

                if (startMode == ConstMembers.StartMode.PresentationMode)
                {
                    if (pageLinkDocument != null)
                        // 既に存在したら
                    {
                        if (Document.Save(pageLinkDocument, new System.Uri(pageLinkDocument.BaseURI).LocalPath))
                        {
                            //保存できました
                        }
                        else
                        {
                            MessageBoxEx.Show(this,
                                "リンクデータ読み込み時時にエラーが発生しました。"
                                ,
                                MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;

                        }
                    }

                    pageLinkDocument = new XmlDocument();

                    // リンクファイルパスの取得　書き込みチェック
                    linkFilePath = CYTETEC_Common.IO.Path.CombinePath(false,
                        BookSettingData.LinkTempDirectoryPath, linkFileName);

                    //ファイルがなかったらマージする
                    if (!System.IO.File.Exists(linkFilePath))
                    {
                        mergeLinkData(linkFileName, ref linkFilePath);

                    }

                }
                else
                {
                    pageLinkDocument = new XmlDocument();
                    linkFilePath = CYTETEC_Common.IO.Path.CombinePath(true, BookSettingData.LinkDirectoryPath, linkFileName);
                }

                // xmlドキュメントの取得と送信
                if (System.IO.File.Exists(linkFilePath))
                {
                    try
                    {
                        pageLinkDocument.Load(linkFilePath);
                        // Every link gets an id equal to its position, and nextLinkId ends as the
                        // number of links. For example, three links get ids 0, 1 and 2, and
                        // nextLinkId becomes 3. With no links, nextLinkId is left unchanged.
                        for (int i = 0; i < pageLinkDocument.DocumentElement.ChildNodes.Count; ++i)
                        {
                            XmlElement element2 = pageLinkDocument.DocumentElement.ChildNodes[i] as XmlElement;
                            element2.SetAttribute("id", i.ToString());
                            nextLinkId = i + 1;
                        }
                        result = uCFlashControl.CallFunction("CatchLinkData", pageLinkDocument.OuterXml);
                    }
                    catch
                    {
                        MessageBoxEx.Show(this,
                            "リンクデータ読み込み時時にエラーが発生しました。"
                            ,
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;

                    }
                }
                else
                {
                    // With no link file the document is dropped, so nothing else in the window
                    // works on a stale document.
                    pageLinkDocument = null;
                }

            }

            //オブジェクトデータの送信
            string normalDoc = "";
            string addedDoc = "";

            if (objectDataDocument != null)
            {
                // 中身のあるノードを作る

                XmlDocumentFragment commonDocumentFragment = objectDataDocument.CreateDocumentFragment();

                // Only page 0 is read from both the shared (class0) object data and this class's
                // object data.
                string findPath = "/presentation/page[@pageno=0]";

                // システム共通情報
                if (commonObjectDataDoc != null && BookSettingData.SelectClassDirectoryName != "class0")
                {
                    XmlNode selectNode = commonObjectDataDoc.SelectSingleNode(findPath);
                    if (selectNode != null)
                    {
                        commonDocumentFragment.InnerXml = selectNode.OuterXml;

                        // 共通モードなので共通属性付与
                        XmlNode commonNode = commonDocumentFragment.SelectSingleNode("//page");
                        if (commonNode != null && commonNode.ChildNodes != null)
                        {
                            if (!uCFlashControl.EmulationExecutionMode)
                            {
                                foreach (XmlElement itemElement in commonNode.ChildNodes)
                                {
                                    itemElement.SetAttribute("common", "True");
                                }
                                normalDoc = commonDocumentFragment.OuterXml;
                            }
                            else
                            {
                                //コンテンツ作成モード共通作成した項目を吐く
                                addedDoc = commonDocumentFragment.OuterXml;
                            }

                        }


                    }
                }

                XmlNode selectSingleNode = objectDataDocument.SelectSingleNode(findPath);
                if (selectSingleNode != null)
                {
                    // Outside emulation, when shared data exists, this class's page is copied into
                    // a temporary fragment and all of its items are appended to the shared page.
                    // For example, 2 shared items and 3 of this class's items send one page with 5
                    // items. Otherwise this class's page is sent as it is.
                    if (!string.IsNullOrEmpty(commonDocumentFragment.OuterXml)
                        && !uCFlashControl.EmulationExecutionMode)
                    {
                        // あるならnodeを作る一時ファイル

                        XmlDocumentFragment tempDocumentFragment = objectDataDocument.CreateDocumentFragment();
                        tempDocumentFragment.InnerXml = selectSingleNode.OuterXml;
                        XmlNode temppageTag = tempDocumentFragment.SelectSingleNode("//page");

                        if (temppageTag != null)
                        {

                            XmlNode commonPageTag = commonDocumentFragment.SelectSingleNode("//page");
                            if (commonPageTag != null)
                            {
                                // 個人データをくっつける

                                XmlNodeList commonItemNodeList = temppageTag.SelectNodes("//item");
                                int listCount = commonItemNodeList.Count;
                                for (int i = 0; i < listCount; i++)
                                {
                                    commonPageTag.AppendChild(commonItemNodeList[i]);
                                }
                            }
                            normalDoc = commonDocumentFragment.OuterXml;
                        }
                    }
                    else
                    {
                        normalDoc = selectSingleNode.OuterXml;
                    }
                }




                // normalDoc starts as an empty string, so a call is always made once an object
                // document exists. In emulation mode the shared items go as a second argument.
                if (normalDoc != null)
                {
                    if (uCFlashControl.EmulationExecutionMode)
                    {
                        result = uCFlashControl.CallFunction("CatchPresenObjectData", normalDoc, addedDoc);
                    }
                    else
                    {
                        result = uCFlashControl.CallFunction("CatchPresenObjectData", normalDoc);
                    }
                }
            }
        }

        // 更新する場所は限っといたほうがいいかも
        protected void updateWindowSizeButton(bool isChange = false)
        {
            switch (WindowState)
            {
                case System.Windows.WindowState.Maximized:
                    buttonWindowStateRight.Content = "小さく表示";
                    buttonWindowStateLeft.Content = "小さく表示";
                    if (isChange) WindowState = WindowState.Normal;
                    break;
                case System.Windows.WindowState.Normal:
                    buttonWindowStateRight.Content = "最大化";
                    buttonWindowStateLeft.Content = "最大化";
                    if (isChange) WindowState = WindowState.Maximized;
                    break;
                case System.Windows.WindowState.Minimized:
                default:
                    buttonWindowStateRight.Content = "小さく表示";
                    buttonWindowStateLeft.Content = "小さく表示";
                    if (isChange) WindowState = WindowState.Normal;
                    break;
            }
        }

        /// <summary>
        /// 表示するコンテンツを切り替える<br/>
        /// </summary>
        /// <param name="newContentData">新しいコンテンツのパス</param>
        /// <param name="title">ウィンドウタイトル</param>
        /// <param name="isPageMove">ページ移動による切り替えの場合にtrue</param>
        /// <returns></returns>
        public virtual bool ChangeContentData(string newContentData, string title = "", bool isPageMove = false)
        {
            // 置換用の画像があればそちらを使う
            string replacePath = getReplaceSwfFileExists(newContentData);
            if (replacePath != null) newContentData = replacePath;

            if (System.IO.File.Exists(newContentData))
            {
                if (!isPageMove)
                {
                    // Only a menu or other direct switch resets the page series. Page moves keep
                    // the nowPage value the caller has just set.
                    nowPage = 0;
                    isLoadAdditionalMenus = false;
                }

                // 現在のオブジェクトデータの保存を行う
                if (!isReadOnly && !isFileMode)
                {
                    string docText = uCFlashControl.CallFunction("SavePresenObjectData");
                    if (!string.IsNullOrEmpty(docText))
                    {
                        Dorlania.CYTETEC.Presentation.Common.Xml.Save.PresenObject(objectDataDocument, docText);
                        Dorlania.CYTETEC.Presentation.Common.Xml.Save.DeleteBlindVisibleStatus(objectDataDocument);
                    }
                    if (!Document.Save(objectDataDocument, tempContentObjectPath))
                    {
                        return true;
                    }
                }

                isChangeContent = true;
                Title = title != null ? title : "";
                ContentsPath = newContentData;

                // 別クラスで開いている場合は比較用データを準備する
                var mainWindow = InitializePresentation.AppClass.MainWindow as PresenTemplateWindow;
                if (mainWindow != null && mainWindow.BookSettingData != null
                    && mainWindow.BookSettingData.SelectClassName != BookSettingData.SelectClassName)
                {
                    // When the main window has a different class selected, the shared and class
                    // object files are copied to the work folder before the data is prepared.
                    prepareChangeCmpData();
                }

                // prepareData needs the new ContentsPath to rebuild the page paths. The object
                // path is checked next, and loadFlashContents runs last so that it sends data for
                // the new page.
                prepareData();
                checkTempContentObjectPath();
                loadFlashContents();
            }
            return true;
        }

        /// <summary>
        /// 比較用の書き込みデータを一時フォルダーにコピーする<br/>
        /// </summary>
        /// <returns></returns>
        protected bool prepareChangeCmpData()
        {
            string stemFileName = System.IO.Path.GetFileNameWithoutExtension(ContentsPath);
            string fileName = stemFileName + ".xml";
            string contentFilePath = System.IO.Path.Combine(BookSettingData.BookDirectoryName, "Content", fileName);
            if (string.IsNullOrEmpty(contentFilePath))
            {
                MessageBoxEx.Show(this, "一時フォルダーを作成できませんでした。", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            System.IO.DirectoryInfo commonDirectory = null;
            System.IO.DirectoryInfo tempDirectory = new System.IO.DirectoryInfo(InitializePresentation.TempWrokPath);
            System.IO.DirectoryInfo classDirectory = null;
            try
            {
                tempDirectory.Create();
                classDirectory = tempDirectory.CreateSubdirectory(System.IO.Path.Combine(BookSettingData.SelectClassDirectoryName, "Content"));
            }
            catch
            {
                MessageBoxEx.Show(this, "一時フォルダーを作成できませんでした。", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            if (classDirectory == null) return false;

            string classFilePath = CYTETEC_Common.IO.Path.CombinePath(true, InitializePresentation.DataSavePath, BookSettingData.SelectClassDirectoryName, contentFilePath);
            string commonFilePath = CYTETEC_Common.IO.Path.CombinePath(true, InitializePresentation.DataSavePath, "class0", contentFilePath);

            // 共通データのコピー
            if (!string.IsNullOrEmpty(commonFilePath))
            {
                try
                {
                    commonDirectory = tempDirectory.CreateSubdirectory(System.IO.Path.Combine("class0", "Content"));
                    string destFilePath = CYTETEC_Common.IO.Path.CombinePath(false, commonDirectory.FullName, fileName);
                    if (!string.IsNullOrEmpty(destFilePath)
                        && !Dorlania.CYTETEC.Presentation.Common.IO.File.Copy(commonFilePath, destFilePath, true, System.IO.FileAttributes.Normal))
                    {
                        MessageBoxEx.Show(this, "書きこみの情報の読み込みに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return false;
                    }
                }
                catch
                {
                    MessageBoxEx.Show(this, "書きこみの情報の読み込みに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
            }

            // クラスデータのコピー
            if (!string.IsNullOrEmpty(classFilePath))
            {
                try
                {
                    string destFilePath = CYTETEC_Common.IO.Path.CombinePath(false, classDirectory.FullName, fileName);
                    if (!Dorlania.CYTETEC.Presentation.Common.IO.File.Copy(classFilePath, destFilePath, true, System.IO.FileAttributes.Normal))
                    {
                        MessageBoxEx.Show(this, "書きこみの情報の読み込みに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return false;
                    }
                }
                catch
                {
                    MessageBoxEx.Show(this, "書きこみの情報の読み込みに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
            }
            return true;
        }

        #region ファイルパスの作成及びチェック処理 //

        /// <summary>
        /// Picks the side-menu button that means previous; in the Japanese layout this is the
        /// right-hand next button. Both it and buttonPrevious are disabled first. They are enabled
        /// again only when the path differs from the stored one, ignoring case, and that file or a
        /// replacement image exists.
        /// </summary>
        private void setPrevContentPath(string path)
        {
            Button button = null;

            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.Japanese:
                    button = UCChangeMenuRight.buttonNext;
                    break;
                default:// 選択しない時は、標準として扱う
                    button = UCChangeMenuLeft.buttonPrevious;
                    break;
            }

            if (button != null)
            {
                button.IsEnabled = false;
                buttonPrevious.IsEnabled = false;

                if (string.Compare(prevContentsPath, path, true) != 0)
                {
                    prevContentsPath = path;

                    if (!string.IsNullOrEmpty(prevContentsPath) && checkFileExists(prevContentsPath))
                    {
                        button.IsEnabled = true;
                        buttonPrevious.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// The forward counterpart of setPrevContentPath. It uses the left-hand previous button in
        /// the Japanese layout and buttonNext otherwise, with the same disable-then-check steps.
        /// </summary>
        private void setNextContentPath(string path)
        {
            Button button = null;

            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.Japanese:
                    button = UCChangeMenuLeft.buttonPrevious;
                    break;
                default:// 選択しない時は、標準として扱う
                    button = UCChangeMenuRight.buttonNext;
                    break;
            }

            if (button != null)
            {
                button.IsEnabled = false;
                buttonNext.IsEnabled = false;

                if (string.Compare(nextContentsPath, path, true) != 0)
                {
                    nextContentsPath = path;

                    if (!string.IsNullOrEmpty(nextContentsPath) && checkFileExists(nextContentsPath))
                    {
                        button.IsEnabled = true;
                        buttonNext.IsEnabled = true;
                    }
                }
            }

        }

        /// <summary>
        /// ファイル、または置換用の画像が存在するかをチェックする
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool checkFileExists(string path)
        {
            if(!System.IO.File.Exists(path))
            {
                if (getReplaceSwfFileExists(path) == null) return false;
            }

            return true;
        }

        /// <summary>
        /// Checks for a .jpg, then a .jpeg, then a .png replacement next to the path and returns
        /// the first one found, or null. For example, dir\p.swf is checked as dir\p_swf.jpg,
        /// dir\p_swf.jpeg and dir\p_swf.png.
        /// </summary>
        private string getReplaceSwfFileExists(string path)
        {
            string fileName = System.IO.Path.GetFileNameWithoutExtension(path);
            string extensionName = System.IO.Path.GetExtension(path);

            path = System.IO.Path.GetDirectoryName(path);

            string replacePath = path + "\\" + fileName + @"_swf.jpg";

            if(System.IO.File.Exists(replacePath)) return replacePath;

            replacePath = path + "\\" + fileName + @"_swf.jpeg";

            if(System.IO.File.Exists(replacePath)) return replacePath;

            replacePath = path + "\\" + fileName + @"_swf.png";

            if(System.IO.File.Exists(replacePath)) return replacePath;

            return null;
        }
        /// <summary>
        /// ページ送りボタンの有効無効判定
        /// </summary>
        private void setStackPanelVisibility()
        {
            if(!UCChangeMenuRight.buttonNext.IsEnabled
                && !UCChangeMenuLeft.buttonPrevious.IsEnabled)
            {
                UCChangeMenuRight.buttonNext.Visibility = Visibility.Collapsed;
                UCChangeMenuLeft.buttonPrevious.Visibility = Visibility.Collapsed;

                stackPanelMovePage.Visibility = Visibility.Collapsed;

                return;
            }
            stackPanelMovePage.Visibility = Visibility.Visible;
        }
        #endregion

        /// <summary>
        /// Uses the given mode if there is one. Otherwise it uses the colour mode of an owner that
        /// is a PresenTemplateWindow, or the global colour mode. Each mode sets fixed default, role
        /// and list colours and picks a selected and hover pair by the global selected colour. Any
        /// value other than "red" or "green" gets the same pair as red.
        /// </summary>
        protected virtual void setTextColor(bool? isBlackMode = null)
        {


            bool isBlackModeColor = false;
            
            if (isBlackMode == null)
            {
                if (OpenOwner != null && OpenOwner is PresenTemplateWindow)
                {
                    var popen = OpenOwner as PresenTemplateWindow;
                    //こちらの項目を利用
                    isBlackModeColor = popen.IsBlackColorMode;
                }
                else
                {
                    isBlackModeColor = InitializePresentation.GlobalColorMode;
                }
            }
            else
            {
                isBlackModeColor = isBlackMode.Value;
            }


            if (isBlackModeColor)
            {
                defalutColor = "FFFFFF";
                roleColor = "66CCFF";
                listColor = "FFFFFF";
                switch (InitializePresentation.GlobalSelectedColor)
                {
                    case "red":
                        selectedColor = "FF99A0";
                        hoverColor = "FFFF99";
                        break;
                    case "green":
                        selectedColor = "87E7B0";
                        hoverColor = "CBF266";
                        break;
                    default:
                        selectedColor = "FF99A0";
                        hoverColor = "FFFF99";
                        break;
                }
            }
            else
            {
                defalutColor = "000000";
                roleColor = "0041FF";
                listColor = "000000";
                switch (InitializePresentation.GlobalSelectedColor)
                {
                    case "red":
                        selectedColor = "FF2800";
                        hoverColor = "EDC58F";
                        break;
                    case "green":
                        selectedColor = "35A16B";
                        hoverColor = "87E7B0";
                        break;
                    default:
                        selectedColor = "FF2800";
                        hoverColor = "EDC58F";
                        break;
                }
            }
        }
		
        /// <summary>
        /// Resolves the mode the same way as setTextColor. Text view windows update their text
        /// colours only when the mode comes from the parameter or from a PresenTemplateWindow
        /// owner, not from the global fallback. The background is set to black or white, and the
        /// base receives the original argument.
        /// </summary>
        protected override void changeColorMode(bool? isBlackMode = null)
        {
            bool currentColor = false;
            if (isBlackMode == null)
            {
                // モードの変更
                if (OpenOwner != null && OpenOwner is PresenTemplateWindow)
                {
                    var popen = OpenOwner as PresenTemplateWindow;
                    //こちらの項目を利用
                    currentColor = popen.IsBlackColorMode;
                    //ペンが変更になっていたら反映
                    if (this is TextViewVerticalWindow || this is TextViewWindow)
                    {
                        setTextColor(currentColor);
                    }
                }
                else
                {
                    currentColor = InitializePresentation.GlobalColorMode;
                }
            }
            else
            {
                currentColor = isBlackMode.Value;
                if (this is TextViewVerticalWindow || this is TextViewWindow)
                {
                    setTextColor(currentColor);
                }
            }


            //処理で分ける
            if (currentColor)
            {
                 borderWinForm.Background = Brushes.Black;
            }
            else
            {
                 borderWinForm.Background = Brushes.White;
            }

            base.changeColorMode(isBlackMode);
        }


        /// <summary>
        /// サイドメニューのボタンを押した時に動く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void MovePage_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                var button = sender as Button;
                int step = int.Parse(button.Tag.ToString());
                // 次ページ・前ページ
                nowPage += step;
                pageContent = true;

                if (step > 0)
                {
                    ChangeContentData(nextContentsPath, FirstTitle, true);
                }
                else
                {
                    ChangeContentData(prevContentsPath, FirstTitle, true);
                }

            }
        }

        //キーフック用の上書きメソッド
        /// <summary>
        /// キーフックを行っている
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void keyHook_KeyboardHooked(object sender, KeyboardHookedEventArgs e)
        {
            // After keyDownActiveCheck passes, F5 moves back and F6 moves forward, each only while
            // its button is enabled. The panel buttons are passed as senders because
            // MovePage_Click reads the step from their Tag. Every key that passes the check then
            // goes to the base handler.
            if (keyDownActiveCheck(e))
            {

                switch (e.Key)
                {
                    case System.Windows.Input.Key.F5:
                        if (buttonPrevious.IsEnabled)
                            MovePage_Click(ChangeMenuPanelLeft.buttonPrevious, null);
                        break;
                    case System.Windows.Input.Key.F6:
                        if (buttonNext.IsEnabled)
                            MovePage_Click(ChangeMenuPanelRight.buttonNext, null);
                        break;
                }
                base.keyHook_KeyboardHooked(sender, e);
            }
        }

        /// <summary>
        /// Builds the custom file name from the content name with "_k.sprx" appended. A non-.swf
        /// file name that ends in "_swf", ignoring case, is reduced first; for example,
        /// unit_swf.jpg gives unit_k.sprx. If that path comes back empty or the print-image
        /// directory is not set, "_k.pbns" is tried. Either success shows the custom button and the
        /// shared grid.
        /// </summary>
        protected void setCustomPath(string contentsDirectory)
        {
            string eventContentName = this.ContentsPath;


            string extension = System.IO.Path.GetExtension(this.ContentsPath);
            //拡張子がない場合は何もしない
            if (!string.IsNullOrEmpty(extension))
            {
                extension = extension.ToLower();
                if (extension != ".swf")
                {
                    string str = System.IO.Path.GetFileNameWithoutExtension(eventContentName);

                    // Only names longer than four characters are checked, so a name that is
                    // exactly "_swf" is left as it is.
                    string searchExtInfo = str.Length > 4 ? str.Substring(str.Length - 4) : "";
                    if(!string.IsNullOrEmpty(searchExtInfo))
                    {
                        searchExtInfo = searchExtInfo.ToLower();
                    }

                    if (searchExtInfo == "_swf")
                    {
                        eventContentName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(eventContentName),
                                                                  str.Substring(0, str.Length - (searchExtInfo.Length)));
                    }
                }
            }
            string fileName = System.IO.Path.GetFileNameWithoutExtension(eventContentName) + "_k.sprx";


            this.CustomPath = CYTETEC_Common.IO.Path.CombinePath(true, contentsDirectory, fileName);
            if (!string.IsNullOrEmpty(CustomPath) && BookSettingData.TempPrinTImageDirectoryPath != null)
            {

                imageCustom.Source = BookSettingData.CustomButton;
                buttonCustom.Visibility = Visibility.Visible;
                uniformGridAddQuestion.Visibility = Visibility.Visible;
            }
            else
            {
                //カートリッジ対応
                fileName = System.IO.Path.GetFileNameWithoutExtension(eventContentName) + "_k.pbns";
                CustomPath = CYTETEC_Common.IO.Path.CombinePath(true, contentsDirectory, fileName);
                if (!string.IsNullOrEmpty(CustomPath) && BookSettingData.TempPrinTImageDirectoryPath != null)
                {
                    imageCustom.Source = BookSettingData.CustomButton;
                    buttonCustom.Visibility = Visibility.Visible;
                    uniformGridAddQuestion.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// オブジェクトデータの一時保存パスを取得する<br/>
        /// </summary>
        protected override void getTempContentObjectPath()
        {
            string fileName = System.IO.Path.GetFileName(ContentsPath);
            if (uCFlashControl.EmulationExecutionMode)
            {
                // 置換画像の場合は元のswfファイル名に戻す
                int index = fileName.IndexOf("_swf.");
                if (index != -1)
                {
                    fileName = fileName.Substring(0, index);
                    fileName += ".swf";
                }
            }

            tempContentObjectPath = CYTETEC_Common.IO.Path.CombinePath(false, BookSettingData.SaveContentsObjectDirectoryPath, fileName);
            if (tempContentObjectPath != null)
            {
                tempContentObjectPath = System.IO.Path.ChangeExtension(tempContentObjectPath, ".xml");
            }
        }
        #endregion
        #endregion
    }
}
