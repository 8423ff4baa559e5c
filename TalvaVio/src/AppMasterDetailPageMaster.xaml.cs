/*
 * Builds the side menu page of a master-detail layout, which shows three separate menu lists. The
 * constructor loads the page's markup and sets a nested view model as the binding context; that
 * view model fills three observable collections of menu items. It then copies the three list views
 * into public fields so that other code can reach them.
 */
using TalvaVio.Pages;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppMasterDetailPageMaster : ContentPage
    {
        /// <summary>
        /// These fields stay null until the constructor has run InitializeComponent and copied the
        /// named list views into them.
        /// </summary>
        public ListView ListView;
        public ListView ListView2;
        public ListView ListView3;
        public AppMasterDetailPageMaster()
        {
            // Must run before the assignments below, because the named list views only exist after
            // the markup has been loaded.
            InitializeComponent();
            // Each list view presumably binds to one of MenuItems, MenuItems2 or MenuItems3 on
            // this object.
            BindingContext = new AppMasterDetailPageMasterViewModel();
            ListView = MenuItemsListView;
            ListView2 = MenuItemsListView2;
            ListView3 = MenuItemsListView3;
        }

        class AppMasterDetailPageMasterViewModel : INotifyPropertyChanged
        {
            public ObservableCollection<AppMasterDetailPageMasterMenuItem> MenuItems { get; set; }
            public ObservableCollection<AppMasterDetailPageMasterMenuItem> MenuItems2 { get; set; }
            public ObservableCollection<AppMasterDetailPageMasterMenuItem> MenuItems3 { get; set; }
            public AppMasterDetailPageMasterViewModel()
            {
                // Ids run from 0 to 9 across all three collections, so no two items share an Id.
                // Only the Help item sets TargetType; the others keep the default.
                MenuItems = new ObservableCollection<AppMasterDetailPageMasterMenuItem>(new[]
                {
                    new AppMasterDetailPageMasterMenuItem { Id = 0, Title= "Language", Image="Burger_Language.png"},
                    new AppMasterDetailPageMasterMenuItem { Id = 1, Title= "How it works", Image="Burger_Howitworks.png"},
                    new AppMasterDetailPageMasterMenuItem { Id = 2, Title= "Warning", Image="Burger_Warnings.png"},
                    new AppMasterDetailPageMasterMenuItem { Id = 3, Title= "Help", TargetType= typeof(HelpPage), Image="Burger_Policy.png" },
                });
                MenuItems2 = new ObservableCollection<AppMasterDetailPageMasterMenuItem>(new[]
                {
                    new AppMasterDetailPageMasterMenuItem { Id = 4, Title= "Terms of service", Image="Burger_preTriag.png"},
                    new AppMasterDetailPageMasterMenuItem { Id = 5, Title= "Privacy Policy", Image="Burger_Policy.png"},
                    new AppMasterDetailPageMasterMenuItem { Id = 6, Title= "Disclaimer Waver", Image="Burger_Policy.png"},
                    new AppMasterDetailPageMasterMenuItem { Id = 7, Title= "Liability Waver", Image="Burger_Policy.png"},
                });
                MenuItems3 = new ObservableCollection<AppMasterDetailPageMasterMenuItem>(new[]
                {
                    new AppMasterDetailPageMasterMenuItem { Id = 8, Title= "About us", Image="Burger_Policy.png"},
                    new AppMasterDetailPageMasterMenuItem { Id = 9, Title= "Learn More", Image="Burger_Policy.png"},
                });
            }
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// CallerMemberName supplies the calling member's name when no argument is given, and
            /// the method returns early when nothing is subscribed.
            /// </summary>
            void OnPropertyChanged([CallerMemberName] string propertyName = "")
            {
                if (PropertyChanged == null)
                    return;
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
