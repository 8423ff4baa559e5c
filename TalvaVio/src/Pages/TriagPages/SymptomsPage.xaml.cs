/*
 * Builds a yes/no screening questionnaire for a survey and saves the answers to it before moving
 * to the next page. The constructor stores the survey, its country list and the fetched questions,
 * then buildPage fills a grid with four category sections of radio-button pairs. Questions 49 and
 * 51 also get a hidden country picker and a scrollable list of chosen countries, which appear only
 * while Yes is checked. Radio and picker events keep that list and the Next button's enabled state
 * current, and NextButtonClickedEvent writes every answer into the survey. The answer lists line
 * up by index with the controls that produce them.
 */
using TalvaVio.Resources;
using TalvaVio.Pages.BasePages;
using TalvaVio.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using System.Collections.Generic;
using TalvaVio.Types;
using System.Threading.Tasks;
using TalvaVioApi.Common.V1;

namespace TalvaVio.Pages.TriagPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SymptomsPage : BasePage
    {
        /// <summary>
        /// The survey being filled in; answers are written back into it on Next and it is passed to
        /// the next page.
        /// </summary>
        Survey survey;
        GetQuestionListResponse ScreeningQuestions;
        /// <summary>
        /// One Yes/No pair per yes/no question, in the same order as Responses, so index i of both
        /// lists refers to the same question.
        /// </summary>
        List<(CustomComponents.CustomRadioButton Yes, CustomComponents.CustomRadioButton No)> ScreeningRadioButtons;
        /// <summary>
        /// One entry per country section: the picker, the inner grid that lists the chosen
        /// countries, and the frame that wraps them. It is kept in the same order as
        /// ResponsesCountries.
        /// </summary>
        List<(Picker Picker, Grid Grid, Frame Frame)> CountriesPicker;
        Grid ScreeningGrid;
        /// <summary>
        /// Shared as the ItemsSource of every country picker.
        /// </summary>
        List<string> Countries;
        /// <summary>
        /// One pending answer per yes/no question, filled in from the radio buttons when Next is
        /// pressed.
        /// </summary>
        List<SurveyAnswer> Responses;
        /// <summary>
        /// One pending answer per country section, stored under the id that follows the triggering
        /// question's id.
        /// </summary>
        List<SurveyAnswer> ResponsesCountries;

        public SymptomsPage(Survey data, GetQuestionListResponse screeningQuestions)
        {
            survey = data;
            Countries = survey.ScreeningCountries;
            ScreeningQuestions = screeningQuestions;
            InitializeComponent();
            // The XAML controls must exist before the progress bar is initialised and before
            // buildPage adds to grid_stack.
            progress_bar.Initialize();

            buildPage();          
            // Cleared only after the page is built.
            survey.IsUpdate = false;
        }

        private void buildPage()
        {
            // All lists are recreated here, so a rebuild starts with empty lists.
            ScreeningRadioButtons = new List<(CustomComponents.CustomRadioButton Yes, CustomComponents.CustomRadioButton No)>();
            CountriesPicker = new List<(Picker Picker, Grid Grid, Frame Frame)>();
            Responses = new List<SurveyAnswer>();
            ResponsesCountries = new List<SurveyAnswer>();
            // Column 0 holds Yes buttons and column 1 holds No buttons, both 40 wide; column 2
            // takes the rest of the width for question text.
            ScreeningGrid = new Grid()
            {
                ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = 40 },
                            new ColumnDefinition { Width = 40 },
                            new ColumnDefinition { }
                        },
                Margin = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 5,
                ColumnSpacing = 10
            };

            // Index of the next free row in ScreeningGrid; a row definition is added each time a
            // row is used, so the count stays equal to currentRow.
            int currentRow = 0;
            // Four passes, one per category. A question is shown only if its Description equals
            // the localized category heading text exactly.
            for (int j = 0; j < 4; j++)
            {
                // The heading row and the Yes/No caption row use a default RowDefinition, while
                // question and country rows are set to Auto height.
                ScreeningGrid.RowDefinitions.Add(new RowDefinition());
                string Category;
                switch (j)
                {
                    case 0:
                        Category = AppResources.SymptomsPage_TravelRisk;
                        break;
                    case 1:
                        Category = AppResources.SymptomsPage_CovidScreening;
                        break;
                    case 2:
                        Category = AppResources.SymptomsPage_Symptoms;
                        break;
                    case 3:
                        Category = AppResources.SymptomsPage_Precautions;
                        break;
                    default:
                        Category=" ";
                        break;
                }
                Label questionCategory = new Label()
                {
                    Text = Category,
                    FontSize = 20,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextDecorations = TextDecorations.Underline
                };
                Grid.SetRow(questionCategory, currentRow);
                Grid.SetColumn(questionCategory, 0);
                // The heading spans all three columns, above the radio columns and the question
                // text.
                Grid.SetColumnSpan(questionCategory, 3);
                currentRow++;

                ScreeningGrid.RowDefinitions.Add(new RowDefinition());
                Label yes = new Label()
                {
                    Text = AppResources.Yes,                   
                    FontSize = 15,
                    HorizontalOptions = LayoutOptions.Center,
                };
                Grid.SetRow(yes, currentRow);
                Grid.SetColumn(yes, 0);

                Label no = new Label()
                {
                    Text = AppResources.No,
                    FontSize = 15,
                    HorizontalOptions = LayoutOptions.Center,
                };
                Grid.SetRow(no, currentRow);
                Grid.SetColumn(no, 1);

                ScreeningGrid.Children.Add(questionCategory);
                ScreeningGrid.Children.Add(yes);
                ScreeningGrid.Children.Add(no);

                currentRow++;
                for (int i = 0; i < ScreeningQuestions.Questions.Count; i++)
                {
                    // Only questions whose Description matches this pass's heading and whose
                    // AnswerType is Bit are shown. A question matching no heading, or of another
                    // type, gets no row and no answer.
                    if (ScreeningQuestions.Questions[i].Description == Category && ScreeningQuestions.Questions[i].AnswerType == TalvaVioApi.Common.V1.AnswerType.Bit)
                    {
                        // Added in the same step as the radio pair below, which keeps Responses[i]
                        // paired with ScreeningRadioButtons[i].
                        Responses.Add(
                            new SurveyAnswer()
                            {
                                SurveyQuestionId = ScreeningQuestions.Questions[i].Id,
                                ModifierAnswerId = (int)AvailableModifier.None
                            });
                        var questionRow = new RowDefinition();
                        questionRow.Height = GridLength.Auto;
                        ScreeningGrid.RowDefinitions.Add(questionRow);
                        CustomComponents.CustomRadioButton radioButtonYes = new CustomComponents.CustomRadioButton()
                        {
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Start,
                            GroupName = ScreeningQuestions.Questions[i].Id.ToString(),
                        };
                        Grid.SetRow(radioButtonYes, currentRow);
                        Grid.SetColumn(radioButtonYes, 0);
                        radioButtonYes.CheckedChanged += OnRadioButtonCheckedChangedEvent;

                        CustomComponents.CustomRadioButton radioButtonNo = new CustomComponents.CustomRadioButton()
                        {
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Start,
                            GroupName = ScreeningQuestions.Questions[i].Id.ToString(),
                        };
                        Grid.SetRow(radioButtonNo, currentRow);
                        Grid.SetColumn(radioButtonNo, 1);
                        radioButtonNo.CheckedChanged += OnRadioButtonCheckedChangedEvent;

                        ScreeningRadioButtons.Add((radioButtonYes, radioButtonNo));

                        var label = new Label()
                        {
                            Text = ScreeningQuestions.Questions[i].Label,
                            VerticalOptions = LayoutOptions.Center,
                            FontSize = 14,
                            LineBreakMode = LineBreakMode.WordWrap,
                        };
                        Grid.SetRow(label, currentRow);
                        Grid.SetColumn(label, 2);
                        currentRow++;
                        ScreeningGrid.Children.Add(radioButtonYes);
                        ScreeningGrid.Children.Add(radioButtonNo);
                        ScreeningGrid.Children.Add(label);

                        // Only questions 49 and 51 get a country section, built as three Auto
                        // rows: a caption, a picker and a framed list. All three start hidden.
                        if (ScreeningQuestions.Questions[i].Id == 49 || ScreeningQuestions.Questions[i].Id == 51)
                        {
                            ResponsesCountries.Add(
                                new SurveyAnswer()
                                {
                                    SurveyQuestionId = ScreeningQuestions.Questions[i].Id + 1,
                                    ModifierAnswerId = (int)AvailableModifier.None
                                });
                            var countryLabelRow = new RowDefinition();
                            countryLabelRow.Height = GridLength.Auto;
                            ScreeningGrid.RowDefinitions.Add(countryLabelRow);
                            var countryLabel = new Label()
                            {
                                Text = AppResources.SymptomsPage_Countries,
                                VerticalOptions = LayoutOptions.Center,
                                FontSize = 14,
                                LineBreakMode = LineBreakMode.WordWrap,
                                IsVisible = false
                            };
                            Grid.SetRow(countryLabel, currentRow);
                            Grid.SetColumn(countryLabel, 0);
                            Grid.SetColumnSpan(countryLabel, 3);
                            currentRow++;
                            ScreeningGrid.Children.Add(countryLabel);

                            var pickerRow = new RowDefinition();
                            pickerRow.Height = GridLength.Auto;
                            ScreeningGrid.RowDefinitions.Add(pickerRow);
                            Picker picker = new Picker
                            {
                                Title = AppResources.SymptomsPage_SelectCountry,
                                ItemsSource = Countries,
                                IsVisible = false
                            };
                            picker.SelectedIndexChanged += OnPickerIndexChangedEvent;
                            Grid.SetRow(picker, currentRow);
                            Grid.SetColumn(picker, 0);
                            Grid.SetColumnSpan(picker, 3);                         
                            currentRow++;
                            ScreeningGrid.Children.Add(picker);
                            var countriesFrameRow = new RowDefinition();
                            countriesFrameRow.Height = GridLength.Auto;
                            ScreeningGrid.RowDefinitions.Add(countriesFrameRow);

                                // Frame, then ScrollView of height 100, then a two-column Grid.
                                // The grid holds a minus button in column 0 and a country name in
                                // column 1 for each chosen country.
                                Frame countriesFrame = new Frame()
                                {
                                    StyleClass = new[] { "FrameLayout" },
                                    Margin = 10,
                                    Padding = 5,
                                    IsVisible = false,
                                    Content = new ScrollView
                                    {
                                        HeightRequest = 100,
                                        VerticalScrollBarVisibility= ScrollBarVisibility.Always,
                                        Content = new Grid()
                                        {
                                            ColumnDefinitions =
                                            {
                                                new ColumnDefinition { Width = 40 },
                                                new ColumnDefinition { }
                                            },
                                            Margin = 0,
                                            HorizontalOptions = LayoutOptions.FillAndExpand,
                                            RowSpacing = 5,
                                            ColumnSpacing = 10
                                        },
                                    }
                                };
                            Grid.SetRow(countriesFrame, currentRow);
                            Grid.SetColumn(countriesFrame, 0);
                            Grid.SetColumnSpan(countriesFrame, 3);
                            currentRow++;
                            ScreeningGrid.Children.Add(countriesFrame);
                            // The inner grid is reached through the frame's ScrollView, the same
                            // path OnPickerIndexChangedEvent walks back up through Grid.Parent.
                            CountriesPicker.Add((picker, (Grid)((ScrollView)countriesFrame.Content).Content, countriesFrame));
                        }
                    }
                }
            }
            // The finished grid is added to the page only after every row and child exists.
            grid_stack.Children.Add(ScreeningGrid);
        }

        /// <summary>
        /// Adds the picked country as a new row in the list of the section whose picker raised the
        /// event, then scrolls that list to the new row.
        /// </summary>
        public async void OnPickerIndexChangedEvent(object sender, System.EventArgs args)
        {
            foreach(var countrySection in CountriesPicker)
            {
                // Sections are matched by reference to the sending picker, so only one section
                // changes.
                if (((Picker)sender) == countrySection.Picker)
                {
                    var rowDef = new RowDefinition();
                    rowDef.Height = GridLength.Auto;
                    // The new row goes at the end, so its index is RowDefinitions.Count - 1 once
                    // it has been added.
                    countrySection.Grid.RowDefinitions.Add(rowDef);
                    ImageButton removeBtn = new ImageButton
                    {
                        BackgroundColor = Color.Transparent,
                        Source = ImageSource.FromFile("Minus.png"),
                        VerticalOptions = LayoutOptions.Start,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        CornerRadius = 20,
                        WidthRequest = 15,
                        HeightRequest = 15
                    };
                    removeBtn.Clicked += RemoveCountryClickedEvent;
                    Grid.SetColumn(removeBtn, 0);
                    Grid.SetRow(removeBtn, countrySection.Grid.RowDefinitions.Count - 1);

                    // Text is taken from the selected item. The country list therefore holds only
                    // display names, which NextButtonClickedEvent reads back.
                    Label label = new Label()
                    {
                        Text = ((Picker)sender).Items[((Picker)sender).SelectedIndex],
                        FontSize = 14,
                        LineBreakMode = LineBreakMode.WordWrap,
                    };
                    Grid.SetColumn(label, 1);
                    Grid.SetRow(label, countrySection.Grid.RowDefinitions.Count - 1);

                    // Children are always added as a button then a label. Removal and saving rely
                    // on buttons sitting at even indexes and labels at the following odd index.
                    countrySection.Grid.Children.Add(removeBtn);
                    countrySection.Grid.Children.Add(label);
                    
                    var lastChild = countrySection.Grid.Children.Last();
                    // Waits briefly before scrolling; the last child is the new label, and the
                    // grid's parent is the ScrollView built in buildPage.
                    await Task.Delay(10);
                    await ((ScrollView)countrySection.Grid.Parent).ScrollToAsync(lastChild, ScrollToPosition.MakeVisible,true);

                }
            }
        }

        /// <summary>
        /// Deletes the minus button that was clicked and its country label, then closes the gap in
        /// the list.
        /// </summary>
        public void RemoveCountryClickedEvent(object sender, System.EventArgs args)
        {
            foreach (var countrySection in CountriesPicker)
            {
                for (int i = 0; i < countrySection.Grid.Children.Count; i++)
                {
                    if (((ImageButton)sender) == countrySection.Grid.Children[i])
                    {
                        int row = 0;
                        // Steps over button/label pairs. Each pair except the one being removed is
                        // given the next compact row. For example, with pairs at rows 0, 1, 2 and
                        // the button at child index 2, the pairs at indexes 0 and 4 move to rows 0
                        // and 1.
                        for (int j = 0; j < countrySection.Grid.Children.Count; j = j + 2)
                        {
                            if (j != i && j != i + 1)
                            {
                                Grid.SetRow(countrySection.Grid.Children[j], row);
                                Grid.SetRow(countrySection.Grid.Children[j + 1], row);
                                row++;
                            }
                        }
                        // Removing at i twice drops the button and then its label, which has
                        // shifted down into index i.
                        countrySection.Grid.Children.Remove(countrySection.Grid.Children[i]);
                        countrySection.Grid.Children.Remove(countrySection.Grid.Children[i]);
                        // One row definition fewer now matches the pair count, since the remaining
                        // rows were already renumbered from 0.
                        countrySection.Grid.RowDefinitions.RemoveAt(countrySection.Grid.RowDefinitions.Count - 1);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Saves all answers into the survey and opens ComplaintPage1. If any yes/no question is
        /// still unanswered it returns at once and saves nothing.
        /// </summary>
        public async void NextButtonClickedEvent(object sender, System.EventArgs args)
        {
            if (!CheckIfNextEnabled())
            {
                return;
            }

            for(int i=0;i< Responses.Count; i++)
            {
                // Index i of ScreeningRadioButtons is the same question as Responses[i]. The shown
                // answer is the localized Yes/No, while the stored answer is the string "true" or
                // "false".
                Responses[i].AppUIAnswer = ScreeningRadioButtons[i].Yes.IsChecked ? AppResources.Yes : AppResources.No;
                Responses[i].Answer = ScreeningRadioButtons[i].Yes.IsChecked ? "true" : "false";
                survey.ReplaceSurveyAnswer(Responses[i]);
            }
            for (int i = 0; i < ResponsesCountries.Count; i++)
            {
                // Countries are saved only for a section whose frame is visible, meaning Yes is
                // checked, and whose list is not empty. Otherwise the survey's answer for that id
                // is not replaced.
                if (CountriesPicker[i].Grid.Children.Count > 0 && CountriesPicker[i].Frame.IsVisible)
                {
                    List<string> listCountries = new List<string>();
                    // Starts at 1 and steps by 2 so only the labels are read, skipping the minus
                    // buttons at even indexes.
                    for(int j=1; j< CountriesPicker[i].Grid.Children.Count; j=j+2)
                    {
                        listCountries.Add(((Label)CountriesPicker[i].Grid.Children[j]).Text);
                    }
                    // The stored answer joins names with "_" and the display text joins them with
                    // ",". For example, two countries A and B give "A_B" and "A,B".
                    ResponsesCountries[i].Answer = string.Join("_", listCountries);
                    ResponsesCountries[i].AppUIAnswer = string.Join(",", listCountries);
                    survey.ReplaceSurveyAnswer(ResponsesCountries[i]);
                }
            }

            await Navigation.PushAsync(new ComplaintPage1(survey));
        }

        /// <summary>
        /// Re-checks every radio pair on any change, not just the sender. It shows or hides the
        /// country sections of questions 49 and 51 and then refreshes the Next button.
        /// </summary>
        private async void OnRadioButtonCheckedChangedEvent(object sender, CheckedChangedEventArgs e)
        {
            foreach ((CustomComponents.CustomRadioButton Yes, CustomComponents.CustomRadioButton No) radioButton in ScreeningRadioButtons)
            {                
                if (radioButton.Yes.IsChecked)
                {
                    // Group "49" drives CountriesPicker[0] and group "51" drives
                    // CountriesPicker[1]. These indexes match only if buildPage created the
                    // section for 49 before the one for 51.
                    if (radioButton.Yes.GroupName == "49")
                    {
                        CountriesPicker[0].Picker.IsVisible = true;
                        CountriesPicker[0].Frame.IsVisible = true;
                        // Yields once after making the controls visible. The row heights are then
                        // set from the grid rows of the picker and the frame.
                        await Task.Delay(1);
                        ScreeningGrid.RowDefinitions[Grid.GetRow(CountriesPicker[0].Picker)].Height = GridLength.Auto;
                        // While shown, the frame's row is fixed at 150, enough for the 100-high
                        // scroll view plus the frame's margin and padding.
                        ScreeningGrid.RowDefinitions[Grid.GetRow(CountriesPicker[0].Frame)].Height = 150;

                    }
                    else if (radioButton.Yes.GroupName == "51")
                    {
                        CountriesPicker[1].Picker.IsVisible = true;
                        CountriesPicker[1].Frame.IsVisible = true;
                        await Task.Delay(1);
                        ScreeningGrid.RowDefinitions[Grid.GetRow(CountriesPicker[1].Picker)].Height = GridLength.Auto;
                        ScreeningGrid.RowDefinitions[Grid.GetRow(CountriesPicker[1].Frame)].Height = 150;
                    }
                }
                else if (radioButton.No.IsChecked)
                {
                    if (radioButton.No.GroupName == "49")
                    {
                        CountriesPicker[0].Picker.IsVisible = false;
                        CountriesPicker[0].Frame.IsVisible = false;
                        // When hidden, both rows go back to Auto so they take no space. Countries
                        // already in the list stay there but are not saved while the frame is
                        // hidden.
                        ScreeningGrid.RowDefinitions[Grid.GetRow(CountriesPicker[0].Picker)].Height = GridLength.Auto;
                        ScreeningGrid.RowDefinitions[Grid.GetRow(CountriesPicker[0].Frame)].Height = GridLength.Auto;
                    }
                    else if (radioButton.No.GroupName == "51")
                    {
                        CountriesPicker[1].Picker.IsVisible = false;
                        CountriesPicker[1].Frame.IsVisible = false;
                        ScreeningGrid.RowDefinitions[Grid.GetRow(CountriesPicker[1].Picker)].Height = GridLength.Auto;
                        ScreeningGrid.RowDefinitions[Grid.GetRow(CountriesPicker[1].Frame)].Height = GridLength.Auto;
                    }
                }
            }
            CheckIfNextEnabled();
        }

        /// <summary>
        /// Enables Next only when every pair has Yes or No checked, and returns the same result.
        /// With no questions the loop never runs and Next is enabled.
        /// </summary>
        private bool CheckIfNextEnabled()
        {
            foreach ((CustomComponents.CustomRadioButton Yes, CustomComponents.CustomRadioButton No) radioButton in ScreeningRadioButtons)
            {
                if (!radioButton.Yes.IsChecked && !radioButton.No.IsChecked)
                {
                    NextButton.IsImageButtonEnabled = false;
                    return false;
                }
            }

            NextButton.IsImageButtonEnabled = true;
            return true;

        }

        /// <summary>
        /// Toggles the no-to-all check box by hand, then applies its new state to every No button.
        /// </summary>
        void NoToAllButtonClickedEvent(object sender, System.EventArgs e)
        {
            no_to_all.IsChecked = !no_to_all.IsChecked;
            SetAllCheckBoxes();
        }

        /// <summary>
        /// Sets every No button to the no-to-all state. Unchecking it clears every No button rather
        /// than restoring earlier choices.
        /// </summary>
        private void SetAllCheckBoxes()
        {
            foreach ((CustomComponents.CustomRadioButton Yes, CustomComponents.CustomRadioButton No) radioButton in ScreeningRadioButtons)
            {
                radioButton.No.IsChecked = no_to_all.IsChecked;
            }
            CheckIfNextEnabled();
        }

        /// <summary>
        /// Keeps the No buttons in step when the check box changes directly. A toggle from
        /// NoToAllButtonClickedEvent can therefore apply the same state twice.
        /// </summary>
        private void no_to_all_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            SetAllCheckBoxes();
        }

    }
}
