/*
 * Turns a TextBox into a whole-number field through attached properties. Setting IsNumeric to true
 * attaches two handlers: OnKeyDown filters keys as they are typed, and OnLostFocus checks the
 * final text when the box loses focus. Minimum, Maximum, ErroString and IsErrorString are read
 * only inside OnLostFocus, so changing them later takes effect at the next focus loss without
 * re-attaching anything. Text that is in range, or empty, is left exactly as typed.
 */
namespace Dorlania.CYTETEC.Common.Behaviors {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using WinForms = System.Windows.Forms;

    
    /// <summary>
    /// 숫자만 입력하도록하는 Behavior
    /// <code>
    /// behavior:NumericBehavior.IsNumeric = "true"
    /// <example>최소값과 최대값을 설정하려면
    /// behavior:NumericBehavior.IsNumeric = "true"
    /// behavior:NumericBehavior.Minimum = "1"
    /// behavior:NumericBehavior.Maximum = "100"
    /// </example>
    /// </code>
    /// </summary>
    public static class NumericBehavior {
        /// <summary>
        /// Used as the lower bound when Minimum is not set on the TextBox.
        /// </summary>
        private const int MINIMUM = -999;
        /// <summary>
        /// Used as the upper bound when Maximum is not set, so typing 1234 with no Maximum becomes
        /// 999 on focus loss.
        /// </summary>
        private const int MAXIMUM = 999;
        /// <summary>
        /// Default replacement text, used when the text does not parse and, if IsErrorString is
        /// true, when the value is out of range.
        /// </summary>
        private const string ERROR_STRING = "1";
        /// <summary>
        /// Default for IsErrorString: false means out-of-range values are clamped to the bound
        /// instead of being replaced by ErroString.
        /// </summary>
        private const bool ERROR_CHECK = false;

        /// <summary>
        /// 최소값 속성
        /// behavior:NumericBehavior.Minimum="1"
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.RegisterAttached("Minimum", typeof(int), typeof(NumericBehavior), new UIPropertyMetadata(MINIMUM));

        /// <summary>
        /// 최대값 속성
        /// behavior:NumericBehavior.Maximum="1"
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.RegisterAttached("Maximum", typeof(int), typeof(NumericBehavior), new UIPropertyMetadata(MAXIMUM));

        /// <summary>
        /// 최대값 초과 입력시 Error 입력
        /// behavior:NumericBehavior.ErroString="1"
        /// </summary>
        public static readonly DependencyProperty ErroStringProperty =
            DependencyProperty.RegisterAttached("ErroString", typeof(string), typeof(NumericBehavior), new UIPropertyMetadata(ERROR_STRING));

        /// <summary>
        /// 숫자만 입력가능하게 한다.
        /// behavior:NumericBehavior.IsNumeric="true" to use this behavior
        /// </summary>
        public static readonly DependencyProperty IsNumericProperty =
            DependencyProperty.RegisterAttached("IsNumeric", typeof(bool), typeof(NumericBehavior),
                new UIPropertyMetadata(false, new PropertyChangedCallback(IsNumericChanged)));

        /// <summary>
        /// 값 오류시 Error 문자열 표시
        /// behavior:NumericBehavior.IsErrorString="true"
        /// </summary>
        public static readonly DependencyProperty IsErrorStringProperty =
            DependencyProperty.RegisterAttached("IsErrorString", typeof(bool), typeof(NumericBehavior),
                new UIPropertyMetadata(ERROR_CHECK));

        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static int GetMinimum(DependencyObject obj) {
            return (int)obj.GetValue(MinimumProperty);
        }

        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static void SetMinimum(DependencyObject obj, int value) {
            obj.SetValue(MinimumProperty, value);
        }
        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static int GetMaximum(DependencyObject obj) {
            return (int)obj.GetValue(MaximumProperty);
        }

        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static void SetMaximum(DependencyObject obj, int value) {
            obj.SetValue(MaximumProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static string GetErroString(DependencyObject obj) {
            return (string)obj.GetValue(ErroStringProperty);
        }

        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static void SetErroString(DependencyObject obj, string value) {
            obj.SetValue(ErroStringProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static bool GetIsNumeric(DependencyObject obj) {
            return (bool)obj.GetValue(IsNumericProperty);
        }

        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static void SetIsNumeric(DependencyObject obj, bool value) {
            obj.SetValue(IsNumericProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static bool GetIsErrorString(DependencyObject obj) {
            return (bool)obj.GetValue(IsErrorStringProperty);
        }

        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        public static void SetIsErrorString(DependencyObject obj, bool value) {
            obj.SetValue(IsErrorStringProperty, value);
        }

        /// <summary>
        /// 숫자 체크 핸들러 연결 및 제거
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private static void IsNumericChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
            // Only a TextBox gets handlers; the property can be set on any other element but has
            // no effect there.
            if (sender is TextBox textBox) {
                //키 입력 및 포커스 이벤트 제거
                textBox.KeyDown -= OnKeyDown;
                textBox.LostFocus -= OnLostFocus;
                //숫자만 취급을 true인 상태이면 핸들 넘겨줌
                if (((bool?)e.NewValue).GetValueOrDefault()) {
                    // Both handlers were removed just above, so setting true twice still leaves
                    // one subscription of each, and setting false leaves none.
                    textBox.KeyDown += OnKeyDown;
                    textBox.LostFocus += OnLostFocus;
                }
            }
        }

        /// <summary>
        /// 키가 입력되었을 때 호출됨
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private static void OnKeyDown(object sender, KeyEventArgs e) {
            if (sender is TextBox) {
                // The modifier state comes from Windows Forms rather than from the WPF event, and
                // any key pressed while Shift is held is rejected, including Shift+Tab and the
                // shifted digit-row symbols.
                if ((WinForms.Control.ModifierKeys & WinForms.Keys.Shift) != WinForms.Keys.Shift) {
                    // Accepted keys are the top-row and keypad digits, the main-keyboard minus
                    // key, Delete, Backspace, Tab and Escape; arrows, Home, End, Enter, letters,
                    // the keypad minus and the decimal point all fall to the else branch.
                    if ((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.OemMinus ||
                        (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key == Key.Delete || 
                        e.Key == Key.Back || e.Key == Key.Tab || e.Key == Key.Escape) {
                        // The handler's only effect is the Handled flag: false here for accepted
                        // keys, true below for everything else.
                        e.Handled = false;
                    } else {
                        e.Handled = true;
                    }
                } else {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 입력된 값이 범위내에 들어오는지 체크
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private static void OnLostFocus(object sender, RoutedEventArgs e) {
            if (sender is TextBox textBox) {
                // An empty box is never replaced or clamped, so the user can clear the field.
                if (!string.IsNullOrEmpty(textBox.Text)) {
                    // Parsing is integer-only, so "-", "1.5" or "12a" fail and go to the else
                    // branch.
                    if (int.TryParse(textBox.Text, out int num)) {
                        int min = GetMinimum(textBox);
                        int max = GetMaximum(textBox);

                        // Bounds are inclusive: with Minimum 1 and Maximum 100, "1" and "100"
                        // stay, "0" becomes "1" and "150" becomes "100", or ErroString for both
                        // when IsErrorString is true.
                        if (num < min) {
                            if (GetIsErrorString(textBox)) {
                                textBox.Text = GetErroString(textBox);
                            } else {
                                textBox.Text = min.ToString();
                            }
                        } else if (max < num) {
                            if (GetIsErrorString(textBox)) {
                                textBox.Text = GetErroString(textBox);
                            } else {
                                textBox.Text = max.ToString();
                            }
                        }
                    } else {
                        // Unparseable text is replaced by ErroString whether or not IsErrorString
                        // is true.
                        textBox.Text = GetErroString(textBox);
                    }
                }
            }
        }
    }
}
