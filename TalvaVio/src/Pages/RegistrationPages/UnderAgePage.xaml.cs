using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Pages.BasePages;
using TalvaVio.Models;

namespace TalvaVio.Pages.RegistrationPages
{
    /// <summary>
    /// Page for people under the specified age
    /// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UnderAgePage : BasePage
    {
        /// <summary>
        /// Constructor for the underage page
        /// </summary>
        /// <param name="survey">Survey object passed across pages</param>
        public UnderAgePage (Survey survey)
		{
			// Loads the labels declared in the XAML; without this call the page shows no text.
			InitializeComponent ();
        }
    }
}
