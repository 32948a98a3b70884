/*
 * Declares an Entry subclass with an empty constructor that adds no members.
 */
using Microsoft.Maui.Controls;

namespace VELRILIO.ObleBex.App.Handlers
{
    public class BorderlessEntry : Entry
    {
        public BorderlessEntry()
        {
        }
    }
}
