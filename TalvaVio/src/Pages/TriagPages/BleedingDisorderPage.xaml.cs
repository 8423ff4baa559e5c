/*
 * Records the triage answer about a bleeding disorder into the shared survey and then opens the
 * blood thinners page. The constructor builds one answer object. Whichever button is pressed fills
 * that object in and passes it to ReplaceSurveyAnswer before navigating. The No path also writes a
 * second answer for question 19.
 */
using TalvaVio.CustomComponents;
using TalvaVio.Pages.BasePages;
using TalvaVio.Resources;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Models;
using TalvaVio.Types;
using TalvaVioApi.Common.V1;

namespace TalvaVio.Pages.TriagPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BleedingDisorderPage : BasePage
	{
		private Models.Survey survey;
		/// <summary>
		/// Created once in the constructor, so repeated button presses fill and pass the same
		/// object again.
		/// </summary>
		private Models.SurveyAnswer response;

		public BleedingDisorderPage(Models.Survey data)
		{
			survey = data;
			InitializeComponent();
			progress_bar.Initialize();

			// The description starts hidden and fully transparent, so the first expand fades it in
			// from 0.
			collapseImage.IsVisible = description.IsVisible = false;
			description.Opacity = 0;

			response = new Models.SurveyAnswer();
			response.Question = "Bleeding Disorder";
			response.SurveyQuestionId = SurveyIds.BloodDisorder;
			response.IsFollowUp = true;
			response.FollowUpTo = AppResources.SummaryPage_BleedingDisorder;
		}

		private async Task NavigateToNextPageAsync()
		{
			await Navigation.PushAsync(new BloodThinnersPage(survey));
		}

		public async void YesButtonClickedEvent(object sender, EventArgs args)
		{
			response.AppUIAnswer = AppResources.BleedingDisorderPage_BloodDyscrasia;
			response.Answer = "Blood Dyscrasia";
			response.ModifierAnswerId = (int)AvailableModifier.None;
			survey.ReplaceSurveyAnswer(response);

			await NavigateToNextPageAsync();
		}

		public async void NoButtonClickedEvent(object sender, EventArgs args)
		{
			response.AppUIAnswer = AppResources.No;
			response.Answer = "No";
			// Unlike the Yes path, which uses None, No records modifier id 13.
			response.ModifierAnswerId = 13;
			survey.ReplaceSurveyAnswer(response);

			// * If the answer is No
			Models.SurveyAnswer new_answer = new Models.SurveyAnswer();
			new_answer.SurveyQuestionId = 19;
			new_answer.IsFollowUp = false;
			new_answer.AppUIAnswer = AppResources.No;
			new_answer.Answer = "No";
			new_answer.ModifierAnswerId = 13;

			survey.ReplaceSurveyAnswer(new_answer);

			await NavigateToNextPageAsync();
		}

		private async void ExpandCollapseClickedEvent(Object sender, EventArgs e)
		{
			if (description.IsVisible)
			{
				collapseImage.IsVisible = false;
				expandImage.IsVisible = true;
				// On collapse, the label is hidden only after the fade ends; on expand, it is
				// shown before fading in.
				await description.FadeTo(0, 150);
				description.IsVisible = false;
			}
			else
			{
				expandImage.IsVisible = false;
				collapseImage.IsVisible = true;
				description.IsVisible = true;
				await description.FadeTo(1, 150);
			}
		}
	}
}
