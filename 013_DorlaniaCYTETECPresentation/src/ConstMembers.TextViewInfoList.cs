/*
 * Pixel limits, step sizes and defaults for TextView text in horizontal and vertical layout, plus
 * a kanbun size range of 0 to 2 and two colour names.
 */
namespace Dorlania.CYTETEC.Presentation
{
    public static partial class ConstMembers
    {
        /// <summary>
        /// TextViewで利用する値(標準モードの場合のみ)を定義。(2012.07.24)
        /// Min < Standard < Max となるようにすること。範囲は示す。
        /// </summary>
        public struct TextViewInfoList
        {
            public const int DefaultTextSize = 45;  // 標準サイズ、45(px)
            public const int MinTextSize = 35;  // 標準最小サイズ、35(px)
            public const int MaxTextSize = 70;  // 標準最大サイズ、70(px)
            /// <summary>
            /// From 45 in steps of 5, ten px down reaches 35 in two steps and 25 px up reaches 70
            /// in five, so both limits are hit exactly.
            /// </summary>
            public const int TextSizeIncrement = 5; // サイズ変更時の増減値、5(px)

            public const int DefaultTextLeading = 8;   // 標準行間、8(px)
            public const int MinTextLeading = 2;   // 標準最小行間、2(px)
            public const int MaxTextLeading = 23;  // 標準最大行間、23(px)
            /// <summary>
            /// 8 minus 2 is 6 and 23 minus 8 is 15, both multiples of 3, so stepping from the
            /// default also lands on both limits.
            /// </summary>
            public const int TextLeadingIncrement = 3;  // 行間変更時の増減値、3(px)

            public const int DefaultVerticalTextSize = 45;  // 縦組み標準サイズ、45(px)
            public const int MinVerticalTextSize = 35;  // 縦組み標準最小サイズ、35(px)
            public const int MaxVerticalTextSize = 70;  // 縦組み標準最大サイズ、70(px)
            public const int VerticalTextSizeIncrement = 5; // 縦組みサイズ変更時の増減値、5(px)

            public const int DefaultVerticalTextLeading = 23;   // 縦組み標準行間、23(px)
            public const int MinVerticalTextLeading = 5;   // 縦組み標準最小行間、5(px)
            public const int MaxVerticalTextLeading = 47;   // 縦組み標準最大行間、47(px)
            /// <summary>
            /// Likewise 23 minus 5 is 18 and 47 minus 23 is 24, both multiples of 6.
            /// </summary>
            public const int VerticalTextLeadingIncrement = 6;  // 縦組み行間変更時の増減値、6(px)

            public const int DefaulKanbunTextSize = 1;

            public const int MinKanbunTextSize = 0;

            public const int MaxKanbunTextSize = 2;

            public const string DefalutSelectedColor = "red";

            public const string DefalutBackgroundColor = "white";
        }
    }
}
