/*
 * A page that only loads its XAML-defined layout.
 */
namespace VELRILIO.ObleBex.App.Views;

public partial class HomePage : ContentPage
{
	public HomePage()
	{
		InitializeComponent();
	}
}
