/*
 * Backs the upload form. It keeps the entered print name, comment, layout choices and answer
 * options, exposes the better of two license files, and checks the input in Validate. Each
 * editable property raises a change notification only when its value changes, while the license
 * properties read straight from the checker chosen in the constructor and never notify. Validate
 * runs four checks in a fixed order and registers each result under the property name with
 * validationHandler.SetRule. It then joins into one text the messages for which SetRule returns
 * false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    class SprUploadWindowViewModel : BaseViewModel
    {
        //=========================================================================================
        // メンバ変数
        //-----------------------------------------------------------------------------------------
        private SprUploadLicenseChecker checker;
        /// <summary>
        /// These are plain backing fields; the properties below compare before assigning, so an
        /// unchanged value raises no notification.
        /// </summary>
        private string fileName;
        private string comment;
        private ObservableCollection<bool> layoutVariety;
        private bool canAnswer;
        private ObservableCollection<string> answerOptions;
        private string resultMessage;
        private bool isUploading;
        private bool hasUploadError;

        //=========================================================================================
        // コンストラクタ
        //-----------------------------------------------------------------------------------------
        public SprUploadWindowViewModel()
        {
            // Starts with five layout flags, all off, so the form fails validateLayoutVariety
            // until one is turned on, and with three answer options, all null.
            layoutVariety = new ObservableCollection<bool> { false, false, false, false, false };
            answerOptions = new ObservableCollection<string> { null, null, null };
            checker = createSprUploadLicenseChecker();
        }

        /// <summary>
        /// ライセンスチェックを作成する
        /// </summary>
        private SprUploadLicenseChecker createSprUploadLicenseChecker()
        {
            var checker1 = new SprUploadLicenseChecker(Path.Combine(GlobalMethod.CYTETECProgramDataPath, "sprlicense.snd"));
            var checker2 = new SprUploadLicenseChecker(Path.Combine(GlobalMethod.CYTETECDataPath, "sprlicense.snd"));
            // The file with the later ExpirationDate wins, and the first checker
            // (CYTETECProgramDataPath) wins ties. An unreadable file has DateTime.MinValue, so a
            // readable but expired file beats a missing one; the choice is made by date, not by
            // IsLicenseValid.
            if (checker1.ExpirationDate >= checker2.ExpirationDate)
            {
                return checker1;
            }
            else
            {
                return checker2;
            }
        }

        //=========================================================================================
        // メソッド
        //-----------------------------------------------------------------------------------------
        public bool IsLicenseValid
        {
            // These values come from the checker fixed at construction and never raise change
            // notifications, so the license state shown does not refresh while the model lives.
            get { return checker.IsLicenseValid; }
        }

        public string SchoolName
        {
            get { return checker.SchoolName; }
        }

        public DateTime ExpirationDate
        {
            get { return checker.ExpirationDate; }
        }

        public string SchoolNum
        {
            get { return checker.SchoolNum; }
        }

        public string FileName
        {
            get { return fileName; }
            set
            {
                if (fileName != value)
                {
                    fileName = value;
                    OnPropertyChanged(nameof(FileName));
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

        public ObservableCollection<bool> LayoutVariety
        {
            get { return layoutVariety; }
            set
            {
                if (layoutVariety != value)
                {
                    layoutVariety = value;
                    OnPropertyChanged(nameof(LayoutVariety));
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

        public ObservableCollection<string> AnswerOptions
        {
            get { return answerOptions; }
            set
            {
                if (answerOptions != value)
                {
                    answerOptions = value;
                    OnPropertyChanged(nameof(AnswerOptions));
                }
            }
        }

        /// <summary>
        /// ResultMessage, IsUploading and HasUploadError are plain notifying state; nothing in this
        /// class sets them.
        /// </summary>
        public string ResultMessage
        {
            get { return resultMessage; }
            set
            {
                if (resultMessage != value)
                {
                    resultMessage = value;
                    OnPropertyChanged(nameof(ResultMessage));
                }
            }
        }

        /// <summary>
        /// アップロード中か
        /// </summary>
        public bool IsUploading
        {
            get { return isUploading; }
            set
            {
                if (isUploading != value)
                {
                    isUploading = value;
                    OnPropertyChanged(nameof(IsUploading));
                }
            }
        }

        /// <summary>
        /// アップロードに失敗したか
        /// </summary>
        public bool HasUploadError
        {
            get { return hasUploadError; }
            set
            {
                if (hasUploadError != value)
                {
                    hasUploadError = value;
                    OnPropertyChanged(nameof(HasUploadError));
                }
            }
        }

        /// <summary>
        /// 検証する
        /// </summary>
        /// <returns>エラーメッセージ。問題ない場合は null</returns>
        public string Validate()
        {
            var messages = new List<string>();
            string message = null;

            message = validateFileName();
            // Each check runs and is registered even when an earlier one failed, so every error
            // appears at once. Messages come out in this order, file name first and comment last.
            if (!validationHandler.SetRule(nameof(FileName), message))
            {
                messages.Add(message);
            }

            message = validateLayoutVariety();
            if (!validationHandler.SetRule(nameof(LayoutVariety), message))
            {
                messages.Add(message);
            }

            message = validateAnswerOptions();
            if (!validationHandler.SetRule(nameof(AnswerOptions), message))
            {
                messages.Add(message);
            }

            message = validateComment();
            if (!validationHandler.SetRule(nameof(Comment), message))
            {
                messages.Add(message);
            }

            if (!messages.Any()) return null;
            // Messages are separated by \n, and one check can add several lines itself, as
            // validateAnswerOptions does.
            return string.Join("\n", messages);
        }

        private string validateFileName()
        {
            string message = null;
            // Only the first failing rule is reported: empty, then whitespace-only, then longer
            // than 50 by GlobalMethod.GetTextLength, then forbidden file-name characters listed
            // with spaces between them. For example, "   " gives only the whitespace message.
            if (string.IsNullOrEmpty(FileName))
            {
                message = "・「プリント名」を入力してください。";
            }
            else if (string.IsNullOrWhiteSpace(FileName))
            {
                message = "・「プリント名」に空白のみの文字列は指定できません。";
            }
            else if (GlobalMethod.GetTextLength(FileName) > 50)
            {
                message = string.Format("・「プリント名」を {0} 文字以下で入力してください。", 50);
            }
            else
            {
                var chars = GlobalMethod.GetInvalidFileNameChars(FileName);
                if (chars != null && chars.Any())
                {
                    message = string.Format("・「プリント名」に「 {0} 」は使用できません。", string.Join(" ", chars));
                }
            }
            return message;
        }

        private string validateComment()
        {
            string message = null;
            // Only a length limit of 50 is checked; there is no rule that requires text.
            if (GlobalMethod.GetTextLength(Comment) > 50)
            {
                message = string.Format("・「送信メモ」を {0} 文字以下で入力してください。", 50);
            }
            return message;
        }

        private string validateLayoutVariety()
        {
            string message = null;
            // At least one flag must be true, however many flags there are.
            if (!LayoutVariety.Any(variety => variety))
            {
                message = "・「問のみ」「問＋答」「問＋解説」のうち、少なくとも 1 種類選択してください。";
            }
            return message;
        }

        private string validateAnswerOptions()
        {
            var messages = new List<string>();
            // When answers are turned off the options are not checked at all, even if they hold
            // long or blank text.
            if (CanAnswer)
            {
                for (int i = 0; i < AnswerOptions.Count; i++)
                {
                    // An option that is too long gets only the length message; the blank checks
                    // are skipped for it.
                    if (GlobalMethod.GetTextLength(AnswerOptions[i]) > 8)
                    {
                        messages.Add(string.Format(
                            "・「回答選択肢 {0}」を {1} 文字以下で入力してください。",
                            i + 1, 8
                            ));
                        continue;
                    }
                    // && binds tighter than ||, so option 1 is always required, option 2 only when
                    // option 3 has text, and option 3 is optional. For example, ["A", "", "C"]
                    // reports option 2 as missing, while ["A", "", null] passes. Reading
                    // AnswerOptions[2] assumes there are at least three options.
                    if (string.IsNullOrWhiteSpace(AnswerOptions[i]) &&
                        (i == 0 || i == 1 && !string.IsNullOrWhiteSpace(AnswerOptions[2]))
                        )
                    {
                        // Null or empty text gets the message asking for a value; text made only
                        // of spaces gets the whitespace message.
                        if (string.IsNullOrEmpty(AnswerOptions[i]))
                        {
                            messages.Add(string.Format("・「回答選択肢 {0}」を入力してください。", i + 1));
                            continue;
                        }
                        messages.Add(string.Format("・「回答選択肢 {0}」に空白のみの文字列は指定できません。", i + 1));
                    }
                }
            }
            if (!messages.Any()) return null;
            return string.Join("\n", messages);
        }

        /// <summary>
        /// レイアウトバリエーションを復元するためのバックアップ
        /// </summary>
        public bool[] LayoutVarietyBackup { get; set; }

        /// <summary>
        /// クイズとして作成するかを復元するためのバックアップ
        /// </summary>
        public bool CanAnswerBackup { get; set; }

        /// <summary>
        /// レイアウトバリエーションを復元するための旧バックアップ情報
        /// </summary>
        public bool[] LayoutVarietyBackupOld { get; set; }

        /// <summary>
        /// クイズとして作成するかを復元するための旧バックアップ情報
        /// </summary>
        public bool CanAnswerBackupOld { get; set; }
    }
}
