using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace BigBook
{
    /// <summary>
    /// A colour string of the settings, such as "#FF000000" or "Black", to a Brush.
    /// </summary>
    public class StringToBrushConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new BrushConverter().ConvertFromString((string)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
