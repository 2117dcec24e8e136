/*
 * Provides the page navigation bar, with previous and next buttons, a page-number box and a
 * total-page label. A button click reads the destination from the button's Tag into NextBookNo and
 * raises MovePage. Pressing Return in the box, or clicking the move button, raises MoveClicked and
 * leaves reading the number to the handler. IsDataLoaded gates the buttons: it is cleared after
 * each MovePage and must be set true again by the owner before another button click takes effect.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCMovePagePreviousAndNext.xaml の相互作用ロジック
    /// </summary>
    public partial class UCMovePagePreviousAndNext : UserControl
    {
        /// <summary>
        /// The event type is the nested EventHandler delegate declared below, which shadows
        /// System.EventHandler inside this class.
        /// </summary>
        public event EventHandler MovePage;

        //前のページ、次のページの番号取得
        public int NextBookNo { get; set; }

        //見開き遷移が完了しているかどうか
        public bool IsDataLoaded { get; set; }

        public UCMovePagePreviousAndNext()
        {
            InitializeComponent();
        }

        /// <summary>
        /// リンクボタンをタップ
        /// </summary>
        private void stackPanelMovePage_Click(object sender, RoutedEventArgs e)
        {
            // The handler uses OriginalSource, so it receives clicks that bubble up from any
            // Button inside the panel.
            if (e.OriginalSource is Button obj)
            {
                //移動可能な場合
                if (obj.IsEnabled && this.IsDataLoaded)
                {
                    // Tag must hold the destination number as text. A value that does not parse
                    // ends the click without raising MovePage.
                    if (!int.TryParse(obj.Tag.ToString(), out int no)) return;

                    //移動先のページを設定する
                    this.NextBookNo = no;

                    //前ページイベントを発火させる
                    this.MovePage(this, EventArgs.Empty);
                    //ページスキップ用
                    this.IsDataLoaded = false;
                }
            }
        }

        /// <summary>
        /// ボタンの有効化
        /// </summary>
        /// <param name="enable">使えるかどうか</param>
        /// <param name="buttonNo">-1は前、0は両方、1は次のボタンが対象</param>
        public void EnablePageButton(bool enable, int buttonNo)
        {
            switch (buttonNo)
            {
                case -1:
                    buttonPrevious.IsEnabled = enable;
                    break;
                case 0:
                    buttonNext.IsEnabled = enable;
                    buttonPrevious.IsEnabled = enable;
                    break;
                case 1:
                    buttonNext.IsEnabled = enable;
                    break;
                // Any value other than -1, 0 or 1 leaves both buttons unchanged.
                default:
                    break;
            }
        }

        /// <summary>
        /// A null value shows only "ページ". A value of 120 shows "/ 120 ページ".
        /// </summary>
        public void SetLastPage(int? lastPage)
        {
            if (!lastPage.HasValue)
            {
                this.textBlockAllPage.Text = "ページ";
            }
            else
            {
                this.textBlockAllPage.Text = string.Format("/ {0} ページ", lastPage);
            }
        }

        public delegate void EventHandler(object sender, EventArgs e);
        public delegate void MoveEventHandler();

        //ページキーが押された
        public event MoveEventHandler MoveClicked;
        /// <summary>
        /// Return raises MoveClicked only when a handler is attached; other keys are ignored.
        /// </summary>
        private void textBoxPageNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && this.MoveClicked != null)
            {
                this.MoveClicked();
            }
        }

        private void buttonMove_Click(object sender, RoutedEventArgs e)
        {
            if (this.MoveClicked != null)
            {
                this.MoveClicked();
            }
        }

        /// <summary>
        /// Focusing the box on load lets a page number be typed at once.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            textBoxPageNo.Focus();
        }
    }
}
