/*
 * Implements the common base window from which the presentation windows derive. It builds the
 * shared menu, side panels and either a Flash control or a web browser, depending on the window
 * subtype. The constructor copies the start mode and type from InitializePresentation, starts a
 * key hook and hooks Loaded to setCommonControl. setCommonControl finds the subject-specific menu
 * in the visual tree, creates the Run tool helper and docks the menu to its start side;
 * ChangeMenuPosition and CloseSideMenu then move or hide the menu and track the side in
 * MenuLeftPosition. Methods that open child windows look for an existing owned window of the same
 * type first, so each such dialog opens only once. Link, text-size, colour-mode and font work is
 * passed to the Flash control through CallFunction, while overridable hooks such as
 * InitializeData, getNoteWindow and RefreshPage let subclasses supply their own parts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using Dorlania.CYTETEC.Common.Book;
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Common.KeyBoard;
using Dorlania.CYTETEC.Common.Object;
using Dorlania.CYTETEC.Common.Xml;
using Dorlania.CYTETEC.Presentation.Common.Book;
using Dorlania.CYTETEC.Presentation.Common.JS;
using Dorlania.CYTETEC.Presentation.Common.Link;
using Dorlania.CYTETEC.Presentation.Common.Object;
using Dorlania.CYTETEC.Presentation.Common.Tool;
using Dorlania.CYTETEC.Presentation.Common.Xml;
using Dorlania.CYTETEC.Presentation.Classes;
namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// プレゼン機能の元となるWindowクラスです。
    /// </summary>
    public class PresenTemplateWindow : Window
    {
        #region キー設定動作用メンバ宣言
        // キーコード取得用クラスインスタンス
        private KeyHook keyHook;

        /// <summary>
        /// アプリケーション起動種別を保持します。
        /// </summary>
        protected ConstMembers.StartType startType;
        #endregion

        #region The enum section
        /// <summary>
        /// A nested enum with explicit values from 1 to 5, so no member equals 0 and
        /// default(linkMode) matches none of them.
        /// </summary>
        protected enum linkMode : int
        {
            CREATE = 1,
            PRESEN = 2,
            EDIT_DELETE = 3,
            CHECK = 4,
            CREATEPOLYGON = 5
        }
        #endregion

        #region The field section

        /// <summary>
        /// デジタル教科書データ情報を保持します。
        /// </summary>
        public BookSettingData BookSettingData;

        /// <summary>
        /// 開かれている各種設定ウィンドのを保持します。
        /// </summary>
        protected SettingWindow openedSettingWindow;

        /// <summary>
        /// 汎用板書情報XMLを保持します。
        /// </summary>
        protected XmlDocument commonObjectDataDoc;

        /// <summary>
        /// 板書情報XMLを保持します。
        /// </summary>
        protected XmlDocument objectDataDocument;

        /// <summary>
        /// メニュー左切替パネルのグリッドコントロールを保持します。
        /// </summary>
        protected Grid changeMenuLeftGrid;

        /// <summary>
        /// メニュー左切替パネルのユーザーコントロールを保持します。
        /// </summary>
        public UCChangeMenuPanelLeft ChangeMenuPanelLeft;

        /// <summary>
        /// メニュー右切替パネルのグリッドコントロールを保持します。
        /// </summary>
        protected Grid changeMenuRightGrid;

        /// <summary>
        /// メニュー右切替パネルのユーザーコントロールを保持します。
        /// </summary>
        public UCChangeMenuPanelRight ChangeMenuPanelRight;

        /// <summary>
        /// メニューコントロールを保持します。
        /// </summary>
        public UCMenuControl MenuControl;

        /// <summary>
        /// メニューを格納しているボーダーを保持します。
        /// </summary>
        public Border MenuBorder;

        /// <summary>
        /// Flash操作用のクラスインスタンスを保持します。
        /// </summary>
        public Run FlashTool;

        /// <summary>
        /// FlashControlオブジェクトを保持します。
        /// </summary>
        public UCFlashControl FlashControl;

        /// <summary>
        /// WebBrowserControlオブジェクトを保持します。
        /// </summary>
        public WebBrowser WebBrowserControl;

        /// <summary>
        /// ページリンク情報XMLを保持します。
        /// </summary>
        protected XmlDocument pageLinkDocument;

        /// <summary>
        /// 開いているウィンドウを保持します。
        /// </summary>
        public Window OpenOwner;

        /// <summary>
        /// 白地か黒地かの種類を保持します。
        /// </summary>
        public bool IsBlackColorMode = false;

        #endregion

        #region The field section (protected)
        /// <summary>
        /// 起動モードを保持します。
        /// </summary>
        protected ConstMembers.StartMode startMode = ConstMembers.StartMode.PresentationMode;

        /// <summary>
        /// メニューバーで使用するタイトルを保持します。
        /// </summary>
        protected string menuTitle = "";

        /// <summary>
        /// プレゼンウィンドウのフォントサイズを保持します。
        /// </summary>
        protected int textSize;

        /// <summary>
        /// メニューが左側にあるかどうかを判断するフラグを保持します。
        /// </summary>
        public bool MenuLeftPosition = true;

        /// <summary>
        /// プレゼンウィンドウのフォントのリーディング値を保持します。
        /// </summary>
        protected int textLeading;

        /// <summary>
        /// 通常の状態かどうかを判断するフラグを保持します。
        /// </summary>
        public bool IsContentReadMode = true;
        #endregion

        #region The prop section
        /// <summary>
        /// Set only by the constructor that takes BookSettingData. It decides whether FlashControl
        /// or WebBrowserControl is looked up in setCommonControl and whether Flash calls are made
        /// elsewhere in the class.
        /// </summary>
        public bool IsFlashWindow { get; private set; }
        /// <summary>
        /// Read-only view of textSize, which the constructor sets to 12 and which loadTextData may
        /// later replace from the page XML or the global settings.
        /// </summary>
        public int TextSize
        {
            get { return this.textSize; }
        }

        /// <summary>
        /// Read-only view of textLeading, which stays 0 until loadTextData assigns it.
        /// </summary>
        public int TextLeading
        {
            get { return this.textLeading; }
        }
        #endregion

        #region The constructer section
        /// <summary>
        /// Wires nothing: there are no Loaded or Closing handlers and no key hook, BookSettingData
        /// stays null and IsFlashWindow stays false.
        /// </summary>
        public PresenTemplateWindow()
        {
        }

        public PresenTemplateWindow(BookSettingData bookSettingData)
        {
            // HTMLContentsWindow is the only subtype treated as a browser window here; every other
            // derived type, including any new one, is treated as a Flash window.
            if (this is HTMLContentsWindow)
            {
                IsFlashWindow = false;
            }
            else
            {
                IsFlashWindow = true;
            }
            // Held as given, without copying; later methods read paths and tools from it and pass
            // the same object to child windows.
            this.BookSettingData = bookSettingData;

            // ウィンドウロード後に設定するイベントハンドラの設定
            this.Loaded += new RoutedEventHandler(this.setCommonControl);
            // The Closing handler can cancel the close when an owned window refuses, and it
            // disposes the key hook.
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PresenTemplateWindow_Closing);
            // Captured once at construction from the static settings; setCommonControl reads
            // StartMode again on its first run.
            startMode = InitializePresentation.StartMode;
            startType = InitializePresentation.StartType;

            // Default font size until loadTextData reads a textsize attribute or a subject
            // default; textLeading has no default here and stays 0.
            this.textSize = 12;
            // The hooked-key handler is attached right away, before the window is loaded, so F3/F4
            // handling must cope with null panels, as the F3 branch does.
            keyHook = new KeyHook(true); // keyHookを初期化
            keyHook.KeyboardHooked += new KeyboardHookedEventHandler(this.keyHook_KeyboardHooked);
        }
        #endregion

        #region The method section
        /// <summary>
        /// プレゼンウィンドウの初期化処理を行います。
        /// </summary>
        public void InitializeControl()
        {
            // 共通部分のController操作
            this.setCommonControl(null, null);

            // プレゼン教材別の初期化処理
            this.InitializeData();
        }

        /// <summary>
        /// プレゼンウィンドウの初期化処理（派生先で実装する）
        /// </summary>
        protected virtual void InitializeData()
        {
        }

        /// <summary>
        /// Runs from the Loaded event and from InitializeControl, so it can run more than once.
        /// Menu lookup, owner assignment and the stamp button run on every call, but control
        /// discovery and the Run helper are built only on the first call, when MenuControl was
        /// still null.
        /// </summary>
        private void setCommonControl(object sender, RoutedEventArgs e)
        {
            bool isInitial = false;
            if (MenuControl == null)
            {
                isInitial = true;
            }
            // Makes the application's main window the owner of every other presentation window, so
            // in WPF the child stays above it and is minimized with it; the main window itself is
            // not given an owner.
            if (InitializePresentation.AppClass.MainWindow != null && InitializePresentation.AppClass.MainWindow != this)
            {
                Owner = InitializePresentation.AppClass.MainWindow;
            }
            // PresenWindow uses the main menu; every other subtype picks a sub-menu by subject and
            // then gets custom tool buttons.
            if (this is PresenWindow)
            {
                MenuControl = this.GetVisualChild<UCMainMenu>();
            }
            else
            {
                switch (InitializePresentation.StartType)
                {
                // Maths and science windows use UCSubMenu, and its edit button is copied into
                // MenuControl.ButtonEdit. Each GetVisualChild call searches the tree again.
                case ConstMembers.StartType.MathAndScience:
                    MenuControl = this.GetVisualChild<UCSubMenu>();
                    MenuControl.ButtonEdit = this.GetVisualChild<UCSubMenu>().buttonEdit;
                    // HTML content windows hide the ruler button in this menu.
                    if (this is HTMLContentsWindow)
                    {
                        this.GetVisualChild<UCSubMenu>().buttonRuler.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    break;
                // English, Japanese and Social share this branch: Social uses the social menu, and
                // English and Japanese use the English menu type.
                case ConstMembers.StartType.English:
                case ConstMembers.StartType.Japanese:
                case ConstMembers.StartType.Social:
                    if (InitializePresentation.StartType == ConstMembers.StartType.Social)
                    {
                        this.MenuControl = this.GetVisualChild<UCSubSocialMenu>();
                        this.MenuControl.ButtonEdit = this.GetVisualChild<UCSubSocialMenu>().buttonEdit;
                    }
                    else
                    {
                        this.MenuControl = this.GetVisualChild<UCSubEngMenu>();
                        this.MenuControl.ButtonEdit = this.GetVisualChild<UCSubEngMenu>().buttonEdit;
                    }

                    // For these three subjects, each listed window type hides both window-state
                    // buttons; only one branch can match because the checks are on concrete types.
                    if (this is FlashContentsWindow)
                    {
                        var fWindow = this as FlashContentsWindow;
                        fWindow.buttonWindowStateLeft.Visibility = System.Windows.Visibility.Collapsed;
                        fWindow.buttonWindowStateRight.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else if (this is NoteWindow)
                    {
                        var noteWindow = this as NoteWindow;
                        noteWindow.buttonWindowStateLeft.Visibility = System.Windows.Visibility.Collapsed;
                        noteWindow.buttonWindowStateRight.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else if (this is PrinTImageWindow)
                    {
                        var printImageWindow = this as PrinTImageWindow;
                        printImageWindow.buttonWindowStateLeft.Visibility = System.Windows.Visibility.Collapsed;
                        printImageWindow.buttonWindowStateRight.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else if (this is OriginalBoardWindow)
                    {
                        var originalBoardWindow = this as OriginalBoardWindow;
                        originalBoardWindow.buttonWindowStateLeft.Visibility = System.Windows.Visibility.Collapsed;
                        originalBoardWindow.buttonWindowStateRight.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else if (this is HTMLContentsWindow)
                    {
                        var htmlWindow = this as HTMLContentsWindow;
                        htmlWindow.buttonWindowStateLeft.Visibility = System.Windows.Visibility.Collapsed;
                        htmlWindow.buttonWindowStateRight.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    break;
                default:
                    this.MenuControl = this.GetVisualChild<UCSubMenu>();
                    break;
                }
                // Falls back to UCSubMenu when the subject menu was not found. MenuControl has to
                // be non-null from here on, because the stamp step below calls it without a check.
                if (MenuControl == null)
                {
                    MenuControl = this.GetVisualChild<UCSubMenu>();
                }
                // Resets the custom tool buttons for every non-PresenWindow window on each call,
                // so tools changed in BookSettingData show up the next time this runs.
                SetCustomTool();
            }

            // Checked on every call, so the stamp button follows the current existence of the
            // stamp file rather than its state at the first load.
            if (!File.Exists(this.BookSettingData.StampFilePath))
            {
                // スタンプが存在しない場合はスタンプモードボタンを無効化
                MenuControl.VisibleControlFromName("buttonStamp", Visibility.Collapsed);
            }
            else
            {
                MenuControl.VisibleControlFromName("buttonStamp", Visibility.Visible);
            }

            // First-run only: the content control, Run helper and side panels are discovered once
            // and then kept for the window's lifetime.
            if (isInitial)
            {
                // Exactly one of FlashControl and WebBrowserControl ends up non-null, matching
                // IsFlashWindow; code that calls FlashControl directly relies on this.
                if (IsFlashWindow)
                {
                    this.FlashControl = this.GetVisualChild<UCFlashControl>();
                    this.WebBrowserControl = null;
                }
                else
                {
                    this.FlashControl = null;
                    this.WebBrowserControl = this.GetVisualChild<WebBrowser>();
                }
                // The Run helper receives both controls, one of them null, together with the menu
                // found above; ExecuteFunction and the F4 handler go through it.
                FlashTool = new Run(this, FlashControl, MenuControl, WebBrowserControl);
                ChangeMenuPanelLeft = this.GetVisualChild<UCChangeMenuPanelLeft>();
                // The grids are null when their panel is missing. GetMenuActualWidht reads both
                // grids without a check, so it needs both panels to have been found.
                changeMenuLeftGrid = this.ChangeMenuPanelLeft != null ? this.ChangeMenuPanelLeft.gridOpenMenu : null;
                ChangeMenuPanelRight = this.GetVisualChild<UCChangeMenuPanelRight>();
                changeMenuRightGrid = this.ChangeMenuPanelRight != null ? this.ChangeMenuPanelRight.gridOpenMenu : null;
                // Looked up by name in the window's name scope, not by type; a subtype without a
                // "borderMenu" element leaves MenuBorder null, and the menu methods then do
                // nothing.
                MenuBorder = this.FindName("borderMenu") as Border;

                startMode = InitializePresentation.StartMode;
                // Must run after the panels are assigned, because startMenuPosition does nothing
                // unless both panels are non-null.
                startMenuPosition();
            }
        }
        /// <summary>
        /// 機能ボタンを初期設定に戻す
        /// </summary>
        public void SetCustomTool()
        {
            // Note, print-image and original-board windows keep their buttons as they are and show
            // no custom tools.
            if (this is NoteWindow || this is PrinTImageWindow || this is OriginalBoardWindow)
            {
                return;
            }
            // All three buttons must exist in the current menu; if any one is missing, nothing is
            // changed.
            Button customButton1 = MenuControl.FindName("buttonCustom1") as Button;
            Button customButton2 = MenuControl.FindName("buttonCustom2") as Button;
            Button customButton3 = MenuControl.FindName("buttonCustom3") as Button;
            if (customButton1 == null || customButton2 == null || customButton3 == null)
            {
                return;
            }
            // All three buttons are hidden first, so only the tools placed by the loop below end
            // up visible.
            customButton1.Visibility = System.Windows.Visibility.Collapsed;
            customButton2.Visibility = System.Windows.Visibility.Collapsed;
            customButton3.Visibility = System.Windows.Visibility.Collapsed;
            int i = 0;
            Button[] buttons = new Button[] { customButton1, customButton2, customButton3 };
            Image[] images = new Image[] { MenuControl.FindName("imageCustom1") as Image, MenuControl.FindName("imageCustom2") as Image, MenuControl.FindName("imageCustom3") as Image };
            // Fills the buttons in order with the first three tools whose name differs from this
            // window's Title. Example: tools A, B, C, D with Title == "B" show A, C and D, and any
            // later tools are ignored.
            foreach (SettingCustomTool tool in this.BookSettingData.Tools)
            {
                if (i == 3)
                {
                    break;
                }
                if (this.Title == tool.ToolName)
                {
                    continue;
                }
                buttons[i].Visibility = System.Windows.Visibility.Visible;
                buttons[i].Tag = tool.ToolPath;
                buttons[i].ToolTip = tool.ToolName;
                // The icon is loaded as a relative pack path "/Images/<Icon>.png" from the
                // application's resources, so the Icon value must match a resource image name
                // without extension.
                images[i].Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Images/" + tool.Icon + ".png", UriKind.Relative));
                i++;
            }
        }
        /// <summary>
        /// 各種設定ウィンドウの表記位置を調整します。
        /// </summary>
        public void AdjustOptionWindow()
        {
            // Does nothing until the window is shown and all menu parts exist, and also when no
            // setting window is open.
            if (this.MenuControl != null && this.IsVisible && this.MenuBorder != null && this.ChangeMenuPanelLeft != null && this.ChangeMenuPanelRight != null)
            {
                // Screen position of the left panel's top-left corner; its Y value decides the
                // vertical placement of the setting window.
                var p = ChangeMenuPanelLeft.PointToScreen(new System.Windows.Point(0, 0));
                if (openedSettingWindow != null)
                {
                    double xPos;
                    // A maximized window is placed centred in the working area: xPos =
                    // area.X*scale + (area.Width*scale − ActualWidth)/2. Example: X 0, Width 1920,
                    // scale 1, ActualWidth 1900 → xPos 10. Otherwise the window's Left is used.
                    if (this.WindowState == System.Windows.WindowState.Maximized)
                    {
                        xPos = (System.Windows.Forms.SystemInformation.WorkingArea.X) * InitializePresentation.SystemDpiScale + ((System.Windows.Forms.SystemInformation.WorkingArea.Width) * InitializePresentation.SystemDpiScale - this.ActualWidth) / 2;
                    }
                    else
                    {
                        xPos = this.Left;
                    }
                    // Placed 10 units below the panel's top, with the sum multiplied by
                    // SystemDpiScale, like the horizontal values.
                    openedSettingWindow.Top = ((p.Y) + 10) * InitializePresentation.SystemDpiScale;
                    // Left menu: the setting window aligns with the left edge inset by the frame
                    // border. Right menu: it aligns with the right edge. Example: xPos 10,
                    // ActualWidth 1900, setting width 300, border 4 → Left 1606.
                    if (MenuLeftPosition)
                    {
                        openedSettingWindow.Left = xPos + System.Windows.Forms.SystemInformation.FrameBorderSize.Width;
                    }
                    else
                    {
                        openedSettingWindow.Left = xPos + this.ActualWidth - openedSettingWindow.ActualWidth - System.Windows.Forms.SystemInformation.FrameBorderSize.Width;
                    }
                }
            }
        }

        /// <summary>
        /// メニューの位置が正しくなっているかどうかチェックします。
        /// </summary>
        /// <param name="sender">object 引数</param>
        public void CheckMenuPosition(Object sender)
        {
            // Only a Button sender counts; when F4 calls this with the KeyHook as sender, the cast
            // gives null and nothing changes.
            var button = sender as Button;
            if (button != null)
            {
                // Finds which side panel contains the clicked button. If the user used a panel on
                // the side opposite the menu, the menu is moved to that side without being forced
                // open (isOpen false).
                var panel = Dorlania.CYTETEC.Common.Object.Control.GetVisualParent<UserControl>(button);
                if (panel is UCChangeMenuPanelRight)
                {
                    if (MenuLeftPosition)
                    {
                        ChangeMenuPosition(this.changeMenuRightGrid, false);
                    }
                }
                else if (panel is UCChangeMenuPanelLeft)
                {
                    if (MenuLeftPosition == false)
                    {
                        ChangeMenuPosition(this.changeMenuLeftGrid, false);
                    }
                }
            }
        }

        /// <summary>
        /// サイドバーの機能を有効化、無効化をコントロールします。
        /// </summary>
        /// <param name="isEnabled">有効化、無効化フラグ</param>
        protected void enableSidebar(bool isEnabled = true)
        {
            // Both panels must exist; the same enabled state is then applied to both, so the two
            // sides never differ.
            if (this.ChangeMenuPanelLeft != null && this.ChangeMenuPanelRight != null)
            {
                ChangeMenuPanelLeft.EnableToolButton(isEnabled);
                ChangeMenuPanelRight.EnableToolButton(isEnabled);
            }
        }

        /// <summary>
        /// 画面分割モードを行います。
        /// </summary>
        public void Side()
        {
            // Works only when this window was opened from another presentation window: the opener
            // fills the left half and this window the right half.
            var presenTemplete = OpenOwner as PresenTemplateWindow;
            if (presenTemplete != null)
            {
                // Example with ScreenWidth 1920, ScreenHeight 1080 and LeftMargin 0: the opener
                // gets Left 0 and Width 960, and this window gets Left 960 and Width 960, both
                // with full height.
                presenTemplete.Width = InitializePresentation.ScreenWidth / 2;
                presenTemplete.Height = InitializePresentation.ScreenHeight;
                presenTemplete.Left = InitializePresentation.LeftMargin;
                presenTemplete.Top = InitializePresentation.TopMargin;
                // The side menu of each half is closed, so the content gets the narrower width.
                presenTemplete.CloseSideMenu();

                this.Width = InitializePresentation.ScreenWidth / 2;
                this.Height = InitializePresentation.ScreenHeight;
                this.Left = (InitializePresentation.ScreenWidth / 2) + InitializePresentation.LeftMargin;
                this.Top = InitializePresentation.TopMargin;
                this.CloseSideMenu();
                // The states are set to Normal after the bounds, so a maximized window is restored
                // into the half-screen bounds assigned above.
                presenTemplete.WindowState = System.Windows.WindowState.Normal;
                this.WindowState = System.Windows.WindowState.Normal;
            }
        }

        /// <summary>
        /// サイドバーのオープン状態を切り替えます。
        /// </summary>
        public void CloseSideMenu()
        {
            // Only closes: every action is inside a check that the menu border is visible, so
            // calling it while the menu is already hidden changes nothing.
            if (this.IsVisible && this.MenuBorder != null && this.ChangeMenuPanelLeft != null && this.ChangeMenuPanelRight != null)
            {
                // The panel on the side where the menu currently sits gets ChangeSideBar; the tool
                // buttons of both panels are made visible first.
                if (this.MenuLeftPosition)
                {
                    if (this.MenuBorder.Visibility == System.Windows.Visibility.Visible)
                    {
                        ChangeMenuPanelLeft.VisibleToolButton(true);
                        ChangeMenuPanelRight.VisibleToolButton(true);
                        ChangeMenuOpenStatus(changeMenuLeftGrid);
                        ChangeMenuPanelLeft.ChangeSideBar();
                    }
                }
                else
                {
                    if (this.MenuBorder.Visibility == System.Windows.Visibility.Visible)
                    {
                        ChangeMenuPanelRight.VisibleToolButton(true);
                        ChangeMenuPanelLeft.VisibleToolButton(true);
                        ChangeMenuOpenStatus(changeMenuRightGrid);
                        ChangeMenuPanelRight.ChangeSideBar();
                    }
                }
            }
        }

        public void ChangeMenuOpenStatus(Grid targetGrid)
        {
            // Switches the border between Visible and Collapsed; a Hidden border counts as not
            // visible and becomes Visible.
            if (MenuBorder != null)
            {
                if (MenuBorder.Visibility == System.Windows.Visibility.Visible)
                {
                    MenuBorder.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    MenuBorder.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// メニューの出現位置を設定します。
        /// </summary>
        /// <param name="targetGrid">対象のグリッドコントロール</param>
        /// <param name="isOpen">メニュー出現フラグ</param>
        public void ChangeMenuPosition(Grid targetGrid, bool isOpen = true)
        {
            // Moves the menu to the other side: MenuBorder is docked opposite to the current
            // MenuLeftPosition, and then the flag is flipped. Example: the flag is true → dock
            // Right → the flag becomes false.
            if (this.IsVisible && this.MenuBorder != null && this.ChangeMenuPanelLeft != null && this.ChangeMenuPanelRight != null)
            {
                if (MenuLeftPosition)
                {
                    DockPanel.SetDock(MenuBorder, System.Windows.Controls.Dock.Right);
                }
                else
                {
                    DockPanel.SetDock(MenuBorder, System.Windows.Controls.Dock.Left);
                }
                // Each panel's open-menu grid is always docked to its own edge, so only the menu
                // border changes sides.
                DockPanel.SetDock(ChangeMenuPanelRight.gridOpenMenu, System.Windows.Controls.Dock.Right);
                DockPanel.SetDock(ChangeMenuPanelLeft.gridOpenMenu, System.Windows.Controls.Dock.Left);
                MenuLeftPosition = !MenuLeftPosition;

                // With isOpen true (the default), a collapsed menu is shown after the move;
                // CheckMenuPosition passes false so the current visibility is kept.
                if (isOpen && MenuBorder.Visibility == System.Windows.Visibility.Collapsed)
                {
                    MenuBorder.Visibility = System.Windows.Visibility.Visible;
                }
                // Forces layout at once, so screen positions read soon after, such as
                // PointToScreen in AdjustOptionWindow, reflect the new side.
                this.UpdateLayout();
            }
        }
        #region The private method section
        /// <summary>
        /// メニューの配置をプレゼンウィンドウの配置と連動させます。
        /// </summary>
        protected virtual void startMenuPosition()
        {
            // Sets the starting menu side. A child of another presentation window follows the
            // owner's MenuLeftPosition; otherwise the configured MenuBarPosition is used, with
            // "Right" as the only value checked.
            if (this.ChangeMenuPanelLeft != null && this.ChangeMenuPanelRight != null)
            {
                var owner = this.Owner as PresenTemplateWindow;
                if (owner != null)
                {
                    var topPosition = owner.MenuLeftPosition;
                    if (topPosition == false)
                    {
                        // The right panel's OwnerWindow is assigned only when the right side is
                        // wanted and it was still unset.
                        if (this.ChangeMenuPanelRight.OwnerWindow == null)
                        {
                            this.ChangeMenuPanelRight.OwnerWindow = this;
                        }
                    }
                }
                else
                {
                    var position = InitializePresentation.MenuBarPosition;
                    if (position == "Right")
                    {
                        if (this.ChangeMenuPanelRight.OwnerWindow == null)
                        {
                            this.ChangeMenuPanelRight.OwnerWindow = this;
                        }
                    }
                }
                // The move handler of the right panel is called on every path, whichever side was
                // chosen above.
                this.ChangeMenuPanelRight.ButtonMenuMove_Click(null, null);
            }
        }
        #endregion

        /// <summary>
        /// メニューの幅を調整します。
        /// </summary>
        /// <returns></returns>
        public double GetMenuActualWidht()
        {
            // Adds the menu's layout Width to the actual widths of both open-menu grids and scales
            // the total. Example: 150 + 20 + 20 with scale 1.25 → 237.5. A null MenuControl counts
            // as 150.
            var imageMenuWidth = (this.MenuControl != null) ? this.MenuControl.Width : 150;
            imageMenuWidth = (imageMenuWidth + changeMenuLeftGrid.ActualWidth + changeMenuRightGrid.ActualWidth) * InitializePresentation.SystemDpiScale;
            return imageMenuWidth;
        }

        /// <summary>
        /// デジタル教科書のズーム操作機能を、フィットサイズにするかのチェックを行います。
        /// </summary>
        /// <param name="isEnableString">ズーム機能の動作状態を保持した配列</param>
        protected void zoomCheck(object[] isEnableString)
        {
            // The menu and both panels must exist; otherwise the zoom state is left as it is.
            if (this.MenuControl != null && this.ChangeMenuPanelLeft != null && this.ChangeMenuPanelRight != null)
            {
                var isEnableZoom = true;
                var isEnableFitSize = true;
                // 両方とも取得できているかどうか
                if (isEnableString.Length == 2 && isEnableString[0] != null && isEnableString[1] != null)
                {
                    // TryParse sets its out value to false on failure, which is why each branch
                    // sets the flag back to true. Example: ["False", "x"] → zoom false, fit-size
                    // true; ["yes", "False"] → both true, because the second entry is not read
                    // when the first fails.
                    if (bool.TryParse(isEnableString[0].ToString(), out isEnableZoom))
                    {
                        if (!bool.TryParse(isEnableString[1].ToString(), out isEnableFitSize))
                        {
                            isEnableFitSize = true;
                        }
                    }
                    else
                    {
                        isEnableZoom = true;
                    }
                }
                MenuControl.ZoomCheck(isEnableZoom, isEnableFitSize);
                // The partial-zoom buttons on both side panels follow the zoom flag only; the
                // fit-size flag goes to the menu control alone.
                ChangeMenuPanelLeft.buttonZoomInPart.IsEnabled = isEnableZoom;
                ChangeMenuPanelRight.buttonZoomInPart.IsEnabled = isEnableZoom;
            }
        }

        /// <summary>
        /// ノートを開きます。
        /// </summary>
        public virtual void OpenNote()
        {
            // 既に開いている場合は何もしない
            foreach (Window window in this.OwnedWindows)
            {
                // Only one note per window: an existing owned NoteWindow stops the call.
                if (window is NoteWindow)
                {
                    return;
                }
            }

            // The width-to-height ratio used for the note window.
            const double noteScale = 1.4;
            // The base getNoteWindow returns null, so the base class shows the failure message;
            // subclasses return a window to get a working note.
            var noteWindow = getNoteWindow();
            if (noteWindow == null)
            {
                MessageBoxEx.Show(this, "ノートを起動できませんでした。");
                return;
            }

            // OpenOwner lets the note reach this window, for example for colour mode in
            // changeColorMode or for Side.
            noteWindow.OpenOwner = this;
            var tempWidth = InitializePresentation.ScreenWidth * 0.9;
            var tempHeight = InitializePresentation.ScreenHeight * 0.9;
            // Starts from 90% of the screen and shrinks the longer side to keep the ratio. Example
            // 1920x1080: 1728x972 → width 972*1.4 = 1360.8, height 972, Left 279.6, Top 54.
            if (tempWidth > tempHeight)
            {
                tempWidth = tempHeight * noteScale;
            }
            else
            {
                tempHeight = tempWidth / noteScale;
            }
            // Minimum width is scaled by SystemDpiScale; minimum height is a fixed 580.
            noteWindow.MinWidth = 500 * InitializePresentation.SystemDpiScale;
            noteWindow.MinHeight = 580;
            noteWindow.Left = (InitializePresentation.ScreenWidth - tempWidth) / 2;
            noteWindow.Top = (InitializePresentation.ScreenHeight - tempHeight) / 2;
            noteWindow.Width = tempWidth;
            noteWindow.Height = tempHeight;
            noteWindow.UpdateLayout();
            noteWindow.Show();
        }

        /// <summary>
        /// ノートウインドウを取得します（派生先で実装する）
        /// </summary>
        /// <returns>ノートウィンドウ</returns>
        protected virtual NoteWindow getNoteWindow()
        {
            return null;
        }

        /// <summary>
        /// 教材編集機能を開きます。
        /// </summary>
        public void OpenMaterial()
        {
            // The material file must exist; when BookSettingData is null this check is skipped.
            if (this.BookSettingData != null && File.Exists(this.BookSettingData.MaterialFilePath) == false)
            {
                MessageBoxEx.Show(this, "ファイルの読み込みに失敗しました。");
                return;
            }
            // 既に開いている場合は何もしない
            foreach (Window window in this.OwnedWindows)
            {
                // An already owned MaterialWindow stops the call, so the editor opens only once
                // for this window.
                if (window is MaterialWindow)
                {
                    return;
                }
            }

            // In Flash windows the Flash content is set to no mode and made visible, and the menu
            // icon matches, before editing starts.
            if (IsFlashWindow)
            {
                FlashControl.CallFunction("NoMode");
                FlashControl.CallFunction("VisualVisible", true);
                MenuControl.ChangeVisualVisubleIcon(true);
            }
            // Screen position of the menu panel, multiplied by SystemDpiScale, which anchors the
            // editor.
            var panelPoint = MenuControl.MenuPanel.PointToScreen(new System.Windows.Point(0, 0));
            panelPoint.X = panelPoint.X * InitializePresentation.SystemDpiScale;
            panelPoint.Y = panelPoint.Y * InitializePresentation.SystemDpiScale;
            // The base getMaterialWindow always builds a new window, so the fallback here matters
            // only for overrides that return null.
            var materialWindow = getMaterialWindow();
            if (materialWindow == null)
            {
                materialWindow = new MaterialWindow(this.BookSettingData, this.FlashControl, this.IsContentReadMode);
            }
            // A window reporting an error is closed without being shown.
            if (materialWindow.IsError == false)
            {
                materialWindow.Owner = this;
                // Left menu: the editor aligns with the panel's left edge. Right menu: its right
                // edge aligns with the menu's right edge. Example: X 1500, menu width 200, editor
                // width 400 → Left 1300.
                if (MenuLeftPosition)
                {
                    materialWindow.Left = panelPoint.X;
                }
                else
                {
                    materialWindow.Left = panelPoint.X + MenuControl.ActualWidth - materialWindow.Width;
                }
                materialWindow.Top = panelPoint.Y + 10;
                // The editor is 100 units shorter than this window and placed 10 below the panel.
                materialWindow.Height = this.ActualHeight - 100;
                materialWindow.Show();
            }
            else
            {
                materialWindow.Close();
            }
        }

        /// <summary>
        /// Opens the material editor for an HTML5 content view: duplicates are checked among
        /// windows owned by w.CanvasViewWindow, and placement follows w's menu. It calls
        /// FlashControl without checking IsFlashWindow, so FlashControl must be set.
        /// </summary>
        public void OpenMaterial(Html5ContentViewWindow w)
        {
            if (this.BookSettingData != null && File.Exists(this.BookSettingData.MaterialFilePath) == false)
            {
                MessageBoxEx.Show(this, "ファイルの読み込みに失敗しました。");
                return;
            }
            // 既に開いている場合は何もしない
            foreach (Window window in w.CanvasViewWindow.OwnedWindows)
            {
                if (window is MaterialWindow)
                {
                    return;
                }
            }
            FlashControl.CallFunction("NoMode");
            FlashControl.CallFunction("VisualVisible", true);
            MenuControl.ChangeVisualVisubleIcon(true);
            var panelPoint = MenuControl.MenuPanel.PointToScreen(new System.Windows.Point(0, 0));
            // The position actually used comes from w's own menu stack panel, not this window's
            // menu.
            panelPoint = w.UCSubHtml5MenuItem.stackpanelMenuPanel.PointToScreen(new System.Windows.Point(0, 0));
            panelPoint.X = panelPoint.X * InitializePresentation.SystemDpiScale;
            panelPoint.Y = panelPoint.Y * InitializePresentation.SystemDpiScale;
            var materialWindow = getMaterialWindow();
            if (materialWindow == null)
            {
                materialWindow = new MaterialWindow(this.BookSettingData, this.FlashControl, this.IsContentReadMode);
            }

            // While the editor is open, w's capture item and slide-menu button are disabled, and
            // w.materialWindow_Closed is registered to run when the editor closes.
            if (materialWindow != null)
            {
                materialWindow.Closed += w.materialWindow_Closed;
                w.UCCaptureItem.IsEnabled = false;
                w.buttonShowSlideMenu.IsEnabled = false;
            }


            if (materialWindow.IsError == false)
            {
                // The canvas view owns the editor, so the duplicate check above finds it on the
                // next call.
                materialWindow.Owner = w.CanvasViewWindow;
                if (w.MenuLeftPosition)
                {
                    materialWindow.Left = panelPoint.X;
                }
                else
                {
                    materialWindow.Left = panelPoint.X + w.MenuControl.ActualWidth - materialWindow.Width;
                }
                materialWindow.Top = panelPoint.Y + 10;
                materialWindow.Height = w.ActualHeight - 100;
                materialWindow.Show();
            }
            else
            {
                materialWindow.Close();
            }
        }

        /// <summary>
        /// 教材編集機能を取得します。
        /// </summary>
        /// <returns>教材編集機能　メインウィンドウ</returns>
        protected virtual MaterialWindow getMaterialWindow()
        {
            // Creates a new editor each time it is called; OpenMaterial's duplicate check is what
            // stops a second one.
            return new MaterialWindow(this.BookSettingData, this.FlashControl, this.IsContentReadMode);
        }

        /// <summary>
        /// ファイルを開きます。
        /// </summary>
        public void OpenFile()
        {
            // ファイルを開く　ダイアログを設定
            var ofd = new System.Windows.Forms.OpenFileDialog();

            // Each subject gets its own filter list: maths/science adds *.spr, English *.tmex,
            // Social *.tmcx, and Japanese neither; any other start type sees only "all files".
            // Each filter is description|patterns, and the pairs are joined by '|'.
            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.MathAndScience:
                    ofd.Filter = "オリジナル板書対応形式(*.sobs;*.spr;*.doc;*.docx;*.ppt;*pptx;*.xls;*xlsx;*.jtd;*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.xps;*.pdf)|*.sobs;*.spr;*.doc*;*.ppt*;*.xls*;*.jtd;*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.xps;*.pdf|オリジナル板書ファイル(*.sobs)|*.sobs|Studyaid D.B.プリントファイル(*.spr)|*.spr|Wordファイル(*.doc;*.docx)|*.doc*|PowerPointファイル(*.ppt;*.pptx)|*.ppt*|Excelファイル(*.xls;*.xlsx)|*.xls*|一太郎ファイル(*.jtd)|*.jtd|画像ファイル(*.jpg;*.jpeg;*.gif;*.png;*.bmp)|*.jpg;*.jpeg;*.gif;*.png;*.bmp|XPSファイル(*.xps)|*.xps|PDFファイル(*.pdf)|*.pdf|全てのファイル|*.*";
                    break;
                case ConstMembers.StartType.English:
                    ofd.Filter = "オリジナル板書対応形式(*.sobs;*.tmex;*.doc;*.docx;*.ppt;*pptx;*.xls;*xlsx;*.jtd;*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.xps;*.pdf)|*.sobs;*.tmex;*.doc*;*.ppt*;*.xls*;*.jtd;*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.xps;*.pdf|オリジナル板書ファイル(*.sobs)|*.sobs|Studyaid D.B.小テストファイル(*.tmex)|*.tmex|Wordファイル(*.doc;*.docx)|*.doc*|PowerPointファイル(*.ppt;*.pptx)|*.ppt*|Excelファイル(*.xls;*.xlsx)|*.xls*|一太郎ファイル(*.jtd)|*.jtd|画像ファイル(*.jpg;*.jpeg;*.gif;*.png;*.bmp)|*.jpg;*.jpeg;*.gif;*.png;*.bmp|XPSファイル(*.xps)|*.xps|PDFファイル(*.pdf)|*.pdf|全てのファイル|*.*";
                    break;
                case ConstMembers.StartType.Japanese:
                    ofd.Filter = "オリジナル板書対応形式(*.sobs;*.doc;*.docx;*.ppt;*pptx;*.xls;*xlsx;*.jtd;*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.xps;*.pdf)|*.sobs;*.doc*;*.ppt*;*.xls*;*.jtd;*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.xps;*.pdf|オリジナル板書ファイル(*.sobs)|*.sobs|Wordファイル(*.doc;*.docx)|*.doc*|PowerPointファイル(*.ppt;*.pptx)|*.ppt*|Excelファイル(*.xls;*.xlsx)|*.xls*|一太郎ファイル(*.jtd)|*.jtd|画像ファイル(*.jpg;*.jpeg;*.gif;*.png;*.bmp)|*.jpg;*.jpeg;*.gif;*.png;*.bmp|XPSファイル(*.xps)|*.xps|PDFファイル(*.pdf)|*.pdf|全てのファイル|*.*";
                    break;
                case ConstMembers.StartType.Social:
                    ofd.Filter = "オリジナル板書対応形式(*.sobs;*.tmcx;*.doc;*.docx;*.ppt;*pptx;*.xls;*xlsx;*.jtd;*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.xps;*.pdf)|*.sobs;*.tmcx;*.doc*;*.ppt*;*.xls*;*.jtd;*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.xps;*.pdf|オリジナル板書ファイル(*.sobs)|*.sobs|Studyaid D.B.小テストファイル(*.tmcx)|*.tmcx|Wordファイル(*.doc;*.docx)|*.doc*|PowerPointファイル(*.ppt;*.pptx)|*.ppt*|Excelファイル(*.xls;*.xlsx)|*.xls*|一太郎ファイル(*.jtd)|*.jtd|画像ファイル(*.jpg;*.jpeg;*.gif;*.png;*.bmp)|*.jpg;*.jpeg;*.gif;*.png;*.bmp|XPSファイル(*.xps)|*.xps|PDFファイル(*.pdf)|*.pdf|全てのファイル|*.*";
                    break;
                default:
                    ofd.Filter = "全てのファイル|*.*";
                    break;
            }
            ofd.Title = "開くファイルを選択してください";
            // Only an OK result with a non-empty path goes on; cancelling does nothing.
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var openFilePath = ofd.FileName;
                if (!string.IsNullOrEmpty(openFilePath))
                {
                    try
                    {
                        string fileExtension = System.IO.Path.GetExtension(openFilePath);
                        // Opened with an empty tool name, unlike OpenCustomTool; any exception,
                        // whatever its cause, ends in the same message.
                        Common.IO.Open.OpenFile(openFilePath, this, this.BookSettingData, true, false, true, "");
                    }
                    catch
                    {
                        MessageBoxEx.Show(this,"指定したファイルの読み込みに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
                    }
                }
            }
        }

        //カスタムツールのファイルの読み込み
        // Pathにツールのファイルへのパスが入る
        public void OpenCustomTool(string Path,string toolName)
        {
            // Same opening call as OpenFile but passing the tool name. The parameter named Path
            // hides System.IO.Path inside this method.
            try
            {
                Common.IO.Open.OpenFile(Path, this, this.BookSettingData, true, false, true, toolName);
            }
            catch
            {
                MessageBoxEx.Show(this, "カスタム機能の読み込みに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
            }
        }

        /// <summary>
        /// デジタル教科書の差し替え機能を行います。
        /// </summary>
        public void ChangeBook()
        {
            // A Flash error state stops the book change and shows the error mode instead.
            if (this.FlashControl != null && this.FlashControl.GetFlashError())
            {
                SetErrorMode();
                return;
            }
            // 既に開いている場合は何もしない
            foreach (Window window in this.OwnedWindows)
            {
                if (window is ChangeBookWindow)
                {
                    return;
                }
                window.IsEnabled = false;
                EnableWindow(window, false);
            }
            // The dialog gets only the class, book name and read-only flag from the current
            // settings, not the paths or tools.
            var bookSettingData = new BookSettingData
         {
             SelectClassName = BookSettingData.SelectClassName,
             SelectClassDirectoryName = BookSettingData.SelectClassDirectoryName,
             BookName = BookSettingData.BookName,
             ReadOnly = BookSettingData.ReadOnly
         };
            ChangeBookWindow cbWindow = new ChangeBookWindow(bookSettingData, this.BookSettingData.BookId);
            // A dialog larger than the screen in either direction falls back to its minimum size
            // in that direction only.
            if (cbWindow.Height > InitializePresentation.ScreenHeight)
            {
                cbWindow.Height = cbWindow.MinHeight;
            }
            if (cbWindow.Width > InitializePresentation.ScreenWidth)
            {
                cbWindow.Width = cbWindow.MinWidth;
            }
            cbWindow.ShowInTaskbar = false;
            // The dialog shares this window's owner when there is one, otherwise this window owns
            // it.
            if (this.Owner != null)
            {
                cbWindow.Owner = this.Owner;
            }
            else
            {
                cbWindow.Owner = this;
            }
            // This window stays disabled while the non-modal dialog is open; nothing in this
            // method enables it again.
            this.IsEnabled = false;
            cbWindow.Show();
        }
        /// <summary>
        /// メインウィンドウの使用可能不可の状態を切り替えます。
        /// </summary>
        /// <param name="target">対象ウィンドウ</param>
        /// <param name="enable">切り替え判断</param>
        public void EnableWindow(Window target, bool enable)
        {
            // Depth-first: descendants are set before their owner, and target itself is never
            // changed. Example: A owns B, which owns C; EnableWindow(A, false) disables C, then B,
            // and leaves A as it was.
            foreach (Window w in target.OwnedWindows)
            {
                EnableWindow(w, enable);
                w.IsEnabled = enable;
            }
        }

        /// <summary>
        /// リンクをクリックした時の動作（派生先で実装させる）
        /// </summary>
        /// <param name="sendData">送られてきた動作用のデータ</param>
        /// <returns>リンク動作可不可</returns>
        protected virtual object clickLinkData(object[] sendData)
        {
            // Without page link data, every click reports success without doing anything.
            if (this.pageLinkDocument != null)
            {
                // sendData[0] holds the link id; an empty id refuses the click.
                if (string.IsNullOrEmpty(sendData[0].ToString()))
                {
                    return false;
                }

                var id = sendData[0].ToString();
                if (this.startMode == ConstMembers.StartMode.PresentationMode)
                {
                    // リンクデータの取得
                    var query = "/links/link[@id =" + id + "]";
                    var linkElement = Dorlania.CYTETEC.Common.Xml.Element.SearchXml(this.pageLinkDocument.DocumentElement, query);
                    if (linkElement == null)
                    {
                        MessageBoxEx.Show(this, "指定したリンクのデータが不正です。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
                        return false;
                    }

                    // 編集モードが有効な場合は編集メニューを開く
                    if (MenuControl.LinkEditMode.IsChecked == true)
                    {
                        try
                        {
                            this.editLinkData(linkElement);
                            return true;
                        }
                        catch (Exception ex)
                        {
                            MessageBoxEx.Show(this, "不明なエラーが発生しました。\n" + ex.Message, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
                            return false;
                        }
                    }

                    // 編集モードＡＢが有効な場合、リンク編集を行う
                    if (MenuControl.IsCopyMode())
                    {
                        try
                        {
                            // 編集モードＡＢで開く場合は、元データをコピーして開く
                            this.editLinkData(linkElement, true);
                            return true;
                        }
                        catch (Exception ex)
                        {
                            MessageBoxEx.Show(this, "不明なエラーが発生しました。\n" + ex.Message, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
                            return false;
                        }
                    }
                }

                // Otherwise the link is followed; a false result from OpenLink means it was not
                // opened, and the click reports false.
                var linkOperation = new LinkOperation(this.BookSettingData, id, this.pageLinkDocument, this);
                if (linkOperation.OpenLink(this.IsContentReadMode) == true)
                {
                    return true;
                }
                else
                {
                    // ウィンドウの枚数が上限値となっているため、リンクを開かない
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// リンクを作成する動作
        /// </summary>
        /// <param name="sendData">リンクを作成する範囲の座標と作成するリンクの種類</param>
        /// <returns>リンク作成可不可</returns>
        protected bool createLinkData(object[] sendData)
        {
            // Needs at least the two corner points (four values); a fifth value, when present, is
            // the link type.
            if (sendData.Count() < 4)
            {
                MessageBoxEx.Show(this, "Flash側から不正な値を受け取りました。");
                return false;
            }
            try
            {
                // The values must be boxed doubles; boxed integers or strings fail the cast, which
                // the catch reports.
                var rect1 = new System.Windows.Point((double)sendData[0], (double)sendData[1]);
                var rect2 = new System.Windows.Point((double)sendData[2], (double)sendData[3]);
                var linkType = (sendData.Length > 4) ? (string)sendData[4] : "";
                var inputLinkWindow = new InputLinkWindow(rect1, rect2, Brushes.LightBlue.ToString(), this.BookSettingData, linkType);
                inputLinkWindow.Owner = this;
                // Edit and cancel handlers are attached before showing; this window is disabled
                // until the dialog raises one of them.
                inputLinkWindow.EditItem += inputLinkWindow_EditItem;
                inputLinkWindow.Canceled += inputLinkWindow_Canceled;
                inputLinkWindow.Show();
                this.IsEnabled = false;
                return true;
            }
            catch (System.Exception ex)
            {
                MessageBoxEx.Show(this, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Opens the link dialog for an existing element; in copy mode the dialog receives
        /// isCopyMode true. Delete and update handlers are attached as well as edit and cancel.
        /// </summary>
        protected void editLinkData(XmlElement linkElement, bool isCopyMode = false)
        {
            try
            {
                var inputLinkWindow = new InputLinkWindow(linkElement, this.BookSettingData, isCopyMode);
                inputLinkWindow.Owner = this;
                inputLinkWindow.EditItem += inputLinkWindow_EditItem;
                inputLinkWindow.DeleteItem += inputLinkWindow_DeleteItem;
                inputLinkWindow.Canceled += inputLinkWindow_Canceled;
                inputLinkWindow.UpdateLink += inputLinkWindow_UpdateLink;
                inputLinkWindow.Show();
                // Disabled only after Show succeeds, so a failure in the dialog's constructor
                // leaves this window enabled.
                this.IsEnabled = false;
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, ex.Message);
            }
        }

        /// <summary>
        /// Suken式ブラインドモードを切り替えます。
        /// </summary>
        /// <param name="refreshPage">ページ更新可不可</param>
        public void VisibleDorlaniaBlindMode(bool refreshPage = true)
        {
            // Browser windows ignore blind mode. Flash receives the global DorlaniaBlind setting,
            // and the page is redrawn unless refreshPage is false.
            if (IsFlashWindow)
            {
                FlashControl.CallFunction("DorlaniaBlindMode", InitializePresentation.DorlaniaBlind);
                if (refreshPage)
                {
                    this.RefreshPage();
                }
            }
        }

        /// <summary>
        /// 白地、黒地モードを切り替えます。
        /// </summary>
        /// <param name="isBlack">白地か黒地判断フラグ</param>
        public void ChangeColorMode(bool? isBlack = null)
        {
            // A null argument lets changeColorMode take the mode from the opener or the settings.
            this.changeColorMode(isBlack);
        }

        /// <summary>
        /// 書きこみモードを検索して、実行します。
        /// </summary>
        /// <param name="mode">書きこみモード</param>
        public void ExecuteFunction(string mode)
        {
            // Asks the Run helper for the setting window that matches the mode name; a null result
            // is treated as a Flash error.
            if (MenuControl != null)
            {
                SettingWindow settingWindow = null;
                if (MenuControl != null)
                {
                    settingWindow = FlashTool.CallFunction(mode, menuTitle);
                }
                else
                {
                    return;
                }
                if (settingWindow != null)
                {
                    // The stored window is what AdjustOptionWindow positions and what F4 closes;
                    // the Closed handler clears it and enables the sidebar again.
                    settingWindow.Closed += settingWindow_Closed;
                    openedSettingWindow = settingWindow;
                    enableSidebar(false);
                    settingWindow.Show();
                    // Stamp mode keeps the setting window at its own position; all other modes are
                    // moved next to the menu.
                    if (mode != "StampMode")
                    {
                        AdjustOptionWindow();
                    }
                }
                else
                {
                    SetErrorMode();
                }
            }
        }

        /// <summary>
        /// 他クラスの教材を先生持ち出し可能な状態にするために必要なデータをテンポラリに作る
        /// </summary>
        /// <param name="listBoxClassList">他クラスのリストボックス</param>
        /// <param name="otherClassSettingData">他クラスの情報</param>
        /// <param name="objectDataDocument">オブジェクトのXMLのドキュメント</param>
        /// <param name="objectFileName">オブジェクトのXMLのファイル名</param>
        /// <param name="objectDirectoryName">オブジェクトのXMLのディレクトリ名</param>
        /// <returns>作成されたXMLファイルのパス</returns>
        protected string prepareCompData(System.Windows.Controls.ListBox listBoxClassList, BookSettingData otherClassSettingData, XmlDocument objectDataDocument, string objectFileName, string objectDirectoryName)
        {
            // Needs a selected list item that is an XmlElement carrying "name" and "directory"
            // attributes; anything else returns null.
            if (listBoxClassList != null && listBoxClassList.SelectedItem != null)
            {
                string className;
                string classDirectoryName;

                //選択された他クラスの情報を取得
                var selectedItem = listBoxClassList.SelectedItem as XmlElement;
                if (selectedItem != null)
                {
                    className = selectedItem.GetAttribute("name");
                    classDirectoryName = selectedItem.GetAttribute("directory");
                    // The selection is cleared once the attributes are read, so the list shows no
                    // selection afterwards.
                    listBoxClassList.SelectedIndex = -1;
                    if (!string.IsNullOrEmpty(classDirectoryName))
                    {
                        // Builds <temp>/<classDirectory>/<objectDirectory> under the temporary
                        // work path; failure to create it shows a message and returns null.
                        DirectoryInfo tempWorkDirectory = new DirectoryInfo(InitializePresentation.TempWrokPath);
                        DirectoryInfo compDirectory = null;
                        DirectoryInfo compOriginalDir = null;
                        try
                        {
                            tempWorkDirectory.Create();
                            compDirectory = tempWorkDirectory.CreateSubdirectory(Path.Combine(classDirectoryName, objectDirectoryName));
                        }
                        catch
                        {
                            MessageBoxEx.Show(this, "一時フォルダーを作成できませんでした。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
                            return null;
                        }
                        if (compDirectory == null)
                        {
                            return null;
                        }
                        // The data file path relative to the book:
                        // <bookDirectory>/<objectDirectory>/<objectFileName>, combined below under
                        // each class's save folder.
                        string originalCompFilePath = Path.Combine(this.BookSettingData.BookDirectoryName, objectDirectoryName, objectFileName);
                        if (string.IsNullOrEmpty(originalCompFilePath))
                        {
                            MessageBoxEx.Show(this, "一時フォルダーを作成できませんでした。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
                            return null;
                        }
                        //テンポラリ配下に有効な情報が何もなければ作る
                        string compOtherFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, InitializePresentation.DataSavePath, classDirectoryName, originalCompFilePath);
                        string compThisFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, InitializePresentation.DataSavePath, "class0", originalCompFilePath);
                        //書き込みの時のコピー元の書き込みが存在する場合、テンポラリにコピーする。
                        if (!string.IsNullOrEmpty(compThisFilePath))
                        {
                            string targerCompFilePath;
                            try
                            {
                                // The "class0" file is copied into
                                // <temp>/class0/<objectDirectory>, overwriting any earlier copy
                                // and setting Normal attributes.
                                compOriginalDir = tempWorkDirectory.CreateSubdirectory(Path.Combine("class0", objectDirectoryName));
                                targerCompFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, compOriginalDir.FullName, objectFileName);
                                if (!string.IsNullOrEmpty(targerCompFilePath))
                                {
                                    if (!Common.IO.File.Copy(compThisFilePath, targerCompFilePath, true, FileAttributes.Normal))
                                    {
                                        MessageBoxEx.Show(this, "書きこみの情報の読み込みに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
                                        return null;
                                    }
                                }
                                // HTML windows also copy the sibling files named <object base
                                // name>*.dat. Example: "p12.xml" copies p12.dat, p12_1.dat and
                                // similar files.
                                if (this is HTMLContentsWindow)
                                {
                                    HTMLContentsWindow htmlWindow = this as HTMLContentsWindow;
                                    if (htmlWindow != null)
                                    {
                                        String[] imageFiles = Directory.GetFiles(Path.GetDirectoryName(compThisFilePath), Path.GetFileNameWithoutExtension(objectFileName) + "*.dat");
                                        foreach (String imageFile in imageFiles)
                                        {
                                            targerCompFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, compOriginalDir.FullName, Path.GetFileName(imageFile));
                                            Common.IO.File.Copy(imageFile, targerCompFilePath, true, FileAttributes.Normal);
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                MessageBoxEx.Show(this, "書きこみの情報の読み込みに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
                                return null;
                            }
                        }
                        // The selected class's file and, for HTML windows, its .dat files go into
                        // the class folder made above; if a document was passed in, it is reloaded
                        // from the source file.
                        if (!string.IsNullOrEmpty(compOtherFilePath))
                        {
                            string tempCompFilePath;
                            try
                            {
                                //テンポラリに他クラスの情報をコピーする。
                                tempCompFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, compDirectory.FullName, objectFileName);
                                if (!Common.IO.File.Copy(compOtherFilePath, tempCompFilePath, true, FileAttributes.Normal))
                                {
                                    MessageBoxEx.Show(this, "書きこみの情報の読み込みに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
                                    return null;
                                }
                                if (this is HTMLContentsWindow)
                                {
                                    HTMLContentsWindow htmlWindow = this as HTMLContentsWindow;
                                    if (htmlWindow != null)
                                    {
                                        String[] imageFiles = Directory.GetFiles(Path.GetDirectoryName(compOtherFilePath), Path.GetFileNameWithoutExtension(objectFileName) + "*.dat");
                                        foreach (String imageFile in imageFiles)
                                        {
                                            tempCompFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, compDirectory.FullName, Path.GetFileName(imageFile));
                                            Common.IO.File.Copy(imageFile, tempCompFilePath, true, FileAttributes.Normal);
                                        }
                                    }
                                }

                                //オブジェクトのドキュメントが存在する場合
                                if (objectDataDocument != null)
                                {
                                    objectDataDocument.Load(compOtherFilePath);
                                }
                            }
                            catch
                            {
                                MessageBoxEx.Show(this, "書きこみの情報の読み込みに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
                                return null;
                            }
                        }
                        else
                        {
                            objectDataDocument = null;
                        }
                        //ドキュメントが存在した場合、クラス名と、ディレクトリ名とファイルパスを、ブック設定データに入れておく。
                        otherClassSettingData.SelectClassName = className;
                        otherClassSettingData.SelectClassDirectoryName = classDirectoryName;
                        otherClassSettingData.FileListDocument = this.BookSettingData.FileListDocument;
                        otherClassSettingData.DataDirectoryPath = this.BookSettingData.DataDirectoryPath;
                        otherClassSettingData.BookDirectoryName = this.BookSettingData.BookDirectoryName;
                        return compOtherFilePath;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// ページの更新を行います。
        /// </summary>
        protected virtual void RefreshPage()
        {
        }

        /// <summary>
        /// 文字情報を読み込みます。
        /// </summary>
        /// <param name="targetDocument">文字情報XML</param>
        /// <returns>文字情報の読み込み可否</returns>
        protected virtual bool loadTextData(XmlDocument targetDocument)
        {
            // pageタグ属性にtextsize属性があればデータをロードする
            if (targetDocument != null)
            {
                // Each attribute is parsed on its own: a bad value only makes the result false and
                // keeps the previous value. Example: textsize="abc", textLeading="4" → textSize
                // unchanged, textLeading 4, returns false.
                bool returnBool = true;
                var pageElement = targetDocument.SelectSingleNode("//page") as XmlElement;
                if (pageElement != null)
                {
                    try
                    {
                        string textSize = pageElement.GetAttribute("textsize");
                        if (!string.IsNullOrEmpty(textSize))
                        {
                            this.textSize = int.Parse(textSize);
                        }
                    }
                    catch
                    {
                        returnBool = false;
                    }
                    try
                    {
                        string textLeading = pageElement.GetAttribute("textLeading");
                        if (!string.IsNullOrEmpty(textLeading))
                        {
                            this.textLeading = int.Parse(textLeading);
                        }
                    }
                    catch
                    {
                        returnBool = false;
                    }

                    // MenuControl must already be set; its own load result is combined into the
                    // return value.
                    if (this.MenuControl.loadMenuInfo(targetDocument) == false)
                    {
                        returnBool = false;
                    }
                    return returnBool;
                }
                else
                {
                    // A document without a page element gets subject defaults and returns true:
                    // English uses the global size and leading, Japanese vertical text windows use
                    // the vertical values, and Japanese kanbun Flash windows get the kanbun size
                    // and kunten setting.
                    switch (InitializePresentation.StartType)
                    {
                        case ConstMembers.StartType.English:
                            this.textSize = InitializePresentation.GlobalTextSize;
                            this.textLeading = InitializePresentation.GlobalTextLeading;
                            break;
                        case ConstMembers.StartType.Japanese:
                            if (this is TextViewVerticalWindow)
                            {
                                this.textSize = InitializePresentation.GlobalVerticalTextSize;
                                this.textLeading = InitializePresentation.GlobalVerticalTextLeading;
                            }
                            else if (this is FlashContentsVerticalWindow)
                            {
                                this.textSize = InitializePresentation.GlobalKanbunTextSize;
                                var menu = MenuControl as UCSubEngMenu;
                                if (menu != null)
                                {
                                    menu.buttonKunten.IsChecked = InitializePresentation.GlobalKanbunKunten;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    return true;
                }
            }
            // A null document returns false and changes nothing.
            return false;
        }

        /// <summary>
        /// 文字情報を書き込みます。
        /// </summary>
        /// <param name="targetDocument">文字情報XML</param>
        /// <returns>文字情報の書きこみ可否</returns>
        protected virtual bool setTextData(XmlDocument targetDocument)
        {
            if (targetDocument != null)
            {
                var pageElement = targetDocument.SelectSingleNode("//page") as XmlElement;
                // When the root is "presentation" and has no page, a page with pageno "0" is
                // appended so the values have somewhere to go.
                if (pageElement == null && targetDocument.DocumentElement.Name == "presentation")
                {
                    var rootElement = targetDocument.DocumentElement;
                    var addedpage = targetDocument.CreateElement("page");
                    try
                    {
                        rootElement.AppendChild(addedpage);
                        pageElement = targetDocument.SelectSingleNode("//page") as XmlElement;
                        pageElement.SetAttribute("pageno", "0");
                    }
                    catch
                    {
                        return false;
                    }
                }
                if (pageElement != null)
                {
                    // Writes the same attribute names that loadTextData reads ("textsize" and
                    // "textLeading"), so a save-and-load round trip keeps both values.
                    pageElement.SetAttribute("textsize", textSize.ToString());
                    pageElement.SetAttribute("textLeading", textLeading.ToString());
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 選択したページを開きます。
        /// 差し替え機能にて使用
        /// </summary>
        /// <param name="bookId">ブックＩＤ</param>
        /// <param name="startPageNo">ページ</param>
        public void OpenBook(string bookId, int startPageNo)
        {
            #region Template_OpenBookChagescreen
            //ChangeBookデータが開いてる時は、処理を行わない
            // 既に開いている場合は何もしない
            foreach (Window window in this.OwnedWindows)
            {
                // Pages cannot be opened while the book-change dialog is owned by this window.
                if (window is ChangeBookWindow)
                {
                    return;
                }
            }
            #endregion
            this.openPresenWindow(startPageNo, bookId);
        }

        /// <summary>
        /// オープンするプレゼンウィンドウをオープンします。
        /// </summary>
        /// <param name="startPageNo">表示ページ</param>
        /// <param name="bookId">ブックＩＤ</param>
        private void openPresenWindow(int startPageNo,string bookId)
        {
            // An empty id or invalid book info ends the call without any message.
            if (string.IsNullOrEmpty(bookId))
            {
                return;
            }
            var bookData = new Common.Book.BookData();
            
            //ブック情報クラスインスタンス生成
            var bookInfo = new Common.Book.BookInfo(bookId);

            //ブック情報クラスが有効でなければ処理を抜ける
            if (!bookInfo.HasValue)
            {
                return;
            }

            var dirInfo = new DirectoryInfo(bookInfo.BookDirectory);
            if (dirInfo == null)
            {
                return;
            }

            //ブック設定データインスタンス生成
            var newBookSettingData = new BookSettingData();
            // The new book settings keep the current class and read-only state and take the
            // subject, name, id and directory from the book info.
            newBookSettingData.SelectClassName = this.BookSettingData.SelectClassName;
            newBookSettingData.SelectClassDirectoryName = this.BookSettingData.SelectClassDirectoryName;
            newBookSettingData.ReadOnly = this.BookSettingData.ReadOnly;
            newBookSettingData.SubjectName = bookInfo.BookSubject;
            newBookSettingData.BookName = bookInfo.BookName;
            newBookSettingData.BookId = bookInfo.BookId;
            newBookSettingData.BookDirectoryName = bookInfo.BookDirectoryName;

            //ブックデータクラスで、ブック設定データインスタンスにデータを取得
            if (bookData.prepareUserData(newBookSettingData, bookInfo.BookDirectory, false) &&
                bookData.prepareLoadData(newBookSettingData))
            {
                //変更するウィンドウがプレゼンウィンドウではない場合は処理を抜ける
                var presenWindow = this as PresenWindow;
                // Only a PresenWindow can switch books, and its data is saved first; a failed save
                // cancels the switch.
                if (presenWindow == null)
                {
                    return;
                }

                //現在のウィンドウの情報を保存する。処理が失敗したら抜ける。
                if (presenWindow.SaveXmlData() == false)
                {
                    return;
                }

                //引数で得た情報でウィンドウの表示
                PresenWindow newPresenWindow = new PresenWindow(newBookSettingData, true, startPageNo);
                // The size is multiplied by SystemDpiScale, and the new window records this one in
                // OpenOwner rather than Owner.
                newPresenWindow.Width = newPresenWindow.Width * InitializePresentation.SystemDpiScale;
                newPresenWindow.Height = newPresenWindow.Height * InitializePresentation.SystemDpiScale;
                newPresenWindow.OpenOwner = this;
                newPresenWindow.MinWidth = 500 * InitializePresentation.SystemDpiScale;
                newPresenWindow.MinHeight = 580;
                newPresenWindow.Show();
            }
        }

        /// <summary>
        /// フォントをembedします。
        /// </summary>
        /// <param name="subjectFont">教科固有フォントかどうかを判断するフラグ</param>
        /// <returns>フォントembedの可否</returns>
        protected bool embedFont(bool subjectFont = false)
        {
            //共通フォント
            if (this.FlashControl == null)
            {
                // Finds the Flash control when it is not set yet; without one, no font is embedded
                // and false is returned.
                this.FlashControl = Dorlania.CYTETEC.Common.Object.Control.GetVisualChild<UCFlashControl>(this);
                if (this.FlashControl == null)
                {
                    MessageBoxEx.Show(this, "フォントの設定に失敗しました。");
                    return false;
                }
            }
            //英語固有＆国語固有

            string tempEmbededPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.TempWrokPath, "CommonFonts.swf");
            // The common font file is always sent to Flash with the extra flag true; if its path
            // cannot be formed, a message is shown but the method goes on.
            if (!string.IsNullOrEmpty(tempEmbededPath))
            {
                FlashControl.CallFunction("EmbedFont", tempEmbededPath, true);
            }
            else
            {
                MessageBoxEx.Show(this, "システムで使用するフォントのロードに失敗しました。");
            }
            if (subjectFont)
            {
                string swfFileName = "";
                // Only Japanese and English have subject font files; for any other start type the
                // file name stays empty.
                switch (InitializePresentation.StartType)
                {
                case ConstMembers.StartType.Japanese:
                    swfFileName = "JapaneseFonts.swf";
                    break;
                case ConstMembers.StartType.English:
                    swfFileName = "EnglishFonts.swf";
                    break;
                }
                string tempSubjectEmbededPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, InitializePresentation.TempWrokPath, swfFileName);
                if (!string.IsNullOrEmpty(tempSubjectEmbededPath))
                {
                    FlashControl.CallFunction("EmbedFont", tempSubjectEmbededPath);
                }
                else
                {
                    // A missing subject font path returns false without a message, unlike the
                    // common font above.
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 白地・黒地モードを切り替えます。
        /// </summary>
        /// <param name="isBlackMode">白地、黒地判断フラグ</param>
        protected virtual void changeColorMode(bool? isBlackMode = null)
        {
            bool isBlack;
            // 引数指定なしの場合は、Config.xmlの値を取得する
            if (isBlackMode == null)
            {
                // Without an argument, the mode is taken in this order: the opening presentation
                // window's mode, then this window's own mode under emulation execution mode, then
                // the global setting. Example: a note opened from a black window starts black.
                var presenWindow = OpenOwner as PresenTemplateWindow;
                if (OpenOwner != null && presenWindow != null)
                {
                    isBlack = presenWindow.IsBlackColorMode;
                }
                else if (FlashControl.EmulationExecutionMode)
                {
                    isBlack = this.IsBlackColorMode;
                }
                else
                {
                    isBlack = InitializePresentation.GlobalColorMode;
                }
            }
            else
            {
                isBlack = isBlackMode.Value;
            }
            if (IsFlashWindow)
            {
                // Flash receives the background as a hex string: "000000" for black and "FFFFFF"
                // for white.
                if (isBlack)
                {
                    FlashControl.ChangeBackgroundColor("000000");
                }
                else
                {
                    FlashControl.ChangeBackgroundColor("FFFFFF");
                }
                // Text view windows change only the background; the other Flash windows also send
                // the global colour mode, and the menu icon is updated only under emulation
                // execution mode.
                if (!(this is TextViewVerticalWindow) && !(this is TextViewWindow))
                {
                    if (FlashControl.EmulationExecutionMode)
                    {
                        MenuControl.ChangeColoModeIcon(isBlack);
                    }
                    FlashControl.CallFunction("ChangeGlobalColorMode", isBlack);
                }
            }
            // Stored for browser windows too, so windows opened from this one inherit the mode
            // through OpenOwner.
            IsBlackColorMode = isBlack;
        }

        /// <summary>
        /// マウスカーソルの表示を行う場合、カーソル移動後一定時間非表示にする
        /// </summary>
        protected virtual void mouseCursorSetting()
        {
            if (IsFlashWindow)
            {
                FlashControl.CallFunction("SetMouseCursorHidden", InitializePresentation.IsMouseCursorHidden);
            }
        }

        /// <summary>
        /// Merges this book's link file with the same-named files found for other books and saves
        /// the result to linkXmlPath. If nothing was loaded, linkXmlPath is set to null. Any
        /// exception is swallowed and leaves linkXmlPath unchanged.
        /// </summary>
        protected void mergeLinkData(string linkXmlFileName, ref string linkXmlPath)
        {
            try
            {
                var linkDoc = new XmlDocument();
                string linkXmlFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, this.BookSettingData.LinkDirectoryPath, linkXmlFileName);
                if (!string.IsNullOrEmpty(linkXmlFilePath))
                {
                    linkDoc.Load(linkXmlFilePath);
                }
                var bookIds = Dorlania.CYTETEC.Presentation.Common.Book.Page.GetOtherBookLinkDatas(this.BookSettingData.LinkDirectoryPath);
                if (bookIds != null)
                {
                    foreach (var bookId in bookIds)
                    {
                        // Each entry from GetOtherBookLinkDatas is combined directly with the file
                        // name; only existing files are read.
                        string linkXmlFilePath2 = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, bookId, linkXmlFileName);
                        if (File.Exists(linkXmlFilePath2))
                        {
                            // The first other file becomes the base when this book had no link
                            // file.
                            if (linkDoc == null || !linkDoc.HasChildNodes)
                            {
                                linkDoc = new XmlDocument();
                                linkDoc.Load(linkXmlFilePath2);
                            }
                            else
                            {
                                var otherLinkDoc = new XmlDocument();
                                otherLinkDoc.Load(linkXmlFilePath2);

                                if (otherLinkDoc != null)
                                {
                                    if (otherLinkDoc.DocumentElement != null)
                                    {
                                        foreach (XmlNode child in otherLinkDoc.DocumentElement.ChildNodes)
                                        {
                                            // Deep ImportNode is needed because nodes from another
                                            // document cannot be appended directly. Example: this
                                            // book has links 1 and 2, another has 3 → the saved
                                            // file lists 1, 2 and 3.
                                            var node = linkDoc.ImportNode(child, true);
                                            linkDoc.DocumentElement.AppendChild(node);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (linkDoc != null && linkDoc.HasChildNodes)
                {
                    linkDoc.Save(linkXmlPath);
                }
                else
                {
                    linkXmlPath = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// エラーモードのメッセ開示を開示します。
        /// </summary>
        protected virtual void SetErrorMode()
        {
            // Shows the Flash error message and disables the menu and both side panels; any
            // exception, such as a null panel, is ignored.
            try
            {
                MessageBoxEx.Show(this, "Flash Player上でエラーが発生しました。\nご不便をおかけして申し訳ございませんが、デジタル教科書を一度終了し、再度起動してください。\nこのメッセージが繰り返し表示される場合、データが壊れている、または正しくインストールされていない可能性があります。\n", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
                this.MenuControl.IsEnabled = false;
                this.ChangeMenuPanelLeft.IsEnabled = false;
                this.ChangeMenuPanelRight.IsEnabled = false;
            }
            catch
            {
            }
        }
        /// <summary>
        /// プレゼンウィンドウが閉じる際に行う処理です。
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">CancelEventArgs</param>
        private void PresenTemplateWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A result of false from the owned windows cancels the close. true and null both let
            // it go on: !null is null, and null == true is false.
            var result = WindowOperator.CloseOpenOwnerWindows(this);
            // 開いているウィンドウにてキャンセルされた場合、クローズしない。
            if (!result == true && result != null)
            {
                e.Cancel = true;
                return;
            }
            // キー設定動作が行われていた時に登録されたイベントを解放する
            if (keyHook != null)
            {
                try
                {
                    keyHook.Dispose();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Windowの表示状態が変化した時に、所有しているウィンドウの表示状態を合わせます。
        /// </summary>
        /// <param name="sender">DependencyObject</param>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        protected void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The new value arrives boxed; anything that is not a bool is ignored.
            bool? isVisible = e.NewValue as Boolean?;
            if (!isVisible.HasValue)
            {
                return;
            }

            // Only directly owned windows follow: they are Hidden when this window hides and
            // Visible again when it shows.
            foreach (Window window in this.OwnedWindows)
            {
                if ((isVisible == false))
                {
                    window.Visibility = Visibility.Hidden;
                }
                else
                {
                    window.Visibility = Visibility.Visible;
                }
            }
        }
        public virtual void MovePage_Click(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// 設定ウィンドウがクローズされた時の動作です。
        /// </summary>
        /// <param name="sebder">object</param>
        /// <param name="e">EventArgs</param>
        protected virtual void settingWindow_Closed(object sebder, EventArgs e)
        {
            // メニューコントロールが読み込まれているか
            if (MenuControl != null)
            {
                // Undoes the setting-window state: the sidebar and menu panel are enabled at full
                // opacity, and clearing openedSettingWindow makes F4 and AdjustOptionWindow see no
                // open window.
                enableSidebar(true);
                MenuControl.MenuPanel.IsEnabled = true;
                MenuControl.MenuPanel.Opacity = 1;
                openedSettingWindow = null;
                if (IsFlashWindow)
                {
                    // Flash windows restore material moving and cancel the drawing mode; browser
                    // windows instead call the page script dorlania.draw.ChangeCursorMode.
                    FlashControl.CallFunction("MoveMaterial", true);
                    FlashControl.CallFunction("ModeCancel");
                }
                else
                {
                    Common.JS.GlobalMethod.InvokeScript(WebBrowserControl, "dorlania.draw.ChangeCursorMode");
                }

            }
        }

        /// <summary>
        /// リンク作成、編集時用のダイアログで編集を行った時の動作
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        protected virtual void inputLinkWindow_EditItem(object sender, EventArgs e)
        {
            return;
        }

        protected virtual void inputLinkWindow_DeleteItem(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ダイアログのキャンセルボタンがクリックされた時の動作
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void inputLinkWindow_Canceled(object sender, EventArgs e)
        {
            // Enables the window again first, so it recovers even when the Flash calls below
            // throw. Flash then drops the draft link and gets the current page links again.
            this.IsEnabled = true;
            try
            {
                if (IsFlashWindow)
                {
                    FlashControl.CallFunction("DeleteDraftLink");
                    FlashControl.CallFunction("UpdateLinkData", this.pageLinkDocument.OuterXml);
                }                
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, ex.Message);
            }
        }

        private void inputLinkWindow_UpdateLink(object sender, EventArgs e)
        {
            try
            {
                if (IsFlashWindow)
                {
                    // Only Flash windows act, and only when the dialog carries an updated element.
                    var ilw = sender as InputLinkWindow;
                    if (ilw == null)
                    {
                        return;
                    }
                    if (ilw.updataLinkElement == null)
                    {
                        return;
                    }
                    var updateLink = System.Xml.Linq.XElement.Parse(ilw.updataLinkElement.OuterXml);

                    var id = ilw.updataLinkElement.GetAttribute(@"id");
                    var linkDoc = System.Xml.Linq.XDocument.Parse(pageLinkDocument.OuterXml);
                    // First throws when no link has the id; the catch below reports that as a
                    // message.
                    var removingLink = linkDoc.Element("links").Elements("link").First(el => (string)el.Attribute("id") == id);
                    if (removingLink == null)
                    {
                        return;
                    }
                    removingLink.Remove();
                    // The updated link is appended at the end of a copy; pageLinkDocument itself
                    // is not changed, and only the rebuilt text goes to Flash.
                    linkDoc.Element("links").Add(updateLink);
                    string tempStr22 = updateLink.ToString();

                    string tempStr23 = linkDoc.ToString();
                    // The text is flattened to one line and text matching an XML declaration is
                    // removed by regex before being sent.
                    tempStr23 = tempStr23.Replace("\r\n","").Replace("\t","");
                    tempStr23 = Regex.Replace(tempStr23, @"<?xml.+?>", "");
                    FlashControl.CallFunction("UpdateLinkData", tempStr23);
                    // Cleared after sending, so the same update is not applied twice.
                    ilw.updataLinkElement = null;
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, ex.Message);
            }
        }

        public virtual void Update_Click(object sender, RoutedEventArgs e)
        {
        }

        public virtual void buttonStopwatch_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// ペンの設定やツールの切替等のキー設定の判断を行います。
        /// </summary>
        /// <param name="sender">KeyHook型のオブジェクト</param>
        /// <param name="e">KeyboardHookedEventArgs型</param>
        protected virtual void keyHook_KeyboardHooked(object sender, KeyboardHookedEventArgs e)
        {
            // The base switch reacts only to F3 and F4. It checks neither key direction nor the
            // active window; keyDownActiveCheck offers that check to overrides.
            switch (e.Key)
            {
                case Key.F3:
                    if (ChangeMenuPanelLeft == null || ChangeMenuPanelRight == null)
                    {
                        break;
                    }
                    // F3 clicks the move button on the panel of the side the menu is currently on.
                    if (MenuLeftPosition == true)
                    {
                        ChangeMenuPanelLeft.ButtonMenuMove_Click(null, null);
                    }
                    else
                    {
                        ChangeMenuPanelRight.ButtonMenuMove_Click(null, null);
                    }
                    break;
                case Key.F4:
                    // Text view windows and vertical Flash content windows ignore F4.
                    if (this is TextViewWindow || this is TextViewVerticalWindow || this is FlashContentsVerticalWindow)
                    {
                        break;
                    }
                    // F4 cycles: an open setting window is closed and grab mode starts; grab mode
                    // switches to select; otherwise grab starts. Grab moves the cursor +1 and
                    // select −1, so alternating presses bring it back.
                    if (openedSettingWindow != null)
                    {
                        openedSettingWindow.Close();
                        FlashTool.Grab();
                        moveMouseCursor(1);
                    }
                    else if (FlashTool.IsGrabMode)
                    {
                        this.CheckMenuPosition(sender);
                        FlashTool.Select();
                        moveMouseCursor(-1);
                    }
                    else
                    {
                        FlashTool.Grab();
                        moveMouseCursor(1);
                    }
                    break;
                default:
                    break;
            }
        }
        protected virtual bool keyDownActiveCheck(KeyboardHookedEventArgs e)
        {
            // Key-up events and the absence of any active window return false, as does an active
            // message box.
            if (e.UpDown == KeyboardUpDown.Up)
            {
                return false;
            }
            Window activeWindow = InitializePresentation.AppClass.Windows.OfType<Window>().SingleOrDefault(wnd => wnd.IsActive);
            if (activeWindow == null || activeWindow is MessageBoxWindow)
            {
                return false;
            }
            // True when this window is active, or when a window it owns is active and is not
            // itself a presentation or HTML5 window, and only while this window is enabled.
            // Example: an owned setting window → true; an owned PresenWindow → false.
            if ((activeWindow == this) ||
                ((activeWindow.Owner == this) && !(activeWindow is PresenTemplateWindow) && !(activeWindow is Html5ContentViewWindow) && !(activeWindow is Html5CanvasViewWindow) && !(activeWindow is Html5TransparentWindow)))
            {
                if (this.IsEnabled)
                {
                    return true;
                }
            }
            return false;
        }

        private void moveMouseCursor(int movePos)
        {
            int xPos, yPos;
            // Shifts the cursor diagonally by movePos pixels. Example: (100,200) with 1 →
            // (101,201).
            var mcPos = System.Windows.Forms.Cursor.Position;
            xPos = mcPos.X + movePos;
            yPos = System.Windows.Forms.Cursor.Position.Y + movePos;
            System.Windows.Forms.Cursor.Position = new System.Drawing.Point(xPos, yPos);
        }

        #endregion
    }
}
