/*
 * Loads urgent care centers and a virtual ER option each time the page appears, then binds the
 * page to itself. The ER button saves the survey's visitor, complaints and answers in order and
 * then moves to the wait page. The visitor id returned by the first save links the later saves.
 */
using System;
using System.Collections.ObjectModel;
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
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlternateCarePage : BasePage
    {
        public ObservableCollection<HospitalModel> UrgentCareCenters { get; set; }
        public HospitalModel VirtualER { get; set; }

        private Survey survey;
        public double UrgentCareListHeight { get; set; }

        public AlternateCarePage(Survey data)
        {
            survey = data;
            InitializeComponent();

        }


        protected override async void OnAppearing()
        {
            try
            {
                var urgentCares = await Services.GetUrgentCareCenters();
                UrgentCareCenters = new ObservableCollection<HospitalModel>(urgentCares);
                // Each center is given 340 units of height, so 3 centers give a list height of
                // 1020.
                UrgentCareListHeight = (double) UrgentCareCenters.Count * 340;
                VirtualER = await Services.GetVirtualER();
            }

            catch (Exception ex)
            {
                HandleException(ex, "OnAppearing");
            }
            // The auto-properties raise no change notices, so binding after they are set lets the
            // view read the loaded values. Binding runs even when loading failed.
            BindingContext = this;
        }

        void OnSelectButtonClickedEvent(object sender, EventArgs e)
        {
        }

        async void OnERButtonClickedEvent(object sender, EventArgs e)
        {
            // A second tap during the saves is ignored, so the records are not saved twice.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {

                survey.Visitor.HospitalId = survey.Hospital.HospitalId;
                // The returned id keys the complaint and survey saves, so this call must finish
                // first.
                survey.VisitorUId = await Services.SaveVisitor(survey.Visitor);
                await Services.SaveComplaints(survey.VisitorUId, survey.ComplaintAnswerModels);
                await Services.SaveSurvey(survey.VisitorUId, survey.SurveyAnswers);
                PageNavigationServices.SetWaitPage(survey);
            }
            catch (Exception ex)
            {
                HandleException(ex, "OnERButtonClickedEvent");
            }
            finally
            {
                // This clears the flag even after a failure, so the button works again.
                IsBusy = false;
            }
        }
    }
}
