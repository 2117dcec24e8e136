/*
 * Holds the settings and metadata for one uploaded print file, and saves the upload-window choices
 * in an XML settings file. The constructor sets defaults and then calls LoadSettings, so values
 * saved earlier by SaveSettings replace those defaults. LoadSettings reads the children of
 * layout_varieties and answer_options by position, which matches the order SaveSettings writes
 * them in. The path properties join the shared history folder with FolderName and a file name.
 * FileSize and CreateDateString derive display values from these and return 0 or null instead of
 * throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    /// <summary>
    /// spr uploader ウィンドウ情報
    /// </summary>
    public class SprFileInfo
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SprFileInfo()
        {
            // These array lengths set how many values LoadSettings reads back: six layout flags
            // and three answer options. A null third option is written as an empty string by
            // SaveSettings.
            LayoutVariety = new[] { true, true, true, false, false, false };
            AnswerOptions = new[] { "わかった", "わからない", null };
            ForTeacher = true;

            LoadSettings();
        }

        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// ファイルのコメント
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// エンコードしたファイルのコメント
        /// </summary>
        public string EncodedComment
        {
            get
            {
                // Each UTF-16 code unit becomes four uppercase hex digits, so "Aあ" gives
                // "00413042"; a null or empty comment is returned unchanged.
                if (string.IsNullOrEmpty(Comment)) return Comment;
                return string.Concat(Comment.Select(ch => string.Format("{0:X4}", (ushort)ch)));
            }
        }

        /// <summary>
        /// レイヤーバリエーション
        /// </summary>
        public bool[] LayoutVariety { get; set; }

        /// <summary>
        /// 回答可能かを取得・設定
        /// </summary>
        public bool CanAnswer { get; set; }

        /// <summary>
        /// 回答肢
        /// </summary>
        public string[] AnswerOptions { get; set; }

        /// <summary>
        /// 問題の頁数
        /// </summary>
        public int[] ProblemNums { get; set; }

        /// <summary>
        /// 保存先のフォルダ名
        /// </summary>
        public string FolderName { get; set; }

        /// <summary>
        /// 一時ファイル名
        /// </summary>
        public string TempFileName { get; set; }

        /// <summary>
        /// 実ファイル名
        /// </summary>
        public string RealFileName { get; set; }

        /// <summary>
        /// 先生用かを取得・設定
        /// </summary>
        public bool ForTeacher { get; set; }

        /// <summary>
        /// 印刷ＩＤ
        /// </summary>
        public string PrintId { get; set; }

        /// <summary>
        /// ファイルのアップロード時刻を取得・設定
        /// </summary>
        public string CreateDatetime { get; set; }

        /// <summary>
        /// ファイルのアップロード日を取得
        /// </summary>
        public string CreateDateString
        {
            get
            {
                // CreateDatetime holds Unix time as text; a missing or non-numeric value yields
                // null rather than a date.
                if (CreateDatetime == null) return null;
                if (!long.TryParse(CreateDatetime, out var ut)) return null;
                return GlobalMethod.FromUnixTime(ut).ToString("yyyy/MM/dd");
            }
        }

        /// <summary>
        /// 有効期限
        /// </summary>
        public string ExpDatetime { get; set; }

        /// <summary>
        /// ページ数
        /// </summary>
        public int PageNum { get; set; }

        /// <summary>
        /// 一時ファイルのフルパスを取得
        /// </summary>
        public string TempFullPath => Path.Combine(GlobalMethod.CYTETECSprHistoryPath, FolderName, TempFileName);

        /// <summary>
        /// 実ファイルのフルパスを取得
        /// </summary>
        public string RealFullPath => Path.Combine(GlobalMethod.CYTETECSprHistoryPath, FolderName, RealFileName);

        /// <summary>
        /// ファイルのサイズを取得
        /// </summary>
        public long FileSize
        {
            get
            {
                // A missing file, or a path that cannot be built (for example when FolderName is
                // null), reports 0, the same as an empty file.
                try
                {
                    var info = new FileInfo(RealFullPath);
                    return info.Length;
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 設定を読み込む
        /// </summary>
        public void LoadSettings()
        {
            try
            {
                var settingsPath = GlobalMethod.CYTETECSprHistorySettingsPath;
                if (!File.Exists(settingsPath)) return;
                var xdoc = XDocument.Load(settingsPath);
                var window = xdoc.Root.Element("upload_window");
                if (window == null) return;
                // A missing can_answer attribute, a missing element or too few child elements
                // throws here or below. The catch then stops loading, so values already read stay
                // and the rest keep their defaults.
                CanAnswer = (bool)window.Attribute("can_answer");
                for (var i = 0; i < LayoutVariety.Length; i++)
                {
                    // Children are taken by index whatever their element names are, and bool.Parse
                    // accepts only true/false text, ignoring case.
                    LayoutVariety[i] = bool.Parse(window.Element("layout_varieties").Elements().ElementAtOrDefault(i).Value);
                }
                for (var i = 0; i < AnswerOptions.Length; i++)
                {
                    AnswerOptions[i] = window.Element("answer_options").Elements().ElementAtOrDefault(i).Value;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 設定を保存する
        /// </summary>
        public void SaveSettings()
        {
            // If the history folder cannot be created, nothing is saved.
            if (!Directory.Exists(GlobalMethod.CYTETECSprHistoryPath))
            {
                try
                {
                    Directory.CreateDirectory(GlobalMethod.CYTETECSprHistoryPath);
                }
                catch (Exception)
                {
                    return;
                }
            }
            var settingsPath = GlobalMethod.CYTETECSprHistorySettingsPath;
            XDocument xdoc = null;
            // An existing file is loaded so that other elements under the root are kept; an
            // unreadable file is replaced by a new settings document.
            if (File.Exists(settingsPath))
            {
                try
                {
                    xdoc = XDocument.Load(settingsPath);
                }
                catch (Exception)
                {
                }
            }
            if (xdoc == null)
            {
                xdoc = new XDocument(
                        new XElement("settings")
                        );
            }
            // Null answer options are stored as empty strings, so after a reload they come back as
            // "" rather than null.
            var window = new XElement("upload_window",
                            new XAttribute("can_answer", CanAnswer),
                            new XElement("layout_varieties",
                                LayoutVariety.Select(variety => new XElement("layout_varieties", variety))),
                            new XElement("answer_options",
                                AnswerOptions.Select(answerOptions => new XElement("answer_option", answerOptions ?? "")))
                        );
            var element = xdoc.Root.Element("upload_window");
            // Only the upload_window element is added or replaced; when it is replaced, its
            // position among its siblings is kept.
            if (element == null) xdoc.Root.Add(window);
            else element.ReplaceWith(window);
            try
            {
                // Save errors are ignored, so callers get no signal that the settings were not
                // written.
                xdoc.Save(settingsPath);
            }
            catch (Exception)
            {
            }
        }
    }
}
