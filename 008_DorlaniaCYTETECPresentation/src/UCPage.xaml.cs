/*
 * Hosts a Flash-based page viewer for one book folder. Setting DataPath clears the previous
 * temporary folder, resolves the archive and configuration paths, loads the index document, builds
 * a per-install temporary folder, and creates the Flash control once. MovePage with a spread
 * number finds that spread's pages in FileListDocument, extracts them to the temporary folder,
 * loads the page's link and print XML, and hands everything to Flash. It then raises
 * ExpandTreeItem and MovePageSucceed. Calls from Flash arrive in fProxy_ExternalInterfaceCall,
 * which routes link clicks and load completion to events and, in emulation mode, shows the first
 * spread once Flash reports it is ready.
 */
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Common.FlashLoader.Book;
using Dorlania.CYTETEC.Common.Object;
using Dorlania.CYTETEC.Common.Reflection;
using Dorlania.CYTETEC.Common.Shockwave;
using Dorlania.CYTETEC.Common.Xml;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Linq;
using IOUtility = Dorlania.CYTETEC.Common.IO.Path;
using Page = Dorlania.CYTETEC.Common.FlashLoader.Book.Page;
using Version = Dorlania.CYTETEC.Common.Shockwave.Version;
using Xml = Dorlania.CYTETEC.Common.Xml;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCPage.xaml の相互作用ロジック
    /// </summary>
    public partial class UCPage : UserControl, IDisposable
    {
        //ページが移動した場合
        public event EventHandler MovePageSucceed;

        //リンクをクリックされた場合
        public event ClickLinkEventHandler ClickLink;

        //データロードした場合
        public event EventHandler DataLoaded;

        //リンクの拡大を行った場合
        public event ZoomEventHandler ZoomLinkSucceed;

        //部分拡大を行った場合
        public event ZoomEventHandler ZoomInPartSucceed;

        //現在表示されているページ情報
        public int NowPage { get; private set; }

        //現在の見開き番号
        public int NowNo { get; private set; }

        //リンクがあるかどうか
        public bool ExistLinkData { get; private set; }

        //ファイルリスト
        public System.EventHandler ExpandTreeItem;

        //現在のページのリンク情報
        private XmlDocument nowPageLinkXmlDoc;

        //印刷情報
        public XDocument PrintListDocument;

        //電子書籍パス
        private string dataPath;

        //ファイルが存在しているかどうか
        private bool isExistIndexDataPath = false;

        //目次ファイル
        public XDocument FileListDocument;

        //紙面の一時展開先
        private string tempPaperPath;

        //フラッシュコンポーネント
        internal UCFlashControl uCFlashControl;

        public string DataPath
        {
            get
            {
                return dataPath;
            }
            set
            {
                //前回のテンポラリ削除
                if (!string.IsNullOrEmpty(this.tempPaperPath))
                {
                    //更新ファイル作成のために1つ上のディレクトリを削除する
                    string parentPath = new DirectoryInfo(this.tempPaperPath).Parent.FullName;
                    // The parent of the old temporary folder is deleted with all its contents. A
                    // failure is only shown in a message box, and the setter carries on.
                    if (Directory.Exists(parentPath))
                    {
                        try
                        {
                            //古いデータ削除
                            Directory.Delete(parentPath, true);
                        }
                        catch (Exception cte)
                        {
                            MessageBox.Show(cte.Message, Properties.Resources.APPLICATION_NAME);
                        }
                    }
                }

                //起動パス
                this.dataPath = value;

                //画像データ
                this.PaperDataPath = Path.Combine(value, ConstMembers.SystemDefaultValueList.BookData);

                //設定ファイル
                this.PaperImageConfigPath = Path.Combine(value, ConstMembers.SystemDefaultValueList.PaperImageConfigFile);
                //設定ファイルの存在チェック
                if (!File.Exists(this.PaperImageConfigPath))
                {
                    // PaperImageDataPath stays null unless both the configuration file and the
                    // image archive exist. Its value sets EmulationExecutionMode only when the
                    // Flash control is first created, so later DataPath changes do not switch the
                    // mode.
                    this.PaperImageDataPath = null;
                }
                else
                {
                    this.PaperImageDataPath = Path.Combine(value, ConstMembers.SystemDefaultValueList.PaperImageData);
                    //画像データの存在チェック
                    if (!File.Exists(this.PaperImageDataPath))
                    {
                        this.PaperImageDataPath = null;
                    }
                }

                //目次
                this.FileListPath = Path.Combine(value, ConstMembers.SystemDefaultValueList.BookFile);

                this.PrintListDocument = null;

                //実行ファイルのパス取得
                DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetEntryAssemblyLocation()));
                // Example: for an exe in C:\App\Viewer\bin, di.Name is "bin", gbookProductName is
                // C:\App, and the book path is made relative to C:\App\Data.
                string gbookProductName = di.Parent.Parent.FullName;
                string bookdatadirectoryName = getBookDirectoryName(value, Path.Combine(gbookProductName, ConstMembers.SystemDefaultValueList.Data));
                if (!string.IsNullOrEmpty(gbookProductName))
                {
                    string addPath = IOUtility.CombinePath(false, gbookProductName, di.Name);
                    //フォルダ名を加工する
                    addPath = addPath.Replace(":", "");
                    // '_' is doubled and '-' becomes "-_" before '\' turns into '-', so original
                    // hyphens stay distinct from separators. Escaping '-' after the separator
                    // replacement would also escape the new separators. Example: C:\My_App\bin
                    // becomes C-MY__APP-BIN.
                    addPath = addPath.Replace("_", "__");
                    addPath = addPath.Replace("-", "-_");
                    addPath = addPath.Replace("\\", "-");
                    //上記処理にて大文字小文字が混じることがあり得るので最後に大文字に変更する
                    addPath = addPath.ToUpper();
                    //一時ファイルの作成（起動元を考慮する）
                    this.tempPaperPath = Path.Combine(Path.GetTempPath(), "DORLANIA", addPath, ConstMembers.SystemDefaultValueList.TempPaperDirectoryName, bookdatadirectoryName);
                    // The folder is %TEMP%\DORLANIA\<encoded install path>\Paper\<book path
                    // relative to Data>, so each install and each book gets its own folder.
                    if (!Directory.Exists(this.tempPaperPath))
                    {
                        Directory.CreateDirectory(tempPaperPath);
                    }
                }

                //　フラッシュコンポーネントが作られてなかったら作成する。
                if (this.uCFlashControl == null)
                {
                    this.uCFlashControl = new UCFlashControl();
                    // The mode is set from the paths resolved above, so the control is created
                    // only after they are set.
                    this.uCFlashControl.EmulationExecutionMode = (this.PaperImageDataPath != null);
                    this.grid.Children.Add(this.uCFlashControl);
                    NowPage = 0;

                    // The handler is attached before LoadLoader, so calls that Flash makes while
                    // loading are received.
                    this.uCFlashControl.FlashEvent += new UCFlashControl.FlashEventHandler(fProxy_ExternalInterfaceCall);
                    if (!this.uCFlashControl.LoadLoader(false))
                    {
                        // A failed LoadLoader throws out of the DataPath setter.
                        throw new Exception();
                    }

                    //疑似起動モードの場合初期化はフラッシュ側の初期化処理完了後に行う
                    if (!this.uCFlashControl.EmulationExecutionMode)
                    {
                        // In normal mode the loader is initialized here. In emulation mode this
                        // waits for FlashLoadComplete.
                        this.uCFlashControl.CallFunction("InitializeLoader", 0);
                    }
                }
            }
        }

        //フラッシュ読み込みファイル
        public string PaperDataPath { get; set; }
        public string PaperImageDataPath { get; set; }
        public string PaperImageConfigPath { get; set; }

        //目次データ
        private string fileListPath;
        public string FileListPath
        {
            get
            {
                return fileListPath;
            }
            set
            {
                fileListPath = value;
                this.isExistIndexDataPath = File.Exists(value);

                // When the file is missing, FileListDocument keeps its previous value, but
                // MovePage refuses to run because isExistIndexDataPath is false.
                if (this.isExistIndexDataPath)
                {
                    //目次ファイル
                    this.FileListDocument = new XDocument();
                    this.FileListDocument = XDocument.Load(value);
                }
            }
        }

        //次に開くページの番号
        public int NextMovePage = -1;

        public UCPage()
        {
            try
            {
                InitializeComponent();

                //Flash(AxShockwaveFlash)が入ってるか確認(初回実行時にはFlashの起動ダイアログを表示します)
                Version.CheckAxFlashVersion(ConstMembers.NecsesaryVersion.Flash);
            }
            catch (Exception cte)
            {
                // Errors from initialization or from the version check are only shown, and the
                // control is still constructed.
                MessageBox.Show(cte.Message, Properties.Resources.APPLICATION_NAME);
            }
        }

        /// <summary>
        /// Flashからの関数呼び出し
        /// </summary>
        private void fProxy_ExternalInterfaceCall(object sender, FlashEventArgs e)
        {
            // Null arguments are rejected before FunctionName is examined.
            if (e.Arguments == null)
            {
                MessageBox.Show("Flashから不正な値を受け取りました", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            try
            {
                // Unknown function names are ignored. Any exception in a branch is caught and
                // reported with one generic message, including a bad argument cast or an exception
                // thrown by a subscriber.
                switch (e.FunctionName)
                {
                    case "ClickLinkData":
                        this.clickLinkData((object[])e.Arguments);
                        break;
                    case "DataLoadComplete":
                        this.flashDataLoadComplete((bool)((object[])e.Arguments)[0]);
                        break;
                    case "SuccessZoomLink":
                        if (this.ZoomLinkSucceed != null)
                        {
                            this.ZoomLinkSucceed();
                        }
                        break;
                    case "SuccessZoomInPart":
                        if (this.ZoomInPartSucceed != null)
                        {
                            this.ZoomInPartSucceed();
                        }
                        break;
                    case "FlashLoadComplete":
                        //疑似起動モードの場合、最初に表示を行う
                        if (this.uCFlashControl.EmulationExecutionMode)
                        {

                            this.uCFlashControl.CallFunction("InitializeLoader", 0);

                            // NextMovePage lets a caller request a spread before Flash is ready.
                            // It is used once and then reset to -1. Without a request, spread 1 is
                            // shown.
                            if (this.NextMovePage != -1)
                            {
                                this.MovePage(this.NextMovePage);
                                this.NextMovePage = -1;
                            }
                            else
                            {
                                this.MovePage(1);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                MessageBox.Show("エラーが発生しました。\n\nFlashとの連携に失敗しました。", Properties.Resources.APPLICATION_NAME);
            }
        }

        /// <summary>
        /// Flashがデータを読み込み完了した
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private object flashDataLoadComplete(bool p)
        {
            // DataLoaded is invoked without a null check, so a subscriber must be attached before
            // Flash finishes loading.
            this.DataLoaded(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// リンクデータクリック時のクリック情報
        /// </summary>
        private object clickLinkData(object[] sendData)
        {
            // sendData[0] is the link id as text. An empty id returns false without a message.
            if (string.IsNullOrEmpty(sendData[0].ToString()))
            {
                return false;
            }
            try
            {
                int id = 0;
                if (!int.TryParse(sendData[0].ToString(), out id))
                {
                    MessageBox.Show("リンクデータがおかしい可能性があります。", Properties.Resources.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }


                // Example: id 3 gives /links/link[@id =3], which is searched in the current page's
                // link document.
                string linkNoStr = "/links/link[@id =" + id.ToString() + "]";
                XmlElement element = Xml.Element.SearchXml(this.nowPageLinkXmlDoc.DocumentElement, linkNoStr);
                if (element == null)
                {
                    MessageBox.Show("リンクデータがおかしい可能性があります。", Properties.Resources.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
                // The text of the link's data child is passed to ClickLink. Empty text counts as
                // success and raises no event.
                string link = element.SelectSingleNode("data").InnerText;
                if (string.IsNullOrEmpty(link))
                {
                    return true;
                }
                this.ClickLink(link);

            }
            catch (Exception e)
            {
                MessageBox.Show("不明なエラーが発生しました。\n" + e.Message, Properties.Resources.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// ページ更新
        /// </summary>
        /// <param name="nextSpreadNo">移動先の見開き番号</param>
        /// <param name="binding">リストの色変え処理を行うかどうか</param>
        /// <returns></returns>
        public bool MovePage(int nextSpreadNo = 0, bool binding = true)
        {
            if (this.uCFlashControl == null)
            {
                return false;
            }

            // These two values are cleared before the index check, so a move that fails early
            // still clears them.
            this.PrintListDocument = null;
            this.ExistLinkData = false;

            if (!this.isExistIndexDataPath)
            {
                return false;
            }

            bool isComplete = false;

            string leftPath = "";
            string rightPath = "";
            int leftPageno = 0;
            int rightPageno = 0;
            if (nextSpreadNo == 0)
            {
                // 0, the default, is not a valid spread number, and the method returns false.
                return false;
            }
            //↓↓スタンドアローンデータ取得処理↓↓
            isComplete = Page.GetPageData(FileListDocument, ref leftPath, ref leftPageno, ref rightPath, ref rightPageno, nextSpreadNo);

            //ページ情報取得失敗したらリターン
            if (isComplete)
            {
                // Example: a spread with left page 0 and right page 1 gives NowPage 1. Otherwise
                // the left number wins.
                if (leftPageno != 0)
                {
                    //左ページが有る場合は常に左ページ番号を設定
                    NowPage = leftPageno;
                }
                else
                {
                    //無い場合は右ページ番号を保存
                    NowPage = rightPageno;
                }
            }
            else
            {
                MessageBox.Show("目次データがおかしい可能性があります。\nデータを確認をしてください", Properties.Resources.APPLICATION_NAME);
                return false;
            }

            //ファイル取得
            if (this.uCFlashControl.EmulationExecutionMode && this.PaperImageDataPath != null)
            {
                // Emulation mode reads from the image archive and normal mode from the book
                // archive. Both extract into tempPaperPath, and leftPath and rightPath are passed
                // by ref and replaced by the call.
                isComplete = Page.CreatePagePath(this.PaperImageDataPath, tempPaperPath, ref leftPath, ref rightPath);
            }
            else
            {
                isComplete = Page.CreatePagePath(this.PaperDataPath, tempPaperPath, ref leftPath, ref rightPath);
            }
            if (!isComplete)
            {
                return false;
            }


            this.nowPageLinkXmlDoc = new XmlDocument();

            //↓↓スタンドアローンデータ取得処理↓↓
            string linkXmlPath = IOUtility.CombinePath(true, this.DataPath, "link\\PrintCreator\\Link" + leftPageno.ToString() + ".xml");
            string printXmlPath = IOUtility.CombinePath(true, this.DataPath, "print\\page" + leftPageno.ToString() + ".xml");
            //印刷情報があったら取得する
            if (!string.IsNullOrEmpty(printXmlPath))
            {
                PrintListDocument = XDocument.Load(printXmlPath);
            }
            //リンクデータがあったらリンクデータ取得する
            if (!string.IsNullOrEmpty(linkXmlPath))
            {
                this.nowPageLinkXmlDoc = new XmlDocument();
                this.nowPageLinkXmlDoc.Load(linkXmlPath);
            }
            //存在しなければnull
            else
            {
                this.nowPageLinkXmlDoc = null;
            }


            //リンクがあるかどうか
            if (this.nowPageLinkXmlDoc != null
                && this.nowPageLinkXmlDoc.DocumentElement != null
                && this.nowPageLinkXmlDoc.DocumentElement.HasChildNodes)
            {
                // Links count as present only when the document has a root element with child
                // nodes.
                this.ExistLinkData = true;
            }


            try
            {
                //データバージョンの設定
                bool isOldVersion = true;
                // If the index or book element is missing from the list document, the resulting
                // exception reaches the catch below, which shows it and returns false.
                var bookNode = FileListDocument.Element("index").Element("book");
                if(bookNode != null)
                {
                    var dataVersionAttibytes = bookNode.Attribute("dataversion");
                    if(dataVersionAttibytes != null)
                    {
                        try
                        {
                            // isOldVersion ends false when the book node has no dataversion
                            // attribute or when the value is below 1, as with "0.5". It stays true
                            // when the book node is missing, when the value is 1 or more, or when
                            // the value does not parse.
                            if(double.Parse(dataVersionAttibytes.Value) < 1)
                            {
                                isOldVersion = false;
                            }
                        }
                        catch { }
                    }
                    else
                    {
                        isOldVersion = false;
                    }
                }

                int sjisRightPagesLength = 0;
                this.uCFlashControl.LoadPage(
                    this.nowPageLinkXmlDoc,
                    leftPath, rightPath,
                    leftPageno,
                    ref sjisRightPagesLength,
                    isOldVersion,
                    "", "", "fit");
            }
            catch (Exception cte)
            {
                MessageBox.Show(cte.Message, Properties.Resources.APPLICATION_NAME);
                return false;
            }

            // indexWindow_ItemSelected passes false because the tree already shows the clicked
            // item. Otherwise ExpandTreeItem receives int[] { left, right }, the shape
            // UCIndex.SelectTreeItem expects.
            if (binding)
            {
                //指定のページへ移動（ここでTreeNodeをクリックしていく）
                this.ExpandTreeItem(new int[] { leftPageno, rightPageno }, EventArgs.Empty);
            }

            //現在の見開き番号を保存する
            this.NowNo = nextSpreadNo;

            //ページが移動した場合
            this.MovePageSucceed(this, EventArgs.Empty);
            // NowNo is updated only after Flash has accepted the page, and MovePageSucceed fires
            // last.
            return true;
        }

        /// <summary>
        /// 目次のクリック処理
        /// </summary>
        public void indexWindow_ItemSelected(object sender, EventArgs e)
        {
            if (sender is TreeViewItem)
            {
                if (((TreeViewItem)sender).Header is XmlElement xmlEle)
                {
                    // The pageno attribute of the clicked element is converted to a spread number.
                    // A result of 0 means no spread holds that page, and nothing moves.
                    if (int.TryParse(xmlEle.GetAttribute("pageno"), out int pageNo))
                    {
                        //ここでﾍﾟｰｼﾞ情報を得る
                        int no = Page.GetSpreadNo(this.FileListDocument, pageNo);
                        if (no != 0)
                        {
                            //選択したID番号を目次に渡す
                            this.MovePage(no, false);
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            if (this.uCFlashControl == null)
            {
                return;
            }
            this.uCFlashControl.Dispose();
        }

        /// <summary>
        /// ページ移動
        /// </summary>
        /// <param name="moveDirecton"></param>
        public void MovePage(MoveDirection moveDirecton)
        {
            // This overload only sends a scroll command to Flash and leaves the spread, NowPage
            // and NowNo unchanged. An unknown direction does nothing.
            if (this.uCFlashControl == null)
            {
                return;
            }
            switch (moveDirecton)
            {
                case MoveDirection.Up:
                    this.uCFlashControl.CallFunction("MoveUp");
                    break;
                case MoveDirection.Down:
                    this.uCFlashControl.CallFunction("MoveDown");
                    break;
                case MoveDirection.Left:
                    this.uCFlashControl.CallFunction("MoveLeft");
                    break;
                case MoveDirection.Right:
                    this.uCFlashControl.CallFunction("MoveRight");
                    break;
                default:
                    return;
            }
        }

        //疑似起動モード対応で追加
        /// <summary>
        /// 大電子書籍のディレクトリをexeDataPath以下のパスに変換して取得する
        /// 
        /// 例) exeDataPath = "D:\hoge\Data\"、bookDataPath = "D:\hoge\Data\aaa\bbb\ccc" のとき、
        /// この関数は、"aaa\bbb\ccc" を返す
        /// bookDataPath に exeDataPath が含まれないとき、この関数は、ルートを除いたパスを返す
        /// 
        /// </summary>
        /// <param name="bookDataPath">大電子書籍のパス</param>
        /// <param name="exeDataPath">"Data"ディレクトリのパス</param>
        /// <returns>exeDataPath 以下のbookDataPathのパス。
        /// bookDataPath・exeDataPath が null・空文字の場合はnull</returns>
        private string getBookDirectoryName(string bookDataPath, string exeDataPath)
        {
            // The method walks up one directory at a time and prepends each name until the parent
            // equals exeDataPath, ignoring case. The comparison is exact text, so "C:\App\Data\"
            // with a trailing separator never matches, and C:\App\Data\vol1 then yields
            // App\Data\vol1.
            if (string.IsNullOrEmpty(bookDataPath) || string.IsNullOrEmpty(exeDataPath))
            {
                return null;
            }

            string ret = Path.GetFileName(bookDataPath);

            string parent = Path.GetDirectoryName(bookDataPath);
            while (parent != null)
            {
                //親が一致したらパス終了
                if (string.Equals(parent, exeDataPath, StringComparison.CurrentCultureIgnoreCase))
                {
                    break;
                }

                ret = Path.Combine(Path.GetFileName(parent), ret);
                parent = Path.GetDirectoryName(parent);
            }

            return ret;
        }

        public delegate void ClickLinkEventHandler(string message);

        /// <summary>
        /// Because this nested type shadows System.EventHandler in the class, ExpandTreeItem spells
        /// out System.EventHandler.
        /// </summary>
        public delegate void EventHandler(object sender, EventArgs e);

        //ページ移動方向
        public enum MoveDirection
        {
            /// <summary>
            /// Each value maps to one Flash function name in the MovePage(MoveDirection) overload.
            /// </summary>
            Up = 0,
            Down = 1,
            Left = 2,
            Right = 3,
        }

        public delegate void ZoomEventHandler();
    }
}
