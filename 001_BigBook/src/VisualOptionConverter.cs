/*
 * Turns a VisualOptions value and a part name passed as the parameter ("icon", "Text" or "Visual")
 * into Visible or Collapsed for a binding.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace BigBook
{
    public class VisualOptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The name checks are case-sensitive, so any other spelling matches no test and the
            // part stays visible under most options.
            string visualType = (string)parameter;
            // The value is parsed from its text, so both an enum value and its name work; an
            // unknown name throws.
            VisualOptions selOption = (VisualOptions)Enum.Parse(typeof(VisualOptions), value.ToString());
            switch (selOption)
            {
                case VisualOptions.IconAndDescription:
                    if (visualType == "Visual")
                        return Visibility.Collapsed;
                    else
                        return Visibility.Visible;
                case VisualOptions.IconOnly:
                    // Only "icon" stays visible; every other part collapses.
                    if (visualType != "icon")
                        return Visibility.Collapsed;
                    else
                        return Visibility.Visible;
                case VisualOptions.IconAndInline:
                    if (visualType == "Text")
                        return Visibility.Collapsed;
                    else
                        return Visibility.Visible;
                case VisualOptions.InlineOnly:
                    // Icon and Text collapse, leaving only Visual.
                    if (visualType == "icon" || visualType == "Text")
                        return Visibility.Collapsed;
                    else
                        return Visibility.Visible;
                case VisualOptions.InlineAndDescription:
                    if (visualType == "icon")
                        return Visibility.Collapsed;
                    else
                        return Visibility.Visible;
                // A value with no case here shows every part.
                default:
                    break;
            }
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; any convert-back throws.
            throw new Exception();
        }
    }
}
