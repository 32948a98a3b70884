/*
 * Configures the application at startup. It registers a handler mapping that gives BorderlessEntry
 * fields a transparent platform background. It then picks the first page: AppShell if LoginService
 * returns a model, otherwise SelectLoginPage. Static properties hold the login model, the
 * logged-in flag and the currently selected event and gallery, which pages share. AdfsPage sets
 * Model and IsUserLoggedIn after a later login.
 */
using VELRILIO.ObleBex.App.Handlers;
using VELRILIO.ObleBex.Models;
using VELRILIO.ObleBex.App.Services;
using Microsoft.Maui.Platform;

namespace VELRILIO.ObleBex.App
{
    public partial class App : Application
    {        
        public static NavigationPage NavigationPage { get; private set; }
        public App()
        {
            InitializeComponent();
            
            // AppendToMapping runs for every Entry, so the type check limits the transparent
            // background to BorderlessEntry instances.
            Microsoft.Maui.Handlers.EntryHandler.Mapper.AppendToMapping("BorderlessEntry", (handler, view) =>
            {
                if (view is BorderlessEntry)
                {
                    handler.PlatformView.SetBackgroundColor(Colors.Transparent.ToPlatform());
                }
            });
            
            // The check runs inside the constructor, so the start page is fixed before anything is
            // shown.
            if (CheckAuthorization())
                MainPage = new AppShell();
            else
                MainPage = new SelectLoginPage();
            
        }

        public static bool IsUserLoggedIn { get; set; }
        public static LoginModel Model { get; set; }

        private static EventModel _selectedEvent;

        public static EventModel SelectedEvent
        {
            get { return _selectedEvent; }
            set { _selectedEvent = value; }
        }

        private static GalleryModel _selectedGallery;

        public static GalleryModel SelectedGallery
        {
            get { return _selectedGallery; }
            set { _selectedGallery = value; }
        }


        public bool CheckAuthorization()
        {
            LoginService service = new LoginService();
            // Task.Run runs GetModel on a pool thread, and .Result blocks the constructor until it
            // completes.
            var model = Task.Run(async () => { return await service.GetModel(false); }).Result;
            if (model != null)
            {
                Model = model;
                IsUserLoggedIn = true;
                return true;
            }
            // With a null model, Model and IsUserLoggedIn keep their previous values.
            return false;
        }
    }
}
