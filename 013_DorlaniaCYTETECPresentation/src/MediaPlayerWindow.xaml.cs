/*
 * Window that hosts a media player control and a board menu for one content file. The constructor
 * fixes the content folder and name, taking explicit arguments first and otherwise deriving them
 * from the media file path. Window_Loaded joins them under the book's content directory and closes
 * the window if the player control rejects that path. Closing hands focus back to the owner, and
 * any left-button press in the window starts a drag.
 */
using Dorlania.CYTETEC.Presentation.Common;
using System.IO;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// MediaPlayerWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MediaPlayerWindow : Window
    {
        public BookSettingData BookSettingData { get; private set; }
        public bool IsReadOnly { get; private set; }
        public string ContentsDirectory { get; private set; }
        public string ContentsName { get; private set; }

        public MediaPlayerWindow(BookSettingData bookSettingData, string playMediaFile,
            bool isReadOnly = false, string title = "",
            string contentsDirectory = "", string contentsName = "", XmlElement contentInformation = null)
        {
            this.InitializeComponent();

            this.BookSettingData = bookSettingData;
            this.IsReadOnly = isReadOnly;
            this.Title = (title == null) ? "" : title;
            // Fallback order is the explicit contentsDirectory, then the folder of playMediaFile,
            // then empty. contentsName follows the same order but drops the file extension.
            if (!string.IsNullOrWhiteSpace(contentsDirectory))
            {
                this.ContentsDirectory = contentsDirectory;
            }
            else if (!string.IsNullOrWhiteSpace(playMediaFile))
            {
                this.ContentsDirectory = Path.GetDirectoryName(playMediaFile);
            }
            else
            {
                this.ContentsDirectory = string.Empty;
            }

            if (!string.IsNullOrWhiteSpace(contentsName))
            {
                this.ContentsName = contentsName;
            }
            else if (!string.IsNullOrWhiteSpace(playMediaFile))
            {
                this.ContentsName = Path.GetFileNameWithoutExtension(playMediaFile);
            }
            else
            {
                this.ContentsName = string.Empty;
            }

            this.ucBoardMenu.InitializeControl(this.BookSettingData, playMediaFile, contentInformation);
            if (this.Owner is FlashContentsWindow)
            {
                this.ucBoardMenu.AdjustEnableMainMenu((this.Owner as FlashContentsWindow).ContentsPath);
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // For example "C:\books", "media" and "clip" give "C:\books\media\clip". If
            // ContentsDirectory is rooted, as it can be when taken from a full media path,
            // Path.Combine discards the earlier part.
            string filePath = Path.Combine(this.BookSettingData.ContentDirectoryPath,
                this.ContentsDirectory,
                this.ContentsName);


            if (!this.UCmPlayer.InitializeControl(this.BookSettingData, filePath, false))
            {
                this.Close();
            }
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            if(this.Owner != null)
            { 
                this.Owner.Activate();
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
