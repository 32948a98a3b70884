// Stand-in for MAUI's Microsoft.Maui.Controls.FontAttributes, compiled only into the tests: the Controls
// package is not served on the machines that run them, and MaklumanModel needs just these two values.
namespace Microsoft.Maui.Controls
{
    public enum FontAttributes
    {
        None = 0,
        Bold = 1
    }
}
