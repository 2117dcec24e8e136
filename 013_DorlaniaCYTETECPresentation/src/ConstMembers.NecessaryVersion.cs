/*
 * Holds required-version values; only one is defined, a Media Player minimum of 10.0 stored as a
 * double.
 */
namespace Dorlania.CYTETEC.Presentation
{
    public static partial class ConstMembers
    {
        /// <summary>
        /// 必要バージョン規定のための値を定義
        /// </summary>
        public struct NecessaryVersion
        {
            public const double MediaPlayer = 10.0;

        }
    }
}
