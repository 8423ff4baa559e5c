/*
 * Base content page that installs a navigation bar as its title view and gives subclasses
 * shortcuts to the running App's survey and services. SetProperty assigns a backing field and
 * raises OnPropertyChanged only when the new value differs, returning whether it changed. A static
 * helper builds a two-row grid with an initialized progress bar on top and optional content below.
 * Start and Stop are empty hooks for subclasses to override.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TalvaVio.CustomComponents;
using TalvaVio.Interfaces;
using TalvaVio.Types;
using TalvaVio.Views;
using Xamarin.Forms;

namespace TalvaVio.Pages.BasePages
{
    public class BasePage : ContentPage, IPage
    {
        public NavigationBarView Navbar;

        public BasePage()
        {
            Navbar = new NavigationBarView();
            NavigationPage.SetTitleView(this, Navbar);
        }

        protected Models.Survey Survey => App.Survey;

        protected Services Services => App.Services;

        /// <summary>
        /// A direct cast, so this throws InvalidCastException if the current application is not an
        /// App.
        /// </summary>
        protected App App => (App)Application.Current;

        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected static Grid CreateGridWithProgressBarAndContent(View content, ProgressBarSection activeSection, int activeSectionPartsCount)
        {
            Grid grid = new Grid();
            // The auto-sized first row fits the progress bar, and the default star-sized second
            // row takes the remaining height for content.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());

            var progressBar = new ProgressBarView
                {
                    ActiveSection = activeSection,
                    ActiveSectionPartsCount = activeSectionPartsCount
                };

            progressBar.Initialize();

            grid.Children.Add(progressBar);

            if (content != null)
            {
                grid.Children.Add(content, 0, 1);
            }

            return grid;
        }

        protected void HandleException(Exception exception, [CallerMemberName] string functionName = "")
        {
            TalvaVio.App.HandleException(this, exception, functionName);
        }

        public virtual void Start()
        {
        }

        public virtual void Stop()
        {
        }
    }
}
