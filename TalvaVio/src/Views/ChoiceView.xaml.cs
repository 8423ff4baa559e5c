/*
 * Presents a question with a subtitle and Yes, No and Unknown buttons, and passes each button
 * click on to a callback that the hosting code assigns. Its properties are write-only setters that
 * push text, icons and visibility straight onto controls created by InitializeComponent. Each
 * callback property holds a single delegate.
 */
using System;
using TalvaVio.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChoiceView : ContentView
    {
        public delegate void OnYesButtonClickedDelegate();
        /// <summary>
        /// Because this is a property and not an event, assigning a new callback replaces the
        /// earlier one instead of adding to it.
        /// </summary>
        public OnYesButtonClickedDelegate OnYesButtonClicked { get; set; }

        public string QuestionText
        {
            set
            {
                question.Text = value;
            }
        }

        public string SubtitleText
        {
            set
            {
                subtitle.Text = value;
            }
        }

        public string YesButtonText
        {
            set
            {
                YesButton.ButtonText = value;
            }
        }
        public string NoButtonText
        {
            set
            {
                NoButton.ButtonText = value;
            }
        }

        public string UnknownButtonText
        {
            set
            {
                UnkownButton.ButtonText = value;
            }
        }

        /// <summary>
        /// Setting this to false hides the Unknown button, leaving only Yes and No.
        /// </summary>
        public bool UnknownButtonVisibility
        {
            set
            {
                UnkownButton.IsVisible = value;
            }
        }
        
        public string YesButtonImage
        {
            set
            {
                YesButton.ButtonIcon = value;
            }
        }

        public string NoButtonImage
        {
            set
            {
                NoButton.ButtonIcon = value;
            }
        }

        public string UnknownButtonImage
        {
            set
            {
                UnkownButton.ButtonIcon = value;
            }
        }


        public delegate void OnNoButtonClickedDelegate();
        /// <summary>
        /// Runs on a No click. If it is null, the click is ignored.
        /// </summary>
        public OnYesButtonClickedDelegate OnNoButtonClicked { get; set; }


        public delegate void OnUnkownButtonClickedDelegate();
        public OnYesButtonClickedDelegate OnUnkownButtonClicked { get; set; }


        public ChoiceView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This class has no method that hides the subtitle again once it is shown.
        /// </summary>
        public void EnableSubtitle()
        {
            subtitle.IsVisible = true;
        }

        void YesButtonClickedEvent(object sender, System.EventArgs args)
        {
            // The null check means a click does nothing when no callback has been assigned.
            if (OnYesButtonClicked != null)
            {
                OnYesButtonClicked();
            }
        }

        void NoButtonClickedEvent(object sender, System.EventArgs args)
        {
            if (OnNoButtonClicked != null)
            {
                OnNoButtonClicked();
            }
        }

        void UnkownButtonClickedEvent(object sender, System.EventArgs args)
        {
            // The same null guard applies here, so the Unknown button is harmless without a
            // callback.
            if (OnUnkownButtonClicked != null)
            {
                OnUnkownButtonClicked();
            }
        }
    }
}
