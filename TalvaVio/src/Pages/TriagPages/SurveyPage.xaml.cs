/*
 * Builds one page of a triage survey from a flat list of question models, shows each question as
 * an input control, and writes every change straight into the shared Survey's answer list. The
 * constructor picks the page number, drops that page's earlier answers, then builds the whole
 * question tree at once, with follow-up questions nested under their parent and hidden until the
 * parent's answer calls for them. Each control handler reads the question id back from the
 * control's StyleId or GroupName, saves through SaveSurveyAnswer, toggles follow-up views through
 * ShowQuestionsView and refreshes the Next button. When a parent is switched back on,
 * LoadSubQuestionsSurveyAnswers replays the handlers on the existing child controls to rebuild
 * answers that were removed. Next pushes a new page for the next page number with the same Survey,
 * or the severity page after the last one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalvaVioApi.Common.V1;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Types;
using System.ComponentModel;
using TalvaVio.Pages.BasePages;
using TalvaVio.Models;
using TalvaVio.CustomComponents;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurveyPage : BasePage
    {
        /// <summary>
        /// Question ids, compared with QuestionModel.Id, that are shown as a HumanBodyView instead
        /// of a control chosen by AnswerType; the areas question gets the half body.
        /// </summary>
        private const int ChestPainAreasQuestionId = 91;
        private const int ChestPainRadiateLocationQuestionId = 93;

        /// <summary>
        /// AnswerTypeId values of Choice questions that are shown as single-choice radio lists,
        /// each with its own way of attaching follow-ups; any other Choice question becomes a
        /// checkbox list.
        /// </summary>
        private const int ChestPainTypeAnswerTypeId = 22;
        private const int ChestPainLocationAnswerTypeId = 24;
        private const int ChestPainMedicalHistoryAnswerTypeId = 26;

        /// <summary>
        /// Shared with every later page and the severity page; answers are added to and removed
        /// from its SurveyAnswers list directly.
        /// </summary>
        private readonly Survey _survey;
        private readonly SurveyType _surveyType;
        /// <summary>
        /// Questions for every page; each method filters them by _mobilePageNumber and
        /// EnabledByQuestionId.
        /// </summary>
        private readonly List<QuestionModel> _questions;
        /// <summary>
        /// The page shown here; _mobilePageNumberNext is the next higher page number found in the
        /// questions, or null when this is the last page.
        /// </summary>
        private readonly int _mobilePageNumber;
        private readonly int? _mobilePageNumberNext;

        /// <summary>
        /// The outer stack of every question, StyleId "{id}_QuestionStack", so the reload code can
        /// reach a question's controls by its id.
        /// </summary>
        private List<View> _questionsViews = new List<View>();
        /// <summary>
        /// Views that ShowQuestionsView toggles, found by StyleId: follow-up stacks and the body
        /// views.
        /// </summary>
        private List<View> _subQuestionsViews = new List<View>();

        public SurveyPage(Survey survey, SurveyType surveyType, List<QuestionModel> questions, int? mobilePageNumber = null)
        {
            InitializeComponent();

            _survey = survey;
            _surveyType = surveyType;
            _questions = questions;

            // Distinct page numbers in ascending order. Example: numbers {3, 1, 3, 2} give [1, 2,
            // 3]; with no argument the page is 1 and the next is 2; on page 3 nothing is higher,
            // so the next is null. With no numbered questions at all the page becomes 0.
            int?[] mobilePageNumbers = questions.Where(x => x.MobilePageNumber.HasValue).Select(x => x.MobilePageNumber).Distinct().OrderBy(x => x.GetValueOrDefault()).ToArray();
            if (mobilePageNumber.HasValue)
                _mobilePageNumber = mobilePageNumber.Value;
            else
                _mobilePageNumber = mobilePageNumbers.FirstOrDefault().GetValueOrDefault();
            _mobilePageNumberNext = mobilePageNumbers.FirstOrDefault(x => x > _mobilePageNumber);

            // Remove old survey answers for current page
            _survey.SurveyAnswers.RemoveAll(x => x.AppUIGroup == $"{_surveyType}_{_mobilePageNumber}");

            // Create questions view for current page
            var questionsView = CreateQuestionsView(null);
            // Null when the page has no top-level questions, in which case the stack stays empty.
            if (questionsView != null)
                questions_stack.Children.Add(questionsView);
          
            // Run once after building so a page without mandatory questions starts with Next
            // enabled.
            SetIsNextButtonEnabled();
            this.progress_bar.Initialize();
            _survey.IsUpdate = false;
        }

        /// <summary>
        /// Builds a stack of this page's questions whose EnabledByQuestionId equals the argument
        /// (null means top level), optionally narrowed by predicate and sorted by OrderInGroup, and
        /// returns null when none match so callers add nothing. Each question view may call back
        /// here through CreateSubQuestionsView for its own follow-ups, so the whole tree is built
        /// in one pass.
        /// </summary>
        private Layout<View> CreateQuestionsView(int? enabledByQuestionId, Func<QuestionModel, bool> predicate = null)
        {
            IEnumerable<QuestionModel> availableQuestions = _questions.Where(x => x.MobilePageNumber == _mobilePageNumber && x.EnabledByQuestionId == enabledByQuestionId);
            if (predicate != null)
                availableQuestions = availableQuestions.Where(predicate);

            availableQuestions = availableQuestions.OrderBy(x => x.OrderInGroup);

            if (availableQuestions.Any())
            {
                StackLayout questionsStack = new StackLayout
                {
                    StyleId = enabledByQuestionId?.ToString()
                };
                // Each follow-up level is indented by another 36 units.
                if (enabledByQuestionId != null)
                    questionsStack.Margin = new Thickness(36.0, 0.0, 0.0, 0.0);

                foreach (QuestionModel question in availableQuestions)
                {
                    questionsStack.Children.Add(CreateQuestionView(question));
                }

                return questionsStack;
            }
            else
                return null;
        }

        /// <summary>
        /// The outer stack holds the label at Children[0] and the answer control at Children[1];
        /// LoadSubQuestionsSurveyAnswers reads Children[1] by position, so the label must stay
        /// first.
        /// </summary>
        private View CreateQuestionView(QuestionModel question)
        {
            StackLayout questionStack = new StackLayout
            {
                StyleId = $"{question.Id}_QuestionStack"
            };
            _questionsViews.Add(questionStack);

            Label questionLabel = new Label
            {
                Text = question.Label,
                VerticalOptions = LayoutOptions.Center
            };
            questionLabel.LineBreakMode = LineBreakMode.WordWrap;
            questionStack.Children.Add(questionLabel);

            // Body questions are matched by id before AnswerType is looked at.
            if (question.Id == ChestPainAreasQuestionId || question.Id == ChestPainRadiateLocationQuestionId)
            {
                // The -36 left margin offsets the 36-unit indent that follow-up stacks apply.
                HumanBodyView humanBodyView = new HumanBodyView
                {
                    StyleId = question.Id.ToString(),
                    IsHalf = question.Id == ChestPainAreasQuestionId,
                    Margin = new Thickness(-36.0, 0.0, 0.0, 0.0)
                };
                humanBodyView.SelectedValueChanged += OnHumanBodyViewSelectedValueChanged;
                questionStack.Children.Add(humanBodyView);
                _subQuestionsViews.Add(humanBodyView);
            }
            else if (question.AnswerType == AnswerType.Text || question.AnswerType == AnswerType.Integer)
                CreateEntryView(questionStack, question);
            else if (question.AnswerType == AnswerType.Bit)
                CreateYesNoView(questionStack, question);
            else if (question.AnswerType == AnswerType.Datetime)
                CreateDateTimePickerView(questionStack, question);
            else if (question.AnswerType == AnswerType.DurationYMD || question.AnswerType == AnswerType.DurationYMDHM || question.AnswerType == AnswerType.DurationYMDHMS)
                CreateDurationView(questionStack, question);
            else if (question.AnswerType == AnswerType.Choice)
            {
                if (question.AnswerTypeId == ChestPainTypeAnswerTypeId || question.AnswerTypeId == ChestPainLocationAnswerTypeId || question.AnswerTypeId == ChestPainMedicalHistoryAnswerTypeId) 
                {
                    CreateRadioButtonListView(questionStack, question);

                    if (question.AnswerTypeId == ChestPainMedicalHistoryAnswerTypeId)
                    {
                        // Children[0] is the label, so Children[1] is the radio list stack just
                        // added; medical-history follow-ups go inside it, below the buttons, and
                        // are made visible at once instead of waiting for a choice.
                        Layout<View> parentLayout = (Layout<View>)questionStack.Children[1];

                        Layout<View> subQuestionsView = CreateSubQuestionsView(parentLayout, question.Id);
                        if (subQuestionsView != null)
                            subQuestionsView.IsVisible = true;
                    }
                    else if (question.AnswerTypeId == ChestPainLocationAnswerTypeId)
                    {
                        // Location follow-ups are added hidden under the question, keyed by its
                        // id; OnRadioButtonCheckedChanged shows them once a location is picked.
                        CreateSubQuestionsView(questionStack, question.Id);
                    }
                }
                else
                {
                    CreateCheckboxListView(questionStack, question);
                }
            }

            return questionStack;
        }

        /// <summary>
        /// Builds the follow-ups of enabledByQuestionId through CreateQuestionsView, adds them
        /// hidden to container and registers them for ShowQuestionsView; returns null and adds
        /// nothing when none match.
        /// </summary>
        private Layout<View> CreateSubQuestionsView(Layout<View> container, int? enabledByQuestionId, Func<QuestionModel, bool> predicate = null)
        {
            Layout<View> subQuestionsView = CreateQuestionsView(enabledByQuestionId, predicate);
            if (subQuestionsView != null)
            {
                subQuestionsView.IsVisible = false;
                container.Children.Add(subQuestionsView);
                _subQuestionsViews.Add(subQuestionsView);
            }

            return subQuestionsView;
        }

        /// <summary>
        /// Layout is [yes stack, no button]; the yes stack holds the Yes button at 0 and then its
        /// follow-ups, so they appear under Yes. The reload code reads Children[0].Children[0] and
        /// Children[1], so this shape must stay.
        /// </summary>
        private void CreateYesNoView(Layout<View> container, QuestionModel question)
        {
            var stack = new StackLayout();
            container.Children.Add(stack);

            var innerYesStack = new StackLayout();
            stack.Children.Add(innerYesStack);
            // Both buttons share GroupName = question id, which the handler parses back to an int;
            // a bool Value sends them to the Yes/No branch of the handler.
            var yesRadioButton = new CustomRadioButton() { GroupName = question.Id.ToString(), Value = true, Content = TalvaVio.Resources.AppResources.Yes };
            yesRadioButton.CheckedChanged += OnRadioButtonCheckedChanged;
            innerYesStack.Children.Add(yesRadioButton);
            // Follow-ups sit inside the Yes stack, directly under the Yes button and above No,
            // hidden until Yes is checked.
            CreateSubQuestionsView(innerYesStack, question.Id);

            var noRadioButton = new CustomRadioButton() { GroupName = question.Id.ToString(), Value = false, Content = TalvaVio.Resources.AppResources.No };
            noRadioButton.CheckedChanged += OnRadioButtonCheckedChanged;
            stack.Children.Add(noRadioButton);
        }

        /// <summary>
        /// Wraps one numeric entry in a stack named styleId + "_DurationStack";
        /// OnDurationEntryTextChanged finds sibling fields by that suffix and takes Children[0], so
        /// the entry must stay the stack's first child.
        /// </summary>
        private void CreateDurationEntryView(Layout<View> container, string styleId, string placeholder)
        {
            var stack = new StackLayout
            {
                Padding = new Thickness(0.0, 0.0, 6.0, 6.0),
                StyleId = styleId + "_DurationStack"
            };
            container.Children.Add(stack);

            var entry = new Entry
            {
                StyleId = styleId,
                Keyboard = Keyboard.Numeric,
                Placeholder = placeholder
            };

            entry.TextChanged += OnDurationEntryTextChanged;
            stack.Children.Add(entry);
        }

        /// <summary>
        /// Years, months and days are always shown; hours and minutes come with DurationYMDHM and
        /// DurationYMDHMS, seconds only with DurationYMDHMS.
        /// </summary>
        private void CreateDurationView(Layout<View> container, QuestionModel question)
        {
            // Wrapping lets the up to six fields flow onto more than one line.
            var layout = new FlexLayout()
            {
                Wrap = FlexWrap.Wrap
            };
            container.Children.Add(layout);

            // StyleIds are "{id}_Years" and so on; the handler splits on '_' and reads the
            // question id from the first part.
            CreateDurationEntryView(layout, $"{question.Id}_Years", TalvaVio.Resources.AppResources.Years);
            CreateDurationEntryView(layout, $"{question.Id}_Months", TalvaVio.Resources.AppResources.Months);
            CreateDurationEntryView(layout, $"{question.Id}_Days", TalvaVio.Resources.AppResources.Days);

            if (question.AnswerType == AnswerType.DurationYMDHM || question.AnswerType == AnswerType.DurationYMDHMS)
            {
                CreateDurationEntryView(layout, $"{question.Id}_Hours", TalvaVio.Resources.AppResources.Hours);
                CreateDurationEntryView(layout, $"{question.Id}_Minutes", TalvaVio.Resources.AppResources.Minutes);

                if (question.AnswerType == AnswerType.DurationYMDHMS)
                {
                    CreateDurationEntryView(layout, $"{question.Id}_Seconds", TalvaVio.Resources.AppResources.Seconds);
                }
            }
        }

        /// <summary>
        /// Date and time pickers sit side by side in one stack; each handler finds the other
        /// through their shared parent by "{id}_Date" or "{id}_Time", and the reload code takes the
        /// date picker as Children[0].
        /// </summary>
        private void CreateDateTimePickerView(Layout<View> container, QuestionModel question)
        {
            StackLayout stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            container.Children.Add(stackLayout);

            DatePicker datePicker = new DatePicker
            {
                StyleId = $"{question.Id}_Date",
                MinimumDate = new DateTime(2010, 1, 1)
            };
            datePicker.DateSelected += OnDatePickerDateSelected;
            stackLayout.Children.Add(datePicker);

            TimePicker timePicker = new TimePicker
            {
                StyleId = $"{question.Id}_Time"
            };
            timePicker.PropertyChanged += OnTimePickerPropertyChanged;
            stackLayout.Children.Add(timePicker);
        }

        /// <summary>
        /// Text and Integer use the same Entry with StyleId = question id; Integer only switches to
        /// a numeric keyboard and the text is saved as typed. Follow-ups come after the entry,
        /// hidden until it holds non-blank text.
        /// </summary>
        private void CreateEntryView(Layout<View> container, QuestionModel question)
        {
            Entry entry = new Entry
            {
                StyleId = question.Id.ToString()
            };
            if (question.AnswerType == AnswerType.Integer)
                entry.Keyboard = Keyboard.Numeric;
            entry.TextChanged += OnEntryTextChanged;
            container.Children.Add(entry);

            CreateSubQuestionsView(container, question.Id);
        }

        /// <summary>
        /// Each option is a horizontal stack of a checkbox with StyleId "{id}_{value}" and its
        /// label. Ordinary options go into wrapperStack; an option equal to "Other", ignoring case,
        /// gets its own stack appended to container, with the follow-ups whose label contains
        /// "Other" under it, keyed "{id}_Other". Follow-ups without "Other" in their label form one
        /// more stack after all options, keyed by the question id.
        /// </summary>
        private void CreateCheckboxListView(Layout<View> container, QuestionModel question)
        {
            StackLayout wrapperStack = new StackLayout();
            container.Children.Add(wrapperStack);

            StackLayout responseStack = wrapperStack;

            foreach (string value in question.AnswerTypeValues)
            {
                bool isOtherOption = String.Compare(value, "Other", StringComparison.OrdinalIgnoreCase) == 0;

                StackLayout rootStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };

                CheckBox checkBox = new CheckBox
                {
                    StyleId = $"{question.Id}_{value}",
                    WidthRequest = 30.0,
                    HeightRequest = 30.0
                };
                checkBox.CheckedChanged += OnCheckBoxCheckedChanged;
                rootStack.Children.Add(checkBox);

                Label responseLabel = new Label
                {
                    Text = value,
                    VerticalOptions = LayoutOptions.Center
                };
                rootStack.Children.Add(responseLabel);

                if (isOtherOption)
                {
                    // Create our own stack
                    StackLayout mainStack = new StackLayout();
                    mainStack.Children.Add(rootStack);
                    container.Children.Add(mainStack);

                    // Create detail questions stack for "Other" option
                    Layout<View> subQuestionsView = CreateSubQuestionsView(
                                mainStack,
                                question.Id,
                                x => x.Label.IndexOf("Other", StringComparison.OrdinalIgnoreCase) > -1);

                    if (subQuestionsView != null && isOtherOption)
                        subQuestionsView.StyleId = $"{question.Id}_Other";
                }
                else
                {
                    responseStack.Children.Add(rootStack);
                }
            }

            // Create detail questions stack for options other than "Other"
            CreateSubQuestionsView(
                    container,
                    question.Id,
                    x => x.Label.IndexOf("Other", StringComparison.OrdinalIgnoreCase) == -1);
        }

        /// <summary>
        /// All options go into one stack, each in its own horizontal stack with the radio button at
        /// Children[0], which the reload loop relies on. For the chest-pain type answer, each
        /// option is followed by its own hidden follow-up stack keyed "{id}_{value}": Episodic gets
        /// the follow-ups whose label contains "episod", every other option gets a separate stack
        /// of the ones without it.
        /// </summary>
        private void CreateRadioButtonListView(Layout<View> container, QuestionModel question)
        {            
            StackLayout stackLayout = new StackLayout();
            container.Children.Add(stackLayout);

            foreach (string value in question.AnswerTypeValues)
            {
                StackLayout innerStackLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                stackLayout.Children.Add(innerStackLayout);

                // Value is the option text, which sends the handler to its string branch and
                // becomes the saved answer.
                CustomRadioButton radioButton = new CustomRadioButton() { GroupName = question.Id.ToString(), Value = value, Content = value };
                radioButton.CheckedChanged += OnRadioButtonCheckedChanged;
                innerStackLayout.Children.Add(radioButton);

                if (question.AnswerTypeId == ChestPainTypeAnswerTypeId)
                {
                    Func<QuestionModel, bool> predicate;
                    if (String.Compare(value, "Episodic", StringComparison.OrdinalIgnoreCase) == 0)
                        predicate = x => x.Label.IndexOf("episod", StringComparison.OrdinalIgnoreCase) > -1;
                    else
                        predicate = x => x.Label.IndexOf("episod", StringComparison.OrdinalIgnoreCase) == -1;

                    Layout<View> subQuestionsView = CreateSubQuestionsView(stackLayout, question.Id, predicate);
                    if (subQuestionsView != null)
                        subQuestionsView.StyleId = $"{question.Id}_{value}";
                }
            }
        }

        /// <summary>
        /// AppUIGroup tags the answer with survey type and page number, the key the constructor
        /// uses to drop this page's answers when the page is built again. The answer is not added
        /// to the survey here; callers add it.
        /// </summary>
        private SurveyAnswer CreateSurveyAnswer(int surveyQuestionId)
        {
            return new SurveyAnswer()
            {
                SurveyQuestionId = surveyQuestionId,
                ModifierAnswerId = (int)AvailableModifier.None,
                AppUIGroup = $"{_surveyType}_{_mobilePageNumber}"
            };
        }

        /// <summary>
        /// Only the first view with a matching StyleId is toggled; an unknown key does nothing, so
        /// handlers can call this for questions that have no follow-ups.
        /// </summary>
        private void ShowQuestionsView(string styleId, bool isVisible)
        {
            View view = _subQuestionsViews.FirstOrDefault(x => x.StyleId == styleId);
            if (view != null)
                view.IsVisible = isVisible;
        }

        /// <summary>
        /// StyleId holds the bare question id. Blank text removes the answer and hides the
        /// follow-ups; other text is stored as both answer and display text and shows them.
        /// </summary>
        private void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            int surveyQuestionId = Convert.ToInt32(((Entry)sender).StyleId);
            string answer = e.NewTextValue;
            SaveSurveyAnswer(surveyQuestionId, answer, answer, true);
            ShowQuestionsView(surveyQuestionId.ToString(), !String.IsNullOrWhiteSpace(answer));
            SetIsNextButtonEnabled();
        }

        /// <summary>
        /// Builds an ISO 8601 duration from all of the question's fields whenever any one of them
        /// changes, skipping blank fields. Example: years "2", days "3", hours "4" on a
        /// DurationYMDHM question give "P2Y3DT4H"; the "T" keeps month "M" apart from minute "M".
        /// </summary>
        private void OnDurationEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;
            var styleIdParts = entry.StyleId.Split('_');

            var surveyQuestionId = Convert.ToInt32(styleIdParts[0]);
            var question = _questions.FirstOrDefault(x => x.Id == surveyQuestionId);

            if (question == null) return;

            // entry.Parent is its _DurationStack, and the next parent is the FlexLayout that holds
            // every field of this question.
            var answerLayout = (Layout<View>)entry.Parent.Parent;
            Entry GetEntryByStyleId(string styleId) =>
                (Entry)((Layout<View>)answerLayout.Children.FirstOrDefault(x => x.StyleId == styleId + "_DurationStack")).Children[0];

            Entry entryYears = GetEntryByStyleId($"{surveyQuestionId}_Years");
            Entry entryMonths = GetEntryByStyleId($"{surveyQuestionId}_Months");
            Entry entryDays = GetEntryByStyleId($"{surveyQuestionId}_Days");

            // Starting from null works because C# string concatenation treats null as empty;
            // answer stays null if no date field has text.
            string answer = null;

            if (!String.IsNullOrWhiteSpace(entryYears.Text))
                answer += entryYears.Text + "Y";

            if (!String.IsNullOrWhiteSpace(entryMonths.Text))
                answer += entryMonths.Text + "M";

            if (!String.IsNullOrWhiteSpace(entryDays.Text))
                answer += entryDays.Text + "D";

            if (question.AnswerType == AnswerType.DurationYMDHM || question.AnswerType == AnswerType.DurationYMDHMS)
            {
                Entry entryHours = GetEntryByStyleId($"{surveyQuestionId}_Hours");
                Entry entryMinutes = GetEntryByStyleId($"{surveyQuestionId}_Minutes");

                string timeString = null;

                if (!String.IsNullOrWhiteSpace(entryHours.Text))
                    timeString += entryHours.Text + "H";

                if (!String.IsNullOrWhiteSpace(entryMinutes.Text))
                    timeString += entryMinutes.Text + "M";

                if (question.AnswerType == AnswerType.DurationYMDHMS)
                {
                    Entry entrySeconds = GetEntryByStyleId($"{surveyQuestionId}_Seconds");

                    if (!String.IsNullOrWhiteSpace(entrySeconds.Text))
                        timeString += entrySeconds.Text + "S";
                }

                // The "T" and the time part are added only when at least one time field has text.
                if (!String.IsNullOrWhiteSpace(timeString))
                    answer += "T" + timeString;
            }

            // The "P" is added only when something was entered, so all-blank fields leave null,
            // and the answer is removed.
            if (!String.IsNullOrWhiteSpace(answer))
                answer = "P" + answer;

            SaveSurveyAnswer(surveyQuestionId, answer, answer, true);
            SetIsNextButtonEnabled();
        }

        /// <summary>
        /// On check the question's answer is reused or created; on uncheck every follow-up's answer
        /// is removed, depth first, and then the question's own. The type of the button's Value
        /// picks the branch below: bool for Yes/No, string for option lists.
        /// </summary>
        private void OnRadioButtonCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            RadioButton radioButton = (RadioButton)sender;
            // GroupName carries the question id.
            int surveyQuestionId = Convert.ToInt32(radioButton.GroupName);

            QuestionModel question = _questions.FirstOrDefault(x => x.Id == surveyQuestionId);
            if (question == null)
                return;

            SurveyAnswer surveyAnswer = null;
            if (e.Value)
            {
                surveyAnswer = _survey.SurveyAnswers.FirstOrDefault(x => x.SurveyQuestionId == surveyQuestionId);
                if (surveyAnswer == null)
                {
                    surveyAnswer = CreateSurveyAnswer(surveyQuestionId);
                    _survey.SurveyAnswers.Add(surveyAnswer);
                }
            }
            else
            {
                RemoveSubQuestionsSurveyAnswers(surveyQuestionId);
                SaveSurveyAnswer(surveyQuestionId, null, null, true);
            }

            // Yes/No store "true"/"false" with display text "Yes"/"No". Follow-ups under Yes are
            // shown or hidden by the button's value, and when Yes becomes checked their answers
            // are rebuilt from the child controls, which keep their values after the answers were
            // removed.
            if (radioButton.Value is Boolean radioButtonValue)
            {
                if (surveyAnswer != null)
                {
                    surveyAnswer.Answer = (radioButtonValue ? "true" : "false");
                    surveyAnswer.AppUIAnswer = (radioButtonValue ? "Yes" : "No");
                }

                ShowQuestionsView(surveyQuestionId.ToString(), radioButtonValue);

                if (e.Value && radioButtonValue)
                    LoadSubQuestionsSurveyAnswers(surveyQuestionId);
            }
            else
            {
                string radioButtonStringValue = radioButton.Value as string;
                if (radioButtonStringValue != null)
                {
                    if (surveyAnswer != null)
                    {
                        surveyAnswer.Answer = radioButtonStringValue;
                        surveyAnswer.AppUIAnswer = radioButtonStringValue;
                    }

                    // Only the stack for the checked option stays visible and all others are
                    // hidden; on an uncheck every option's stack is hidden. Example: checking
                    // Episodic shows "{id}_Episodic", hides the rest and reloads follow-ups whose
                    // label contains "episod".
                    if (question.AnswerTypeId == ChestPainTypeAnswerTypeId) {
                        foreach (string value in question.AnswerTypeValues)
                        {
                            bool isVisible = e.Value && (value == radioButtonStringValue);
                            ShowQuestionsView($"{surveyQuestionId}_{value}", isVisible);

                            if (isVisible)
                            {
                                Func<QuestionModel, bool> predicate;
                                if (String.Compare(radioButtonStringValue, "Episodic", StringComparison.OrdinalIgnoreCase) == 0)
                                    predicate = x => x.Label.IndexOf("episod", StringComparison.OrdinalIgnoreCase) > -1;
                                else
                                    predicate = x => x.Label.IndexOf("episod", StringComparison.OrdinalIgnoreCase) == -1;

                                LoadSubQuestionsSurveyAnswers(surveyQuestionId, predicate);
                            }
                        }
                    }
                    else if (question.AnswerTypeId == ChestPainLocationAnswerTypeId)
                    {
                        // Location follow-ups are shown for any event on the group and reloaded
                        // when a location is checked.
                        ShowQuestionsView(surveyQuestionId.ToString(), true);
                        if (e.Value)
                            LoadSubQuestionsSurveyAnswers(surveyQuestionId);
                    }
                }
            }

            SetIsNextButtonEnabled();
        }

        /// <summary>
        /// All checked options of a question share one answer: Answer joins values with '_' and
        /// AppUIAnswer with ','. Example: checking A then B gives "A_B" and "A,B"; unchecking A
        /// leaves "B"; unchecking B too leaves a blank answer, which is removed.
        /// </summary>
        private void OnCheckBoxCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;

            // StyleId is "{id}_{value}"; the value is the second part of the split.
            string[] styleIdParts = checkBox.StyleId.Split('_');
            int surveyQuestionId = Convert.ToInt32(styleIdParts[0]);
            string answerString = styleIdParts[1];

            SurveyAnswer surveyAnswer = _survey.SurveyAnswers.FirstOrDefault(x => x.SurveyQuestionId == surveyQuestionId);

            if (surveyAnswer == null)
            {
                if (!String.IsNullOrWhiteSpace(answerString))
                {
                    surveyAnswer = CreateSurveyAnswer(surveyQuestionId);
                    surveyAnswer.Answer = answerString;
                    surveyAnswer.AppUIAnswer = answerString;
                    _survey.SurveyAnswers.Add(surveyAnswer);
                }
            }
            else
            {
                if (e.Value)
                {
                    if (String.IsNullOrWhiteSpace(surveyAnswer.Answer))
                        surveyAnswer.Answer = answerString;
                    else
                        surveyAnswer.Answer += $"_{answerString}";

                    if (String.IsNullOrWhiteSpace(surveyAnswer.AppUIAnswer))
                        surveyAnswer.AppUIAnswer = answerString;
                    else
                        surveyAnswer.AppUIAnswer += $",{answerString}";
                }
                else
                {
                    // Unchecking splits the stored list, drops one matching value and rebuilds
                    // both texts from what remains.
                    List<string> answerValues = new List<string>(surveyAnswer.Answer.Split('_'));
                    answerValues.Remove(answerString);
                    surveyAnswer.Answer = String.Join("_", answerValues);
                    surveyAnswer.AppUIAnswer = String.Join(",", answerValues);
                }

                if (String.IsNullOrWhiteSpace(surveyAnswer.Answer))
                {
                    _survey.SurveyAnswers.Remove(surveyAnswer);
                    surveyAnswer = null;
                }
            }

            // "Other" toggles only its own detail stack; any other option shows the shared detail
            // stack while an answer exists that is not "Other" alone. Example: only Other checked
            // leaves it hidden; Other plus B shows it.
            if (String.Compare(answerString, "Other", StringComparison.OrdinalIgnoreCase) == 0)
            {
                ShowQuestionsView(
                    $"{surveyQuestionId}_Other",
                    e.Value);
            }
            else
            {
                bool isAnswerOther = String.Compare(surveyAnswer?.Answer, "Other", StringComparison.OrdinalIgnoreCase) == 0;
                ShowQuestionsView(
                    surveyQuestionId.ToString(),
                    surveyAnswer != null && !isAnswerOther);
            }

            SetIsNextButtonEnabled();
        }

        /// <summary>
        /// Wired to DateSelected, so the event counts as user input.
        /// </summary>
        private void OnDatePickerDateSelected(object sender, DateChangedEventArgs e)
        {
            OnDatePickerDateSelected(sender, e, true);
        }

        /// <summary>
        /// When a user picks a date while the time is still zero, focus moves to the time picker
        /// and nothing is saved; the time handler then saves date and time together. The answer
        /// reads "yyyy-MM-dd hh:mm", where a time of 14:05 gives "14:05".
        /// </summary>
        private void OnDatePickerDateSelected(object sender, DateChangedEventArgs e, bool isUserInteraction)
        {
            DatePicker datePicker = (DatePicker)sender;

            string[] styleIdParts = datePicker.StyleId.Split('_');
            int surveyQuestionId = Convert.ToInt32(styleIdParts[0]);

            TimePicker timePicker = (TimePicker)((Layout<View>)datePicker.Parent).Children.FirstOrDefault(x => x.StyleId == $"{surveyQuestionId}_Time");

            if (isUserInteraction && timePicker.Time == TimeSpan.Zero)
            {
                timePicker.Focus();
                return;
            }

            // TimeSpan custom formats need the ':' escaped; hh is the padded hour part.
            string answer = $"{e.NewDate:yyyy-MM-dd} {timePicker.Time:hh\\:mm}";
            SaveSurveyAnswer(surveyQuestionId, answer, answer);
            SetIsNextButtonEnabled();
        }

        /// <summary>
        /// PropertyChanged fires for every property of the picker, so only "Time" changes are
        /// handled; the date comes from the sibling picker, so a time change alone saves a full
        /// answer.
        /// </summary>
        private void OnTimePickerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Time")
                return;

            TimePicker timePicker = (TimePicker)sender;

            string[] styleIdParts = timePicker.StyleId.Split('_');
            int surveyQuestionId = Convert.ToInt32(styleIdParts[0]);

            DatePicker datePicker = (DatePicker)((Layout<View>)timePicker.Parent).Children.FirstOrDefault(x => x.StyleId == $"{surveyQuestionId}_Date");

            string answer = $"{datePicker.Date:yyyy-MM-dd} {timePicker.Time:hh\\:mm}";
            SaveSurveyAnswer(surveyQuestionId, answer, answer);

            SetIsNextButtonEnabled();
        }

        /// <summary>
        /// StyleId is the question id; the stored answer keeps the raw selection, while the display
        /// text has '_' replaced by ','.
        /// </summary>
        private void OnHumanBodyViewSelectedValueChanged(object sender, System.EventArgs e)
        {
            HumanBodyView humanBodyView = (HumanBodyView)sender;

            int surveyQuestionId = Convert.ToInt32(humanBodyView.StyleId);
            SaveSurveyAnswer(surveyQuestionId, humanBodyView.SelectedValue, humanBodyView.SelectedValue?.Replace("_", ","));

            SetIsNextButtonEnabled();
        }

        /// <summary>
        /// For each follow-up of enabledByQuestionId on this page, finds the question's outer stack
        /// and replays its handler with the control's current state, which writes the answer again
        /// and re-shows deeper follow-ups. It then recurses into that question's own follow-ups
        /// with the same predicate. An exception for one question is written to the console and the
        /// loop goes on.
        /// </summary>
        private void LoadSubQuestionsSurveyAnswers(int enabledByQuestionId, Func<QuestionModel, bool> predicate = null)
        {
            IEnumerable<QuestionModel> availableQuestions = _questions.Where(x => x.MobilePageNumber == _mobilePageNumber && x.EnabledByQuestionId == enabledByQuestionId);
            if (predicate != null)
                availableQuestions = availableQuestions.Where(predicate);

            foreach (QuestionModel question in availableQuestions)
            {
                try
                {
                    StackLayout questionStack = (StackLayout)_questionsViews.FirstOrDefault(x => x.StyleId == $"{question.Id}_QuestionStack");
                    if (question.Id == ChestPainAreasQuestionId || question.Id == ChestPainRadiateLocationQuestionId)
                    {
                        // Children[1] is the answer control, per the layout built in
                        // CreateQuestionView.
                        HumanBodyView humanBodyView = (HumanBodyView)questionStack.Children[1];
                        OnHumanBodyViewSelectedValueChanged(humanBodyView, EventArgs.Empty);
                    }
                    else if (question.AnswerType == AnswerType.Text || question.AnswerType == AnswerType.Integer)
                    {
                        Entry entry = (Entry)questionStack.Children[1];
                        OnEntryTextChanged(entry, new TextChangedEventArgs(String.Empty, entry.Text));
                    }
                    else if (question.AnswerType == AnswerType.Bit)
                    {
                        StackLayout yesNoStack = (StackLayout)questionStack.Children[1];

                        // Yes sits at Children[0].Children[0] and No at Children[1], per
                        // CreateYesNoView; when neither is checked nothing is replayed.
                        CustomRadioButton yesRadioButton = (CustomRadioButton)((StackLayout)yesNoStack.Children[0]).Children[0];
                        if (yesRadioButton.IsChecked)
                        {
                            OnRadioButtonCheckedChanged(yesRadioButton, new CheckedChangedEventArgs(yesRadioButton.IsChecked));
                        }
                        else
                        {
                            CustomRadioButton noRadioButton = (CustomRadioButton)yesNoStack.Children[1];
                            if (noRadioButton.IsChecked)
                            {
                                OnRadioButtonCheckedChanged(noRadioButton, new CheckedChangedEventArgs(noRadioButton.IsChecked));
                            }
                        }
                    }
                    else if (question.AnswerType == AnswerType.Datetime)
                    {
                        StackLayout stackLayout = (StackLayout)questionStack.Children[1];
                        DatePicker datePicker = (DatePicker)stackLayout.Children[0];
                        // Passing false keeps a zero time from pulling focus during a reload and
                        // saves it as it is.
                        OnDatePickerDateSelected(datePicker, new DateChangedEventArgs(datePicker.MinimumDate, datePicker.Date), false);
                    }
                    else if (question.AnswerType == AnswerType.DurationYMD || question.AnswerType == AnswerType.DurationYMDHM || question.AnswerType == AnswerType.DurationYMDHMS)
                    {
                        FlexLayout flexLayout = (FlexLayout)questionStack.Children[1];
                        // Replaying on the Years field is enough, since the handler reads every
                        // field of the question.
                        Entry entry = (Entry)((StackLayout)flexLayout.Children[0]).Children[0];
                        OnDurationEntryTextChanged(entry, new TextChangedEventArgs(String.Empty, entry.Text));
                    }
                    else if (question.AnswerType == AnswerType.Choice)
                    {
                        if (question.AnswerTypeId == ChestPainTypeAnswerTypeId || question.AnswerTypeId == ChestPainLocationAnswerTypeId || question.AnswerTypeId == ChestPainMedicalHistoryAnswerTypeId)
                        {
                            foreach (StackLayout buttonStack in ((StackLayout)questionStack.Children[1]).Children.OfType<StackLayout>())
                            {
                                // Only the first checked button is replayed, as a radio group
                                // holds at most one checked button.
                                if (buttonStack.Children.FirstOrDefault() is CustomRadioButton radioButton && radioButton.IsChecked)
                                {
                                    OnRadioButtonCheckedChanged(radioButton, new CheckedChangedEventArgs(radioButton.IsChecked));
                                    break;
                                }
                            }
                        }
                        else
                        {
                            foreach (StackLayout buttonStack in ((StackLayout)questionStack.Children[1]).Children.OfType<StackLayout>())
                            {
                                // Children[0] of each option stack is the checkbox; every checked
                                // one is replayed, each adding its value back to the shared
                                // answer.
                                CheckBox checkBox = (CheckBox)buttonStack.Children[0];
                                if (checkBox.IsChecked)
                                    OnCheckBoxCheckedChanged(checkBox, new CheckedChangedEventArgs(checkBox.IsChecked));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }

                // Runs even when the replay above threw, so deeper follow-ups are still restored.
                LoadSubQuestionsSurveyAnswers(question.Id, predicate);
            }
        }

        /// <summary>
        /// Depth first: removes the answers of each follow-up's descendants before its own, across
        /// the whole tree on this page. The controls keep their values, so
        /// LoadSubQuestionsSurveyAnswers can restore the answers later.
        /// </summary>
        private void RemoveSubQuestionsSurveyAnswers(int enabledByQuestionId)
        {
            foreach (QuestionModel question in _questions.Where(x => x.MobilePageNumber == _mobilePageNumber && x.EnabledByQuestionId == enabledByQuestionId))
            {
                RemoveSubQuestionsSurveyAnswers(question.Id);
                SaveSurveyAnswer(question.Id, null, null, true);
            }
        }

        /// <summary>
        /// Keyed by question id only: a blank answer with no entry changes nothing; a blank answer
        /// with an entry removes it when removeIfIsNullOrWhiteSpace is true and otherwise
        /// overwrites it; any other answer creates the entry if needed and overwrites both texts.
        /// AppUIGroup is not checked, so an entry for the same id made on another page is reused.
        /// </summary>
        private void SaveSurveyAnswer(int surveyQuestionId, string answer, string appUIAnswer, bool removeIfIsNullOrWhiteSpace = false)
        {
            var surveyAnswer = _survey.SurveyAnswers.FirstOrDefault(x => x.SurveyQuestionId == surveyQuestionId);
            if (surveyAnswer == null)
            {
                if (String.IsNullOrWhiteSpace(answer))
                    return;

                surveyAnswer = CreateSurveyAnswer(surveyQuestionId);
                _survey.SurveyAnswers.Add(surveyAnswer);
            }
            else
            {
                if (String.IsNullOrWhiteSpace(answer) && removeIfIsNullOrWhiteSpace)
                {
                    _survey.SurveyAnswers.Remove(surveyAnswer);
                    return;
                }
            }

            surveyAnswer.Answer = answer;
            surveyAnswer.AppUIAnswer = appUIAnswer;
        }

        /// <summary>
        /// Taps are ignored while the button is disabled. Each page is a new SurveyPage with the
        /// same survey and question list, built for the next page number.
        /// </summary>
        public async void NextButtonClickedEvent(object sender, System.EventArgs args)
        {
            if (!(NextButton.IsImageButtonEnabled))
                return;

            if (_mobilePageNumberNext.HasValue)
                await Navigation.PushAsync(new SurveyPage(_survey, _surveyType, _questions, _mobilePageNumberNext));
            else
                await Navigation.PushAsync(new SeverityPage(_survey));
        }

        /// <summary>
        /// Next is enabled only when every mandatory question of this page has an entry in
        /// SurveyAnswers; whether the question is visible is not checked. A page with no mandatory
        /// questions enables it.
        /// </summary>
        private void SetIsNextButtonEnabled()
        {
            IEnumerable<QuestionModel> mandatoryQuestions = _questions.Where(x => x.MobilePageNumber == _mobilePageNumber && x.Mandatory);
            foreach (QuestionModel question in mandatoryQuestions)
            {
                if (!(_survey.SurveyAnswers.Any(x => x.SurveyQuestionId == question.Id)))
                {
                    NextButton.IsImageButtonEnabled = false;
                    return;
                }
            }

            NextButton.IsImageButtonEnabled = true;
        }
    }
}
