/*
 * Shows or hides a Window's minimize box and maximize box, and turns its resizable border on or
 * off, through three attached bool properties. Each change edits one bit of the native window
 * style through the user32 GetWindowLong/SetWindowLong family. If the window has no native handle
 * yet, the edit is queued on SourceInitialized. The defaults are true, and WPF does not run the
 * change callback for a default value, so an unset property leaves the style as WPF created it.
 */
namespace Dorlania.CYTETEC.Common.Behaviors {
    using System;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Interop;

    /// <summary>
    /// WindowMenuBehavior
    /// Behaviors between View and ViewModel
    /// <code>
    /// Window에서 Minimize 와 Maximize 을 Visible 여부를 결정할 수 있다.
    /// behavior:WindowMenuBehavior.IsShowMinimizeBox = "true" 최소화 보여줌
    /// behavior:WindowMenuBehavior.IsShowMaximizeBox = "true" 최대화 보여줌
    /// behavior:WindowMenuBehavior.IsResizable = "true" 창 크기 조절
    /// </code>
    /// </summary>
    public static class WindowMenuBehavior {
        /// <summary>
        /// P/Invoke declarations for user32: the Long pair is used in a 32-bit process and the
        /// LongPtr pair in a 64-bit one, chosen by IntPtr.Size below.
        /// </summary>
        private static class NativeMethods {
            [DllImport("user32", CharSet = CharSet.Auto)]
            public static extern int GetWindowLong(
                HandleRef window, int index);

            [DllImport("user32", CharSet = CharSet.Auto)]
            public static extern int SetWindowLong(
                HandleRef window, int index, int value);

            [DllImport("user32", CharSet = CharSet.Auto)]
            public static extern IntPtr GetWindowLongPtr(
                HandleRef window, int index);

            [DllImport("user32", CharSet = CharSet.Auto)]
            public static extern IntPtr SetWindowLongPtr(
                HandleRef window, int index, IntPtr value);
        }

        /// <summary>
        /// Index passed to Get/SetWindowLong to select the window style value.
        /// </summary>
        private const int GWL_STYLE = -16;
        /// <summary>
        /// Win32 style bits: maximize box, minimize box, and WS_SIZEBOX, the sizing border that
        /// lets the user resize the window.
        /// </summary>
        private const int WS_MAXIMIZEBOX = 0x00010000;
        private const int WS_MINIMIZEBOX = 0x00020000;
        private const int WS_SIZEBOX = 0x00040000;

        public static readonly DependencyProperty IsShowMinimizeBoxProperty =
            DependencyProperty.RegisterAttached("IsShowMinimizeBox", typeof(bool), typeof(WindowMenuBehavior),
                                                 new UIPropertyMetadata(true, new PropertyChangedCallback(onPropertyChanged)));
        public static readonly DependencyProperty IsShowMaximizeBoxProperty =
            DependencyProperty.RegisterAttached("IsShowMaximizeBox", typeof(bool), typeof(WindowMenuBehavior),
                                                 new UIPropertyMetadata(true, new PropertyChangedCallback(onPropertyChanged)));
        public static readonly DependencyProperty IsResizableProperty =
            DependencyProperty.RegisterAttached("IsResizable", typeof(bool), typeof(WindowMenuBehavior),
                                                 new UIPropertyMetadata(true, new PropertyChangedCallback(onPropertyChanged)));

        [AttachedPropertyBrowsableForType(typeof(Window))]
        public static bool GetIsShowMinimizeBox(DependencyObject obj) {
            return (bool)obj.GetValue(IsShowMinimizeBoxProperty);
        }

        [AttachedPropertyBrowsableForType(typeof(Window))]
        public static void SetIsShowMinimizeBox(DependencyObject obj, bool value) {
            obj.SetValue(IsShowMinimizeBoxProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(Window))]
        public static bool GetIsShowMaximizeBox(DependencyObject obj) {
            return (bool)obj.GetValue(IsShowMaximizeBoxProperty);
        }

        [AttachedPropertyBrowsableForType(typeof(Window))]
        public static void SetIsShowMaximizeBox(DependencyObject obj, bool value) {
            obj.SetValue(IsShowMaximizeBoxProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(Window))]
        public static bool GetIsResizable(DependencyObject obj) {
            return (bool)obj.GetValue(IsResizableProperty);
        }

        [AttachedPropertyBrowsableForType(typeof(Window))]
        public static void SetIsResizable(DependencyObject obj, bool value) {
            obj.SetValue(IsResizableProperty, value);
        }

        private static void onPropertyChanged(
            DependencyObject sender, DependencyPropertyChangedEventArgs e) {
            if (!(sender is Window window)) {
                return;
            }

            // The handle is zero until the window's HwndSource is created, which is the moment
            // SourceInitialized fires.
            if (new WindowInteropHelper(window).Handle != IntPtr.Zero) {
                changeWindowStyle(window, e);
            } else {
                // One lambda is added per property change made before the handle exists; each
                // captures its own e, so all of them run once the handle exists.
                window.SourceInitialized += (obj, args) => {
                    // The lambda reads the property value when it runs, not when it was queued, so
                    // two changes made before the handle exists both apply the latest value.
                    changeWindowStyle(window, e);
                };
            }
        }

        private static void changeWindowStyle(
            Window window, DependencyPropertyChangedEventArgs e) {
            IntPtr handle = new WindowInteropHelper(window).Handle;
            var handleRef = new HandleRef(window, handle);

            // The current style is read first so that only one bit changes and all other style
            // bits are kept.
            int curStyle = getWindowStyle(handleRef);
            int newStyle = curStyle;

            // The switch uses the name of the changed property, so each call touches only that
            // property's bit; any other name leaves newStyle equal to curStyle and nothing is
            // written.
            switch (e.Property.Name) {
                case "IsShowMinimizeBox":
                    // The live value is read from the window rather than from e.NewValue. For
                    // example, setting IsShowMaximizeBox to false clears bit 0x00010000 and leaves
                    // the minimize and sizing bits alone.
                    if ((bool)window.GetValue(IsShowMinimizeBoxProperty)) {
                        newStyle |= WS_MINIMIZEBOX;
                    } else {
                        newStyle &= ~WS_MINIMIZEBOX;
                    }
                    break;
                case "IsShowMaximizeBox":
                    if ((bool)window.GetValue(IsShowMaximizeBoxProperty)) {
                        newStyle |= WS_MAXIMIZEBOX;
                    } else {
                        newStyle &= ~WS_MAXIMIZEBOX;
                    }
                    break;
                case "IsResizable":
                    if ((bool)window.GetValue(IsResizableProperty)) {
                        newStyle |= WS_SIZEBOX;
                    } else {
                        newStyle &= ~WS_SIZEBOX;
                    }
                    break;
                default:
                    break;
            }

            // The native write is skipped when the bit already has the wanted state.
            if (curStyle != newStyle) {
                setWindowStyle(handleRef, newStyle);
            }
        }

        private static int getWindowStyle(HandleRef handle) {
            // IntPtr.Size is 4 in a 32-bit process, where the non-Ptr function is used.
            if (IntPtr.Size == 4) {
                return NativeMethods.GetWindowLong(handle, GWL_STYLE);
            } else {
                // The style is a 32-bit value, so the pointer-sized result is narrowed back to
                // int.
                return (int)NativeMethods.GetWindowLongPtr(handle, GWL_STYLE);
            }
        }

        private static void setWindowStyle(HandleRef handle, int style) {
            if (IntPtr.Size == 4) {
                NativeMethods.SetWindowLong(handle, GWL_STYLE, style);
            } else {
                // The int style is widened into an IntPtr for the 64-bit setter.
                NativeMethods.SetWindowLongPtr(handle, GWL_STYLE, new IntPtr(style));
            }
        }
    }
}
