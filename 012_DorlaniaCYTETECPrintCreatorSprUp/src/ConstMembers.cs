/*
 * Holds the fixed values the uploader shares: the service endpoint and credentials, a version
 * string, the names of the history directory, XML files and license file, the upload file
 * extension, a line-break marker, length limits and two status codes.
 */
namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    internal static class ConstMembers
    {
        public const string EndPointUrl = "https://api.viewer-service.example/viewer/v1";
        public const string ApiKey = "YOUR_API_KEY";
        public const string SprUploadLicensePassword = "YOUR_LICENSE_PASSWORD";

        public const string SystemVersion = "18.34";

        public const string SprHistoryDirectory = "SprHistory";
        public const string FileInfoXml = "file_info.xml";
        public const string SettingsXml = "settings.xml";
        public const string SprUploadLicenseFile = "sprlicense.snd";

        public const string SprExtention = ".spr";

        public const string NewlineCode = "<br>";

        public const string TestSettingsXml = "配信テスト用設定.xml";

        public const int MaxFileNameLength = 50;
        public const int MaxCommentLength = 50;
        public const int MaxAnswerOptionLength = 8;

        /// <summary>
        /// 200 is the HTTP OK status code.
        /// </summary>
        public const int ServiceStatusRunnning = 200;
        /// <summary>
        /// Being const, these values are compiled into every place that uses them.
        /// </summary>
        public const int CredentialUICanceled = -1;
    }
}
