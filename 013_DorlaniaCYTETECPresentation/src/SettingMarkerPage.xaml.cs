/*
 * Drives a marker settings page where the user picks a line style, colour and weight, or switches
 * to the eraser. Each choice goes to whichever drawing surface exists: a Flash control through
 * CallFunction or, without one, webBrowser through script calls. The current style, colour and
 * weight live in three fields, seeded from the shared marker settings XML with fallbacks. Accepted
 * changes are written back as attributes of that element. On load the page restores list
 * selections from the fields before attaching its selection handlers.
 */
namespace Dorlania.CYTETEC.Presentation
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using Classes;
	using System.Windows.Automation.Peers;
	using System.Windows.Media.Effects;
	using System.Xml;
	using Dorlania.CYTETEC.Common.FlashLoader;
	using System.Windows.Media.Animation;

	/// <summary>
	/// SettingMarkerPage.xaml の相互作用ロジック
	/// </summary>
	public partial class SettingMarkerPage : SettingPage
	{
		/// <summary>
		/// Tags of the style list items; styleChecked and loadMarkerStyle translate between these
		/// and the mode names held in nowMarkerStyle.
		/// </summary>
		private const string lineButton = "Line";
		private const string freeButton = "Free";
		private const string freeLineButton = "FreeLine";
		private const string eraserButton = "Eraser";

		private UCFlashControl flashControl;

		/// <summary>
		/// The handlers set this to LineMode, FreeMode, FreeLineMode or EraserMode; loadMarkerStyle
		/// also uses it as the name of the Flash function to call.
		/// </summary>
		private string nowMarkerStyle;
		private string nowMarkerColor;
		/// <summary>
		/// -1 marks a weight not yet read, which the constructor's finally block replaces with 2.
		/// </summary>
		private int nowMarkerWeight = -1;
		/// <summary>
		/// Root element of the shared marker settings; the handlers write accepted style, colour
		/// and weight back to it.
		/// </summary>
		private XmlElement markerSettingData;

		public SettingMarkerPage(UCFlashControl flashControl, string title = "")
		{
			InitializeComponent();
			this.flashControl = flashControl;

			if(!string.IsNullOrEmpty(title))
			{
				this.textBlockTitle.Visibility = Visibility.Visible;
				this.textBlockTitle.Text = title;
			}

			// The reads run in order, so a failure keeps whatever was read before it. Example: an
			// absent weight attribute comes back as an empty string, int.Parse throws, the message
			// appears, and the finally sets the weight to 2. Absent style or colour attributes
			// also give empty strings rather than null, so the finally leaves them;
			// loadMarkerStyle later turns an empty style into LineMode.
			try
			{
				markerSettingData = InitializePresentation.MarkerSettings.DocumentElement;
				nowMarkerStyle = markerSettingData.GetAttribute("style");
				nowMarkerColor = markerSettingData.GetAttribute("color");
				nowMarkerWeight = int.Parse(markerSettingData.GetAttribute("weight"));
			}
			catch
			{
				MessageBoxEx.Show(Window.GetWindow(this), "設定の読み込み中にエラーが発生しましたのでDefault設定を読み込みます", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
			}
			finally
			{
				if(nowMarkerStyle == null)
				{
					nowMarkerStyle = "LineMode";
				}
				if(nowMarkerColor == null)
				{
					nowMarkerColor = "0x000000";
				}
				if(nowMarkerWeight < 0)
				{
					nowMarkerWeight = 2;
				}
			}
		}

		#region ページ関係
		//ページのロードイベント
		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				if(flashControl != null)
				{
					flashControl.CallFunction("MarkerMode");
				}
				// A stored style of MarkerMode skips restoring the selections; any other value,
				// EraserMode included, goes through the load methods.
				if(nowMarkerStyle != "MarkerMode")
				{
					loadMarkerStyle();
					loadMarkerWeight();
					loadMarkerColor();
				}
				if(webBrowser != null)
				{
					sendPenModeToWebBrowser(false, nowMarkerStyle, nowMarkerColor, nowMarkerWeight);
				}
			}
			catch
			{
				MessageBoxEx.Show(Window.GetWindow(this), "マーカーの設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
				// Returning here skips attaching the handlers below, so this page's list changes
				// are then not acted on.
				return;
			}
			// Attached only after the load methods have set IsSelected, so those programmatic
			// selections do not reach styleChecked, weightChecked or colorChecked.
			this.UCLineStyleMarkerStyle.listBoxLineStyle.AddHandler(Selector.SelectionChangedEvent,
			 new SelectionChangedEventHandler(styleChecked));
			this.UCEraserMode.listBoxItemEraser.AddHandler(ListBoxItem.SelectedEvent,
				new RoutedEventHandler(eraserMode));
			this.UCEraserMode.buttonAllClear.AddHandler(Button.ClickEvent,
				new RoutedEventHandler(buttonAllClear_ButtonClick));
			this.UCWeightMarkerWeight.listBoxWeight.AddHandler(Selector.SelectionChangedEvent,
			 new SelectionChangedEventHandler(weightChecked));
			this.UCColorMarkerColor.listBoxColor.AddHandler(Selector.SelectionChangedEvent,
			 new SelectionChangedEventHandler(colorChecked));
		}
		#endregion ページ関係

		#region 選択
		/// <summary>
		/// Maps the chosen tag to a mode name, turning any unknown tag into LineMode. It then
		/// reapplies the whole marker setup and saves the style only if every step succeeds.
		/// </summary>
		private void styleChecked(object sender, SelectionChangedEventArgs e)
		{
			if(e.Source is ListBox)
			{
				ListBoxItem checkedItem = ((ListBox)e.Source).SelectedItem as ListBoxItem;
				if(checkedItem != null)
				{
					switch(checkedItem.Tag.ToString())
					{
						case lineButton:
							nowMarkerStyle = "LineMode";
							break;

						case freeButton:
							nowMarkerStyle = "FreeMode";
							break;

						case freeLineButton:
							nowMarkerStyle = "FreeLineMode";
							break;

						default:
							nowMarkerStyle = "LineMode";
							break;
					}

					try
					{
						// Flash first leaves its current mode, then re-enters marker mode; a false
						// reply stops before the selections are reloaded or the style is saved.
						if(flashControl != null)
						{
							string resultNoMode = flashControl.CallFunction("NoMode", new object[] { false }).ToString();
							string result = flashControl.CallFunction("MarkerMode").ToString();
							if(result == "false")
							{
								MessageBoxEx.Show(Window.GetWindow(this), "線種の設定に失敗しました。。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
								return;
							}
						}
						else if (webBrowser != null)
						{
							sendPenModeToWebBrowser(false, nowMarkerStyle, nowMarkerColor, nowMarkerWeight);
						}

						// With Flash these calls resend style, weight and colour; with the browser
						// flashControl is null, so they only resync the list selections.
						loadMarkerStyle();
						loadMarkerWeight();
						loadMarkerColor();
						this.UCEraserMode.listBoxItemEraser.IsSelected = false;

						markerSettingData.SetAttribute("style", nowMarkerStyle);
					}
					catch
					{
						MessageBoxEx.Show(Window.GetWindow(this), "線種の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
					}
				}
			}
		}

		/// <summary>
		/// Runs when the eraser item is selected. Whether or not the switch succeeds, the style
		/// list is cleared and the style becomes EraserMode. Clearing raises styleChecked with no
		/// selected item, and styleChecked then does nothing.
		/// </summary>
		private void eraserMode(object sender, RoutedEventArgs e)
		{
			if(sender is ListBoxItem)
			{
				try
				{
					if(flashControl != null)
					{
						string result = flashControl.CallFunction("EraserMode",new object[]{false}).ToString();
						if(result == "false")
						{
							MessageBoxEx.Show(Window.GetWindow(this), "消しゴムへの切り替えに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
						}
					}
					else
					{
						changeDeleteModeToWebBrowser();
					}
				}
				catch
				{
					MessageBoxEx.Show(Window.GetWindow(this), "消しゴムへの切り替えに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
				}
				this.UCLineStyleMarkerStyle.listBoxLineStyle.SelectedIndex = -1;
				// While EraserMode is set, colour and weight choices are saved but not sent to the
				// drawing surface.
				nowMarkerStyle = "EraserMode";
			}
		}

		private void colorChecked(object sender, SelectionChangedEventArgs e)
		{
			if(e.Source is ListBox)
			{
				ListBoxItem checkedItem = ((ListBox)e.Source).SelectedItem as ListBoxItem;
				// A cleared selection leaves the colour as it is. A null Tag throws here, outside
				// the try.
				if(checkedItem == null)
				{
					return;
				}
				// Example: an empty tag becomes 0x000000, the same default the constructor uses.
				nowMarkerColor = checkedItem.Tag.ToString();
				if(string.IsNullOrEmpty(nowMarkerColor))
				{
					nowMarkerColor = "0x000000";
				}
				try
				{
					// In eraser mode the colour is only saved. It reaches Flash when styleChecked
					// later leaves eraser mode and calls loadMarkerColor.
					if(nowMarkerStyle != "EraserMode")
					{
						if(flashControl != null)
						{
							string result = flashControl.CallFunction("SetColor", new object[] { nowMarkerColor }).ToString();
							if(result == "false")
							{
								MessageBoxEx.Show(Window.GetWindow(this), "色の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
								return;
							}
						}
						else if(webBrowser != null)
						{
							Dorlania.CYTETEC.Presentation.Common.JS.GlobalMethod.InvokeScript(webBrowser,"dorlania.draw.SetPenColor",new object[]{Dorlania.CYTETEC.Presentation.Common.JS.GlobalMethod.ConvertColorForJS(nowMarkerColor, false)});
						}
					}
					markerSettingData.SetAttribute("color", nowMarkerColor);
				}
				catch
				{
					MessageBoxEx.Show(Window.GetWindow(this), "色の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
				}
			}
		}

		/// <summary>
		/// Parses the tag as an integer and turns negatives into 2; a tag of -1 gives 2. A
		/// non-numeric tag throws inside the try and shows the failure message.
		/// </summary>
		private void weightChecked(object sender, SelectionChangedEventArgs e)
		{
			if(e.Source is ListBox)
			{
				ListBoxItem checkedItem = ((ListBox)e.Source).SelectedItem as ListBoxItem;
				
				try
				{
					nowMarkerWeight = int.Parse(checkedItem.Tag.ToString());
					if(nowMarkerWeight < 0)
					{
						nowMarkerWeight = 2;
					}
					if(nowMarkerStyle != "EraserMode")
					{
						if(flashControl != null)
						{
							string result = flashControl.CallFunction("SetWeight", new object[] { nowMarkerWeight }).ToString();
							if(result == "false")
							{
								MessageBoxEx.Show(Window.GetWindow(this), "太さの設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
								return;
							}
						}
						else if(webBrowser != null)
						{
							Dorlania.CYTETEC.Presentation.Common.JS.GlobalMethod.InvokeScript(webBrowser,"dorlania.draw.SetPenWidth", new object[]{Dorlania.CYTETEC.Presentation.Common.JS.GlobalMethod.ConvertWeightForJS(nowMarkerWeight, false)});
						}
					}
					markerSettingData.SetAttribute("weight", nowMarkerWeight.ToString());
				}
				catch
				{
					MessageBoxEx.Show(Window.GetWindow(this), "太さの設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
				}
			}
		}
		#endregion 選択

		#region マーカーの設定切替

		/// <summary>
		/// Turns nowMarkerStyle into a list tag and selects the matching item, then calls the Flash
		/// function named after the mode itself; FreeMode calls CallFunction("FreeMode").
		/// EraserMode and unknown styles map to an empty tag, so only an item tagged with an empty
		/// string could match.
		/// </summary>
		private void loadMarkerStyle()
		{
			if(string.IsNullOrEmpty(nowMarkerStyle))
			{
				nowMarkerStyle = "LineMode";
			}
			string targetMarkerButtonTag = "";
			switch(nowMarkerStyle)
			{
				case "LineMode":
					targetMarkerButtonTag = lineButton;
					break;
				case "FreeMode":
					targetMarkerButtonTag = freeButton;
					break;
				case "FreeLineMode":
					targetMarkerButtonTag = freeLineButton;
					break;
			}

			// The loop has no break, so every item with the matching tag is selected and makes its
			// own Flash call.
			foreach(var listboxItem in this.UCLineStyleMarkerStyle.listBoxLineStyle.Items)
			{
				if(listboxItem is ListBoxItem)
				{
					ListBoxItem targetItem = listboxItem as ListBoxItem;
					if(targetItem.Tag != null && targetItem.Tag.ToString() == targetMarkerButtonTag)
					{
						targetItem.IsSelected = true;
						try
						{
							if(flashControl != null)
							{
								string result = flashControl.CallFunction(nowMarkerStyle).ToString();
								if(result == "false")
								{
									MessageBoxEx.Show(Window.GetWindow(this), "線種の設定に失敗しました。。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
									return;
								}
							}
						}
						catch
						{
							MessageBoxEx.Show(Window.GetWindow(this), "線種の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Selects the item whose tag equals the colour. Outside eraser mode it sends the colour to
		/// Flash and stops at that item; in eraser mode it only selects and keeps scanning.
		/// </summary>
		private void loadMarkerColor()
		{
			string targetStyleColorTag = nowMarkerColor;
			if(string.IsNullOrEmpty(targetStyleColorTag))
			{
				targetStyleColorTag = "0x000000";
			}

			foreach(var listboxItem in this.UCColorMarkerColor.listBoxColor.Items)
			{
				if(listboxItem is ListBoxItem)
				{
					ListBoxItem targetItem = listboxItem as ListBoxItem;
					if(targetItem.Tag != null && targetItem.Tag.ToString() == targetStyleColorTag)
					{
						targetItem.IsSelected = true;
						if(nowMarkerStyle != "EraserMode")
						{
							try
							{
								if(flashControl != null)
								{
									string result = flashControl.CallFunction("SetColor", new object[] { nowMarkerColor }).ToString();
									if(result == "false")
									{
										MessageBoxEx.Show(Window.GetWindow(this), "マーカーの色の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
										return;
									}
								}
								break;
							}
							catch
							{
								MessageBoxEx.Show(Window.GetWindow(this), "マーカーの色の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
								return;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Matches by text, so weight 2 selects an item tagged 2 but not one tagged 02. The Flash
		/// call and break follow the same rules as loadMarkerColor.
		/// </summary>
		private void loadMarkerWeight()
		{
			string targetStyleWeightTag = nowMarkerWeight.ToString();
			if(string.IsNullOrEmpty(targetStyleWeightTag))
			{
				targetStyleWeightTag = 2.ToString();
			}
			foreach(var listboxItem in this.UCWeightMarkerWeight.listBoxWeight.Items)
			{
				if(listboxItem is ListBoxItem)
				{
					ListBoxItem targetItem = listboxItem as ListBoxItem;
					if(targetItem.Tag != null && targetItem.Tag.ToString() == targetStyleWeightTag)
					{
						targetItem.IsSelected = true;
						if(nowMarkerStyle != "EraserMode")
						{
							try
							{
								if(flashControl != null)
								{
									string result = flashControl.CallFunction("SetWeight", new object[] { nowMarkerWeight }).ToString();
									if(result == "false")
									{
										MessageBoxEx.Show(Window.GetWindow(this), "太さの設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
										return;
									}
								}
								break;
							}
							catch
							{
								MessageBoxEx.Show(Window.GetWindow(this), "太さの設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
								return;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Any answer other than No goes on to clear. With Flash, EraserMode(true) is called and
		/// its reply is parsed with bool.Parse, so a reply other than true or false throws and
		/// shows the failure message. Without Flash, the browser script clears all drawing. The
		/// marker style is left unchanged.
		/// </summary>
		private void buttonAllClear_ButtonClick(object sender, RoutedEventArgs e)
		{
			if(MessageBoxEx.Show(Window.GetWindow(this), MessageBoxEx.FixedPhrase.AllEraseAgreement, MessageBoxButton.YesNo, MessageBoxImage.Question,MessageBoxResult.Cancel) == MessageBoxResult.No)
			{
				return;
			}
			try
			{
				if(flashControl != null)
				{
					string result = flashControl.CallFunction("EraserMode", new object[] { true }).ToString();
					if(!bool.Parse(result))
					{
						MessageBoxEx.Show(Window.GetWindow(this), "消しゴムへの切り替えに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
						return;
					}
				}
				else
				{
					Dorlania.CYTETEC.Presentation.Common.JS.GlobalMethod.InvokeScript(webBrowser,"dorlania.draw.ClearAllDraw");
				}
			}
			catch
			{
				MessageBoxEx.Show(Window.GetWindow(this), "消しゴムへの切り替えに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
			}
		}

		#endregion マーカーの設定切替
	}
}
