/*
 * Shows one speaker's details: a caller sets SelectedSpeaker and then calls LoadSpeaker, which
 * copies its fields and image into the page's named controls. The page also pops itself when it
 * disappears because the user switched tabs.
 */
using VELRILIO.ObleBex.App.Models;
using VELRILIO.ObleBex.Models;
using System;
using System.Collections.Generic;


namespace VELRILIO.ObleBex.App.Views;

public partial class PenceramahDetailPage : ContentPage
{

    public List<PenceramahModel> penceramah { get; set; }

    public PenceramahModel SelectedSpeaker { get; set; }

    public LoginModel Model { get; set; }

    public PenceramahDetailPage()
    {
        InitializeComponent();
        this.Disappearing += PenceramahDetailPage_Disappearing;
    }

    private void PenceramahDetailPage_Disappearing(object sender, EventArgs e)
    {
        // Pop only when the user has left this page's tab: on back, or with a page over it, its tab stays current.
        if (Parent != Shell.Current?.CurrentItem?.CurrentItem)
            Navigation.PopAsync();
    }

    private void NoTel_Focused(object sender, EventArgs e)
    {
    }

    public void LoadSpeaker()
    {
        NoTelPenceramah.TextColor = Colors.Black;
        NoTelPenceramah.FontAttributes = FontAttributes.None;

        // With no speaker selected, the labels keep whatever text they had, and only the phone
        // styling above is reset.
        if (SelectedSpeaker != null)
        {
            NamaPenceramah.Text = SelectedSpeaker.NamaPenceramah;
            JabatanPenceramah.Text = SelectedSpeaker.JabatanPenceramah;
            BiodataPenceramah.Text = SelectedSpeaker.BiodataPenceramah;
            EmelPenceramah.Text = SelectedSpeaker.EmelPenceramah;
            if (!string.IsNullOrEmpty(SelectedSpeaker.NoTelPenceramah))
            {

                NoTelPenceramah.TextColor = Colors.Black;
                NoTelPenceramah.FontAttributes = FontAttributes.None;
            }
            else
            {
                // An empty or null phone number hides the makNoTel element instead of showing a
                // blank row.
                makNoTel.IsVisible = false;
            }
            NoTelPenceramah.Text = SelectedSpeaker.NoTelPenceramah;
            // ImageUrl must hold an absolute URI string, since the Uri constructor throws on null
            // or relative input.
            ImagePenceramah.Source = ImageSource.FromUri(new Uri(SelectedSpeaker.ImageUrl));
        }
    }

}
