/*
 * Lets the user set four trim margins on a displayed image, by dragging eight edge and corner
 * handles or by pressing arrow keys, and returns the margins in image pixels. The constructor
 * takes the margins in pixels. Window_Loaded runs after layout has sized the image, derives
 * pixels-per-display-unit scales and fills the four text boxes in display units. Mouse-down
 * records the active handle in moveHandle, and mouse-move passes the pointer through
 * setTop/setBottom/setLeft/setRight, which rewrite the boxes within limits. OK converts the text
 * back into pixel values in the TrimSize properties.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Dorlania.CYTETEC.PrintCreator.PrintControls {
    /// <summary>
    /// TrimImage.xaml の相互作用ロジック
    /// </summary>

    public partial class TrimImage : BaseWindow
    {
        /// <summary>
        /// Smallest span, in display units, that must remain between opposite margins. It also
        /// lowers each margin's maximum in Window_Loaded.
        /// </summary>
        private const int minArea = 20;
        /// <summary>
        /// Which handle is being dragged. None means no drag is active, so mouse moves change
        /// nothing.
        /// </summary>
        private enum HandlePosition
        {
            None,
            Top,
            Bottom,
            Left,
            Right,
            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight
        }

        private HandlePosition moveHandle;
        /// <summary>
        /// Image pixels per display unit, vertical and horizontal, set in Window_Loaded. They stay
        /// 0 if no image was given, and OK then yields all margins as 0.
        /// </summary>
        private double scaleH;
        private double scaleW;
        /// <summary>
        /// Incoming margins in image pixels, used only to fill the text boxes on load.
        /// </summary>
        private int trimTop;
        private int trimBottom;
        private int trimLeft;
        private int trimRight;
        private BitmapImage bi;
        /// <summary>
        /// Result margins in image pixels, set only by OK. After Cancel they keep their default of
        /// 0.
        /// </summary>
        public int TrimSizeTop { get; private set; }
        public int TrimSizeBottom { get; private set; }
        public int TrimSizeLeft { get; private set; }
        public int TrimSizeRight { get; private set; }

        /// <summary>
        /// The margins are in image pixels. bi may be null, in which case Window_Loaded leaves the
        /// text boxes untouched.
        /// </summary>
        public TrimImage(int top, int bottom, int left, int right, BitmapImage bi)
        {
            this.InitializeComponent();

            this.trimTop = top;
            this.trimBottom = bottom;
            this.trimLeft = left;
            this.trimRight = right;
            this.bi = bi;

            this.image.Source = this.bi;
        }

        #region イベントハンドラ

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            // A box whose text fails to parse counts as 0, because TryParse sets the out value to
            // 0 on failure.
            double top;
            double.TryParse(this.textTop.Text, out top);
            double bottom;
            double.TryParse(this.textBottom.Text, out bottom);
            double left;
            double.TryParse(this.textLeft.Text, out left);
            double right;
            double.TryParse(this.textRight.Text, out right);

            // Converts display units back to pixels. With scaleH 2, a top of 50.4 gives 100.8, and
            // the int cast below truncates it to 100.
            left = left * this.scaleW;
            right = right * this.scaleW;
            top = top * this.scaleH;
            bottom = bottom * this.scaleH;

            this.TrimSizeTop = (int)top;
            this.TrimSizeBottom = (int)bottom;
            this.TrimSizeLeft = (int)left;
            this.TrimSizeRight = (int)right;

            // Setting DialogResult makes the caller's ShowDialog return true.
            this.DialogResult = true;
            this.Close();
        }

        private void buttomCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // ActualHeight and ActualWidth hold the displayed size only after layout. For example,
            // a 1000-pixel-high image shown 500 units high gives scaleH 2.
            if (this.bi != null)
            {
                this.scaleH = (double)this.bi.PixelHeight / this.image.ActualHeight;
                this.scaleW = (double)this.bi.PixelWidth / this.image.ActualWidth;
            }
            else
            {
                return;
            }

            // Pixels to display units: a top of 100 pixels with scaleH 2 shows as 50.
            this.textTop.Text = ((double)this.trimTop / this.scaleH).ToString();
            this.textBottom.Text = ((double)this.trimBottom / this.scaleH).ToString();
            this.textLeft.Text = ((double)this.trimLeft / this.scaleW).ToString();
            this.textRight.Text = ((double)this.trimRight / this.scaleW).ToString();

            // Caps each band so that, on its own, it cannot leave less than minArea of image. The
            // setters enforce the combined limit of both bands.
            this.cdLeft.MaxWidth = this.image.ActualWidth - minArea;
            this.cdRight.MaxWidth = this.image.ActualWidth - minArea;
            this.rdTop.MaxHeight = this.image.ActualHeight - minArea;
            this.rdBottom.MaxHeight = this.image.ActualHeight - minArea;
        }

        private void buttonHelp_Click(object sender, RoutedEventArgs e) {
            Help.ShowHelp("0802");
        }

        /// <summary>
        /// Capturing the mouse keeps MouseMove and MouseLeftButtonUp arriving at the handle after
        /// the pointer leaves it. Focus lets the arrow keys act on this handle.
        /// </summary>
        private void handle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            if (fe != null)
            {
                this.setMoveFlg(fe);
                
                fe.CaptureMouse();
                fe.Focus();
            }
        }

        private void handle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            if (fe != null)
            {
                // Clearing moveHandle ends the drag, so later moves over the handle change
                // nothing.
                this.moveHandle = HandlePosition.None;
                fe.ReleaseMouseCapture();
            }
        }

        private void handle_MouseMove(object sender, MouseEventArgs e)
        {
            // The position is relative to gridTrim, the frame the Point setters measure edges
            // against.
            Point p = e.GetPosition(this.gridTrim);
            FrameworkElement fe = sender as FrameworkElement;
            if (fe != null)
            {
                switch (fe.Name)
                {
                    case "handleTop":
                        // Acts only while this handle is the one that was pressed. A corner moves
                        // both of its edges from the same point.
                        if (this.moveHandle == HandlePosition.Top)
                        {
                            this.setTop(p);
                        }
                        break;

                    case "handleBottom":
                        if (this.moveHandle == HandlePosition.Bottom)
                        {
                            this.setBottom(p);
                        }
                        break;
                    
                    case "handleLeft":
                        if (this.moveHandle == HandlePosition.Left)
                        {
                            this.setLeft(p);
                        }
                        break;

                    case "handleRight":
                        if (this.moveHandle == HandlePosition.Right)
                        {
                            this.setRight(p);
                        }
                        break;

                    case "handleTopLeft":
                        if (this.moveHandle == HandlePosition.TopLeft)
                        {
                            this.setTop(p);
                            this.setLeft(p);
                        }
                        break;

                    case "handleTopRight":
                        if (this.moveHandle == HandlePosition.TopRight)
                        {
                            this.setTop(p);
                            this.setRight(p);
                        }
                        break;

                    case "handleBottomLeft":
                        if (this.moveHandle == HandlePosition.BottomLeft)
                        {
                            this.setBottom(p);
                            this.setLeft(p);
                        }
                        break;

                    case "handleBottomRight":
                        if (this.moveHandle == HandlePosition.BottomRight)
                        {
                            this.setBottom(p);
                            this.setRight(p);
                        }
                        break;
                }
            }
        }

        private void hanlde_KeyDown(object sender, KeyEventArgs e)
        {
            // Arrow keys move the chosen edge one unit in the arrow's direction. Any other key
            // returns before e.Handled is set, so it stays unhandled.
            int topbottomOffset = 0;    
            int leftrightOffset = 0;

            switch (e.Key)
            {
                case Key.Up:
                    topbottomOffset = -1;
                    break;

                case Key.Down:
                    topbottomOffset = 1;
                    break;

                case Key.Left:
                    leftrightOffset = -1;
                    break;

                case Key.Right:
                    leftrightOffset = 1;
                    break;

                default:
                    return;
            }

            FrameworkElement fe = sender as FrameworkElement;
            if (fe != null)
            {
                switch (fe.Name)
                {
                    case "handleTop":
                        // Current sizes come from the row and column definitions. Top and left add
                        // the offset while bottom and right subtract it, so Up on the bottom
                        // handle grows the bottom band, for example from 40 to 41, which lifts the
                        // edge.
                        this.setTop(this.rdTop.ActualHeight + topbottomOffset);
                        break;

                    case "handleBottom":
                        this.setBottom(this.rdBottom.ActualHeight - topbottomOffset);
                        break;

                    case "handleLeft":
                        this.setLeft(this.cdLeft.ActualWidth + leftrightOffset);
                        break;

                    case "handleRight":
                        this.setRight(this.cdRight.ActualWidth - leftrightOffset);
                        break;

                    case "handleTopLeft":
                        this.setTop(this.rdTop.ActualHeight + topbottomOffset);
                        this.setLeft(this.cdLeft.ActualWidth + leftrightOffset);
                        break;

                    case "handleTopRight":
                        this.setTop(this.rdTop.ActualHeight + topbottomOffset);
                        this.setRight(this.cdRight.ActualWidth - leftrightOffset);
                        break;

                    case "handleBottomLeft":
                        this.setBottom(this.rdBottom.ActualHeight - topbottomOffset);
                        this.setLeft(this.cdLeft.ActualWidth + leftrightOffset);
                        break;

                    case "handleBottomRight":
                        this.setBottom(this.rdBottom.ActualHeight - topbottomOffset);
                        this.setRight(this.cdRight.ActualWidth - leftrightOffset);
                        break;
                }
            }
            // Marks arrow keys as handled so they are not routed on to other handlers.
            e.Handled = true;
        }
        #endregion rem

        #region Private Method
        /// <summary>
        /// Maps a handle's Name to a HandlePosition. Any other element sets None, which disables
        /// dragging.
        /// </summary>
        private void setMoveFlg(FrameworkElement fe)
        {
            if (fe != null)
            {
                switch (fe.Name)
                {
                    case "handleTop":
                        this.moveHandle = HandlePosition.Top;
                        break;

                    case "handleBottom":
                        this.moveHandle = HandlePosition.Bottom;
                        break;

                    case "handleLeft":
                        this.moveHandle = HandlePosition.Left;
                        break;

                    case "handleRight":
                        this.moveHandle = HandlePosition.Right;
                        break;

                    case "handleTopLeft":
                        this.moveHandle = HandlePosition.TopLeft;
                        break;

                    case "handleTopRight":
                        this.moveHandle = HandlePosition.TopRight;
                        break;

                    case "handleBottomLeft":
                        this.moveHandle = HandlePosition.BottomLeft;
                        break;

                    case "handleBottomRight":
                        this.moveHandle = HandlePosition.BottomRight;
                        break;

                    default:
                        this.moveHandle = HandlePosition.None;
                        break;
                }
            }
        }

        private void setTop(Point pos)
        {
            this.setTop(pos.Y);
        }

        /// <summary>
        /// Turns the pointer's Y into a distance from the bottom edge: in a grid 300 high, Y 260
        /// gives a bottom margin of 40.
        /// </summary>
        private void setBottom(Point pos)
        {
            this.setBottom(this.gridTrim.ActualHeight - pos.Y);
        }

        private void setLeft(Point pos)
        {
            this.setLeft(pos.X);
        }

        private void setRight(Point pos)
        {
            this.setRight(this.gridTrim.ActualWidth - pos.X);
        }

        /// <summary>
        /// Negative values clamp to 0. A non-negative value is written only if the bottom band plus
        /// the value plus minArea stays under the image height; otherwise the box keeps its old
        /// text. For example, with an image 300 high and a bottom of 100, a top of 179 is accepted
        /// and 180 is not.
        /// </summary>
        private void setTop(double pos)
        {
            if (pos >= 0)
            {
                if (this.rdBottom.ActualHeight + pos + minArea < this.image.ActualHeight)
                {
                    this.textTop.Text = pos.ToString();
                }
            }
            else
            {
                this.textTop.Text = "0";
            }
        }

        /// <summary>
        /// Same rule as setTop, mirrored: the value is checked against the current top band.
        /// </summary>
        private void setBottom(double pos)
        {
            if (pos >= 0)
            {
                if (this.rdTop.ActualHeight + pos + minArea < this.image.ActualHeight)
                {
                    this.textBottom.Text = pos.ToString();
                }
            }
            else
            {
                this.textBottom.Text = "0";
            }
        }

        /// <summary>
        /// Horizontal counterpart of setTop, checked against the right band and the image width.
        /// </summary>
        private void setLeft(double pos)
        {
            if (pos >= 0)
            {
                if (this.cdRight.ActualWidth + pos + minArea < this.image.ActualWidth)
                {
                    this.textLeft.Text = pos.ToString();
                }
            }
            else
            {
                this.textLeft.Text = "0";
            }
        }

        private void setRight(double pos)
        {
            if (pos >= 0)
            {
                if (this.cdLeft.ActualWidth + pos + minArea < this.image.ActualWidth)
                {
                    this.textRight.Text = pos.ToString();
                }
            }
            else
            {
                this.textRight.Text = "0";
            }
        }
        #endregion Private Method
    }
}
