/*
 * Turns a tree depth into a left margin, 16 units per level, with no reverse conversion.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace FileShredder.UI.Converters
{
    public class LevelToIndentConverter : IValueConverter
    {
        const int m_indentSize = 16;

        public object Convert(object obj, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            // A level of 2 gives a left margin of 32; obj must be a boxed int, or the cast throws.
            return new Thickness((int)obj * m_indentSize, 0, 0, 0);
        }
        public object ConvertBack(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
