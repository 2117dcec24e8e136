/*
 * A WPF menu control that adapts its buttons to the English or Japanese start type and hides the
 * material button when the owning window's material file is absent. Most text buttons pass their
 * clicks on to events on the base class, and only when a handler is attached. It also toggles a
 * shared Mincho/Gothic flag and sends it to the owner window's flash control, and copies an image
 * file named in a button's Tag to the clipboard. It saves the English, Japanese and kunten toggle
 * states as attributes on the first page element of an XML document, and loads them back.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCSubEngMenu.xaml の相互作用ロジック
    /// </summary>
    public partial class UCSubEngMenu : UCMenuControl
    {
        /// <summary>
        /// Any start type other than English or Japanese keeps the XAML defaults for tooltips,
        /// rotations and image visibility; the base-class members below are assigned in every case.
        /// </summary>
        public UCSubEngMenu()
        {
            InitializeComponent();
            switch ( InitializePresentation.StartType )
            {
                case ConstMembers.StartType.English:
                    this.buttonMaterial.ToolTip = "指導素材・活動素材";
                    this.buttonFontType.Visibility = Visibility.Collapsed;
                    break;
                case ConstMembers.StartType.Japanese:
                    this.buttonMaterial.ToolTip = "資料";
                    // LayoutTransform rather than RenderTransform, so the surrounding layout
                    // measures the line images at their rotated size.
                    this.imageLineDown.LayoutTransform = new RotateTransform( 90 );
                    this.imageLineUp.LayoutTransform = new RotateTransform( 90 );
                    this.imageFontDown.Visibility = Visibility.Collapsed;
                    this.imageFontDownJpn.Visibility = Visibility.Visible;
                    this.imageFontUp.Visibility = Visibility.Collapsed;
                    this.imageFontUpJpn.Visibility = Visibility.Visible;
                    break;
            }
            //IChangeScreenInterface設定
            MenuPanel = stackpanelMenuPanel;
            visualVisibleImage = imageVisualVisible;
            visualHiddenImage = imageVisualHidden;
            // The base class receives the panel, both visual images and the edit-mode radio button
            // here, so these are in place before Loaded or any override runs.
            LinkEditMode = radioButtonEditMode;
        }

        /// <summary>
        /// メニューロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UCMenuControl_Loaded(object sender, RoutedEventArgs e)
        {
            //システムの場合 (資料なし)
            var win = Window.GetWindow( this );
            // The cast gives null when the control sits in another window type or in no window at
            // all, and the material check is then skipped, leaving the button visible.
            var tw = win as PresenTemplateWindow;
            if ( tw != null )
            {
                var bsd = tw.BookSettingData;
                if ( bsd != null )
                {
                    // File.Exists also returns false for a null or empty path, so a missing path
                    // hides the button too; Hidden keeps its layout slot, unlike Collapsed.
                    if ( !File.Exists(bsd.MaterialFilePath) )
                    {
                        this.buttonMaterial.Visibility = Visibility.Hidden;
                    }
                }
            }

            //フォントタイプ
            if ( InitializePresentation.GlobalIsMinchoText )
            {
                // The visible image is the font the button will switch to, not the current one;
                // buttonFontType_Click keeps the same pairing after it flips the flag.
                imageMincho.Visibility = Visibility.Collapsed;
                imageGothic.Visibility = Visibility.Visible;
            }
            else
            {
                imageMincho.Visibility = Visibility.Visible;
                imageGothic.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// ズームボタンenabledチェック
        /// </summary>
        /// <param name="zoomInBottunEnable">ズームインenabled状態</param>
        /// <param name="zoomOutBottunEnable">ズームアウトenabled状態</param>
        public override void ZoomCheck( bool zoomInBottunEnable, bool zoomOutBottunEnable )
        {
            // The partial zoom-in button follows the same flag as full zoom-in; zoom-out has no
            // partial counterpart here.
            this.buttonZoomIn.IsEnabled = zoomInBottunEnable;
            this.buttonZoomInPart.IsEnabled = zoomInBottunEnable;
            this.buttonZoomOut.IsEnabled = zoomOutBottunEnable;
        }

        /// <summary>
        /// グラブモードか
        /// </summary>
        /// <returns>グラブモードならTrue</returns>
        public override bool IsCopyMode()
        {
            // IsChecked is a nullable bool, so an indeterminate (null) radio button counts as not
            // being in copy mode.
            return ( this.radioButtonCopyMode.IsChecked != null && (bool)this.radioButtonCopyMode.IsChecked );
        }

        /// <summary>
        /// テキスト表示用のモードに切り替え(フォント設定・意味を表示・訳を表示可能にする)
        /// </summary>
        /// <remarks>テキストマイニング表示情報で使用</remarks>
        public override void TextViewMode()
        {
            // Nothing in this class restores these visibilities, so once switched, the menu stays
            // in text-view layout.
            this.uniformGridTextFormat.Visibility = Visibility.Visible;
            this.uniformGridOpenTrans.Visibility = Visibility.Visible;

            //テキスト表示モードとの兼ね合いで、一部の機能はつかいにくい
            this.uniformGridZoom.Visibility = Visibility.Collapsed;
            this.buttonEdit.Visibility = Visibility.Collapsed;
        }

        private void buttonComparison_Click( object sender, RoutedEventArgs e )
        {
            // Only opens the popup; nothing in this class closes it.
            this.popupClassList.IsOpen = true;
        }

        /// <summary>
        /// Each forwarding handler does nothing when no subscriber is attached, so a button stays
        /// harmless until the owner wires the matching event.
        /// </summary>
        private void buttonTextSizeUp_Click( object sender, RoutedEventArgs e )
        {
            if ( this.TextSizeUp != null )
            {
                this.TextSizeUp( sender, e );
            }
        }

        private void buttonTextSizeDown_Click( object sender, RoutedEventArgs e )
        {
            if ( this.TextSizeDown != null )
            {
                this.TextSizeDown( sender, e );
            }
        }

        private void buttonTextLeadingUp_Click( object sender, RoutedEventArgs e )
        {
            if ( this.TextLeadingUp != null )
            {
                this.TextLeadingUp( sender, e );
            }
        }

        private void buttonTextLeadingDown_Click( object sender, RoutedEventArgs e )
        {
            if ( this.TextLeadingDown != null )
            {
                this.TextLeadingDown( sender, e );
            }
        }

        private void buttonEnglish_Click( object sender, RoutedEventArgs e )
        {
            if ( this.English != null )
            {
                this.English( sender, e );
            }
        }

        private void buttonJapanese_Click( object sender, RoutedEventArgs e )
        {
            if ( this.Japanese != null )
            {
                this.Japanese( sender, e );
            }
        }

        private void buttonKunten_Click( object sender, RoutedEventArgs e )
        {
            if ( this.Kunten != null )
            {
                this.Kunten( sender, e );
            }
        }

        private void buttonTranslation_Click( object sender, RoutedEventArgs e )
        {
            if ( this.Translation != null )
            {
                this.Translation( sender, e );
            }
        }

        private void buttonSpelledOut_Click( object sender, RoutedEventArgs e )
        {
            if ( this.SpelledOut != null )
            {
                this.SpelledOut( sender, e );
            }
        }

        private void buttonFontType_Click(object sender, RoutedEventArgs e)
        {
            // Images are set from the flag's old value before it is flipped. For example, with
            // Mincho current (true), the Mincho image is shown and the flag becomes false, which
            // matches what Loaded would show for false.
            if (InitializePresentation.GlobalIsMinchoText)
            {
                imageMincho.Visibility = Visibility.Visible;
                imageGothic.Visibility = Visibility.Collapsed;
            }
            else
            {
                imageMincho.Visibility = Visibility.Collapsed;
                imageGothic.Visibility = Visibility.Visible;
            }

            //トグル: ゴシック体<=>明朝
            InitializePresentation.GlobalIsMinchoText = !InitializePresentation.GlobalIsMinchoText;

            //フォント切り替え
            OwnerWindow.FlashControl.CallFunction("SetTextFont", new object[] { InitializePresentation.GlobalIsMinchoText });
        }

        /// <summary>
        /// 画像コピー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCopy_Click(object sender, RoutedEventArgs e)
        {
            // Tag is expected to hold an image file path; when it is null, the click does nothing.
            if (buttonCopy.Tag != null)
            {
                // Any failure, such as a missing file, an undecodable image or a busy clipboard,
                // is swallowed, so nothing is copied and no message is shown.
                try {
                    BitmapImage bitmapImage = new BitmapImage();
                    // CacheOption.OnLoad makes EndInit decode the whole file at once, which lets
                    // the stream be closed by the using block; without it, the image would later
                    // read from a disposed stream.
                    using (var stream = new System.IO.FileStream(buttonCopy.Tag.ToString(), FileMode.Open, FileAccess.Read)) {
                        bitmapImage.BeginInit();
                        bitmapImage.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.StreamSource = stream;
                        bitmapImage.EndInit();
                    }
                    var drawingVisual = new DrawingVisual();
                    // The target bitmap copies the source's pixel size and DPI, so its Width and
                    // Height in device-independent units match the source. For example, 960 px at
                    // 192 dpi gives Width 480, and drawing at 480 units renders back to 960 px, so
                    // the draw rectangle fills the target exactly.
                    var bitmap = new RenderTargetBitmap(
                                bitmapImage.PixelWidth,
                                bitmapImage.PixelHeight,
                                dpiX: bitmapImage.DpiX,
                                dpiY: bitmapImage.DpiY,
                                pixelFormat: PixelFormats.Default);
                    using (var drawingContext = drawingVisual.RenderOpen()) {
                        drawingContext.DrawImage(bitmapImage, new Rect(0, 0, bitmap.Width, bitmap.Height));
                    }
                    bitmap.Render(drawingVisual);

                    //クリップボードにコピー
                    if (bitmap != null) {
                        System.Windows.Clipboard.SetImage(bitmap);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// テキスト表示情報の初期設定(読み方)
        /// </summary>
        public override void LoadTextViewSetting()
        {
            // Only the English start type has reading buttons to restore, so the Japanese start
            // type returns at once.
            if ( InitializePresentation.StartType != ConstMembers.StartType.English )
            {//英語テキスト表示教材でなければ処理しない
                return;
            }
            //ボタンをクリックしたことに、してしまう
            if ( this.buttonJapanese.IsChecked != null && (bool)this.buttonJapanese.IsChecked )
            {
                // Replays the base-class handler as if the checked button had been clicked;
                // handlers receive a null sender and null arguments.
                this.Japanese( null, null );       //日本語読みに強制切替
            }
            // Cases: Japanese checked fires only Japanese; both unchecked fires only English;
            // English checked with Japanese unchecked fires nothing.
            if ( this.buttonJapanese.IsChecked != null && !(bool)this.buttonJapanese.IsChecked && this.buttonEnglish.IsChecked != null && !(bool)this.buttonEnglish.IsChecked )
            {
                this.English( null, null );         //英訳読み（チェックが入っていなければだめ）
            }

        }

        /// <summary>
        /// 設定の書込
        /// </summary>
        /// <param name="targetDocument">ドキュメント</param>
        /// <returns>成否（true:成功）</returns>
        public override bool setMenuInfo( XmlDocument targetDocument )
        {
            // Returns false for a null document, for no page element, or when an attribute write
            // throws.
            if ( targetDocument != null )
            {
                // "//page" picks the first page element anywhere in the document, not just at the
                // root.
                var positionElement =
                  targetDocument.SelectSingleNode( "//page" ) as XmlElement;
                if ( positionElement != null )
                {
                    try
                    {
                        // A nullable bool formats as "True" or "False", or as an empty string when
                        // null; loadMenuInfo skips empty values, so a null state leaves the button
                        // unchanged on reload.
                        positionElement.SetAttribute( "EngButton", this.buttonEnglish.IsChecked.ToString() );
                        positionElement.SetAttribute( "JpnButton", this.buttonJapanese.IsChecked.ToString() );
                        positionElement.SetAttribute( "kunten", this.buttonKunten.IsChecked.ToString() );
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 設定の読み込み
        /// </summary>
        /// <param name="targetDocument">対象とするドキュメント</param>
        /// <returns>成否（true:成功）</returns>
        public override bool loadMenuInfo( XmlDocument targetDocument )
        {
            // Returns false for a null document or a document without a page element.
            if ( targetDocument != null )
            {
                // Each attribute is read in its own try, so a bad value fails only that button
                // while the others are still applied; the result is true only if none failed.
                var returnValue = true;
                var positionElement =
                      targetDocument.SelectSingleNode( "//page" ) as XmlElement;
                if ( positionElement != null )
                {
                    try
                    {
                        var buf = positionElement.GetAttribute( "EngButton" );
                        if ( !string.IsNullOrEmpty( buf ) )
                        {
                            // bool.Parse ignores case and surrounding whitespace, so "True" or
                            // "false" load, while any other text throws and is recorded as a
                            // failure.
                            this.buttonEnglish.IsChecked = bool.Parse( buf );
                        }
                    }
                    catch
                    {
                        returnValue = false;
                    }
                    try
                    {
                        var buf = positionElement.GetAttribute( "JpnButton" );
                        if ( !string.IsNullOrEmpty( buf ) )
                        {
                            this.buttonJapanese.IsChecked = bool.Parse( buf );
                        }
                    }
                    catch
                    {
                        returnValue = false;
                    }
                    try
                    {
                        var buf = positionElement.GetAttribute( "kunten" );
                        // A missing attribute comes back as an empty string from GetAttribute, so
                        // the button keeps its current state, and this does not count as a
                        // failure.
                        if ( !string.IsNullOrEmpty( buf ) )
                        {
                            this.buttonKunten.IsChecked = bool.Parse( buf );
                        }
                    }
                    catch
                    {
                        returnValue = false;
                    }
                    return returnValue;
                }
            }
            return false;
        }
    }
}
