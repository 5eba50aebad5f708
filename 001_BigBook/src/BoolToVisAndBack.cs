/*
 * Turns an int or bool into Visible or Hidden for WPF bindings, and a Visibility back into a bool.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace BigBook {
    public class BoolToVisAndBack : System.Windows.Data.IValueConverter {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Zero gives Hidden and any other int gives Visible; a value that isn't an int must be
            // a bool, or the cast throws.
            if(typeof(int)==value.GetType())
            {
                if ((int)value==0)
                        return Visibility.Hidden;
                else
                        return Visibility.Visible;
            }
            else
            {
                
            var b = (bool)value;
            // Any non-null parameter inverts the flag.
            if (parameter != null) b = !b;
            
                return b ? Visibility.Visible : Visibility.Hidden;
        }
            }   
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Only Hidden maps back to false; Collapsed and values that aren't a Visibility give
            // true.
            if(value.GetType() == typeof(Visibility) && (Visibility)value == Visibility.Hidden)
                return false;
            return true;
        }
    }
}
