/*
 * Routes a file path to the viewer or editor window that matches its extension, and hands any file
 * it does not recognise to the program Windows associates with it. The public OpenFile overloads
 * all funnel into openFile, which tests the extension and calls one of the Open…File handlers.
 * Those handlers return true when they have dealt with the file, null when they have failed or
 * declined after telling the user, and false to let openFile fall through to Process.Start. Most
 * handlers first ask OpenCheck, which searches the main window's owned windows for one already
 * showing the same content and brings it forward instead of opening a duplicate. Archive formats
 * are unpacked into temporary directories named in BookSettingData before a window is built over
 * the extracted files. Several windows are sized from the measured widths of their own menu panels
 * plus fixed offsets of 770 and 580.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Xml;

using Ionic.Zip;

using Dorlania.CYTETEC.Common;
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Common.SprOperator;
using Dorlania.CYTETEC.Common.Shockwave;

using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common.Import;

namespace Dorlania.CYTETEC.Presentation.Common.IO
{
    /// <summary>
    /// 開くクラスです。
    /// </summary>
    public static class Open
    {
        /// <summary>
        /// ファイルのパスを指定し、コンテンツを開きます。
        /// </summary>
        /// <param name="targetFilePath">ファイルのパス</param>
        /// <param name="opnerWindow">自分を呼び出したウィンドウ</param>
        /// <param name="bookSettingData">システム設定情報</param>
        /// <param name="isReadOnly">読み取り専用で開く場合はtrue（指定しない場合はfalse）</param>
        /// <param name="title">title</param>
		/// <returns>ファイルを開くことができた場合はtrue、開くことができなかった場合はfalse</returns>
        public static bool OpenFile(string targetFilePath, Window opnerWindow, BookSettingData bookSettingData, bool isReadOnly, string title = "")
        {
			// Plain overload: the file is opened neither as material nor in default-application
			// mode, and flashFitType keeps openFile's default of "fit".
			return openFile(targetFilePath, opnerWindow, bookSettingData, isReadOnly, false, false, title);
        }

        /// <summary>
        /// ファイルのパスを指定し、コンテンツを開きます。
        /// </summary>
        /// <param name="targetFilePath">ファイルのパス</param>
        /// <param name="opnerWindow">自分を呼び出したウィンドウ</param>
        /// <param name="bookSettingData">システム設定情報</param>
        /// <param name="openMode">プレンテーションで開いた時の表示モード</param>
        /// <param name="title">title</param>
        /// <returns>ファイルを開くことができた場合はtrue、開くことができなかった場合はfalse</returns>
        public static bool OpenFile(string targetFilePath, Window opnerWindow, BookSettingData bookSettingData, string openMode, string title = "")
        {
            // Passes an empty flashFitType rather than the "fit" default and fixes isReadOnly to
            // false. openMode only reaches the .sprx handler, where OpenSprFile receives it as its
            // layout mode.
            return openFile(targetFilePath, opnerWindow, bookSettingData, false, false, false, title, "", openMode);
        }

        /// <summary>
        /// ファイルのパスを指定し、コンテンツを開きます。
        /// </summary>
        /// <param name="targetFilePath">ファイルのパス</param>
        /// <param name="opnerWindow">自分を呼び出したウィンドウ</param>
        /// <param name="bookSettingData">システム設定情報</param>
        /// <param name="isReadOnly">読み取り専用で開く場合はtrue（指定しない場合はfalse）</param>
        /// <param name="flashFitType">プレゼンテーション外で起動する場合、画面サイズにフィットするかを指定する（"fit"か"none"のどちらか、指定しなかったら"fit"が指定出来る）</param>
        /// <param name="title">title</param>
        /// <returns>ファイルを開くことができた場合はtrue、開くことができなかった場合はfalse</returns>
        public static bool OpenFile(string targetFilePath, Window opnerWindow, BookSettingData bookSettingData, bool isReadOnly, string flashFitType, string title = "", string openMode = "", bool isDorlaniaContent = false, XmlElement targetLinkListElement = null, XmlElement contentInformation = null)
        {
            // Full overload for table-of-contents content. targetLinkListElement only reaches
            // OpenHTML5File, and contentInformation supplies the directory and file name for SWF
            // and WMA content. isDorlaniaContent arrives at OpenSwfFile as its isSukneContent
            // flag, which suppresses the open-as-board prompt.
            return openFile(targetFilePath, opnerWindow, bookSettingData, isReadOnly, false, false, title, flashFitType, openMode, isDorlaniaContent, targetLinkListElement, contentInformation);
        }

        /// <summary>
        /// ファイルのパスを指定し、コンテンツを開きます。
        /// </summary>
        /// <param name="targetFilePath">ファイルのパス</param>
        /// <param name="opnerWindow">自分を呼び出したウィンドウ</param>
        /// <param name="bookSettingData">システム設定情報</param>
        /// <param name="isReadOnly">読み取り専用で開く場合はtrue（指定しない場合はfalse）</param>
        /// <param name="isMaterial">教材として開く場合はtrue（指定しない場合はfalse）</param>
        /// <param name="isDefaultApplication">本ソフトウェアに設定された形式で開く場合はtrue（指定しない場合はfalse）</param>
        /// <param name="title">title</param>
        /// <returns>ファイルを開くことができた場合はtrue、開くことができなかった場合はfalse</returns>
        public static bool OpenFile(string targetFilePath, Window opnerWindow, BookSettingData bookSettingData, bool isReadOnly, bool isMaterial, bool isDefaultApplication, string title = "")
        {
            // The only overload that can set isMaterial and isDefaultApplication.
            // isDefaultApplication changes which prompts appear for SWF and DCR files, and it lets
            // .sprx files skip the print-image handler.
            return openFile(targetFilePath, opnerWindow, bookSettingData, isReadOnly, isMaterial, isDefaultApplication, title);
        }

		/// <summary>
		/// Dispatcher. Each branch below follows the same contract: a handler result of true means
		/// the file was dealt with and the method returns true, and null means the handler failed
		/// or reported the problem itself, so the method returns false. A result of false lets
		/// control continue to the associated-program launch at the end. A missing file returns
		/// false at once, without any message.
		/// </summary>
		private static bool openFile(string targetFilePath, Window opnerWindow, BookSettingData bookSettingData, bool isReadOnly, bool isMaterial, bool isDefaultApplication, string title = "", string flashFitType = "fit", string openMode = "", bool isDorlaniaContent = false, XmlElement targetLinkListElement = null, XmlElement contentInformation = null)
		{
			// パスを取得
			var path = targetFilePath;

			if (!System.IO.File.Exists(path))
			{
				return false;
			}

			// 拡張子取得
			var ext = System.IO.Path.GetExtension(path);

			// The bare name is used only for the "_swf" suffix test below.
			var name = System.IO.Path.GetFileNameWithoutExtension(path);

			// 目次（linklist.xml）のコンテンツとして開く場合は、そのディレクトリとファイル名を渡す
			var contentsDirectory = contentInformation != null ? contentInformation.GetAttribute("directory") : "";
			// For table-of-contents content these values come from the element's "directory" and
			// "filename" attributes, and the filename is reduced to its bare name, so "intro.wma"
			// yields "intro". Without contentInformation both values stay empty.
			var contentsName = contentInformation != null ? System.IO.Path.GetFileNameWithoutExtension(contentInformation.GetAttribute("filename")) : "";

            // swfの場合、自動取得化対応した為、末尾に"_swf"があったら".swf"へ変更しておく
            int index = name.IndexOf("_swf");
            // Example: "unit3_swf.png" gives the name "unit3_swf". IndexOf returns 5 and Length
            // minus 4 is also 5, so ext becomes ".swf" and the image is routed to the Flash branch
            // rather than the image branch further down.
            if (index != -1 && index == (name.Length - "_swf".Length))
            {
                ext = ".swf";
            }

            // SPRファイルの場合
			if (string.Compare(ext, ".spr", true) == 0 || string.Compare(ext, ".spo", true) == 0)
			{
				// .spr and .spo share the print-image handler. This is a standalone if, so a false
				// result continues into the extension chain below; no later branch matches these
				// extensions, so such a file would end at Process.Start.
				var isComp = OpenSprFile(path, bookSettingData, opnerWindow);
				if (isComp == true)
				{
					return true;
				}
				else if (isComp == null)
				{
					return false;
				}
			}

			// SPRXファイルの場合（デフォルトアプリケーションではない場合）
			if (string.Compare(ext, ".sprx", true) == 0 && isDefaultApplication == false)
			{
                // With isDefaultApplication set, a .sprx file skips this branch and matches none
                // of the else-if branches hanging off it, so it goes straight to the associated
                // program. openMode becomes the layout mode, which can skip the layout choice
                // inside OpenSprFile.
                var isComp = OpenSprFile(path, bookSettingData, opnerWindow, openMode);
                if (isComp == true)
                {
                    return true;
                }
                else if (isComp == null)
                {
                    return false;
                }
			}
			else if (string.Compare(ext, ".stg", true) == 0)
			{
				// Starts the application configured in BookSettingData.StggPath or, if none is
				// available, the associated program. OpenStgFile returns only true or null, so a
				// failure here makes openFile return false without a second launch attempt.
				var isComp = OpenStgFile(path, bookSettingData);
				if (isComp == true)
				{
					return true;
				}
				else if (isComp == null)
				{
					return false;
				}
			}
			else if (string.Compare(ext, ".swf", true) == 0)
			{
				// OpenCheck returns false when a matching FlashContentsWindow is already open. It
				// has already activated that window, so the call counts as success.
				if (!OpenCheck(typeof(FlashContentsWindow), opnerWindow, bookSettingData.SelectClassName, "", targetFilePath))
				{
					return true;
				}

                var presenWindow = opnerWindow as PresenTemplateWindow;
                if (presenWindow != null)
                {
                    // In emulation mode a substitute is preferred: CheckSwfConvertFile looks for
                    // name_swf.jpg, .png or .stpg beside the .swf and, if one exists, that path
                    // replaces the .swf for OpenSwfFile. When the path already is such a
                    // substitute (reached through the "_swf" rule), its real extension is not
                    // .swf, so the lookup returns null and the path is kept.
                    if (presenWindow.FlashControl.EmulationExecutionMode)
                    {
                        var convertPath = CheckSwfConvertFile(path);
                        if (convertPath != null)
                        {
                            path = convertPath;
                        }
                    }
                }

				// The false in the second-to-last argument is isKanbun, so the horizontal Flash
				// window is used. OpenSwfFile returns false when the user answers No to its
				// prompt, and that result falls through to the associated program.
				var isComp = OpenSwfFile(path, bookSettingData, opnerWindow, isDefaultApplication, isReadOnly, isMaterial, flashFitType, title, contentsDirectory, contentsName, contentInformation, false, isDorlaniaContent);
				if (isComp == true)
				{
					return true;
				}
				else if (isComp == null)
				{
					return false;
				}
			}
			else if (string.Compare(ext, ".sobs", true) == 0)
			{
				// The .sobs archive is unpacked and shown in the original board window.
				var isComp = OpenSobsFile(path, bookSettingData, opnerWindow);
				if (isComp == true)
				{
					return true;
				}
				else if (isComp == null)
				{
					return false;
				}
			}
			else if (string.Compare(ext, ".dcr", true) == 0)
			{
				// OpenDcrFile is only tried when CheckShockwaveVersion(11) reports true. When the
				// check fails, or when OpenDcrFile returns false, control reaches the test below.
				var version = CYTETEC.Common.Shockwave.Version.CheckShockwaveVersion(11);
				if (version == true)
				{
					var isComp = OpenDcrFile(path, opnerWindow, isDefaultApplication);
					if (isComp == true)
					{
						return true;
					}
					else if (isComp == null)
					{
						return false;
					}
				}

				// Outside default-application mode the install guidance is shown and the file is
				// not opened at all. In default-application mode control falls through to the
				// associated program instead.
				if (!isDefaultApplication)
				{
					string message = "必要なバージョンのAdobe(R) Shockwave(R) Playerがインストールされていない可能性があります。"
					+ "\nこのコンテンツをご利用頂くためにはお使いのパソコンにAdobe Shockwave Player 11 以降のインストールが必要です。"
					+ "\n\n----- Adobe(R) Shockwave(R) Player のインストールについて -----\n\n"
					+ "● インターネットに接続できる環境の場合..."
                    + "\n\u3000\u3000 Internet Explorerを使用して、アドビ システムズ社のサイトからShockwave Playerのインストーラーを"
                    + "\n\u3000\u3000 ダウンロードし、インストールしてください。【推奨】"
					+ "\n\n● インターネットに接続できない環境の場合..."
                    + "\n\u3000\u3000 Studyaid D.B. 商品DVD上、[Others]フォルダの下にある[Shockwave]フォルダを開き、"
                    + "\n\u3000\u3000 インストール用exeファイルをダブルクリックして、インストールしてください。";

					MessageBoxEx.Show(
						opnerWindow,
						message,
                        MessageBoxButton.OK,
						MessageBoxImage.Exclamation,
						MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

					return false;
				}
			}
			else if (string.Compare(ext, ".tmex", true) == 0 || string.Compare(ext, ".tmcx", true) == 0)
			{
				// Both small-test formats share OpenTmxFile, which uses the extension to decide
				// which document inside the archive must exist.
				var isComp = OpenTmxFile(path, bookSettingData, opnerWindow);
				if (isComp == true)
				{
					return true;
				}
				else if (isComp == null)
				{
					return false;
				}
			}
			else if (string.Compare(ext, ".wma", true) == 0)
			{
				// Audio opens in the media player window. When contentsName is present,
				// OpenWMAFile rebuilds the path from the content directory instead of using
				// targetFilePath.
				var isComp = OpenWMAFile(path, opnerWindow, bookSettingData, isReadOnly, title, contentsDirectory, contentsName, contentInformation);
				if (isComp == true)
				{
					return true;
				}
				else if (isComp == null)
				{
					return false;
				}
			}
            else if (string.Compare(ext, ".pbns", true) == 0)
            {
                // .pbns files open directly in the original board window over a fresh temporary
                // directory, with no archive check.
                var isComp = OpenPbnsFile(path, bookSettingData, opnerWindow, title);
                if (isComp == true)
                {
                    return true;
                }
                else if (isComp == null)
                {
                    return false;
                }
            }
            else if (string.Compare(ext, ".stpg", true) == 0)
            {
                // Opens the single-problem window. A construction error yields false, which falls
                // through to the associated program.
                var isComp = OpenStpgFile(path, bookSettingData, opnerWindow, isReadOnly);
                if (isComp == true)
                {
                    return true;
                }
                else if (isComp == null)
                {
                    return false;
                }
            }
            else if (string.Compare(ext, ".jpg", true) == 0
                || string.Compare(ext, ".jpeg", true) == 0
                || string.Compare(ext, ".gif", true) == 0
                || string.Compare(ext, ".png", true) == 0
                || string.Compare(ext, ".bmp", true) == 0
                || string.Compare(ext, ".doc", true) == 0
                || string.Compare(ext, ".docx", true) == 0
                || string.Compare(ext, ".ppt", true) == 0
                || string.Compare(ext, ".pptx", true) == 0
                || string.Compare(ext, ".xls", true) == 0
                || string.Compare(ext, ".xlsx", true) == 0
                || string.Compare(ext, ".xps", true) == 0
                || string.Compare(ext, ".stpg", true) == 0
                || string.Compare(ext, ".pdf", true) == 0
                || string.Compare(ext, ".jtd", true) == 0)
            {
                // Images, Office documents, XPS, PDF and .jtd files are loaded into an original
                // board window over a new temporary directory rather than opened in their own
                // applications. They reach Process.Start only if that handler returns false.
                var isComp = OpenToSobsFile(path, bookSettingData, opnerWindow);
                if (isComp == true)
                {
                    return true;
                }
                else if (isComp == null)
                {
                    return false;
                }
            }
            else if (string.Compare(ext, ".xhtml", true) == 0
                     && IsDorlaniaHtml5File(path))
            {
                // An .xhtml file goes to the HTML5 viewer only when IsDorlaniaHtml5File finds it
                // under the Data folder with an HTML5 doctype line. Any other .xhtml file skips
                // this branch and goes to the associated program.
                var isComp = OpenHTML5File(path, bookSettingData, opnerWindow, title, false, targetLinkListElement);
                if (isComp == true)
                {
                    return true;
                }
                else if (isComp == null)
                {
                    return false;
                }
            }

			// 関連プログラムで開く
			var srtinfo = new ProcessStartInfo()
			{
				FileName = path
			};

			try
			{
				// Only FileName is set, so the path itself is what gets started. For a document
				// this relies on the program registered for its extension.
				Process.Start(srtinfo);
			}
			catch (FileNotFoundException)
			{
                // Shown when Process.Start reports that the file cannot be found.
                MessageBoxEx.Show(
                    opnerWindow,
                    "ファイルが見つからないか、アプリケーションを起動できませんでした。",
                    MessageBoxButton.OK,
					MessageBoxImage.Exclamation,
					MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

				return false;
			}
            catch (Win32Exception)
            {
                // Process.Start raises Win32Exception when Windows cannot start the file, for
                // example when no application is registered for the extension.
                MessageBoxEx.Show(
                    opnerWindow,
                    "アプリケーションを起動できないか、お使いのパソコンでは開くことができないファイルです。",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation,
                    MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                return false;
            }
			catch (Exception ex)
			{
				// Any other failure is reported with its exception message appended.
				MessageBoxEx.Show(
					opnerWindow,
					"不明なエラーが発生しました。\n" + ex.Message,
                    MessageBoxButton.OK,
					MessageBoxImage.Exclamation,
					MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

				return false;
			}

			// Reached only after the associated program was started. Both unrecognised extensions
			// and handler results of false end here.
			return true;
		}

        /// <summary>
        /// sprファイルを開く
        /// </summary>
        /// <param name="targetFilePath">読込ファイル</param>
        /// <param name="bookSettingData">BookSettingDataクラス</param>
        /// <param name="opnerWindow">呼び出し元ウィンドウ</param>
        /// <param name="layoutMode">開くモード[default=""][Whole/Simple/Block]</param>
        /// <returns>panp</returns>
        public static bool? OpenSprFile(string targetFilePath, BookSettingData bookSettingData, Window opnerWindow, string layoutMode = "", bool isReadOnly = false)
        {
            // 既に開かれていたら終了
            if (!OpenCheck(typeof(PrinTImageWindow), opnerWindow, bookSettingData.SelectClassName, "", targetFilePath))
            {
                // spr
                if (string.Compare(System.IO.Path.GetExtension(targetFilePath), ".spr", true) == 0 && !isReadOnly)
                {
                    // An already-open file counts as handled and returns true. The notice appears
                    // only for .spr files opened for writing; .spo, .sprx and read-only opens just
                    // rely on OpenCheck having activated the existing window.
                    MessageBoxEx.Show(
                        opnerWindow,
                        "指定したファイルは既に開かれています。",
						MessageBoxButton.OK,
						MessageBoxImage.Asterisk,
						MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");
                }

                return true;
            }

            //Zipファイルかを確認
            if (ZipFile.IsZipFile(targetFilePath))
            {
                //spr字持つを解凍
                var sprFile = new SprFile(targetFilePath);
                // The archive is unpacked into the print-image temporary directory. The returned
                // directory is where Document.prt, Print.xml and ObjectData.xml are looked up
                // later, and an empty result means extraction failed.
                var directoryName = sprFile.ExtractSprData(bookSettingData.TempPrinTImageDirectoryPath);

                //解凍に失敗していたら
                if (string.IsNullOrEmpty(directoryName))
                {
                    MessageBoxEx.Show(
                        opnerWindow,
                        "指定したファイルを開けませんでした。",
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation,
                        MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                    return null;
                }

                //拡張子の確認
                var extension = System.IO.Path.GetExtension(targetFilePath);
                // Lower-casing lets the comparisons below match ".SPR" as well as ".spr".
                extension = extension != null ? extension.ToLower() : extension;
                var fileName = "";
                // .spr and .sprx map to Document.prt, and .spo maps to Print.xml. For any other
                // extension fileName stays empty and the method ends below with null.
                if (extension == ".spr" || extension == ".sprx")
                {
                    //プレゼン形式のファイル名
                    fileName = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new[] { directoryName, "Document.prt" });
                }
                else if (extension == ".spo")
                {
                    //プレゼン形式のファイル名
                    fileName = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new[] { directoryName, "Print.xml" });
                }

                //ファイル名の確認
                if (string.IsNullOrEmpty(fileName))
                {
                    // Reached for an unhandled extension or when CombinePath yields an empty path;
                    // no message is shown here.
                    return null;
                }

                //出力方式のチェック
                if (!sprFile.CheckPresenData())
                {
                    //プレンテーション出力方式で判断

                    //出力方式選択Windowの作成
                    var selectWindow = new SelectPrinTImageWindow(targetFilePath);
                    selectWindow.Owner = opnerWindow;
                    // When the extracted data has no presentation data, the user picks how to open
                    // it. The expression !selectDialogResult ?? true treats both false and null as
                    // a cancel: for null, !null is null, and ?? substitutes true.
                    var selectDialogResult = selectWindow.ShowDialog();

                    //キャンセルされた場合
                    if (!selectDialogResult ?? true)
                    {
                        return null;
                    }

                    //パソコン形式の場合
                    if (selectWindow.LayoutMode == "PC")
                    {
                        //関連付け
                        var srtinfo = new ProcessStartInfo()
                        {
                            FileName = targetFilePath
                        };

                        try
                        {
                            // Choosing "PC" hands the original archive to its associated program.
                            // Even after a successful launch the method returns null, so openFile
                            // reports false and does not launch the file a second time.
                            Process.Start(srtinfo);
                        }
                        catch (FileNotFoundException)
                        {
                            MessageBoxEx.Show(
                                (Window)null,
                                "ファイルが見つからないか、Studyaid D.B.（プリント作成システム）を起動できませんでした。",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation,
                                MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                            return null;
                        }
                        catch (Win32Exception)
                        {
                            MessageBoxEx.Show(
                                (Window)null,
                                "Studyaid D.B.（プリント作成システム）を起動できませんでした。\nお使いのパソコンに正しくインストールされているかご確認ください。",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation,
                                MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                            return null;
                        }
                        catch (Exception ex)
                        {
                            MessageBoxEx.Show(
                                (Window)null,
                                "ファイルの読み込みに失敗しました。\n" + ex.Message,
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation,
                                MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                            return null;
                        }

                        return null;
                    }

                    // Any layout other than "PC" returns true without opening a window.
                    return true;
                }
                else
                {
                    // An empty layoutMode means the caller did not choose one. A value that was
                    // passed in, such as openMode from OpenFile, is used as it stands.
                    if (string.IsNullOrEmpty(layoutMode))
                    {
                        //古い形式だった場合は、ObjectData.xmlから取得する
                        if (!sprFile.CheckNewData())
                        {
                            //ObjectData.xmlの確認
                            var objectDataFile = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new[] { directoryName, "ObjectData.xml" });
                            // Older-format archives store the layout in the savemode attribute of
                            // the root presentation element in ObjectData.xml, and "PC" is
                            // translated to "Whole". A load or parse failure sets layoutMode to
                            // null, and a missing element leaves it empty; either way the "could
                            // not read" message below follows.
                            if (!string.IsNullOrEmpty(objectDataFile))
                            {
                                var doc = new XmlDocument();

                                try
                                {
                                    doc.Load(objectDataFile);

                                    //レイアウトモード読込
                                    var presentationElement = doc.SelectSingleNode("/presentation") as XmlElement;
                                    if (presentationElement != null)
                                    {
                                        layoutMode = presentationElement.GetAttribute("savemode");

                                        //レイアウトモードが「PC」だった場合は「Whole」に置き換える
                                        if (layoutMode == "PC")
                                            layoutMode = "Whole";
                                    }
                                }
                                catch (Exception)
                                {
                                    //レイアウトモードの取得に失敗
                                    layoutMode = null;
                                }
                            }
                        }
                        else
                        {
                            //出力モードを指定して読込
                            var selectWindow = new SelectPrinTImageWindow(bookSettingData, targetFilePath, directoryName);
                            selectWindow.Owner = opnerWindow;
                            // Newer-format archives ask the user for the output mode, giving the
                            // dialog the settings, the archive path and the extraction directory.
                            // Cancelling returns null.
                            var selectDialogResult = selectWindow.ShowDialog();

                            //出力モードを取得
                            if (!selectDialogResult ?? true)
                            {
                                return null;
                            }

                            layoutMode = selectWindow.LayoutMode;
                        }
                    }

                    if (!string.IsNullOrEmpty(layoutMode))
                    {
                        var prin_t_image = new PrinTImage(bookSettingData.TempPrinTImageDirectoryPath, targetFilePath, directoryName);
                        var xml_document = new XmlDocument();
                        // LoadSprFile builds the XML document for the chosen layout and replaces
                        // the empty XmlDocument created above. A null result returns true, so
                        // openFile reports success even though no window was opened.
                        xml_document = prin_t_image.LoadSprFile(layoutMode);

                        //取得に失敗していたら
                        if (xml_document == null)
                        {
                            return true;
                        }

                        //Windows表示
                        var imageWindow = new PrinTImageWindow(bookSettingData, directoryName, targetFilePath, layoutMode, xml_document, isReadOnly);
                        imageWindow.OpenOwner = opnerWindow;
                        // The window is shown before it is sized because ActualWidth and
                        // ActualHeight are only measured after a layout pass. Example: menu panels
                        // 60, 40 and 40 wide give a width of 60+40+40+770 = 910, and a bottom grid
                        // 50 high gives a height of 630. MinWidth scales 500 by the system DPI
                        // factor, giving 625 at 1.25.
                        imageWindow.Show();

                        //サイズ調整
                        imageWindow.Width = imageWindow.borderMenu.ActualWidth + imageWindow.UCChangeMenuLeft.ActualWidth + imageWindow.UCChangeMenuRight.ActualWidth + 770;
                        imageWindow.Height = imageWindow.gridBotton.ActualHeight + 580;
                        imageWindow.MinWidth = 500 * InitializePresentation.SystemDpiScale;
                        imageWindow.MinHeight = 580;

                        return true;
                    }
                    else
                    {
                        MessageBoxEx.Show(
                            opnerWindow,
                            "ファイルを読み込むことができませんでした。",
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                        // Reached when no layout could be determined, for example when
                        // ObjectData.xml was unreadable or lacked its presentation element.
                        return null;
                    }
                }
            }
            else
            {
                MessageBoxEx.Show(
                    opnerWindow,
                    "ファイルが壊れているか、読み込む権限がないため開くことができませんでした。",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation,
                    MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                // These formats must be zip archives; anything else is reported as damaged or
                // unreadable.
                return null;
            }
        }

        /// <summary>
        /// ファイルのパスを指定し、オリジナル板書ファイルを開き、オリジナル板書エンジンを立ち上げます。
        /// </summary>
        /// <param name="targetFilePath">対象ファイルのファイルパス</param>
        /// <param name="bookSettingData">システム設定情報</param>
        /// <param name="opnerWindow">自分を呼び出したウィンドウ</param>
        /// <returns>ファイルが見つからないか、オリジナル板書エンジンを起動できなかった場合：null　それ以外：true</returns>
        public static bool? OpenPbnsFile(string targetFilePath, BookSettingData bookSettingData, Window opnerWindow, string title = "")
        {
            // 既に開かれていたら終了
            if (!OpenCheck(typeof(OriginalBoardWindow), opnerWindow, bookSettingData.SelectClassName, "", targetFilePath))
            {
                // No message is shown. OpenCheck has already activated the existing window, and
                // the null result makes openFile return false.
                return null;
            }

            if (opnerWindow is MyCollectionWindow)
            {
                if (opnerWindow.Owner != null)
                {
                    // A My Collection window acts on behalf of its owner, so duplicate detection
                    // and ownership use the owner instead.
                    opnerWindow = opnerWindow.Owner;
                }
            }

            //開いた所属してるウィンドウからさらにOwnしていないか確認
            foreach (Window window in opnerWindow.OwnedWindows)
            {
                // OpenCheck only scans windows owned directly by the application's main window.
                // This loop also finds an original board window owned by the opener, which may
                // already have been replaced by its owner above. Matching is by the exact path
                // string.
                if (window is OriginalBoardWindow && targetFilePath == ((OriginalBoardWindow)window).LoadTargetFilePath)
                {
                    window.Activate();

                    return null;
                }
            }

            //既に開かれていなかったら新規でオリジナル板書Logicを読み込み
            var randomDirectoryName = createRandomNameDirecory(bookSettingData.TempOriginalBoardDirectoryPath);
            var presenWindow = opnerWindow as PresenTemplateWindow;
            // createRandomNameDirecory returns null if it cannot create a unique temporary
            // directory, and that value is passed straight into the window constructor. The true
            // argument sets this call apart from the otherwise matching calls in OpenSobsFile and
            // OpenToSobsFile, which pass false.
            var imageWindow = new OriginalBoardWindow(bookSettingData, randomDirectoryName, targetFilePath, true, title);

            //エラーが起きなかったら
            if (!imageWindow.isError)
            {
                // OpenOwner becomes null when the opener is not a PresenTemplateWindow; Owner is
                // not set here.
                imageWindow.OpenOwner = presenWindow;

                //サイズ調整
                imageWindow.Width = imageWindow.borderMenu.ActualWidth + imageWindow.UCChangeMenuLeft.ActualWidth + imageWindow.UCChangeMenuRight.ActualWidth + 770;
                imageWindow.Height = imageWindow.gridBotton.ActualHeight + 580;
                imageWindow.MinWidth = 500 * InitializePresentation.SystemDpiScale;
                imageWindow.MinHeight = 580;
                // The explicit Width and Height set before maximizing become the size the window
                // returns to when it is restored.
                imageWindow.WindowState = WindowState.Maximized;

                imageWindow.UpdateLayout();
                imageWindow.Show();

                return true;
            }
            else
            {
                imageWindow.Close();
                // The constructor signals failure through isError rather than by throwing. The
                // half-built window is closed, and false lets openFile fall through to the
                // associated program.
                return false;
            }
        }

        /// <summary>
        /// ファイルのパスを指定し、小テスト作成システムファイルを開き、小テスト作成システムを立ち上げます。
        /// </summary>
        /// <param name="targetFilePath">対象ファイルのファイルパス</param>
        /// <param name="bookSettingData">システム設定情報</param>
        /// <param name="opnerWindow">自分を呼び出したウィンドウ</param>
        /// <returns>ファイルが見つからないか、小テスト作成システムを起動できなかった場合：null　それ以外：true</returns>
        public static bool? OpenTmxFile(string targetFilePath, BookSettingData bookSettingData, Window opnerWindow)
        {
            // 既に開かれていたら終了
            if (!OpenCheck(typeof(TmxImageWindow), opnerWindow, bookSettingData.SelectClassName, "", targetFilePath))
            {
                // Unlike OpenSprFile, an already-open test file returns null after the notice, so
                // openFile reports failure.
                MessageBoxEx.Show(
                    opnerWindow,
                    "指定したファイルは既に開かれています。",
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk,
                    MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                return null;
            }

            //Zipファイルかを確認
            if (ZipFile.IsZipFile(targetFilePath))
            {
                //zip字持つを解凍
                var tmxFile = new TmxFile(targetFilePath);
                // Test archives are unpacked into the same print-image temporary directory that
                // SPR archives use.
                var directoryName = tmxFile.ExtractTmxData(bookSettingData.TempPrinTImageDirectoryPath);

                //解凍に失敗していたら
                if (string.IsNullOrEmpty(directoryName))
                {
                    MessageBoxEx.Show(
                        opnerWindow,
                        "指定したファイルを開けませんでした。",
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation,
                        MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                    return null;
                }

                //プレゼン形式のファイル名
                string fileName = null;
                var extension = System.IO.Path.GetExtension(targetFilePath);
                // The extension decides which document the archive must provide: .tmex uses
                // Document.tme and .tmcx uses Document.tmc. The comparison ignores case.
                if (string.Compare(".tmex", extension, true) == 0)
                {
                    fileName = "Document.tme";
                }
                else if (string.Compare(".tmcx", extension, true) == 0)
                {
                    fileName = "Document.tmc";
                }
                else
                {
                    MessageBoxEx.Show(
                        opnerWindow,
                        "指定したファイルを開けませんでした。",
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation,
                        MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                    return null;
                }

                //ファイル名の確認
                var pathName = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new[] { directoryName, fileName });
                // Only the emptiness of the combined path is tested; the file itself is not opened
                // here.
                if (string.IsNullOrEmpty(pathName))
                {
                    MessageBoxEx.Show(
                        opnerWindow,
                        "指定したファイルを開けませんでした。",
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation,
                        MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                    return null;
                }

                //出力方式のチェック
                if (!tmxFile.CheckPresenData())
                {
                    //プレンテーション出力方式で判断

                    //出力方式選択Windowの作成
                    var selectWindow = new SelectTmxImageWindow(targetFilePath);
                    selectWindow.Owner = opnerWindow;
                    var selectDialogResult = selectWindow.ShowDialog();

                    //キャンセルされた場合
                    if (!selectDialogResult ?? true)
                    {
                        return null;
                    }

                    // "TM" means opening in the separate test application, expected at
                    // ../Test/cytetec_test.exe relative to the presentation executable. Any other
                    // choice from this dialog returns null without opening anything.
                    if (selectWindow.LayoutMode == "TM")
                    {
                        //Testの実行ファイルを探す
                        var testExeFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new[] { InitializePresentation.ExePath, "../Test/cytetec_test.exe" });
                        if (string.IsNullOrEmpty(testExeFilePath))
                        {
                            MessageBoxEx.Show(
                                (Window)null,
                                "ファイルの読み込みに失敗しました。\n",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation,
                                MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");
                            return null;
                        }

                        // .tmexファイルの場合はStudyaidEngで、.tmcxファイルの場合は非StudyaidEngで開けるかをチェック
                        if (string.Compare(".tmex", extension, true) == 0)
                        {
                            // Each format belongs to one subject build: .tmex is accepted only
                            // when InitializePresentation.StartType is English, and .tmcx only
                            // when it is Social.
                            if (InitializePresentation.StartType != ConstMembers.StartType.English)
                            {
                                MessageBoxEx.Show(
                                    (Window)null,
                                    "指定したファイルは英語の小テスト作成システムでのみ開く事が出来ます。\n",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Asterisk,
                                    MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");
                                return null;
                            }
                        }
                        else if (string.Compare(".tmcx", extension, true) == 0)
                        {
                            if (InitializePresentation.StartType != ConstMembers.StartType.Social)
                            {
                                MessageBoxEx.Show(
                                    (Window)null,
                                    "指定したファイルは社会の小テスト作成システムでのみ開く事が出来ます。\n",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Asterisk,
                                    MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");
                                return null;
                            }
                        }
                        else
                        {
                            return null;
                        }

                        if (string.IsNullOrEmpty(targetFilePath))
                        {
                            MessageBoxEx.Show(
                                (Window)null,
                                "ファイルの読み込みに失敗しました。\n",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation,
                                MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");
                            return null;
                        }

                        //ファイルのパスを引数に指定して呼び出し
                        try
                        {
                            // The running check is by process name, so any process called
                            // cytetec_test counts as the test application.
                            var processes = Process.GetProcessesByName("cytetec_test");
                            // When cytetec_test is not running, it is started with the quoted path as
                            // its argument.
                            if (processes.Length == 0)
                            {
                                // The path is quoted so that a path containing spaces still
                                // arrives as a single command-line argument.
                                var srtinfo = new ProcessStartInfo(testExeFilePath, "\"" + targetFilePath + "\"");
                                Process.Start(srtinfo);
                            }
                            else
                            {
                                //既に起動している場合はファイルを指定して開く
                                var srtinfo = new ProcessStartInfo("\"" + targetFilePath + "\"");
                                // When the test application is already running, the first matching
                                // Process object is given a StartInfo naming the quoted file and
                                // is started. Any exception from this falls to the handlers below.
                                processes[0].StartInfo = srtinfo;
                                processes[0].Start();
                            }

                            // true is returned as soon as the start call returns, without waiting
                            // for the test application.
                            return true;
                        }
                        catch (FileNotFoundException)
                        {
                            MessageBoxEx.Show(
                                (Window)null,
                                "ファイルが見つからないか、Studyaid D.B. 小テスト作成システムを起動できませんでした。",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation,
                                MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                            return null;
                        }
                        catch (Win32Exception)
                        {
                            MessageBoxEx.Show(
                                (Window)null,
                                "Studyaid D.B. 小テスト作成システムを起動できませんでした。\nお使いのパソコンに正しくインストールされているかご確認ください。",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation,
                                MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                            return null;
                        }
                        catch (Exception ex)
                        {
                            MessageBoxEx.Show(
                                (Window)null,
                                "ファイルの読み込みに失敗しました。\n" + ex.Message,
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation,
                                MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    //ClassInfo.xmlの確認
                    var classInfoFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new[] { directoryName, "Document", "ClassInfo.xml" });
                    // Presentation-capable archives carry class information at
                    // Document/ClassInfo.xml. It is wrapped in a ClassInfoXml that goes both to
                    // the selection dialog, for its class count, and to TmxImage.
                    if (string.IsNullOrEmpty(classInfoFilePath))
                    {
                        MessageBoxEx.Show(
                            opnerWindow,
                            "指定したファイルを開けませんでした。",
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                        return null;
                    }

                    var classinfo = new ClassInfoXml(classInfoFilePath, true);
                    var mode = "";
                    // selectClassId stays 0 for the older format, where no class is chosen.
                    var selectClassId = 0;


                    //新形式（プレンテーションで開かないと編集できない）
                    if (!tmxFile.CheckNewData())
                    {
                        //ObjectData.xmlの確認
                        var objectDataFile = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new[] { directoryName, "ObjectData.xml" });
                        if (!string.IsNullOrEmpty(objectDataFile))
                        {
                            var doc = new XmlDocument();
                            try
                            {
                                doc.Load(objectDataFile);

                                //レイアウトモード読込
                                var presentationElement = doc.SelectSingleNode("/presentation") as XmlElement;
                                if (presentationElement != null)
                                {
                                    // Older-format archives take the mode from savemode, with "TM"
                                    // translated to "Block". A load failure sets mode to null,
                                    // which leads to the "could not read" message.
                                    mode = presentationElement.GetAttribute("savemode");

                                    //レイアウトモードが「TM」だった場合は「Block」に置き換える
                                    if (mode == "TM")
                                        mode = "Block";
                                }
                            }
                            catch (Exception)
                            {
                                mode = null;
                            }
                        }
                    }
                    else if (string.IsNullOrEmpty(mode))
                    {
                        //出力モードを指定して読込
                        var selectWindow = new SelectTmxImageWindow(bookSettingData, targetFilePath, directoryName, classinfo.GetTotalClassCount());
                        selectWindow.Owner = opnerWindow;
                        // mode is still empty at this point, so newer-format archives always reach
                        // this dialog. It supplies both the layout mode and the selected class.
                        var selectDialogResult = selectWindow.ShowDialog();

                        //出力モードを取得
                        if (!selectDialogResult ?? true)
                        {
                            return null;
                        }

                        mode = selectWindow.LayoutMode;
                        selectClassId = selectWindow.SelectClass;
                    }

                    if (!string.IsNullOrEmpty(mode))
                    {
                        var tmx_image = new TmxImage(bookSettingData.TempPrinTImageDirectoryPath, targetFilePath, directoryName, classinfo);
                        // LoadTmxFile builds the document for the chosen mode and class. A null
                        // result returns true with no window shown.
                        var xmlDocument = tmx_image.LoadTmxFile(mode, selectClassId);

                        //取得に失敗していたら
                        if (xmlDocument == null)
                        {
                            return true;
                        }

                        //Windows表示
                        var imageWindow = new TmxImageWindow(bookSettingData, directoryName, targetFilePath, classinfo, mode, selectClassId, xmlDocument);
                        imageWindow.OpenOwner = opnerWindow;
                        // The window is shown before it is sized for the same reason as in
                        // OpenSprFile: the menu panel widths are only measured after layout.
                        imageWindow.Show();

                        //サイズ調整
                        imageWindow.Width = imageWindow.borderMenu.ActualWidth + imageWindow.UCChangeMenuLeft.ActualWidth + imageWindow.UCChangeMenuRight.ActualWidth + 770;
                        imageWindow.Height = imageWindow.gridBotton.ActualHeight + 580;
                        imageWindow.MinWidth = 500 * InitializePresentation.SystemDpiScale;
                        imageWindow.MinHeight = 580;

                        return true;
                    }
                    else
                    {
                        MessageBoxEx.Show(
                            opnerWindow,
                            "ファイルを読み込むことができませんでした。",
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                        return null;
                    }
                }
            }
            else
            {
                // A non-zip file cannot be a test archive.
                MessageBoxEx.Show(
                    opnerWindow,
                    "ファイルが壊れているか、読み込む権限がないため開くことができませんでした。",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation,
                    MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                return null;
            }
        }

		/// <summary>
		/// swfコンテンツを開きます。
		/// </summary>
		/// <param name="targetFilePath"></param>
		/// <param name="bookSettingData"></param>
		/// <param name="opnerWindow"></param>
		/// <param name="isDefaultApplication"></param>
		/// <param name="isReadOnly"></param>
		/// <param name="isMaterial"></param>
		/// <param name="flashFitType"></param>
		/// <param name="title"></param>
		/// <param name="contentsDirectory"></param>
		/// <param name="contentsName"></param>
		/// <param name="contentInformation"></param>
		/// <param name="isKanbun"></param>
		/// <param name="isSukneContent"></param>
		/// <returns></returns>
        public static bool? OpenSwfFile(string targetFilePath, BookSettingData bookSettingData, Window opnerWindow, bool isDefaultApplication, bool isReadOnly, bool isMaterial, string flashFitType, string title = "", string contentsDirectory = "", string contentsName = "", XmlElement contentInformation = null, bool isKanbun = false, bool isSukneContent = false)
        {

			// flash内容アプリケーションがインストールされていない時は、警告
			// swfは開けません。
			if (UCFlashControl.IsFlashReady == false
				&& string.Equals(System.IO.Path.GetExtension(targetFilePath), ".swf", StringComparison.CurrentCultureIgnoreCase)
				)
			{
				// Only files whose real extension is .swf need the Flash runtime, so substitute
				// images reached through the "_swf" naming pass this check.
				string message = ConstMembers.GetFlashUninstallMessage();

				MessageBoxEx.Show(
					(Window)null,
					message,
					MessageBoxButton.OK,
					MessageBoxImage.Exclamation,
					MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

				return null;
			}

			//コンテンツ一覧ウィンドウで起動したか
			MessageBoxResult messageBoxResult = MessageBoxResult.Yes;
			if (!isSukneContent)
			{
				// The "open as original board?" question is asked only for My Collection openers,
				// or for presentation windows in default-application mode when not opening as
				// material. It is never asked for content flagged isSukneContent. Answering No
				// returns false, which makes openFile send the file to the associated program, as
				// the prompt text says.
				if (opnerWindow is MyCollectionWindow || (opnerWindow is PresenWindow && isDefaultApplication != false && isMaterial == false))
					messageBoxResult = MessageBoxEx.Show(
								opnerWindow,
								"指定したファイルはオリジナル板書対応形式です。" +
	                            "\n\nオリジナル板書として開きますか？" +
								"\n\nいいえを選択するとお使いのパソコンで設定されたアプリケーションで開きます。",
								MessageBoxButton.YesNo,
								MessageBoxImage.Question,
								MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");
			}

            //目次から立ち上げる場合はされた場合はそのまま開く
            if (messageBoxResult != MessageBoxResult.Yes)
            {
                return false;
            }

			// ウィンドウが切り替わる時のownerの為の判定処理
			MediaPlayerWindow mediaPlayerWindow = null;

            //プレゼンテーション、又はマイコレクションからで起動した場合
            if (opnerWindow is MediaPlayerWindow)
            {
                mediaPlayerWindow = opnerWindow as MediaPlayerWindow;

                if (mediaPlayerWindow != null)
                {
                    // A media player window does not become the owner. Ownership climbs to the
                    // player's owner and, if that is a Flash contents window, one level further.
                    // The player is kept so that its content directory and name can be inherited
                    // below.
                    opnerWindow = mediaPlayerWindow.Owner;

                    if (opnerWindow != null)
                    {
                        if (opnerWindow is FlashContentsWindow)
                        {
                            opnerWindow = opnerWindow.Owner;
                        }
                    }
                }
            }
            
			if (opnerWindow is MyCollectionWindow || isMaterial == true)
            {
                // My Collection openers and material opens hand ownership to the opener's owner,
                // unless the opener is already a presentation template window.
                if (opnerWindow.Owner != null && !(opnerWindow is PresenTemplateWindow))
                {
                    opnerWindow = opnerWindow.Owner;
                }
            }

			bool isMediaWindow = false;

			FlashContentsWindow flashContentsWindow;
			if (opnerWindow is FlashContentsWindow)
			{
				flashContentsWindow = opnerWindow as FlashContentsWindow;
				if (flashContentsWindow != null)
				{
					// When the opener is a Flash window with a visible embedded player, the new
					// window inherits that window's content directory and name and is flagged as a
					// media window. A media player opener does the same just below, overriding any
					// values that came from the caller.
					if (flashContentsWindow.UCmPlayer.Visibility == Visibility.Visible)
					{
					    contentsDirectory = flashContentsWindow.ContentsDirectory;
					    contentsName = flashContentsWindow.ContentsName;
						isMediaWindow = true;
					}
				}
			}

			if (mediaPlayerWindow != null)
			{
				contentsDirectory = mediaPlayerWindow.ContentsDirectory;
				contentsName = mediaPlayerWindow.ContentsName;
				isMediaWindow = true;
			}

            //ウィンドウを開く
            var presenWindow = opnerWindow as PresenTemplateWindow;
            // A window is created only under a presentation template window. For any other opener
            // the method still returns true without showing anything.
            if (presenWindow != null)
            {
                FlashContentsWindow imageWindow;
                if (isKanbun)
                {
                    // The vertical window is always given true for its media-window argument,
                    // whatever isMediaWindow holds.
                    imageWindow = new FlashContentsVerticalWindow(bookSettingData, targetFilePath, isReadOnly, isMaterial, flashFitType, title, contentsDirectory, contentsName, true, contentInformation);
                }
                else
                {
                    imageWindow = new FlashContentsWindow(bookSettingData, targetFilePath, isReadOnly, isMaterial, flashFitType, title, contentsDirectory, contentsName, isMediaWindow, contentInformation);
                }

				imageWindow.OpenOwner = opnerWindow;

				if (opnerWindow != null && opnerWindow is PresenTemplateWindow)
				{
					var win = opnerWindow as PresenTemplateWindow;
					double targetWidth = 770 + win.GetMenuActualWidht();
					// Example: a menu 100 wide at DPI scale 1.25 gives 870 by 655. If the screen
					// is narrower than 870 or shorter than 655, the fallback size of 500 by 580 is
					// used.
					double targetHeight = 580 + 60 * InitializePresentation.SystemDpiScale;

					if (InitializePresentation.ScreenWidth < targetWidth || InitializePresentation.ScreenHeight < targetHeight)
					{
						imageWindow.Width = 500.0;
						imageWindow.Height = 580.0;
					}
					else
					{
						imageWindow.Width = targetWidth;
						imageWindow.Height = targetHeight;
					}
				}
				else
				{
					imageWindow.Width = 500.0 + imageWindow.GetMenuActualWidht();
					imageWindow.Height = 580.0;
				}

				// The position is centred using the presenter window's size, not the new window's
				// own size.
				imageWindow.Left = (InitializePresentation.ScreenWidth - presenWindow.Width) / 2.0;
				imageWindow.Top = (InitializePresentation.ScreenHeight - presenWindow.Height) / 2.0;

				imageWindow.MinWidth = 500.0 * InitializePresentation.SystemDpiScale;
				imageWindow.MinHeight = 580.0;
				// The window is maximized last, so the size and position above become its restore
				// bounds.
				imageWindow.WindowState = WindowState.Maximized;

				imageWindow.Owner = opnerWindow;
                imageWindow.UpdateLayout();
                imageWindow.Show();
            }

            return true;
        }

        /// <summary>
        /// ファイルのパスを指定し、オリジナル板書ファイルを開き、オリジナル板書エンジンを立ち上げます。
        /// </summary>
        /// <param name="targetFilePath">対象ファイルのファイルパス</param>
        /// <param name="bookSettingData">システム設定情報</param>
        /// <param name="opnerWindow">自分を呼び出したウィンドウ</param>
        /// <returns>ファイルが見つからないか、オリジナル板書エンジンを起動できなかった場合：null　それ以外：true</returns>
        public static bool? OpenSobsFile(string targetFilePath, BookSettingData bookSettingData, Window opnerWindow)
        {
            // 既に開かれていたら終了
            if (!OpenCheck(typeof(OriginalBoardWindow), opnerWindow, bookSettingData.SelectClassName, "", targetFilePath))
            {
                // An already-open board file returns null after the notice, so openFile reports
                // failure.
                MessageBoxEx.Show(
                    opnerWindow,
                    "指定したファイルは既に開かれています。",
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk,
                    MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                return null;
            }

            if (opnerWindow is MyCollectionWindow)
            {
                if (opnerWindow.Owner != null)
                {
                    opnerWindow = opnerWindow.Owner;
                }
            }

            //開いた所属してるウィンドウからさらにOwnしていないか確認
            foreach (Window window in opnerWindow.OwnedWindows)
            {
                // Same owned-window scan as in OpenPbnsFile. It finds board windows that OpenCheck
                // misses because they are not owned by the main window.
                if (window is OriginalBoardWindow && targetFilePath == ((OriginalBoardWindow)window).LoadTargetFilePath)
                {
                    window.Activate();

                    return null;
                }
            }

            //zipファイルの確認
            if (ZipFile.IsZipFile(targetFilePath))
            {
                //開く
                var sobsFile = new SobsFile(targetFilePath);
                // The archive is unpacked into the original board temporary directory, and the
                // window is built over the extracted folder. It receives false for the flag that
                // OpenPbnsFile sets to true.
                var extractPath = sobsFile.ExtractSobsData(bookSettingData.TempOriginalBoardDirectoryPath);

                //解凍に失敗したらオリジナル板書エンジンは起動出来ない
                if (string.IsNullOrEmpty(extractPath))
                {
                    MessageBoxEx.Show(
                        opnerWindow,
                        "指定したファイルを開けませんでした。",
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation,
                        MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                    return null;
                }

                var presenWindow = opnerWindow as PresenTemplateWindow;
                var imageWindow = new OriginalBoardWindow(bookSettingData, extractPath, targetFilePath, false);
                //エラーが起きなかったら
                if (!imageWindow.isError)
                {
                    imageWindow.OpenOwner = presenWindow;

                    //サイズ調整
                    imageWindow.Width = imageWindow.borderMenu.ActualWidth + imageWindow.UCChangeMenuLeft.ActualWidth + imageWindow.UCChangeMenuRight.ActualWidth + 770;
                    imageWindow.Height = imageWindow.gridBotton.ActualHeight + 580;
                    imageWindow.MinWidth = 500 * InitializePresentation.SystemDpiScale;
                    imageWindow.MinHeight = 580;
                    imageWindow.WindowState = WindowState.Maximized;

                    imageWindow.UpdateLayout();
                    imageWindow.Show();

                    return true;
                }
                else
                {
                    imageWindow.Close();
                    // On a construction failure the window is closed and false is returned, so
                    // openFile then tries the associated program.
                    return false;
                }
            }
            else
            {
                MessageBoxEx.Show(
                    opnerWindow,
                    "ファイルが壊れているか、読み込む権限がないため開くことができませんでした。",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation,
                    MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                // .sobs files must be zip archives; anything else is reported as damaged or
                // unreadable.
                return null;
            }
        }

        /// <summary>
        /// ファイルのパスを指定し、オリジナル板書ファイルを開き、
        /// 記録出力しながらオリジナル板書エンジンを立ち上げます。
        /// </summary>
        /// <param name="targetFilePath">対象ファイルのファイルパス</param>
        /// <param name="bookSettingData">システム設定情報</param>
        /// <param name="opnerWindow">自分を呼び出したウィンドウ</param>
        /// <returns>ファイルが見つからないか、オリジナル板書エンジンを起動できなかった場合：null　それ以外：true</returns>
        public static bool? OpenToSobsFile(string targetFilePath, BookSettingData bookSettingData, Window opnerWindow)
        {
            // 既に開かれていたら終了
            if (!OpenCheck(typeof(OriginalBoardWindow), opnerWindow, bookSettingData.SelectClassName, "", targetFilePath))
            {
                MessageBoxEx.Show(
                    opnerWindow,
                    "指定したファイルは既に開かれています。",
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk,
                    MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                return null;
            }

            if (opnerWindow is MyCollectionWindow)
            {
                if (opnerWindow.Owner != null)
                {
                    opnerWindow = opnerWindow.Owner;
                }
            }

            //開いた所属してるウィンドウからさらにOwnしていないか確認
            foreach (Window window in opnerWindow.OwnedWindows)
            {
                if (window is OriginalBoardWindow && targetFilePath == ((OriginalBoardWindow)window).LoadTargetFilePath)
                {
                    window.Activate();

                    return null;
                }
            }

            //既に開かれていなかったら新規でオリジナル板書Logicを読み込み
            var randomDirectoryName = createRandomNameDirecory(bookSettingData.TempOriginalBoardDirectoryPath);
            var presenWindow = opnerWindow as PresenTemplateWindow;
            // The source file is not unpacked. The board window gets a freshly created random
            // temporary directory to work in, together with the original file path.
            var imageWindow = new OriginalBoardWindow(bookSettingData, randomDirectoryName, targetFilePath, false);
            //エラーが起きなかったら
            if (!imageWindow.isError)
            {
                imageWindow.OpenOwner = presenWindow;

                //サイズ調整
                imageWindow.Width = imageWindow.borderMenu.ActualWidth + imageWindow.UCChangeMenuLeft.ActualWidth + imageWindow.UCChangeMenuRight.ActualWidth + 770;
                imageWindow.Height = imageWindow.gridBotton.ActualHeight + 580;
                imageWindow.MinWidth = 500 * InitializePresentation.SystemDpiScale;
                imageWindow.MinHeight = 580;
                imageWindow.WindowState = WindowState.Maximized;

                imageWindow.UpdateLayout();
                imageWindow.Show();

                return true;
            }
            else
            {
                imageWindow.Close();
                // false lets openFile open the document in its associated program instead.
                return false;
            }
        }

        /// <summary>
        /// ファイルのパスを指定し、Shockwaveファイルを開きます。
        /// </summary>
        /// <param name="targetFilePath">ファイルのパス</param>
        /// <param name="opnerWindow">自分を呼び出したウィンドウ</param>
        /// <returns></returns>
        public static bool? OpenDcrFile(string targetFilePath, Window opnerWindow, bool isDefaultApplication)
        {
            // 既に開かれていたら終了
            if (!OpenCheck(typeof(ShockwaveContentsWindow), opnerWindow, "", "", targetFilePath))
            {
                // No class name is passed, so the class selected in BookSettingData plays no part
                // in this duplicate check.
                MessageBoxEx.Show(
                    opnerWindow,
                    "指定したファイルは既に開かれています。",
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk,
                    MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

                return null;
            }

            //コンテンツ一覧ウィンドウで起動したか
            MessageBoxResult messageBoxResult = MessageBoxResult.Yes;
            // The prompt appears for My Collection openers, or for presentation windows in
            // default-application mode. Answering No returns false, and openFile then shows the
            // Shockwave install notice outside default-application mode or starts the associated
            // program inside it.
            if (opnerWindow is MyCollectionWindow || (opnerWindow is PresenWindow && isDefaultApplication != false))
                messageBoxResult = MessageBoxEx.Show(
                    opnerWindow,
                    "指定したファイルはオリジナル板書対応形式です。" +
                        "\n\nオリジナル板書として開きますか？" +
                        "\n\nいいえを選択するとお使いのパソコンで設定されたアプリケーションで開きます。",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");

            //目次から立ち上げる場合はされた場合はそのまま開く
            if (messageBoxResult == MessageBoxResult.Yes)
            {
                try
                {
                    var imageWindow = new ShockwaveContentsWindow(targetFilePath);
                    imageWindow.OpenOwner = opnerWindow;
                    // Ownership goes to InitializePresentation.AppClass.MainWindow rather than to
                    // the opener, while OpenOwner still records the opener.
                    imageWindow.Owner = InitializePresentation.AppClass.MainWindow;
                    imageWindow.Show();
                    imageWindow.Width = 770;
                    // Example: on a screen 1920 wide, the 770-wide window is placed at Left 575.
                    imageWindow.Left = (InitializePresentation.ScreenWidth - imageWindow.Width) / 2;
                    imageWindow.Height = imageWindow.gridBotton.ActualHeight + 580;
                    imageWindow.Top = (InitializePresentation.ScreenHeight - imageWindow.Height) / 2;
                    imageWindow.MinWidth = 500 * InitializePresentation.SystemDpiScale;
                    imageWindow.MinHeight = 580;
                }
                catch
                {
                    // Any exception while creating, showing or sizing the window returns null.
                    return null;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// ファイルのパスを指定し、stggファイルを開きます。
        /// </summary>
        /// <param name="targetFilePath">対象ファイルのファイルパス</param>
        public static bool? OpenStgFile(string targetFilePath, BookSettingData bookSettingData)
        {
            try
            {
                // Without a configured StggPath that exists, the target is opened through its file
                // association, and true is returned without checking that the target exists.
                if (string.IsNullOrEmpty(bookSettingData.StggPath) || !System.IO.File.Exists(bookSettingData.StggPath))
                {
                    var srtinfo = new ProcessStartInfo()
                    {
                        FileName = targetFilePath
                    };

                    Process.Start(srtinfo);

                    return true;
                }
                else if (!System.IO.File.Exists(targetFilePath))
                {
                    // The exception is raised here so that a missing target is reported by the
                    // same handler as Process.Start's own FileNotFoundException.
                    throw new FileNotFoundException();
                }

                // The configured application is started with the quoted target path as its only
                // argument.
                Process.Start(
                    bookSettingData.StggPath,
                    "\"" + targetFilePath + "\"");

                return true;
            }
            catch (FileNotFoundException)
            {
                MessageBoxEx.Show(
                    (Window)null,
                    "ファイルが見つからないか、アプリケーションを起動できませんでした。",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation,
                    MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");
            }
            catch (Win32Exception)
            {
                MessageBoxEx.Show(
                    (Window)null,
                    "指定されたアプリケーションを起動できませんでした。",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation,
                    MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(
                    (Window)null,
                    "不明なエラーが発生しました。\n" + ex.Message,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation,
                    MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");
            }

            // Every error path ends here with null after its message.
            return null;
        }

        /// <summary>
        /// Boolean wrapper around OpenTextView: it returns true when a window came back, and null
        /// when OpenTextView returned null or threw.
        /// </summary>
        public static bool? OpenTextViewFile(string targetFilePath, Window opnerWindow, BookSettingData bookSettingData, bool isReadOnly = false, string title = "", XmlElement contentInformation = null)
        {
            try
            {
                var isComp = OpenTextView(targetFilePath, opnerWindow, bookSettingData, isReadOnly, title, contentInformation);
                if (isComp == null)
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return true;
        }
        /// <summary>
        /// Builds the horizontal text view window. A null or empty path, an already-open text
        /// window (matched through OpenCheck by file name without extension) or any exception
        /// returns null. Otherwise the shown window is returned.
        /// </summary>
        public static TextViewWindow OpenTextView(string targetFilePath, Window opnerWindow, BookSettingData bookSettingData, bool isReadOnly = false, string title = "", XmlElement contentInformation = null)
        {
            try
            {
                if (opnerWindow is MyCollectionWindow)
                {
                    if (opnerWindow.Owner != null)
                    {
                        opnerWindow = opnerWindow.Owner;
                    }
                }

                if (!string.IsNullOrEmpty(targetFilePath))
                {
                    // 既に開かれていないか確認
                    var fileName = System.IO.Path.GetFileNameWithoutExtension(targetFilePath);
                    if (!OpenCheck(typeof(TextViewWindow), opnerWindow, bookSettingData.SelectClassName, fileName))
                    {
                        return null;
                    }

                    //Publicはプレゼンテーションの大きさに影響しないように調節
                    TextViewWindow textViewWindow = new TextViewWindow(bookSettingData, targetFilePath, isReadOnly, title, contentInformation);
                    // The text window is owned by the opener's own owner but records the opener as
                    // OpenOwner, which the sizing and centring below depend on.
                    textViewWindow.Owner = opnerWindow.Owner;
                    textViewWindow.OpenOwner = opnerWindow;

                    // The window is maximized before Show, and its size is set afterwards, so the
                    // explicit sizes act as the restored size.
                    textViewWindow.WindowState = WindowState.Maximized;

                    textViewWindow.Show();
                    if (textViewWindow.OpenOwner != null && textViewWindow.OpenOwner is PresenTemplateWindow)
                    {
                        var win                   = textViewWindow.OpenOwner as PresenTemplateWindow;
                        double targetWidth        = 770 + win.GetMenuActualWidht();
                        double slideThumbnailSize = 60 * InitializePresentation.SystemDpiScale;    // スライドサムネイルのすぐ下にテキストを表示するため、リソースの高さにスライドサムネイルのサイズを足している。

                        double targetHeight = 580 + slideThumbnailSize;

                        // Example: a menu 100 wide at DPI scale 1.0 gives 870 by 640. A screen
                        // smaller than that in either direction falls back to 500 by 580.
                        if (InitializePresentation.ScreenWidth < targetWidth || InitializePresentation.ScreenHeight < targetHeight)
                        {
                            textViewWindow.Width  = 500.0;
                            textViewWindow.Height = 580.0;
                        }
                        else
                        {
                            textViewWindow.Width  = targetWidth;
                            textViewWindow.Height = targetHeight;
                        }
                    }
                    else
                    {
                        textViewWindow.Width  = 500.0 + textViewWindow.GetMenuActualWidht();
                        textViewWindow.Height = 580.0;
                    }

                    // Centred using the opener's size rather than the text window's own size.
                    textViewWindow.Left = (InitializePresentation.ScreenWidth - textViewWindow.OpenOwner.Width) / 2.0;
                    textViewWindow.Top = (InitializePresentation.ScreenHeight - textViewWindow.OpenOwner.Height) / 2.0;
                    textViewWindow.MinWidth = 500.0 * InitializePresentation.SystemDpiScale;
                    textViewWindow.MinHeight = 580.0;
                    
                    textViewWindow.UpdateLayout();

                    return textViewWindow;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Same wrapper contract as OpenTextViewFile, applied to the vertical text window.
        /// </summary>
        public static bool? OpenTextViewVerticalFile(string targetFilePath, Window opnerWindow, BookSettingData bookSettingData, bool isReadOnly = false, string title = "")
        {
            try
            {
                var isComp = OpenTextViewVertical(targetFilePath, opnerWindow, bookSettingData, isReadOnly, title);
                if (isComp == null)
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return true;
        }
        /// <summary>
        /// Vertical counterpart of OpenTextView, with the same lookup, ownership and sizing but
        /// without content information.
        /// </summary>
        public static TextViewVerticalWindow OpenTextViewVertical(string targetFilePath, Window opnerWindow, BookSettingData bookSettingData, bool isReadOnly = false, string title = "")
        {
            try
            {
                if (opnerWindow is MyCollectionWindow)
                {
                    if (opnerWindow.Owner != null)
                    {
                        opnerWindow = opnerWindow.Owner;
                    }
                }

                if (!string.IsNullOrEmpty(targetFilePath))
                {
                    // 既に開かれていないか確認
                    var fileName = System.IO.Path.GetFileNameWithoutExtension(targetFilePath);
                    // The duplicate check passes the file name without extension as the content
                    // name and passes no path.
                    if (!OpenCheck(typeof(TextViewVerticalWindow), opnerWindow, bookSettingData.SelectClassName, fileName))
                    {
                        return null;
                    }

                    //Publicはプレゼンテーションの大きさに影響しないように調節
                    TextViewVerticalWindow textViewVerticalWindow = new TextViewVerticalWindow(bookSettingData, targetFilePath, isReadOnly, title);
                    textViewVerticalWindow.Owner = opnerWindow.Owner;
                    textViewVerticalWindow.OpenOwner = opnerWindow;

                    textViewVerticalWindow.WindowState = WindowState.Maximized;

                    textViewVerticalWindow.Show();

                    if (textViewVerticalWindow.OpenOwner != null && textViewVerticalWindow.OpenOwner is PresenTemplateWindow)
                    {
                        var win                   = textViewVerticalWindow.OpenOwner as PresenTemplateWindow;
                        double targetWidth        = 770 + win.GetMenuActualWidht();
                        double slideThumbnailSize = 60 * InitializePresentation.SystemDpiScale;    // スライドサムネイルのすぐ下にテキストを表示するため、リソースの高さにスライドサムネイルのサイズを足している。
                        double targetHeight       = 580 + slideThumbnailSize;

                        if (InitializePresentation.ScreenWidth < targetWidth || InitializePresentation.ScreenHeight < targetHeight)
                        {
                            textViewVerticalWindow.Width  = 500.0;
                            textViewVerticalWindow.Height = 580.0;
                        }
                        else
                        {
                            textViewVerticalWindow.Width  = targetWidth;
                            textViewVerticalWindow.Height = targetHeight;
                        }
                    }
                    else
                    {
                        textViewVerticalWindow.Width  = 500.0 + textViewVerticalWindow.GetMenuActualWidht();
                        textViewVerticalWindow.Height = 580.0;
                    }

                    // Uses the same centring on the opener's size as the horizontal version.
                    textViewVerticalWindow.Left = (InitializePresentation.ScreenWidth - textViewVerticalWindow.OpenOwner.Width) / 2.0;
                    textViewVerticalWindow.Top = (InitializePresentation.ScreenHeight - textViewVerticalWindow.OpenOwner.Height) / 2.0;
                    textViewVerticalWindow.MinWidth = 500.0 * InitializePresentation.SystemDpiScale;
                    textViewVerticalWindow.MinHeight = 580.0;

                    textViewVerticalWindow.UpdateLayout();

                    return textViewVerticalWindow;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// wmaのファイルを開く
        /// </summary>
        /// <param name="targetFilePath"></param>
        /// <param name="opnerWindow"></param>
        /// <param name="bookSettingData"></param>
        /// <returns></returns>
        public static bool? OpenWMAFile(string targetFilePath, Window opnerWindow, BookSettingData bookSettingData, bool isReadOnly = false, string title = "", string contentsDirectory = "", string contentsName = "", XmlElement contentInformation = null)
        {
            MediaPlayerWindow imageWindow;
            // 目次コンテンツからの起動の場合は、contentsDirectoryとcontentsNameで更新してからウィンドウを開く
            if (!string.IsNullOrEmpty(contentsName))
            {
                // When opened from the table of contents, the path is rebuilt from
                // ContentDirectoryPath, contentsDirectory and contentsName. openFile has already
                // stripped the extension from contentsName, so the rebuilt path has none.
                targetFilePath = System.IO.Path.Combine(bookSettingData.ContentDirectoryPath, contentsDirectory, contentsName);
            }

            // 新しいウィンドウを開くたびに、同じプロセスのウィンドウを閉じる
            foreach (Window window in opnerWindow.OwnedWindows)
            {
                // Only one player is kept per opener: the first MediaPlayerWindow owned by the
                // opener is closed before a new one opens.
                if (window is MediaPlayerWindow)
                {
                    imageWindow = (MediaPlayerWindow)window;

                    imageWindow.Close();
                    break;
                }
            }

            // ウィンドウを開く
            imageWindow = new MediaPlayerWindow(bookSettingData, targetFilePath, isReadOnly, title, contentsDirectory, contentsName, contentInformation);

            if (imageWindow != null)
            {
                // Unlike the Flash and text windows, the player is owned directly by the opener,
                // which lets the loop above find it on the next call.
                imageWindow.Owner = opnerWindow;

                imageWindow.Show();

                return true;
            }

            return null;
        }

        /// <summary>
        /// ファイルのパスを指定し、ブラウザコンテンツを開き、ブラウザエンジンを立ち上げます。
        /// </summary>
        /// <param name="targetFilePath">対象ファイルのファイルパス</param>
        /// <param name="bookSettingData">システム設定情報</param>
        /// <param name="opnerWindow">自分を呼び出したウィンドウ</param>
        /// <param name="title">title</param>
        /// <returns>ファイルが見つからないか、ブラウザエンジンを起動できなかった場合：null　それ以外：true</returns>
        public static bool? OpenHTML5File(string targetFilePath, BookSettingData bookSettingData, Window opnerWindow, string title = "", bool IsReadOnly = false, XmlElement targetLinkListElement = null)
        {
            bool? returnValue = null;
            object bCloseElementWindow = null;

            if (opnerWindow.Owner != null)
            {
                if (opnerWindow is MyCollectionWindow
                    || opnerWindow is OriginalBoardWindow
                    || opnerWindow is OnlyOneProblemWindow
                    || opnerWindow is FlashContentsWindow
                    || opnerWindow is Html5ContentViewWindow)
                {
                    // When the opener is one of these content windows and has an owner, the opener
                    // is kept as bCloseElementWindow and passed to the new viewer, and its owner
                    // takes over as the opener.
                    bCloseElementWindow = opnerWindow;
                    opnerWindow = opnerWindow.Owner;
                }
            }

            //開いた所属してるウィンドウからさらにOwnしていないか確認
            foreach (Window window in opnerWindow.OwnedWindows)
            {
                // Duplicates are matched by exact Html5FilePath among the opener's owned windows.
                // The existing window is activated and null is returned, so openFile reports
                // false.
                if (window is Html5ContentViewWindow && targetFilePath == ((Html5ContentViewWindow)window).Html5FilePath)
                {
                    window.Activate();
                    return returnValue;
                }
            }

            // The cast is to PresenWindow, not PresenTemplateWindow, so for any other opener the
            // viewer is created and owned with a null presenter.
            var presenWindow = opnerWindow as PresenWindow;
            var imageWindow = new Html5ContentViewWindow(presenWindow, bookSettingData, targetFilePath, bCloseElementWindow, title, IsReadOnly, targetLinkListElement);
            if (imageWindow.isError)
            {
                imageWindow.Close();
                // A construction error closes the viewer and returns false, letting openFile try
                // the associated program.
                return false;
            }

            imageWindow.OpenOwner = presenWindow;
            imageWindow.Owner = presenWindow;

            //サイズ調整
            imageWindow.Width = imageWindow.borderMenu.ActualWidth + 770;
            // Only borderMenu is added to 770 here, unlike the board windows, which also add both
            // change-menu widths. These sizes apply once the window is restored from the maximized
            // state set below.
            imageWindow.Height = imageWindow.gridBotton.ActualHeight + 580;
            imageWindow.MinWidth = 500 * InitializePresentation.SystemDpiScale;
            imageWindow.MinHeight = 580;
            imageWindow.WindowState = WindowState.Maximized;

            imageWindow.UpdateLayout();
            imageWindow.Show();
            return true;
        }

        /// <summary>
        /// ファイルのパスを指定し、ブラウザコンテンツを開き、ブラウザエンジンを立ち上げます。
        /// </summary>
        /// <param name="targetFilePath">対象ファイルのファイルパス</param>
        /// <param name="bookSettingData">システム設定情報</param>
        /// <param name="opnerWindow">自分を呼び出したウィンドウ</param>
        /// <param name="title">title</param>
        /// <returns>ファイルが見つからないか、ブラウザエンジンを起動できなかった場合：null　それ以外：true</returns>
        public static bool? OpenSimpleHTMLFile(string targetFilePath, BookSettingData bookSettingData, Window opnerWindow, bool isTextView, string title = "", bool isReadOnly = false, bool isMaterial = false)
        {
            // returnValue stays null and is returned only when an existing window is reactivated.
            bool? returnValue = null;

            if (opnerWindow.Owner != null)
            {
                if (opnerWindow is MyCollectionWindow
                    || opnerWindow is OriginalBoardWindow
                    || opnerWindow is OnlyOneProblemWindow)
                {
                    // Fewer opener types are redirected here than in OpenHTML5File, and the
                    // original opener is not passed to the new window.
                    opnerWindow = opnerWindow.Owner;
                }
            }

            //開いた所属してるウィンドウからさらにOwnしていないか確認
            foreach (Window window in opnerWindow.OwnedWindows)
            {
                // Duplicates are matched on ContentsPath within the opener's owned windows.
                if (window is HTMLContentsWindow && targetFilePath == ((HTMLContentsWindow)window).ContentsPath)
                {
                    window.Activate();
                    return returnValue;
                }
            }



            var presenWindow = opnerWindow as PresenTemplateWindow;
            // No isError check is made here, and only minimum sizes are set before maximizing.
            var imageWindow = new HTMLContentsWindow(presenWindow, bookSettingData, targetFilePath, isTextView, title, isReadOnly, isMaterial);

            imageWindow.OpenOwner = presenWindow;
            imageWindow.Owner = presenWindow;

            //サイズ調整
            imageWindow.MinWidth = 500 * InitializePresentation.SystemDpiScale;
            imageWindow.MinHeight = 580;
            imageWindow.WindowState = WindowState.Maximized;

            imageWindow.UpdateLayout();
            imageWindow.Show();
            return true;
        }
        

        /// <summary>
        /// ファイルのパスを指定し、STPGファイル、または関連するファイルを開きます。
        /// </summary>
        /// <param name="targetFilePath">対象ファイルのファイルパス</param>
        /// <param name="bookSettingData">システム設定情報</param>
        /// <param name="opnerWindow">自分を呼び出したウィンドウ</param>
        /// <param name="IsReadOnly">読み取り専用か</param>
        /// <param name="ContentName">コンテンツ名</param>
        /// <returns></returns>
        public static bool? OpenStpgFile(string targetFilePath, BookSettingData bookSettingData, Window opnerWindow, bool IsReadOnly = false, string ContentName = null)
        {
            // 既に開かれていたら終了
            if (!OpenCheck(typeof(OnlyOneProblemWindow), opnerWindow, bookSettingData.SelectClassName, "", targetFilePath))
            {
                // An already-open problem file returns null with no message. OpenCheck matches it
                // by selected class name and file path.
                return null;
            }

            if (opnerWindow is MyCollectionWindow)
            {
                if (opnerWindow.Owner != null)
                {
                    opnerWindow = opnerWindow.Owner;
                }
            }

            var presenWindow = opnerWindow as PresenTemplateWindow;
            // The problem window is built directly over the file; IsReadOnly and ContentName are
            // passed through to it.
            var imageWindow = new OnlyOneProblemWindow(bookSettingData, targetFilePath, "", null, IsReadOnly, false, ContentName);
            //エラーが起きなかったら
            if (!imageWindow.isError)
            {
                imageWindow.OpenOwner = presenWindow;

                //サイズ調整
                imageWindow.Width = imageWindow.borderMenu.ActualWidth + imageWindow.UCChangeMenuLeft.ActualWidth + imageWindow.UCChangeMenuRight.ActualWidth + 770;
                imageWindow.Height = imageWindow.gridBotton.ActualHeight + 580;
                imageWindow.MinWidth = 500 * InitializePresentation.SystemDpiScale;
                // MinHeight is 660 here, 80 more than the 580 that the other windows use.
                imageWindow.MinHeight = 660;
                imageWindow.WindowState = WindowState.Maximized;

                imageWindow.UpdateLayout();
                imageWindow.Show();
                return true;
            }

            imageWindow.Close();
            return false;
        }

		/// <summary>
		/// Html5のContentsファイルかを確認する
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public static bool IsDorlaniaHtml5File(string filePath)
		{
			bool bRegist = false;

			try
			{
				// The file must sit under the Data folder two levels above the executable
				// directory. The test is a case-insensitive IndexOf == 0, so only paths that begin
				// with that folder path are read at all.
				string checkPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, new[] { InitializePresentation.ExePath, "../../Data" });
				if (filePath.ToLower().IndexOf(checkPath.ToLower()) == 0)
				{
					using (var sr = new StreamReader(filePath))
					{
						string tmpString = string.Empty;
						string strAllText = string.Empty;

						// Lines are read until the end of the file or until a doctype line is
						// found. Example: "<!DOCTYPE html>" loses its space to become
						// "<!DOCTYPEhtml>", which in lower case equals "<!doctypehtml>".
						// Full-width spaces are removed as well.
						while (sr.Peek() > -1)
						{
							tmpString = sr.ReadLine();
							strAllText = strAllText + tmpString + Environment.NewLine;

							tmpString = tmpString.Replace(" ", "");
							tmpString = tmpString.Replace("　", "");
							tmpString = tmpString.TrimEnd(Environment.NewLine.ToCharArray());

							if(tmpString.ToLower() == "<!doctypehtml>")
							{
								bRegist = true;
								break;
							}
						}
					}
				}
			}
			catch
			{
				// Any read error, including a file that cannot be opened, yields false.
				bRegist = false;
			}

			return bRegist;
		}

		/// <summary>
		/// フォルダが存在するか確認する
		/// </summary>
		/// <param name="FolderPath"></param>
		/// <param name="FilePath"></param>
		/// <returns></returns>
		public static bool IsFilePlacedUnderFolder(string FolderPath, string FilePath)
		{
			bool bReturn = false;

			try
			{
				string strFileName = string.Format(@"{0}", FilePath);
				// Trailing slashes are trimmed and one backslash is appended, so "C:\Data/" and
				// "C:\Data" both become "C:\Data\". This stops "C:\DataX\a.txt" from matching as a
				// prefix.
				string strFolderName = string.Format(@"{0}\", FolderPath.TrimEnd(new Char[] { '/', '\\' }));

				if (System.IO.Directory.Exists(strFolderName) && System.IO.File.Exists(strFileName))
				{
					// Both the folder and the file must exist. Containment is a case-insensitive
					// prefix match on the strings, with no resolution of ".." segments or mixed
					// separators.
					bReturn = (strFileName.ToLower().IndexOf(strFolderName.ToLower()) == 0);
				}
			}
			catch
			{
				bReturn = false;
			}

			return bReturn;
		}

		#region ファイルディレクトリ操作

		/// <summary>
		/// ディレクトリを作成する（既に存在する場合は削除してから作成する）
		/// </summary>
		/// <param name="outputDirectory">作成するディレクトリのパス</param>
		/// <returns>作成できた場合はtrue</returns>
		private static bool directoryCreate(string outputDirectory)
		{
			try
			{
				if (System.IO.Directory.Exists(outputDirectory))
				{
					System.IO.DirectoryInfo org_dirs = new System.IO.DirectoryInfo(outputDirectory);

					// An existing directory is removed first through Directory.DeleteDirectory, so
					// a true result means the directory was newly created.
					Directory.DeleteDirectory(org_dirs, false);
				}

				System.IO.Directory.CreateDirectory(outputDirectory);

			}
			catch
			{
				// Any exception while deleting or creating yields false.
				return false;
			}

			return true;
		}

		/// <summary>
		/// 任意のファイル名のディレクトリを生成する
		/// </summary>
		/// <param name="targetDirectory">プレフィックスとなるディレクトリ</param>
		/// <returns>生成したディレクトリのパス名</returns>
		private static string createRandomNameDirecory(string targetDirectory)
		{
			// GetRandomFileName supplies a random name, which is joined under targetDirectory.
			var randomPath = System.IO.Path.GetRandomFileName();
			var outputDir = System.IO.Path.Combine(targetDirectory, randomPath);

			if (System.IO.Directory.Exists(outputDir))
			{
				// One retry is made if the first name already exists. A second collision returns
				// null instead of looping.
				randomPath = System.IO.Path.GetRandomFileName();
				outputDir = System.IO.Path.Combine(targetDirectory, randomPath);

				if (System.IO.Directory.Exists(outputDir))
				{
					return null;
				}
			}

			if (!directoryCreate(outputDir))
			{
				// A creation failure also returns null, which OpenPbnsFile and OpenToSobsFile pass
				// on to the board window.
				return null;
			}

			return outputDir;
		}

		#endregion

		/// <summary>
		/// 開かれているエレメントなのかチェックを行います(false = 開いている)
		/// </summary>
		/// <param name="openWindow">開くエレメント</param>
		/// <param name="ownerWindow">開くエレメントの親判定を行うなら設定する</param>
		/// <param name="selectedClassName">選択されているクラス名</param>
		/// <param name="contentName">開くエレメントがコンテンツの場合はその名称</param>
		/// <param name="loadFilePath">開くエレメントがファイルならそのパス</param>
        /// <param name="windowSizehange">開いている場合にウィンドウのサイズを変更するかどうか</param>
		/// <returns>開かれている場合 => false / 開かれていない場合 => true</returns>
		public static bool OpenCheck(Type openWindow, Window ownerWindow, string selectedClassName = "", string contentName = "", string loadFilePath = "", bool windowSizehange = true)
        {
            // Only windows owned directly by Application.Current.MainWindow are searched. A
            // missing main window with a non-null owner is reported as already open (false), which
            // makes callers skip opening.
            var mainWindow = Application.Current.MainWindow;
            if (mainWindow == null && ownerWindow != null)
                return false;

            //開かれているかのチェック
            foreach (Window window in mainWindow.OwnedWindows)
            {
				// The type must match exactly; a subclass window is considered only when
				// openWindow itself is that subclass.
				if (window.GetType() == openWindow)
				{
					if (openWindow == typeof(FlashContentsWindow) || openWindow.IsSubclassOf(typeof(FlashContentsWindow)))
					{
						var flashContentsWindow = window as FlashContentsWindow;

						if (flashContentsWindow == null)
							continue;

						// With a content name, Flash windows match on ContentsName and the
						// selected class. Without one, they match on ContentsPath and the selected
						// class.
						if (!string.IsNullOrEmpty(contentName))
						{

							// 未分類コンテンツの場合、デフォルトサムネイルのペアのSWFファイルが重複して起動される場合があるので、パスで判別する。
							if (flashContentsWindow.ContentsName == contentName && flashContentsWindow.BookSettingData.SelectClassName == selectedClassName)
							{
								setWindowActive(flashContentsWindow, windowSizehange);

								return false;
							}
							else
							{
								continue;
							}
						}
						else
						{
							if (flashContentsWindow.ContentsPath == loadFilePath && flashContentsWindow.BookSettingData.SelectClassName == selectedClassName)
							{
								setWindowActive(flashContentsWindow, windowSizehange);

								return false;
							}
							else
							{
								continue;
							}
						}
					}
					else if (openWindow == typeof(PrinTImageWindow) || openWindow.IsSubclassOf(typeof(PrinTImageWindow)))
					{
						var printImageWindow = window as PrinTImageWindow;
						if (printImageWindow == null)
							continue;

						string fileExt = System.IO.Path.GetExtension(printImageWindow.LoadSprFilePath);

						// A .sprx print window counts as a duplicate only when it was opened from
						// the same owner. Other print files match by path alone, whichever window
						// opened them.
						if (string.Compare(fileExt, ".sprx", true) == 0)
						{
							if (printImageWindow.LoadSprFilePath == loadFilePath && printImageWindow.OpenOwner == ownerWindow)
							{
								setWindowActive(printImageWindow, windowSizehange);

								return false;
							}
							else
							{
								continue;
							}
						}
						else
						{
							if (printImageWindow.LoadSprFilePath == loadFilePath)
							{
								setWindowActive(printImageWindow, windowSizehange);

								return false;
							}
						}
					}
					else if (openWindow == typeof(OriginalBoardWindow))
					{
						var originalWindow = window as OriginalBoardWindow;
						if (originalWindow == null)
							continue;

						// Original board windows match by exact file path, regardless of the
						// selected class.
						if (originalWindow.LoadTargetFilePath == loadFilePath)
                        {
							setWindowActive(originalWindow, windowSizehange);

							return false;
						}
						else
                        {
							continue;
                        }
					}
					else if (openWindow == typeof(NoteWindow))
					{
						var noteWindow = window as NoteWindow;
						if (noteWindow == null)
							continue;

						// A note window is unique per selected class; no path is compared.
						if (noteWindow.BookSettingData.SelectClassName == selectedClassName)
						{
							setWindowActive(noteWindow, windowSizehange);

							return false;
						}
					}
                    else if(openWindow.IsSubclassOf(typeof(ReadOnlyContentWindow)))
                    {
                        // ReadOnlyContentWindow subclasses match only when both TargetFilePath and
                        // OpenOwner are the same.
                        var readonlyContentWindow = window as ReadOnlyContentWindow;
                        if (readonlyContentWindow == null)
                            continue;

                        if(readonlyContentWindow.TargetFilePath == loadFilePath && readonlyContentWindow.OpenOwner == ownerWindow)
                        {
							setWindowActive(readonlyContentWindow, windowSizehange);

							return false;
                        }
						else
						{
							continue;
						}
					}
					else if (openWindow == typeof(Html5ContentViewWindow))
                    {
						var html5contentWindow = window as Html5ContentViewWindow;
                        if (html5contentWindow == null)
                            continue;

                        // Any HTML5 viewer for the same selected class counts as already open; the
                        // path is not compared here.
                        if (html5contentWindow.bookSettingData.SelectClassName == selectedClassName)
                        {
							setWindowActive(html5contentWindow, windowSizehange);

							return false;
                        }
                    }
					else if (openWindow == typeof(HTMLContentsWindow))
					{
						var html5contentWindow = window as HTMLContentsWindow;
                        //開かれているウインドが同じのContentsPathとSelectClassNameを比較する
						if (html5contentWindow != null && html5contentWindow.ContentsPath == loadFilePath && html5contentWindow.BookSettingData.SelectClassName == selectedClassName)
						{
							setWindowActive(html5contentWindow, windowSizehange);

							return false;
						}
					}
					else if (openWindow == typeof(OnlyOneProblemWindow))
					{
						var onlyOneProblemWindow = window as OnlyOneProblemWindow;
						if (onlyOneProblemWindow != null)
						{
							// 開かれているウインドが同じのContentsPathとSelectClassNameを比較する
							if (onlyOneProblemWindow.BookSettingData.SelectClassName == selectedClassName && loadFilePath == onlyOneProblemWindow.LoadImageFilePath)
							{
								setWindowActive(onlyOneProblemWindow, windowSizehange);

								return false;
							}
						}
					}
				}
            }
            // true means no matching window was found, so the caller may create one.
            return true;
        }

        /// <summary>
        /// Sets Topmost briefly so the activated window comes in front of other windows, then
        /// clears it so the window does not stay above them. Maximizing is optional.
        /// </summary>
        private static void setWindowActive(Window target, bool windowSizehange)
        {
            target.Topmost = true;
            target.Activate();
            if (windowSizehange) target.WindowState = WindowState.Maximized;
            target.Topmost = false;
        }

        /// <summary>
        /// Returns the first substitute that exists beside a .swf file, checking .jpg, then .png,
        /// then .stpg. Example: "D:\c\movie.swf" checks "D:\c\movie_swf.jpg", then
        /// "D:\c\movie_swf.png", then "D:\c\movie_swf.stpg". A non-.swf path, or no substitute,
        /// returns null.
        /// </summary>
        public static string CheckSwfConvertFile(string content_file_path)
        {
            var ext = System.IO.Path.GetExtension(content_file_path);
            if (!string.IsNullOrEmpty(ext))
            {
                // Lower-casing lets ".SWF" qualify; a path with no extension gives an empty ext
                // and returns null.
                ext = ext.ToLower();
            }

            if (ext != ".swf")
            {
                return null;
            }

            var dir = System.IO.Path.GetDirectoryName(content_file_path);
            var nameNoExt = System.IO.Path.GetFileNameWithoutExtension(content_file_path);

            var _file_path = dir + @"\" + nameNoExt + "_swf.jpg";
            if (System.IO.File.Exists(_file_path))
            {
                return _file_path;
            }

            _file_path = dir + @"\" + nameNoExt + "_swf.png";
            if (System.IO.File.Exists(_file_path))
            {
                return _file_path;
            }

            _file_path = dir + @"\" + nameNoExt + "_swf.stpg";
            if (System.IO.File.Exists(_file_path))
            {
                return _file_path;
            }

            return null;
        }
    }
}
