/*
 * Hosts the given page as detail and opens a fresh page from the side menu on each pick in any of
 * its three lists, all of which are wired to one handler.
 */
using System;
using TalvaVio.Pages.IntroPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppMasterDetailPage : MasterDetailPage
    {
        public AppMasterDetailPage(ContentPage detail)
        {
            NavigationPage.SetHasNavigationBar(this, false);

            InitializeComponent();
            Detail = detail;

            MasterPage.ListView.ItemSelected += ListView_ItemSelected;
            MasterPage.ListView2.ItemSelected += ListView_ItemSelected;
            MasterPage.ListView3.ItemSelected += ListView_ItemSelected;
        }

        async void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as AppMasterDetailPageMasterMenuItem;
            // Clearing the selection at the end raises this event again with no item, which stops
            // here.
            if (item == null)
                return;

            // TargetType needs a parameterless constructor. An entry whose TargetType is no Page
            // (the default) opens nothing.
            if (Activator.CreateInstance(item.TargetType) is Page page)
            {
                page.Title = item.Title;

                await Navigation.PushAsync(page);
            }
            // The menu closes even when the entry opened nothing.
            IsPresented = false;

            ((ListView)sender).SelectedItem = null;
        }
    }
}
