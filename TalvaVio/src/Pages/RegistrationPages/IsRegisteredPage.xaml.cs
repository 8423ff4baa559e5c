/*
 * Asks whether the user is already registered through a yes/no view and pushes the next page,
 * handing on the same survey: yes goes to ConsentPage, no goes to RegisterOnlinePage.
 */
using System;
using TalvaVio.Models;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using TalvaVio.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Pages.RegistrationPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IsRegisteredPage : BasePage
    {
        private Survey survey;
        public IsRegisteredPage(Survey data)
        {
            survey = data;
            var binaryView = new BinaryView();
            binaryView.QuestionText = AppResources.IsRegisteredPage_HaveYouAlreadyBeenRegistered;
            binaryView.OnYesButtonClicked += YesButtonClickedEvent;
            binaryView.OnNoButtonClicked += NoButtonClickedEvent;
            // The view built here becomes the whole page content, so the question and its two
            // buttons are all the page shows.
            Content = binaryView;
        }

        public async void YesButtonClickedEvent()
        {
            await Navigation.PushAsync(new ConsentPage(survey));
        }
        public async void NoButtonClickedEvent()
        {
            await Navigation.PushAsync(new RegisterOnlinePage(survey));
        }
    }
}
