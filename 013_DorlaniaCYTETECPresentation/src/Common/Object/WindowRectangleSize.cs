/*
 * Holds a window's screen rectangle as six integers: four edges plus width and height. It can be
 * filled from explicit values, from another instance, or from a WPF Window's position and actual
 * size, optionally scaled from 96-DPI units by a DPI value. Instances compare with ==, !=, Equals
 * and GetHashCode over the stored fields, subtract field by field, test point containment and
 * check whether they span half the primary working area's width and its full height. Nothing ties
 * width to right minus left: the four-edge Set derives it, but the six-argument constructor and
 * subtraction store whatever they are given.
 */
using System;
using System.Windows;
using Dorlania.CYTETEC.Presentation.Common.Object;

namespace Dorlania.CYTETEC.Presentation.Common.Object
{
    /// <summary>
    /// スクリーン座標＆サイズ情報構造体
    /// </summary>
    public class WindowRectangleSize
    {
        /// <summary>
        /// 上
        /// </summary>
        public int top { get; set; }
        /// <summary>
        /// 下
        /// </summary>
        public int bottom { get; set; }
        /// <summary>
        /// 左
        /// </summary>
        public int left { get; set; }
        /// <summary>
        /// 右
        /// </summary>
        public int right { get; set; }
        /// <summary>
        /// 高さ
        /// </summary>
        public int height { get; set; }
        /// <summary>
        /// 幅
        /// </summary>
        public int width { get; set; }

        /// <summary>
        /// ０が初期値
        /// </summary>
        public WindowRectangleSize()
        {
            top = bottom = left = right = height = width = 0;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="Top">上</param>
        /// <param name="Bottom">下</param>
        /// <param name="Left">左</param>
        /// <param name="Right">右</param>
        /// <param name="Height">高さ</param>
        /// <param name="Width">幅</param>
        public WindowRectangleSize(int Top, int Bottom, int Left, int Right, int Height, int Width)
        {
            this.top = Top;
            this.bottom = Bottom;
            this.left = Left;
            this.right = Right;
            this.height = Height;
            this.width = Width;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WindowRectangleSize(Window w, double Dpi)
        {
            // With a null window every field keeps its int default of 0, so IsZero reports true.
            if (w != null)
            {
                Set(w, Dpi);
            }
        }

        public WindowRectangleSize(WindowRectangleSize that)
        {
            // Accessing fields of a null argument throws NullReferenceException.
            this.top = that.top;
            this.bottom = that.bottom;
            this.left = that.left;
            this.right = that.right;
            this.width = that.width;
            this.height = that.height;
        }

        public Boolean IsZero()
        {
            return (this.top == 0 && this.bottom == 0
                            && this.left == 0 && this.right == 0
                            && this.height == 0 && this.width == 0
                            );
        }

        /// <summary>
        /// 値のセット
        /// </summary>
        public void Set(WindowRectangleSize that)
        {
            this.top = that.top;
            this.bottom = that.bottom;
            this.left = that.left;
            this.right = that.right;
            this.width = that.width;
            this.height = that.height;
        }

        /// <summary>
        /// 値のセット
        /// </summary>
        public void Set(Window w)
        {
            // Each value is truncated before adding: Top 10.7 and ActualHeight 20.6 give top 10
            // and bottom 30, and width and height agree with the edges.
            if (w != null)
            {
                this.top = (int)w.Top;
                this.bottom = (int)w.Top + (int)w.ActualHeight;
                this.left = (int)w.Left;
                this.right = (int)w.Left + (int)w.ActualWidth;

                this.width = (int)w.ActualWidth;
                this.height = (int)w.ActualHeight;

            }
        }

        private void Set(Window w, double dpi)
        {
            // Scales WPF's 96-DPI units to device pixels. At 144 DPI the ratio is 1.5, so Top 100
            // and ActualHeight 200 give top 150, bottom 450 and height 300. Sums are truncated
            // after scaling, so bottom can differ from top plus height by one.
            double ratio = dpi / 96;

            if (w != null)
            {
                this.top = (int)(w.Top * ratio);
                this.bottom = (int)((w.Top + w.ActualHeight) * ratio);
                this.left = (int)(w.Left * ratio);
                this.right = (int)((w.Left + w.ActualWidth) * ratio);

                this.width = (int)(w.ActualWidth * ratio);
                this.height = (int)(w.ActualHeight * ratio);

            }
        }

        /// <summary>
        /// 値のセット
        /// </summary>
        /// <param name="Top">上</param>
        /// <param name="Bottom">下</param>
        /// <param name="Left">左</param>
        /// <param name="Right">右</param>
        public void Set(int Top, int Bottom, int Left, int Right)
        {
            this.top = Top;
            this.bottom = Bottom;
            this.left = Left;
            this.right = Right;

            // Derived from the edges: Set(10, 50, 20, 80) stores width 60 and height 40.
            this.width = Right - Left;
            this.height = Bottom - Top;

        }

        /// <summary>
        /// 値の検査
        /// </summary>
        public Boolean Contains(Point ScreenPoint)
        {
            Boolean ret = false;

            // Coordinates are truncated before the test, so X 99.9 becomes 99.
            int X = (int)ScreenPoint.X;
            int Y = (int)ScreenPoint.Y;

            // Strict inequalities exclude the border. With left 0 and width 100, X 0 and X 100 are
            // outside and 1 through 99 inside. The test uses left plus width and ignores right.
            ret = (this.left < X) && (X < (this.left + this.width))
                && (this.top < Y) && (Y < (this.top + this.height));

            return ret;
        }

        /// <summary>
        /// ==オペレイター
        /// </summary>
        public static Boolean operator ==(WindowRectangleSize w1, WindowRectangleSize w2)
        {
            // Dereferences both operands, so comparing with a null reference through == or !=
            // throws NullReferenceException.
            bool ret = ((w1.top == w2.top) && (w1.bottom == w2.bottom) && (w1.left == w2.left) &&
                (w1.right == w2.right) && (w1.height == w2.height) && (w1.width == w2.width));
            return ret;
        }

        /// <summary>
        /// !=オペレイター
        /// </summary>
        public static Boolean operator !=(WindowRectangleSize w1, WindowRectangleSize w2)
        {
            bool ret = !((w1.top == w2.top) && (w1.bottom == w2.bottom) && (w1.left == w2.left) &&
                (w1.right == w2.right) && (w1.height == w2.height) && (w1.width == w2.width));
            return ret;
        }

        /// <summary>
        /// -オペレイター
        /// </summary>
        public static WindowRectangleSize operator -(WindowRectangleSize w1, WindowRectangleSize w2)
        {
            // Width and height are subtracted independently, not recomputed from the resulting
            // edges.
            return new WindowRectangleSize(w1.top - w2.top, w1.bottom - w2.bottom, w1.left - w2.left,
                w1.right - w2.right, w1.height - w2.height, w1.width - w2.width);
        }

        /// <summary>
        /// Equals
        /// </summary>
        public override bool Equals(object obj)
        {
            bool ret = false;

            // Requires the exact same runtime type, then delegates to the field-by-field ==
            // operator.
            if ((obj != null) && (this.GetType() == obj.GetType()))
            {
                WindowRectangleSize that = (WindowRectangleSize)obj;
                ret = (this == that);
            }

            return ret;

        }

        public Boolean IsHalfSizeOfScreen()
        {
            bool ret = false;
            // Takes half the primary screen's working-area width and the full working-area height,
            // each multiplied by InitializePresentation.SystemDpiScale and truncated. For example,
            // a 1920 by 1040 working area at scale 1.25 gives width 1200 and height 1300.
            int width = (int)(System.Windows.Forms.SystemInformation.WorkingArea.Width * InitializePresentation.SystemDpiScale / 2);
            int height = (int)(System.Windows.Forms.SystemInformation.WorkingArea.Height * InitializePresentation.SystemDpiScale);
            // Allowing width plus one covers an odd total halved with truncation, for example 2401
            // giving 1200 while the window is 1201.
            ret = ((this.width == width || this.width == width + 1) && this.height == height);

            return ret;
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        public override int GetHashCode()
        {
            // Uses only fields that == compares, so equal rectangles hash equally; height and
            // width do not contribute.
            return (this.top * this.left + this.right * this.bottom);
        }

    }


}
