/*
 * Adds ToShortDateStringMY, which formats a DateTime with Constants.DateFormat, the same pattern
 * the converter uses.
 */
using System;
namespace VELRILIO.ObleBex.App.Helpers
{
    public static class Extensions
    {
        public static string ToShortDateStringMY(this DateTime value)
        {
            return value.ToString(Constants.DateFormat);
        }
    }
}
