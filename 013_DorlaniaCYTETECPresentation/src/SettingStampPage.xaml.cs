/*
 * Settings page for choosing a stamp, its colour and size, or the eraser, and forwarding the
 * choice to the drawing surface. That surface is the Flash control when one is given, otherwise
 * the web browser through script. The constructor checks the stamp info file, hooks Flash and
 * tile-list events to one handler, and reads colour and size from the shared stamp settings
 * element. Page_Loaded builds one tab per subject element and hosts the single tile list in the
 * selected tab. Flash callbacks push subject XML into the tile list and record the clicked stamp.
 * sendStampInfo then combines selection, colour, scale and text size into one call and writes the
 * colour back to the shared settings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;
using Dorlania.CYTETEC.Presentation;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common.JS;
using Dorlania.CYTETEC.Presentation.Common.Tool;
using Dorlania.CYTETEC.Common.IO;
using Dorlania.CYTETEC.Common.FlashLoader;
using GlobalMethod = Dorlania.CYTETEC.Presentation.Common.JS.GlobalMethod;
using Run = System.Windows.Documents.Run;

namespace Dorlania.CYTETEC.Presentation
{
	public partial class SettingStampPage : SettingPage
	{
		/// <summary>
		/// Set when the stamp file is missing at construction; it is reported in Page_Loaded and
		/// fontsLoadComplete, where the hosting window can be found and closed.
		/// </summary>
		private bool isError = false;

		private string stampInfoPath;
		private UCFlashControl flashControl;

		/// <summary>
		/// Wraps one stamp element from a ClickStampList callback; each property reads one
		/// attribute and returns null only when the element itself is null (a missing attribute
		/// yields an empty string).
		/// </summary>
		private class StampInfo
		{
			private XmlElement stampData;

			public StampInfo(XmlElement stampElement)
			{
				stampData = stampElement;
			}

			public string Id
			{
				get
				{
					return getAttributeData("id");
				}
			}
			public string String
			{
				get
				{
					return getAttributeData("string");
				}
			}

			public string Image
			{
				get
				{
					return getAttributeData("image");
				}
			}

			public string Vertical
			{
				get
				{
					return getAttributeData("vertical");
				}
			}

			private string getAttributeData(string targetAttribute)
			{
				if (stampData != null)
					return stampData.GetAttribute(targetAttribute);
				return null;
			}
		}

		private BookSettingData settingData;
		private XmlElement stampSettingData;
		/// <summary>
		/// The subject elements in document order; position i matches the Tag of tab i.
		/// </summary>
		private XmlNodeList stampLoadList;		
		/// <summary>
		/// The last clicked stamp; set back to null by eraser mode, after which sendStampInfo sends
		/// no stamp call.
		/// </summary>
		private StampInfo selectedInfo;

		private UCTileList uCTileList;

		private string nowStampColor;
		/// <summary>
		/// 0 shows as small, 2 as large and any other value as medium, per loadStampSize; radio
		/// buttons write their Tag here.
		/// </summary>
		private int stampScale = 1;

		/*フラッシュからのイベント捕捉用*/
		private static UCFlashControl.FlashEventHandler flashEvent;

		public SettingStampPage(UCFlashControl flashControl, BookSettingData settingData, string title ="")
		{
			this.InitializeComponent();
			uCTileList = this.gridStamp.FindResource("uCTileListResource") as UCTileList;

			this.flashControl = flashControl;
			this.settingData = settingData;
			// Because this is set to true, the check in Page_Loaded skips loadStampColor, and the
			// saved colour is applied when Flash reports FlashLoadComplete instead.
			uCTileList.EmulationExecutionMode = true;

			//スタンプ情報ファイル存在の確認
			if (System.IO.File.Exists(settingData.StampFilePath))
			{
				this.stampInfoPath = settingData.StampFilePath;
				try
				{
					if (flashControl != null)
					{
						//静的プロパティでフラッシュを表示するフレームにイベントをアタッチ
						if (SettingStampPage.flashEvent != null)
							flashControl.FlashEvent -= SettingStampPage.flashEvent;
						// The handler is kept in a static field so a new page instance can detach
						// the previous instance's handler first, leaving one page receiving this
						// control's events.
						SettingStampPage.flashEvent = new UCFlashControl.FlashEventHandler(flashControl_FlashEvent);
						flashControl.FlashEvent += SettingStampPage.flashEvent;
					}

					uCTileList.FlashEvent += new UCFlashControl.FlashEventHandler(flashControl_FlashEvent);
					// A false result is turned into an exception so the catch below shows the same
					// warning.
					if (uCTileList.LoadTileList() == false) throw new Exception();
				}
				catch
				{
					MessageBoxEx.Show(
										Window.GetWindow(this),
										"読み込みファイルにエラーが発生しました。",
										MessageBoxButton.OK,
										MessageBoxImage.Warning
									);
				}
			}
			else
			{
				this.isError = true;
			}

			try
			{
				stampSettingData = InitializePresentation.StampSettings.DocumentElement;
				nowStampColor = stampSettingData.GetAttribute("color");
				// A missing or non-numeric size makes int.Parse throw; the warning is shown and
				// stampScale keeps its default of 1.
				this.stampScale = int.Parse(stampSettingData.GetAttribute("size"));
			}
			catch(Exception e1)
			{
				MessageBoxEx.Show(
									Window.GetWindow(this),
									"設定の読み込み中にエラーが発生しましたのでDefault設定を読み込みます",
									MessageBoxButton.OK,
									MessageBoxImage.Warning
								);
			}
			finally
			{
				// GetAttribute returns an empty string rather than null, so this default only
				// applies when reading failed before the colour was read; loadStampColor handles
				// the empty case.
				if (nowStampColor == null)
					nowStampColor = "0x000000";
				// Negative sizes fall back to 1; values above 2 are kept and shown as medium.
				if (this.stampScale < 0)
					this.stampScale = 1;
			}
		}

        //　フレーム読み込み時にスタンプ情報ファイルを読み込み
        void Page_Loaded(object sender, RoutedEventArgs e)
        {
			Window window = Window.GetWindow(this);
			if (isError)
			{
				MessageBoxEx.Show(window, "スタンプ情報ファイルが見つかりませんでした。");
				if (window != null)
					window.Close();
				return;
			}

			string fontsPath = Path.CombinePath(true, InitializePresentation.TempWrokPath, 
														"CommonFonts.swf");
			// The fonts movie path is passed to the tile list's Init only when path combining
			// produced a value.
			if (string.IsNullOrEmpty(fontsPath) == false)
				uCTileList.CallFunction("Init", fontsPath);

			//色選択イベント
            this.UCColorStampColor.listBoxColor.AddHandler(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent, new SelectionChangedEventHandler(this.colorChecked));
			//消しゴムモードイベント
			this.UCEraserMode.listBoxItemEraser.AddHandler(ListBoxItem.SelectedEvent, new RoutedEventHandler(this.eraserMode));

			UCEraserMode.buttonAllClear.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.buttonAllClear_ButtonClick));

			//スタンプのサイズを読み込む
			loadStampSize();
			// This if governs the loadStampColor call below the comment line.
			if (uCTileList.EmulationExecutionMode == false)
            //スタンプの色を読み込む
			loadStampColor();

			XmlDocument stampInfo = new XmlDocument();
			try
			{
				stampInfo.Load(settingData.StampFilePath);
			}
			catch
			{
				MessageBoxEx.Show(window, "スタンプ情報の取得に失敗しました。");
				if (window != null)
					window.Close();
				return;
			}

			Data.ChangeImageFullPath(stampInfo, settingData.ContentDirectoryPath);

			// The //subject XPath selects subject elements at any depth; each one becomes a tab.
			this.stampLoadList = stampInfo.DocumentElement.SelectNodes("//subject");

            TabItem tab;
			int i = 0;
			Run run;
			// Tab 0 gets the tile list as content up front, because tabs are attached before any
			// selection change fires.
			foreach (XmlElement elm in this.stampLoadList)
            {
                tab = new TabItem();
				// The index into stampLoadList, read back in tabcontrolStampTab_SelectionChanged.
				tab.Tag = i;

				run = new Run(elm.GetAttribute("name"));
				run.FontSize = 11;
				tab.Header = new TextBlock(run);
                this.tabcontrolStampTab.Items.Add(tab);

                //最初だけフラッシュを乗っける
				if (i == 0)
					tab.Content = uCTileList;

                i++;
            }

			Presentation.SettingWindow setW = window as SettingWindow;
			if (setW != null)
			{
				PresenTemplateWindow presenW = setW.Owner as PresenTemplateWindow;
				if (presenW != null)
					presenW.AdjustOptionWindow();
			}

			tabcontrolStampTab.SelectedIndex = 0;
			// Attached after index 0 is selected, so the initial selection triggers no reload; the
			// first subject is sent by fontsLoadComplete once Flash reports ready.
			tabcontrolStampTab.SelectionChanged += new SelectionChangedEventHandler(tabcontrolStampTab_SelectionChanged);
        }

        //　フラッシュからの返しを受け取るためのものらしい。
        private void flashControl_FlashEvent(object sender, FlashEventArgs e)
        {
			// Null arguments are rejected for every function name before dispatching.
			if (e.Arguments == null)
			{
				MessageBoxEx.Show(Window.GetWindow(this), "Flashコンテンツから不正な値を受け取りました。");
				return;
			}
			try
			{
				switch (e.FunctionName)
				{
					//スタンプをクリックしたら
					case "ClickStampList":
						this.clickStampList((object[])e.Arguments);
						break;
					// Applies the saved colour selection first, then runs the same subject load as
					// font completion.
					case "FlashLoadComplete":
						loadStampColor();
						fontsLoadComplete();
						break;
					//フォント読み込み完了後
					case "FontsLoadComplete":
						fontsLoadComplete();
						break;
				}
			}
			catch
			{
				MessageBoxEx.Show(Window.GetWindow(this), "エラーが発生しました。\n\n" 
									+ "Flashとの連携に失敗しました。"
								);
			}
		}

		private void fontsLoadComplete()
		{
			if (this.isError)
			{
				Window window = Window.GetWindow(this);
				MessageBoxEx.Show(window, "スタンプ情報ファイルが見つかりませんでした。");
				if (window != null)
					window.Close();
			}
			try
			{
				// Loads the first subject with the current colour and calls SelectionChange with
				// 0, matching tab 0; any exception is swallowed apart from re-enabling the page.
				uCTileList.CallFunction("SetXmlData", 
											this.stampLoadList[0].OuterXml,
											getColor());
				uCTileList.CallFunction("SelectionChange", 0);
			}
			catch
			{
				this.IsEnabled = true;
			}
		}
       
        private void tabcontrolStampTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // One tile list instance is shared, and a WPF element can have only one parent, so
            // every tab is cleared before it is placed in the selected tab.
            foreach (TabItem item in tabcontrolStampTab.Items)
                item.Content = null;
			TabItem tabItem = tabcontrolStampTab.SelectedItem as TabItem;
			if (tabItem != null && tabItem.Tag != null)
			{
				tabItem.Content = uCTileList;
				int index;
				try
				{
					// A Tag that does not parse falls back to subject 0.
					index = int.Parse(tabItem.Tag.ToString());
				}
				catch
				{
					index = 0;
				}
				uCTileList.CallFunction("SetXmlData", 
											this.stampLoadList[index].OuterXml,
											getColor());
				uCTileList.CallFunction("SelectionChange", 0);
			}
        }

		private void clickStampList(object[] arg)
		{
			if (arg != null)
			{
				// arg[0] is the clicked stamp's XML; its root element becomes selectedInfo, and
				// the eraser item is deselected.
				string xmlString = arg[0].ToString();
				if (string.IsNullOrEmpty(xmlString) == false)
				{
					XmlDocument doc = new XmlDocument();
					doc.LoadXml(xmlString);
					this.selectedInfo = new StampInfo(doc.DocumentElement);
					this.sendStampInfo();
					this.UCEraserMode.listBoxItemEraser.IsSelected = false;
				}
			}
		}

		private void colorChecked(object sender, SelectionChangedEventArgs e)
		{
			// Re-sends the stamp with the new colour and recolours the tile list.
			this.sendStampInfo();
			uCTileList.CallFunction("ChangeColor", getColor());
		}

        private void checkBoxBorder_Click(object sender, RoutedEventArgs e)
        {
            this.sendStampInfo();
        }
		
        private void StackPanel_Checked(object sender, RoutedEventArgs e)
        {
			RadioButton radio = e.OriginalSource as RadioButton;
			if (radio != null && radio.Tag != null && this.stampSettingData != null)
			{
				try
				{
					// The radio Tag becomes the scale and is written to the shared settings size
					// attribute; a non-numeric Tag aborts without sending.
					this.stampScale = int.Parse(radio.Tag.ToString());
					this.stampSettingData.SetAttribute("size", this.stampScale.ToString());
				}
				catch
				{
					return;
				}
				this.sendStampInfo();
			}
        }

        private void sendStampInfo()
        {
			// Nothing is sent before the page is loaded or while no tab is selected.
			if (this.IsLoaded == false)
				return;

			if (this.tabcontrolStampTab.SelectedIndex == -1)
				return;

            //スタンプの色を選択
			this.nowStampColor = "0x000000";
			// Defaults to black when no colour item is selected; the chosen colour is saved to the
			// shared settings even if no stamp is selected.
			ListBoxItem item = this.UCColorStampColor.listBoxColor.SelectedItem as ListBoxItem;
			if (item != null)
				this.nowStampColor = item.Tag.ToString();
			this.stampSettingData.SetAttribute("color", this.nowStampColor);

			if (this.selectedInfo != null)
			{
				string image = this.selectedInfo.Image;
				bool textVertical;
				try
				{
					// A missing vertical attribute is an empty string, which makes bool.Parse
					// throw, so it is treated as false.
					textVertical = bool.Parse(this.selectedInfo.Vertical);
				}
				catch
				{
					textVertical = false;
				}
				string imagePath = null;
				if (string.IsNullOrEmpty(image) == false)
					imagePath = Path.CombinePath(true, settingData.ContentDirectoryPath, image);

				// Default 10. A FlashContentsVerticalWindow owner maps TextSize 0, 1, 2 to 25, 30,
				// 40; for example, 1 gives 30, and other values keep 10. A PresenTemplateWindow
				// owner's TextSize is used directly unless it is 0.
				int textSize = 10;
				Presentation.SettingWindow setW = Window.GetWindow(this) as SettingWindow;
				if (setW != null)
				{
					FlashContentsVerticalWindow vWindow = setW.Owner as FlashContentsVerticalWindow;
					if (vWindow != null)
					{
						switch (vWindow.TextSize)
						{
							case 0:
								textSize = 25;
								break;
							case 1:
								textSize = 30;
								break;
							case 2:
								textSize = 40;
								break;
						}
					}
					else
					{
						PresenTemplateWindow pWindow = setW.Owner as PresenTemplateWindow;
						if (pWindow != null)
						{
							if (pWindow.TextSize != 0)
								textSize = pWindow.TextSize;
						}
					}
				}

				if (this.flashControl != null)
				{
					// Emulation mode sends the text-or-image form below and returns, instead of
					// the id-based call.
					if (flashControl.EmulationExecutionMode)
					{
						convertEmulateStampParam(imagePath, textSize);
						return;
					}
					// The native Flash call passes the stamp id, text size, false, scale and
					// colour, in that order.
					flashControl.CallFunction("StampMode", 
										this.selectedInfo.Id,
										textSize,
										false,
										this.stampScale, 
										this.nowStampColor);
				}
				//WebBrowserでの処理
				else if (webBrowser != null)
				{
					// A non-empty string attribute makes this a text stamp; otherwise the image
					// path is converted relative to the browser's current source.
					bool isImagePath;
					string draw;
					if (string.IsNullOrEmpty(this.selectedInfo.String) == false)
					{
						isImagePath = false;
						draw = this.selectedInfo.String;
					}
					else
					{
						isImagePath = true;
						draw = GlobalMethod.ConvertPathForJS(imagePath, webBrowser.Source);
					}
					
					GlobalMethod.InvokeScript(webBrowser
												,"dorlania.draw.ChangeStampMode"
												,isImagePath
												,draw
												, GlobalMethod.ConvertColorForJS(nowStampColor, true)
												, this.stampScale.ToString()
									);
				}
			}
		}

		/// <summary>
		/// Makes the same text-or-image choice as the browser path, but converts the path with no
		/// base and also passes the raw vertical attribute and the text size. It relies on
		/// selectedInfo being set, which sendStampInfo checks before calling it.
		/// </summary>
		private void convertEmulateStampParam(string imagePath, int textSize)
		{
			bool isImagePath;
			string draw;
			if (string.IsNullOrEmpty(this.selectedInfo.String) == false)
			{
				isImagePath = false;
				draw = this.selectedInfo.String;
			}
			else
			{
				isImagePath = true;
				draw = GlobalMethod.ConvertPathForJS(imagePath, null);
			}

			flashControl.CallFunction("StampMode", 
										isImagePath,
										draw,
										GlobalMethod.ConvertColorForJS(nowStampColor, true), 
										this.stampScale.ToString(), 
										this.selectedInfo.Vertical,
										textSize
								);
		}
        
		private void eraserMode(object sender, RoutedEventArgs e)
        {
			if (sender is ListBoxItem)
			{
				try
				{
					if (flashControl != null)
					{
						// Flash reports failure by returning the text "false", which gets a
						// warning; afterwards the tile list selection is cleared with -1 and
						// selectedInfo is dropped, so later colour or size changes send no stamp.
						string state = flashControl.CallFunction("EraserMode", false).ToString();
						if (state == "false")
							MessageBoxEx.Show(
												Window.GetWindow(this),
												"消しゴムへの切り替えに失敗しました。",
												MessageBoxButton.OK,
												MessageBoxImage.Warning,
												MessageBoxResult.Cancel
											);
					}
					else
					{
						changeDeleteModeToWebBrowser();
					}
					uCTileList.CallFunction("SelectionChange", -1);
					selectedInfo = null;
				}
				catch
				{
					MessageBoxEx.Show(
										Window.GetWindow(this),
										"消しゴムへの切り替えに失敗しました。",
										MessageBoxButton.OK,
										MessageBoxImage.Warning,
										MessageBoxResult.Cancel
									);
				}
			}
        }

		private void buttonAllClear_ButtonClick(object sender, RoutedEventArgs e)
        {
            // Only an explicit No stops here; any other result goes on to clear.
            if (MessageBoxEx.Show(
									Window.GetWindow(this),
									MessageBoxEx.FixedPhrase.AllEraseAgreement,
									MessageBoxButton.YesNo,
									MessageBoxImage.Question,
									MessageBoxResult.Cancel) == MessageBoxResult.No)
                return;

			try
			{
				if (flashControl != null)
				{
					// The returned value is parsed as a bool; text that is not a bool throws and
					// reaches the catch warning.
					string retVal = flashControl.CallFunction("EraserMode", true).ToString();
					if (!bool.Parse(retVal))
					{
						MessageBoxEx.Show(
											Window.GetWindow(this),
											"消しゴムへの切り替えに失敗しました。",
											MessageBoxButton.OK,
											MessageBoxImage.Warning,
											MessageBoxResult.Cancel
										);
						return;
					}
				}
				else
				{
					GlobalMethod.InvokeScript(webBrowser, "dorlania.draw.ClearAllDraw");
				}
			}
			catch
			{
				MessageBoxEx.Show(
									Window.GetWindow(this),
									"消しゴムへの切り替えに失敗しました。",
									MessageBoxButton.OK,
									MessageBoxImage.Warning,
									MessageBoxResult.Cancel
								);
			}
		}

		private string getColor()
		{
			// The local variable shadows the field, so this reads the selection without updating
			// the field or the settings; an item with a null Tag throws, and the exception is
			// caught, leaving black.
			string nowStampColor = "0x000000";
			ListBoxItem item = this.UCColorStampColor.listBoxColor.SelectedItem as ListBoxItem;
			try
			{
				if (item != null)
					nowStampColor = item.Tag.ToString();
			}
			catch { }

			return nowStampColor;
		}

		private void loadStampSize()
		{
			if (stampScale == 0)
				this.radioButtonSmall.IsChecked = true;
			else if (stampScale == 2)
				this.radioButtonLarge.IsChecked = true;
			else
				this.radioButtonMedium.IsChecked = true;
		}

		private void loadStampColor()
		{
			// Selects each item whose Tag string exactly equals the stored colour; the comparison
			// is case-sensitive.
			string nowStampColor = this.nowStampColor;
			if (string.IsNullOrEmpty(nowStampColor))
				nowStampColor = "0x000000";

			foreach (UIElement element in this.UCColorStampColor.listBoxColor.Items)
			{
				if (element is ListBoxItem)
				{
					ListBoxItem item = element as ListBoxItem;
					if (item.Tag != null && item.Tag.ToString() == nowStampColor)
						item.IsSelected = true;
				}
			}
		}

		public override Visibility ChangeMinimumMode()
		{
			// The page's Tag must hold the hosting window; otherwise it returns Visible without
			// resizing.
			if (this.Tag == null)
				return Visibility.Visible;

			Window window = this.Tag as Window;
			if (window == null)
				return Visibility.Visible;

			Visibility visibility = base.ChangeMinimumMode();
			if (visibility == Visibility.Visible)
			{
				window.SizeToContent = SizeToContent.Width;
				// Height is the screen height minus (10 + caption height) scaled by DPI, capped at
				// 700. For example, 800 − (10 + 23) × 1 = 767, which becomes 700.
				window.Height = Math.Min(InitializePresentation.ScreenHeight - (10 + System.Windows.Forms.SystemInformation.CaptionHeight) * InitializePresentation.SystemDpiScale , 700);
			}
			else
				window.SizeToContent = SizeToContent.WidthAndHeight;

			return visibility;
		}

		private void createStampImage()
		{
		}
	}
}
