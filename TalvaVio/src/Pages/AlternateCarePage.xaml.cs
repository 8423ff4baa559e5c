using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using TalvaVioApi.Common.V1;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;


namespace TalvaVio.Pages
{
    public partial class AlternateCarePage : BasePage
    {
    }
}
