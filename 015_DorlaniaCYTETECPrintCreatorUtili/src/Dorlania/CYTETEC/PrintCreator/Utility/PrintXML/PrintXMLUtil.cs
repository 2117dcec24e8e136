/*
 * Translates print settings between integer codes and the Paper, HeaderFooter and Print enums, in
 * both directions. The forward methods turn a youshi code plus a dmuki flag into a paper size and
 * a direction-and-columns layout. They also turn line type and width into a border type, and two
 * header flags into a display mode. The reverse methods take integer size, direction, border,
 * display and margin values back to those codes. Each method is a stateless static switch or
 * if-chain, where unmatched inputs fall to a fixed result; the youshi table lookup checks only
 * upper bounds.
 */
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintElement;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML
{
    public class PrintXMLUtil
    {
        /// <summary>
        /// Only youshi codes 0, 3 and 10 read dmuki, where 1 picks the larger size: 0 gives B4 or
        /// B5, 3 gives A3 or A4, and 10 gives A4 or B5. Every other code ignores dmuki. Example:
        /// youshi 3 with dmuki 1 returns A3, and with dmuki 0 returns A4.
        /// </summary>
        public static Paper.Size_Paper ConvertYoushiDansaimuki_To_PaperSize(int youshi, int dmuki)
        {
            switch (youshi)
            {
                case 0: // codeA4
                    if (dmuki == 1) return Paper.Size_Paper.B4; //２段
                    else            return Paper.Size_Paper.B5; //１段
                case 3: // codeA5
                    if (dmuki == 1) return Paper.Size_Paper.A3; //２段
                    else            return Paper.Size_Paper.A4; //１段
                case 9:  // code1AL
                    return Paper.Size_Paper.B5;
                case 10: // code2BR
                    if (dmuki == 1) return Paper.Size_Paper.A4;
                    else            return Paper.Size_Paper.B5;
                case 11: // code3B5
                case 13: // code3BL
                case 14: // code2B2
                case 18: // code2B1
                    return Paper.Size_Paper.B5;
                case 12: // code3A4
                case 15: // code3AR
                case 16: // code2A2
                case 19: // code2A1
                    return Paper.Size_Paper.A4;
                case 1:  // codeB4
                case 2:  // code2B
                case 4:  // codeB5
                case 8:  // code1B
                case 20: // code1BH
                    return Paper.Size_Paper.B4;
                case 5:  // code3B4
                case 6:  // code2BL
                case 7:  // code3BH
                case 17: // code1A
                case 21: // code1AH
                    return Paper.Size_Paper.A3;
                // Any youshi outside 0 to 21 yields B5, so negative or larger codes still produce
                // a size instead of an exception.
                default:
                    return Paper.Size_Paper.B5;
            }
        }

        /// <summary>
        /// Takes the same inputs as ConvertYoushiDansaimuki_To_PaperSize. dmuki matters only for
        /// codes 0, 3, 8, 9, 10 and 17: there 1 gives VERTICAL_1STEP_2PAGE and any other value
        /// gives VERTICAL_1STEP. The remaining codes map to a fixed layout. Example: youshi 7
        /// returns HORIZONTAL_3STEP whatever dmuki is.
        /// </summary>
        public static Paper.DirectionAndColumns_Paper ConvertYoushiDansaimuki_To_DirectionAndColumn(int youshi, int dmuki)
        {
            switch (youshi)
            {
                case 0:  // codeA4
                case 3:  // codeA5
                    if (dmuki == 1)  return Paper.DirectionAndColumns_Paper.VERTICAL_1STEP_2PAGE;
                    else             return Paper.DirectionAndColumns_Paper.VERTICAL_1STEP;
                case 9:  // code1AL
                case 10: // code2BR
                    if (dmuki == 1)  return Paper.DirectionAndColumns_Paper.VERTICAL_1STEP_2PAGE;
                    else             return Paper.DirectionAndColumns_Paper.VERTICAL_1STEP;
                case 8:  // code1B
                case 17: // code1A
                    if (dmuki == 1)  return Paper.DirectionAndColumns_Paper.VERTICAL_1STEP_2PAGE;
                    else             return Paper.DirectionAndColumns_Paper.VERTICAL_1STEP;
                case 2:  // code2B
                case 6:  // code2BL
                case 13: // code3BL
                case 15: // code3AR
                    return Paper.DirectionAndColumns_Paper.VERTICAL_2STEP;
                case 18: // code2B1
                case 19: // code2A1
                case 20: // code1BH
                case 21: // code1AH
                    return Paper.DirectionAndColumns_Paper.HORIZONTAL_1STEP;
                case 1:  // codeB4
                case 5:  // code3B4
                case 11: // code3B5
                case 12: // code3A4
                    return Paper.DirectionAndColumns_Paper.HORIZONTAL_2STEP;
                case 4:  // codeB5
                case 7:  // code3BH
                case 14: // code2B2
                case 16: // code2A2
                    return Paper.DirectionAndColumns_Paper.HORIZONTAL_3STEP;
                // Unlisted codes get the single vertical layout, the same result codes 0 and 3
                // give when dmuki is not 1.
                default:
                    return Paper.DirectionAndColumns_Paper.VERTICAL_1STEP;
            }
        }

        /// <summary>
        /// not_hyo2p takes precedence: when it is 1 the result is TOPPAGE_ONLY and allsame_sw is
        /// not consulted. Otherwise allsame_sw 0 gives ALLPAGE_EVERY and any non-zero value gives
        /// ALLPAGE_SAME. Example: (1, 1) returns TOPPAGE_ONLY and (0, 5) returns ALLPAGE_SAME.
        /// </summary>
        public static HeaderFooter.Display_HeaderFooter ConvertNotHyo2AllSameHyoudaiSw_To_HeaderHooter_Display(int not_hyo2p, int allsame_sw)
        {
            if (not_hyo2p == 1) return HeaderFooter.Display_HeaderFooter.TOPPAGE_ONLY;
            if (allsame_sw == 0) return HeaderFooter.Display_HeaderFooter.ALLPAGE_EVERY;
            else                 return HeaderFooter.Display_HeaderFooter.ALLPAGE_SAME;
        }

        /// <summary>
        /// Width is considered only when type is 1, and types 6 and 3 ignore it entirely. A type 1
        /// line with width 3, or any unlisted type such as 2, comes back as LINE1.
        /// </summary>
        public static Print.BorderType ConvertLineTypeLineWidth_To_BorderType(int type, int width)
        {
            if (type == 6) // 二重線
                return Print.BorderType.DOUBLE;
            else if (type == 3) // 点線
                return Print.BorderType.DOT;
            else if (type == 1 && width == 2) // 実線２倍幅
                return Print.BorderType.LINE2;
            else                              // 実線１倍幅
                return Print.BorderType.LINE1;
        }

        /// <summary>
        /// ConvertHeaderMargin_To_SameMondaiStartPos2005 performs the reverse step, from an integer
        /// margin to this flag.
        /// </summary>
        public static HeaderFooter.HeaderMargin_HeaderFotter ConvertSameMondaiStartPos2005_To_HeaderMargin(bool same_monpos)
        {
            //面間スペースがtrueの場合は全ページ共通。
            //面間スペースがfalseの場合は全ページ別々
            if (same_monpos == false)
                return HeaderFooter.HeaderMargin_HeaderFotter.PAGE_EVERY;
            else
                return HeaderFooter.HeaderMargin_HeaderFotter.PAGE_ALL;
        }

        /// <summary>
        /// Display 1 yields 1 here, while ConvertDisplay_To_AllSameHyoudaiSw(1) yields 0. Passing
        /// the pair (1, 0) to ConvertNotHyo2AllSameHyoudaiSw_To_HeaderHooter_Display returns
        /// TOPPAGE_ONLY.
        /// </summary>
        public static int ConvertDisplay_To_NotHyo2P(int display)
        {
            if (display == 1) //ページトップに同じ
                return 1; //「１ページ目だけ」の表示
            else
                return 0; //「全ページ共通または別々」の表示。共通か別々かは別の要因で設定するため、ここでは共通か別々かはわからない。
        }

        /// <summary>
        /// Display 2 yields 1 here, while ConvertDisplay_To_NotHyo2P(2) yields 0, so the forward
        /// method returns ALLPAGE_SAME. Any display other than 1 or 2 gives the pair (0, 0), which
        /// returns ALLPAGE_EVERY.
        /// </summary>
        public static int ConvertDisplay_To_AllSameHyoudaiSw(int display)
        {
            if (display == 2) //全ページに同じ
                return 1; //「全ページ共通」
            else
                return 0; //「１ページ目だけ」または「全ページ別々」の表示。別々かは別の要因で設定するため、ここでは別々かはわからない。
        }

        /// <summary>
        /// Looks up a youshi code by 1-based size row and direction column, and the row labels name
        /// the paper size. Only upper bounds are checked, so size and direction must be at least 1.
        /// Example: size 3 and direction 2 read youshi[2][1] = 0. Together with
        /// ConvertDirectionAndColumn_To_Dansaimuki(2) = 1, the forward methods then give back B4
        /// and VERTICAL_1STEP_2PAGE.
        /// </summary>
        public static int ConvertSizeDirectionAndColumn_To_Youshi(int size, int direction)
        {
            int[][] youshi = new int[][]
            {
            new int[] {0, 9, 13, 18, 11, 14}, //B5
            new int[] {3, 10, 15, 19, 12, 16}, //A4
            new int[] {8, 0, 2, 20, 1, 4}, //B4
            new int[] {17, 3, 6, 21, 5, 7} //A3
           };

            // The out-of-range result 0 is itself a real code, which the forward methods read as
            // B5 and VERTICAL_1STEP when dmuki is 0.
            if (size > 4 || direction > 6)
                return 0;
            return youshi[size - 1][direction - 1];
        }

        /// <summary>
        /// Only direction 2 sets the flag. That column of the table holds codes 9, 10, 0 and 3,
        /// each of which reads dmuki in the forward layout mapping.
        /// </summary>
        public static int ConvertDirectionAndColumn_To_Dansaimuki(int direction)
        {
            if (direction == 2) //「縦２段」の変換は「縦２段７面」と同じ
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Works with ConvertBorderType_To_LineWidth as the reverse of
        /// ConvertLineTypeLineWidth_To_BorderType: 3 gives line type 3 (DOT forward), 4 gives 6
        /// (DOUBLE), and everything else gives 1. Example: border 2 gives type 1 and width 2, which
        /// the forward method turns into LINE2.
        /// </summary>
        public static int ConvertBorderType_To_LineType(int type)
        {
            if (type == 3) // 点線
                return 3;
            else if (type == 4) //二重線
                return 6;
            else                //実線１倍幅、実線２倍幅
                return 1;
        }

        /// <summary>
        /// Only border 2 widens the line, and the forward method uses the width only when the line
        /// type is 1.
        /// </summary>
        public static int ConvertBorderType_To_LineWidth(int type)
        {
            if (type == 2) //実線２倍幅
                return 2;
            else                           //上記以外
                return 1;
        }

        /// <summary>
        /// Only margin 2 gives true, which ConvertSameMondaiStartPos2005_To_HeaderMargin maps to
        /// PAGE_ALL; any other value gives false and PAGE_EVERY.
        /// </summary>
        public static bool ConvertHeaderMargin_To_SameMondaiStartPos2005(int margin)
        {
            //面間スペースが全ページ共通の場合はtrue。
            //面間スペースが全ページ別々の場合はfalse
            if (margin == 2)
                return true;
            else
                return false;
        }
    }
}
