/*
 * A two-question input panel made of a text entry (answer1) and a date picker (answer2). The host
 * reads both through getAnswer1 and getAnswer2, typically from its Next callback. entryTextChanged
 * enables Next only while the entry holds text, and NextButtonClickedEvent checks that flag again,
 * so taps on the disabled button are ignored. EnableButton shows or hides the No button rather
 * than enabling it.
 */
using System;
using TalvaVio.CustomComponents;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalenderView : ContentView
	{
		public delegate void OnNextButtonClickedDelegate();
		public delegate void OnNoButtonClickedDelegate();

		public OnNextButtonClickedDelegate OnNextButtonClicked { get; set; }
		public OnNoButtonClickedDelegate OnNoButtonClicked { get; set; }

        public string Question1Text
        {
            set { question1.Text = value; }
        }

        public string Answer1Text
        {
            set { answer1.Placeholder = value; }
        }


        public string Question2Text
		{
			set { question2.Text = value; }
		}

        public bool EnableButton
        {
            set { No.IsVisible = value; }
        }

        public Keyboard KeyboardType
        {
            set { answer1.Keyboard = value; }
        }

        public string getAnswer1()
		{
            // Returns the raw entry text with no trimming or validation beyond the gating of Next.
            return answer1.Text;
		}
		public DateTime getAnswer2()
		{
            return answer2.Date;
		}
        public CalenderView()
		{
			InitializeComponent();
			// Caps the picker at construction time so no future date can be picked, and starts it
			// on that same moment so the default lies inside the allowed range.
			answer2.MaximumDate = DateTime.Now;
			answer2.Date = DateTime.Now;

		}
		private void NextButtonClickedEvent(object sender, System.EventArgs args)
		{
			// Without this check, the callback would still fire when the button is tapped while
			// disabled.
			if (!Next.IsImageButtonEnabled)
			{
				return;
			}
			if (OnNextButtonClicked != null)
			{
				OnNextButtonClicked();
			}
		}
		private void NoButtonClickedEvent(object sender, System.EventArgs args)
		{
			if (OnNoButtonClicked != null)
			{
				OnNoButtonClicked();
			}
		}

        public void entryTextChanged(object sender, EventArgs args)
        {
            // Any non-empty text enables Next, including a single space, and clearing the entry
            // back to "" disables it again.
            if (answer1.Text.Length > 0)
            {
                Next.IsImageButtonEnabled = true;
            }
            else
            {
                Next.IsImageButtonEnabled = false;
            }
        }
    }
}
