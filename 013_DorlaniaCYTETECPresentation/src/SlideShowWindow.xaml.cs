/*
 * Shows the image files from a folder next to a given file one at a time, with previous, next and
 * close buttons. The constructor collects the paths once into slidePaths. showSlide is the only
 * place that updates nowSlide, the image, the counter text and the button states, and the click
 * handlers only move the index by one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// SlideShowWindow.xaml の相互作用ロジック
    /// スライドショーファイルと同じ場所の、拡張子を除いたファイル名のフォルダにある画像をファイル名の順に表示する。
    /// </summary>
    public partial class SlideShowWindow : Window
    {
        private List<string> slidePaths = new List<string>();

        private int nowSlide;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="slideShowFilePath">スライドショーファイルのパス</param>
        public SlideShowWindow(string slideShowFilePath)
        {
            InitializeComponent();

            // The folder has the file's name without its extension and sits in the same directory.
            // For example, lessons\intro.show gives the folder lessons\intro. Directory.GetFiles
            // throws if that folder does not exist.
            string slideDirectory = Path.Combine(Path.GetDirectoryName(slideShowFilePath), Path.GetFileNameWithoutExtension(slideShowFilePath));

            string[] imageExtensions = { ".bmp", ".png", ".jpg", ".jpeg" };
            // Extensions are compared in lower case, so .PNG and .JPG also match, and any other
            // files are skipped. The full paths are sorted with the default string ordering.
            this.slidePaths.AddRange(Directory.GetFiles(slideDirectory).Where(f => imageExtensions.Contains(Path.GetExtension(f).ToLower())).OrderBy(f => f));

            this.showSlide(0);
        }

        private void showSlide(int index)
        {
            // An index out of range is ignored. This also covers an empty folder: nothing is
            // shown, and the buttons keep the state set in the XAML.
            if (index < 0 || index >= this.slidePaths.Count)
            {
                return;
            }
            this.nowSlide = index;

            var image = new BitmapImage();
            image.BeginInit();
            // OnLoad reads the whole image during EndInit, so the file is not kept open while the
            // slide is on screen.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.UriSource = new Uri(this.slidePaths[index]);
            image.EndInit();
            this.imageSlide.Source = image;

            // The counter starts at one, so index 0 of 5 slides shows "1 / 5". Prev is disabled
            // only on the first slide and Next only on the last.
            this.textBlockSlideCount.Text = string.Format("{0} / {1}", index + 1, this.slidePaths.Count);
            this.buttonPrev.IsEnabled = index > 0;
            this.buttonNext.IsEnabled = index < this.slidePaths.Count - 1;
        }

        private void buttonPrev_Click(object sender, RoutedEventArgs e)
        {
            this.showSlide(this.nowSlide - 1);
        }

        private void buttonNext_Click(object sender, RoutedEventArgs e)
        {
            this.showSlide(this.nowSlide + 1);
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                this.Owner.Activate();
            }
        }
    }
}
