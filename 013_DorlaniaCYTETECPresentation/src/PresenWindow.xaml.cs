/*
 * Shows a textbook as two-page spreads through an embedded loader control (uCFlashControl) and
 * keeps the class's writings on those pages. Window_Loaded reads the paper, note and all-class
 * writing XML, then starts the loader. The loader's FlashLoadComplete event marks it ready and
 * shows the first spread. Every spread change goes through loadSpread: it first pulls the current
 * spread's writings back into objectDataDocument, then swaps the page files, link XML and writings
 * for the new spread. OpenPresenWindow can switch the book or the display mode, parking the target
 * spread in startSpreadNo while the loader reloads. SaveXmlData, CloseWindow and OnClosing write
 * the XML to the temporary folder and ask the user before the window closes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Common.KeyBoard;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common.Book;
using Dorlania.CYTETEC.Presentation.Common.Link;
using Dorlania.CYTETEC.Presentation.Common.Object;
using FlashConstMembers = Dorlania.CYTETEC.Common.FlashLoader.ConstMembers;
using PaperPage = Dorlania.CYTETEC.Common.FlashLoader.Book.Page;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// PresenWindow.xaml の相互作用ロジック（デジタル教科書の紙面を見開きで表示するウィンドウ）
    /// </summary>
    public partial class PresenWindow : PresenTemplateWindow
    {
        #region フィールド
        /// <summary>
        /// 保存の確認が済んでいるかどうか（閉じる時に確認しない）
        /// </summary>
        public bool IsSaved;

        /// <summary>
        /// 読み取り専用のウィンドウかどうか
        /// </summary>
        private bool readOnly;

        /// <summary>
        /// 最初に表示するページ
        /// </summary>
        private int startPageNo;

        /// <summary>
        /// 最初に表示する見開き（0の場合は startPageNo の見開き）
        /// </summary>
        private int startSpreadNo;

        /// <summary>
        /// 表示中の見開き番号（0は未表示）
        /// </summary>
        private int nowSpreadNo;

        /// <summary>
        /// Page number returned by NowPage; loadSpread sets it to the left page, or to the right
        /// page when the left side is blank.
        /// </summary>
        private int nowPage;

        /// <summary>
        /// Right page of a spread that has both pages; 0 when either side is missing.
        /// </summary>
        private int nowRightPageNo;

        /// <summary>
        /// ノートの書き込み情報XML
        /// </summary>
        private XmlDocument noteObjectDataDocument;

        /// <summary>
        /// 表示中の見開きのリンク情報ファイルのパス
        /// </summary>
        private string linkXmlPath;

        /// <summary>
        /// Link id passed to LinkEditor.Link_EditItem; loadSpread resets it for each spread, and
        /// LoadPage sets it by ref.
        /// </summary>
        private int nextLinkId;

        /// <summary>
        /// ローダーの読み込みが完了したかどうか
        /// </summary>
        private bool isFlashLoaded;
        #endregion

        #region プロパティ
        /// <summary>
        /// 表示中のページ（左ページ、左が白紙の場合は右ページ）
        /// </summary>
        public int NowPage
        {
            get { return this.nowPage; }
        }

        /// <summary>
        /// 表示中の右ページ（右ページがない場合は0）
        /// </summary>
        public int NowRightPageNo
        {
            get { return this.nowRightPageNo; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="bookSettingData">書籍設定データ</param>
        /// <param name="readOnly">読み取り専用で開く場合はtrue</param>
        /// <param name="startPageNo">最初に表示するページ（0の場合は最初の見開き）</param>
        public PresenWindow(BookSettingData bookSettingData, bool readOnly, int startPageNo)
            : base(bookSettingData)
        {
            this.InitializeComponent();
            this.readOnly = readOnly;
            if (readOnly)
            {
                // In read-only mode the shared book settings are switched too, before anything is
                // loaded from them.
                this.BookSettingData.ChangeReadOnly(true);
            }
            this.startPageNo = startPageNo;
            // IsContentReadMode is what OpenContentData and OpenAddContentData pass to OpenLink,
            // so read-only mode also reaches contents opened from the page.
            this.IsContentReadMode = readOnly;
            this.menuTitle = "【紙面】";
            this.setTitle();

            // Subscribed here, before Window_Loaded calls loadLoader, so the FlashLoadComplete
            // event that shows the first spread cannot be missed.
            this.uCFlashControl.FlashEvent += new UCFlashControl.FlashEventHandler(this.uCFlashControl_FlashEvent);
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// 書籍を切り替えて、指定した見開きを表示します（同じ書籍の場合は見開きを移動します）。
        /// </summary>
        /// <param name="spreadNo">基準の見開き番号</param>
        /// <param name="bookSettingData">表示する書籍の設定データ</param>
        /// <param name="pageMove">基準の見開きからの移動方向（NEXT:次 BACK:前 FORWARD:次 NONE:移動しない）</param>
        /// <param name="isSave">表示中の書き込みを保存する場合はtrue</param>
        /// <param name="paperImageDataPath">紙面の画像データのパス（画像の紙面の場合はエミュレーション実行モードで表示）</param>
        /// <returns>表示できた場合はtrue</returns>
        public bool OpenPresenWindow(int spreadNo, BookSettingData bookSettingData, ConstMembers.SystemDefaultValueList.PageMove pageMove, bool isSave, string paperImageDataPath)
        {
            // The save runs before any book switch, so the current writings go to the current
            // book's paths. If it fails, nothing changes and false is returned.
            if (isSave && !this.SaveXmlData())
            {
                MessageBoxEx.Show(this, "プレゼンテーションの保存に失敗しました。");
                return false;
            }

            int targetSpreadNo = spreadNo;
            // Only the target number changes here. For example, spreadNo 1 with BACK gives 0,
            // which Math.Max below raises to 1; NONE or any other value keeps spreadNo.
            switch (pageMove)
            {
                case ConstMembers.SystemDefaultValueList.PageMove.BACK:
                    targetSpreadNo = spreadNo - 1;
                    break;
                case ConstMembers.SystemDefaultValueList.PageMove.NEXT:
                case ConstMembers.SystemDefaultValueList.PageMove.FORWARD:
                    targetSpreadNo = spreadNo + 1;
                    break;
            }

            // A null bookSettingData keeps the current book and only moves the spread.
            if (bookSettingData != null && bookSettingData != this.BookSettingData)
            {
                // 書籍の切り替え
                this.BookSettingData = bookSettingData;
                // Only a ReadOnly value of true makes the new book read-only.
                this.readOnly = bookSettingData.ReadOnly == true;
                this.IsContentReadMode = this.readOnly;
                this.IsSaved = false;
                // Setting nowSpreadNo to 0 makes the next loadSpread skip saveNowPageObject. This
                // keeps the old book's spread out of the new objectDataDocument, which
                // prepareObjectData builds below.
                this.nowSpreadNo = 0;
                this.nextLinkId = 0;
                // The old book's link state is cleared so the next spread reloads links from the
                // new book's folders.
                this.pageLinkDocument = null;
                this.linkXmlPath = null;
                this.setTitle();
                this.prepareObjectData();
                this.SetCustomTool();
            }

            // A non-null image path selects emulation execution mode; if this differs from the
            // control's current mode, the loader must be reloaded.
            bool isEmulation = paperImageDataPath != null;
            if (isEmulation != this.uCFlashControl.EmulationExecutionMode)
            {
                // 表示方式が変わる場合はローダーを読み込み直し、読み込み完了時に表示する
                this.startSpreadNo = Math.Max(targetSpreadNo, 1);
                this.nowSpreadNo = 0;
                this.isFlashLoaded = false;
                this.uCFlashControl.EmulationExecutionMode = isEmulation;
                return this.loadLoader();
            }
            // While the first load is still pending, the request replaces startSpreadNo, and true
            // is returned before anything is shown.
            if (!this.isFlashLoaded)
            {
                this.startSpreadNo = Math.Max(targetSpreadNo, 1);
                return true;
            }
            return this.loadSpread(Math.Max(targetSpreadNo, 1));
        }

        /// <summary>
        /// 指定したページの見開きを表示します。
        /// </summary>
        /// <param name="pageNo">ページ番号</param>
        /// <returns>表示できた場合はtrue</returns>
        public bool MovePage(int pageNo)
        {
            // GetSpreadNo maps the page to its spread in the file list; a result below 1 makes
            // loadSpread return false.
            return this.loadSpread(PaperPage.GetSpreadNo(this.BookSettingData.FileListDocument, pageNo));
        }

        /// <summary>
        /// 表示中の書籍の書き込み（紙面・ノート）を一時フォルダに保存します。
        /// </summary>
        /// <returns>保存できた場合（読み取り専用の場合も）true</returns>
        public bool SaveXmlData()
        {
            // Read-only windows report success without writing anything.
            if (this.readOnly)
            {
                return true;
            }
            // Pulls the displayed spread's writings from the loader into objectDataDocument first,
            // so the saved file includes what is on screen.
            this.saveNowPageObject();
            bool result = true;
            // Both saves are attempted even if the first fails. A null document, such as when no
            // note file was found, is skipped and not counted as a failure.
            if (this.objectDataDocument != null && !Common.Xml.Document.Save(this.objectDataDocument, this.BookSettingData.SavePaperObjectDataPath))
            {
                result = false;
            }
            if (this.noteObjectDataDocument != null && !Common.Xml.Document.Save(this.noteObjectDataDocument, this.BookSettingData.SaveNoteObjectDataPath))
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 書き込みを保存するかを確認し、このウィンドウから開いた画面を閉じます。
        /// </summary>
        /// <param name="message">確認のメッセージ</param>
        /// <returns>保存した場合はtrue、保存しない場合はfalse、キャンセルした場合はnull</returns>
        public bool? CloseWindow(string message)
        {
            // In read-only mode there is no question and nothing is saved; IsSaved is set so
            // OnClosing does not ask again.
            if (this.readOnly)
            {
                this.IsSaved = true;
                return false;
            }
            var result = MessageBoxEx.Show(this, message, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
            // Cancel, or any result other than Yes or No (such as closing the box), returns null,
            // and OnClosing then keeps the window open.
            if (result != MessageBoxResult.Yes && result != MessageBoxResult.No)
            {
                return null;
            }

            // 開いているコンテンツの書き込みを確定させる
            var closeResult = WindowOperator.CloseOpenOwnerWindows(this);
            // Only an explicit false from CloseOpenOwnerWindows stops the close; in that case
            // nothing is saved.
            if (closeResult == false)
            {
                return null;
            }
            // HTML5コンテンツは閉じる時に書き込みを一時フォルダに保存する
            foreach (Window window in this.OwnedWindows)
            {
                // These windows are closed before SaveXmlData, so anything they write to the
                // temporary folder while closing is already there when the save runs.
                if (window is Html5ContentViewWindow)
                {
                    window.Close();
                }
            }

            if (result == MessageBoxResult.Yes)
            {
                // SaveXmlData runs first, and if it fails savePresenData is skipped. Either
                // failure returns null and leaves IsSaved false, so the window stays open.
                if (!this.SaveXmlData() || !new BookData().savePresenData(this.BookSettingData.SelectClassDirectoryName))
                {
                    MessageBoxEx.Show(this, "プレゼンテーションの保存に失敗しました。");
                    return null;
                }
                this.IsSaved = true;
                return true;
            }
            // On No, savePresenData is not called; IsSaved still prevents a second prompt.
            this.IsSaved = true;
            return false;
        }

        /// <summary>
        /// ページ移動ボタン（Tagが正の値は次、それ以外は前の見開き）
        /// </summary>
        public override void MovePage_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            int step;
            // Disabled buttons are ignored. This matters for F5 and F6, which call this method
            // directly with a panel button. A missing or non-numeric Tag also does nothing.
            if (button == null || !button.IsEnabled || button.Tag == null || !int.TryParse(button.Tag.ToString(), out step))
            {
                return;
            }
            // Only the sign of the Tag counts: "1" or "5" move one spread forward, and "0" or "-1"
            // move one back. loadSpread refuses spread 0.
            this.loadSpread(this.nowSpreadNo + (step > 0 ? 1 : -1));
        }
        #endregion

        #region イベント
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // 画像の紙面データがある場合はエミュレーション実行モードで表示する
            this.uCFlashControl.EmulationExecutionMode = this.BookSettingData.PaperImageDataPath != null;

            // Writings are read before the loader starts, so sendObjectData has them when the
            // first spread appears.
            this.prepareObjectData();
            this.SetCustomTool();
            this.setMenuStatus();
            if (this.readOnly)
            {
                this.ReadOnlyMode();
            }
            // Returns as soon as loading has started; the first spread is shown from
            // flashLoadComplete.
            this.loadLoader();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // 保存の確認をキャンセルした場合は閉じない（開いている画面やキー設定はそのまま）
            if (!this.IsSaved && !this.readOnly)
            {
                // IsSaved, once set by CloseWindow, skips the prompt. A Yes or No answer lets
                // base.OnClosing run.
                if (this.CloseWindow("プレゼンテーションを終了します。" + Environment.NewLine + Environment.NewLine + "このクラスで書き込んだデータを保存しますか？") == null)
                {
                    e.Cancel = true;
                    return;
                }
            }
            base.OnClosing(e);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The setting window is closed first so it does not outlive this one; the loader
            // control is disposed after it.
            if (this.openedSettingWindow != null)
            {
                this.openedSettingWindow.Close();
            }
            this.uCFlashControl.Dispose();

            if (this.OpenOwner != null)
            {
                this.OpenOwner.Activate();
            }
            // メインの書籍ウィンドウを閉じた場合はアプリケーションを終了する
            if (InitializePresentation.AppClass.MainWindow == this)
            {
                // Shutdown happens only when this window is the application's MainWindow; any
                // other book window just closes.
                InitializePresentation.AppClass.Shutdown();
            }
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // AdjustOptionWindow runs on every resize, and likewise on every move below.
            this.AdjustOptionWindow();
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
            this.AdjustOptionWindow();
        }

        private void uCFlashControl_FlashEvent(object sender, FlashEventArgs e)
        {
            // A null argument array is rejected before the switch, even for functions that take no
            // arguments, such as FlashLoadComplete.
            if (e.Arguments == null)
            {
                MessageBoxEx.Show(this, "Flashから不正な値を受け取りました。");
                return;
            }
            try
            {
                // Function names not listed below fall through and are ignored.
                switch (e.FunctionName)
                {
                    case "FlashLoadComplete":
                        this.flashLoadComplete();
                        break;
                    case "GetBookId":
                        // Nothing is sent back when the book id is empty.
                        if (!string.IsNullOrEmpty(this.BookSettingData.BookId))
                        {
                            this.uCFlashControl.CallFunction("CatchBookId", this.BookSettingData.BookId);
                        }
                        break;
                    case "GetStampData":
                        if (!string.IsNullOrEmpty(this.BookSettingData.ContentDirectoryPath))
                        {
                            this.uCFlashControl.CallFunction("CatchStampData",
                                Common.Tool.Data.GetStampData(this.BookSettingData.StampFilePath, this.BookSettingData.ContentDirectoryPath));
                        }
                        break;
                    case "SavePresenObject":
                        // Read-only windows drop writings sent by the loader; otherwise the first
                        // argument is merged into objectDataDocument at once.
                        if (!this.readOnly)
                        {
                            Common.Xml.Save.PresenObject(this.objectDataDocument, e.Arguments[0].ToString());
                        }
                        break;
                    case "ZoomCheck":
                        this.zoomCheck(e.Arguments);
                        break;
                    case "CreateLinkData":
                        this.createLinkData(e.Arguments);
                        break;
                    case "ClickLinkData":
                        this.clickLinkData(e.Arguments);
                        break;
                    case "BlindReload":
                        Common.Xml.Save.ReloadLinkBlindStatus(this.pageLinkDocument);
                        break;
                    case "OpenContentData":
                        // 紙面から開くコンテンツ（種類、コンテンツフォルダからのパス）
                        new LinkOperation(this.BookSettingData, "", e.Arguments[1].ToString(), e.Arguments[0].ToString(), false, this, "", "").OpenLink(this.IsContentReadMode);
                        break;
                    case "OpenAddContentData":
                        // 紙面から開く追加コンテンツ（種類、パス）。紙面は開いているファイルのフォルダを持たない（ページは一時フォルダに展開される）ため、
                        // パスは3つ目の引数によらずコンテンツフォルダから。.swf の隣に <stem>_swf\viewer.xhtml があればそちらを開く
                        string addContentData = e.Arguments[1].ToString();
                        // Path.ChangeExtension with null removes the extension; for example,
                        // movie\a.swf gives movie\a_swf\viewer.xhtml.
                        string viewerData = Path.ChangeExtension(addContentData, null) + @"_swf\viewer.xhtml";
                        // The extension test ignores case, so ".SWF" matches. The viewer file must
                        // exist under ContentDirectoryPath; otherwise the .swf path is opened
                        // unchanged.
                        if (string.Equals(Path.GetExtension(addContentData), ".swf", StringComparison.CurrentCultureIgnoreCase) && File.Exists(Path.Combine(this.BookSettingData.ContentDirectoryPath, viewerData)))
                        {
                            addContentData = viewerData;
                        }
                        new LinkOperation(this.BookSettingData, "", addContentData, e.Arguments[0].ToString(), false, this, "", "").OpenLink(this.IsContentReadMode);
                        break;
                    case "MovePage":
                        // 縦書き（国語）は左が次の見開き
                        bool isGoNext = (bool)e.Arguments[0];
                        // The cast above throws if the first argument is not a boolean, and the
                        // catch below reports that. With the Japanese start type, true from the
                        // loader means the previous spread.
                        if (InitializePresentation.StartType == ConstMembers.StartType.Japanese)
                        {
                            isGoNext = !isGoNext;
                        }
                        // loadSpread refuses spread 0, so moving back from the first spread does
                        // nothing.
                        this.loadSpread(this.nowSpreadNo + (isGoNext ? 1 : -1));
                        break;
                }
            }
            catch
            {
                // Any exception from a case, such as a missing argument index or a failed cast,
                // ends here with one generic message.
                MessageBoxEx.Show(this, "エラーが発生しました。\n\nFlashとの連携に失敗しました。");
            }
        }
        #endregion

        #region 継承メソッド
        /// <summary>
        /// ノートウィンドウを取得します。
        /// </summary>
        protected override NoteWindow getNoteWindow()
        {
            // Without a note XML file there is no note window, and callers receive null.
            if (this.noteObjectDataDocument == null)
            {
                return null;
            }
            // The note opens at nowPage: the left page, or the right page when the left side is
            // blank.
            var noteWindow = new NoteWindow(false, this.BookSettingData, this.noteObjectDataDocument, this.nowPage);
            noteWindow.Owner = this;
            return noteWindow;
        }

        /// <summary>
        /// 表示中の見開きを読み込み直します。
        /// </summary>
        protected override void RefreshPage()
        {
            // Nothing is reloaded while nowSpreadNo is 0. The reload goes through loadSpread, so
            // current writings are saved first and the link XML is read again from disk.
            if (this.nowSpreadNo > 0)
            {
                this.loadSpread(this.nowSpreadNo);
            }
        }

        protected override void inputLinkWindow_EditItem(object sender, EventArgs e)
        {
            // The window is re-enabled first, so every early return below still leaves it usable.
            this.IsEnabled = true;
            // An empty path leaves no place to write the link.
            if (string.IsNullOrEmpty(this.linkXmlPath))
            {
                MessageBoxEx.Show(this, "リンクのファイルが開けませんでした。");
                return;
            }
            // In presentation mode, loadLinkData keeps the path but no document when the file does
            // not exist yet; the file is created here on the first edit.
            if (!File.Exists(this.linkXmlPath))
            {
                this.pageLinkDocument = new XmlDocument();
                if (!LinkEditor.CreateLinkXml(this.linkXmlPath, this.pageLinkDocument))
                {
                    MessageBoxEx.Show(this, "リンクのファイルが作成できませんでした。");
                    return;
                }
            }
            else if (this.pageLinkDocument == null)
            {
                // A document already in memory is reused so edits build on it; it is loaded only
                // when missing, and a load error is shown and ends the edit.
                try
                {
                    this.pageLinkDocument = new XmlDocument();
                    this.pageLinkDocument.Load(this.linkXmlPath);
                }
                catch (Exception ex)
                {
                    MessageBoxEx.Show(this, ex.Message);
                    return;
                }
            }
            // A result of 0 leaves the draft link and the page as they are.
            int currentId = LinkEditor.Link_EditItem(sender as InputLinkWindow, this, this.BookSettingData, this.linkXmlPath, this.pageLinkDocument, this.nextLinkId);
            // 保存できた場合はリンク作成モードを解除して読み込み直す
            if (currentId != 0)
            {
                this.nextLinkId = currentId;
                // The draft is removed from the loader before RefreshPage reloads the spread with
                // the saved link.
                this.uCFlashControl.CallFunction("DeleteDraftLink");
                this.RefreshPage();
            }
        }

        protected override void inputLinkWindow_DeleteItem(object sender, EventArgs e)
        {
            this.IsEnabled = true;
            // Without a link file or document there is nothing to delete.
            if (string.IsNullOrEmpty(this.linkXmlPath) || this.pageLinkDocument == null)
            {
                return;
            }
            LinkEditor.Link_DeleteItem(sender as InputLinkWindow, this, this.BookSettingData, this.linkXmlPath, this.pageLinkDocument);
            this.RefreshPage();
        }

        protected override void keyHook_KeyboardHooked(object sender, KeyboardHookedEventArgs e)
        {
            // Keys are handled, and passed on to the base handler, only when keyDownActiveCheck
            // accepts the event.
            if (this.keyDownActiveCheck(e))
            {
                switch (e.Key)
                {
                    // F5 and F6 go through MovePage_Click with the panel's own button, so its Tag
                    // direction and enabled state apply exactly as for a mouse click.
                    case Key.F5:
                        if (this.ChangeMenuPanelLeft != null)
                        {
                            this.MovePage_Click(this.ChangeMenuPanelLeft.buttonPrevious, null);
                        }
                        break;
                    case Key.F6:
                        if (this.ChangeMenuPanelRight != null)
                        {
                            this.MovePage_Click(this.ChangeMenuPanelRight.buttonNext, null);
                        }
                        break;
                }
                // Every accepted key, F5 and F6 included, also reaches the base handler.
                base.keyHook_KeyboardHooked(sender, e);
            }
        }
        #endregion

        #region 内部処理
        private void setTitle()
        {
            this.Title = this.BookSettingData.BookName;
            if (this.readOnly)
            {
                this.Title = this.Title + "＊この画面への書き込みは保存されません＊";
            }
        }

        /// <summary>
        /// ローダーを読み込みます（完了するとFlashLoadCompleteが届きます）。
        /// </summary>
        private bool loadLoader()
        {
            try
            {
                // A false return is turned into an exception so both kinds of failure share one
                // message; in that case ex.Message holds only the default Exception text.
                if (!this.uCFlashControl.LoadLoader(false))
                {
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, "読み込みファイルにエラーが発生しました。" + "\n【エラー詳細】\n" + ex.Message);
                return false;
            }
            // true only means loading started; isFlashLoaded stays false until FlashLoadComplete
            // arrives.
            return true;
        }

        /// <summary>
        /// ローダーの読み込み完了時に、表示の設定を行い最初の見開きを表示します。
        /// </summary>
        private void flashLoadComplete()
        {
            // Display settings and InitializeLoader are sent to the loader before the spread is
            // loaded.
            this.changeColorMode();
            this.MenuControl.ChangeColoModeIcon(this.IsBlackColorMode);
            this.mouseCursorSetting();
            this.VisibleDorlaniaBlindMode(false);
            this.uCFlashControl.CallFunction("InitializeLoader", 1, InitializePresentation.StartType.ToString());
            this.embedFont();
            // Set before loadSpread, whose guard rejects every call while this flag is false.
            this.isFlashLoaded = true;

            // A parked startSpreadNo takes priority; otherwise startPageNo is mapped to its
            // spread. For example, startPageNo 0 with nothing parked gives Math.Max(0, 1), which
            // is spread 1.
            int spreadNo = this.startSpreadNo;
            if (spreadNo < 1 && this.startPageNo > 0)
            {
                spreadNo = PaperPage.GetSpreadNo(this.BookSettingData.FileListDocument, this.startPageNo);
            }
            // Cleared so the parked spread is used only once; a later load without a new value
            // falls back to startPageNo.
            this.startSpreadNo = 0;
            this.loadSpread(Math.Max(spreadNo, 1));
        }

        /// <summary>
        /// 紙面・ノートの書き込み情報を読み込みます。
        /// </summary>
        private void prepareObjectData()
        {
            // Paper and note XML come from the temporary paths in the book settings; a missing or
            // unreadable file gives null.
            this.objectDataDocument = this.loadDocument(this.BookSettingData.SavePaperObjectDataPath);
            this.noteObjectDataDocument = this.loadDocument(this.BookSettingData.SaveNoteObjectDataPath);
            // 全クラス共通の書き込み(一時フォルダーには開いたクラスだけが写されるので、保存先から読む)
            this.commonObjectDataDoc = this.loadDocument(Dorlania.CYTETEC.Common.IO.Path.CombinePath(true,
                InitializePresentation.DataSavePath, ConstMembers.SystemDefaultValueList.ClassCommonDirectoryName, this.BookSettingData.BookDirectoryName, "Data.xml"));
            // Only the paper document gets an empty replacement. The note and common documents may
            // stay null, and SaveXmlData, getNoteWindow and sendObjectData each check for that.
            if (this.objectDataDocument == null)
            {
                this.objectDataDocument = new XmlDocument();
                Common.Xml.Document.CreatePresentationDocument(this.objectDataDocument, "このデータは紙面上に配置したオブジェクトの保存データです。直接編集は行わないでください。");
            }
        }

        private XmlDocument loadDocument(string path)
        {
            // A missing path, a missing file and any load error all give null, so a malformed file
            // is treated like an absent one.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            try
            {
                var document = new XmlDocument();
                document.Load(path);
                return document;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 見開きを表示します。
        /// </summary>
        /// <param name="spreadNo">見開き番号</param>
        /// <returns>表示できた場合はtrue</returns>
        private bool loadSpread(int spreadNo)
        {
            // Before the loader is ready, for spread numbers below 1, or after a loader error,
            // nothing changes and false is returned.
            if (!this.isFlashLoaded || spreadNo < 1 || this.uCFlashControl.GetFlashError())
            {
                return false;
            }
            string leftPage = "";
            string rightPage = "";
            // Both numbers start at PageMinNo; a side that keeps this value counts as absent when
            // nowPage and nowRightPageNo are set below.
            int leftPageNo = ConstMembers.SystemDefaultValueList.PageMinNo;
            int rightPageNo = ConstMembers.SystemDefaultValueList.PageMinNo;
            try
            {
                // A false result or an exception from GetPageData leaves the current spread and
                // its unsaved writings untouched.
                if (!PaperPage.GetPageData(this.BookSettingData.FileListDocument, ref leftPage, ref leftPageNo, ref rightPage, ref rightPageNo, spreadNo))
                {
                    return false;
                }
            }
            catch
            {
                MessageBoxEx.Show(this, "目次データがおかしい可能性があります。" + "\n" + "データを確認をしてください");
                return false;
            }

            // 表示中の見開きの書き込みを保存してから切り替える
            this.saveNowPageObject();

            // リンク情報は見開きのページファイル名ごと
            string pageName = Path.GetFileNameWithoutExtension(leftPage != FlashConstMembers.SystemFileList.BlankSwf ? leftPage : rightPage);
            // The page name above is taken before CreatePagePath rewrites leftPage and rightPage
            // by ref. For example, a left page of p012.swf gives Linkp012.xml, and a blank left
            // page uses the right page's name instead.
            string paperDataPath = this.uCFlashControl.EmulationExecutionMode ? this.BookSettingData.PaperImageDataPath : this.BookSettingData.PaperDataPath;
            // If this fails, the old spread stays on screen, although its writings were already
            // saved above.
            if (!PaperPage.CreatePagePath(paperDataPath, this.BookSettingData.TempPaperDirectoryPath, ref leftPage, ref rightPage))
            {
                MessageBoxEx.Show(this, "紙面のデータまたはエラー用の表示データが見つかりませんでした。\nデータが正しくインストールされていない可能性があります。");
                return false;
            }
            // Runs after saveNowPageObject, which writes the old spread's link XML to the old
            // linkXmlPath; loading first would replace both fields before that write.
            this.loadLinkData("Link" + pageName + ".xml");

            // Reset before LoadPage, which sets it by ref for the new spread.
            this.nextLinkId = 0;
            if (!this.uCFlashControl.LoadPage(this.pageLinkDocument, leftPage, rightPage, leftPageNo, ref this.nextLinkId, this.BookSettingData.BookOpenMode))
            {
                MessageBoxEx.Show(this, "ページを表示できませんでした。");
                return false;
            }
            // Writings are looked up by the left page number, even when that side is blank.
            this.sendObjectData(leftPageNo);

            // State changes only after LoadPage succeeds. For example, a left value of PageMinNo
            // with a right page of 1 gives nowPage 1 and nowRightPageNo 0.
            this.nowSpreadNo = spreadNo;
            bool hasLeftPage = leftPageNo != ConstMembers.SystemDefaultValueList.PageMinNo;
            this.nowPage = hasLeftPage ? leftPageNo : rightPageNo;
            this.nowRightPageNo = (hasLeftPage && rightPageNo != ConstMembers.SystemDefaultValueList.PageMinNo) ? rightPageNo : 0;
            this.updateMovePageButton();

            // In link mode, link creation mode is switched on again after every spread change.
            if (this.startMode == ConstMembers.StartMode.LinkMode && this.MenuControl != null)
            {
                this.MenuControl.SetLinkCreateMode();
            }
            return true;
        }

        /// <summary>
        /// 表示中の見開きの書き込みと、リンクのブラインドの状態を保存します。
        /// </summary>
        private void saveNowPageObject()
        {
            // Nothing is saved before the first spread, before the loader is ready, or in
            // read-only mode.
            if (!this.isFlashLoaded || this.nowSpreadNo == 0 || this.readOnly)
            {
                return;
            }
            // The loader returns the spread's writings as a string; an empty reply leaves
            // objectDataDocument unchanged.
            string saveData = this.uCFlashControl.CallFunction("SavePresenObjectData");
            if (!string.IsNullOrEmpty(saveData))
            {
                Common.Xml.Save.PresenObject(this.objectDataDocument, saveData);
            }
            // The link document is written back only in presentation mode, and only when both the
            // document and its path exist.
            if (this.startMode == ConstMembers.StartMode.PresentationMode && this.pageLinkDocument != null && !string.IsNullOrEmpty(this.linkXmlPath))
            {
                Common.Xml.Document.Save(this.pageLinkDocument, this.linkXmlPath);
            }
        }

        /// <summary>
        /// 見開きのリンク情報を読み込みます。
        /// リンク作成モードは書籍のリンクフォルダ、プレゼンテーションモードは他書籍のリンクと合わせた一時ファイルを使います。
        /// </summary>
        private void loadLinkData(string linkXmlName)
        {
            // A new document is created on every call; it is then loaded from file below, or set
            // to null when there is no usable file.
            this.pageLinkDocument = new XmlDocument();
            if (this.startMode == ConstMembers.StartMode.LinkMode)
            {
                // Link mode uses the book's own link folder. A missing file is created empty at
                // once, and that new document is kept without being loaded.
                this.linkXmlPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, this.BookSettingData.LinkDirectoryPath, linkXmlName);
                if (!string.IsNullOrEmpty(this.linkXmlPath) && !File.Exists(this.linkXmlPath))
                {
                    if (!LinkEditor.CreateLinkXml(this.linkXmlPath, this.pageLinkDocument))
                    {
                        // If creation fails, the document becomes null, but linkXmlPath keeps the
                        // path.
                        this.pageLinkDocument = null;
                    }
                    return;
                }
            }
            else
            {
                // Presentation mode uses the temporary link folder; a missing file is passed to
                // mergeLinkData.
                this.linkXmlPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, this.BookSettingData.LinkTempDirectoryPath, linkXmlName);
                // 結合するリンクがない場合もパスは残す（リンクを作成した時にファイルを作る）
                string mergeLinkXmlPath = this.linkXmlPath;
                if (!string.IsNullOrEmpty(this.linkXmlPath) && !File.Exists(this.linkXmlPath))
                {
                    // mergeLinkData receives a copy, so linkXmlPath stays the same whatever it
                    // changes.
                    this.mergeLinkData(linkXmlName, ref mergeLinkXmlPath);
                }
            }

            // When no file exists yet, the document is null while linkXmlPath is kept, which lets
            // inputLinkWindow_EditItem create the file later.
            if (string.IsNullOrEmpty(this.linkXmlPath) || !File.Exists(this.linkXmlPath))
            {
                this.pageLinkDocument = null;
                return;
            }
            try
            {
                // Only XmlException is caught below, leaving the document null; any other load
                // error passes to the caller.
                this.pageLinkDocument.Load(this.linkXmlPath);
            }
            catch (XmlException ex)
            {
                MessageBoxEx.Show(this, "リンクデータ読み込み時にエラーが発生しました。\n\nリンクデータのファイルのデータが正しいXML形式でない可能性があります。\n\n【エラー詳細】\n" + ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                this.pageLinkDocument = null;
            }
        }

        /// <summary>
        /// 見開きの書き込み（全クラス共通の書き込みを含む）をFlashへ渡します。
        /// </summary>
        private void sendObjectData(int pageNo)
        {
            // Pages are keyed by their pageno attribute; for example, page 12 selects
            // /presentation/page[@pageno='12'].
            string selectNode = "/presentation/page[@pageno='" + pageNo + "']";
            XmlNode pageNode = this.objectDataDocument.SelectSingleNode(selectNode);
            XmlNode commonNode = null;
            // All-class writings are added only when the open class is not the common class
            // itself, so the same writings are not sent twice.
            if (this.commonObjectDataDoc != null && this.BookSettingData.SelectClassDirectoryName != ConstMembers.SystemDefaultValueList.ClassCommonDirectoryName)
            {
                commonNode = this.commonObjectDataDoc.SelectSingleNode(selectNode);
            }

            // エミュレーション実行モードは共通の書き込みを別の引数で渡す
            if (this.uCFlashControl.EmulationExecutionMode)
            {
                // Emulation mode receives class and common writings as two separate arguments,
                // each an empty string when absent.
                this.uCFlashControl.CallFunction("CatchPresenObjectData", pageNode != null ? pageNode.OuterXml : "", commonNode != null ? commonNode.OuterXml : "");
                return;
            }

            string objectData = pageNode != null ? pageNode.OuterXml : "";
            if (commonNode != null)
            {
                // 共通の書き込みに印を付け、その後ろにクラスの書き込みを加える
                var mergeDocument = new XmlDocument();
                // ImportNode copies the common page deeply into a new document, so marking the
                // copy leaves commonObjectDataDoc unchanged; the merged root keeps the common
                // page's attributes.
                var mergePage = mergeDocument.AppendChild(mergeDocument.ImportNode(commonNode, true));
                foreach (XmlNode item in mergePage.ChildNodes)
                {
                    var element = item as XmlElement;
                    if (element != null)
                    {
                        element.SetAttribute("common", "True");
                    }
                }
                if (pageNode != null)
                {
                    // Only item children of the class page are copied. For example, 2 common items
                    // plus 3 class items give one page node with 5 children, the first 2 marked
                    // common.
                    foreach (XmlNode item in pageNode.SelectNodes("item"))
                    {
                        mergePage.AppendChild(mergeDocument.ImportNode(item, true));
                    }
                }
                objectData = mergePage.OuterXml;
            }
            this.uCFlashControl.CallFunction("CatchPresenObjectData", objectData);
        }

        /// <summary>
        /// 前後の見開きがあるかでページ移動ボタンの有効状態を切り替えます。
        /// </summary>
        private void updateMovePageButton()
        {
            // existsSpread treats lookup errors as absent, so spread 0, or a spread past the end,
            // disables the matching button.
            bool canBack = this.existsSpread(this.nowSpreadNo - 1);
            bool canForward = this.existsSpread(this.nowSpreadNo + 1);
            if (this.ChangeMenuPanelLeft != null)
            {
                // Each button's Tag must hold an integer, because int.Parse throws otherwise. A
                // positive Tag means the button moves forward, so it follows canForward whichever
                // side it sits on.
                this.ChangeMenuPanelLeft.buttonPrevious.IsEnabled = int.Parse(this.ChangeMenuPanelLeft.buttonPrevious.Tag.ToString()) > 0 ? canForward : canBack;
            }
            if (this.ChangeMenuPanelRight != null)
            {
                this.ChangeMenuPanelRight.buttonNext.IsEnabled = int.Parse(this.ChangeMenuPanelRight.buttonNext.Tag.ToString()) > 0 ? canForward : canBack;
            }
        }

        private bool existsSpread(int spreadNo)
        {
            try
            {
                // A non-null element list from the file list means the spread exists.
                return PaperPage.GetPageElementsFromSpreadNo(this.BookSettingData.FileListDocument, spreadNo) != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 起動モードに合わせてメニューを設定します。
        /// </summary>
        private void setMenuStatus()
        {
            if (this.MenuControl == null)
            {
                return;
            }
            // Link mode keeps the printout button, and in read-only link mode the link panel is
            // disabled; all other modes hide the printout button.
            if (this.startMode == ConstMembers.StartMode.LinkMode)
            {
                // 読込専用の場合はリンクを編集できないようにする
                if (this.readOnly)
                {
                    this.MenuControl.EnableControlFromName("stackPanelLink", false);
                }
            }
            else
            {
                this.MenuControl.VisibleControlFromName("buttonPrintOut", Visibility.Collapsed);
            }
        }

        /// <summary>
        /// 読込専用の表示にします。
        /// </summary>
        private void ReadOnlyMode()
        {
            if (this.MenuControl != null)
            {
                this.MenuControl.ReadOnlyMode(true);
            }
            // TryFindResource returns null when the style is absent, and the menu border then
            // keeps its current style.
            var menuStyle = this.TryFindResource("BorderReadOnlyMenuStyle") as Style;
            if (menuStyle != null)
            {
                this.borderMenu.Style = menuStyle;
            }
            UCMenuControl.SetReadOnlyStyles(this, true);
        }
        #endregion
    }
}
