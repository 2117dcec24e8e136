/*
 * Makes a UIElement pass mouse-wheel input to its visual parent instead of using it. When Bubbles
 * is true, every PreviewMouseWheel on the element is marked handled. A new MouseWheel event with
 * the same device, timestamp and delta is then raised on the element's visual parent, so a parent
 * ScrollViewer can scroll.
 */
namespace Dorlania.CYTETEC.Common.Behaviors {
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// WheelScrollBehavior
    /// 컨트롤의 마우스 휠 버블링 여부를 설정하는 컨트롤(버블링 처리때문에 원래 단위보다 작게 스크롤 된다.)
    /// <example>
    /// behavior:WheelScrollBehavior.Bubbles=true(false) or 1(0)
    /// </example>
    /// </summary>
    public static class WheelScrollBehavior {
        public static readonly DependencyProperty BubblesProperty =
            DependencyProperty.RegisterAttached(
                "Bubbles", typeof(bool), typeof(WheelScrollBehavior),
                new UIPropertyMetadata(onPropertyChanged));
        [AttachedPropertyBrowsableForType(typeof(UIElement))]
        public static bool GetBubbles(DependencyObject obj) {
            return (bool)obj.GetValue(BubblesProperty);
        }
        [AttachedPropertyBrowsableForType(typeof(UIElement))]
        public static void SetBubbles(DependencyObject obj, bool value) {
            obj.SetValue(BubblesProperty, value);
        }
        private static void onPropertyChanged(
            DependencyObject sender, DependencyPropertyChangedEventArgs e) {
            if (!(sender is UIElement element)) {
                return;
            }

            // Setting false after true unsubscribes the handler. With no default given in the
            // metadata, the default is false, so nothing happens until it is set to true.
            if ((bool)e.NewValue) {
                element.PreviewMouseWheel += element_PreviewMouseWheel;
            } else {
                element.PreviewMouseWheel -= element_PreviewMouseWheel;
            }
        }
        private static void element_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
            // Handled is set before the checks below, so the wheel is swallowed even when the
            // event cannot be forwarded.
            e.Handled = true;

            FrameworkElement element = sender as FrameworkElement;
            if (element == null) {
                return;
            }

            var parent = VisualTreeHelper.GetParent(element) as UIElement;
            if (parent == null) {
                return;
            }
            var ee = new MouseWheelEventArgs(
                          e.MouseDevice, e.Timestamp, e.Delta);
            // The copy is raised as the bubbling MouseWheel event starting at the parent, so it
            // continues upward from there.
            ee.RoutedEvent = UIElement.MouseWheelEvent;
            parent.RaiseEvent(ee);
        }
    }
}
