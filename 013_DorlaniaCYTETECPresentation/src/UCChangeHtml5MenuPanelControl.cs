/*
 * Base class for the menu switch panels of the HTML5 content view window. When the panel loads it
 * finds its host window and keeps it in OwnerContentViewWindow. Every button handler passes that
 * window to UCHtml5MenuCommonControl: pen and marker open a setting window chosen by mode name,
 * while grab, select, partial zoom and default zoom run a mode from Html5ModeList. The hooks for
 * expanding, tool visibility, tool enabling and moving are empty here and are filled in by derived
 * panels.
 */
using System.Windows;
using System.Windows.Controls;
using Html5ModeList = Dorlania.CYTETEC.Common.Html5.ConstMembers.Html5ModeList;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// HTML5コンテンツ表示ウィンドウのメニュー切替パネルの基底クラスです。
    /// </summary>
    public class UCChangeHtml5MenuPanelControl : UserControl
    {
        /// <summary>
        /// メニューを展開しているかどうか
        /// </summary>
        public bool IsExPand;

        /// <summary>
        /// メニューを閉じている時のツールチップ
        /// </summary>
        protected string openToolTip = "メニューを表示する";

        /// <summary>
        /// メニューを開いている時のツールチップ
        /// </summary>
        protected string hiddenToolTip = "メニューを隠す";

        /// <summary>
        /// パネルを配置しているHTML5コンテンツ表示ウィンドウ（パネルの読み込み時に設定）
        /// </summary>
        public Html5ContentViewWindow OwnerContentViewWindow { get; private set; }

        public UCChangeHtml5MenuPanelControl()
        {
            // The host window can only be found once the control sits in a window's visual tree,
            // so the lookup waits for Loaded instead of running in the constructor.
            this.Loaded += new RoutedEventHandler(this.changeHtml5MenuPanel_Loaded);
        }

        private void changeHtml5MenuPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // While the property is still null it is looked up again on each Loaded event. Once it
            // is found it is never replaced. If the host is not an Html5ContentViewWindow the
            // property stays null, and the handlers pass null on to the common helper.
            if (this.OwnerContentViewWindow == null)
            {
                this.OwnerContentViewWindow = Window.GetWindow(this) as Html5ContentViewWindow;
            }
        }

        /// <summary>
        /// メニューパネルの展開フラグを変更
        /// </summary>
        public virtual void ChangeSideBar()
        {
        }

        /// <summary>
        /// ツールボタンの表示状態を変更
        /// </summary>
        public virtual void VisibleToolButton(bool isVisible = true)
        {
        }

        /// <summary>
        /// ツールボタンの有効状態を変更
        /// </summary>
        public virtual void EnableToolButton(bool isEnabled = true)
        {
        }

        /// <summary>
        /// 表示サイドバーの移動ボタン押下時のイベント
        /// </summary>
        public virtual void ButtonMenuMove_Click(object sender, RoutedEventArgs e)
        {
        }

        #region ボタンイベント
        /// <summary>
        /// Pen and marker differ only in the mode name string passed to the common helper that
        /// opens the setting window.
        /// </summary>
        protected void buttonPen_Click(object sender, RoutedEventArgs e)
        {
            UCHtml5MenuCommonControl.OpenSettingWindow(this.OwnerContentViewWindow, "PenMode");
        }

        protected void buttonMarker_Click(object sender, RoutedEventArgs e)
        {
            UCHtml5MenuCommonControl.OpenSettingWindow(this.OwnerContentViewWindow, "MarkerMode");
        }

        protected void buttonGrab_Click(object sender, RoutedEventArgs e)
        {
            UCHtml5MenuCommonControl.ExecuteFunction(this.OwnerContentViewWindow, Html5ModeList.GrabMode);
        }

        protected void buttonSelect_Click(object sender, RoutedEventArgs e)
        {
            // Select sends NoMode, which clears the current mode rather than starting a separate
            // select mode.
            UCHtml5MenuCommonControl.ExecuteFunction(this.OwnerContentViewWindow, Html5ModeList.NoMode);
        }

        protected void buttonZoomInPart_Click(object sender, RoutedEventArgs e)
        {
            UCHtml5MenuCommonControl.ExecuteFunction(this.OwnerContentViewWindow, Html5ModeList.ZoomInPart);
        }

        protected void buttonZoomDefault_Click(object sender, RoutedEventArgs e)
        {
            UCHtml5MenuCommonControl.ExecuteFunction(this.OwnerContentViewWindow, Html5ModeList.ZoomDefault);
        }
        #endregion
    }
}
