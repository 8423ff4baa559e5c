/*
 * Replaces the application's root page with a new NavigationPage, so the previous root and its
 * back stack are dropped. SetWaitPage picks WaitPage for a triaged survey and TriageWaitPage
 * otherwise.
 */
using System.Diagnostics.CodeAnalysis;
using TalvaVio.Models;
using TalvaVio.Pages;
using TalvaVio.Pages.BasePages;
using Xamarin.Forms;

namespace TalvaVio
{
	public static class PageNavigationServices
	{
		[SuppressMessage("ReSharper", "RedundantAssignment")]
		private static BasePage GetWaitPage(in Survey survey)
		{
			if(survey.IsTriaged)
			{
				return new WaitPage(survey);
			}
			else
			{
				return new TriageWaitPage(survey);
			}
		}

		public static void SetMainPage(ContentPage page)
		{
			Application.Current.MainPage = new NavigationPage(page);
		}

		public static void SetWaitPage(in Survey survey)
		{
			SetMainPage(GetWaitPage(survey));
		}
	}
}
