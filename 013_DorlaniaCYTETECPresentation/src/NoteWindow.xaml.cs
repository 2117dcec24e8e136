/*
 * Hosts a Flash-based note view of a textbook spread and keeps the note objects drawn on it in an
 * XML document. The constructor stores the settings and the object document and loads the objects
 * shared by all classes. Window_Loaded loads the Flash loader, and when Flash raises
 * FlashLoadComplete the window opens the spread of the starting page and enables navigation. Each
 * page move loads blank page files into Flash, sends that page's common and individual objects,
 * derives grid or blank mode and records the previous spread. Closing asks Flash for its objects
 * and saves them, except in comparison mode, where another class's note is shown read-only beside
 * this window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;
using System.IO;
using System.IO.Packaging;
using System.Printing;
using System.Security.AccessControl;
using System.Xml;
using System.Windows.Annotations;
using System.Windows.Media.Animation;
using Dorlania.CYTETEC.Common;
using Dorlania.CYTETEC.Common.IO;
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Common.FlashLoader.Book;

using Dorlania.CYTETEC.Presentation.Common.Xml;
using Dorlania.CYTETEC.Presentation.Common.Tool;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common.Book;
using Dorlania.CYTETEC.Presentation.Common;
using Page = Dorlania.CYTETEC.Common.FlashLoader.Book.Page;
using Path = Dorlania.CYTETEC.Common.IO.Path;

namespace Dorlania.CYTETEC.Presentation
{
   /// <summary>
   /// ノート画面ウィンドウ
   /// <para>Flashを表示した画面、Flash上にノート用メニューを表示</para>
   /// </summary>
   public partial class NoteWindow : PresenTemplateWindow
   {
      /// <summary>
      /// Gate for MovePage_Click. It is set true when Flash finishes its first load or reports
      /// DataLoadComplete, and cleared after each successful move, so clicks made while a page is
      /// still loading are ignored.
      /// </summary>
      private bool isDataLoaded;                            /// <summary>教科書データ読み込み判定</summary>
      /// <summary>
      /// True means the page is shown without a grid. movePage overwrites it on each page from the
      /// page's saved gridvisible value.
      /// </summary>
      public bool BlankNoteMode;                            /// <summary>ブランク教科書モード</summary>
      
      /// <summary>
      /// 左側・現在表示しているページ位置
      /// </summary>
      public int NowLeftPageNo { get { return nowLeftPageNo; } }
      
      /// <summary>
      /// 右側・現在表示しているページ位置
      /// </summary>
      public int NowRightPageNo { get { return nowRightPageNo; } }

      #region ### 変数宣言 ###
      /// <summary>今の左側ページ</summary>
      private int nowLeftPageNo = -1000;
      /// <summary>今の右ページ</summary>
      private int nowPage;
      /// <summary>復帰ページリストの保持</summary>
      private LinkedList<int> returnSpreadNo = new LinkedList<int>();
      /// <summary>今の右側ページ</summary>
      private int nowRightPageNo = -1000;
      /// <summary>比較ビューモードFlag</summary>
      private bool compMode;
      /// <summary>読み取り専用判定</summary>
      protected bool isReadOnly;
      #endregion

      #region ### コンストラクタ ###
      /// <summary>
      /// ノート画面
      /// </summary>
      /// <param name="mode">true:ブランクノートモード</param>
      /// <param name="bookSettingData"></param>
      /// <param name="saveObjectDataDoc"></param>
      /// <param name="nowPage"></param>
      /// <param name="compMode"></param>
      public NoteWindow(bool mode, BookSettingData bookSettingData, XmlDocument saveObjectDataDoc, int nowPage,bool compMode = false)
         : base(bookSettingData)
      {
         // InitializeComponent must run first because the lines below use UCChangeMenuLeft,
         // UCChangeMenuRight and uCFlashControl, which it creates.
         InitializeComponent();

         this.BlankNoteMode = mode;
         this.BookSettingData = bookSettingData;
         this.objectDataDocument = saveObjectDataDoc;
         this.nowPage = nowPage;
         this.textSize = 30;
         // compMode true makes this a comparison window: object saves from Flash are dropped, the
         // window turns read-only on load, its side menu starts closed and nothing is saved on
         // closing.
         this.compMode = compMode;

         menuTitle = "【ノート】";

         // On each side menu only the button for the other direction stays visible.
         UCChangeMenuLeft.buttonPrevious.Visibility = Visibility.Hidden;
         UCChangeMenuRight.buttonNext.Visibility = Visibility.Hidden;

         // Common objects are kept in their own document and are merged into each page by movePage
         // only when this window shows a class other than class0.
         this.commonObjectDataDoc = new XmlDocument();
         // 一時フォルダーには開いたクラスだけが写されるので、全クラス共通のデータは保存先から読む
         string commonObjectData = Path.CombinePath(
            true,
            InitializePresentation.DataSavePath,
            "class0",
            this.BookSettingData.BookDirectoryName,
            "note",
            "Data.xml"
         );

         // A missing or unreadable common file leaves commonObjectDataDoc null, and movePage then
         // treats the book as having no common objects. Load errors are swallowed, not reported.
         if (File.Exists(commonObjectData))
         {
            try
            {
               commonObjectDataDoc.Load(commonObjectData);
            }
            catch
            {
               commonObjectDataDoc = null;
            }
         }
         else
         {
            commonObjectDataDoc = null;
         }

         // Every Flash callback arrives through this single handler: load completion, object
         // saves, zoom checks, and book id and stamp requests.
         uCFlashControl.FlashEvent += new Dorlania.CYTETEC.Common.FlashLoader.UCFlashControl.FlashEventHandler(uCFlashControl_FlashEvent);
      }
      #endregion

      #region ### イベント ###

      #region ### ページジャンプイベント
      /// <summary>
      /// ページ移動クリック
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      public override void MovePage_Click(object sender, RoutedEventArgs e)
      {
         // Only clicks that start on a Button are handled. The button's Tag holds a signed spread
         // offset as text.
         if (e.OriginalSource is Button)
         {
            Button button = (Button)e.OriginalSource;
            if (button.IsEnabled && isDataLoaded)
            {
               int spreadNo = 0;
               // The offset is added to the spread of the current page. For example, current
               // spread 5 with Tag "-1" requests spread 4. A Tag that does not parse as an integer
               // is ignored.
               if (int.TryParse(button.Tag.ToString(), out spreadNo))
               {
                  // A result of 0, such as spread 1 with offset -1, makes movePage return false
                  // without loading anything.
                  int nextSpreadNo = Page.GetSpreadNo(BookSettingData.FileListDocument, nowPage) + spreadNo;
                  // isDataLoaded is cleared after each successful move so further clicks are ignored
                  // until Flash raises DataLoadComplete. If movePage fails, the flag stays true.
                  if (movePage(nextSpreadNo, true))
                  {
                     isDataLoaded = false;
                  }
               }
            }
         }
      }
      #endregion

      #region ### ノートモード変更
      /// <summary>
      /// テキストボックスモード変更ボタンクリック
      /// </summary>
      /// <param name="sender"></param>
      public void SetNoteMode(object sender, RoutedEventArgs e)
      {
         // BlankNoteMode is passed by reference so the call can switch the mode in place.
         FlashTool.Kind(ref BlankNoteMode);
      }
      #endregion

      #region ### Flash Event
      /// <summary>
      /// Flashアプリケーション
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e">Flashから渡された値</param>
      private void uCFlashControl_FlashEvent(object sender, FlashEventArgs e)
      {
         // Arguments are expected as an object array. A null array is reported to the user and
         // nothing is dispatched.
         if ((object[])e.Arguments == null)
         {
            MessageBoxEx.Show(this, "Flashから不正な値を受け取りました");
            return;
         }

         // Any cast or call failure inside a case is caught here and shown as a generic Flash
         // connection error, so a wrong argument type never escapes the event.
         try
         {
            switch (e.FunctionName)
            {
               // 読み込み完了時の処理
               case "FlashLoadComplete":
                  flashLoadComplete((bool)((object[])e.Arguments)[0]);
                  // In emulation mode the color mode icon is refreshed after loading so it matches
                  // IsBlackColorMode.
                  if (uCFlashControl.EmulationExecutionMode)
                  {
                     this.MenuControl.ChangeColoModeIcon(IsBlackColorMode);
                  }
                  break;
               // データ読み込み完了時の処理
               case "DataLoadComplete":
                  flashDataLoadComplete((bool)((object[])e.Arguments)[0]);
                  break;
               // 画面上のオブジェクト情報を送られてきた際の動作
               case "SavePresenObject":
                  // Comparison windows show another class's note, so object data sent from Flash
                  // is discarded instead of being written into their document.
                  if (compMode)
                  {
                     break;
                  }
                  // Here Flash pushes its objects while the window is open. Window_Closing pulls
                  // them once more with the flag set to true and with BlankNoteMode.
                  Common.Xml.Save.PresenObject(objectDataDocument, (string)((object[])e.Arguments)[0], false);
                  break;
               case "ZoomCheck":
                  zoomCheck((object[])e.Arguments);
                  break;
               case "GetBookId":
                  // No reply is sent when the book has no id, so Flash gets no answer to this
                  // request.
                  if (string.IsNullOrEmpty(BookSettingData.BookId))
                  {
                     break;
                  }

                  uCFlashControl.CallFunction("CatchBookId",BookSettingData.BookId);
                  break;
               case "GetStampData":
                  // Stamp data is built and sent only when a content directory is set.
                  if (!string.IsNullOrEmpty(BookSettingData.ContentDirectoryPath))
                  {
                     uCFlashControl.CallFunction("CatchStampData",
                        Data.GetStampData(BookSettingData.StampFilePath, BookSettingData.ContentDirectoryPath));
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
      /// Flashの読み込み完了時の動作
      /// </summary>
      /// <param name="result">Flashからの戻り値</param>
      private object flashLoadComplete(bool result)
      {
         // The steps run in this order: apply color and cursor settings, show blind mode,
         // initialize the loader, open the starting spread, embed fonts, then allow navigation. An
         // exception stops the remaining steps and leaves isDataLoaded unset. The method returns
         // true either way.
         try
         {
            // 色モードを設定
            changeColorMode();

            // マウス設定の反映
            mouseCursorSetting();

            // Flash側の処理を記述
            VisibleDorlaniaBlindMode(true);
            uCFlashControl.CallFunction("InitializeLoader", new object[] { 2 });

            // ページジャンプで、2ページ分開く処理のデータ生成
            int spreadNo = Page.GetSpreadNo(BookSettingData.FileListDocument, nowPage);

            // 現在表示しているページ番号取得
            if (spreadNo != 0)
            {
               // returnPage is true, so the opening spread is not pushed onto the return history.
               movePage(spreadNo,true, true);
            }
            embedFont();

            // Navigation is enabled only after the first spread has been requested.
            isDataLoaded = true;
         }
         catch (Exception e)
         {
            MessageBoxEx.Show(this, e.Message);
         }

         return true;
      }

      /// <summary>
      /// データ読み込み完了
      /// </summary>
      /// <param name="result">Flashからの戻り値</param>
      private object flashDataLoadComplete(bool result)
      {
         // Re-enables page moves after MovePage_Click cleared the flag. The handler does not read
         // the returned value.
         isDataLoaded = true;
         return true;
      }
      #endregion

      #region ### 他クラスオブジェクト表示イベント
      /// <summary>
      /// 他クラスオブジェクト表示イベントを処理
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void listBoxClassList_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
         ///クラスリストポップアップを閉じる
         if (MenuControl.PopupClassListData != null)
         {
            // All later work runs only when the class list popup exists and was open when the
            // selection changed. The popup is closed first.
            if (MenuControl.PopupClassListData.IsOpen)
            {
               MenuControl.PopupClassListData.IsOpen = false;
               ListBox listBox = sender as ListBox;
               if (listBox != null)
               {
                  if (listBox.SelectedItem != null)
                  {
                     //データ未取得時は終了
                     BookInfo bookInfo = new BookInfo(BookSettingData.BookId);
                     // Without book info for the current book id there is no book directory to
                     // prepare the selected class's data from.
                     if (!bookInfo.HasValue)
                     {
                        return;
                     }
                     
                     //クラスサブディレクトリを特定
                     XmlElement xmlElement = listBox.SelectedItem as XmlElement;
                     if (xmlElement == null)
                     {
                        return;
                     }
                     
                     BookSettingData subBookSettingData = new BookSettingData();                     
                     XmlDocument saveDoc = new XmlDocument();
                     string subObjectFilePath="";
                     // prepareCompData fills subBookSettingData and saveDoc for the selected class
                     // and returns a file path. The directory of that path becomes the object
                     // directory of the comparison settings.
                     subObjectFilePath = prepareCompData(listBox,subBookSettingData,saveDoc, "Data.xml", "note");

                     subBookSettingData.SaveContentsObjectDirectoryPath = System.IO.Path.GetDirectoryName(subObjectFilePath);
                     // The book id and read-only flag are copied from this window, so the
                     // comparison opens the same book with the same permission.
                     subBookSettingData.BookId= BookSettingData.BookId;
                     subBookSettingData.ReadOnly = BookSettingData.ReadOnly;

                     if (saveDoc == null)
                     {
                        saveDoc = new XmlDocument();
                        Dorlania.CYTETEC.Presentation.Common.Xml.Document.CreatePresentationDocument(saveDoc, "このデータは ノート上に配置したオブジェクトの保存データです。直接編集は行わないでください。");
                     }

                     /// ノートを開く
                     /// <remarks>
                     /// タイトルページは開いたクラスのフォルダとニーモニックを共有しているので、
                     /// タイトルページの表示は現在開いているクラス名とニーモニックから取得する。
                     /// </remarks>
                     BookData bookData = new BookData();
                     // A comparison window is used only when both the user data and the load data
                     // are prepared successfully for the selected class.
                     if (bookData.prepareUserData(
                        subBookSettingData,
                        bookInfo.BookDirectory,
                        true))
                     {
                        if (bookData.prepareLoadData(subBookSettingData))
                        {
                           NoteWindow subClassWindow;
                           /// <remarks>
                           /// 教科書モード
                           /// 
                           /// ここに表示するオブジェクトはクラス共通のものを書かない
                           /// ノートに書かれているデータをそのまま表示する
                           /// 
                           /// </remarks>
                           if (Common.IO.Open.OpenCheck(typeof(NoteWindow), Owner, subBookSettingData.SelectClassName))
                           {
                              subClassWindow = new NoteWindow(
                                 true,
                                 subBookSettingData,
                                 saveDoc,
                                 nowPage,
                                 true
                              );
                              setOtherClassWindow(subClassWindow);
                           }
                           else
                           {
                              // Otherwise every NoteWindow owned by the same owner is laid out
                              // again through setOtherClassWindow. That includes this window if it
                              // is one of them. Errors in this loop are ignored.
                              if (Owner != null && Owner.OwnedWindows.Count > 0)
                              {
                                 try
                                 {
                                    NoteWindow noteWindow;
                                    foreach (Window window in Owner.OwnedWindows)
                                    {
                                       noteWindow = window as NoteWindow;
                                       if (noteWindow != null)
                                       {
                                          // 参照している他クラスウインドウの再表示
                                          setOtherClassWindow(noteWindow);
                                       }
                                    }
                                 }
                                 catch { }
                              }
                           }
                        }
                     }  
                  }
               }
            }
         }
      }

      //他クラスウィンドウ設定
      private void setOtherClassWindow(NoteWindow otherClassWindow)
      {
         // Splits the screen. The other window takes the right half, starting at ScreenWidth / 2 +
         // LeftMargin, and this window takes the left half at LeftMargin. Both sit at TopMargin
         // with full ScreenHeight. For example, a screen width of 1920 with LeftMargin 0 puts the
         // other window at Left 960 with Width 960.
         if (otherClassWindow != null)
         {
            // An existing OpenOwner is kept, so laying out an already open comparison window again
            // does not change whom it belongs to.
            if (otherClassWindow.OpenOwner == null)
            {
               otherClassWindow.OpenOwner = this;
            }

            // The minimum width scales with the system DPI factor, giving 750 at a factor of 1.5.
            // The minimum height stays 580.
            otherClassWindow.MinWidth = 500 * InitializePresentation.SystemDpiScale;
            otherClassWindow.MinHeight = 580;

            otherClassWindow.Left = InitializePresentation.ScreenWidth / 2
               + InitializePresentation.LeftMargin;
            otherClassWindow.Top = InitializePresentation.TopMargin;

            otherClassWindow.Width = InitializePresentation.ScreenWidth / 2;
            otherClassWindow.Height = InitializePresentation.ScreenHeight;

            //サイドメニューを確実に閉じる
            otherClassWindow.CloseSideMenu();

            // Both windows are forced to Normal state, because a maximized window would not show
            // the Left, Top, Width and Height set here.
            otherClassWindow.WindowState = System.Windows.WindowState.Normal;
            otherClassWindow.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
            otherClassWindow.UpdateLayout();
            otherClassWindow.Show();
            
            this.Width = InitializePresentation.ScreenWidth / 2;
            this.Height = InitializePresentation.ScreenHeight;

            this.Left = InitializePresentation.LeftMargin;
            this.Top = InitializePresentation.TopMargin;

            //サイドメニューを確実に閉じる
            this.CloseSideMenu();
            this.WindowState = System.Windows.WindowState.Normal;
         }
      }
      #endregion

      #region ### ウィンドウの制御系
      /// <summary>
      /// 最大化から元に戻す時と逆のイベント処理
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void buttonWindowState_Click(object sender, RoutedEventArgs e)
      {
         // Passing true makes updateWindowSizeButton toggle between maximized and normal instead
         // of only refreshing the labels.
         updateWindowSizeButton(true);
      }
      
      /// <summary>
      /// 閉じるボタンクリック
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void buttonClose_Click(object sender, RoutedEventArgs e)
      {
         this.Close();
      }

      /// <summary>
      /// サイズ変更イベント処理
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
      {
         // Labels are refreshed on every resize, so they also follow a maximize or restore done by
         // other means.
         updateWindowSizeButton();

         AdjustOptionWindow();
      }

      /// <summary>
      /// 位置変更イベント処理
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void Window_LocationChanged(object sender, EventArgs e)
      {
         AdjustOptionWindow();
      }
      #endregion

      #region Windowロードイベント処理
      /// <summary>
      /// Windowロードイベント処理
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      protected void Window_Loaded(object sender, RoutedEventArgs e)
      {
         //エミュレーションフラグを立てる
         uCFlashControl.EmulationExecutionMode = true;
         // Emulation mode starts on. It is turned off only when the opener is a PresenWindow whose
         // Flash control exists and is itself not in emulation mode, so the note follows its
         // opener.
         if (OpenOwner != null && OpenOwner is PresenWindow)
         {
            PresenWindow tempPresenWindow = OpenOwner as PresenWindow;

            //書き込み設定があった場合
            if (tempPresenWindow.FlashControl != null && !tempPresenWindow.FlashControl.EmulationExecutionMode)
            {
               uCFlashControl.EmulationExecutionMode = false;
            }
         }
         //置法設定の反映を行う
         if (uCFlashControl.EmulationExecutionMode)
         {
            // In emulation mode the ruler button is hidden.
            UCSubMenuItem.buttonRuler.Visibility = Visibility.Hidden;
         }

         //Flashファイルの読み込み
         try
         {
            // A false result from LoadLoader is turned into an exception so both failures share
            // one message. Returning here skips menu setup and read-only mode.
            if (!uCFlashControl.LoadLoader())
            {
               throw new Exception();
            }
         }
         catch (Exception ex)
         {
            MessageBoxEx.Show(this, "読み込みファイルにエラーが発生しました。\n【エラー詳細】" + "\n" + ex.Message);
            return;
         }

         if (MenuControl != null)
         {
            MenuControl.VisibleControlFromName("buttonKind", Visibility.Visible);
         }

         // setMenuStatus hooks resizing and the class list, so it runs only after the loader has
         // loaded.
         setMenuStatus();

         // Comparison windows get a title with the class name and a notice that writing is not
         // saved, and their menus and button styles switch to read-only.
         if (compMode)
         {
            Title = "ノート◆◆◆" + BookSettingData.SelectClassName + "◆◆◆　＊この画面への書き込みは保存されません＊";
            ReadOnlyMode();
         }
      }
      #endregion

      #region Windowクローズイベント
      /// <summary>
      /// クローズイベント
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void Window_Closed(object sender, EventArgs e)
      {
         // A pending settings window is closed together with this one.
         if (openedSettingWindow != null)
         {
            // 開く予定の設定画面を破棄
            openedSettingWindow.Close();
         }

         // The Flash control is disposed here, after Window_Closing has already pulled its object
         // data.
         uCFlashControl.Dispose();

         //子ウィンドウを閉じたときは必ず親ウィンドウをクリックしている状態にする

         if (this.Owner != null)
         {
            // Focus returns to the owner window when there is one.
            Owner.Activate();
         }

         // The side menu state at closing is stored globally. MenuBarVisible stays true if either
         // side menu is expanded, and startMenuPosition reads it when the next note window opens.
         if (!UCChangeMenuLeft.IsExPand && !UCChangeMenuRight.IsExPand)
         {
            InitializePresentation.MenuBarVisible = false;
         }
         else
         {
            InitializePresentation.MenuBarVisible = true;
         }
      }

      /// <summary>
      /// 閉じるとする動作
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
      {
         // Comparison windows never save. Otherwise Flash is asked for all its object data while
         // the control is still alive, before Window_Closed disposes it.
         if (!compMode)
         {
            string objectDataString = uCFlashControl.CallFunction("SavePresenObjectData");

            // An empty reply leaves the document unchanged. After a save, the blind visibility
            // entries are removed from the document.
            if (!string.IsNullOrEmpty(objectDataString))
            {
               // 書き込んだレイヤーの情報を保存
               Common.Xml.Save.PresenObject(objectDataDocument, objectDataString, true, BlankNoteMode);
               Common.Xml.Save.DeleteBlindVisibleStatus(objectDataDocument);
            }
         }
      }
      #endregion

      #region サイドメニュー初期表示
      /// <summary>
      /// サイドメニュー初期表示
      /// </summary>
      protected override void startMenuPosition()
      {
         // After the base positioning, the side menu is closed when the last closed window had
         // both side menus collapsed. In comparison mode it is always closed.
         base.startMenuPosition();

         if (!InitializePresentation.MenuBarVisible || compMode)
         {
            CloseSideMenu();
         }
      }
      #endregion

      #endregion

      
      /// <summary>
      /// ノートページ移動処理
      /// </summary>
      /// <param name="nextSpreadNo">目次番号</param>
      /// <param name="binding">FIXED読み込み指定</param>
      /// <param name="returnPage">ページを戻す処理か</param>
      private bool movePage(int nextSpreadNo = 0,bool binding = true, bool returnPage = false)
      {
         
         // Returns false when nextSpreadNo is 0, when GetPageData fails or when an exception
         // occurs, and true otherwise. The object, menu, history and page updates happen only when
         // Flash's LoadPage reports true.
         bool ret = false;
         string fileText = "";
         string fileType = "";
         int pageNo = 0;
         int nextPageNo = 0;

         if (nextSpreadNo == 0)
         {
            return false;
         }

         
         // pageNo and nextPageNo found for the spread later become the left and right page numbers
         // of this window.
         ret = Page.GetPageData(BookSettingData.FileListDocument, ref fileText, ref pageNo, ref fileType, ref nextPageNo, nextSpreadNo);

         if (!ret)
         {
            MessageBoxEx.Show(this, "目次データがおかしい可能性があります。" + "\n" + "データを確認をしてください");
            return false;
         }
         // The blank page path depends on the format flag: DataDirectoryPath/blank normally, and
         // DataDirectoryPath/blank/blank when BeatWeight is set.
         string blankFile;
         //2014年度ビート形式ではないとき
         if (!InitializePresentation.BeatWeight)
         {
             blankFile = Path.CombinePath(true, BookSettingData.DataDirectoryPath, "blank");
         }
         else
         {
             blankFile = Path.CombinePath(true, BookSettingData.DataDirectoryPath,"blank", "blank");
         }

         try
         {
            // The same blank file is passed for both sides together with the page number. The
            // reply must parse as a bool; otherwise the catch below reports it and returns false.
            ret = bool.Parse(uCFlashControl.CallFunction("LoadPage", blankFile, blankFile, pageNo));

            #region //ページ切り替えのたびにページ番号ごとにレイヤー情報を送りなおす

            if (ret)
            {
               if (objectDataDocument != null)
               {
                  string objectData = "";
                  string commonObjectData = "";
                  // This fragment holds the copied common page. Outside emulation mode it becomes
                  // the merged page sent to Flash.
                  XmlDocumentFragment commonchildNodes = objectDataDocument.CreateDocumentFragment();
                  // オブジェクトがあるか確認
                  string nodePath = "/presentation/page[@pageno='" + pageNo + "']";
                  
                  // 共通オブジェクトがあるなら確認
                  if (commonObjectDataDoc != null)
                  {
                     // Common objects are added only for classes other than class0, which is the
                     // folder the common file is read from.
                     if(BookSettingData.SelectClassDirectoryName != "class0")
                     {
                        // 共通オブジェクトがあるなら確認
                        XmlNode commonPageNode = commonObjectDataDoc.SelectSingleNode(nodePath);
                        if (commonPageNode != null)
                        {
                           // 共通オブジェクトがあるなら反映しておく
                           commonchildNodes.InnerXml = commonPageNode.OuterXml;
                           XmlNode commonpageNode = commonchildNodes.SelectSingleNode("//page");
                           // In emulation mode the common page goes to Flash as a separate
                           // argument and the fragment is emptied. objectData therefore stays
                           // empty and later receives only the class's own page.
                           if (uCFlashControl.EmulationExecutionMode)
                           {
                              // 共通オブジェクトは個別オブジェクトと分けて渡す
                              commonObjectData = commonchildNodes.OuterXml;
                              commonchildNodes.InnerXml = null;
                           }
                           else if (commonpageNode != null)
                           {
                              // 共通オブジェクトの要素に共通オブジェクトの属性をつける
                              if (commonpageNode.ChildNodes != null)
                              {
                                 XmlNodeList commonChildNodes = commonpageNode.ChildNodes;
                                 foreach (XmlElement n in commonChildNodes)
                                 {
                                    n.SetAttribute("common", "True");
                                 }
                              }
                              objectData = commonchildNodes.OuterXml;
                           }
                        }
                     }
                  }

                  // ページ上にオブジェクトがあるか確認
                  XmlNode pageNode = objectDataDocument.SelectSingleNode(nodePath);
                  if (pageNode != null)
                  {
                     // オブジェクトがあるならFlashへ渡して表示
                     if (!string.IsNullOrEmpty(objectData))
                     {
                        XmlDocumentFragment childNodes = objectDataDocument.CreateDocumentFragment();
                        childNodes.InnerXml = pageNode.OuterXml;
                        XmlNode pageNodes = childNodes.SelectSingleNode("//page");
                        if (pageNodes != null)
                        {
                           // 共通オブジェクトを表示した後に個別のオブジェクトを追加する
                           XmlNode commonpageNode = commonchildNodes.SelectSingleNode("//page");
                           if (commonpageNode != null)
                           {
                              // 個別オブジェクトを取得
                              XmlNodeList tnl = pageNodes.SelectNodes("//item");
                              // The count is taken before the loop, and AppendChild moves each
                              // item into the common page.
                              int count = tnl.Count;

                              // 直接共通オブジェクトのpageタグ内に要素を追加していく
                              for (int i = 0; i < count; i++)
                              {
                                 commonpageNode.AppendChild(tnl[i]);
                              }
                           }
                           objectData = commonchildNodes.OuterXml;
                        }
                     }
                     // 共通オブジェクトのないページなら個別オブジェクトをそのままわたす
                     else
                     {
                        objectData = pageNode.OuterXml;
                     }

                     //gridのvisibleを取得
                     XmlElement cVisibleNode = pageNode.SelectSingleNode("./gridvisible") as XmlElement;

                     if (cVisibleNode == null)
                     {
                        BlankNoteMode = true;
                     }
                     else
                     {
                        string visible = cVisibleNode.GetAttribute("value");

                        if (!string.IsNullOrEmpty(visible))
                        {
                           BlankNoteMode = !bool.Parse(visible.ToString());
                        }
                        else
                        {
                           BlankNoteMode = true;
                        }
                     }
                  }
                  else
                  {
                     BlankNoteMode = true;
                  }

                  // In emulation mode Flash receives the individual and common objects as two
                  // arguments. Otherwise it receives only the merged string. A null
                  // objectDataDocument skips this and keeps the previous BlankNoteMode.
                  if (uCFlashControl.EmulationExecutionMode)
                  {
                     uCFlashControl.CallFunction("CatchPresenObjectData", objectData, commonObjectData);
                  }
                  else
                  {
                     uCFlashControl.CallFunction("CatchPresenObjectData", objectData);
                  }
               }

               try
               {
                  // The menu shows imageGrid while the page is blank and imageBlank while the grid
                  // is on, and then Flash is told the mode. A failure here is shown but does not
                  // stop the page move.
                  if (BlankNoteMode)
                  {
                     MenuControl.VisibleControlFromName("imageBlank", Visibility.Collapsed);
                     MenuControl.VisibleControlFromName("imageGrid", Visibility.Visible);
                  }
                  else
                  {
                     MenuControl.VisibleControlFromName("imageGrid", Visibility.Collapsed);
                     MenuControl.VisibleControlFromName("imageBlank", Visibility.Visible);
                  }

                  uCFlashControl.CallFunction("ChangeNoteMode", new object[] { BlankNoteMode });
               }
               catch (Exception ex)
               {
                  MessageBoxEx.Show(this, ex.Message);
               }

               #endregion

               #region ///ページめくり機能
               // Initial and returning moves skip the history. Otherwise the spread of the
               // previous page is appended when it differs from the target. The list keeps at most
               // 50 entries: adding a 51st drops the oldest.
               if (!returnPage)
               {
                  // 前画面情報の確保
                  int oldSpreadNo = Page.GetSpreadNo(BookSettingData.FileListDocument, nowPage);
                  if (oldSpreadNo != nextSpreadNo)
                  {
                     returnSpreadNo.AddLast(oldSpreadNo);
                     if (returnSpreadNo.Count > 50)
                     {
                        returnSpreadNo.RemoveFirst();
                     }
                  }
               }
               // The current page is updated last, so GetSpreadNo above still sees the previous
               // page.
               updateNowPage(pageNo, nextPageNo);

               #endregion
            }
         }
         catch (Exception ex)
         {
            MessageBoxEx.Show(this, ex.Message);
            return false;
         }


         return true;
      }

      /// <summary>
      /// ReadOnlyモードの場合の動作（ノート画面）
      /// </summary>
      private void ReadOnlyMode()
      {
         // Each read-only style is applied only if the resource lookup finds it. Missing styles
         // are skipped one by one.
         if (MenuControl != null)
         {
            MenuControl.ReadOnlyMode();
         }

         Style s = TryFindResource("BorderReadOnlyMenuStyle") as Style;
         Style s1 = TryFindResource("ReadOnlyButtonStyle") as Style;
         Style s2 = TryFindResource("ReadOnlyToggleButtonStyle") as Style;
         Style s3 = TryFindResource("ReadOnlyRepeatButtonStyle") as Style;

         if (s != null)
         {
            borderMenu.Style = s;
         }

         if (s1 != null)
         {
            borderMenu.Style = s;

            // Styles are stored under the control type as key, which makes them implicit styles
            // for every Button, ToggleButton and RepeatButton in this window. An existing entry is
            // removed first because ResourceDictionary.Add throws when the key already exists.
            if (Resources.Contains(typeof(Button)))
            {
               Resources.Remove(typeof(Button));
            }
            Resources.Add(typeof(Button), s1);//強調表示なしに変更

         }

         if (s2 != null)
         {
            //force
            if (Resources.Contains(typeof(ToggleButton)))
            {
               Resources.Remove(typeof(ToggleButton));
            }
            Resources.Add(typeof(ToggleButton), s2);
         }

         if (s3 != null)
         {
            //force
            if (Resources.Contains(typeof(RepeatButton)))
            {
               Resources.Remove(typeof(RepeatButton));
            }
            Resources.Add(typeof(RepeatButton), s3);
         }
      }

      #region ### UIサイズ調整系
      /// <summary>
      /// 親ウィンドウサイズに変更があった場合のサイズ設定子ウィンドウ（ノート画面）
      /// </summary>
      private void updateWindowSizeButton(bool isChange = false)
      {
         // The button text names the action a click would take: "最大化" while normal, and "小さく表示"
         // while maximized or minimized. With isChange the state toggles, and a minimized window
         // is restored to normal.
         switch (WindowState)
         {
            case System.Windows.WindowState.Maximized:
               buttonWindowStateRight.Content = "小さく表示";
               buttonWindowStateLeft.Content = "小さく表示";
               if (isChange) WindowState = System.Windows.WindowState.Normal;
               break;
            case System.Windows.WindowState.Normal:
               buttonWindowStateRight.Content = "最大化";
               buttonWindowStateLeft.Content = "最大化";
               if (isChange) WindowState = System.Windows.WindowState.Maximized;
               break;
            default:
               buttonWindowStateRight.Content = "小さく表示";
               buttonWindowStateLeft.Content = "小さく表示";
               if (isChange) WindowState = System.Windows.WindowState.Normal;
               break;
         }
      }
      #endregion

      /// <summary>
      /// 現在位置
      /// </summary>
      /// <param name="leftPageNo">左側</param>
      /// <param name="rightPageNo">右側</param>
      private void updateNowPage(int leftPageNo, int rightPageNo)
      {
         // Both numbers are stored as given. nowPage, which MovePage_Click and the history use to
         // find the current spread, takes the left number unless it is 0. For example, left 0 and
         // right 1 gives nowPage 1.
         nowLeftPageNo = leftPageNo;
         nowRightPageNo = rightPageNo;

         //ページ番号が2ページ見開きで使用するときは左右のページ番号がもし異なって与えれていた場合、
         //表示ページ番号=左ページ番号として扱う
         if (leftPageNo == 0)
         {
            //右
            nowPage = rightPageNo;
         }
         else
         {
            //左
            nowPage = leftPageNo;
         }
      }
      /// <summary>
      /// 制御ボタン表示状態更新
      /// </summary>
      private void setMenuStatus()
      {
         // Resizing is handled from here on, so the label updates start only once the Flash loader
         // has loaded.
         SizeChanged+=new SizeChangedEventHandler(Window_SizeChanged);

         if (MenuControl != null)
         {
            // The class list is requested with the current class name. Only when its list box
            // exists is the menu shown and its selection hooked to open comparison windows. The
            // comparison button also needs VisibleClassWindow.
            MenuControl.GetClassList(BookSettingData.SelectClassName);
            if (MenuControl.ListBoxClassListData != null)
            {
               MenuControl.Visibility = Visibility.Visible;
               MenuControl.ListBoxClassListData.SelectionChanged += new SelectionChangedEventHandler(listBoxClassList_SelectionChanged);
               MenuControl.VisibleControlFromName("buttonSide", Visibility.Visible);
               if (InitializePresentation.VisibleClassWindow && MenuControl != null)
               {
                  MenuControl.VisibleControlFromName("buttonComparison", Visibility.Visible);
               }
            }
         }

      }

      protected override void keyHook_KeyboardHooked(object sender, Dorlania.CYTETEC.Common.KeyBoard.KeyboardHookedEventArgs e)
      {
         // Keyboard hook events reach the base handling only when keyDownActiveCheck accepts them.
         if (keyDownActiveCheck(e))
         {
            base.keyHook_KeyboardHooked(sender, e);
         }
      }
   }
}
