/*
 * Numeric spin box that keeps its text box to whole numbers from 0 to 999 and snaps any invalid or
 * out-of-range entry back to a default value. Typing is rechecked on every text change, and each
 * repeat button adds the integer in its Tag to the current value. The default, set with SetDefNo,
 * is 0 until set and also fills an empty box when the control loads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCSpinNumBox.xaml の相互作用ロジック
    /// </summary>
    public partial class UCSpinNumBox : UserControl
    {
        private int defNo;

        private const int MAX_COUNT = 999;
        private const int MIN_COUNT = 0;

        public string Text
        {
            get
            {
                return textBoxNo.Text;
            }
            set
            {
                textBoxNo.Text = value;
                // The tooltip keeps the value assigned through this property, so it still shows
                // that value after the user edits the box.
                textBoxNo.ToolTip = "元の値：" + value;
            }
        }

        public UCSpinNumBox()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // デフォルト値の読み込み
            if (string.IsNullOrEmpty(textBoxNo.Text))
            {
                textBoxNo.Text = defNo.ToString();
            }
        }

        private void textBoxNo_TextChanged(object sender, TextChangedEventArgs e)
        {
            string str = textBoxNo.Text.Replace(" ", "");
            int num;
            // Text that does not parse, including an emptied box, is replaced by the default at
            // once.
            if (!int.TryParse(str, out num))
            {
                textBoxNo.Text = defNo.ToString();
                return;
            }

            // A single digit is left as typed, while longer text is rewritten in its plain form,
            // so "007" becomes "7".
            if (textBoxNo.Text.Length <= 1)
            {
                return;
            }
            try
            {
                if (num < 0 || num > MAX_COUNT)
                {
                    textBoxNo.Text = defNo.ToString();
                }
                else
                {
                    textBoxNo.Text = num.ToString();
                }
            }
            catch { textBoxNo.Text = defNo.ToString(); }
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            RepeatButton btn = sender as RepeatButton;
            if (btn == null)
            {
                return;
            }

            try
            {
                int num = int.Parse(btn.Tag.ToString());
                int curNum = int.Parse(textBoxNo.Text);
                int temp = curNum + num;
                // Stepping past either end resets to the default instead of clamping: with a
                // default of 10, pressing +1 at 999 gives 10.
                if (temp < 0 || temp > MAX_COUNT)
                {
                    textBoxNo.Text = defNo.ToString();
                    return;
                }
                textBoxNo.Text = temp.ToString();
            }
            catch { }
        }

        public void SetDefNo(int defNo)
        {
            this.defNo = defNo;
        }
    }
}
