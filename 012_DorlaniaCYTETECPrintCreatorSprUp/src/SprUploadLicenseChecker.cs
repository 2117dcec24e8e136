/*
 * Reads an encrypted license file as soon as it is constructed and exposes the result as read-only
 * properties. The first line decrypts to a school name, the second to an expiry date, and an
 * optional third to a school number. A missing file or any error leaves everything cleared, with
 * IsLicenseValid false and ExpirationDate at DateTime.MinValue.
 */
using System;
using System.IO;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    /// <summary>
    /// ライセンスを確認するクラス
    /// </summary>
    class SprUploadLicenseChecker
    {
        /// <summary>
        /// ライセンスファイルの復号キー
        /// </summary>
        private const string SECURITY_KEY = "YOUR_LICENSE_KEY";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath">ファイルのフルパス</param>
        public SprUploadLicenseChecker(string filePath)
        {
            checkLicense(filePath);
        }

        /// <summary>
        /// ライセンスが有効かを取得
        /// </summary>
        public bool IsLicenseValid { get; private set; }

        /// <summary>
        /// 学校名を取得
        /// </summary>
        public string SchoolName { get; private set; }

        /// <summary>
        /// 有効期限を取得
        /// </summary>
        public DateTime ExpirationDate { get; private set; }

        /// <summary>
        /// 学校番号を取得
        /// </summary>
        public string SchoolNum { get; private set; }

        /// <summary>
        /// ライセンスをチェックする
        /// </summary>
        /// <param name="filePath">ファイルのフルパス</param>
        private void checkLicense(string filePath)
        {
            clear();
            if (!File.Exists(filePath)) return;

            try
            {
                var lines = File.ReadAllLines(filePath);
                SchoolName = CryptoString.Crypt.Decrypt(lines[0], SECURITY_KEY);
                // ExpirationDate is kept even when the license has expired, so callers can compare
                // dates across license files.
                ExpirationDate = DateTime.Parse(CryptoString.Crypt.Decrypt(lines[1], SECURITY_KEY));
                // The expiry day itself still counts: a date parsed without a time is midnight, so
                // it stays valid until midnight at the end of that day.
                if (DateTime.Now < ExpirationDate.AddDays(1.0))
                {
                    IsLicenseValid = true;
                }
                if (lines.Length > 2)
                {
                    SchoolNum = CryptoString.Crypt.Decrypt(lines[2], SECURITY_KEY);
                }
            }
            catch (Exception)
            {
                // Fewer than two lines, a decryption failure or an unparsable date all end here
                // and reset every property, including values already read.
                clear();
            }
        }

        /// <summary>
        /// 情報を初期化
        /// </summary>
        private void clear()
        {
            IsLicenseValid = false;
            SchoolName = null;
            ExpirationDate = DateTime.MinValue;
            SchoolNum = null;
        }
    }
}
