/*
 * Represents one row of the upload history. LoadXml fills its properties from a file_info.xml
 * record, and each setter raises a change notification only when the value actually changes. The
 * ExpDatetime setter also recomputes HasExpired, which has no public setter, so the expiry flag
 * can only change through that date. IsOpened is set from outside, by the window view model, when
 * the item's RealFilePath is already open.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    class SprHistoryItemViewModel : BaseViewModel
    {
        //=========================================================================================
        // メンバ変数
        //-----------------------------------------------------------------------------------------
        private string fileName;
        private string printId;
        private DateTime createDatetime;
        private DateTime expDatetime;
        private bool canAnswer;
        private string comment;
        private string realFilePath;
        private bool hasExpired;
        private bool isOpened;

        //=========================================================================================
        // コンストラクタ
        //-----------------------------------------------------------------------------------------
        public SprHistoryItemViewModel()
        {
        }

        //=========================================================================================
        // メソッド
        //-----------------------------------------------------------------------------------------
        public string FileName
        {
            get { return fileName; }
            set
            {
                // The equality test keeps notifications from firing when the same value is
                // assigned again.
                if (fileName != value)
                {
                    fileName = value;
                    OnPropertyChanged(nameof(FileName));
                }
            }
        }

        public string PrintId
        {
            get { return printId; }
            set
            {
                if (printId != value)
                {
                    printId = value;
                    OnPropertyChanged(nameof(PrintId));
                }
            }
        }

        public DateTime CreateDatetime
        {
            get { return createDatetime; }
            set
            {
                if (createDatetime != value)
                {
                    createDatetime = value;
                    OnPropertyChanged(nameof(CreateDatetime));
                }
            }
        }

        public DateTime ExpDatetime
        {
            get { return expDatetime; }
            set
            {
                if (expDatetime != value)
                {
                    expDatetime = value;
                    OnPropertyChanged(nameof(ExpDatetime));
                }

                // 有効期限が 1 分余裕があるのは、
                // 一覧表示後にプリント・クイズを作成することを考慮している。
                if (expDatetime.AddMinutes(1.0) > DateTime.Now)
                {
                    // The result is fixed when the setter runs, even if the date is unchanged, and
                    // does not update on its own as time passes.
                    HasExpired = false;
                }
                else
                {
                    HasExpired = true;
                }
            }
        }

        public bool CanAnswer
        {
            get { return canAnswer; }
            set
            {
                if (canAnswer != value)
                {
                    canAnswer = value;
                    OnPropertyChanged(nameof(CanAnswer));
                }
            }
        }

        public string Comment
        {
            get { return comment; }
            set
            {
                if (comment != value)
                {
                    comment = value;
                    OnPropertyChanged(nameof(Comment));
                }
            }
        }

        public string RealFilePath
        {
            get { return realFilePath; }
            set
            {
                if (realFilePath != value)
                {
                    realFilePath = value;
                    OnPropertyChanged(nameof(RealFilePath));
                }
            }
        }

        public bool HasExpired
        {
            get { return hasExpired; }
            private set
            {
                if (hasExpired != value)
                {
                    hasExpired = value;
                    OnPropertyChanged(nameof(HasExpired));
                }
            }
        }

        public bool IsOpened
        {
            get { return isOpened; }
            set
            {
                if (isOpened != value)
                {
                    isOpened = value;
                    OnPropertyChanged(nameof(IsOpened));
                }
            }
        }

        /// <summary>
        /// ＸＭＬファイルを読み込む
        /// </summary>
        public bool LoadXml(string path)
        {
            try
            {
                // Returns false for a missing file, an empty document or any parse or conversion
                // error, and true only when every property was read.
                if (!File.Exists(path)) return false;
                var xdoc = XDocument.Load(path);
                if (xdoc == null) return false;
                var element = xdoc.Root;
                if (element == null) return false;
                // Properties are assigned one by one, so if a later cast fails (for example a
                // missing create_datetime or can_answer attribute), the earlier ones keep their
                // new values while LoadXml returns false.
                FileName = (string)element.Attribute("file_name");
                PrintId = (string)element.Attribute("print_id");
                CreateDatetime = GlobalMethod.FromUnixTime((long)element.Attribute("create_datetime"));
                // One minute is taken off the stored exp_datetime, and the ExpDatetime setter adds
                // it back when testing. A stored time T is therefore shown as T minus one minute
                // and counts as live until T is reached.
                ExpDatetime = GlobalMethod.FromUnixTime((long)element.Attribute("exp_datetime")).AddMinutes(-1.0);
                Comment = (string)element.Attribute("comment");
                CanAnswer = (bool)element.Attribute("can_answer");
                // real_file_name is resolved relative to the folder that holds this XML file; a
                // missing attribute makes Path.Combine throw, and LoadXml returns false.
                RealFilePath = Path.Combine(Path.GetDirectoryName(path), (string)element.Attribute("real_file_name"));
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
