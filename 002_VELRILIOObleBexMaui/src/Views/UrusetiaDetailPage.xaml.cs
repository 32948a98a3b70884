/*
 * Shows one participant's details: a caller sets SelectedPeserta and then calls LoadUrusetia to
 * fill the name, role, email, phone and photo views, and the page pops itself when hidden by
 * leaving its tab.
 */
using VELRILIO.ObleBex.Models;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace VELRILIO.ObleBex.App.Views
{
    public partial class UrusetiaDetailPage : ContentPage
    {
        public List<PesertaModel> Urusetia { get; set; }

        /// <summary>
        /// LoadUrusetia reads this, so set it before calling that method.
        /// </summary>
        public PesertaModel SelectedPeserta { get; set; }

        public LoginModel Model { get; set; }

        public UrusetiaDetailPage()
        {
            InitializeComponent();

            NoTel.Focused += NoTel_Focused;
            Disappearing += UrusetiaDetailPage_Disappearing;
        }

        private void UrusetiaDetailPage_Disappearing(object sender, EventArgs e)
        {
            // Pop only when the user has left this page's tab: on back, or with a page over it, its tab stays current.
            if (Parent != Shell.Current?.CurrentItem?.CurrentItem)
                Navigation.PopAsync();
        }

        private void NoTel_Focused(object sender, FocusEventArgs e)
        {
        }

        /// <summary>
        /// Resets the phone styling first; when SelectedPeserta is null, the other views keep their
        /// earlier values.
        /// </summary>
        public void LoadUrusetia()
        {
            NoTel.TextColor = Colors.Black;
            NoTel.FontAttributes = FontAttributes.None;

            if (SelectedPeserta != null)
            {
                Name.Text = SelectedPeserta.Name;
                // Removes CRLF pairs so the role shows on one line, e.g. "A\r\nB" becomes "AB"; a
                // null role stays null.
                JawatanProgram.Text = SelectedPeserta.JawatanProgram?.Replace("\r\n", string.Empty);
                Email.Text = SelectedPeserta.Email;

                if (!string.IsNullOrEmpty(SelectedPeserta.NoTel))
                {
                    NoTel.TextColor = Colors.Black;
                    NoTel.FontAttributes = FontAttributes.None;
                }

                NoTel.Text = SelectedPeserta.NoTel;
                // The Uri constructor throws when ImageUrl is null or not an absolute URI.
                ImagePeserta.Source = ImageSource.FromUri(new Uri(SelectedPeserta.ImageUrl));
            }
        }
    }
}
