/*
 * Draws a semi-transparent snapshot of a dragged element above an owner element. Setting
 * LeftOffset or TopOffset, in the owner's coordinates, asks the adorner layer to update. The layer
 * then calls GetDesiredTransform, which shifts the single ghost rectangle so the grabbed point
 * sits at those offsets. The caller must add the adorner to an AdornerLayer; until then the
 * setters only store values.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Dorlania.CYTETEC.Presentation.Common.DragDrop
{
    /// <summary>
    /// ドラッグ中の要素を半透明の影として表示するアドーナー
    /// </summary>
    public class DragAdorner : Adorner
    {
        /// <summary>
        /// Filled with a VisualBrush of the dragged element, so the ghost shows how that element
        /// currently looks.
        /// </summary>
        private readonly Rectangle ghost;
        /// <summary>
        /// The grab point inside the dragged element. It is subtracted so the ghost's corner does
        /// not jump to the pointer.
        /// </summary>
        private readonly Point dragPosition;
        private double leftOffset;
        private double topOffset;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner">アドーナーを表示する要素</param>
        /// <param name="adornElement">ドラッグする要素</param>
        /// <param name="opacity">不透明度</param>
        /// <param name="dragPosition">ドラッグを開始した要素内の位置</param>
        public DragAdorner(UIElement owner, UIElement adornElement, double opacity, Point dragPosition)
            : base(owner)
        {
            this.dragPosition = dragPosition;
            // The ghost is not hit-testable, so hit tests and drop targets see the elements
            // underneath it.
            this.IsHitTestVisible = false;

            var size = adornElement.RenderSize;
            this.ghost = new Rectangle()
            {
                Width = size.Width,
                Height = size.Height,
                Fill = new VisualBrush(adornElement) { Opacity = opacity }
            };
            // Registering the rectangle as a visual child lets the overrides below measure,
            // arrange and render it.
            this.AddVisualChild(this.ghost);
        }

        /// <summary>
        /// 左位置（アドーナーを表示する要素の座標）
        /// </summary>
        public double LeftOffset
        {
            get { return this.leftOffset; }
            set
            {
                this.leftOffset = value;
                this.updatePosition();
            }
        }

        /// <summary>
        /// 上位置（アドーナーを表示する要素の座標）
        /// </summary>
        public double TopOffset
        {
            get { return this.topOffset; }
            set
            {
                this.topOffset = value;
                this.updatePosition();
            }
        }

        private void updatePosition()
        {
            var layer = this.Parent as AdornerLayer;
            if (layer != null)
            {
                layer.Update(this.AdornedElement);
            }
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return this.ghost;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            this.ghost.Measure(constraint);
            return this.ghost.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The ghost is arranged at its own size at the origin; its position comes only from
            // the transform.
            this.ghost.Arrange(new Rect(this.ghost.DesiredSize));
            return finalSize;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            // Offsets (200, 150) with a drag position of (30, 10) translate the ghost by (170,
            // 140), which keeps the grabbed point at (200, 150).
            result.Children.Add(new TranslateTransform(this.leftOffset - this.dragPosition.X, this.topOffset - this.dragPosition.Y));
            return result;
        }
    }
}
