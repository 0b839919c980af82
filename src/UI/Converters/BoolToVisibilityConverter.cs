/*
 * Maps a bool or bool? to a Visibility, where only true gives Visible, and maps Visible back to
 * true.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace FileShredder.UI.Converters
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            bool isVisible = false;

            if (value is bool)
                isVisible = (bool)value;
            else if (value is bool?)
            {
                bool? nullable = (bool?)value;
                isVisible = nullable.HasValue ? nullable.Value : false;
            }

            // Hidden rather than Collapsed, so a hidden element still takes up its layout space;
            // false, null and any non-bool value all end up here.
            return isVisible ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            // Visible gives true; Hidden and Collapsed both give false.
            var loVisibility = (Visibility)value;
            return loVisibility == Visibility.Visible;
        }
    }
}
