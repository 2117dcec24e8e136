/*
 * Debug helpers marked Conditional("DEBUG"), so calls to them, including the evaluation of their
 * arguments, are dropped from builds without the DEBUG symbol.
 */
namespace Dorlania.CYTETEC.Presentation.Common.Tool
{
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// デバッグ用の共通関数クラス
    /// </summary>
    public class DebugFunctions
    {
        #region メソッド

        /// <summary>
        /// デバッグ用の共通関数クラスを出力する
        /// </summary>
        /// <param name="s">メッセージ</param>
        /// <param name="isTimeShow">trueの場合、出力メッセージに日時を付加する</param>
        [Conditional("DEBUG")]
        public static void Output(string s, bool isTimeShow = false)
        {
            // The time is read before the isTimeShow test; with isTimeShow false the method
            // returns without formatting anything.
            System.DateTime dt = System.DateTime.Now;
            // 引数のisTimeShowがON状態の場合は時刻も表示する
            if (isTimeShow == false)
            {
                return;
            }
            // Formats the date, then the milliseconds padded to three digits, then the message.
            // For example, 5 ms gives ".005 : " before the text.
            string str = string.Format("{0}.{1:000} : {2}", dt.ToString(), dt.Millisecond, s);
        }

        /// <summary>
        /// デバッグ用の共通関数クラスを出力する
        /// </summary>
        /// <param name="s">メッセージ.</param>
        /// <param name="sl">出力するメッセージのリスト</param>
        /// <param name="lineHead">各行の先頭に挿入する文字列</param>
        [Conditional("DEBUG")]
        public static void Output(string s, List<string> sl, string lineHead = "  - ")
        {
            // Each list item becomes lineHead + item + newline. An empty list yields an empty
            // string, and a null list throws when enumerated.
            string strSl = string.Empty;
            foreach (string item in sl)
            {
                strSl += lineHead + item + System.Environment.NewLine;
            }
        }
        #endregion
    }
}
