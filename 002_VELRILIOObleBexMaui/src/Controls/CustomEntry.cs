using Microsoft.Maui.Controls;

namespace VELRILIO.ObleBex.App.Models
{
    public class CustomEntry : Entry
    {
        public CustomEntry()
        {
        }
    }
}
