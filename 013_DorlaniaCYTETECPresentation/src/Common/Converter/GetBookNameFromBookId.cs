/*
 * A WPF binding converter that turns a book id into its book name by building a BookInfo from the
 * value's string form. It returns null when no name can be found.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Dorlania.CYTETEC.Presentation.Common.Converter
{
    class GetBookNameFromBookId : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Any exception raised while building BookInfo is swallowed, so a null value, an
                // id whose BookInfo has no value, or one that throws all produce null.
                try
                {
                    var bookInfo = new Dorlania.CYTETEC.Presentation.Common.Book.BookInfo(value.ToString());
                    if (bookInfo.HasValue) return bookInfo.BookName;
                }
                catch { }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            // Returns the incoming text unchanged instead of mapping a name back to an id; it
            // assumes value is not null.
            return value.ToString();
        }
    }
}
