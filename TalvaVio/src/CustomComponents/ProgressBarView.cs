/*
 * Builds a segmented progress bar for a multi-section flow: a title label, a grid with one column
 * per section in SectionPartDefinitions, and, inside each drawn section, a sub-grid with one
 * column per part. ActiveSection and ActiveSectionPartsCount give the current section and how many
 * of its parts are done, and the percent label shows the matching value from the part table. The
 * constructor builds nothing and no property callback redraws the view. Initialize must therefore
 * run after both properties are set, and again for later changes, since each call replaces
 * Content.
 */
using System;
using System.Collections.Generic;
using TalvaVio.Types;
using System.Linq;
using Xamarin.Forms;

using TalvaVio.Resources;

namespace TalvaVio.CustomComponents
{
    public class ProgressBarView : ContentView
    {
        /// <summary>
        /// For each section, the percentage to show once 1, 2, … of its parts are done. The array
        /// length is also the number of part columns drawn for that section, and Count sets the
        /// number of section columns.
        /// </summary>
        public static SortedDictionary<ProgressBarSection, int[]> SectionPartDefinitions = new SortedDictionary<ProgressBarSection, int[]>
        {
            { ProgressBarSection.HospitalSelection, new int[]{ 10 } },
            { ProgressBarSection.Registration, new int[]{ 15, 20 } },
            { ProgressBarSection.Consent, new int[]{ 25 } },
            { ProgressBarSection.Screening, new int[]{ 30, 40 } },
            { ProgressBarSection.Complaint, new int[]{ 50, 55, 55, 60 } },
            { ProgressBarSection.AdditionalInformation, new int[]{ 65, 70, 75, 80, 85 } },
            { ProgressBarSection.MedicalHistory, new int[]{ 85, 85, 85, 90, 90 } },
            { ProgressBarSection.Allergies, new int[]{ 95, 95 } },
            { ProgressBarSection.Medications, new int[]{ 99, 100 } }
        };

        public static readonly BindableProperty ActiveSectionProperty =
            BindableProperty.Create("ActiveSection", typeof(ProgressBarSection), typeof(ProgressBarView), null, BindingMode.OneWay);
        public static readonly BindableProperty ActiveSectionPartsCountProperty =
            BindableProperty.Create("ActiveSectionPartsCount", typeof(int), typeof(ProgressBarView), null, BindingMode.OneWay);

        /// <summary>
        /// Read once by Initialize; any value without a case gives an empty title.
        /// </summary>
        private string Title
        {
            get
            {
                switch (ActiveSection)
                {
                    case ProgressBarSection.HospitalSelection:
                        return AppResources.ProgressBarView_HospitalSelection;
                    case ProgressBarSection.Registration:
                        return AppResources.ProgressBarView_Registration;
                    case ProgressBarSection.Consent:
                        return AppResources.ProgressBarView_Consent;
                    case ProgressBarSection.Screening:
                        return AppResources.ProgressBarView_Screening;
                    case ProgressBarSection.Complaint:
                        return AppResources.ProgressBarView_Complaint;
                    case ProgressBarSection.AdditionalInformation:
                        return AppResources.ProgressBarView_AdditionalInformation;
                    case ProgressBarSection.MedicalHistory:
                        return AppResources.ProgressBarView_MedicalHistory;
                    case ProgressBarSection.Allergies:
                        return AppResources.ProgressBarView_Allergies;
                    case ProgressBarSection.Medications:
                        return AppResources.ProgressBarView_Medications;
                    default:
                        return string.Empty;
                }
            }
        }

        public ProgressBarSection ActiveSection
        {
            get => (ProgressBarSection)GetValue(ActiveSectionProperty);
            set => SetValue(ActiveSectionProperty, value);
        }

        public int ActiveSectionPartsCount
        {
            get => (int)GetValue(ActiveSectionPartsCountProperty);
            set => SetValue(ActiveSectionPartsCountProperty, value);
        }

        public ProgressBarView()
        {

        }

        public void Initialize()
        {
            var mainContainer = new StackLayout()
            {
                Spacing = 0
            };
            Content = mainContainer;

            var progressBarTitleLabel = new Label
            {
                StyleClass = new[] { "ProgressBarTitleLabel" },
                Text = Title
            };
            mainContainer.Children.Add(progressBarTitleLabel);

            var sectionsCount = SectionPartDefinitions.Count;

            // Bar parts for sections:
            var sectionsGrid = new Grid
            {
                StyleClass = new[] { "ProgressBarSectionsGrid" }
            };
            // One equal-width column per section, and section i goes into column i - 1.
            for (int i = 0; i < sectionsCount; i++)
                sectionsGrid.ColumnDefinitions.Add(new ColumnDefinition());
            mainContainer.Children.Add(sectionsGrid);

            // Cover frame to round ends of the bar:
            var progressBarCoverFrame = new Frame
            {
                StyleClass = new[] { "ProgressBarSectionsFrame" }
            };
            // Spans every column, so it lies under the whole bar, including the columns of earlier
            // sections that the loop below never fills.
            sectionsGrid.Children.Add(progressBarCoverFrame);
            Grid.SetColumnSpan(progressBarCoverFrame, sectionsCount);

            int activeSection = (int)ActiveSection;
            // Value 0 is the hidden starting state, in which every section from 1 on is drawn with
            // no progress.
            bool isStartingSection = activeSection == 0;
            // Percent label:
            var progressBarPercentLabel = new Label
            {
                StyleClass = new[] { "ProgressBarPercentLabel" }
            };
            sectionsGrid.Children.Add(progressBarPercentLabel);
            // 0 is special nonvisible section:
            if (activeSection - 1 > 0)
                Grid.SetColumn(progressBarPercentLabel, activeSection - 1);

            int activeSectionPartsCount = ActiveSectionPartsCount;
            if (activeSectionPartsCount < 0)
                activeSectionPartsCount = 0;

            int sectionStartsAt = activeSection;
            if (isStartingSection)
            {
                sectionStartsAt = 1;
                activeSectionPartsCount = 0;
            }

            // Starts at the active section, so earlier sections get no content of their own; i is
            // 1-based and is cast straight to the enum.
            for (int i = sectionStartsAt; i <= sectionsCount; i++)
            {
                bool isFirstSection = i == 1;
                bool isLastSection = i == sectionsCount;
                bool isActiveSection = i == activeSection;

                var progressBarSectionDefinition = (ProgressBarSection)i;
                var sectionPartsCount = 0;

                // A value without an entry keeps zero parts, which gives an empty section and no
                // percent text.
                if (SectionPartDefinitions.ContainsKey(progressBarSectionDefinition))
                {
                    var sectionPartDefinition = SectionPartDefinitions[progressBarSectionDefinition];
                    sectionPartsCount = sectionPartDefinition.Length;

                    if (isActiveSection && activeSectionPartsCount > 0)
                    {
                        // The index is clamped to the table: Complaint with 3 parts done reads
                        // index 2, giving 55%, and with 7 parts done it reads its last entry, 60%.
                        var partPercent = sectionPartDefinition[Math.Min(activeSectionPartsCount, sectionPartsCount) - 1];
                        if (partPercent > 0)
                            progressBarPercentLabel.Text = string.Format("{0}%", partPercent);
                    }
                }

                // The cap keeps the column and span values below inside the section's part
                // columns.
                if (isActiveSection && activeSectionPartsCount > sectionPartsCount)
                    activeSectionPartsCount = sectionPartsCount;

                // Rounded end caps are used at the left end only while the first section is
                // untouched, and always at the right end.
                bool hasColoredBackground = (isFirstSection && activeSectionPartsCount == 0) || isLastSection;

                var section = new StackLayout
                {
                    StyleClass = new[] { "ProgressBarSection" }
                };
                sectionsGrid.Children.Add(section);
                Grid.SetColumn(section, i - 1);

                if (!isFirstSection)
                {
                    // Each later section gets a boundary separator, except the active one once any
                    // of its parts are done.
                    if (!isActiveSection || activeSectionPartsCount == 0)
                    {
                        var separator = new StackLayout
                        {
                            StyleClass = new[] { "ProgressBarSectionSeparator" }
                        };
                        section.Children.Add(separator);
                    }
                }

                var sectionPartsGrid = new Grid
                {
                    StyleClass = new[] { "ProgressBarSectionPartsGrid" }
                };
                for (int j = 0; j < sectionPartsCount; j++)
                    sectionPartsGrid.ColumnDefinitions.Add(new ColumnDefinition());
                section.Children.Add(sectionPartsGrid);

                // Section parts backgrounds:
                if (!isActiveSection || activeSectionPartsCount != sectionPartsCount)
                {
                    var progressBarSectionPartsFrame = new Frame
                    {
                        StyleClass = new[] { "ProgressBarSectionPartsFrame" },
                        CornerRadius = hasColoredBackground ? 5 : 0,
                        BackgroundColor = (Color)Application.Current.Resources[isActiveSection ? "ProgressBarActiveSectionBackgroundColor" : "ProgressBarBackgroundColor"]
                    };
                    sectionPartsGrid.Children.Add(progressBarSectionPartsFrame);
                    // In the active section the frame covers only the unfinished parts: Allergies
                    // with 1 of 2 done starts at column 1 with span 1. Other sections are covered
                    // whole.
                    Grid.SetColumn(progressBarSectionPartsFrame, isActiveSection ? activeSectionPartsCount : 0);
                    var columnSpan = isActiveSection ? sectionPartsCount - activeSectionPartsCount : sectionPartsCount;
                    // The span is 0 only for a section with no part definition, and then no span
                    // is set.
                    if (columnSpan > 0)
                        Grid.SetColumnSpan(progressBarSectionPartsFrame, columnSpan);

                    if (hasColoredBackground)
                    {
                        var progressBarSectionPart = new StackLayout
                        {
                            StyleClass = new[] { "ProgressBarSectionPart" }
                        };
                        sectionPartsGrid.Children.Add(progressBarSectionPart);

                        if (isLastSection)
                        {
                            var progressBarSectionPartBg = new StackLayout
                            {
                                StyleClass = new[] { "ProgressBarSectionPartBg" },
                                BackgroundColor = (Color)Application.Current.Resources[isActiveSection ? "ProgressBarActiveSectionBackgroundColor" : "ProgressBarBackgroundColor"]
                            };
                            progressBarSectionPart.Children.Add(progressBarSectionPartBg);
                            // In an active last section it moves to the first unfinished column;
                            // otherwise it stays in column 0.
                            if (isActiveSection)
                                Grid.SetColumn(progressBarSectionPart, activeSectionPartsCount);
                        }
                        else
                        {
                            progressBarSectionPart.HorizontalOptions = LayoutOptions.End;
                            // It is right-aligned in the last part column, with a -1 right margin
                            // so it reaches one unit past that column's edge.
                            progressBarSectionPart.Margin = new Thickness(0, 0, -1, 0);
                            Grid.SetColumn(progressBarSectionPart, sectionPartsCount - 1);
                        }
                    }
                }
            }
        }
    }
}
