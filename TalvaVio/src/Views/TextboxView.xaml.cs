/*
 * Code-behind for a question-and-answer input. Write-only properties push the question text,
 * placeholder, keyboard and No-button visibility onto the controls, and callers read the typed
 * answer through getAnswer. Typing enables the Next image button only while the answer is
 * non-empty, and a Next tap reaches OnNextButtonClicked only while that button is enabled.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Views
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextboxView : ContentView
    {

        public delegate void OnNextButtonClickedDelegate();
        public OnNextButtonClickedDelegate OnNextButtonClicked { get; set; }

        public delegate void OnNoButtonClickedDelegate();
        public OnNoButtonClickedDelegate OnNoButtonClicked { get; set; }

        public string QuestionText
        {
            set => question.Text = value;
        }

        public string AnswerText
        {
            set => answer.Placeholder = value;
        }

        /// <summary>
        /// Despite the name, this only shows or hides the No button.
        /// </summary>
        public bool EnableButton
        {
            set
            {
                this.No.IsVisible = value;
            }
        }

        public Keyboard KeyboardType
        {
            set => answer.Keyboard = value;
        }

        public string getAnswer()
        {
            return this.answer.Text;
        }

        public TextboxView()
        {
            InitializeComponent();
        }

        private void NextButtonClickedEvent(object sender, EventArgs args)
        {
            // Ignores taps while Next is disabled, that is, while the answer is empty.
            if (!this.Next.IsImageButtonEnabled)
            {
                return;
            }
            if (OnNextButtonClicked != null)
            {
                OnNextButtonClicked();
            }
        }

        private void NoButtonClickedEvent(object sender, EventArgs args)
        {
            if (OnNoButtonClicked != null)
            {
                OnNoButtonClicked();
            }
        }

        public void entryTextChanged(object sender, EventArgs args)
        {
            
            // Example: typing "a" enables Next; deleting it back to empty disables it again.
            if (this.answer.Text.Length > 0)
            {
                this.Next.IsImageButtonEnabled = true;
            }
            else
            {
                this.Next.IsImageButtonEnabled = false;
            }
           
        }
        
    }
}
