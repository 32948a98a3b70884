/*
 * Declares an Entry subclass with an empty constructor that adds no members.
 */
using Microsoft.Maui.Controls;

namespace VELRILIO.ObleBex.App.Controls
{
    public class CustomEntry : Entry
    {
        public CustomEntry()
        {
        }
    }
}
