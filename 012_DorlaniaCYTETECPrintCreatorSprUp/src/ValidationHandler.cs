/*
 * Keeps one error message per property name. SetRule adds or clears an entry and returns whether
 * the property is now valid, BrokenRuleExists tests for an entry, and the indexer reads it back,
 * so callers check existence before indexing.
 */
using System.Collections.Generic;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    /// <summary>
    /// プロパティごとの検証エラーを保持するクラス
    /// </summary>
    class ValidationHandler
    {
        /// <summary>
        /// A property has an entry only while its last SetRule call passed a non-empty message.
        /// </summary>
        private Dictionary<string, string> brokenRules = new Dictionary<string, string>();

        /// <summary>
        /// プロパティのエラーメッセージを取得
        /// </summary>
        public string this[string property]
        {
            get { return brokenRules[property]; }
        }

        /// <summary>
        /// プロパティにエラーがあるか
        /// </summary>
        public bool BrokenRuleExists(string property)
        {
            return brokenRules.ContainsKey(property);
        }

        /// <summary>
        /// 検証結果を設定する。メッセージが空の場合はエラーを取り除く
        /// </summary>
        /// <returns>エラーが無い場合は真</returns>
        public bool SetRule(string property, string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                // Removing an absent key does nothing, so clearing a property that is already
                // valid is harmless.
                brokenRules.Remove(property);
                return true;
            }
            brokenRules[property] = message;
            return false;
        }
    }
}
