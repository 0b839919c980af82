/*
 * Multi-binding converter that packs all bound values into one object[] in binding order, so a
 * command can receive several parameters at once.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Linq;

namespace FileShredder.UI.Converters
{
    // Class that cn restore MultipleCommandParameters type based on their original order
    public class MultipleCommandParameters : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // ToArray returns a new array holding the values in the same order as the bindings.
            return values.ToArray();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lets XAML use the type directly as a markup extension; every use shares one static
        /// instance, which is created on first request.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (m_converter == null)
            {
                m_converter = new MultipleCommandParameters();
            }

            return m_converter;
        }

        private static MultipleCommandParameters m_converter;
    }
}
