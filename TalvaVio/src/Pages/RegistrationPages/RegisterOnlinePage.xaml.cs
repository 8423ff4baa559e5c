using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using TalvaVio.Pages.BasePages;
using TalvaVio.Views;
using TalvaVio.Models;

namespace TalvaVio.Pages.RegistrationPages
{
	/// <summary>
	/// Page to ask the user if they would like to register online
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RegisterOnlinePage : BasePage
	{
        Survey survey;

        /// <summary>
        /// Constructor for the RegisterOnlinePage
        /// </summary>
        /// <param name="data">Survey object passed across pages</param>
        public RegisterOnlinePage(Survey data)
		{
            // Kept so it can be handed on unchanged to the next page.
            this.survey = data;

            // The page body is built here in code rather than in the XAML, which declares no child
            // elements.
            var content = new BinaryView();
            content.QuestionText = TalvaVio.Resources.AppResources.RegisterOnlinePage_WouldYouLikeToRegisterOnline;
            content.OnYesButtonClicked += YesButtonClickedEvent;
            content.OnNoButtonClicked += NoButtonClickedEvent;

            // Setting Content last means the handlers are attached before the view is shown.
            Content = content;
        }

        /// <summary>
        /// Event that is called when the user clicks the yes button
        /// </summary>
        public async void YesButtonClickedEvent()
        {
            // Both answers currently lead to the same page with the same arguments, so changing
            // one handler does not change the other.
            await Navigation.PushAsync(new PersonalRegistrationPage(survey, 0));
        }

        /// <summary>
        /// Event that is called when the user clicks the no button
        /// </summary>
        public async void NoButtonClickedEvent()
        {
            await Navigation.PushAsync(new PersonalRegistrationPage(survey, 0));
        }
    }
}
