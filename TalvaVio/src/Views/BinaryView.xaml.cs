/*
 * A reusable yes/no question panel. Its setters push text and icons into the XAML-defined question
 * label, an optional description label and two custom buttons. The two click handlers forward taps
 * to whatever parameterless callbacks the host assigned. The description starts hidden and appears
 * only once non-blank text is set.
 */
using System;
using TalvaVio.CustomComponents;
using TalvaVio.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BinaryView : ContentView
    {
        public delegate void OnYesButtonClickedDelegate();
        public delegate void OnNoButtonClickedDelegate();

        public OnYesButtonClickedDelegate OnYesButtonClicked { get; set; }
        public OnYesButtonClickedDelegate OnNoButtonClicked { get; set; }

        public BinaryView()
        {
            InitializeComponent();
            // Keeps the description out of the layout until DescriptionText receives non-blank
            // text.
            description.IsVisible = false;
        }

        public string DescriptionText
        {
            set
            {
                // Null or whitespace-only text hides the label. For example, "  " hides it while
                // the text is still stored and returned by the getter.
                description.IsVisible = !String.IsNullOrWhiteSpace(value);
                description.Text = value;
            }
            get
            {
                return description.Text;
            }

        }

        public string QuestionText
        {
            set { question.Text = value; }
        }

        public string YesButtonImage
        {
            set { YesButton.ButtonIcon = value; }
        }

        public string NoButtonImage
        {
            set { NoButton.ButtonIcon = value; }
        }
        public string YesButtonText
        {
            set { YesButton.ButtonText = value; }
        }

        public string NoButtonText
        {
            set { NoButton.ButtonText = value; }
        }

        private void YesButtonClickedEvent(object sender, System.EventArgs args)
        {
			// Callbacks are optional, so with none assigned a tap does nothing.
			if (OnYesButtonClicked != null)
			{
				OnYesButtonClicked();
			}
        }

		private void NoButtonClickedEvent(object sender, System.EventArgs args)
		{
			if (OnNoButtonClicked != null)
			{
				OnNoButtonClicked();
			}
		}
    }
}
