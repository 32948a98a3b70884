/*
 * Lists the Urusetia entries for the selected event and opens a detail page when one is tapped.
 * Each time the page appears, LoadUrusetia filters App.Model.Urusetia by App.SelectedEvent, fills
 * in missing image URLs and strips line breaks from JawatanProgram. It then binds the result while
 * the progress indicator is shown.
 */
using System;
using System.Linq;
using VELRILIO.ObleBex.Models;
using Microsoft.Maui.Controls;

namespace VELRILIO.ObleBex.App.Views
{
    public partial class UrusetiaPage : ContentPage
    {
        public UrusetiaPage()
        {
            InitializeComponent();

            Appearing += UrusetiaPage_Appearing;
        }

        private void UrusetiaPage_Appearing(object sender, EventArgs e)
        {
            LoadUrusetia();
        }

        private async void allUrusetia_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var selectedPeserta = (PesertaModel)e.Item;

            var detailPage = new UrusetiaDetailPage();
            detailPage.Model = App.Model;
            detailPage.SelectedPeserta = selectedPeserta;
            // The detail page gets Model and SelectedPeserta before its LoadUrusetia call, and it
            // is loaded before it is pushed.
            detailPage.LoadUrusetia();

            await Navigation.PushAsync(detailPage);
        }

        public void LoadUrusetia()
        {
            ShowProgress(true);
            // Clearing the list first leaves it empty when no model or selected event is present.
            allUrusetia.ItemsSource = null;

            if (App.Model != null && App.SelectedEvent != null)
            {
                var urusetia = App.Model.Urusetia.Where(p => p.EventID == App.SelectedEvent.Id);
                foreach (var item in urusetia)
                {
                    if (string.IsNullOrEmpty(item.ImageUrl))
                    {
                        item.ImageUrl = "https://events.example/EventApi/VNext/v3/api/Image/" + item.ImageId.ToString();
                    }

                    item.JawatanProgram = item.JawatanProgram?.Replace("\r\n", string.Empty);
                }

                allUrusetia.ItemsSource = urusetia;
            }

            ShowProgress(false);
        }

        void ShowProgress(bool show)
        {
            indicator.IsRunning = show;
            indicator.IsVisible = show;
            indicator.IsEnabled = show;
        }
    }
}
