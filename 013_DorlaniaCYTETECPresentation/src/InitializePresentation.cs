/*
 * Handles startup and the shared settings of a presentation application. All of its state is held
 * in static properties. Initialize runs first: it takes a single-instance mutex, finds the paths,
 * reads the subject from an INI file into StartType, and checks the Flash version, the package
 * licence, the browser and the required DLLs before it measures the screen. PreparPresenSystem
 * then calls loadSystemSetting, which loads the tool XML, builds per-user data and temp folders,
 * loads or creates config.xml and copies its values into the properties. SaveConfigData writes
 * those properties back into the same file. StartType must already be set when the folders and
 * config are built, and AppClass must be set before PreparPresenSystem.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Threading;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using Microsoft.Win32;


using Dorlania.CYTETEC.Common;
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Common.Shockwave;
using Dorlania.CYTETEC.Common.Package;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common;
using Dorlania.CYTETEC.Presentation.Common.IO;
using Dorlania.CYTETEC.Presentation.Common.Check;
using Dorlania.CYTETEC.Presentation.Common.Xml;
using Dorlania.CYTETEC.Presentation.Properties;
using Ionic.Zip;

using Attribute = Dorlania.CYTETEC.Presentation.Common.Xml.Attribute;
using Directory = Dorlania.CYTETEC.Presentation.Common.IO.Directory;
using File = System.IO.File;
using Version = Dorlania.CYTETEC.Common.Shockwave.Version;
using Html5ModeList = Dorlania.CYTETEC.Common.Html5.ConstMembers.Html5ModeList;


namespace Dorlania.CYTETEC.Presentation
{
	/// <summary>
	/// プレゼンテーション用の初期化処理用のクラスです。
	/// </summary>
	class InitializePresentation
	{
		/// <summary>
		/// Set by Initialize and kept for the life of the process. It stays null when Initialize
		/// stops at its first check, and ReleaseMutex closes it.
		/// </summary>
		private static Mutex mutexObject;
		/// <summary>
		/// Set by loadSystemSetting to config.xml under AppDataPath. createConfigInformation,
		/// dataVersionCheck and SaveConfigData all use it, and SaveConfigData does nothing while it
		/// is null or empty.
		/// </summary>
		private static string configFilePath;

		public static LinkSetting LinkStatus;

		#region プロパティー

		/// <summary>
		/// Appクラスを取得または設定します。
		/// </summary>
		public static App AppClass
		{
			// Must be non-null before PreparPresenSystem: addResourceDictionary merges into its
			// Resources, and PreparPresenSystem reads its MainWindow and Windows.
			// ChangeToolTipVisible returns false while it is null.
			get;
			set;
		}

		/// <summary>
		/// プレゼンテーションのバージョンを取得します。
		/// </summary>
		public static string ExeVer
		{
			get;
			private set;
		}

		/// <summary>
		/// プレゼンテーションのフルパスを取得します。
		/// </summary>
		public static string ExePath
		{
			// Holds the directory of the executing assembly, not the file itself. The install data
			// path, the DLL checks and the encoded per-user folder name are all derived from it.
			get;
			private set;
		}

		/// <summary>
		/// インストールデータのパスを取得します。
		/// </summary>
		public static string InstallDataPath
		{
			// Two folder levels above ExePath, then Data.
			get;
			private set;
		}

		/// <summary>
		/// データ保存先のフォルダーを取得または設定します。
		/// </summary>
		public static string DataSavePath
		{
			// Usually the chosen folder plus a fixed subfolder name (see SetDataSavePath). It is
			// AppDataPath itself when the default is used or as the last fallback in
			// loadSystemSetting.
			get;
			private set;
		}

		/// <summary>
		/// 標準のアプリケーションデータ保存パスを取得または設定します。
		/// </summary>
		public static string AppDataPath
		{
			// Resolves to the per-user ApplicationData folder, a fixed folder name, then the
			// encoded exe path built in createPresenDirectoryPath. config.xml lives here.
			get;
			private set;
		}

		/// <summary>
		/// プレゼンテーション起動時の一時フォルダーを取得または設定します。
		/// </summary>
		public static string TempDataPath
		{
			// Cleared of files on each load by createPresenDirectoryPath.
			get;
			private set;
		}

		/// <summary>
		/// プレゼンテーション内の一時作業フォルダーを取得または設定します。
		/// </summary>
		public static string TempWrokPath
		{
			// The Temp subfolder of TempDataPath. The extracted font files are written here.
			get;
			set;
		}

		/// <summary>
		/// 起動モードを取得します。
		/// </summary>
		public static ConstMembers.StartMode StartMode
		{
			// Parsed from Settings.Default.StartMode. It falls back to PresentationMode when
			// parsing fails.
			get;
			private set;
		}

		/// <summary>
		/// 起動タイプを取得します。（理科の２科目）
		/// </summary>
		public static ConstMembers.StartType StartType
		{
			// Taken from the SUBJECT key of the INI file. When the INI path can't be resolved, it
			// keeps its current value.
			get;
			private set;
		}

		/// <summary>
		/// 数学と検査するかを取得します。
		/// </summary>
		/// <remarks>
		/// この値はインストール時の設定です。
		/// StartType が ConstMembers.StartType.Math かどうかのみ判定したものとは限りません。
		/// </remarks>
		public static bool IsMath
		{
			// True only when SUBJECT equals MATH, ignoring case. For example, SCIENCE gives
			// StartType MathAndScience but IsMath false.
			get;
			private set;
		}

		/// <summary>
		/// 2014年度ビート形式のデータかどうかを取得します。
		/// </summary>
		public static bool BeatWeight { get; private set; }

		/// <summary>
		/// ペンの設定情報を取得または設定します。
		/// </summary>
		public static XmlDocument PenSettings
		{
			get;
			set;
		}

		/// <summary>
		/// マーカーの設定情報を取得または設定します。
		/// </summary>
		public static XmlDocument MarkerSettings
		{
			get;
			set;
		}

		/// <summary>
		/// 図形指示の設定情報を取得または設定します。
		/// </summary>
		public static XmlDocument BlindSettings
		{
			get;
			set;
		}

		/// <summary>
		/// スタンプの設定情報を取得または設定します。
		/// </summary>
		public static XmlDocument StampSettings
		{
			get;
			set;
		}

		/// <summary>
		/// 数研ブラインドが表示されているか
		/// </summary>
		public static bool DorlaniaBlind{ get; set; }

		/// <summary>
		/// メニューバーの表示位置を取得または設定します。
		/// </summary>
		public static string MenuBarPosition
		{
			// Defaults to "Left". SaveConfigData calls ToString on it, so it must be set (by
			// setCommonSetting) before a save.
			get;
			set;
		}

		/// <summary>
		/// メニューバーの表示状態を取得または設定します。
		/// </summary>
		public static bool MenuBarVisible
		{
			// Forced to true on every settings load and never stored in config.xml.
			get;
			set;
		}

		/// <summary>
		/// クラスウインドウの表示状態を取得または設定します。
		/// </summary>
		public static bool VisibleClassWindow
		{
			// In PreparPresenSystem, true shows the class selection window and false skips
			// straight to the book list.
			get;
			set;
		}

		/// <summary>
		/// ツールチップの非表示状態を取得します。
		/// </summary>
		public static bool IsToolTipHidden
		{
			// Applied to the UI through ChangeToolTipVisible, which sets the ToolTipVisible
			// application resource.
			get;
			set;
		}

		/// <summary>
		/// マウスカーソルの非表示状態を取得または設定します。
		/// </summary>
		public static bool IsMouseCursorHidden
		{
			get;
			set;
		}

		/// <summary>
		/// HTML5コンテンツのキャプチャ範囲の枠（CaptureRegionFrameDialog）の位置と大きさ（"左,上,幅,高さ"）を取得または設定します。
		/// </summary>
		public static string CaptureRegionFrame { get; set; }

		/// <summary>
		/// 画面の幅を取得または設定します。
		/// </summary>
		public static double ScreenWidth
		{
			// The working-area width in WPF device-independent units: the pixel width multiplied
			// by SystemDpiScale.
			get;
			private set;
		}
		/// <summary>
		/// 画面の高さを取得または設定します。
		/// </summary>
		public static double ScreenHeight
		{
			get;
			private set;
		}
		/// <summary>
		/// 使用しているパソコンの Dpi を取得します
		/// </summary>
		public static double SystemDpi
		{
			// The horizontal DPI of the screen device context, read once in GetWindowSettingData.
			get;
			private set;
		}

		/// <summary>
		/// 使用しているパソコンの Dpi から、 xaml の画面描画時に使用する拡大率を取得します
		/// </summary>
		public static double SystemDpiScale
		{
			// Equals 96 divided by SystemDpi. At 144 DPI it is 0.667, so 1920 screen pixels become
			// 1280 units.
			get;
			private set;
		}

		/// <summary>
		/// 起動時のウィンドウの上の位置を取得します。
		/// </summary>
		public static double TopMargin
		{
			// Set only when the working area's top is not 0, for example with a taskbar along the
			// top. Otherwise it keeps its previous value, which is 0 on the first call.
			get;
			private set;
		}
		/// <summary>
		/// 起動時のウィンドウの左の位置を取得します。
		/// </summary>
		public static double LeftMargin
		{
			// Set only when the working area's left edge is not 0. Otherwise it keeps its previous
			// value.
			get;
			private set;
		}

		/// <summary>
		/// 起動するキーのパスを取得
		/// </summary>
		public static string LinkModePath { get; set; }

		/// <summary>
		/// 下部のスライドメニューが開いているかどうか
		/// </summary>
		public static bool IsBottomSlideMenuOpen { get; set; }

		/// <summary>
		/// GPUを使った描画を行うかどうか
		/// </summary>
		public static bool IsGPURendering { get; set; }

		/// <summary>
		/// 本文文字サイズ取得、または設定
		/// </summary>
		public static int GlobalTextSize { get; set; }

		/// <summary>
		/// 本文文字行送り取得、または設定
		/// </summary>
		public static int GlobalTextLeading { get; set; }

		/// <summary>
		/// 縦書き本文文字サイズ取得、または設定
		/// </summary>
		public static int GlobalVerticalTextSize { get; set; }

		/// <summary>
		/// 縦書き本文文字行送り取得、または設定
		/// </summary>
		public static int GlobalVerticalTextLeading { get; set; }
		
		/// <summary>
		/// 漢文の文字サイズ取得、または設定
		/// </summary>
		public static int GlobalKanbunTextSize { get; set; }

		/// <summary>
		/// 漢文の訓点、送り仮名を表示するかどうかの取得、または設定
		/// </summary>
		public static bool GlobalKanbunKunten { get; set; }

		/// <summary>
		/// 文頭選択時にアニメーションする文字色
		/// </summary>
		public static string GlobalSelectedColor { get; set; }

		/// <summary>
		/// 色認識
		/// </summary>
		public static bool GlobalColorMode { get; set; }

		/// <summary>
		/// デジタル黒板書き込み時のフォントを明朝体にするかどうか
		/// </summary>
		public static bool GlobalIsMinchoText
		{
			get;
			set;
		}

		#endregion

		public struct LinkSetting
		{
			public string kind;
			public bool? PageTarget;
			/// <summary>
			/// アイコンの種類
			/// </summary>
			/// <remarks>
			/// sketch-animation: 繰り返し再生。以前からあったもの。
			/// trustworthy: 手書きチェック。
			/// once-animation: アニメーション1回再生。スキンコンテンツのボタンで使用。
			/// </remarks>
			public string IconType;
			public int IconBrushes;
			public string fit;
		}


		/// <summary>
		/// 起動時の初期化処理を行います。
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		public static Boolean Initialize(StartupEventArgs e)
		{
			//アプリケーションのMutex（重複起動防止検査）
			mutexObject = CustomMutex.CheckMutex(Resources.APPLICATION_NAME, true);
			// A null mutex ends startup before any path is resolved, so every static path property
			// stays unset.
			if (mutexObject == null)
			{
				return false;
			}

			Assembly assembly = Assembly.GetExecutingAssembly();
			ExePath = Path.GetDirectoryName(assembly.Location);
			ExeVer = assembly.GetName().Version.ToString();
			// The first CombinePath argument differs from the INI lookup below. Only the INI
			// call's result is checked for null before use.
			InstallDataPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, ExePath, "../../Data");

			if (!InstallInfo.Startable())
			{
				MessageBoxEx.Show(null, "インストールされた環境ではないため起動できません。",
					MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}

			//コンフィグファイルがあるかチェック
			string configfilepath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, ExePath, "../../Data", "CytetecData.ini");
			// With no INI path, StartType and IsMath keep their current values.
			if (configfilepath != null)
			{
				IniFile ifile = new IniFile(configfilepath);
				string startsubject = ifile.GetValue("COMMON", "SUBJECT", "MATH");
				// The match is case-sensitive. SCIENCE, MATH, any unknown value and the MATH
				// fallback for a missing key all give MathAndScience. Lowercase "english" also
				// falls to the default.
				switch (startsubject)
				{
					case "SCIENCE":
						StartType = ConstMembers.StartType.MathAndScience;
						break;
					case "ENGLISH":
						StartType = ConstMembers.StartType.English;
						break;
					case "JAPANESE":
						StartType = ConstMembers.StartType.Japanese;
						break;
					case "SOCIAL":
						StartType = ConstMembers.StartType.Social;
						break;
					case "MATH":
						StartType = ConstMembers.StartType.MathAndScience;
						break;
					default:
						StartType = ConstMembers.StartType.MathAndScience;
						break;
				}
				// The comparison here ignores case, unlike the switch. So "math" reaches
				// MathAndScience through the default branch and still sets IsMath to true.
				IsMath = (String.Compare(startsubject, "MATH", true) == 0);
			}

			// The required Flash version depends on the subject: 10.3 for MathAndScience and 11
			// for English, Japanese and Social. Any other StartType value keeps 10.
			double checkVersion = 10;
			switch (StartType)
			{
				case ConstMembers.StartType.MathAndScience:
					checkVersion = 10.3;
					break;
				case ConstMembers.StartType.English:
				case ConstMembers.StartType.Japanese:
				case ConstMembers.StartType.Social:
					checkVersion = 11;
					break;
			}
			Version.CheckAxFlashVersion(checkVersion);

			// A failed version check doesn't stop startup. It only clears
			// UCFlashControl.IsFlashReady for the Flash control to consult.
			if (!Version.CheckAxFlashVersion(checkVersion))
			{
				UCFlashControl.IsFlashReady = false;
			}
			else
			{
				UCFlashControl.IsFlashReady = true;
			}

			InstPackage InstPackage = InstallCheck.CreateInstPackage(null);
			// A missing package object and a package list with nothing available both end startup,
			// after the licence message.
			if (InstPackage == null || !InstPackage.ExistsAvailablePackage())
			{
				MessageBoxEx.Show(null, "このコンピュータでStudyaid D.B.を起動するには別途サイトライセンスが必要です。\n「クライアントPCの管理」を起動し、サイトライセンス用のシリアルNOを登録してください。");
				return false;
			}

			EnvironmentCheck ec = new EnvironmentCheck();
			// The browser warning appears only when both conditions hold: the environment is older
			// than IE11, and a package newer than the given cutoff is installed. Answering
			// anything but Yes ends startup.
			if (!ec.IsIE11OrLater() && InstallCheck.ExistsPackageAfterFixedDate(new DateTime(2016, 1, 31))) //固定日付の根拠は(#637)
			{
				string strMessage = "お使いの環境では、一部コンテンツが正しく動作しない可能性があります。" + System.Environment.NewLine;
				strMessage += "(必要なバージョンの Microsoft(R) Internet Explorer(R) がインストールされていません。)" + System.Environment.NewLine + System.Environment.NewLine;
				strMessage += "このままプレゼンテーションを起動しますか？";
				
				if (MessageBoxEx.Show(null, strMessage, MessageBoxButton.YesNo, MessageBoxImage.Question)
						!= MessageBoxResult.Yes)
				{
					return false;
				}
			}

			//スキンコンテンツなし
			if (!existsDll(Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.ExternalResource.Common.DllName))
			{
				// Without the common skin DLL next to the executable, no subject can start.
				showDllNotFoundMessage(Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.ExternalResource.Common.DllName);
				return false;
			}
			//スキンコンテンツ用
			string dllname = null;
			// Only English and Japanese need an extra subject DLL. For other subjects dllname
			// stays null and the second check is skipped.
			switch (StartType)
			{
				case ConstMembers.StartType.English:
					dllname = Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.ExternalResource.English.DllName;
					break;
				case ConstMembers.StartType.Japanese:
					dllname = Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.ExternalResource.Japanese.DllName;
					break;
			}
			if (dllname != null && !existsDll(dllname))
			{
				showDllNotFoundMessage(dllname);
				return false;
			}

			// Runs only after every check has passed. It always returns true, so its result isn't
			// checked.
			GetWindowSettingData();

			return true;
		}

		/// <summary>
		/// プレゼンテーション起動時の処理を行います。
		/// </summary>
		/// <returns>操作に失敗した場合、false を返します。</returns>
		public static Boolean PreparPresenSystem(bool selectClass = true)
		{
			// Settings are reloaded on every call. With selectClass false the method returns right
			// after this, and no window is touched.
			Boolean is_load_success = loadSystemSetting();
			if (!is_load_success)
			{
				return false;
			}

			if (!selectClass)
			{
				return true;
			}

			BookSettingData bookSetting = new BookSettingData();


			//現在表示編しているウィンドウを保持、閉じる
			Window mainWindow = AppClass.MainWindow;
			if (mainWindow != null)
			{
				// Closes every window except the current main one before the replacement window is
				// built.
				foreach (Window wd in AppClass.Windows)
				{
					if (wd != null)
					{
						if (mainWindow != wd)
						{
							wd.Close();
						}
					}
				}
			}
			SelectClassWindow main = new SelectClassWindow(bookSetting);
			// The old main window is closed only after the new window has become MainWindow, so
			// the application always has a main window assigned.
			AppClass.MainWindow = main;
			if (mainWindow != null)
			{
				mainWindow.Close();
			}

			//クラスウィンドウの表示状態によって処理分岐
			main.Activate();
			// When the class window is hidden, the class list file is created first, and then
			// MoveBookList opens the book list directly. A false result from MoveBookList makes
			// this method fail too.
			if (VisibleClassWindow)
			{
				main.Show();
			}
			else
			{
				//クラスウィンドウを非表示にしている場合は、直接本ウィンドウを表示させる
				//(クラスの管理で使うクラスリストファイルはここで作成する)
				main.CheckClassListFile();
				if (!main.MoveBookList())
				{
					return false;
				}
			}

			return true;
		}


		/// <summary>
		/// システム設定情報（設定ファイル）を読み込みます。
		/// </summary>
		private static Boolean loadSystemSetting()
		{
			//ペンの設定情報
			try
			{
				// Each of the four tool documents is parsed from an XML string in the application
				// settings. A parse failure aborts loading, but documents already parsed stay
				// assigned.
				PenSettings = new XmlDocument();
				PenSettings.LoadXml(Settings.Default.Pen);
			}
			catch
			{
				MessageBoxEx.Show(null, "設定ファイル読み込み時にエラーが発生しました。");
				return false;
			}

			//マーカーの設定情報
			try
			{
				MarkerSettings = new XmlDocument();
				MarkerSettings.LoadXml(Settings.Default.Marker);
			}
			catch
			{
				MessageBoxEx.Show(null, "設定ファイル読み込み時にエラーが発生しました。");
				return false;
			}

			//図形のぼかしの設定情報
			try
			{
				BlindSettings = new XmlDocument();
				BlindSettings.LoadXml(Settings.Default.Blind);
			}
			catch
			{
				MessageBoxEx.Show(null, "設定ファイル読み込み時にエラーが発生しました。");
				return false;
			}

			//スタンプの設定情報
			try
			{
				StampSettings = new XmlDocument();
				StampSettings.LoadXml(Settings.Default.Stamp);
			}
			catch
			{
				MessageBoxEx.Show(null, "設定ファイル読み込み時にエラーが発生しました。");
				return false;
			}

			// Must run before configFilePath is built, because it sets AppDataPath and creates
			// that folder.
			if (!createPresenDirectoryPath())
			{
				MessageBoxEx.Show(null, "一時フォルダー、またはデータの保存先の設定に失敗しました。");
				return false;
			}

			configFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, AppDataPath, "config.xml");
			if (String.IsNullOrEmpty(configFilePath))
			{
				MessageBoxEx.Show(null, "システムの設定ファイルの取得または作成に失敗しました。");
				return false;
			}
			
			XmlDocument systemConfigDocument = new XmlDocument();
			// A missing config.xml is created with defaults. An unreadable one is deleted and
			// recreated only if the user agrees. Declining, a failed delete or a failed create all
			// end loading with false.
			if (!File.Exists(configFilePath))
			{
				if (!createConfigInformation(systemConfigDocument))
				{
					return false;
				}
			}
			else
			{
				try
				{
					systemConfigDocument.Load(configFilePath);
				}
				catch
				{
					String strMessage = "システムの設定ファイルが正しく読み込めませんでした。\n一部の設定を初回使用時の状態に初期化する必要があります。\n設定の初期化を行ってもよろしいですか？\n\n・設定を変更していた場合は、管理ボタンから再度設定を行ってください\n・設定のリセットを行っても書き込みなどの情報は削除されません";

					if (MessageBoxEx.Show(null, strMessage, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
					{
						try
						{
							File.Delete(configFilePath);
							if (!createConfigInformation(systemConfigDocument))
							{
								return false;
							}
						}
						catch
						{
							return false;
						}
					}
					else
					{
						return false;
					}
				}
			}

			//ユーザデータの保存先
			if (systemConfigDocument != null)
			{
				// Without a savedata element no save path is set here, and the fallback near the
				// end of this method uses AppDataPath.
				XmlElement saveDataElement = systemConfigDocument.SelectSingleNode("//savedata") as XmlElement;
				if (saveDataElement != null)
				{
					try
					{
						String saveDataPath = saveDataElement.GetAttribute("path");
						// The result is ignored here. It also sets DataSavePath, whose existence
						// the loop below checks after dataVersionCheck has had a chance to move
						// data.
						SetDataSavePath(saveDataPath);

						//データバージョンを確認する
						dataVersionCheck(systemConfigDocument);

						//バージョンチェックでデータを移動した場合でもあるため、先ほどまでのデータ保存先に存在するかを確認する
						MessageBoxResult resultType = MessageBoxResult.None;
						// The dialog reappears only while it returns MessageBoxResult.None. A Yes,
						// No or Cancel answer leaves the loop after that one pass.
						while (resultType == MessageBoxResult.None)
						{
							Boolean isExitShutDown = false;
							if (System.IO.Directory.Exists(DataSavePath))
							{
								break;
							}
							else
							{
								resultType = MessageBoxEx.Show(
									null,
									"設定しているデータの保存先が存在しませんでした。\n保存先を移動した、またはこのパソコンから接続できない場所が設定されている可能性があります。\n\n行う操作を選択してください。\n\n現在設定中の保存先："
										+ saveDataPath,
									MessageBoxButton.YesNoCancel,
									MessageBoxImage.Asterisk,
									MessageBoxResult.Cancel,
									"",
									"データの場所を指定し直す",
									"初期設定に戻して実行する",
									"何もせず終了する",
									"再試行");
								// Only a successful Yes or any No marks config.xml for saving.
								Boolean isSave = false;
								switch (resultType)
								{
									case MessageBoxResult.Yes:
										//保存先を取得しなおす
										string savePath = Directory.SelectDirectory(null);
										if (!String.IsNullOrEmpty(savePath))
										{
											try
											{
												// A false result means the folder, with the fixed
												// subfolder appended, doesn't exist yet, so it is
												// created. The chosen path without the subfolder
												// goes into config: choosing D:\Share gives
												// DataSavePath D:\Share\<subfolder> but stores
												// D:\Share.
												if (!SetDataSavePath(savePath))
												{
													System.IO.Directory.CreateDirectory(DataSavePath);
												}
												saveDataElement.SetAttribute("path", savePath);
												isSave = true;
											}
											catch
											{
												MessageBoxEx.Show(null, "設定情報の保存に失敗しました。",
													MessageBoxButton.OK, MessageBoxImage.Warning);
												isSave = false;
											}
										}
										break;
									case MessageBoxResult.No:
										//保存先をクリアする
										DataSavePath = AppDataPath;
										saveDataElement.SetAttribute("path", AppDataPath);
										isSave = true;
										break;
									case MessageBoxResult.Cancel:
										// Requests shutdown and skips saving. This method still
										// continues through the remaining settings and can return
										// true.
										Application.Current.Shutdown();
										isExitShutDown = true;
										break;
								}

								//プレゼンを終了でない場合は、config.xmlに変更を保存する
								if (isSave && !isExitShutDown)
								{
									if (!Document.Save(systemConfigDocument, configFilePath))
									{
										MessageBoxEx.Show(null, "設定情報の保存に失敗しました。",
											MessageBoxButton.OK, MessageBoxImage.Warning);
										return false;
									}
								}
							}
						}

					}
					catch
					{
						// Any exception while resolving the save folder, including one from
						// dataVersionCheck's caller chain or from folder creation, ends loading
						// with false.
						MessageBoxEx.Show(null, "システムの設定ファイルの取得または作成に失敗しました。");
						return false;
					}
				}

				//プレゼンテーション表示の共通設定を取得
				setCommonSetting(systemConfigDocument);
				setTextViewSetting(systemConfigDocument);
			}


			//全体設定を取得する
			//メニューバーの常時表示オプションは設定ファイルからは取得しない
			MenuBarVisible = true;
			
			//プレゼンテーションの起動モード取得
			try
			{
				// Enum.Parse is case-sensitive here. A mismatched name or a null setting lands in
				// the catch and selects PresentationMode.
				StartMode = (ConstMembers.StartMode)Enum.Parse(typeof(ConstMembers.StartMode), Settings.Default.StartMode);
			}
			catch
			{
				StartMode = ConstMembers.StartMode.PresentationMode;
			}

			//スタイルをマージさせる
			switch (StartType)
			{
				case ConstMembers.StartType.English:
				case ConstMembers.StartType.Japanese:
					String dictionaryNameEnglish = "English";
					addResourceDictionary(dictionaryNameEnglish, "Brush.xaml");
					addResourceDictionary(dictionaryNameEnglish, "Button.xaml");
					break;
				case ConstMembers.StartType.Social:
					String dictionaryNameSocial = "Social";
					addResourceDictionary(dictionaryNameSocial, "Brush.xaml");
					addResourceDictionary(dictionaryNameSocial, "Button.xaml");
					break;
				case ConstMembers.StartType.MathAndScience:
				default:
					String dictionaryNameMathAndScience = "MathAndScience";
					addResourceDictionary(dictionaryNameMathAndScience, "Brush.xaml");
					addResourceDictionary(dictionaryNameMathAndScience, "Button.xaml");
					break;
			}

			try
			{
				// The last fallback: an empty save path uses AppDataPath. Only when both are empty
				// does loading fail.
				if (String.IsNullOrEmpty(DataSavePath) && !String.IsNullOrEmpty(AppDataPath))
				{
					DataSavePath = AppDataPath;
				}
				else if (String.IsNullOrEmpty(DataSavePath))
				{
					MessageBoxEx.Show(null, "システムの設定ファイルの取得または作成に失敗しました。");
					return false;
				}
			}
			catch
			{
				MessageBoxEx.Show(null, "システムの設定ファイルの取得または作成に失敗しました。");
				return false;
			}
			
			return true;
		}

		

		/// <summary>
		/// システム設定情報（設定ファイル）を作成します。
		/// </summary>
		/// <param name="loadDocument">読み込ませる設定情報データ</param>
		private static Boolean createConfigInformation(XmlDocument loadDocument)
		{
			// The root element comes from Document.CreatePresentationDocument, with
			// ViewModel.ContentViewFile.VERSION passed in. It is appended to the document only
			// after all its children are added.
			XmlElement presentationElement
				= Document.CreatePresentationDocument(loadDocument, ViewModel.ContentViewFile.VERSION);

			//"保存先"属性を作成
			XmlElement saveData = loadDocument.CreateElement("savedata");
			// The default save path is AppDataPath itself. On the next load, SetDataSavePath
			// leaves a path equal to AppDataPath unchanged instead of appending the subfolder.
			saveData.SetAttribute("path", AppDataPath);
			presentationElement.AppendChild(saveData);

			//数研ブラインドの表示状態
			XmlElement visibleDorlaniaBlind = loadDocument.CreateElement("sukenblind");
			visibleDorlaniaBlind.SetAttribute("visible", "True");
			presentationElement.AppendChild(visibleDorlaniaBlind);

			//ツールチップの表示状態
			XmlElement visibleToolTip = loadDocument.CreateElement("isToolTipHidden");
			visibleToolTip.SetAttribute("value", "False");
			presentationElement.AppendChild(visibleToolTip);

			//クラスウィンドウの表示状態
			XmlElement visibleClassWindow = loadDocument.CreateElement("classwindow");
			visibleClassWindow.SetAttribute("visible", "False");
			presentationElement.AppendChild(visibleClassWindow);

			//メニュバーの表示状態
			XmlElement visibleMenuBarPositon = loadDocument.CreateElement("menubar");
			visibleMenuBarPositon.SetAttribute("position", "Left");
			presentationElement.AppendChild(visibleMenuBarPositon);

			//スライドメニューの本文フォント設定
			XmlElement textsize = loadDocument.CreateElement("textsize");
			// These defaults (45, 8, 45, 23, 1) equal the fallbacks in setTextViewSetting. The
			// element names, including ticaltextsize and tleading, must match what the readers
			// select.
			textsize.SetAttribute("value", 45.ToString());
			presentationElement.AppendChild(textsize);
			XmlElement leading = loadDocument.CreateElement("tleading");
			leading.SetAttribute("value", 8.ToString());
			presentationElement.AppendChild(leading);

			//スライドメニューの縦書き本文フォント設定
			XmlElement verticaltextsize = loadDocument.CreateElement("ticaltextsize");
			verticaltextsize.SetAttribute("value", 45.ToString());
			presentationElement.AppendChild(verticaltextsize);
			XmlElement verticalleading = loadDocument.CreateElement("verticaltextleading");
			verticalleading.SetAttribute("value", 23.ToString());
			presentationElement.AppendChild(verticalleading);

			//スライドメニューの漢文フォント設定
			XmlElement kanbuntextsize = loadDocument.CreateElement("kanbuntextsize");
			kanbuntextsize.SetAttribute("value", 1.ToString());
			presentationElement.AppendChild(kanbuntextsize);

			//スライドメニューの色認識の設定
			XmlElement colormode = loadDocument.CreateElement("colormode");
			colormode.SetAttribute("value", "False");
			presentationElement.AppendChild(colormode);

			// selectedcolor, isMouseCursorHidden and captureregionframe aren't written here. Their
			// readers fall back to red, false and null.
			XmlElement bottomslidemenuopen = loadDocument.CreateElement("BottomSlideMenuOpen");
			bottomslidemenuopen.SetAttribute("value", "True");
			presentationElement.AppendChild(bottomslidemenuopen);

			// The GPU element name depends on the subject, so English and the other subjects keep
			// separate saved values in the same file.
			if (StartType == ConstMembers.StartType.English)
			{
				XmlElement gpurendering = loadDocument.CreateElement("GPURendering");
				gpurendering.SetAttribute("value", "True");
				presentationElement.AppendChild(gpurendering);
			}
			else
			{
				XmlElement gpurenderingexceptenglish = loadDocument.CreateElement("GPURenderingExceptEnglish2");
				gpurenderingexceptenglish.SetAttribute("value", "True");
				presentationElement.AppendChild(gpurenderingexceptenglish);
			}

			loadDocument.AppendChild(presentationElement);

			// configFilePath must already be set. A failed save reports an error and returns
			// false.
			if (!Document.Save(loadDocument, configFilePath))
			{
				MessageBoxEx.Show(null, "システムの設定ファイルの取得または作成に失敗しました。");
				return false;
			}

			return true;
		}

		/// <summary>
		/// システム設定情報（設定ファイル）を保存します。
		/// </summary>
		public static Boolean SaveConfigData()
		{
			XmlDocument loadDocument = new XmlDocument();

			// Before loadSystemSetting has set the path, this does nothing and still returns true.
			if (!String.IsNullOrEmpty(configFilePath))
			{
				try
				{
					// Reloads the file from disk, so elements this method doesn't write keep their
					// stored values.
					loadDocument.Load(configFilePath);

					//データ保存先が標準のアプリケーションデータでない場合は「数研プレゼンテーションデータ」のパスまで切り取る
					DirectoryInfo info = new DirectoryInfo(DataSavePath);
					// Strips the fixed subfolder so the stored path is what SetDataSavePath
					// expects next time. D:\Share\<subfolder> is stored as D:\Share, while
					// AppDataPath is stored unchanged because its last segment differs.
					var tdataSave = info.Name != "数研プレゼンテーションデータ"
						? DataSavePath
						: info.Parent.FullName;

					Attribute.WriteAttributeData(loadDocument, "savedata", "path",tdataSave, DataSavePath );
					Attribute.WriteAttributeData(loadDocument, "sukenblind", "visible", DorlaniaBlind.ToString(), "True");
					Attribute.WriteAttributeData(loadDocument, "classwindow", "visible", VisibleClassWindow.ToString(), "False");
					Attribute.WriteAttributeData(loadDocument, "menubar", "position", MenuBarPosition.ToString(), "Left");
					Attribute.WriteAttributeData(loadDocument, "textsize", "value", GlobalTextSize.ToString(), 45.ToString());
					Attribute.WriteAttributeData(loadDocument, "tleading", "value", GlobalTextLeading.ToString(), 8.ToString());
					Attribute.WriteAttributeData(loadDocument, "ticaltextsize", "value", GlobalVerticalTextSize.ToString(), 45.ToString());
					Attribute.WriteAttributeData(loadDocument, "verticaltextleading", "value", GlobalVerticalTextLeading.ToString(), 23.ToString());
					Attribute.WriteAttributeData(loadDocument, "kanbuntextsize", "value", GlobalKanbunTextSize.ToString(), 1.ToString());
					Attribute.WriteAttributeData(loadDocument, "selectedcolor", "value", GlobalSelectedColor, "red");
					Attribute.WriteAttributeData(loadDocument, "colormode", "value", GlobalColorMode.ToString(), "False");
					Attribute.WriteAttributeData(loadDocument, "isToolTipHidden", "value", IsToolTipHidden.ToString(), "False");
					Attribute.WriteAttributeData(loadDocument, "isMouseCursorHidden", "value", IsMouseCursorHidden.ToString(), "False");
					Attribute.WriteAttributeData(loadDocument, "BottomSlideMenuOpen", "value", IsBottomSlideMenuOpen.ToString(), "True");
					// The capture frame is written only when it has a value, through the overload
					// that takes the attribute name from Html5ModeList.
					if (!String.IsNullOrEmpty(CaptureRegionFrame))
					{
						Attribute.WriteAttributeData(loadDocument, "captureregionframe", Html5ModeList.CaptureRegionFrameSetting, CaptureRegionFrame);
					}
					// Every save also resets this window flag to null.
					Html5ContentViewWindow.IsBottomSlideMenuShowing = null;

					// Uses the same subject-dependent element name as createConfigInformation and
					// setCommonSetting.
					if (StartType == ConstMembers.StartType.English)
					{
						Attribute.WriteAttributeData(loadDocument, "GPURendering", "value", IsGPURendering.ToString(), "True");
					}
					else
					{
						Attribute.WriteAttributeData(loadDocument, "GPURenderingExceptEnglish2", "value", IsGPURendering.ToString(), "True");
					}
					//メニューバーの表示設定は保存なし
					
					if (!Document.Save(loadDocument, configFilePath))
					{
						MessageBoxEx.Show(null, "設定情報の保存に失敗しました。",
							MessageBoxButton.OK, MessageBoxImage.Warning);
						return false;
					}
				}
				catch
				{
					// Any exception during load or write, such as a null MenuBarPosition, shows a
					// warning and returns false.
					MessageBoxEx.Show(null, "設定情報の保存に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
					return false;
				}
			}

			return true;
		}

        /// <summary>
        /// Reads the text-view sizes, each with its own fallback. A missing element or a value that
        /// isn't an integer gives the default; for example "abc" in textsize gives 45.
        /// </summary>
        private static void setTextViewSetting(XmlDocument loadDocument)
        {

            XmlElement textsize = loadDocument.SelectSingleNode("//textsize") as XmlElement;
            if (textsize != null)
            {
                int tSize;
                if (!int.TryParse(textsize.GetAttribute("value"), out tSize))
                {
                    tSize = 45;
                }
                GlobalTextSize = tSize;
            }
            else
            {
                GlobalTextSize = 45;
            }

            XmlElement leading = loadDocument.SelectSingleNode("//tleading") as XmlElement;
            if (leading != null)
            {
                int tSize;
                if (!int.TryParse(leading.GetAttribute("value"), out tSize))
                {
                    tSize = 8;
                }
                GlobalTextLeading = tSize;
            }
            else
            {
                GlobalTextLeading = 8;
            }

            XmlElement verticaltextsize = loadDocument.SelectSingleNode("//ticaltextsize") as XmlElement;
            if (verticaltextsize != null)
            {
                int tSize;
                if (!int.TryParse(verticaltextsize.GetAttribute("value"), out tSize))
                {
                    tSize = 45;
                }
                GlobalVerticalTextSize = tSize;
            }
            else
            {
                GlobalVerticalTextSize = 45;
            }

            XmlElement verticalleading = loadDocument.SelectSingleNode("//verticaltextleading") as XmlElement;
            if (verticalleading != null)
            {
                int tSize;
                if (!int.TryParse(verticalleading.GetAttribute("value"), out tSize))
                {
                    tSize = 23;
                }
                GlobalVerticalTextLeading = tSize;
            }
            else
            {
                GlobalVerticalTextLeading = 23;
            }

            XmlElement kanbuntextsize = loadDocument.SelectSingleNode("//kanbuntextsize") as XmlElement;
            if (kanbuntextsize != null)
            {
                int tSize;
                if (!int.TryParse(kanbuntextsize.GetAttribute("value"), out tSize))
                {
                    tSize = 1;
                }
                GlobalKanbunTextSize = tSize;
            }
            else
            {
                GlobalKanbunTextSize = 1;
            }

            // Only a missing selectedcolor element gives "red". An element without a value
            // attribute leaves an empty string, because GetAttribute returns String.Empty rather
            // than null.
            GlobalSelectedColor = null;
            XmlElement selectedcolor = loadDocument.SelectSingleNode("//selectedcolor") as XmlElement;
            if (selectedcolor != null)
            {
                GlobalSelectedColor = selectedcolor.GetAttribute("value");
            }
            if (GlobalSelectedColor == null)
            {
                GlobalSelectedColor = "red";
            }
        }

		/// <summary>
		/// プレゼンテーション表示の共通設定を取得します。
		/// </summary>
		private static void setCommonSetting(XmlDocument loadDocument)
		{
			// The blind flag defaults to true, both when the element is missing and when the value
			// isn't a boolean.
			XmlElement dorlaniaBlind = loadDocument.SelectSingleNode("//sukenblind") as XmlElement;
			if (dorlaniaBlind != null)
			{
				Boolean isVisible;
				if (!Boolean.TryParse(dorlaniaBlind.GetAttribute("visible"), out isVisible))
				{
					isVisible = true;
				}
				DorlaniaBlind = isVisible;
			}
			else
			{
				DorlaniaBlind = true;
			}


			//クラスウィンドウの表示状態
			XmlElement classWindow = loadDocument.SelectSingleNode("//classwindow") as XmlElement;
			if (classWindow != null)
			{
				Boolean isVisible;
				if (!Boolean.TryParse(classWindow.GetAttribute("visible"), out isVisible))
				{
					isVisible = false;
				}
				VisibleClassWindow = isVisible;
			}
			else
			{
				VisibleClassWindow = false;
			}

			//メニューバーの表示状態
			XmlElement menubar = loadDocument.SelectSingleNode("//menubar") as XmlElement;
			if (menubar != null)
			{
				String position;
				position = menubar.GetAttribute("position");
				// Both a missing attribute and an empty one give "Left".
				if (String.IsNullOrEmpty(position))
				{
					position = "Left";
				}
				MenuBarPosition = position;
			}
			else
			{
				MenuBarPosition = "Left";
			}

			//色認識
			XmlElement colormode = loadDocument.SelectSingleNode("//colormode") as XmlElement;
			if (colormode != null)
			{
				bool blVal;
				if (!bool.TryParse(colormode.GetAttribute("value"), out blVal))
				{
					blVal = false;
				}
				GlobalColorMode = blVal;
			}
			else
			{
				GlobalColorMode = false;
			}


			//ツールチップの表示・非表示 
			XmlElement toolTip = loadDocument.SelectSingleNode("//isToolTipHidden") as XmlElement;
			if (toolTip != null)
			{
				Boolean isToolTipHidden;
				if (!Boolean.TryParse(toolTip.GetAttribute("value"), out isToolTipHidden))
				{
					isToolTipHidden = false;
				}
				IsToolTipHidden = isToolTipHidden;
				ChangeToolTipVisible();
			}
			else
			{
				IsToolTipHidden = false;
			}

			//マウスカーソルの表示・非表示 
			XmlElement mouseCursor = loadDocument.SelectSingleNode("//isMouseCursorHidden") as XmlElement;
			if (mouseCursor != null)
			{
				Boolean isMouseCursorHidden;
				if (!Boolean.TryParse(mouseCursor.GetAttribute("value"), out isMouseCursorHidden))
				{
					isMouseCursorHidden = false;
				}
				IsMouseCursorHidden = isMouseCursorHidden;
			}
			else
			{
				IsMouseCursorHidden = false;
			}

			XmlElement captureRegionFrame = loadDocument.SelectSingleNode("//captureregionframe") as XmlElement;
			// An element without the attribute gives an empty string, and SaveConfigData then
			// skips writing the frame.
			CaptureRegionFrame = (captureRegionFrame != null) ? captureRegionFrame.GetAttribute(Html5ModeList.CaptureRegionFrameSetting) : null;

			XmlElement bottomslidemenuopen = loadDocument.SelectSingleNode("//BottomSlideMenuOpen") as XmlElement;
			// Defaults to open. An unparsable value leaves it open.
			IsBottomSlideMenuOpen = true;
			if (bottomslidemenuopen != null)
			{
				Boolean v = true;
				if (Boolean.TryParse(bottomslidemenuopen.GetAttribute("value"), out v))
				{
					IsBottomSlideMenuOpen = v;
				}
			}

			// Reads the GPU flag under the subject's element name. A missing element or an
			// unparsable value leaves it true.
			if (StartType == ConstMembers.StartType.English)
			{
				XmlElement gpurendering = loadDocument.SelectSingleNode("//GPURendering") as XmlElement;
				IsGPURendering = true;
				if (gpurendering != null)
				{
					Boolean v = true;
					if (Boolean.TryParse(gpurendering.GetAttribute("value"), out v))
					{
						IsGPURendering = v;
						return;
					}
				}
			}
			else
			{
				XmlElement gpurenderingexceptenglish = loadDocument.SelectSingleNode("//GPURenderingExceptEnglish2") as XmlElement;
				IsGPURendering = true;
				if (gpurenderingexceptenglish != null)
				{
					Boolean v = true;
					if (Boolean.TryParse(gpurenderingexceptenglish.GetAttribute("value"), out v))
					{
						IsGPURendering = v;
					}
				}
			}
		}


		/// <summary>
		/// ツールチップの表示をAppクラスから変更を行います。
		/// </summary>
		public static Boolean ChangeToolTipVisible()
		{
			// Returns true only when AppClass exists and the resource was set. Failures show a
			// warning and return false.
			if (AppClass != null)
			{
				try
				{
					if (IsToolTipHidden)
					{
						AppClass.Resources["ToolTipVisible"] = Visibility.Collapsed;
					}
					else
					{
						AppClass.Resources["ToolTipVisible"] = Visibility.Visible;
					}

					return true;
				}
				catch
				{
					MessageBoxEx.Show(null, "ツールチップの表示設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
				}
			}

			return false;
		}

		/// <summary>
		/// データのバージョンの確認を行い、「システム設定情報.xml」の保存先属性が存在しない場合は追加します。
		/// </summary>
		private static void dataVersionCheck(XmlDocument systemConfigDocument)
		{
			// Any exception, such as a non-numeric major version, is swallowed, and loading
			// continues with the data untouched.
			try
			{
				// Compares the major number of the file's version attribute with the running
				// assembly's major version. For example, a file version of "8.1.0" read by version
				// 7 triggers a backup and a wipe; equal or lower versions do nothing.
				XmlElement presentationElement = systemConfigDocument.SelectSingleNode("/presentation") as XmlElement;
				if (presentationElement != null)
				{
					String version = presentationElement.GetAttribute("version");
					if (!String.IsNullOrEmpty(version))
					{
						String[] versions = version.Split('.');
						if (version.Length > 0)
						{
							Assembly assembly = Assembly.GetExecutingAssembly();
							int curVer = int.Parse(assembly.GetName().Version.Major.ToString());
							int getVer = int.Parse(versions[0].ToString());
							if (curVer < getVer)
							{
								DirectoryInfo rootDirectory = new DirectoryInfo(DataSavePath);

								//まずはバックアップを作成する(エラーならその続行は不要)
								DateTime dateTime = DateTime.Now;
								// The backup folder name joins "ver", the stored version and the
								// current time to the second.
								String folderName = dateTime.ToString("ver" + version + "_yyyyMMdd_HH-mm-ss");
								// The backup goes to DataSavePath\Error\<name>. The copy excludes
								// the Error folder itself, so the backup never copies into itself.
								String destPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, DataSavePath, "Error", folderName);
								if (!String.IsNullOrEmpty(destPath))
								{
									Directory.CopyDirectoryWithoutDesignatedDirectory(
										new DirectoryInfo(DataSavePath),
										new DirectoryInfo(destPath),
										false,
										new String[] {"Error"});


									// The copied folder is zipped to <destPath>.bak and then
									// removed. A zip failure is ignored, and the deletion below
									// still runs.
									using (ZipFile zp = new ZipFile(Encoding.UTF8))
									{
										try
										{
											zp.AddSelectedFiles("name = *", destPath, "", true);
											zp.Save(destPath + ".bak");
											DirectoryInfo directoryInfo = new DirectoryInfo(destPath);
											directoryInfo.Delete(true);
										}
										catch
										{
											// バックアップに失敗してもプレゼンテーションは続行する
										}
									}

									// Removes every subfolder of DataSavePath except Error, and
									// every file except config.xml. It then deletes config.xml
									// under AppDataPath and restarts, so a fresh config is created
									// on the next run. When DataSavePath equals AppDataPath, these
									// are the same file.
									try
									{
										//バックアップが作成できたら、設定情報以外はすべて削除してしまう。@see idea1172
										foreach (DirectoryInfo directoryInfo in rootDirectory.GetDirectories())
										{
											if (directoryInfo.Name != "Error")
											{
												directoryInfo.Delete(true);
											}
										}
										foreach (FileInfo fileInfo in rootDirectory.GetFiles())
										{
											if (fileInfo.Name != "config.xml")
											{
												fileInfo.Delete();
											}
										}
										File.Delete(configFilePath);
										AppClass.Restart();
									}
									catch
									{
									}
								}
							}
						}
					}
				}
			}
			catch
			{
				//なにもしない
			}
		}


		/// <summary>
		/// 実行フォルダーのパスからシステムのアプリケーションデータ用のプレゼンテーションフォルダーのフルパスを作成します。
		/// </summary>
		/// <returns>作成に失敗した場合、false を返します。</returns>
		private static Boolean createPresenDirectoryPath()
		{
			DirectoryInfo presen = new DirectoryInfo(ExePath);
			// The folder name uses the exe folder's grandparent joined with the exe folder's own
			// name.
			String presenParentPath = presen.Parent.Parent.FullName;
			if (String.IsNullOrEmpty(presenParentPath))
			{
				return false;
			}

			//コンピュータ名は使わない
			//指定するフルパスにそれぞれ指定文字列に置き換える
			//    ":" → ""
			//    "_" → "__"
			//    "-" → "-_"
			//    "\" → "-"
			String fullPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, presenParentPath, presen.Name);
			// Encodes the path so it fits as one folder name. C:\Prog\Bin becomes C-PROG-BIN, and
			// C:\My_App-1\Bin becomes C-MY__APP-_1-BIN. Underscores and hyphens are escaped before
			// backslashes become hyphens, so real hyphens stay distinct from separators.
			String replacePath = fullPath.Replace(":", "");
			replacePath = replacePath.Replace("_", "__");
			replacePath = replacePath.Replace("-", "-_");
			replacePath = replacePath.Replace("\\", "-");
			replacePath = replacePath.ToUpper();


			String allUserAppPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

			//アプリケーションデータ用一時パスを取得する。C:\Users\ユーザー\AppData\Local\Temp (ver7)
			String tempBasePath = System.IO.Path.GetTempPath();

			String appDataBasePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, allUserAppPath, "Dorlania");
			String tempDataBasePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, tempBasePath, "Dorlania");

			// Different install locations get separate data folders under the per-user
			// ApplicationData folder.
			AppDataPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, appDataBasePath, replacePath);

			//システムのアプリケーションデータの用フォルダーを作成する
			DirectoryInfo appData;
			try
			{
				appData = new DirectoryInfo(AppDataPath);
				appData.Create();
			}
			catch
			{
				return false;
			}

			//プレゼンテーションが使用する一時フォルダーを作成する
			TempDataPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, tempDataBasePath, replacePath);

			DirectoryInfo tempData;
			try
			{
				tempData = new DirectoryInfo(TempDataPath);
				tempData.Create();
			}
			catch
			{
				return false;
			}
			// Clears files left in the temp folder by an earlier run. A false result fails the
			// whole settings load.
			if (!Directory.DeleteFiles(new DirectoryInfo(TempDataPath), false))
			{
				return false;
			}

			//プレゼンテーション起動時の一時作業フォルダーを作成する
			TempWrokPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, TempDataPath, "Temp");
			DirectoryInfo temp;
			try
			{
				temp = new DirectoryInfo(TempWrokPath);
				temp.Create();
			}
			catch
			{
				return false;
			}

			//空にした一時作業フォルダーへ、各画面が埋め込むフォント（共通と教科固有）を抽出する
			UCFlashControl.ExtractFont(Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.FontsType.CommonFonts, Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, TempWrokPath, Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.SystemFileList.CommonFontsSwf));
			// Extracts the common fonts every time, plus English or Japanese fonts for those
			// subjects, into the work folder.
			switch (StartType)
			{
				case ConstMembers.StartType.English:
					UCFlashControl.ExtractFont(Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.FontsType.EnglishFonts, Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, TempWrokPath, Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.SystemFileList.EnglishFontsSwf));
					break;
				case ConstMembers.StartType.Japanese:
					UCFlashControl.ExtractFont(Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.FontsType.JapaneseFonts, Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, TempWrokPath, Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.SystemFileList.JapaneseFontsSwf));
					break;
			}

			//意図しない残留フォルダーが残っていることがあるため削除しておく
			String printDestPath = TempDataPath + "-Print";
			Directory.DeleteDirectoryNeglectUndeletable(new DirectoryInfo(printDestPath));

			return true;
		}

		/// <summary>
		/// プレゼンテーションのデータ保存先を設定します
		/// </summary>
		/// <param name="path">保存場所のパス</param>
		/// <returns>保存場所が存在しているか</returns>
		public static Boolean SetDataSavePath(string path)
		{
			// Appends the fixed subfolder unless the path equals AppDataPath. For example,
			// D:\Share becomes D:\Share\<subfolder>. DataSavePath is set even when that folder
			// doesn't exist, so callers can create it. The method returns true when the folder
			// exists, or when CombinePath gives an empty result, in which case AppDataPath is
			// used.
			String savePath;
			//標準のアプリケーションデータセーブパスと同じ場合は切り取らない
			if (AppDataPath != path)
			{
				//配下に数研プレゼンテーションがあるか(たまに配下にいない場合があるため)
				savePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, path, "数研プレゼンテーションデータ");
			}
			else
			{
				savePath = path;
			}

			if (!String.IsNullOrEmpty(savePath))
			{
				DataSavePath = savePath;

				//保存先が存在しているか
				DirectoryInfo directoryInfo = new DirectoryInfo(savePath);
				if (directoryInfo.Exists)
				{
					return true;
				}
			}
			else
			{
				DataSavePath = AppDataPath;
				return true;
			}

			return false;
		}

		/// <summary>
		/// スタイルブラシのリソースの読み込みを行います。
		/// </summary>
		/// <param name="directoryName">リソースのフォルダー名</param>
		/// <param name="fileName">リソースのファイル名</param>
		private static void addResourceDictionary(string directoryName, String fileName)
		{
			// Builds a relative component URI such as ResourceDictionary/Social/Brush.xaml and
			// merges the loaded dictionary into AppClass.Resources, so AppClass must be set.
			string fileRoot = @"ResourceDictionary/";
			string fileParth = fileRoot + directoryName + @"/" + fileName;
			Uri uri = new Uri(fileParth, UriKind.Relative);
			ResourceDictionary rd = Application.LoadComponent(uri) as ResourceDictionary;
			AppClass.Resources.MergedDictionaries.Add(rd);
		}


		/// <summary>
		/// ウィンドウの設定情報を取得します。
		/// </summary>
		public static Boolean GetWindowSettingData()
		{
			// 描画に使用する サイズ倍率を取得
			using (Graphics gs = Graphics.FromHwnd(IntPtr.Zero))
			{
				// The DPI comes from the screen's device context, taken from a null window handle.
				SystemDpi = gs.DpiX;
			}

			// At 120 DPI the scale is 0.8, so a 1920×1040 pixel working area becomes 1536×832
			// units.
			SystemDpiScale = 96d / (double)(SystemDpi);


			ScreenHeight = System.Windows.Forms.SystemInformation.WorkingArea.Height * SystemDpiScale;
			ScreenWidth = System.Windows.Forms.SystemInformation.WorkingArea.Width * SystemDpiScale;

			// The work-area offsets are non-zero when a taskbar sits at the top or left. They are
			// scaled the same way as the size.
			if (System.Windows.Forms.SystemInformation.WorkingArea.Top != 0)
			{
				TopMargin = (double)System.Windows.Forms.SystemInformation.WorkingArea.Top * SystemDpiScale;
			}

			if (System.Windows.Forms.SystemInformation.WorkingArea.Left != 0)
			{
				LeftMargin = (double)(System.Windows.Forms.SystemInformation.WorkingArea.Left) * SystemDpiScale;
			}

			return true;
		}


		/// <summary>
		/// アプリケーションのMutexを解放します。
		/// </summary>
		public static void ReleaseMutex()
		{
			// Closes the handle obtained in Initialize. It does nothing when Initialize never got
			// one.
			if (mutexObject != null)
			{
				GC.KeepAlive(mutexObject);
				mutexObject.Close();
			}
		}


		/// <summary>
		/// Windows Media Playerがインストールされているかを調べ, バージョン 10 以上かを判定する
		/// </summary>
		/// <returns>True: OK / False: NG</returns>
		public static Boolean CheckMediaPlayerVersion()
		{
			try
			{
				// Reads the file version of wmp.dll in the system folder. A missing file throws
				// and returns false, and a file version of 12.x returns true.
				FileVersionInfo fv = FileVersionInfo.GetVersionInfo(Path.Combine(Environment.SystemDirectory, "wmp.dll"));

				if (fv == null || fv.FileMajorPart < 10)
				{
					return false;
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		// --------------------------------------------------		
		// 初期起動に必要なdllのチェック
		// --------------------------------------------------
		private static Boolean existsDll(string dllName)
		{
			if (dllName == null)
			{
				return false;
			}
			// Looks only in the executable's own folder, and a null name counts as missing.
			return File.Exists(Path.Combine(ExePath, dllName));
		}

		private static void showDllNotFoundMessage(string dllName)
		{
			if (dllName == null)
			{
				// A null name shows nothing.
				return;
			}
			MessageBoxEx.Show(null,
				"起動に必要なファイル\n" + dllName + " が見つかりませんでした。");
		}

		// --------------------------------------------------
		// 設定情報を変更
		// --------------------------------------------------
		public static void SetPenOrMarkerSettings(Boolean IsPen, String Mode, String Color, Int32 Weight)
		{
			try
			{
				// Edits the root element of the pen or marker document in memory only, and nothing
				// here saves it. Settings that aren't loaded yet throw inside the try and are
				// ignored.
				XmlElement element = IsPen ? PenSettings.DocumentElement : MarkerSettings.DocumentElement;

				// An empty mode or color leaves that attribute as it was.
				if (!String.IsNullOrEmpty(Mode))
				{
					element.SetAttribute("style", Mode);
				}
				if (!String.IsNullOrEmpty(Color))
				{
					element.SetAttribute("color", Color);
				}
				// A weight outside 0 to 6 is ignored; for example, -1 keeps the current weight.
				if (Weight >= 0 && Weight <= 6) // Settings.xaml に記述されている番号
				{
					element.SetAttribute("weight", Weight.ToString());
				}
			}
			catch
			{
				// 設定を変更できなくても処理は続ける
			}
		}

		// --------------------------------------------------
		// アクセラレータ(GPU)を使用する/しないのレジ設定
		// --------------------------------------------------
		public static void SetGPURendering()
		{
			RegistryKey key = null;
			try
			{
				// The value name in this per-user browser feature-control key is this executable's
				// file name.
				string keyname = @"Software\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_GPU_RENDERING";
				string filename = Path.GetFileName(Assembly.GetExecutingAssembly().Location);

				key = Registry.CurrentUser.CreateSubKey(keyname);
				if (key != null)
				{
					object o = key.GetValue(filename);
					// Writes the DWORD 1 only when the value is missing or different. A value of
					// another type makes the cast throw, and the catch closes the key.
					if (o == null || (int)o != 1)
					{
						key.SetValue(filename, 1, RegistryValueKind.DWord);
						key.Close();
					}
					else
					{
						key.Close();
					}
				}
			}
			catch
			{
				if (key != null)
				{
					key.Close();
				}
				// レジストリが書き込めなくてもプレゼンテーションは動かす
			}
		}

		public static void DeleteGPURendering()
		{
			RegistryKey key = null;
			try
			{
				string keyname = @"Software\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_GPU_RENDERING";
				string filename = Path.GetFileName(Assembly.GetExecutingAssembly().Location);

				// Opens the key for writing without creating it. A missing key gives null, and
				// nothing is done.
				key = Registry.CurrentUser.OpenSubKey(keyname, true);
				if (key != null)
				{
					object o = key.GetValue(filename);
					// Removes only this executable's value and leaves the key itself in place.
					if (o != null)
					{
						key.DeleteValue(filename);
						key.Close();
					}
					else
					{
						key.Close();
					}

				}
			}
			catch
			{
				if (key != null)
				{
					key.Close();
				}
				// レジストリが書き込めなくてもプレゼンテーションは動かす
			}
		}
	}
}
