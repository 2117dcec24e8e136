/*
 * Base class for the menu switch panels hosted in a PresenTemplateWindow. When the panel loads it
 * resolves OwnerWindow unless that field was already set. Every button handler does nothing while
 * OwnerWindow is null. Otherwise, the tool handlers first call CheckMenuPosition with the clicked
 * button, then either run a writing mode by name through the window or call a method on the
 * window's FlashTool. The four virtual hooks are empty here so that derived panels can override
 * them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// メニュー左右切替パネル（UCChangeMenuPanelLeft / UCChangeMenuPanelRight）の基底クラスです。
    /// </summary>
    public class UCChangeMenuPanel : UserControl
    {
        /// <summary>
        /// パネルを配置しているウィンドウ（パネルの読み込み時に設定）
        /// </summary>
        public PresenTemplateWindow OwnerWindow;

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

        public UCChangeMenuPanel()
        {
            // The owner is resolved on Loaded rather than in the constructor, because
            // Window.GetWindow finds nothing until the control has been placed in a window.
            this.Loaded += new RoutedEventHandler(this.changeMenuPanel_Loaded);
        }

        private void changeMenuPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // OwnerWindow is a public field, so a value assigned before loading is kept. Otherwise
            // the host window is looked up, and the field stays null if the host is not a
            // PresenTemplateWindow.
            if (this.OwnerWindow == null)
            {
                this.OwnerWindow = Window.GetWindow(this) as PresenTemplateWindow;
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
        protected void buttonMovePage_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null)
            {
                // Page moves pass the original sender and event args through unchanged and do not
                // call CheckMenuPosition, unlike the tool buttons.
                this.OwnerWindow.MovePage_Click(sender, e);
            }
        }

        protected void buttonPen_Click(object sender, RoutedEventArgs e)
        {
            this.executeFunction(sender, "PenMode");
        }

        protected void buttonMarker_Click(object sender, RoutedEventArgs e)
        {
            this.executeFunction(sender, "MarkerMode");
        }

        protected void buttonGrab_Click(object sender, RoutedEventArgs e)
        {
            // Both the window and its FlashTool must exist. The same check, CheckMenuPosition call
            // and single FlashTool call are repeated in each of the four tool handlers below.
            if (this.OwnerWindow != null && this.OwnerWindow.FlashTool != null)
            {
                this.OwnerWindow.CheckMenuPosition(sender);
                this.OwnerWindow.FlashTool.Grab();
            }
        }

        protected void buttonSelect_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null && this.OwnerWindow.FlashTool != null)
            {
                this.OwnerWindow.CheckMenuPosition(sender);
                this.OwnerWindow.FlashTool.Select();
            }
        }

        protected void buttonZoomInPart_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null && this.OwnerWindow.FlashTool != null)
            {
                this.OwnerWindow.CheckMenuPosition(sender);
                this.OwnerWindow.FlashTool.ZoomInPart();
            }
        }

        protected void buttonZoomDefault_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null && this.OwnerWindow.FlashTool != null)
            {
                this.OwnerWindow.CheckMenuPosition(sender);
                this.OwnerWindow.FlashTool.ZoomDefault();
            }
        }

        /// <summary>
        /// メニューを押したパネルの側へ寄せてから、書き込みモードを実行します。
        /// </summary>
        private void executeFunction(object sender, string mode)
        {
            // Pen and marker take this path, which needs only the window and not FlashTool.
            if (this.OwnerWindow != null)
            {
                this.OwnerWindow.CheckMenuPosition(sender);
                this.OwnerWindow.ExecuteFunction(mode);
            }
        }
        #endregion
    }
}
