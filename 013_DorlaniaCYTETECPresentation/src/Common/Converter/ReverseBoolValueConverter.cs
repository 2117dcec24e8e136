/*
 * A WPF binding converter that inverts a boolean. Convert negates the value when its text parses
 * as a bool, and returns false in every other case. ConvertBack returns the incoming value's text
 * as it is.
 */
using System;
using System.Windows.Data;

namespace Dorlania.CYTETEC.Presentation.Common.Converter
{
    class ReverseBoolValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                try
                {
                    bool result;
                    
                    // Parsing value.ToString() accepts both a boxed bool and text such as "True"
                    // or "false". For example, "True" gives false.
                    if (bool.TryParse(value.ToString(), out result))
                    {
                        return !result;
                    }

                    // Text that is not a bool, such as "yes" or "1", maps to false, the same
                    // result as null.
                    return false;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString();
        }
    }
}
