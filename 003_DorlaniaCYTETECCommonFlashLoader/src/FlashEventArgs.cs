namespace Dorlania.CYTETEC.Common.FlashLoader
{
    /// <summary>
    /// ExternarInterfaceから来る関数と変数をセットする箱
    /// </summary>
    public class FlashEventArgs
    {
        /// <summary>
        /// 関数名
        /// </summary>
        public string FunctionName { get; set; }

        /// <summary>
        /// 引数
        /// </summary>
        public object[] Arguments { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FlashEventArgs() { }
    }
}
