/*
 * Displays a byte count as whole kilobytes rounded up, with a null or unusable value shown as an
 * empty string.
 */
using System;
using System.Windows.Data;

namespace FileShredder.UI.Converters
{
    public class SizeToStringFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }

            try
            {
                // value must be a boxed Int64; any other type, such as a boxed int, fails the
                // unbox cast and is caught below, which gives an empty string.
                var foSize = System.Convert.ToDouble((Int64)(value));
                // For 1500 bytes, 1500 / 1024 = 1.46, which rounds up to 2 and shows as "2 KB"; 0
                // gives "0 KB".
                var foConvertedSize = Math.Ceiling(foSize / 1024); // size in KB

                return foConvertedSize.ToString() + " KB";
            }
            catch (Exception)
            {

            }

            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
