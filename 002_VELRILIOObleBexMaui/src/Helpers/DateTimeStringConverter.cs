/*
 * One-way XAML converter that formats a DateTime with Constants.DateFormat and turns anything
 * else, null included, into an empty string. Converting back always throws NotSupportedException.
 */
using System;
using Microsoft.Maui.Controls;
using System.Globalization;

namespace VELRILIO.ObleBex.App.Helpers
{
    public class DateTimeStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime date)
            {
                return date.ToString(Constants.DateFormat);
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
