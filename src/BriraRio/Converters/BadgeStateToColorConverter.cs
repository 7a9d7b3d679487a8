/*
 * Maps a BadgeState to a fixed display color for UI binding. Success, Warn, Error and Processing
 * each get their own hex color, while Default and any other value fall back to gray. ConvertBack
 * always throws, so the converter only works one way.
 */
using System.Globalization;
using BriraRio.Services;

namespace BriraRio.Converters
{
    public enum BadgeState
    {
        Default,
        Success,
        Warn,
        Error,
        Processing
    }

    public class BadgeStateToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is BadgeState state)
            {
                return state switch
                {
                    BadgeState.Success => Color.FromArgb("#4CAF50"),
                    BadgeState.Warn => Color.FromArgb("#FF9800"),
                    BadgeState.Error => Color.FromArgb("#F44336"),
                    BadgeState.Processing => Color.FromArgb("#2196F3"),
                    _ => Color.FromArgb("#9E9E9E")
                };
            }
            // Reached for null or any value that is not a BadgeState, giving the same gray as
            // Default.
            return Color.FromArgb("#9E9E9E");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
