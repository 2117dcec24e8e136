/*
 * Plays the audio segment belonging to a flash-card text element described in XML, where each text
 * element carries an id, a mediafile attribute and time/<mode> children with start and end values.
 * playTextView(id) finds the element, and playTextView(element) derives the audio path for the
 * current mode, reloading through ChangeMediaFile and playerInitialize only when the path differs.
 * playMedia then reads that mode's start and end, and GotoAndPlay seeks and applies speed. The
 * caller supplies the MediaElement and sliders, and sliderSeek.Value is used as the playback speed
 * ratio. When a file has just been loaded, mediaOpened repeats the seek using the stored
 * playAudioStatus.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.IO;
using System.Xml;

namespace Dorlania.CYTETEC.Presentation.Common.Media
{
    public class FlashCardMediaPlay
    {
        /// <summary>
        /// Zero mutes the element during loading and seeking. Default (0.5) is restored when
        /// PlayMedia starts normal playback.
        /// </summary>
        private struct VolumeLemel
        {
            public static double Zero = 0;
            public static double Default = 0.5;
        }

        private struct RoleSpeedType
        {
            public static double Normal = 0;
            public static double Slow = 0.8;
        }

        public string xmlPath;

        public XmlDocument xmlData;

        /// <summary>
        /// Besides holding handlers, this doubles as a marker for playTextView: while it is null,
        /// createAudioPlayer has not subscribed mediaOpened yet.
        /// </summary>
        public EventHandler MediaOpened;

        private string audioFilePath;

        /// <summary>
        /// This holds the mediafile attribute value of the element in use. When empty,
        /// createAudioPlayer picks the first text element.
        /// </summary>
        private string nowPlayingMediaFileName;

        public string nowPlayingID;

        private string contentTitle = "";

        /// <summary>
        /// The mode picks both the audio file suffix in changeAudioFilePath and the
        /// time/&lt;mode&gt; child read by playMedia. "slower", "faster" and "phrase" add a suffix,
        /// while any other value such as "normal" uses the base file.
        /// </summary>
        public string palyModeElementName = "normal"; 

        /// <summary>
        /// This is set when a new source is loaded and cleared by mediaOpened, so only the first
        /// open after a change repeats the seek.
        /// </summary>
        private bool isMediaChanged;

        public bool isMute;

        /// <summary>
        /// This is parsed from the start attribute and treated as milliseconds when seeking. It is
        /// 0 when parsing fails.
        /// </summary>
        public double startTime;

        /// <summary>
        /// This is parsed from the end attribute, or set to 0 on failure.
        /// </summary>
        public double endTime;

        public MediaElement media = new MediaElement();

        private Slider sliderProgress = new Slider();

        public Slider sliderSeek = new Slider();

        private TextBlock textBlockTime = new TextBlock();

        /// <summary>
        /// This is the full path currently loaded into media. playTextView compares it
        /// case-insensitively with each new path to decide whether to reload.
        /// </summary>
        public string PlayMediaFile { get; private set; }

        /// <summary>
        /// This is tracked by this class rather than read from the MediaElement.
        /// </summary>
        public bool IsPlay { get; set; }

        public struct mediaStatus
        {
            public string StartTime;
            public string EndTime;
            public bool IsPlay;
            public bool IsMute;
            

            public mediaStatus(string startTime, string endTime, bool isPlay, bool isMute)
            {
                StartTime = startTime;
                EndTime = endTime;
                IsMute = isMute;
                IsPlay = isPlay;
            }

        }

        /// <summary>
        /// This holds the start, end and play flag of the current segment. mediaOpened reuses it to
        /// seek after a load.
        /// </summary>
        public mediaStatus playAudioStatus;

        public bool buttonMuteStatus = false;

        /// <summary>
        /// The caller's controls replace the defaults created by the field initializers. No media
        /// is loaded until ChangeMediaFile runs.
        /// </summary>
        public FlashCardMediaPlay(string XmlPath, XmlDocument XmlData,
            MediaElement Media, Slider SliderSeek, Slider SliderProgress, TextBlock TextBlockTime, string ModeElementName)
        {
            this.xmlPath = XmlPath;
            this.xmlData = XmlData;

            this.media = Media;
            this.sliderSeek = SliderSeek;
            this.sliderProgress = SliderProgress;
            this.textBlockTime = TextBlockTime;
            this.palyModeElementName = ModeElementName;
        }

        public void playerInitialize(string playMediaFile)
        {
            // A null or empty path leaves the media element untouched.
            if (!string.IsNullOrEmpty(playMediaFile))
            {
                media.Source = new Uri(playMediaFile);
                sliderSeek.Value = 1;
                media.Volume = VolumeLemel.Zero;

                // Play followed at once by Pause, at volume zero, opens the source silently and
                // leaves it paused. The position is then rewound to zero and the volume restored.
                media.Play();
                media.Pause();
                this.IsPlay = false;
                media.Position = TimeSpan.Zero;
                media.Volume = VolumeLemel.Default;
                // sliderSeek was set to 1 just above, so a freshly loaded file starts at normal
                // speed.
                media.SpeedRatio = sliderSeek.Value;
            }
        }

        public void createAudioPlayer()
        {
            // Without an XML path nothing is set up, MediaOpened stays null, and playTextView will
            // try again on its next call.
            if (string.IsNullOrEmpty(xmlPath))
                return;

            var mediafilepath = Path.GetDirectoryName(xmlPath);

            // When no element has been chosen yet, the first text element supplies the id and
            // media file name.
            if (string.IsNullOrEmpty(nowPlayingMediaFileName))
                setFirstTextElementData();

            Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, mediafilepath, nowPlayingMediaFileName);

            // playTextView calls this only while MediaOpened is null, so mediaOpened is subscribed
            // once per successful call.
            MediaOpened += new EventHandler(mediaOpened);
        }

        /// <summary>
        /// The result joins the XML file's directory with the base name, the mode suffix and the
        /// extension. For example, card.xml in C:\m with a01.mp3 in "slower" mode gives
        /// C:\m\a01_sl.mp3. Returns null when xmlPath is empty.
        /// </summary>
        public string changeAudioFilePath(string baseAudioFileName)
        {
            if (!string.IsNullOrEmpty(xmlPath))
            {
                var mediafilepath = Path.GetDirectoryName(xmlPath);
                // Any directory part of baseAudioFileName is dropped here, so the file is always
                // looked for beside the XML file.
                var audioFileName = Path.GetFileNameWithoutExtension(baseAudioFileName);
                var ext = Path.GetExtension(baseAudioFileName);
                var outAudioFile = "";
                var outAudioPath = "";

                outAudioFile = audioFileName;
                switch (palyModeElementName)
                {
                    case "slower":
                        outAudioFile += "_sl";
                        break;
                    case "faster":
                        outAudioFile += "_fa";
                        break;
                    case "phrase":
                        outAudioFile += "_ph";
                        break;
                }
                outAudioFile += ext;

                outAudioPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, mediafilepath, outAudioFile);
                return outAudioPath;
            }
            return null;
        }

        public void ChangeMediaFile(string playMediaFile, string title, bool isPlay = false, bool isClearSetting = true)
        {
            double speed = 1;

            PlayMediaFile = playMediaFile;
            // playerInitialize leaves the file paused at position zero, so playback starts only
            // when isPlay is true.
            playerInitialize(PlayMediaFile);

            if (isPlay)
            {
                //play
                PlayMedia();
            }
            // The speed slider ends at 1 after every load.
            sliderSeek.Value = speed;
        }
                
        public string playTextView(string id, bool play = true)
        {
            // The id is placed inside single quotes in the XPath. If no element matches, the
            // element overload does nothing and the returned path is unchanged.
            if (!string.IsNullOrEmpty(id))
            {
                // The XPath uses the id argument, so it looks up the requested element.
                var xPath = "//text[@id='" + id + "']";
                var imgElement = xmlData.SelectSingleNode(xPath) as XmlElement;

                playTextView(imgElement);
            }
            return PlayMediaFile;
        }

        public void playTextView(XmlElement targetElement, bool play = true, bool seek = true)
        {
            if (targetElement != null)
            {
                // The first call on an instance prepares the player and marks the media as
                // changed.
                if ((MediaOpened == null))
                {
                    createAudioPlayer();
                    isMediaChanged = true;
                }
                var soundfile = targetElement.GetAttribute("mediafile");
                if (!string.IsNullOrEmpty(soundfile))
                {
                    audioFilePath = changeAudioFilePath(soundfile);
                    // Reloading happens only when the derived path differs, ignoring case. Cards
                    // that share one file keep it loaded and only seek.
                    if (string.Compare(audioFilePath, PlayMediaFile, true) != 0)
                    {
                        // The current IsPlay is passed, so playback continues into the new file if
                        // it was already playing.
                        ChangeMediaFile(audioFilePath, contentTitle, IsPlay, false);
                        nowPlayingMediaFileName = soundfile;
                        isMediaChanged = true;
                    }
                }
                // The play flag is stored in playAudioStatus, where both playMedia and mediaOpened
                // read it.
                playAudioStatus.IsPlay = play;
                playMedia(targetElement, seek);
            }
        }

        public void playMedia(XmlElement targetElement, bool seek = true)
        {
            if (targetElement != null)
            {
                nowPlayingID = targetElement.GetAttribute("id");

                // For example, mode "phrase" reads the start and end of the element's time/phrase
                // child.
                var xPath = "time/" + palyModeElementName;

                targetElement = targetElement.SelectSingleNode(xPath) as XmlElement;
                // An element without timing for the current mode is not sought, although
                // nowPlayingID has already been updated.
                if (targetElement != null)
                {
                    playAudioStatus.StartTime = targetElement.GetAttribute("start");
                    playAudioStatus.EndTime = targetElement.GetAttribute("end");
                    GotoAndPlay(playAudioStatus.StartTime, playAudioStatus.EndTime, playAudioStatus.IsPlay, seek);
                }
            }
        }
                
        public string setFirstTextElementData()
        {
            // Both fields are reset first, so an XML with no text element leaves them empty.
            this.nowPlayingID = string.Empty;
            this.nowPlayingMediaFileName = string.Empty;

            if (xmlData != null)
            {
                var xPath = "//text";

                var nodeList = xmlData.SelectNodes(xPath);
                if (nodeList != null)
                {
                    // Item(0) returns null for an empty list, which skips the assignments.
                    var textElement = nodeList.Item(0) as XmlElement;
                    if (textElement != null)
                    {
                        this.nowPlayingID = textElement.GetAttribute("id");
                        this.nowPlayingMediaFileName = textElement.GetAttribute("mediafile");
                    }

                }
            }
            return this.nowPlayingID;
        }

        public void GotoAndPlay(string startTime, string endTime, bool play = true, bool seek = true)
        {
            try
            {
                // Double.Parse uses the current culture. Missing or malformed values fall back to
                // 0.
                this.startTime = Double.Parse(startTime);
            }
            catch
            {
                this.startTime = 0;
            }

            try
            {
                this.endTime = Double.Parse(endTime);
            }
            catch
            {
                this.endTime = 0;
            }

            // Nothing happens before a file has been loaded.
            if (!string.IsNullOrEmpty(PlayMediaFile))
            {
                if (play)
                {
                    // The position moves only when both play and seek are true. Otherwise only the
                    // speed ratio is applied.
                    if (seek)
                    {
                        // The seek is muted. PlayMedia without reset restores the default volume.
                        media.Volume = VolumeLemel.Zero;

                        // Playback starts 250 ms before the segment, clamped at 0. For example,
                        // start 1000 gives 750 ms, and start 100 gives 0.
                        double shiftSpeechTime = this.startTime - 250;
                        if (shiftSpeechTime < 0)
                            shiftSpeechTime = 0;

                        media.Position = TimeSpan.FromMilliseconds(shiftSpeechTime);
                    }
                }
                media.SpeedRatio = sliderSeek.Value;
            }
        }

        /// <summary>
        /// 音声ファイルのメタ情報
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void mediaOpened(object sender, EventArgs e)
        {
            // After a load, the stored segment is sought again with seek forced on. The flag is
            // cleared either way.
            if (isMediaChanged)
            {
                // The fourth argument seeks to the sentence start now that the media has loaded.
                GotoAndPlay(playAudioStatus.StartTime, playAudioStatus.EndTime, playAudioStatus.IsPlay, true);
            }
            isMediaChanged = false;
        }


        /// <summary>
        /// Playボタンが押された時
        /// </summary>
        public bool PlayMedia(bool reset = false)
        {
            // The element is driven only when no media clock is attached. With a clock, the method
            // returns IsPlay without touching it.
            if (media.Clock == null)
            {
                if (reset)
                {
                    // Reset while playing only rewinds to zero. Reset while stopped starts
                    // playback from the current position without restoring the volume.
                    if (IsPlay)
                        media.Position = TimeSpan.Zero;
                    else
                    {
                        if (!string.IsNullOrEmpty(PlayMediaFile))
                        {
                            // If the source was cleared, it is reassigned from PlayMediaFile
                            // before playing.
                            if (media.Source == null) media.Source = new Uri(PlayMediaFile);
                            media.Play();
                            IsPlay = true;
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(PlayMediaFile))
                    {
                        if (media.Source == null) media.Source = new Uri(PlayMediaFile);
                        // This undoes the mute applied by GotoAndPlay during a seek.
                        media.Volume = VolumeLemel.Default;
                        media.Play();
                        IsPlay = true;
                    }
                }
            }
            return IsPlay;
        }

        /// <summary>
        /// Pauseボタンが押された時
        /// </summary>
        public bool PauseMedia(bool reset = false)
        {
            if (media.Clock == null)
            {
                // Pause acts only when this class believes playback is running.
                if (IsPlay)
                {
                    media.Pause();
                    IsPlay = false;
                }
            }
            return IsPlay;
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void StopMedia()
        {
            // Stop is skipped when a media clock is attached, and IsPlay then stays as it was.
            if (media.Clock == null)
            {
                IsPlay = false;
                media.Stop();
            }
        }

        /// <summary>
        /// Flips buttonMuteStatus and returns Visible when it becomes true, Collapsed when it
        /// becomes false. The media volume is not changed here.
        /// </summary>
        public Visibility MediaOnOff()
        {
            Visibility visiblity;
            if (buttonMuteStatus == true)
            {
                buttonMuteStatus = false;
                visiblity = Visibility.Collapsed;
            }
            else
            {
                buttonMuteStatus = true;
                visiblity = Visibility.Visible;
            }
            return visiblity;
        }
    }
}
