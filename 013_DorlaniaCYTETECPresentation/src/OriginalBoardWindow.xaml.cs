/*
 * Shows a selected file as a series of page images in an embedded Flash control, and keeps the
 * objects placed on each page in an XML document. The constructor does the setup. For a non-sobs
 * file it copies the file into the target directory and converts it, by extension, into page
 * images in the image subdirectory. It then loads or creates ObjectData.xml. Window_Loaded starts
 * the Flash loader; the first page is loaded either right away or, in emulation mode, when Flash
 * reports FlashLoadComplete. Before every page change, update, close or save, the current page's
 * objects are read back from Flash and merged into the XML. Saving then writes the XML and packs
 * the target directory into a sobs file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Dorlania.CYTETEC.Presentation.Classes;
using Microsoft.Win32;
using Dorlania.CYTETEC.Common.FlashLoader;
using System.IO;
using System.Xml;
using Dorlania.CYTETEC.Presentation.Common.Converter;
using Ionic.Zip;
using Dorlania.CYTETEC.Common;
using Dorlania.CYTETEC.Presentation.Common.Import;
using Dorlania.CYTETEC.Presentation.Common.Xml;
using Dorlania.CYTETEC.Presentation.Common.Tool;
using System.Security.Permissions;
using Dorlania.CYTETEC.Common.KeyBoard;
using Dorlania.CYTETEC.Presentation.Common.Object;
using FlashEventList = Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.FlashEventList;
using FlashFunctionList = Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.FlashFunctionList;

namespace Dorlania.CYTETEC.Presentation
{
	/// <summary>
	/// OriginalBoardWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class OriginalBoardWindow : PresenTemplateWindow
	{
		/// <summary>
		/// Path of the page image being handed to Flash; set in loadImage and cleared once Flash
		/// has received it.
		/// </summary>
		private string imagePath;
		/// <summary>
		/// Every file in the image directory, where page N maps to index N - 1; null when that
		/// directory does not exist, which stops loadImage and the save logic in Window_Closing.
		/// </summary>
		List<string> ImagefileList;
		/// <summary>
		/// Full path of ObjectData.xml inside the target directory, where the objectDataDocument is
		/// loaded from and saved to.
		/// </summary>
		private string contentObjectDataDocumentPath;
		/// <summary>
		/// Working directory that holds the copied source, the converted images, ObjectData.xml and
		/// the temp copy; saveSobsData packs this directory.
		/// </summary>
		private string TargetDirectory;

		/// <summary>
		/// File the user chose; saveAsSobs replaces it with the path of the sobs file just written.
		/// </summary>
		public string LoadTargetFilePath
		{ get; private set; }
		/// <summary>
		/// File that is converted and offered for editing; for a sobs file this is a copy under the
		/// temp subdirectory.
		/// </summary>
		public string LoadSourceFilePath
		{ get; private set; }

		/// <summary>
		/// 1-based current page, reset to 1 on load and update and moved by the page buttons' Tag
		/// values or Flash MovePage events.
		/// </summary>
		private int nowPage;
		/// <summary>
		/// Page total, used only for the page label in loadImage.
		/// </summary>
		private int pageCount;

		// ページ移動の方向
		private bool isDirectionChange = false;

		// 保存時に選択した内容
		private MessageBoxResult? SaveDialog;

		/// <summary>
		/// Set when construction fails; Window_Loaded then skips loading Flash, and the creator can
		/// read it after the constructor returns.
		/// </summary>
		public bool isError = false;

		// 元ファイルの編集後に更新ボタンをクリックしたかどうかのフラグ
		private bool isUpdate = false;

		// pbnsファイルの読み込みフラグ
		private bool isPbns = false;

		/// <summary>
		/// Object XML as it stood right after loading, kept as text.
		/// </summary>
		private string oldObjectData = string.Empty;

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		public OriginalBoardWindow(BookSettingData bookSettingData, string targetDirectory, string loadTargetFilePath, bool isPbns = false, string title = "")
			: base(bookSettingData)
		{
			// Controls must exist before directionChange touches the page buttons' tags and
			// tooltips.
			this.InitializeComponent();
			this.textSize = 30;
			this.directionChange();
			// The window stays disabled until flashLoadComplete enables it, so no input reaches a
			// Flash control that is not ready.
			this.IsEnabled = false;

			// 対象ファイルが格納されているディレクトリパスを格納します。
			this.TargetDirectory = targetDirectory;

			// 選択したファイルのパスを格納します。
			this.LoadTargetFilePath = loadTargetFilePath;

			// コピー元ファイルパスを設定します。
			this.LoadSourceFilePath = this.setLoadSourceFilePath();

			// pbns表示かどうか
			this.isPbns = isPbns;
			// pbns display is always read-only and falls back to a fixed title when none is
			// passed; other files open in editable mode with the original-board menu title.
			if (this.isPbns)
			{
				this.Title = title == "" ? "板書・コンテンツ" : title;
				this.menuTitle = "";
				this.IsContentReadMode = true;
			}
			else
			{
				this.menuTitle = ConstMembers.OriginalBoardTitle;
				this.IsContentReadMode = false;
			}

			// A sobs file skips copying and conversion: its images and object XML are read from
			// targetDirectory as they already are.
			string sourceExt = Path.GetExtension(LoadTargetFilePath);
			try
			{
				if (String.Compare(sourceExt, ConstMembers.SystemDefaultValueList.SobsExtension, true) != 0)
				{
					// 元ファイル
					this.sourceFileCopy(LoadTargetFilePath, TargetDirectory);

					// 元ファイルの変換
					if (!this.convertFile())
					{
						this.isError = true;
						return;
					}
				}

				// 変換先のファイルが存在するディレクトリパスを取得します。
				this.ImagefileList = this.getFileListDirectory(Path.Combine(targetDirectory, ConstMembers.SystemDefaultValueList.OriginalBoardImageDirectory));
				// getFileListDirectory returns null only when the image directory is missing; an
				// existing but empty directory gives an empty list.
				if (ImagefileList == null)
				{
					this.isError = true;
					return;
				}

				// コンテンツ数を取得します。
				this.pageCount = this.ImagefileList.Count;

				// コンテンツ配置オブジェクト用xmlのDocumentを生成します。
				this.objectDataDocument = new XmlDocument();
				// An existing ObjectData.xml is reused so that objects placed earlier come back;
				// otherwise a new document is created and written at once, and a failed write
				// stops construction.
				this.contentObjectDataDocumentPath = Path.Combine(targetDirectory, "ObjectData.xml");
				if (File.Exists(contentObjectDataDocumentPath))
				{
					this.objectDataDocument.Load(contentObjectDataDocumentPath);
				}
				else
				{
					Document.CreatePresentationDocument(this.objectDataDocument, ConstMembers.ObjectDataMessage);

					// コンテンツ配置オブジェクトデータファイル作成
					if (!Document.Save(this.objectDataDocument, this.contentObjectDataDocumentPath))
					{
						this.isError = true;
						MessageBoxEx.Show(this, "読み込みファイルにエラーが発生しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation);

						return;
					}
				}

				// Snapshot taken after the load or the first save, before any Flash data has been
				// merged.
				this.oldObjectData = this.objectDataDocument.OuterXml;

				//--------------------------------
				// イベントハンドラ追加
				//--------------------------------
				this.uCFlashControl.FlashEvent += new UCFlashControl.FlashEventHandler(this.uCFlashControl_FlashEvent);
			}
			catch (Exception ex)
			{
				// Any exception during copy, conversion or XML load marks the window as failed and
				// shows the exception message.
				this.isError = true;
				MessageBoxEx.Show(this, String.Concat("読み込みファイルにエラーが発生しました。", ConstMembers.LineFeedString, "【エラー詳細】", ConstMembers.LineFeedString, ex.Message), MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}
		}

		/// <summary>
		/// sobs形式での保存
		/// </summary>
		public bool saveAsSobs()
		{
			// Stays empty unless the user confirms and saveSobsData returns a path; this value
			// becomes the new LoadTargetFilePath.
			string iKey = string.Empty;
			// 保存前にオブジェクトの座標位置を変更
			string blindData = this.uCFlashControl.CallFunction("SavePresenObjectData");
			// Merges the current page's objects from Flash into the XML and then strips the
			// blind-visibility state before anything is written.
			if (!string.IsNullOrEmpty(blindData))
			{
				// The merge result is not checked here.
				bool cnt = Save.PresenObject(this.objectDataDocument, blindData, this.TargetDirectory, this.nowPage);
				Save.DeleteBlindVisibleStatus(objectDataDocument);
			}

			try
			{
				// OK saves the XML and the sobs file, and Cancel returns false; any other result
				// goes straight on to the path switch below.
				this.SaveDialog = MessageBoxEx.Show(this, "マイコレクションに追加するには、オリジナル板書形式で保存する必要があるため\nオリジナル板書形式で保存します。", MessageBoxButton.OKCancel, MessageBoxImage.Information);
				if (this.SaveDialog == MessageBoxResult.OK)
				{
					// xmlファイルの保存
					Document.Save(this.objectDataDocument, this.contentObjectDataDocumentPath);

					// sobsファイルを保存
					iKey = this.saveSobsData();
					// An empty path means the sobs save was cancelled or failed, so the paths are
					// left unchanged and the caller gets false.
					if (string.IsNullOrEmpty(iKey))
					{
						this.SaveDialog = MessageBoxResult.None;
						return false;
					}
				}
				// 「いいえ」もしくは「キャンセル」
				else if (this.SaveDialog == MessageBoxResult.Cancel)
				{
					// SaveDialog is reset to None on every abort path, so a later check does not
					// see the old answer.
					this.SaveDialog = MessageBoxResult.None;
					return false;
				}
			}
			catch
			{
				// A failed save only shows a message; execution still falls through to the path
				// switch and returns true.
				MessageBoxEx.Show(this, ConstMembers.FailSaving, MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}

			// 編集可能にするためのファイルコピーと、画面に読み込むファイルパスの変更
			this.sourceFileCopy(this.LoadSourceFilePath, Path.Combine(this.TargetDirectory, "temp"));

			// 読込ファイルパス変更
			this.LoadSourceFilePath = Path.Combine(this.TargetDirectory, "temp", Path.GetFileName(this.LoadSourceFilePath));

			// 登録データを読込むように変更
			this.LoadTargetFilePath = iKey;

			// True means the user went ahead and the load paths now point at the saved data.
			return true;
		}

		/// <summary>
		/// コンテンツ制御ウィンドウが読み込まれた時に発生するイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Emulation is the default; it is turned off only when the opener is a PresenWindow
			// whose own Flash control is not emulating.
			this.uCFlashControl.EmulationExecutionMode = true;
			if (this.OpenOwner != null && this.OpenOwner is PresenWindow)
			{
				var owner = this.OpenOwner as PresenWindow;
				if (owner.FlashControl != null && !owner.FlashControl.EmulationExecutionMode)
				{
					this.uCFlashControl.EmulationExecutionMode = false;
				}
			}

			// エミュレータモードの場合は定規ボタンを非表示にする
			if (this.uCFlashControl.EmulationExecutionMode)
			{
				// The ruler button is hidden whenever the window runs in emulation mode.
				UCSubMenuItem.buttonRuler.Visibility = System.Windows.Visibility.Collapsed;
			}

			// A window whose constructor failed shows no Flash content at all.
			if (!this.isError)
			{
				try
				{
					if (this.IsContentReadMode)
					{
						//コンテンツ閲覧モード
						var taskTitle = "＊この画面への書き込みは保存されません＊";
						// The suffix is appended only if the title does not already contain it, so
						// loading the window again does not repeat the read-only notice.
						if (!this.Title.Contains(taskTitle))
						{
							this.Title += taskTitle;
						}
						this.ReadOnlyMode();
					}
					// pbns windows hide the collection, update and edit buttons; otherwise these
					// buttons are shown, and edit is offered only when the source file exists on
					// disk.
					if (this.isPbns)
					{
						if (this.MenuControl != null)
						{
							this.MenuControl.Visibility = System.Windows.Visibility.Visible;
							this.MenuControl.VisibleControlFromName("buttonAddMyCollection", System.Windows.Visibility.Collapsed);
							this.MenuControl.VisibleControlFromName("buttonUpdate", System.Windows.Visibility.Collapsed);
							this.MenuControl.VisibleControlFromName("buttonEdit", System.Windows.Visibility.Collapsed);
						}
					}
					else
					{
						if (this.MenuControl != null)
						{
							this.MenuControl.Visibility = System.Windows.Visibility.Visible;
							this.MenuControl.VisibleControlFromName("buttonAddMyCollection", System.Windows.Visibility.Visible);
							this.MenuControl.VisibleControlFromName("buttonUpdate", System.Windows.Visibility.Visible);
							this.MenuControl.DocumentPath = this.LoadSourceFilePath;
							if (File.Exists(this.LoadSourceFilePath))
							{
								this.MenuControl.VisibleControlFromName("buttonEdit", System.Windows.Visibility.Visible);
								this.MenuControl.ButtonEdit.ToolTip = ConstMembers.ToolTipEdit;
								this.MenuControl.VisibleControlFromName("editImage", System.Windows.Visibility.Collapsed);
								this.MenuControl.VisibleControlFromName("editImageBlue", System.Windows.Visibility.Visible);
							}
							else
							{
								this.MenuControl.VisibleControlFromName("buttonEdit", System.Windows.Visibility.Collapsed);
							}
						}
					}

					//------------------------------
					// Flashを読み込み
					//------------------------------
					if (!uCFlashControl.LoadLoader())
					{
						// A failed loader start is turned into an exception so that it shares the
						// error message below; that message has no detail text.
						throw new Exception();
					}
				}
				catch (Exception ex)
				{
					MessageBoxEx.Show(this, String.Concat("読み込みファイルにエラーが発生しました。", ConstMembers.LineFeedString, "【エラー詳細】", ConstMembers.LineFeedString, ex.Message), MessageBoxButton.OK, MessageBoxImage.Exclamation);
					return;
				}
				// Page 1 is set only after the loader starts. Outside emulation the image loads at
				// once; in emulation loadImage waits for the FlashLoadComplete event.
				this.nowPage = 1;

				if (!this.uCFlashControl.EmulationExecutionMode)
				{
					this.loadImage();
				}
			}
		}

		/// <summary>
		/// コンテンツ制御ウィンドウが閉じる時に発生するイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Without an image list the window never loaded content, so it closes without
			// prompting.
			if (this.ImagefileList != null)
			{
				//子ウィンドウを閉じることができるか
				if (WindowOperator.CloseChildWindows(this) == true)
				{
					// 保存前にオブジェクトの座標位置を変更
					var blindData = this.uCFlashControl.CallFunction("SavePresenObjectData");
					if (this.uCFlashControl.EmulationExecutionMode)
					{
						this.uCFlashControl.LoadLoader();
					}
					if (!string.IsNullOrEmpty(blindData))
					{
						bool cnt = Save.PresenObject(this.objectDataDocument, blindData, this.TargetDirectory, this.nowPage);
						Save.DeleteBlindVisibleStatus(objectDataDocument);
					}

					try
					{
						//もしオリジナル板書で起動していれば、変更を保存するか
						if (!this.IsContentReadMode)
						{
							this.SaveDialog = MessageBoxEx.Show(this, ConstMembers.OriginalBoardChanegeSave, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
							if (this.SaveDialog == MessageBoxResult.Yes)
							{
								// xmlファイルの保存
								Document.Save(this.objectDataDocument, this.contentObjectDataDocumentPath);

								var iKey = this.saveSobsData();
								if (string.IsNullOrEmpty(iKey))
								{
									e.Cancel = true;
									this.SaveDialog = MessageBoxResult.None;
								}
							}
							// 「キャンセル」
							else if (this.SaveDialog == MessageBoxResult.Cancel)
							{
								e.Cancel = true;
								this.SaveDialog = MessageBoxResult.None;
							}
							else
							{
								// A null SaveDialog records that the user chose not to save.
								this.SaveDialog = null;
							}
						}
					}
					catch
					{
						// An exception while saving shows a message but does not cancel the close.
						MessageBoxEx.Show(this, ConstMembers.FailSaving, MessageBoxButton.OK, MessageBoxImage.Exclamation);
					}
				}
				else
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// コンテンツ制御ウィンドウが閉じられた時に発生するイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Window_Closed(object sender, EventArgs e)
		{
			// Any open settings window is closed together with this window.
			if (openedSettingWindow != null)
			{
				openedSettingWindow.Close();
			}

			// The Flash control is disposed only after the closing logic has read its data.
			this.uCFlashControl.Dispose();

			//両方拡張されていなかったら選択メニューを消す
			if (!this.UCChangeMenuLeft.IsExPand && !this.UCChangeMenuRight.IsExPand)
			{
				InitializePresentation.MenuBarVisible = false;
			}
			else
			{
				InitializePresentation.MenuBarVisible = true;
			}

			// Control returns to the owner window once this one is gone.
			if (Owner != null)
			{
				Owner.Activate();
			}
		}

		/// <summary>
		/// ディスプレイサイズチェンジ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Keeps the button tags and labels in step with WindowState when the window is
			// maximized or restored by means other than these buttons. The tag "noarml" matches no
			// case, so it takes the default branch, which acts like "normal".
			switch (buttonWindowStateRight.Tag.ToString())
			{
				case "max":
					if (this.WindowState == WindowState.Normal)
					{
						this.buttonWindowStateRight.Tag = "noarml";
						this.buttonWindowStateRight.Content = "最大化";
						this.buttonWindowStateLeft.Tag = "noarml";
						this.buttonWindowStateLeft.Content = "最大化";
					}
					break;
				case "normal":
					if (this.WindowState == WindowState.Maximized)
					{
						this.buttonWindowStateRight.Tag = "max";
						this.buttonWindowStateRight.Content = "小さく表示";
						this.buttonWindowStateLeft.Tag = "max";
						this.buttonWindowStateLeft.Content = "小さく表示";
					}
					break;
				default:
					if (this.WindowState == WindowState.Maximized)
					{
						this.buttonWindowStateRight.Tag = "max";
						this.buttonWindowStateRight.Content = "小さく表示";
						this.buttonWindowStateLeft.Tag = "max";
						this.buttonWindowStateLeft.Content = "小さく表示";
					}
					break;
			}
			// Option windows are repositioned after every size change.
			this.AdjustOptionWindow();
		}

		/// <summary>
		/// ウィンドウの位置が変更された時に発生するイベントを処理します。
		/// </summary>
		/// <param name="sender">イベント発生元オブジェクト。</param>
		/// <param name="e">イベントデータを格納した EventArgs 派生オブジェクト。</param>
		private void Window_LocationChanged(object sender, EventArgs e)
		{
			// Layout is updated first so that AdjustOptionWindow reads current positions.
			this.UpdateLayout();
			this.AdjustOptionWindow();
		}

		/// <summary>
		/// アプリケーションスタート言語
		/// </summary>
		private void directionChange()
		{
			// In the Japanese start type pages turn the other way: buttonPrevious steps +1,
			// buttonNext steps -1, and their tooltips swap. Other start types leave the buttons as
			// the markup sets them.
			switch (InitializePresentation.StartType)
			{
				case ConstMembers.StartType.Japanese:
					this.isDirectionChange = true;
					this.buttonPrevious.Tag = 1;
					this.buttonNext.Tag = -1;
					this.buttonPrevious.ToolTip = ConstMembers.ToolTipNextPage;
					this.buttonNext.ToolTip = ConstMembers.ToolTipPreviousPage;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// ウィンドウの最大化ボタンクリック時のイベントを処理します。
		/// </summary>
		/// <param name="sender">イベント発生元オブジェクト。</param>
		/// <param name="e">イベントデータを格納した EventArgs 派生オブジェクト。</param>
		private void buttonWindowState_Click(object sender, RoutedEventArgs e)
		{
			// The tag records the current state: "max" restores the window to normal; "normal" or
			// any other tag maximizes it. Both the left and right buttons are updated together.
			switch (buttonWindowStateRight.Tag.ToString())
			{
				case "max":
					this.WindowState = WindowState.Normal;
					this.buttonWindowStateRight.Tag = "noarml";
					this.buttonWindowStateRight.Content = "最大化";
					this.buttonWindowStateLeft.Tag = "noarml";
					this.buttonWindowStateLeft.Content = "最大化";
					break;
				case "normal":
					this.WindowState = WindowState.Maximized;
					this.buttonWindowStateRight.Tag = "max";
					this.buttonWindowStateRight.Content = "小さく表示";
					this.buttonWindowStateLeft.Tag = "max";
					this.buttonWindowStateLeft.Content = "小さく表示";
					break;
				default:
					this.WindowState = WindowState.Maximized;
					this.buttonWindowStateRight.Tag = "max";
					this.buttonWindowStateRight.Content = "小さく表示";
					this.buttonWindowStateLeft.Tag = "max";
					this.buttonWindowStateLeft.Content = "小さく表示";
					break;
			}
		}

		/// <summary>
		/// ウィンドウの閉じるボタンクリック時のイベントを処理します。
		/// </summary>
		/// <param name="sender">イベント発生元オブジェクト。</param>
		/// <param name="e">イベントデータを格納した EventArgs 派生オブジェクト。</param>
		private void buttonClose_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// ページ移動ボタン(上部)クリック時のイベントを処理します。
		/// </summary>
		/// <param name="sender">イベント発生元オブジェクト。</param>
		/// <param name="e">イベントデータを格納した EventArgs 派生オブジェクト。</param>
		public override void MovePage_Click(object sender, RoutedEventArgs e)
		{
			// The step comes from the clicked button's Tag, so the same handler serves every page
			// button; for example, with the Japanese start type on page 2, buttonPrevious (Tag 1)
			// goes to page 3.
			Button button = sender as Button;

			// ページ移動が可能であるなら
			if (button != null && button.IsEnabled)
			{
				// 保存前にオブジェクトの座標位置を変更
				var blindData = this.uCFlashControl.CallFunction("SavePresenObjectData");
				// The leaving page's objects are merged into the XML before nowPage changes;
				// unlike the save paths, the blind-visibility state is kept.
				if (!string.IsNullOrEmpty(blindData))
				{
					bool cnt = Save.PresenObject(this.objectDataDocument, blindData, this.TargetDirectory, this.nowPage);
				}
				this.nowPage += int.Parse(button.Tag.ToString());
				this.loadImage();
			}
		}

		/// <summary>
		/// 更新ボタンが押されると発生するイベントを処理します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void Update_Click(object sender, RoutedEventArgs e)
		{
			// 変換処理が終わっているか
			if (!this.isUpdate)
			{
				// The flag blocks a second update from starting while one is running, and it is
				// cleared on both the failure path and the success path.
				this.isUpdate = true;

				string Ext = Path.GetExtension(this.LoadTargetFilePath);
				// For a sobs file the temp copy of the source is copied back into the target
				// directory; for any other file the chosen file is copied again.
				if (String.Compare(Ext, ConstMembers.SystemDefaultValueList.SobsExtension, true) == 0)
				{
					//sobsからコピー元作成
					this.sourceFileCopy(this.LoadSourceFilePath, this.TargetDirectory);
				}
				else
				{
					// 元ファイルを再コピー
					this.sourceFileCopy(this.LoadTargetFilePath, this.TargetDirectory);
				}

				// 元ファイルを再変換
				if (!this.convertFile())
				{
					// A failed conversion leaves the page list and the current page as they were.
					this.isUpdate = false;
					return;
				}

				// CWを再描画
				this.ImagefileList = this.getFileListDirectory(Path.Combine(this.TargetDirectory, ConstMembers.SystemDefaultValueList.OriginalBoardImageDirectory));
				// The page list is read again because the conversion may have changed the number
				// of pages.
				pageCount = this.ImagefileList.Count;
				this.MenuControl.IsEditedFlg = false;

				// 保存前にオブジェクトの座標位置を変更
				var blindData = this.uCFlashControl.CallFunction("SavePresenObjectData");
				if (!string.IsNullOrEmpty(blindData))
				{
					// The current page's objects are merged before the jump to page 1, so they are
					// not lost.
					bool cnt = Save.PresenObject(this.objectDataDocument, blindData, this.TargetDirectory, this.nowPage);
				}

				// 更新時、選択状態をリセットするために1ページ目に遷移
				this.nowPage = 1;
				this.loadImage();

				this.isUpdate = false;
			}
		}

		/// <summary>
		/// ショートカットキーのイベントハンドラ
		/// </summary>
		/// <param name="sender">イベント発生元オブジェクト。</param>
		/// <param name="e">イベントデータを格納した EventArgs 派生オブジェクト。</param>
		protected override void keyHook_KeyboardHooked(object sender, KeyboardHookedEventArgs e)
		{
			// Shortcut keys act only when keyDownActiveCheck accepts the event. F5 and F6 pass the
			// side-panel buttons as sender, so MovePage_Click uses those buttons' Tag values. The
			// base handler runs after these keys are handled.
			if (this.keyDownActiveCheck(e))
			{
				switch (e.Key)
				{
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
				base.keyHook_KeyboardHooked(sender, e);
			}
		}

		/// <summary>
		/// イメージ読込
		/// </summary>
		private void loadImage()
		{
			if (this.ImagefileList != null)
			{
				//Flash操作
				//画像読込み
				this.imagePath = this.ImagefileList[this.nowPage - 1];
				if (!String.IsNullOrEmpty(imagePath))
				{
					// 画像を表示
					this.loadFlashContents(imagePath);
					// Clearing the path after the hand-off means a later call never sends a stale
					// path.
					this.imagePath = null;
				}

				// ページボタンの状態変更
				if (this.ImagefileList == null || this.ImagefileList.Count == 0)
				{
					this.buttonPrevious.IsEnabled = false;
					this.UCChangeMenuLeft.buttonPrevious.IsEnabled = false;
					this.buttonNext.IsEnabled = false;
					this.UCChangeMenuRight.buttonNext.IsEnabled = false;
				}
				else
				{
					// 制御ボタン 移動可否
					if (this.isDirectionChange)
					{
						if (0 < this.nowPage - 1)
						{
							this.buttonNext.IsEnabled = true;
							this.UCChangeMenuRight.buttonNext.IsEnabled = true;
						}
						else
						{
							this.buttonNext.IsEnabled = false;
							this.UCChangeMenuRight.buttonNext.IsEnabled = false;
						}
					}
					else
					{
						if (0 < this.nowPage - 1)
						{
							this.buttonPrevious.IsEnabled = true;
							this.UCChangeMenuLeft.buttonPrevious.IsEnabled = true;
						}
						else
						{
							this.buttonPrevious.IsEnabled = false;
							this.UCChangeMenuLeft.buttonPrevious.IsEnabled = false;
						}
					}
					// 制御ボタン 移動可否
					if (this.isDirectionChange)
					{
						if (this.nowPage - 1 < this.ImagefileList.Count - 1)
						{
							this.buttonPrevious.IsEnabled = true;
							this.UCChangeMenuLeft.buttonPrevious.IsEnabled = true;
						}
						else
						{
							this.buttonPrevious.IsEnabled = false;
							this.UCChangeMenuLeft.buttonPrevious.IsEnabled = false;
						}
					}
					else
					{
						if (this.nowPage - 1 < this.ImagefileList.Count - 1)
						{
							this.buttonNext.IsEnabled = true;
							this.UCChangeMenuRight.buttonNext.IsEnabled = true;
						}
						else
						{
							this.buttonNext.IsEnabled = false;
							this.UCChangeMenuRight.buttonNext.IsEnabled = false;
						}
					}
				}

				// The label shows the current page, the separator, then the total, such as "2" +
				// separator + "5".
				this.textBlockNo.Text = this.nowPage.ToString() + ConstMembers.NoSeparator + this.pageCount;
			}
		}

		/// <summary>
		/// メニューの表示位置を調整します。
		/// </summary>
		protected override void startMenuPosition()
		{
			// The side menu is collapsed again if the previous window closed with both menus
			// collapsed.
			base.startMenuPosition();
			if (!InitializePresentation.MenuBarVisible)
			{
				this.CloseSideMenu();
			}
		}

		/// <summary>
		///　Flashコントロールからイベント通知を受け取ります。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void uCFlashControl_FlashEvent(object sender, FlashEventArgs e)
		{
			// Every Flash event must carry arguments; an event without them only shows an error.
			if (e.Arguments == null)
			{
				MessageBoxEx.Show(this, ConstMembers.FlashError);
			}
			else
			{
				try
				{
					int addPage = 0;
					switch (e.FunctionName)
					{
						case "FlashLoadComplete":
							// In emulation mode the first page and the color-mode icon are loaded
							// here, because Window_Loaded leaves them until Flash is ready.
							this.flashLoadComplete((bool)e.Arguments[0]);
							if (this.uCFlashControl.EmulationExecutionMode)
							{
								this.loadImage();
								MenuControl.ChangeColoModeIcon(this.IsBlackColorMode);
							}
							break;
						case FlashEventList.ZoomCheck:
							this.zoomCheck(e.Arguments);
							break;
						case FlashEventList.GetBookId:
							// The book id is sent only when the settings hold one.
							if (!string.IsNullOrEmpty(this.BookSettingData.BookId))
							{
								// 理社辞典単体起動・理科ライトPCで起動した時の設定値を渡す
								this.uCFlashControl.CallFunction(FlashFunctionList.CatchBookId, this.BookSettingData.BookId);
							}
							break;
						case FlashEventList.GetStampData:
							if (!string.IsNullOrEmpty(this.BookSettingData.ContentDirectoryPath))
							{
								//スタンプのデータ通知
								this.uCFlashControl.CallFunction(FlashFunctionList.CatchStampData, Common.Tool.Data.GetStampData(this.BookSettingData.StampFilePath, this.BookSettingData.ContentDirectoryPath));
							}
							break;
						case FlashEventList.MovePage:
							// The first argument is a bool for the direction. Normally true means
							// +1; with the Japanese direction it is inverted. A step toward a page
							// whose button is disabled is dropped, so the page stays within range.
							if (this.isDirectionChange)
							{
								addPage = (!(bool)e.Arguments[0]) ? 1 : -1;
								if (this.buttonPrevious.IsEnabled == false && addPage > 0 || this.buttonNext.IsEnabled == false && addPage < 0)
								{
									break;
								}
							}
							else
							{
								addPage = (bool)e.Arguments[0] ? 1 : -1;
								if (this.buttonNext.IsEnabled == false && addPage > 0 || this.buttonPrevious.IsEnabled == false && addPage < 0)
								{
									break;
								}
							}
							// 保存前にオブジェクトの座標位置を変更
							string blindData = this.uCFlashControl.CallFunction("SavePresenObjectData");
							if (!string.IsNullOrEmpty(blindData))
							{
								bool cnt = Save.PresenObject(this.objectDataDocument, blindData, this.TargetDirectory, this.nowPage);
							}
							this.nowPage += addPage;
							this.loadImage();
							break;
						default:

							break;
					}
				}
				catch
				{
					// Any exception in event handling, such as a bad argument cast, shows a
					// general Flash error.
					MessageBoxEx.Show(this, ConstMembers.ExceptionOccurrence + ConstMembers.LineFeedString + ConstMembers.LineFeedString + ConstMembers.ErrorMessageFlash);
				}
			}
		}

		/// <summary>
		/// Flash読込み完了時に呼ばれる関数
		/// </summary>
		/// <param name="result">FLash側処理結果</param>
		/// <returns></returns>
		private object flashLoadComplete(bool result)
		{
			// This re-enables the window that the constructor disabled.
			this.IsEnabled = true;
			try
			{
				// 文字色の初期化
				this.changeColorMode();

				// マウスカーソルを非対応とする
				this.mouseCursorSetting();

				// Flashプレゼンモード初期化
				this.uCFlashControl.CallFunction("InitializeLoader", 3);
				// フッター位置変更とテキストカーソルを非表示に変更
				this.embedFont();
			}
			catch (Exception ex)
			{
				MessageBoxEx.Show(this, ex.Message);
			}
			// The return value is always true and is not used by the caller.
			return true;
		}

		/// <summary>
		/// Flashへ画像パスを渡し、書字コンテンツモードを切る
		/// </summary>
		/// <param name="ImagePath"></param>
		private void loadFlashContents(string ImagePath)
		{
			//Flashへパスを設定
			//存在しているか
			string loadResult = this.uCFlashControl.CallFunction("LoadImage", ImagePath, this.nowPage);
			// Flash answers with the text of a bool; page objects are sent only when the image
			// loaded.
			bool? result = bool.Parse(loadResult);
			if (result == true)
			{
				//origonal保存に必要なimagepathを全て抽出します
				XmlNode presenNode = this.objectDataDocument.SelectSingleNode("/presentation");
				if (presenNode != null)
				{
					// Finds this page's entry by its pageno attribute in the object XML.
					XmlNode pageNode = presenNode.SelectSingleNode("/presentation/page[@pageno='" + this.nowPage + "']");
					if (pageNode != null)
					{
						// Works on a clone, so the absolute paths written below never reach the
						// stored XML, which keeps paths relative to the target directory.
						XmlNode cloneNode = pageNode.Clone();
						XmlNodeList materialNodelist = cloneNode.SelectNodes("//objectname[text()='" + ConstMembers.Xml.ObjectListMaterial + "']/parent::item/filepath");
						foreach (XmlElement materialElement in materialNodelist)
						{
							if (materialElement != null)
							{
								// Each material item's relative filepath value is combined with
								// the target directory before Flash receives it.
								string filePath = materialElement.GetAttribute("value");
								if (!string.IsNullOrEmpty(filePath))
								{
									//絶対パスを作る
									filePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, this.TargetDirectory, filePath);

									//再設定
									materialElement.SetAttribute("value", filePath);
								}
							}
						}
						// オブジェクトのパスを変更する
						if (this.uCFlashControl.EmulationExecutionMode)
						{
							string blindData = this.uCFlashControl.CallFunction("CatchPresenObjectData", cloneNode.OuterXml, "");
						}
						else
						{
							string blindData = this.uCFlashControl.CallFunction("CatchPresenObjectData", cloneNode.OuterXml);
						}
					}
				}
			}
		}

		/// <summary>
		/// 変換処理呼出
		/// </summary>
		/// <returns>true:変換成功 false:変換失敗</returns>
		private bool convertFile()
		{
			// The extension of LoadSourceFilePath picks the converter. A sobs path or an unknown
			// extension returns false without a message, and a converter that throws inside the
			// guarded branches also leaves false.
			OfficeJtdImageFileConverter converter = new OfficeJtdImageFileConverter();
			string Ext = Path.GetExtension(LoadSourceFilePath);
			bool result = false;
			if (String.Compare(Ext, ConstMembers.SystemDefaultValueList.SobsExtension, true) != 0)
			{
				// These image formats, and pbns, are copied as they are instead of being rendered.
				if (String.Compare(Ext, ConstMembers.ExtJpgFile, true) == 0 || String.Compare(Ext, ConstMembers.ExtJpegFile, true) == 0 || String.Compare(Ext, ConstMembers.ExtGifFile, true) == 0 || String.Compare(Ext, ConstMembers.ExeName.CytetecPngFile, true) == 0 || String.Compare(Ext, ConstMembers.ExeName.PngFile, true) == 0 || String.Compare(Ext, ConstMembers.SystemDefaultValueList.PbnsExtension, true) == 0)
				{
					//Image
					result = converter.imageCopy(LoadSourceFilePath, TargetDirectory);
					this.displayErrorMessage(result);
				}
				else if (String.Compare(Ext, ConstMembers.ExtBmpFile, true) == 0)
				{
					//bmp
					result = converter.bmpToJpgConvert(LoadSourceFilePath, TargetDirectory);
					this.displayErrorMessage(result);
				}
				else if (String.Compare(Ext, ConstMembers.ExeName.WordFile, true) == 0 || String.Compare(Ext, ConstMembers.ExtDocxFile, true) == 0)
				{
					try
					{
						//word
						result = converter.docToJpgConvert(LoadSourceFilePath, TargetDirectory);
						this.displayErrorMessage(result);
					}
					catch
					{
						//インストールされていない事が前提
					}
				}
				else if (String.Compare(Ext, ConstMembers.ExtPptFile, true) == 0 || String.Compare(Ext, ConstMembers.ExtPptxFile, true) == 0)
				{
					try
					{
						//power point
						result = converter.pptToJpgConvert(LoadSourceFilePath, TargetDirectory);
						this.displayErrorMessage(result);
					}
					catch
					{
						//インストールされていない事が前提
					}
				}
				else if (String.Compare(Ext, ConstMembers.ExtXlsFile, true) == 0 || String.Compare(Ext, ConstMembers.ExtXlsxFile, true) == 0)
				{
					try
					{
						//excel
						result = converter.xlsToJpgConvert(LoadSourceFilePath, TargetDirectory);
						this.displayErrorMessage(result);
					}
					catch
					{
						//インストールされていない事が前提
					}
				}
				else if (String.Compare(Ext, ConstMembers.ExtXpsFile, true) == 0)
				{
					//xps
					result = converter.xpsToJpgConvert(LoadSourceFilePath, TargetDirectory);
					this.displayErrorMessage(result);
				}
				else if (String.Compare(Ext, ConstMembers.ExtPdfFile, true) == 0)
				{
					//ghost script
					PDFFileConverter pdfConverter = new PDFFileConverter();
					result = pdfConverter.pdfToPngConvert(LoadSourceFilePath, TargetDirectory);
					// PDF failures show their own message rather than the general conversion
					// error.
					this.displayErrorMessage(result, ConstMembers.PdfConvertError);
				}
				else if (String.Compare(Ext, ConstMembers.ExeName.TaroFile, true) == 0)
				{
					try
					{
						//一太郎がインストールされているか
						Type t = Type.GetTypeFromProgID(ConstMembers.JtdCheckKind);
						if (t != null)
						{
							t = null;
							//jtdは変換
							result = converter.jtdToJpgConvert(LoadSourceFilePath, TargetDirectory);
							this.displayErrorMessage(result);
						}
					}
					catch
					{
						//インストールされていない事が前提
					}
				}
			}
			// True only when the chosen converter reported success.
			return result;
		}

		/// <summary>
		/// 元ファイルのコピー
		/// </summary>
		/// <param name="targetFilePath">対象ファイル</param>
		/// <param name="outputDirectory">出力先</param>
		/// <returns>true:成功 false:失敗</returns>
		private bool sourceFileCopy(string targetFilePath, string outputDirectory)
		{
			// Creates the output directory if it is missing and copies the file under its own
			// name, overwriting any existing copy and setting normal attributes. Any failure
			// returns false, and most callers here ignore that result.
			try
			{
				//出力先がなければ作成する
				if (!Directory.Exists(outputDirectory)) { Directory.CreateDirectory(outputDirectory); }
				if (!Dorlania.CYTETEC.Presentation.Common.IO.File.Copy(
					targetFilePath,
					Path.Combine(outputDirectory, Path.GetFileName(targetFilePath)),
					true,
					System.IO.FileAttributes.Normal))
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 指定ファイルの変換可不可チェック
		/// </summary>
		/// <param name="result">true:変換成功 false:変換失敗</param>
		/// <returns></returns>
		private void displayErrorMessage(bool result, String originalMessage = "")
		{
			// A failed conversion shows originalMessage when one is given, otherwise the general
			// conversion error.
			if (!result)
			{
				String message = ConstMembers.ConvertError;
				if (!String.IsNullOrEmpty(originalMessage))
				{
					message = originalMessage;
				}
				MessageBoxEx.Show(this, message, MessageBoxButton.OK, MessageBoxImage.Information);
			}
		}

		/// <summary>
		/// 書字コンテンツデータのsobsファイルを保存します
		/// </summary>
		/// <returns></returns>
		private string saveSobsData()
		{
			// Returns the path of the written sobs file, or null when the user cancels, the dialog
			// returns no name, packing fails, or any exception occurs.
			try
			{
				//編集されていた場合
				if (this.MenuControl.IsEditedFlg)
				{
					this.SaveDialog = MessageBoxEx.Show(this, ConstMembers.SourceFileEdited, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel, null, "更新して保存する", "更新せずに保存する", "キャンセル");
					if (this.SaveDialog == MessageBoxResult.Yes)
					{
						this.sourceFileCopy(this.LoadSourceFilePath, this.TargetDirectory);

						if (!this.convertFile())
						{
							MessageBoxEx.Show(this, ConstMembers.FailSaving);
							return null;
						}
					}
					else if (this.SaveDialog == MessageBoxResult.Cancel)
					{
						this.SaveDialog = MessageBoxResult.None;
						return null;
					}
					this.MenuControl.IsEditedFlg = false;
				}

				// The dialog starts in the folder of the loaded file and proposes its base name
				// with the sobs extension.
				FileInfo loadFileInfo = new FileInfo(this.LoadTargetFilePath);
				// 保存先を指定して保存
				System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
				saveFileDialog.DefaultExt = ConstMembers.SystemDefaultValueList.SobsExtension;
				saveFileDialog.Filter = ConstMembers.FilterSaveSobsData;
				saveFileDialog.Title = ConstMembers.SaveFileDialogTitle;
				saveFileDialog.InitialDirectory = loadFileInfo.Directory.FullName;
				saveFileDialog.FileName = Path.GetFileNameWithoutExtension(loadFileInfo.Name) + ConstMembers.SystemDefaultValueList.SobsExtension;

				// SobsFile（.zip）ファイル生成
				if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					var saveFileName = saveFileDialog.FileName;
					if (string.IsNullOrEmpty(saveFileName))
					{
						return null;
					}
					// SobsFile packs the entire target directory into the chosen file.
					SobsFile file = new SobsFile(saveFileName);
					if (!file.SaveSobsFile(TargetDirectory))
					{
						MessageBoxEx.Show(this, ConstMembers.FailSaving);
						return null;
					}

					// マイコレクション又は新規保存
					return saveFileName;
				}
				else
				{
					return null;
				}
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Flashに読み込ませるファイルパスを取得します
		/// </summary>
		/// <returns></returns>
		private string setLoadSourceFilePath()
		{
			// Any path other than a sobs file is used unchanged.
			string path = this.LoadTargetFilePath;

			// sobsファイルの場合のみ
			if (string.Compare(Path.GetExtension(this.LoadTargetFilePath), ConstMembers.SystemDefaultValueList.SobsExtension, true) == 0)
			{
				// For a sobs file, the first file listed in the target directory that is not the
				// object XML file is taken as the source.
				List<string> listFiles = this.getFileListDirectory(this.TargetDirectory);
				foreach (string filePath in listFiles)
				{
					if (string.Compare(Path.GetFileName(filePath), ConstMembers.SystemFileList.OriginalBoardObjectXmlFile, true) != 0)
					{
						path = filePath;
						break;
					}
				}

				// The window works on a copy of that file under the temp subdirectory.
				this.sourceFileCopy(path, Path.Combine(this.TargetDirectory, "temp"));
				path = Path.Combine(this.TargetDirectory, "temp", Path.GetFileName(path));
			}

			return path;
		}

		/// <summary>
		/// 指定したフォルダの中にあるファイルのリストを取得する
		/// </summary>
		/// <param name="folder">対象フォルダ</param>
		/// <returns></returns>
		private List<string> getFileListDirectory(string folder)
		{
			return this.getFileListDirectory(folder, string.Empty);
		}

		/// <summary>
		/// 指定したフォルダの中にあるファイルのリストを取得する
		/// </summary>
		/// <param name="folder">対象フォルダ</param>
		/// <param name="extension">拡張子</param>
		/// <returns></returns>
		private List<string> getFileListDirectory(string folder, string extension)
		{
			return this.getFileListDirectory(folder, extension, false);
		}

		/// <summary>
		/// 指定したフォルダの中にあるファイルのリストを取得する
		/// </summary>
		/// <param name="folder">対象フォルダ</param>
		/// <param name="extension">拡張子</param>
		/// <returns></returns>
		private List<string> getFileListDirectory(string folder, string extension, bool isDelete)
		{
			// A missing folder returns null rather than an empty list, and callers use that to
			// tell a missing directory from an empty one.
			List<string> imageFileList = new List<string>();
			if (Directory.Exists(folder))
			{
				string[] filePathes = Directory.GetFiles(folder);
				// An empty extension starts the list with every file in the folder.
				if (string.IsNullOrEmpty(extension))
				{
					imageFileList = filePathes.ToList();
				}
				foreach (string filePath in filePathes)
				{
					// Extension matching is exact and case-sensitive; with isDelete set, files
					// that do not match are deleted, and a failed delete is ignored.
					if (Path.GetExtension(filePath) == extension)
					{
						imageFileList.Add(filePath);
					}
					else if (isDelete)
					{
						try
						{
							File.Delete(filePath);
						}
						catch
						{
						}
					}
				}
			}
			else
			{
				imageFileList = null;
			}
			return imageFileList;
		}

		/// <summary>
		/// 読み込み専用モード
		/// </summary>
		protected void ReadOnlyMode()
		{
			// Read-only mode first puts the menu control into its own read-only state.
			if (this.MenuControl != null)
			{
				this.MenuControl.ReadOnlyMode();
			}
			// Styles that cannot be found are skipped, so those elements keep their current look.
			Style borderStyle = this.TryFindResource("BorderReadOnlyMenuStyle") as Style;
			Style buttonStyle = this.TryFindResource("ReadOnlyButtonStyle") as Style;
			Style toggleButtonStyle = this.TryFindResource("ReadOnlyToggleButtonStyle") as Style;
			Style repeatButtonStyle = this.TryFindResource("ReadOnlyRepeatButtonStyle") as Style;

			if (borderStyle != null)
			{
				this.borderMenu.Style = borderStyle;
			}
			if (buttonStyle != null)
			{
				// Implicit styles in this window's resources are keyed by type, so all Buttons,
				// ToggleButtons and RepeatButtons take the read-only styles. Any existing entry is
				// removed first, because adding a key that already exists would throw.
				if (this.Resources.Contains(typeof(Button)))
				{
					this.Resources.Remove(typeof(Button));
				}
				this.Resources.Add(typeof(Button), buttonStyle);
			}
			if (toggleButtonStyle != null)
			{
				if (this.Resources.Contains(typeof(ToggleButton)))
				{
					this.Resources.Remove(typeof(ToggleButton));
				}
				this.Resources.Add(typeof(ToggleButton), toggleButtonStyle);
			}
			if (repeatButtonStyle != null)
			{
				if (this.Resources.Contains(typeof(RepeatButton)))
				{
					this.Resources.Remove(typeof(RepeatButton));
				}
				this.Resources.Add(typeof(RepeatButton), repeatButtonStyle);
			}
		}

	}
}
