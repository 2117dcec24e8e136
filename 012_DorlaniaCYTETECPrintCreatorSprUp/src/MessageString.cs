/*
 * Holds Japanese messages shown to the user: two ask them to check the internet connection, one
 * reports a server timeout, and one reports a general error.
 */
namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    internal static class MessageString
    {
        public const string UrlNotFound = "この機能を使用するにはインターネットへの接続が必要です。\n" +
                "インターネットに接続されているかご確認ください。";

        public const string UrlNotFoundForApp = "このアプリを使用するにはインターネットへの接続が必要です。\n" +
            "インターネットに接続されているかご確認ください。";

        public const string Timeout = "サーバーから応答がないため接続できません。";

        public const string HasError = "エラーが発生しました。";
    }
}
