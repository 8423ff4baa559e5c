/*
 * A content view whose only behavior is loading its compiled XAML layout in the constructor.
 */
using Xamarin.Forms;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms.Xaml;
using TalvaVio.Resources;

namespace TalvaVio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationBarView : ContentView
    {
        public NavigationBarView()
        {
            InitializeComponent();
        }


    }
}
