/*
 * Each button replaces the app's main page, either with the password login page or with an
 * AdfsPage already loading the ADFS sign-in address.
 */
namespace VELRILIO.ObleBex.App;

public partial class SelectLoginPage : ContentPage
{
	public SelectLoginPage()
	{
		InitializeComponent();
	}

	private void BtnLogin_Clicked(object sender, EventArgs e)
	{
		Application.Current.MainPage = new LoginPage();
	}

	private void BtnAdfs_Clicked(object sender, EventArgs e)
	{
		var page = new AdfsPage();
		// The client id fills both the first and the second placeholder of the address format.
		page.Load(string.Format(Constants.AdfsServiceUrl, Constants.AdfsClientId, Constants.AdfsClientId, Constants.AdfsCallbackUrl));
		Application.Current.MainPage = page;
	}
}
