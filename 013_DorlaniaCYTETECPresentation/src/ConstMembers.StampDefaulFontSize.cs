namespace Dorlania.CYTETEC.Presentation
{
    public static partial class ConstMembers
    {
        /// <summary>
        /// 角度スタンプのデフォルトフォントサイズを定義
        /// </summary>
        public struct StampDefaulFontSize
        {
            /// <summary>
            /// デフォルトフォントサイズ(小)
            /// </summary>
            public const int SmallSize = 12;

            /// <summary>
            /// デフォルトフォントサイズ(大)
            /// </summary>
            public const int LargeSize = 30;
        }
    }
}
