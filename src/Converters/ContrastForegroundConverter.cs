/*
 * Picks a readable text brush for a background colour or solid brush by computing its perceived
 * brightness and looking up one of two application resources.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace ZALVIREX.Resources.Converters
{
    [ValueConversion(typeof(Color), typeof(Brush))]
    [ValueConversion(typeof(SolidColorBrush), typeof(Brush))]
    public class ContrastForegroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = GetColor(value);
            if (!color.HasValue)
            {
                // Other inputs, such as a gradient brush or null, return UnsetValue so the binding
                // falls back to its default.
                return DependencyProperty.UnsetValue;
            }

            // Weighted RGB brightness on a 0–255 scale; alpha is ignored. Example: pure red gives
            // 0.299 × 255 = 76.2, below 130, so Text-Inverse is used; white gives 255 and
            // Text-Primary.
            var luminance = (0.299 * color.Value.R) + (0.587 * color.Value.G) + (0.114 * color.Value.B);
            var key = luminance > 130 ? "Text-Primary" : "Text-Inverse";
            // A missing application or missing resource also yields UnsetValue.
            return Application.Current?.TryFindResource(key) ?? DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private static Color? GetColor(object value)
        {
            switch (value)
            {
                case Color color:
                    return color;
                case SolidColorBrush brush:
                    return brush.Color;
                default:
                    return null;
            }
        }
    }
}
