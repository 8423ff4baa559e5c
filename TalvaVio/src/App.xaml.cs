/*
 * Keeps session-wide state on the App instance: API token fields, a Survey and a Services object.
 * Startup shows a NavigationPage rooted at LanguagePage, and OnStart calls
 * LogService.InitializeAppCenter. On iOS, sleep and resume stop and start the visible page when it
 * implements IPage. HandleException logs an exception and then reports it on a page.
 */
using TalvaVio.Extensions;
using TalvaVio.Interfaces;
using TalvaVio.Models;
using TalvaVio.Pages.IntroPages;
using TalvaVio.Resources;
using System;
using System.Runtime.CompilerServices;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public string ApiToken { get; set; }
        public string ApiRefreshToken { get; set; }
        public DateTime? ApiTokenExpiry { get; set; }
        public Survey Survey { get; set; } = new Survey();
        public Services Services { get; set; }
        /// <summary>
        /// Gives the top page of the navigation stack when MainPage is a NavigationPage, otherwise
        /// MainPage itself; the lifecycle handlers and the page-less HandleException both use it.
        /// </summary>
        public Page CurrentPage
        {
            get
            {
                if (MainPage is NavigationPage navigationPage)
                {
                    return navigationPage.CurrentPage;
                }
                else
                {
                    return MainPage;
                }
            }
        }

        public App()
        {
            InitializeComponent();

            Services = new Services();
            MainPage = new NavigationPage(new LanguagePage()) { BarBackgroundColor = Color.White };
        }

        protected override void OnStart()
        {
            LogService.InitializeAppCenter();
        }

        protected override void OnSleep()
        {
            LogService.Debug("App OnSleep");

            // Only iOS pauses the visible page here; on other platforms it keeps running while the
            // app sleeps.
            if (Device.RuntimePlatform == Device.iOS)
            {
                (CurrentPage as IPage)?.Stop();
            }
        }

        protected override void OnResume()
        {
            LogService.Debug("App OnResume");

            if (Device.RuntimePlatform == Device.iOS)
            {
                (CurrentPage as IPage)?.Start();
            }
        }

        /// <summary>
        /// Finds the page by casting Application.Current to App, so the running application must be
        /// this class; CallerMemberName fills functionName with the caller's name.
        /// </summary>
        public static void HandleException(Exception exception, [CallerMemberName] string functionName = "")
        {
            HandleException(((App) Current).CurrentPage, exception, functionName);
        }

        public static void HandleException(Page page, Exception exception, [CallerMemberName] string functionName = "")
        {
            // Logging runs synchronously, before either message is queued for the main thread.
            LogService.Log(exception, functionName);

            // Connectivity errors show a five-second toast; every other error shows a modal alert.
            // Both are marshalled to the main thread because this may be called from a background task.
            if (exception.IsConnectivityError())
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await page.DisplayToastAsync(AppResources.YouAreNotConnectedToInternet, 5000);
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await page.DisplayAlert(AppResources.Error, AppResources.SomethingWentWrongTryAgainPlease, AppResources.Ok);
                });
            }
        }
    }
}
