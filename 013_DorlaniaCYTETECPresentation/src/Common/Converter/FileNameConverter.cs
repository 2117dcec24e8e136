/*
 * Shortens file names for display: a name ending in .lnk or .url, in any letter case, is reduced
 * to its bare file name with no folder and no extension, and every other value is returned as it
 * came in. ConvertBack passes its value straight back, so the removed part is not restored.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;

namespace Dorlania.CYTETEC.Presentation.Common.Converter
{
    public class FileNameConverter : IValueConverter
    {
        // リンク拡張子
        private const string fileExtentionLink = ".lnk";
        // urlファイル拡張子
        private const string fileExtentionUrl = ".url";

        /// <summary>
        /// リンクや指定した拡張子を除いたファイル名を返す
        /// </summary>
        /// <param name="value">入力値</param>
        /// <param name="targetType">変更後のSourceの型</param>
        /// <param name="parameter">ConverterParameter</param>
        /// <param name="culture">culture</param>
        /// <returns>付与する拡張子を除いたファイル名</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string becomes null here; Path.GetExtension then gives null,
            // and null is returned by the early exit below.
            string fileName = value as string;

            // Any exception thrown while reading the extension or the name falls to the empty
            // catch, and the name is then returned unchanged.
            try
            {
                string extension = Path.GetExtension(fileName);
                if (extension == null)
                {
                    return fileName;
                }

                // ToLower makes the match case-insensitive. For example, "C:\docs\Report.LNK"
                // yields ".lnk" and becomes "Report", because GetFileNameWithoutExtension also
                // drops the folder part, while "C:\docs\Report.txt" is returned whole.
                switch (extension.ToLower())
                {
                    case fileExtentionLink:
                    case fileExtentionUrl:
                        {
                            fileName = Path.GetFileNameWithoutExtension(fileName);
                        }
                        break;
                }
            }
            catch
            {
                // 変換できない場合は何もしない
            }

            return fileName;
        }

        /// <summary>
        /// 逆変換
        /// </summary>
        /// <param name="value">入力値</param>
        /// <param name="targetType">変更後のSourceの型</param>
        /// <param name="parameter">ConverterParameter</param>
        /// <param name="culture">culture</param>
        /// <returns>value > TargetTypeに変換された値</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is returned as is, so a shortened name such as "Report" is not turned back
            // into "Report.lnk".
            return value;
        }
    }
}
