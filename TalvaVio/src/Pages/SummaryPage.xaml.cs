/*
 * Shows a filled-in Survey as a summary page before the user moves on to confirmation. The
 * constructor turns the survey into three bound lists (patient details, complaint answers grouped
 * with their follow-ups, and reasons for visit) plus a joined Complaint string. It then makes the
 * page its own binding context, so the XAML binds straight to these properties. The Next button
 * opens a ConfirmationPage modally and hands it the same survey object.
 */
namespace TalvaVio.Pages
{
    using System.Collections.ObjectModel;
    using TalvaVio.Pages.BasePages;
    using Models;
    using ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Resources;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SummaryPage : BasePage
    {
        /// <summary>
        /// Set once in the constructor and read by every builder and by the hospital properties;
        /// those getters read through it on each access rather than caching.
        /// </summary>
        private Survey _survey;

        public ObservableCollection<ComplaintConfirmationViewModel> ComplaintAnswers { get; set; }
        public ObservableCollection<ListItemViewModel> PatientInfo { get; set; }
        public ObservableCollection<ListItemViewModel> ReasonsForVisit { get; set; }
        public string HospitalName { get { return _survey.Hospital.Name; } }
        public string HospitalAddress { get { return _survey.Hospital.Address1; } }
        public string Complaint { get; private set; }

        public SummaryPage(Survey data)
        {
            // Each collection is created right before the method that fills it. BindingContext is
            // set last, so the first binding pass already sees the filled lists.
            InitializeComponent();
            _survey = data;
            PatientInfo = new ObservableCollection<ListItemViewModel>();
            InitializePatientInfo();
            ComplaintAnswers = new ObservableCollection<ComplaintConfirmationViewModel>();
            InitializeComplaintAnswers();
            ReasonsForVisit = new ObservableCollection<ListItemViewModel>();
            InitializeReasonsForVisit();

            BindingContext = this;
        }

        /// <summary>
        /// Walks the answers in order. Answers for the reason-for-visit and categories ids are
        /// joined into Complaint. Every other run of consecutive answers with the same ComplaintId
        /// becomes one view model with up to four follow-ups. Example: ids [A, A, B] gives two
        /// groups, with A holding FollowUp1 and FollowUp2.
        /// </summary>
        private void InitializeComplaintAnswers()
        {
            Complaint = string.Empty;

            // Index of the answer that opened the current group. Later answers are compared
            // against it, and the special ids in between do not move it.
            int last = 0;
            int followUpNumber = 1;

            // With no answer nothing is built.
            if (_survey.ComplaintAnswers.Count > 0)
            {
                for (int index = 0; index < _survey.ComplaintAnswers.Count; index++)
                {
                    var answer = _survey.ComplaintAnswers[index];

                    if (answer.ComplaintId == Survey.ReasonForVisitComplaintId || answer.ComplaintId == Survey.CategoriesComplaintId)
                    {
                        // The separator is added only once Complaint holds visible text. Example:
                        // answers "Cough" then "Fever" give "Cough, Fever".
                        if (!string.IsNullOrWhiteSpace(Complaint))
                        {
                            Complaint += ", ";
                        }

                        Complaint += answer.FollowUpAnswer;
                    }
                    else if (ComplaintAnswers.Count == 0 || _survey.ComplaintAnswers[last].ComplaintId != answer.ComplaintId)
                    {
                        ComplaintConfirmationViewModel model = new ComplaintConfirmationViewModel { Complaint = answer.Complaint };
                        // A first answer without a follow-up question still opens a group, but its
                        // HasFollowUp1 stays unset.
                        if (answer.FollowUpQuestionId != null)
                        {
                            model.HasFollowUp1 = true;
                            model.FollowUp1 = answer.FollowUpQuestion;
                            model.Answer1 = PrepareAnswer(answer.FollowUpAnswer);
                        }
                        ComplaintAnswers.Add(model);
                        last = index;
                        followUpNumber = 1;
                    }
                    else
                    {
                        followUpNumber++;
                        // A group is always open here: the first regular answer opens one above.
                        ComplaintConfirmationViewModel model = ComplaintAnswers.Last();

                        // A fifth or later answer in the same group matches no branch, so it is
                        // not shown.
                        if (followUpNumber == 2)
                        {
                            model.HasFollowUp2 = true;
                            model.FollowUp2 = answer.FollowUpQuestion;
                            model.Answer2 = PrepareAnswer(answer.FollowUpAnswer);
                        }
                        else if (followUpNumber == 3)
                        {
                            model.HasFollowUp3 = true;
                            model.FollowUp3 = answer.FollowUpQuestion;
                            model.Answer3 = PrepareAnswer(answer.FollowUpAnswer);
                        }
                        else if (followUpNumber == 4)
                        {
                            model.HasFollowUp4 = true;
                            model.FollowUp4 = answer.FollowUpQuestion;
                            model.Answer4 = PrepareAnswer(answer.FollowUpAnswer);
                        }
                    }
                }
            }
        }

        private void InitializePatientInfo()
        {
            // Only the exact lowercase "male" maps to Male. Any other value, including null, shows
            // Female.
            string gender = _survey.Visitor.Gender == "male" ? AppResources.Male : AppResources.Female;

            PatientInfo.Add(new ListItemViewModel
            {
                Name = AppResources.SummaryPage_Patient,
                Description = $"{_survey.Visitor.FirstName} {_survey.Visitor.LastName}, {gender}, {_survey.Age}",
                Image = "circle_user.svg"
            });

            // Phone is checked as a number greater than zero, so a zero phone counts as absent. If
            // both phone and email are present, they are shown on two lines in the Description.
            if (_survey.Visitor.Phone > 0 || !string.IsNullOrWhiteSpace(_survey.Visitor.Email))
            {
                ListItemViewModel model = new ListItemViewModel { Name = AppResources.SummaryPage_Contact, Image = "circle_phone.svg" };

                if (_survey.Visitor.Phone > 0)
                {
                    model.Description = _survey.Visitor.Phone.ToString();
                }
                if (!string.IsNullOrWhiteSpace(_survey.Visitor.Email))
                {
                    if (!string.IsNullOrWhiteSpace(model.Description))
                    {
                        model.Description += "\n";
                    }
                    model.Description += _survey.Visitor.Email;
                }

                PatientInfo.Add(model);
            }
            // The pattern turns a twelve-character value such as "1234567890AB" into
            // "1234-567-890-AB". A value that does not match is shown unchanged.
            if (!string.IsNullOrWhiteSpace(_survey.Visitor.OHIP))
            {
                PatientInfo.Add(new ListItemViewModel
                {
                    Name = AppResources.SummaryPage_HealthCard,
                    Description = System.Text.RegularExpressions.Regex.Replace(_survey.Visitor.OHIP,
                       @"(\d{4})(\d{3})(\d{3})([A-Z]{2})", "$1-$2-$3-$4"),
                    Image = "circle_credit_card.svg"
                });
            }
            if (!string.IsNullOrWhiteSpace(_survey.Visitor.AddressLine1))
            {
                PatientInfo.Add(new ListItemViewModel
                {
                    Name = AppResources.SummaryPage_Address,
                    Description = _survey.Visitor.AddressLine1,
                    Image = "circle_house.svg"
                });
            }
        }

        private void InitializeReasonsForVisit()
        {
            // Only follow-up answers are kept, grouped by the heading they follow up on. GroupBy
            // yields the groups in the order their keys first appear.
            IEnumerable<IGrouping<string, SurveyAnswer>> result = _survey.SurveyAnswers.Where(x => x.IsFollowUp).GroupBy(x => x.FollowUpTo);
            if (result != null)
            {
                foreach (IGrouping<string, SurveyAnswer> item in result)
                {
                    if (item != null)
                    {
                        // Groups with a null or blank heading are skipped.
                        if (!string.IsNullOrWhiteSpace(item.Key))
                        {
                            // Joins the answers with commas, removes every occurrence of the
                            // localized Yes followed by a comma, then widens the commas. Example:
                            // Yes, Penicillin, Latex gives "Yes,Penicillin,Latex", which becomes
                            // "Penicillin, Latex".
                            string description = string.Join(",", item.Select(x => x.AppUIAnswer)).Replace(AppResources.Yes + ",", string.Empty).Replace(",", ", ");
                            ReasonsForVisit.Add(new ListItemViewModel
                            {
                                Name = item.Key,
                                Description = description,
                                Image = GetReasonsForVisitItemImage(item.Key)
                            });
                        }
                    }
                }
            }
        }

        private string GetReasonsForVisitItemImage(string followUpTo)
        {
            // The heading is compared with localized resource strings under the current culture,
            // so the icon tracks the active language. Any heading that matches none of them gets
            // the generic user icon.
            if (string.Compare(followUpTo, AppResources.SummaryPage_Allergies, StringComparison.CurrentCulture) == 0 ||
                string.Compare(followUpTo, AppResources.SummaryPage_PainDetails, StringComparison.CurrentCulture) == 0)
            {
                return "circle_user_exclamation.svg";
            }
            if (string.Compare(followUpTo, AppResources.SummaryPage_Fever, StringComparison.CurrentCulture) == 0)
            {
                return "circle_fire.svg";
            }
            if (string.Compare(followUpTo, AppResources.SummaryPage_Medications, StringComparison.CurrentCulture) == 0)
            {
                return "circle_pills.svg";
            }

            return "circle_user.svg";
        }

        private string PrepareAnswer(string answer)
        {
            // Survey answers stored as "0" or "1" are shown as the localized No or Yes. All other
            // text passes through unchanged.
            switch (answer)
            {
                case "0":
                    return AppResources.No;
                case "1":
                    return AppResources.Yes;
                default:
                    return answer;
            }
        }

        protected async void OnNextButtonClickedEvent(object sender, EventArgs e)
        {
            // Ignores taps while a push is still being awaited, so a double tap cannot open two
            // confirmation pages.
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;
                await Navigation.PushModalAsync(new ConfirmationPage(_survey));
            }
            finally
            {
                // Runs even if the push throws, so the button does not stay blocked.
                IsBusy = false;
            }
        }
    }
}
