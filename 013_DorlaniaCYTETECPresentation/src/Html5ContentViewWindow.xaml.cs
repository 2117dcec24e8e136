/*
 * Shows an HTML5 page in a WebBrowser and keeps an Html5CanvasViewWindow overlay, owned by this
 * window, placed exactly over the content border so ink and blinds line up with the page. Size,
 * move and state events all go through FitCanvasViewToContentBrowser. On request it recomputes the
 * aspect-keeping blanks, then copies the border's screen position and size onto the overlay. Menu
 * commands arrive as mode strings in ExecuteFunction, which either calls page script through the
 * shared JS helpers or acts locally (overlay visibility, capture, capture frame, side-by-side
 * layout). Closing saves the overlay's current writings first, then tears down the script bridge,
 * overlay and browser.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml;
using Dorlania.CYTETEC.Presentation.Common.Export;
using Dorlania.CYTETEC.Presentation.Common.Object;
using Dorlania.CYTETEC.Presentation.Webviewer5;
using Html5ModeList = Dorlania.CYTETEC.Common.Html5.ConstMembers.Html5ModeList;
using JSGlobalMethod = Dorlania.CYTETEC.Presentation.Common.JS.GlobalMethod;
using JSConstMembers = Dorlania.CYTETEC.Presentation.Common.JS.ConstMembers;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// Html5ContentViewWindow.xaml の相互作用ロジック
    /// HTML5コンテンツをブラウザに表示し、その上に書き込み用のHtml5CanvasViewWindowを重ねる
    /// </summary>
    public partial class Html5ContentViewWindow : Window
    {
        #region フィールド

        /// <summary>
        /// 下部のスライドメニューの表示状態（null:設定の既定値に従う）
        /// </summary>
        public static bool? IsBottomSlideMenuShowing = null;

        /// <summary>
        /// 読み込みに失敗した場合はtrue
        /// </summary>
        public bool isError = false;

        /// <summary>
        /// デジタル教科書データ情報
        /// </summary>
        public BookSettingData bookSettingData;

        /// <summary>
        /// 表示しているHTML5コンテンツのパス
        /// </summary>
        public string Html5FilePath { get; private set; }

        /// <summary>
        /// 書き込み用のウィンドウ
        /// </summary>
        public Html5CanvasViewWindow CanvasViewWindow { get; private set; }

        /// <summary>
        /// 開いたウィンドウ
        /// </summary>
        public PresenTemplateWindow OpenOwner;

        /// <summary>
        /// メニュー
        /// </summary>
        public UCHtml5MenuCommonControl MenuControl;

        /// <summary>
        /// メニューを格納しているボーダー
        /// </summary>
        public Border MenuBorder;

        /// <summary>
        /// メニュー切替パネル
        /// </summary>
        public UCChangeHtml5MenuPanelControl ChangeHtml5MenuPanelLeft;
        /// <summary>
        /// Right-hand counterpart of the left panel. applyContentsSettings and Window_Loaded use
        /// it, but AdjustOptionWindow measures only from the left one.
        /// </summary>
        public UCChangeHtml5MenuPanelControl ChangeHtml5MenuPanelRight;

        /// <summary>
        /// メニューが左側にあるかどうか
        /// </summary>
        public bool MenuLeftPosition = true;

        /// <summary>
        /// 余白の再計算が必要な場合はtrue
        /// </summary>
        public bool IsNeedBlankLayoutChange = false;

        /// <summary>
        /// コンテンツの表示倍率（％）
        /// </summary>
        public int ZoomRatio = Html5ModeList.MinZoomRatio;

        /// <summary>
        /// 設定ウィンドウのタイトル
        /// </summary>
        public string menuTitle = "【コンテンツ】";

        /// <summary>
        /// 読込専用（書き込みを保存しない）
        /// </summary>
        public bool IsReadOnly { get; private set; }

        /// <summary>
        /// このウィンドウを開いた時に閉じるウィンドウ
        /// </summary>
        private Window closeElementWindow;

        /// <summary>
        /// 開いているキャプチャ範囲の枠（開いていなければnull）
        /// </summary>
        private CaptureRegionFrameDialog captureRegionFrameDialog;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="presenWindow">開いたプレゼンウィンドウ</param>
        /// <param name="bookSettingData">システム設定情報</param>
        /// <param name="html5FilePath">HTML5コンテンツのパス</param>
        /// <param name="closeElementWindow">開いた時に閉じるウィンドウ</param>
        /// <param name="title">タイトル</param>
        /// <param name="isReadOnly">読込専用</param>
        /// <param name="targetLinkListElement">リンク情報</param>
        public Html5ContentViewWindow(PresenTemplateWindow presenWindow, BookSettingData bookSettingData, string html5FilePath, object closeElementWindow, string title, bool isReadOnly, XmlElement targetLinkListElement)
        {
            InitializeComponent();

            this.OpenOwner = presenWindow;
            this.bookSettingData = bookSettingData;
            this.Html5FilePath = html5FilePath;
            // Anything that is not a Window is stored as null and so is never closed in
            // Window_Loaded.
            this.closeElementWindow = closeElementWindow as Window;
            this.IsReadOnly = isReadOnly;

            this.MenuControl = this.UCSubHtml5MenuItem;
            this.MenuBorder = this.borderMenu;
            this.ChangeHtml5MenuPanelLeft = this.UCChangeHtml5MenuLeft;
            this.ChangeHtml5MenuPanelRight = this.UCChangeHtml5MenuRight;

            // An empty title falls back to the file name without extension. Read-only windows get
            // a notice appended.
            this.Title = !string.IsNullOrEmpty(title) ? title : Path.GetFileNameWithoutExtension(html5FilePath);
            if (isReadOnly)
            {
                this.Title = this.Title + "＊この画面への書き込みは保存されません＊";
            }

            // With no file, isError is set and construction stops before the menu settings,
            // overlay and browser are set up, so CanvasViewWindow stays null.
            if (string.IsNullOrEmpty(html5FilePath) || !File.Exists(html5FilePath))
            {
                this.isError = true;
                return;
            }

            this.applyContentsSettings();

            // Once HideSlideMenu or the show button has set the static flag, it overrides the
            // configured default for every later window.
            if (!(IsBottomSlideMenuShowing ?? InitializePresentation.IsBottomSlideMenuOpen))
            {
                this.UCCaptureItem.Visibility = Visibility.Collapsed;
                this.buttonShowSlideMenu.Visibility = Visibility.Visible;
            }

            // The overlay is created here but shown only in Window_Loaded, where this window
            // becomes its owner.
            this.CanvasViewWindow = new Html5CanvasViewWindow(this);

            JSGlobalMethod.BrowserDefaultSetting(this.webBrowser);
            // The script bridge is attached before Navigate, so it is in place when the page
            // starts loading.
            this.webBrowser.ObjectForScripting = new JavascriptConnector(this);
            this.webBrowser.Navigate(new Uri(html5FilePath));
        }

        /// <summary>
        /// コンテンツ設定（sconfig\settings.xml）のボタンの表示・有効状態をメニューに反映する
        /// </summary>
        private void applyContentsSettings()
        {
            // Reads the settings file in the content folder's sconfig subfolder. Each named item
            // is looked up in all three menus, and every button with that name gets the item's
            // visibility and enabled state. Names with no button are skipped.
            string settingsPath = Path.Combine(Path.GetDirectoryName(this.Html5FilePath), Html5ModeList.SconfigFolderName, Html5ModeList.ContentsSettingsXml);
            var settings = new Html5ContentsSettings(settingsPath);
            foreach (SettingHtml5Item item in settings.items)
            {
                if (string.IsNullOrEmpty(item.Name))
                {
                    continue;
                }
                foreach (FrameworkElement menu in new FrameworkElement[] { this.UCSubHtml5MenuItem, this.UCChangeHtml5MenuLeft, this.UCChangeHtml5MenuRight })
                {
                    var button = menu.FindName(item.Name) as Button;
                    if (button != null)
                    {
                        button.Visibility = item.VisibleStatus;
                        button.IsEnabled = item.IsEnable;
                    }
                }
            }
        }

        #region ウィンドウイベント

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Owning the overlay keeps it in front of this window, and WPF minimizes owned windows
            // along with their owner.
            this.CanvasViewWindow.Owner = this;
            this.CanvasViewWindow.Show();

            // メニューの位置は開いたウィンドウ（なければ設定）に合わせる
            bool isMenuRight = (this.OpenOwner != null) ? !this.OpenOwner.MenuLeftPosition : InitializePresentation.MenuBarPosition == "Right";
            // MenuLeftPosition starts true, so a single ChangeMenuPosition call moves the menu to
            // the right.
            if (isMenuRight)
            {
                this.ChangeMenuPosition(this.UCChangeHtml5MenuRight.gridOpenMenu, true);
            }

            // Forces a blank recompute and places the overlay now that it is loaded and shown.
            this.FitCanvasViewToContentBrowser(true);

            if (this.closeElementWindow != null)
            {
                // The window being replaced is closed only after this one is up, then forgotten so
                // it is not closed twice.
                this.closeElementWindow.Close();
                this.closeElementWindow = null;
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (this.CanvasViewWindow != null)
            {
                // Saving happens in Closing, while the overlay still exists, into the subfolder
                // last passed to ReadWritings.
                this.CanvasViewWindow.SaveNowWritings();
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The script bridge is disconnected before the browser is disposed. The overlay is
            // closed, and the opener is brought back to the front.
            var connector = this.webBrowser.ObjectForScripting as JavascriptConnector;
            if (connector != null)
            {
                connector.Disconnected();
            }
            if (this.CanvasViewWindow != null)
            {
                this.CanvasViewWindow.Close();
            }
            this.webBrowser.Dispose();

            if (this.OpenOwner != null)
            {
                this.OpenOwner.Activate();
            }
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // A move keeps the size, so blanks are not recomputed; the overlay and any settings
            // window just follow.
            this.FitCanvasViewToContentBrowser(false);
            this.AdjustOptionWindow();
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (this.CanvasViewWindow != null && this.CanvasViewWindow.IsLoaded)
            {
                // The overlay is a separate window, so it is hidden while this one is minimized
                // and shown again in other states.
                this.CanvasViewWindow.Visibility = (this.WindowState == WindowState.Minimized) ? Visibility.Hidden : Visibility.Visible;
            }
            this.FitCanvasViewToContentBrowser(false);
        }

        private void dockPanelContent_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A size change of the content panel changes the blanks, so they are recomputed before
            // the overlay is placed.
            this.FitCanvasViewToContentBrowser(true);
            this.AdjustOptionWindow();
        }

        private void webBrowser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            // Once the page has loaded, the overlay is placed again without recomputing blanks.
            this.FitCanvasViewToContentBrowser(false);
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion

        #region 配置

        /// <summary>
        /// 余白を既定の大きさに戻します
        /// </summary>
        /// <param name="isLayoutChange">次の配置で余白を計算し直す場合はtrue</param>
        public void SetDefalutBlank(bool isLayoutChange)
        {
            this.TopBlankBorder.Height = Html5ModeList.DefaultBlankHeight;
            this.LeftBlankBorder.Width = Html5ModeList.DefaultBlankWidth;
            // When set, the next FitCanvasViewToContentBrowser call recomputes the blanks even if
            // it is not asked to.
            if (isLayoutChange)
            {
                this.IsNeedBlankLayoutChange = true;
            }
        }

        /// <summary>
        /// コンテンツの縦横比（1024:648）を保つように余白とブラウザの大きさを決めます
        /// </summary>
        private void updateBlank()
        {
            double width = this.dockPanelContent.ActualWidth;
            double height = this.dockPanelContent.ActualHeight;
            // A panel with no size yet leaves the blanks unchanged.
            if (width <= 0 || height <= 0)
            {
                return;
            }

            // Fits the largest box of the content ratio into the panel and splits the rest between
            // left and top blanks, never below the default blanks. With a ratio of 2 and a 1000 by
            // 400 panel, contentWidth = min(1000, 800) = 800 and contentHeight = 400. The left
            // blank is max(default, 100) and the top blank is max(default, 0).
            double ratio = Html5ModeList.DefaultContentsWidth / Html5ModeList.DefaultContentsHeight;
            double contentWidth = Math.Min(width, height * ratio);
            double contentHeight = contentWidth / ratio;

            this.LeftBlankBorder.Width = Math.Max(Html5ModeList.DefaultBlankWidth, (width - contentWidth) / 2);
            this.TopBlankBorder.Height = Math.Max(Html5ModeList.DefaultBlankHeight, (height - contentHeight) / 2);
            // The content box is clipped to the space left after the blanks and floored at 0. If
            // the default blanks exceed the free space, the content shrinks rather than overflows.
            this.borderContent.Width = Math.Max(0, Math.Min(contentWidth, width - this.LeftBlankBorder.Width));
            this.borderContent.Height = Math.Max(0, Math.Min(contentHeight, height - this.TopBlankBorder.Height));
        }

        /// <summary>
        /// 書き込み用ウィンドウをブラウザの上に合わせます
        /// </summary>
        /// <param name="isBlankChange">余白を計算し直す場合はtrue</param>
        public void FitCanvasViewToContentBrowser(bool isBlankChange)
        {
            if (isBlankChange || this.IsNeedBlankLayoutChange)
            {
                // UpdateLayout runs before the border is measured, so its position and actual size
                // reflect the new blanks. The pending flag is cleared either way.
                this.updateBlank();
                this.UpdateLayout();
                this.IsNeedBlankLayoutChange = false;
            }

            // Placing is skipped until the overlay is loaded and while this window is not visible.
            // A pending blank change above has already been applied.
            if (this.CanvasViewWindow == null || !this.CanvasViewWindow.IsLoaded || !this.IsVisible)
            {
                return;
            }

            // The border's screen origin is multiplied by SystemDpiScale for Left and Top. Width
            // and Height copy the border's ActualWidth and ActualHeight unscaled.
            Point point = this.borderContent.PointToScreen(new Point(0, 0));
            this.CanvasViewWindow.Left = point.X * InitializePresentation.SystemDpiScale;
            this.CanvasViewWindow.Top = point.Y * InitializePresentation.SystemDpiScale;
            this.CanvasViewWindow.Width = this.borderContent.ActualWidth;
            this.CanvasViewWindow.Height = this.borderContent.ActualHeight;
        }

        /// <summary>
        /// 開いている設定ウィンドウの位置をメニューに合わせます
        /// </summary>
        public void AdjustOptionWindow()
        {
            // Does nothing unless a settings window is open, this window is visible and the menu
            // border exists.
            SettingWindow openedSettingWindow = this.findSettingWindow();
            if (openedSettingWindow == null || !this.IsVisible || this.MenuBorder == null)
            {
                return;
            }

            Point point = this.ChangeHtml5MenuPanelLeft.PointToScreen(new Point(0, 0));
            double left = this.Left;
            // When maximized, Left still holds the restored position. The left edge is therefore
            // derived from the working area instead: scaled working X plus half of the scaled
            // working width minus this window's ActualWidth.
            if (this.WindowState == WindowState.Maximized)
            {
                left = System.Windows.Forms.SystemInformation.WorkingArea.X * InitializePresentation.SystemDpiScale
                    + (System.Windows.Forms.SystemInformation.WorkingArea.Width * InitializePresentation.SystemDpiScale - this.ActualWidth) / 2;
            }

            // The settings window sits 10 below the top of the left menu panel, using the same
            // scale as the overlay.
            openedSettingWindow.Top = (point.Y + 10) * InitializePresentation.SystemDpiScale;
            // With the menu on the left, the settings window aligns to this window's left edge
            // plus the frame border. Otherwise its right edge aligns to this window's right edge
            // minus the frame border.
            if (this.MenuLeftPosition)
            {
                openedSettingWindow.Left = left + System.Windows.Forms.SystemInformation.FrameBorderSize.Width;
            }
            else
            {
                openedSettingWindow.Left = left + this.ActualWidth - openedSettingWindow.ActualWidth - System.Windows.Forms.SystemInformation.FrameBorderSize.Width;
            }
        }

        private SettingWindow findSettingWindow()
        {
            // Returns the first SettingWindow owned by this window, else the first owned by the
            // overlay, else null.
            foreach (Window window in this.OwnedWindows)
            {
                if (window is SettingWindow)
                {
                    return (SettingWindow)window;
                }
            }
            if (this.CanvasViewWindow != null)
            {
                foreach (Window window in this.CanvasViewWindow.OwnedWindows)
                {
                    if (window is SettingWindow)
                    {
                        return (SettingWindow)window;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// メニューの表示・非表示を切り替えます（targetGridは使わない）
        /// </summary>
        public void ChangeMenuOpenStatus(Grid targetGrid)
        {
            if (this.MenuBorder != null)
            {
                // Visible becomes Collapsed; any other state, including Hidden, becomes Visible.
                this.MenuBorder.Visibility = (this.MenuBorder.Visibility == Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// メニューを反対側へ移します
        /// </summary>
        public void ChangeMenuPosition(Grid targetGrid, bool isOpen = true)
        {
            // Ignored while the window is not visible or there is no menu border.
            if (!this.IsVisible || this.MenuBorder == null)
            {
                return;
            }

            // The dock side is chosen from the current position before the flag flips, so each
            // call moves the menu to the opposite side.
            DockPanel.SetDock(this.MenuBorder, this.MenuLeftPosition ? Dock.Right : Dock.Left);
            this.MenuLeftPosition = !this.MenuLeftPosition;

            // isOpen forces a collapsed menu to show after the move, and UpdateLayout applies the
            // new arrangement at once.
            if (isOpen && this.MenuBorder.Visibility == Visibility.Collapsed)
            {
                this.MenuBorder.Visibility = Visibility.Visible;
            }
            this.UpdateLayout();
        }

        #endregion

        #region スライドメニュー

        /// <summary>
        /// 下部のスライドメニューを隠します
        /// </summary>
        public void HideSlideMenu()
        {
            this.UCCaptureItem.Visibility = Visibility.Collapsed;
            this.buttonShowSlideMenu.Visibility = Visibility.Visible;
            // Kept in the static flag, so windows opened later start with the same choice.
            IsBottomSlideMenuShowing = false;
        }

        private void buttonShowSlideMenu_Click(object sender, RoutedEventArgs e)
        {
            this.UCCaptureItem.Visibility = Visibility.Visible;
            this.buttonShowSlideMenu.Visibility = Visibility.Collapsed;
            IsBottomSlideMenuShowing = true;
        }

        #endregion

        #region 機能

        /// <summary>
        /// メニューの機能を実行します
        /// </summary>
        /// <param name="mode">機能（Html5ModeListの値、"Side"）</param>
        public void ExecuteFunction(string mode)
        {
            switch (mode)
            {
                case Html5ModeList.ZoomIn:
                    // The ratio is clamped. From within one step of MaxZoomRatio, a zoom in stops
                    // at the maximum, and zoom out does the same at MinZoomRatio.
                    this.ZoomRatio = Math.Min(Html5ModeList.MaxZoomRatio, this.ZoomRatio + Html5ModeList.ZoomPerStep);
                    // The overlay drops to NoMode, so it takes no ink while the page zooms. The
                    // zoom cursor's path, converted for JavaScript, goes along with the script
                    // call.
                    this.CanvasViewWindow.SetModeNow(Html5ModeList.NoMode);
                    JSGlobalMethod.InvokeScript(this.webBrowser, JSConstMembers.ScriptName.ZoomIn,
                        JSGlobalMethod.ConvertPathForJS(Path.Combine(JSGlobalMethod.GetCursorPath(), JSConstMembers.Cursor.ZoomIn)));
                    break;
                case Html5ModeList.ZoomOut:
                    this.ZoomRatio = Math.Max(Html5ModeList.MinZoomRatio, this.ZoomRatio - Html5ModeList.ZoomPerStep);
                    this.CanvasViewWindow.SetModeNow(Html5ModeList.NoMode);
                    JSGlobalMethod.InvokeScript(this.webBrowser, JSConstMembers.ScriptName.ZoomOut,
                        JSGlobalMethod.ConvertPathForJS(Path.Combine(JSGlobalMethod.GetCursorPath(), JSConstMembers.Cursor.ZoomOut)));
                    break;
                case Html5ModeList.ZoomInPart:
                    // Partial zoom leaves ZoomRatio as it is.
                    this.CanvasViewWindow.SetModeNow(Html5ModeList.NoMode);
                    JSGlobalMethod.InvokeScript(this.webBrowser, JSConstMembers.ScriptName.ZoomInPart);
                    break;
                case Html5ModeList.ZoomDefault:
                    // Resets the ratio to the minimum but leaves the overlay mode unchanged.
                    this.ZoomRatio = Html5ModeList.MinZoomRatio;
                    JSGlobalMethod.InvokeScript(this.webBrowser, JSConstMembers.ScriptName.ZoomDefault);
                    break;
                case Html5ModeList.GrabMode:
                    this.CanvasViewWindow.SetModeNow(Html5ModeList.NoMode);
                    JSGlobalMethod.InvokeScript(this.webBrowser, JSConstMembers.ScriptName.GrabMode,
                        JSGlobalMethod.ConvertPathForJS(Path.Combine(JSGlobalMethod.GetCursorPath(), JSConstMembers.Cursor.Hand)));
                    break;
                case Html5ModeList.NoMode:
                    // Clears the overlay mode and tells the page to leave zoom mode.
                    this.CanvasViewWindow.SetModeNow(Html5ModeList.NoMode);
                    JSGlobalMethod.InvokeScript(this.webBrowser, JSConstMembers.ScriptName.ExitZoomMode);
                    break;
                case Html5ModeList.VisualVisible:
                    // Hides or shows the whole overlay from the menu flag. Strokes and blinds are
                    // kept while it is hidden.
                    this.CanvasViewWindow.Visibility = this.MenuControl.VisualVisible ? Visibility.Visible : Visibility.Hidden;
                    break;
                case Html5ModeList.ChangeGlobalColorMode:
                    JSGlobalMethod.InvokeScript(this.webBrowser, JSConstMembers.ScriptName.Invert);
                    break;
                case Html5ModeList.ContentsCaptureMode:
                    this.capture();
                    break;
                case Html5ModeList.CaptureRegionFrameSetting:
                    this.changeCaptureRegionFrame();
                    break;
                // Mode strings that match no case are ignored.
                case "Side":
                    this.side();
                    break;
            }
        }

        /// <summary>
        /// 表示中のコンテンツのキャプチャ画像（保存と一覧）を扱う ContentsScene を作ります。
        /// ContentsScene は「ルート-コンテンツのフォルダ名」に保存するので、ルートは Captures の中（書籍ID）
        /// </summary>
        public ContentsScene CreateContentsScene()
        {
            // Captures go into a folder named by the book ID under the captures folder. The
            // content path is passed along with it.
            return new ContentsScene(Path.Combine(this.bookSettingData.SaveCapturesDirectoryPath, this.bookSettingData.BookId), this.Html5FilePath);
        }

        /// <summary>
        /// 表示中のコンテンツ部分（キャプチャ範囲の枠が開いていれば枠の内側）をキャプチャ画像として保存します
        /// </summary>
        private void capture()
        {
            var scene = this.CreateContentsScene();
            // Uses the frame's inner grid when the capture frame is open, otherwise the content
            // border.
            FrameworkElement region = (this.captureRegionFrameDialog != null) ? (FrameworkElement)this.captureRegionFrameDialog.gridRegion : this.borderContent;
            Point point = region.PointToScreen(new Point(0, 0));
            Point corner = region.PointToScreen(new Point(region.ActualWidth, region.ActualHeight));
            // The size comes from two screen points, so it is in screen pixels and truncated.
            // Corners (100,50) and (1124.6,698.2) give 1024 by 648.
            scene.Capture(point, (int)(corner.X - point.X), (int)(corner.Y - point.Y));
            // Refreshes the capture count shown in the slide menu from the scene.
            this.UCCaptureItem.textBlockPictureCount.Text = scene.CaptureCount.ToString();
        }

        /// <summary>
        /// キャプチャ範囲の枠を開きます（開いていれば閉じます）
        /// </summary>
        private void changeCaptureRegionFrame()
        {
            // A second call closes the open frame, and its Closed handler then clears the field.
            if (this.captureRegionFrameDialog != null)
            {
                this.captureRegionFrameDialog.Close();
                return;
            }

            this.captureRegionFrameDialog = new CaptureRegionFrameDialog();
            // 書き込み用ウィンドウより前に出すため、その子ウィンドウにする
            this.captureRegionFrameDialog.Owner = this.CanvasViewWindow;
            // Clearing the field on Closed, however the frame gets closed, lets the next call open
            // a new one.
            this.captureRegionFrameDialog.Closed += (sender, e) => this.captureRegionFrameDialog = null;
            this.captureRegionFrameDialog.Show();
        }

        /// <summary>
        /// 開いたウィンドウと画面を左右に分けて表示します
        /// </summary>
        private void side()
        {
            if (this.OpenOwner == null)
            {
                // Without an opener nothing is moved.
                return;
            }

            // Splits the screen in halves. With ScreenWidth 1920, each window is 960 wide and
            // ScreenHeight tall. The opener sits at LeftMargin and this window at 960 plus
            // LeftMargin, both at TopMargin.
            this.OpenOwner.Width = InitializePresentation.ScreenWidth / 2;
            this.OpenOwner.Height = InitializePresentation.ScreenHeight;
            this.OpenOwner.Left = InitializePresentation.LeftMargin;
            this.OpenOwner.Top = InitializePresentation.TopMargin;
            this.OpenOwner.CloseSideMenu();

            this.Width = InitializePresentation.ScreenWidth / 2;
            this.Height = InitializePresentation.ScreenHeight;
            this.Left = (InitializePresentation.ScreenWidth / 2) + InitializePresentation.LeftMargin;
            this.Top = InitializePresentation.TopMargin;

            // Both windows are set to Normal after their bounds, so a maximized window takes the
            // new size.
            this.OpenOwner.WindowState = WindowState.Normal;
            this.WindowState = WindowState.Normal;
        }

        /// <summary>
        /// 教材ウィンドウが閉じられた時（PresenTemplateWindow.OpenMaterialで無効にしたボタンを戻す）
        /// </summary>
        public void materialWindow_Closed(object sender, EventArgs e)
        {
            this.UCCaptureItem.IsEnabled = true;
            this.buttonShowSlideMenu.IsEnabled = true;
        }

        /// <summary>
        /// 設定ウィンドウが閉じられた時（ControlMethod.CreateSettingWindowで無効にしたメニューを戻す）
        /// </summary>
        public void openedSettingWindow_Closed(object sender, EventArgs e)
        {
            // Turns the menu panel and the four capture buttons back on, drops any drawing mode,
            // and returns focus to this window.
            ControlMethod.ChangeEnableMenu(false, true, this.UCSubHtml5MenuItem.stackpanelMenuPanel);
            ControlMethod.ChangeEnableStatus(true, this.UCCaptureItem.buttonFrameSet, this.UCCaptureItem.buttonScreenCaptureList, this.UCCaptureItem.buttonRecommend, this.UCCaptureItem.buttonSlideMenuHide);
            if (this.CanvasViewWindow != null)
            {
                this.CanvasViewWindow.SetModeNow(Html5ModeList.NoMode);
            }
            this.Activate();
        }

        #endregion
    }
}
