/*
 * A StackLayout carrying start and end colours as plain, non-bindable properties, with no drawing
 * logic of its own.
 */
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;

namespace VELRILIO.ObleBex.App.Controls
{
    public class GradientColorStack : StackLayout
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
    }
}
