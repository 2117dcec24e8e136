/*
 * Hosts a Shockwave Flash ActiveX control in a WPF UserControl through a WindowsFormsHost. A
 * WebBrowser running an HTML page serves as the alternative, chosen by EmulationExecutionMode.
 * Outbound calls go through CallFunction, which either forwards to the ExternalInterfaceProxy or,
 * when emulating, rewrites the name and arguments into a JavaScript expression evaluated in the
 * page. Inbound calls from the movie are repackaged as FlashEventArgs and raised through
 * FlashEvent. The mode flag is shared state: it picks the visible surface, the loader LoadLoader
 * uses and whether proxy callbacks are dropped. Static helpers extract embedded movies and font
 * movies to disk, and a snapshot image replaces the control while it is disabled.
 */
using System;


using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;
using System.Drawing;

using System.IO;
using System.Reflection;

using System.Xml;

using Dorlania.CYTETEC.Common.Reflection;

using Dorlania.CYTETEC.Common.FlashLoader.External;

using FlashFunctionList = Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.FlashFunctionList;

namespace Dorlania.CYTETEC.Common.FlashLoader
{
    /// <summary>
    /// UCFlashControl.xaml の相互作用ロジック
    /// </summary>
    public partial class UCFlashControl : UserControl, IDisposable
    {
        /// <summary>
        /// Signature of FlashEvent. The sender is the proxy for calls coming from the movie, and
        /// this control for SendFlashEvent.
        /// </summary>
        public delegate void FlashEventHandler(object sender, FlashEventArgs e);

        /// <summary>
        /// Created only when IsFlashReady is true at construction. CallFunction uses it whenever
        /// the control is not emulating.
        /// </summary>
        private ExternalInterfaceProxy fProxy;

        #region public変数

        /// <summary>
        /// BitmapUnEnable　ＵＩの背景バグ回避用
        /// 切り替えてから貼り付けた画像は触ると、ＵＩの背景に表示される。
        /// </summary>
        public bool UnenableBitmap = false;

        /// <summary>
        /// Ｆｌａｓｈの状態
        /// Flash10以降にしているか判断する
        /// </summary>
        public static bool IsFlashReady = true;


        /// <summary>
        /// Set by Dispose. Once true, CallFunction returns null without touching either backend.
        /// </summary>
        private bool isDispose = false;

        /// <summary>
        /// Both stay null when IsFlashReady was false at construction. The mode setter and
        /// ChangeBackgroundColor check for that case.
        /// </summary>
        public WindowsFormsHost WindowsFormsHostFlash = null;
        public AxShockwaveFlashObjects.AxShockwaveFlash AxShockwaveFlashContent = null;

        /// <summary>
        /// Protected so derived loaders such as UCTileList can choose their emulation path. Writing
        /// the field directly skips the visibility switch done by the EmulationExecutionMode
        /// setter.
        /// </summary>
        protected bool _EmulationExecutionMode = false;
        /// <summary>
        /// Set to true only by LoadLoader on the Flash path and never set back to false in this
        /// class.
        /// </summary>
        private bool _LoaderLoaded = false;
        #endregion

        #region Event

        /// <summary>
        /// Ｆｌａｓｈ再生中発生するイベント
        /// </summary>
        public event FlashEventHandler FlashEvent;

        #endregion

        #region Method

        /// <summary>
        /// Emulationモード切替
        /// </summary>
        public bool EmulationExecutionMode
        {
            get
            {
                return _EmulationExecutionMode;
            }
            set
            {
                // Only one surface is shown at a time: the browser when emulating, the Flash host
                // otherwise. Hidden rather than Collapsed keeps both in layout. The null check
                // covers construction with IsFlashReady false, where only the browser exists.
                _EmulationExecutionMode = value;
                webBrowser.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                if (WindowsFormsHostFlash != null)
                {
                    WindowsFormsHostFlash.Visibility = !value ? Visibility.Visible : Visibility.Hidden;
                }
            }
        }

        #region DLLimport
        /// <summary>
        /// Used by getScreenInt to render the Flash control's window into a GDI device context.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("user32.dll", EntryPoint = "PrintWindow", SetLastError = true)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.Bool)]
        static extern bool PrintWindow(IntPtr hwnd, IntPtr hDC, uint nFlags);

        /// <summary>
        /// Frees the HBITMAP handle that getScreenInt obtains from Bitmap.GetHbitmap.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("gdi32.dll", EntryPoint = "DeleteObject")]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);
        #endregion
        #endregion

        #region Initializer

        /// <summary>
        /// Names that callEmuletorFunction drops in emulation, returning null instead of calling
        /// the page. Matching is exact and case-sensitive against the bare function name.
        /// </summary>
        private string[] ignoreFunctionList = new string[] {"Init", "CatchBookId", "EmbedFont", "MoveMaterial"};

        public UCFlashControl()
        {
            // Must run first, because mainGrid and webBrowser are used below.
            InitializeComponent();

            // When Flash is not ready, no ActiveX control or proxy is created, and only the
            // browser surface can be used.
            if (IsFlashReady)
            {
                // Form―シェイクウェーブ フラッシュを作成 ↓
                this.WindowsFormsHostFlash = new WindowsFormsHost();
                this.WindowsFormsHostFlash.Focusable = false;

                this.AxShockwaveFlashContent = new AxShockwaveFlashObjects.AxShockwaveFlash();
                this.AxShockwaveFlashContent.Visible = true;

                this.AxShockwaveFlashContent.RightToLeft = false;
                this.AxShockwaveFlashContent.CausesValidation = true;
                this.AxShockwaveFlashContent.AccessibleRole = System.Windows.Forms.AccessibleRole.Default;
                this.AxShockwaveFlashContent.TabStop = true;
                this.AxShockwaveFlashContent.Dock = System.Windows.Forms.DockStyle.Fill;
                ((System.ComponentModel.ISupportInitialize)(this.AxShockwaveFlashContent)).BeginInit();
                // Setting Child wraps the Windows Forms control in the WPF host. This step and
                // adding the host to mainGrid both happen inside the ISupportInitialize
                // BeginInit/EndInit bracket.
                this.WindowsFormsHostFlash.Child = this.AxShockwaveFlashContent;

                // Addwindowsformshost to the grid's cell (0, 0) to host your Winform
                this.mainGrid.Children.Add(this.WindowsFormsHostFlash);

                ((System.ComponentModel.ISupportInitialize)(this.AxShockwaveFlashContent)).EndInit();
                // Form―シェイクウェーブ フラッシュを作成 ↑


                fProxy = new ExternalInterfaceProxy(AxShockwaveFlashContent);
                // Calls made by the movie arrive in fProxy_ExternalInterfaceCall and are re-raised
                // as FlashEvent.
                fProxy.ExternalInterfaceCall += new ExternalInterfaceCallEventHandler(fProxy_ExternalInterfaceCall);
            }
            // The browser's scripting object is set even when Flash is ready, so the page can
            // reach this control whenever emulation is switched on later.
            initEmulatorHTML();
            // Going through the property rather than the field shows the Flash host and hides the
            // browser from the start.
            EmulationExecutionMode = false;
        }

        /// <summary>
        /// Ｆｌａｓｈを破棄する
        /// </summary>
        public void Dispose()
        {
            // The flag is set before teardown, so any CallFunction issued during or after disposal
            // returns null.
            this.isDispose = true;

            if (this.AxShockwaveFlashContent != null)
            {
                this.AxShockwaveFlashContent.Dispose();
            }
            if (this.WindowsFormsHostFlash != null)
            {
                this.WindowsFormsHostFlash.Dispose();
            }
            // The browser always exists, so it is disposed without a null check.
            webBrowser.Dispose();
        }

        /// <summary>
        /// Flash再生メソッド
        /// </summary>
        public void LoadMovie(string strPath)
        {
            // Loads the movie at strPath into layer 0 of the ActiveX control, replacing the loaded
            // main movie.
            this.AxShockwaveFlashContent.LoadMovie(0, strPath);
        }

        /// <summary>
        /// Flash再生メソッド
        /// </summary>
        public void Play()
        {
            this.AxShockwaveFlashContent.Play();
        }

        /// <summary>
        /// Flash停止メソッド
        /// </summary>
        public void Stop()
        {
            this.AxShockwaveFlashContent.Stop();
        }

        /// <summary>
        /// Flashのオブジェクトを取得する
        /// </summary>
        public AxShockwaveFlashObjects.AxShockwaveFlash Getflashobj()
        {
            return this.AxShockwaveFlashContent;
        }

        /// <summary>
        /// ローダー表示中にTrue
        /// </summary>
        public bool LoaderLoaded
        {
            get
            {
                return _LoaderLoaded;
            }
        }

        /// <summary>
        /// Loaderをロードするメソッド
        /// </summary>
        /// <returns>完了したかどうか</returns>
        public bool LoadLoader(bool isVScroll = false)
        {
            // In emulation, the HTML page stands in for the loader movie and LoaderLoaded is left
            // unchanged.
            if (_EmulationExecutionMode)
            {
                return loadEmulatorHTML();
            }
            _LoaderLoaded = true;
            // isVScroll selects the VScroll_Loader movie instead of the plain Loader.
            return loadSwfData(isVScroll);
        }

        /// <summary>
        /// LoaderのSwFデータを読み込む
        /// </summary>
        /// <returns>完了したかどうか</returns>
        private bool loadSwfData(bool isVScroll)
        {
            // With no Flash control there is nothing to load, and this reports success without
            // loading anything.
            if (!IsFlashReady)
            {
                return true;
            }
            // ビューワーを表示
            byte[] swfData;
            if (isVScroll)
            {
                swfData = Properties.Resources.VScroll_Loader;
            }
            else
            {
                swfData = Properties.Resources.Loader;
            }
            if (swfData == null)
            {
                return false;
            }
            try
            {
                // ローダー.SwfのByte列にStreamに格納し、Flashにセットする
                using (Stream stream = new MemoryStream())
                {
                    using (BinaryWriter writer = new BinaryWriter(stream))
                    {
                        // Header of 8 plus the payload length, the fixed marker and the payload
                        // length, followed by the movie bytes. For a 2000-byte movie the first
                        // value is 2008.
                        writer.Write(8 + swfData.Length);
                        writer.Write((UInt32)1432769894);
                        writer.Write((UInt32)swfData.Length);
                        writer.Write(swfData);
                        // Rewind after writing, so AxHost.State reads from the first header byte
                        // rather than from the end of the stream.
                        stream.Seek(0, SeekOrigin.Begin);
                        // Assigning OcxState hands the movie to the control. Any failure here or
                        // while writing is caught and returned as false.
                        AxShockwaveFlashContent.OcxState = new System.Windows.Forms.AxHost.State(stream, 1, false, "");
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        #region 外部プログラム抽出用の呼び出し
        /// <summary>
        /// 外部プログラム抽出
        /// </summary>
        /// <param name="extractPath">抽出する場所</param>
        public bool ExtractView(ConstMembers.ViewType viewType, string extractPath)
        {
            bool result = false;
            // An existing file at extractPath counts as already extracted and returns true without
            // its contents being compared.
            if (!File.Exists(extractPath))
            {
                // ディレクトリがなかったら作る
                string dir = System.IO.Path.GetDirectoryName(extractPath);
                // Directory creation sits outside the try, so an exception here propagates to the
                // caller instead of becoming false.
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                // Textview
                byte[] buffer;
                // Unknown ViewType values fall back to the normal TextView movie; for example,
                // (ViewType)5 writes the TextView bytes.
                switch (viewType)
                {
                    case ConstMembers.ViewType.TextViewNormal:
                        buffer = Dorlania.CYTETEC.Common.FlashLoader.Properties.Resources.TextView; break;
                    case ConstMembers.ViewType.TextViewVertical:
                        buffer = Dorlania.CYTETEC.Common.FlashLoader.Properties.Resources.TextViewVertical; break;
                    case ConstMembers.ViewType.FlashCard:
                        buffer = Dorlania.CYTETEC.Common.FlashLoader.Properties.Resources.FlashCard; break;
                    default:
                        buffer = Dorlania.CYTETEC.Common.FlashLoader.Properties.Resources.TextView; break;
                }
                // Write the byte array to the file
                try
                {
                    // FileMode.Create truncates any existing file. Open or write errors are caught
                    // and reported as false.
                    using (FileStream stream = new FileStream(extractPath, FileMode.Create, FileAccess.Write))
                    {
                        stream.Write(buffer, 0, buffer.Length);
                        stream.Close();
                    }
                    result = true;
                }
                catch
                {
                    return result;
                }
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// フォント抽出
        /// </summary>
        /// <param name="fontType">フォントの種類</param>
        /// <param name="extractPath">抽出する場所</param>
        public static bool ExtractFont(ConstMembers.FontsType fontType, string extractPath)
        {
            bool result = false;
            // Same rule as ExtractView: an existing file is treated as success without being
            // rewritten.
            if (!File.Exists(extractPath))
            {
                // ディレクトリがなかったら作る
                string dir = System.IO.Path.GetDirectoryName(extractPath);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                try
                {
                    // getSwfFile loads a resource DLL by reflection. A missing DLL, class or
                    // property surfaces as an exception that is caught here and returned as false.
                    byte[] buffer = getSwfFile(fontType);
                    // Write the byte array to the file
                    using (FileStream stream = new FileStream(extractPath, FileMode.Create, FileAccess.Write))
                    {
                        stream.Write(buffer, 0, buffer.Length);
                        stream.Close();
                        result = true;
                    }
                }
                catch
                {
                    return result;
                }
            }
            else
            {
                result = true;
            }
            return result;
        }
        #endregion
        #region 通信関すうコード
        /// <summary>
        /// 外部関数呼び出し時に呼び出される
        /// </summary>
        object fProxy_ExternalInterfaceCall(object sender, ExternalInterfaceCallEventArgs e)
        {
            // Movie callbacks are dropped while emulating. The value returned to the proxy is null
            // in every case.
            if (this._EmulationExecutionMode)
            {
                return null;
            }

            FlashEventArgs args = new FlashEventArgs();

            args.FunctionName = e.FunctionCall.FunctionName;
            args.Arguments = e.FunctionCall.Arguments;

            // Handlers run synchronously, before this method returns to the proxy.
            FlashEvent.Invoke(sender, args);
            return null;
        }

        /// <summary>
        /// 外部関数呼び出し
        /// </summary>
        /// <param name="functionName">呼び出しするメソッド名</param>
        /// <param name="arguments">指定するパラメーター</param>
        /// <returns>flash内の動作で外部プログラムに値を返す場合</returns>
        public string CallFunction(string functionName, params object[] arguments)
        {
            // Returns null in three cases: after Dispose, when the backend call throws, and when
            // the result is null. Otherwise it returns the result's ToString; for example, a bool
            // true becomes "True", which LoadPage can parse.
            if (this.isDispose)
            {
                return null;
            }
            object data;
            try
            {
                // The backend is chosen on every call, so changing the mode redirects the next
                // call immediately.
                if (this._EmulationExecutionMode)
                {
                    data = callEmuletorFunction(functionName, arguments);
                }
                else
                {
                    data = fProxy.Call(functionName, arguments);
                }
            }
            catch (Exception e)
            {
                return null;
            }
            try
            {
                if (data != null)
                {
                    return data.ToString();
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
        #endregion

        /// <summary>
        /// Flashが利用不可能な状態になると、画像化したスクリーンショットを表示する。
        /// </summary>
        /// <remarks>Bitmapの背景真っ白になるバグ回避用</remarks>
        private void UserControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only active when UnenableBitmap is set. Disabling swaps the live Flash host for a
            // snapshot image; re-enabling clears the image and shows the host again.
            if (UnenableBitmap)
            {
                if ((bool)e.NewValue)
                {
                    this.imagePreview.Source = null;
                    this.imagePreview.Visibility = Visibility.Hidden;
                    this.WindowsFormsHostFlash.Visibility = Visibility.Visible;
                }
                else
                {
                    // The snapshot is taken while the host is still visible; only then do the host
                    // and the image swap visibility.
                    this.imagePreview.Source = getScreenInt();
                    this.WindowsFormsHostFlash.Visibility = Visibility.Hidden;
                    this.imagePreview.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// 画像化したスクリーンショットを解析する。
        /// </summary>
        /// <returns>解析結果</returns>
        /// <remarks>Bitmapの背景真っ白になるバグ回避用</remarks>
        private BitmapSource getScreenInt()
        {
            // キャプチャする領域を作成
            Bitmap bmp = new Bitmap(this.AxShockwaveFlashContent.ClientRectangle.Width, this.AxShockwaveFlashContent.ClientRectangle.Height);

            //Bitmapオブジェクトの作成
            Graphics g = Graphics.FromImage(bmp);

            // PrintWindow draws the control's window into the bitmap through the Graphics HDC. The
            // HDC has to be released before the Graphics or bitmap is used again.
            PrintWindow(this.AxShockwaveFlashContent.Handle, g.GetHdc(), 0);
            g.ReleaseHdc();
            g.Flush();
            // GetHbitmap creates a GDI handle. The finally block deletes it even if the WPF
            // conversion throws.
            IntPtr hBitmap = bmp.GetHbitmap();
            BitmapSource bs;
            try
            {
                bs = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                            hBitmap,
                            IntPtr.Zero,
                            Int32Rect.Empty,
                            BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
            // Freezing makes the BitmapSource immutable, so it can be assigned as an Image source
            // and used across threads.
            bs.Freeze();
            bmp.Dispose();
            bmp = null;
            return bs;
        }

        /// <summary>
        /// ページをロードするメソッド
        /// </summary>
        /// <param name="pageLinkDocument">リンク関数データが入っているＸｍｌＤｏｃ</param>
        /// <param name="leftPage">左ページのイメージパス</param>
        /// <param name="rightPage">右ページのイメージパス</param>
        /// <param name="leftPageNo">左ページの番号</param>
        /// <param name="nextLinkId">何個リンクがロードされたか返す</param>
        /// <returns>完了したかどうか</returns>
        public bool LoadPage(XmlDocument pageLinkDocument, string leftPage, string rightPage, int leftPageNo, ref int nextLinkId, bool? bookOpenMode = true, string maskCoordinates = "", string additionalMenu = "", string fitType = "fit")
        {
            // If the Flash instance no longer answers, the method fails before any call is made.
            if (this.GetFlashError())
            {
                return false;
            }

            // A null bookOpenMode is treated like the default true.
            var bookMode = true;

            if (bookOpenMode != null)
            {
                bookMode = bookOpenMode.Value;
            }

            // The seven values are passed in this order. The reply must parse as a boolean, so a
            // null reply (disposed or failed call) makes Boolean.Parse throw, and the method
            // returns false.
            string data = CallFunction(FlashFunctionList.LoadPage, leftPage, rightPage, leftPageNo, bookMode, maskCoordinates, additionalMenu, fitType);
            bool result;
            try
            {
                result = Boolean.Parse(data);
            }
            catch
            {
                return false;
            }
            if (result)
            {
                if (pageLinkDocument != null && pageLinkDocument.DocumentElement != null)
                {
                    // Each link element gets an id equal to its child index, and nextLinkId ends
                    // one past the last. For example, three children get ids 0, 1 and 2 and
                    // nextLinkId becomes 3; with no children nextLinkId is left as passed.
                    for (int i = 0; i < pageLinkDocument.DocumentElement.ChildNodes.Count; i++)
                    {
                        (pageLinkDocument.DocumentElement.ChildNodes[i] as XmlElement).SetAttribute("id", i.ToString());
                        nextLinkId = i + 1;
                    }
                    // The numbered document is sent as XML text. Its reply is not inspected, and
                    // true is returned either way.
                    data = CallFunction(FlashFunctionList.CatchLinkData, pageLinkDocument.OuterXml);
                }
                return true;
            }
            return false;

        }

        /// <summary>
        /// Flash クラッシュチェック
        /// </summary>
        public bool GetFlashError()
        {
            // Emulation never reports a crash.
            if (_EmulationExecutionMode)
            { return false; }
            try
            {
                // Reading TotalFrames works as a probe: the value is ignored, and only whether the
                // access throws matters. An uncreated control also ends up in the catch.
                int totalColume = AxShockwaveFlashContent.TotalFrames;
                return false;
            }
            catch
            {
                return true;
            }
        }

        public void ChangeBackgroundColor(string color)
        {
            // Does nothing when no Flash control was created. Otherwise the color string is passed
            // to BGColor unchanged.
            if (AxShockwaveFlashContent == null)
            {
                return;
            }
            AxShockwaveFlashContent.BGColor = color;
        }
        #endregion

        #region Privateメソッド
        /// <summary>
        /// フォントをバイトで返す
        /// </summary>
        private static byte[] getSwfFile(ConstMembers.FontsType fontType)
        {

            ConstMembers.ExternalResource.ResourceType resourceType;
            // Maps the font type to its resource descriptor. Unknown values fall back to Common.
            switch (fontType)
            {
                case ConstMembers.FontsType.CommonFonts:
                    // CommonFonts
                    resourceType = ConstMembers.ExternalResource.Common;
                    break;
                case ConstMembers.FontsType.EnglishFonts:
                    // EnglishFonts
                    resourceType = ConstMembers.ExternalResource.English;
                    break;
                case ConstMembers.FontsType.JapaneseFonts:
                    // JapaneseFonts
                    resourceType = ConstMembers.ExternalResource.Japanese;
                    break;
                default:
                    resourceType = ConstMembers.ExternalResource.Common;
                    break;
            }

            string filename;
            System.Reflection.Assembly asm;
            Type type;
            try
            {
                // The DLL is expected in the entry assembly's directory. It is loaded with
                // LoadFrom, and then the named class is looked up by its full name.
                filename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Dorlania.CYTETEC.Common.Reflection.Assembly.GetEntryAssemblyLocation()), resourceType.DllName);
                asm = System.Reflection.Assembly.LoadFrom(filename);
                type = asm.GetType(resourceType.ClassName);
            }
            catch
            {
                // Rethrowing leaves failures to ExtractFont, which reports them as false.
                throw;
            }
            // Reads the named static property by reflection; the target passed to GetValue is
            // ignored for a static getter. The property must return byte[], or the cast throws.
            return (byte[])type.GetProperty(resourceType.ResourceName).GetValue(type, null);
        }
        #endregion
        #region EmulatorMethod
        private void initEmulatorHTML()
        {

            // The scripting object is what the page's script reaches through window.external.
            webBrowser.ObjectForScripting = new EmulatorObjectForScript(this);
        }

        private bool loadEmulatorHTML()
        {
            // The page lives at HTMLConvert\pageview.html under the entry assembly's directory.
            // Navigate only starts loading, so true does not mean the page is ready.
            string strPagecollectionPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Dorlania.CYTETEC.Common.Reflection.Assembly.GetEntryAssemblyLocation()), "HTMLConvert\\pageview.html");

            webBrowser.Navigate(new Uri(strPagecollectionPath));
            return true;
        }

        /// <summary>
        /// Raises FlashEvent with this control as the sender, in either mode, with the same event
        /// shape the movie produces.
        /// </summary>
        public void SendFlashEvent(string functionName, params object[] arguments)
        {
            FlashEventArgs args = new FlashEventArgs { FunctionName = functionName, Arguments = arguments };
            FlashEvent.Invoke(this, args);
        }

        /// <summary>
        /// Consumed by a single emulated LoadPage: fileToDataURL reads it, and convertArguments
        /// then clears it. It therefore has to be set again before each LoadPage that needs inlined
        /// images.
        /// </summary>
        public bool IsMaskWindow = false;

        private object callEmuletorFunction(string functionName, object[] arguments)
        {
            // Ignored names never reach the page and return null, which CallFunction passes on as
            // null.
            if (checkIgnoreFunction(functionName))
            {
                return null;
            }
            // Example: SetColor with "0xFF0000" becomes main.SetColor('#FF0000');, which is then
            // evaluated in the page.
            convertFunction(ref functionName, ref arguments);
            try
            {
                string str = functionName + "(";
                for (int i = 0; i < arguments.Length; i++)
                {
                    // Every argument becomes a single-quoted string, with null as empty and
                    // numbers and bools converted through ToString. Backslashes are escaped first
                    // so the backslashes added afterwards are not doubled. U+2028 and U+2029 are
                    // escaped because older JavaScript string literals cannot hold them raw.
                    string argStr = (arguments[i] == null) ? "" : arguments[i].ToString();
                    argStr = argStr.Replace("\\", "\\\\");
                    argStr = argStr.Replace("\"", "\\\"");
                    argStr = argStr.Replace("'", "\\'");
                    argStr = argStr.Replace("\r", "\\r");
                    argStr = argStr.Replace("\n", "\\n");
                    argStr = argStr.Replace("\u2028", "\\u2028");
                    argStr = argStr.Replace("\u2029", "\\u2029");

                    str = str + "'" + argStr + "'";
                    if (i < arguments.Length - 1)
                    {
                        str += ", ";
                    }
                }
                str += ");";
                // The built text is run through the page's eval. Any script or invocation error is
                // caught below and returned as null.
                object retval = webBrowser.InvokeScript("eval", new object[] { str });

                return retval;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// 指定した関数は実行しないようにする
        /// </summary>
        private bool checkIgnoreFunction(string functionName)
        {
            // Linear scan over the four ignored names.
            foreach (string fName in ignoreFunctionList)
            {
                if (fName == functionName)
                {
                    return true;
                }
            }
            return false;
        }

        private void convertFunction(ref string functionName, ref object[] arguments)
        {
            // Arguments are converted while the name is still bare, because convertArguments
            // matches unprefixed names. The prefix is added afterwards.
            convertArguments(functionName, ref arguments);
            convertFunctionName(ref functionName);
        }

        /// <summary>
        /// SWFが返す値をHTML版が返す値に修正
        /// </summary>
        private void convertArguments(string functionName, ref object[] arguments)
        {
            // Rewrites Flash-style arguments in place for the HTML page; functions not listed pass
            // through unchanged. Wrong argument counts or types throw here. That happens outside
            // callEmuletorFunction's try, and CallFunction turns it into null.
            switch (functionName)
            {
                case FlashFunctionList.LoadPage:
                    string leftPath = (string)arguments[0];
                    string rightPath = (string)arguments[1];
                    // Paths that are not already data URLs go through fileToDataURL, with the
                    // opposite page as fallback. For example, an extensionless left path is
                    // replaced by a white image sized like the right page.
                    if (leftPath.IndexOf("data:image/") != 0)
                    {
                        arguments[0] = fileToDataURL(leftPath, rightPath);
                    }
                    if (rightPath.IndexOf("data:image/") != 0)
                    {
                        arguments[1] = fileToDataURL(rightPath, leftPath);
                    }
                    IsMaskWindow = false;
                    // Backslashes become forward slashes so Windows paths work as URLs in the
                    // page.
                    arguments[0] = ((string)arguments[0]).Replace('\\', '/');
                    arguments[1] = ((string)arguments[1]).Replace('\\', '/');
                    break;
                case FlashFunctionList.LoadImage:
                    arguments[0] = ((string)arguments[0]).Replace('\\', '/');
                    break;
                case FlashFunctionList.LoadContent:
                    arguments[0] = ((string)arguments[0]).Replace('\\', '/');
                    break;
                case FlashFunctionList.SetXmlData:
                    // Every "0x" in the XML text becomes "#", so color values such as 0x336699
                    // arrive as #336699.
                    arguments[1] = ((string)arguments[1]).Replace("0x", "#");
                    break;
                case FlashFunctionList.ZoomIn:
                    // The zoom, link and grab modes ignore the caller's arguments and pass only
                    // the cursor file the page should use.
                    arguments = new object[] { "./cur/zoomin.cur" };
                    break;

                case FlashFunctionList.ZoomOut:
                    arguments = new object[] { "./cur/zoomout.cur" };
                    break;

                case FlashFunctionList.ZoomLink:
                    arguments = new object[] { "./cur/zoomlink.cur" };
                    break;
                case FlashFunctionList.GrabMode:
                    arguments = new object[] { "./cur/hand.cur" };
                    break;
                case FlashFunctionList.SetColor:
                case FlashFunctionList.ChangeColor:
                    // SetColor and ChangeColor carry the color in the first argument; BlindMode
                    // carries it in the third.
                    arguments[0] = ((string)arguments[0]).Replace("0x", "#");
                    break;
                case FlashFunctionList.BlindMode:
                    arguments[2] = ((string)arguments[2]).Replace("0x", "#");
                    break;
            }
        }


        private void convertFunctionName(ref string functionName)
        {
            // Adds the page object's name in front: most editing, paging and text calls go to
            // main., and ChangeColor, SetXmlData and SelectionChange go to tile.. Names not listed
            // here, such as PageUpLoad or CreateRuler, are evaluated as global functions.
            // AdditionalMenuVisible comes from the property list but is still routed to main..
            switch (functionName)
            {
                case FlashFunctionList.InitializeLoader:
                case FlashFunctionList.LoadPage:
                case FlashFunctionList.LineMode:
                case FlashFunctionList.FreeMode:
                case FlashFunctionList.SetColor:
                case FlashFunctionList.TextView:
                case FlashFunctionList.MoveDown:
                case FlashFunctionList.MoveLeft:
                case FlashFunctionList.ZoomLink:
                case FlashFunctionList.LoadImage:
                case FlashFunctionList.SetWeight:
                case FlashFunctionList.StampMode:
                case FlashFunctionList.BlindMode:
                case FlashFunctionList.MoveRight:
                case FlashFunctionList.LoadContent:
                case FlashFunctionList.ReloadBlind:
                case FlashFunctionList.SetTextSize:
                case FlashFunctionList.SetTextFont:
                case FlashFunctionList.CatchLinkData:
                case FlashFunctionList.CheckLinkData:
                case FlashFunctionList.NoMode:
                case FlashFunctionList.MoveUp:
                case FlashFunctionList.PenMode:
                case FlashFunctionList.MarkerMode:
                case FlashFunctionList.ModeCancel:
                case FlashFunctionList.EraserMode:
                case FlashFunctionList.FreeLineMode:
                case FlashFunctionList.SetTextColor:
                case FlashFunctionList.ChangeNoteMode:
                case FlashFunctionList.DorlaniaBlindMode:
                case FlashFunctionList.ClearTextColor:
                case FlashFunctionList.SetTextLeading:
                case FlashFunctionList.UpdateLinkData:
                case FlashFunctionList.DorlaniaBlindVisible:
                case FlashFunctionList.MovePrevParagraph:
                case FlashFunctionList.MoveNextParagraph:
                case FlashFunctionList.SetMouseCursorHidden:
                case FlashFunctionList.SavePresenObjectData:
                case ConstMembers.FlashPropertyList.AdditionalMenuVisible:
                case FlashFunctionList.CatchPresenObjectData:
                case FlashFunctionList.DeleteDraftLink:
                    functionName = "main." + functionName;
                    break;
                case FlashFunctionList.ChangeColor:
                case FlashFunctionList.SetXmlData:
                case FlashFunctionList.SelectionChange:
                    functionName = "tile." + functionName;
                    break;
                case FlashFunctionList.GrabMode:
                case FlashFunctionList.ZoomDefault:
                case FlashFunctionList.ZoomIn:
                case FlashFunctionList.ZoomOut:
                case FlashFunctionList.ZoomInPart:
                    functionName = "main." + functionName;
                    break;
                case FlashFunctionList.PrintOut:
                    functionName = "main." + functionName;
                    break;
                case FlashFunctionList.CatchStampData:
                    functionName = "main." + functionName;
                    break;
                case FlashFunctionList.ChangeGlobalColorMode:
                    functionName = "main.ChangeGlobalColorMode";
                    break;
                case FlashFunctionList.VisualVisible:
                    functionName = "main.VisualVisible";
                    break;
            }
        }

        /// <summary>
        /// FileパスをDataURLに変更する
        /// </summary>
        /// <param name="filePath">画像のパス</param>
        /// <param name="otherFilePath">対画像のパス</param>
        /// <returns>成功したままのデータ/失敗なら、nullか、代替えの白い画像</returns>
        private string fileToDataURL(string filePath, string otherFilePath)
        {
            try
            {
                // A path without an extension is treated as not an image. A white image the size
                // of the other page is substituted, or the fixed inline PNG if that cannot be
                // made.
                string extension = System.IO.Path.GetExtension(filePath);
                if (String.IsNullOrEmpty(extension))
                {
                    // 画像ではなかったら
                    string base64String = createBlankImage(otherFilePath);
                    if (String.IsNullOrEmpty(base64String))
                    { // 画像の作成に失敗しているようであれば、１ｐｘサイズの一色だけの画像として返す
                        base64String = "data:image/png;base64," + "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAJcEhZcwAADsQAAA7EAZUrDhsAAAANSURBVBhXY/j///9/AAn7A/0FQ0XKAAAAAElFTkSuQmCC";
                    }
                    return base64String;
                }
                else
                {
                    // 画像だったら
                    if (IsMaskWindow)
                    {
                        // In mask mode the file is inlined, using the extension without its dot as
                        // the MIME subtype; for example, page.png gives data:image/png;base64,....
                        string base64String = Convert.ToBase64String(System.IO.File.ReadAllBytes(filePath));

                        return "data:image/" + extension.Substring(1) + ";base64," + base64String;
                    }
                    else
                    {
                        // 通常はそのまま返す
                        return filePath;
                    }
                }
            }
            catch
            {
                // Read or path errors return null.
                return null;
            }

        }

        private string createBlankImage(string filePath)
        {
            // With no extension the partner is not an image either. Null makes fileToDataURL use
            // the fixed inline PNG.
            if (String.IsNullOrEmpty(System.IO.Path.GetExtension(filePath)))
            {
                // 画像じゃないから作れない
                return null;
            }
            try
            {
                // The partner image is loaded only for its size. It is painted white and
                // re-encoded as PNG, so the result has the partner page's dimensions.
                using (Bitmap image = new Bitmap(filePath))
                {
                    using (Graphics g = Graphics.FromImage(image))
                    {
                        g.Clear(Color.White);
                    }
                    using (MemoryStream m = new MemoryStream())
                    {
                        image.Save(m, System.Drawing.Imaging.ImageFormat.Png);
                        string base64String = Convert.ToBase64String(m.ToArray());
                        return "data:image/png;base64," + base64String;
                    }
                }
            }
            catch
            {
            }
            // Any load or encode failure ends here with null.
            return null;
        }
        #endregion

    }
}
