/*
 * Routes clicks from the HTML5 content-view menus to the Html5ContentViewWindow that hosts them.
 * Every handler first resolves that window through getOwner, which records the hosting window the
 * first time one is found and then keeps returning it; if none is found, the handler does nothing.
 * Drawing tools open a mode-specific settings window through ControlMethod.CreateSettingWindow,
 * and view actions pass an Html5ModeList value or a string to the window's ExecuteFunction. The
 * remaining buttons open materials, the my-collection add dialog or the capture list.
 * ChangeVisualVisubleIcon keeps the VisualVisible flag and its two icons in step.
 */
using System.Windows;
using System.Windows.Controls;
using Dorlania.CYTETEC.Presentation.Common.Object;
using Html5ModeList = Dorlania.CYTETEC.Common.Html5.ConstMembers.Html5ModeList;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// HTML5コンテンツ表示ウィンドウのメニュー（UCSubHtml5Menu / UCBottomSlideMenu / UCHtml5*）の基底クラスです。
    /// 各ボタンは親ウィンドウ（OwnerContentViewWindow）の機能を呼び出します。
    /// </summary>
    public class UCHtml5MenuCommonControl : UserControl
    {
        #region フィールド
        /// <summary>
        /// ツールボタンを格納しているパネル
        /// </summary>
        public StackPanel MenuPanel;

        /// <summary>
        /// 書き込み表示中のアイコン
        /// </summary>
        protected Image visualVisibleImage;

        /// <summary>
        /// 書き込み非表示中のアイコン
        /// </summary>
        protected Image visualHiddenImage;

        /// <summary>
        /// 書き込みの表示状態
        /// </summary>
        public bool VisualVisible = true;
        #endregion

        /// <summary>
        /// メニューを配置しているHTML5コンテンツ表示ウィンドウ
        /// </summary>
        public Html5ContentViewWindow OwnerContentViewWindow { get; private set; }

        /// <summary>
        /// メニューを配置しているウィンドウを設定します（最初の1回だけ設定されます）。
        /// </summary>
        public void SetOwnerContentViewWindow(Html5ContentViewWindow contentViewWindow)
        {
            // Only the first non-null window is kept. Later calls, including every call from
            // getOwner, leave it unchanged, so passing null before a window is known simply keeps
            // it unset and a later call can still set it.
            if (this.OwnerContentViewWindow == null)
            {
                this.OwnerContentViewWindow = contentViewWindow;
            }
        }

        /// <summary>
        /// 書き込みの表示・非表示アイコンを切り替えます。
        /// </summary>
        public void ChangeVisualVisubleIcon(bool isVisible)
        {
            // The flag is updated even when the icons are not assigned, so the toggle in
            // buttonVisual_Click stays consistent in derived menus that have no icons.
            this.VisualVisible = isVisible;
            // Both images must be present; a derived menu that supplies only one gets no icon
            // change. When both exist, exactly one is shown: true shows the visible icon and
            // collapses the hidden one, and false does the reverse.
            if (this.visualVisibleImage != null && this.visualHiddenImage != null)
            {
                this.visualVisibleImage.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
                this.visualHiddenImage.Visibility = isVisible ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// 親ウィンドウを取得します（未設定の場合はここで設定します）。
        /// </summary>
        private Html5ContentViewWindow getOwner()
        {
            // Window.GetWindow gives null while the control is not in a window, and the as-cast
            // gives null for any other window type. Because SetOwnerContentViewWindow ignores the
            // argument once an owner is set, the first window resolved here stays for every later
            // click.
            this.SetOwnerContentViewWindow(Window.GetWindow(this) as Html5ContentViewWindow);
            return this.OwnerContentViewWindow;
        }

        /// <summary>
        /// 書き込みモードの設定ウィンドウを開きます。
        /// </summary>
        internal static void OpenSettingWindow(Html5ContentViewWindow contentViewWindow, string mode)
        {
            if (contentViewWindow == null)
            {
                return;
            }
            // A null result from CreateSettingWindow is skipped, so nothing opens and no error is
            // shown.
            var settingWindow = ControlMethod.CreateSettingWindow(mode, contentViewWindow);
            if (settingWindow != null)
            {
                settingWindow.Show();
            }
        }

        /// <summary>
        /// 親ウィンドウの表示モードを実行します。
        /// </summary>
        internal static void ExecuteFunction(Html5ContentViewWindow contentViewWindow, string mode)
        {
            if (contentViewWindow != null)
            {
                contentViewWindow.ExecuteFunction(mode);
            }
        }

        /// <summary>
        /// キャプチャ画像の一覧を開きます。
        /// </summary>
        private void openCaptureList(bool isRecommendOpen)
        {
            var contentViewWindow = this.getOwner();
            if (contentViewWindow == null)
            {
                return;
            }
            // isRecommendOpen is passed through unchanged: the capture-list button passes false
            // and the recommend button passes true, together with the window's CanvasViewWindow.
            contentViewWindow.CreateContentsScene().ShowCaptureList(contentViewWindow.CanvasViewWindow, isRecommendOpen);
        }

        #region ボタンイベント
        protected void buttonPen_Click(object sender, RoutedEventArgs e)
        {
            OpenSettingWindow(this.getOwner(), "PenMode");
        }

        protected void buttonMarker_Click(object sender, RoutedEventArgs e)
        {
            OpenSettingWindow(this.getOwner(), "MarkerMode");
        }

        protected void buttonEraser_Click(object sender, RoutedEventArgs e)
        {
            OpenSettingWindow(this.getOwner(), "EraserMode");
        }

        protected void buttonStamp_Click(object sender, RoutedEventArgs e)
        {
            OpenSettingWindow(this.getOwner(), "StampMode");
        }

        protected void buttonBlind_Click(object sender, RoutedEventArgs e)
        {
            OpenSettingWindow(this.getOwner(), "BlindMode");
        }

        protected void buttonMaterial_Click(object sender, RoutedEventArgs e)
        {
            var contentViewWindow = this.getOwner();
            // Materials are opened through the window that opened this content window; without an
            // OpenOwner, the click does nothing.
            if (contentViewWindow != null && contentViewWindow.OpenOwner != null)
            {
                contentViewWindow.OpenOwner.OpenMaterial(contentViewWindow);
            }
        }

        protected void buttonAddMyCollection_Click(object sender, RoutedEventArgs e)
        {
            var contentViewWindow = this.getOwner();
            if (contentViewWindow == null)
            {
                return;
            }
            // The related page defaults to 0 and is taken from the book window's current page only
            // when the opener is a PresenWindow.
            int pageNo = 0;
            var presenWindow = contentViewWindow.OpenOwner as PresenWindow;
            if (presenWindow != null)
            {
                pageNo = presenWindow.NowPage;
            }
            // The HTML5 file path is stored as the content data, the content name is passed empty,
            // and the window title becomes the content title.
            var myCollectionAddWindow = new MyCollectionAddWindow(contentViewWindow.bookSettingData, pageNo, contentViewWindow.Html5FilePath, "", contentViewWindow.Title);
            myCollectionAddWindow.Owner = contentViewWindow;
            myCollectionAddWindow.Show();
        }

        protected void buttonZoomIn_Click(object sender, RoutedEventArgs e)
        {
            ExecuteFunction(this.getOwner(), Html5ModeList.ZoomIn);
        }

        protected void buttonZoomOut_Click(object sender, RoutedEventArgs e)
        {
            ExecuteFunction(this.getOwner(), Html5ModeList.ZoomOut);
        }

        protected void buttonZoomInPart_Click(object sender, RoutedEventArgs e)
        {
            ExecuteFunction(this.getOwner(), Html5ModeList.ZoomInPart);
        }

        protected void buttonSelect_Click(object sender, RoutedEventArgs e)
        {
            ExecuteFunction(this.getOwner(), Html5ModeList.NoMode);
        }

        protected void buttonGrab_Click(object sender, RoutedEventArgs e)
        {
            ExecuteFunction(this.getOwner(), Html5ModeList.GrabMode);
        }

        protected void buttonZoomDefault_Click(object sender, RoutedEventArgs e)
        {
            ExecuteFunction(this.getOwner(), Html5ModeList.ZoomDefault);
        }

        protected void buttonVisual_Click(object sender, RoutedEventArgs e)
        {
            var contentViewWindow = this.getOwner();
            if (contentViewWindow != null)
            {
                // The flag and icon are flipped before VisualVisible is sent, and only when a
                // window exists, so the icon does not change for a click that cannot reach any
                // window.
                this.ChangeVisualVisubleIcon(!this.VisualVisible);
                ExecuteFunction(contentViewWindow, Html5ModeList.VisualVisible);
            }
        }

        protected void buttonColorMode_Click(object sender, RoutedEventArgs e)
        {
            ExecuteFunction(this.getOwner(), Html5ModeList.ChangeGlobalColorMode);
        }

        protected void buttonSide_Click(object sender, RoutedEventArgs e)
        {
            // Side is passed as a plain string literal instead of an Html5ModeList member.
            ExecuteFunction(this.getOwner(), "Side");
        }

        protected void buttonScreenCapture_Click(object sender, RoutedEventArgs e)
        {
            ExecuteFunction(this.getOwner(), Html5ModeList.ContentsCaptureMode);
        }

        protected void buttonCaptureRegionFrameSet_Click(object sender, RoutedEventArgs e)
        {
            ExecuteFunction(this.getOwner(), Html5ModeList.CaptureRegionFrameSetting);
        }

        protected void buttonScreenCaptureList_Click(object sender, RoutedEventArgs e)
        {
            this.openCaptureList(false);
        }

        protected void buttonRecommend_Click(object sender, RoutedEventArgs e)
        {
            this.openCaptureList(true);
        }
        #endregion
    }
}
