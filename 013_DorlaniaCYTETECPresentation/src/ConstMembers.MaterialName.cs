namespace Dorlania.CYTETEC.Presentation
{
    public static partial class ConstMembers
    {
       /// <summary>
        /// 部品・公式、資料、指導素材・活動素材 に与えられるオブジェクト名を定義する
        /// </summary>
        public struct MaterialName
        {
            /// <summary>
            /// 部品・公式
            /// </summary>
            public const string Default = "部品・公式";

            /// <summary>
            /// 資料(教科ツール)
            /// </summary>
            public const string Japanese = "資料";

            /// <summary>
            /// 指導素材・活動素材(言語の教科ツール)
            /// </summary>
            public const string English = "指導素材・活動素材";

            /// <summary>
            /// 部品(社会の教科ツール)
            /// </summary>
            public const string Social = "部品";
        }
    }
}
