/*
 * Converts a value to the member of the enum type given as the converter parameter, and back to
 * that member's integer value.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BigBook
{
    public class EnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Enum myEnum = null;
            // Without a Type parameter the result is null; Parse throws when the text names no
            // member.
            if (parameter is Type)
                myEnum = (Enum)Enum.Parse((Type)parameter, value.ToString());
            return myEnum;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int myEnum = 0;
            // Returns 0 without a Type parameter; the (int) unboxing needs an int-backed enum.
            if (parameter is Type)
                myEnum = (int)Enum.Parse((Type)parameter, value.ToString());
            return myEnum;
        }
    }
}
