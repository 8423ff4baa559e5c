/*
 * Fills the application's Resources with shared colors, paddings, a radio-button template, and
 * implicit and class-based styles for built-in and custom controls.
 */
using TalvaVio.CustomComponents;
using Xamarin.Forms;

namespace TalvaVio
{
	public partial class App : Xamarin.Forms.Application
	{
		/// <summary>
		/// Colors, paddings and the template are made first so later setters can reuse them.
		/// </summary>
		private void InitializeComponent()
		{
			Thickness ContentPadding = new Thickness(15.0, 30.0, 15.0, 10.0);
			Thickness ContentTopBottomPadding = new Thickness(0.0, 30.0, 0.0, 10.0);
			Thickness ContentLeftRightPadding = new Thickness(15.0, 0.0, 15.0, 0.0);
			Color AppBackgroundColor = Color.White;
			Color NavigationBarColor = Color.White;
			Color NavigationBarTextColor = Color.Black;
			Color PrimaryColor = Color.FromRgba(40, 54, 85, 255);
			Color EntryBackgroundColor = Color.FromRgba(238, 239, 241, 255);
			Color EntryPlaceholderColor = Color.FromRgba(160, 160, 160, 255);
			Color EntryTextColor = Color.FromRgba(91, 100, 122, 255);
			ControlTemplate RadioButtonTemplate = CreateRadioButtonTemplate();

			Resources.Add("ContentPadding", ContentPadding);
			Resources.Add("ContentTopBottomPadding", ContentTopBottomPadding);
			Resources.Add("ContentLeftRightPadding", ContentLeftRightPadding);
			Resources.Add("AppBackgroundColor", AppBackgroundColor);
			Resources.Add("NavigationBarColor", NavigationBarColor);
			Resources.Add("NavigationBarTextColor", NavigationBarTextColor);
			Resources.Add("PrimaryColor", PrimaryColor);
			Resources.Add("EntryBackgroundColor", EntryBackgroundColor);
			Resources.Add("EntryPlaceholderColor", EntryPlaceholderColor);
			Resources.Add("EntryTextColor", EntryTextColor);

			Resources.Add("RadioButtonTemplate", RadioButtonTemplate);

			Resources.Add(new Style(typeof(NavigationPage))
			{
				Setters =
				{
					new Setter { Property = NavigationPage.BarBackgroundColorProperty, Value = NavigationBarColor },
					new Setter { Property = NavigationPage.BarTextColorProperty, Value = NavigationBarTextColor }
				}
			});

			Resources.Add(new Style(typeof(ContentPage))
			{
				ApplyToDerivedTypes = true,
				Setters =
				{
					new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppBackgroundColor },
					new Setter { Property = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, Value = true }
				}
			});

			Resources.Add(new Style(typeof(Label))
			{
				Setters =
				{
					new Setter { Property = Label.FontFamilyProperty, Value = "RobotoRegular" },
					new Setter { Property = Label.FontSizeProperty, Value = 17.0 },
					new Setter { Property = Label.TextColorProperty, Value = PrimaryColor }
				}
			});

			Resources.Add(new Style(typeof(Label))
			{
				Class = "Bold",
				Setters =
				{
					new Setter { Property = Label.FontFamilyProperty, Value = "RobotoBold" },
					new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold }
				}
			});

			Resources.Add(new Style(typeof(Label))
			{
				Class = "Italic",
				Setters =
				{
					new Setter { Property = Label.FontFamilyProperty, Value = "RobotoItalic" },
					new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Italic }
				}
			});

			Resources.Add(new Style(typeof(Label)) { Class = "Link" });

			Resources.Add(new Style(typeof(Label))
			{
				Class = "EntryTitle",
				Setters =
				{
					new Setter { Property = Label.FontSizeProperty, Value = 12.0 },
					new Setter { Property = Label.TextTransformProperty, Value = TextTransform.Uppercase }
				}
			});

			Resources.Add(new Style(typeof(Label))
			{
				Class = "EntryError",
				Setters =
				{
					new Setter { Property = Label.FontSizeProperty, Value = 12.0 },
					new Setter { Property = Label.TextColorProperty, Value = Color.Red }
				}
			});

			Resources.Add(new Style(typeof(Label))
			{
				Class = "EntrySeparator",
				Setters =
				{
					new Setter { Property = Label.TextColorProperty, Value = Color.FromRgba(160, 160, 160, 255) }
				}
			});

			Resources.Add(new Style(typeof(Label))
			{
				Class = "Question",
				Setters =
				{
					new Setter { Property = Label.FontSizeProperty, Value = 30.0 },
					new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand }
				}
			});

			Resources.Add(new Style(typeof(Label))
			{
				Class = "QuestionDescription",
				Setters =
				{
					new Setter { Property = Label.FontSizeProperty, Value = 20.0 },
					new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand }
				}
			});

			Resources.Add(new Style(typeof(Editor))
			{
				Setters =
				{
					new Setter { Property = Editor.FontFamilyProperty, Value = "RobotoRegular" },
					new Setter { Property = Editor.FontSizeProperty, Value = 17.0 },
					new Setter { Property = VisualElement.BackgroundColorProperty, Value = EntryBackgroundColor },
					new Setter { Property = Editor.PlaceholderColorProperty, Value = EntryPlaceholderColor },
					new Setter { Property = Editor.TextColorProperty, Value = EntryTextColor }
				}
			});

			Resources.Add(new Style(typeof(Entry))
			{
				Setters =
				{
					new Setter { Property = Entry.FontFamilyProperty, Value = "RobotoRegular" },
					new Setter { Property = Entry.FontSizeProperty, Value = 17.0 },
					new Setter { Property = VisualElement.BackgroundColorProperty, Value = EntryBackgroundColor },
					new Setter { Property = Entry.PlaceholderColorProperty, Value = EntryPlaceholderColor },
					new Setter { Property = Entry.TextColorProperty, Value = EntryTextColor }
				}
			});

			Resources.Add(new Style(typeof(Entry))
			{
				Class = "Entry",
				Setters =
				{
					new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent },
					new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
					new Setter { Property = Entry.IsTextPredictionEnabledProperty, Value = false },
					new Setter { Property = View.MarginProperty, Value = new Thickness(0.0) }
				}
			});

			Resources.Add(new Style(typeof(CustomEntry))
			{
				Setters =
				{
					new Setter { Property = Entry.FontFamilyProperty, Value = "RobotoRegular" },
					new Setter { Property = Entry.FontSizeProperty, Value = 17.0 },
					new Setter { Property = VisualElement.BackgroundColorProperty, Value = EntryBackgroundColor },
					new Setter { Property = Entry.PlaceholderColorProperty, Value = EntryPlaceholderColor },
					new Setter { Property = Entry.TextColorProperty, Value = EntryTextColor }
				}
			});

			Resources.Add(new Style(typeof(CustomEntry))
			{
				Class = "Entry",
				Setters =
				{
					new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent },
					new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
					new Setter { Property = Entry.IsTextPredictionEnabledProperty, Value = false },
					new Setter { Property = View.MarginProperty, Value = new Thickness(0.0) },
					new Setter { Property = CustomEntry.HasPaddingProperty, Value = false }
				}
			});

			Resources.Add(new Style(typeof(SearchBar))
			{
				Setters =
				{
					new Setter { Property = SearchBar.FontFamilyProperty, Value = "RobotoRegular" },
					new Setter { Property = SearchBar.FontSizeProperty, Value = 17.0 },
					new Setter { Property = VisualElement.BackgroundColorProperty, Value = EntryBackgroundColor },
					new Setter { Property = SearchBar.PlaceholderColorProperty, Value = EntryPlaceholderColor },
					new Setter { Property = SearchBar.TextColorProperty, Value = EntryTextColor }
				}
			});

			Resources.Add(new Style(typeof(Picker))
			{
				Setters =
				{
					new Setter { Property = Picker.FontFamilyProperty, Value = "RobotoRegular" },
					new Setter { Property = Picker.FontSizeProperty, Value = 17.0 },
					new Setter { Property = VisualElement.BackgroundColorProperty, Value = EntryBackgroundColor },
					new Setter { Property = Picker.TitleColorProperty, Value = EntryPlaceholderColor },
					new Setter { Property = Picker.TextColorProperty, Value = EntryTextColor }
				}
			});

			Resources.Add(new Style(typeof(DatePicker))
			{
				Setters =
				{
					new Setter { Property = DatePicker.FontFamilyProperty, Value = "RobotoRegular" },
					new Setter { Property = DatePicker.FontSizeProperty, Value = 17.0 },
					new Setter { Property = VisualElement.BackgroundColorProperty, Value = EntryBackgroundColor },
					new Setter { Property = DatePicker.TextColorProperty, Value = EntryTextColor }
				}
			});

			Resources.Add(new Style(typeof(TimePicker))
			{
				Setters =
				{
					new Setter { Property = TimePicker.FontFamilyProperty, Value = "RobotoRegular" },
					new Setter { Property = TimePicker.FontSizeProperty, Value = 17.0 },
					new Setter { Property = VisualElement.BackgroundColorProperty, Value = EntryBackgroundColor },
					new Setter { Property = TimePicker.TextColorProperty, Value = EntryTextColor }
				}
			});

			Resources.Add(new Style(typeof(CheckBox))
			{
				Setters =
				{
					new Setter { Property = CheckBox.ColorProperty, Value = PrimaryColor }
				}
			});

			Resources.Add(new Style(typeof(CustomRadioButton))
			{
				Class = "RadioButton",
				Setters =
				{
					new Setter { Property = RadioButton.FontFamilyProperty, Value = "RobotoRegular" },
					new Setter { Property = RadioButton.FontSizeProperty, Value = 17.0 },
					new Setter { Property = RadioButton.TextColorProperty, Value = PrimaryColor },
					new Setter { Property = TemplatedView.ControlTemplateProperty, Value = RadioButtonTemplate }
				}
			});

			Resources.Add(new Style(typeof(ActivityIndicator))
			{
				Setters =
				{
					new Setter { Property = ActivityIndicator.ColorProperty, Value = Color.FromHex("#0645AD") }
				}
			});

			Resources.Add(new Style(typeof(Frame))
			{
				Class = "EntryLayout",
				Setters =
				{
					new Setter { Property = Frame.CornerRadiusProperty, Value = 14F },
					new Setter { Property = Frame.HasShadowProperty, Value = false },
					new Setter { Property = VisualElement.BackgroundColorProperty, Value = EntryBackgroundColor },
					new Setter { Property = View.MarginProperty, Value = new Thickness(0.0, 15.0, 0.0, 0.0) },
					new Setter { Property = Layout.PaddingProperty, Value = new Thickness(20.0, 12.0) },
					new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand }
				}
			});

			Resources.Add(new Style(typeof(Frame))
			{
				Class = "FrameLayout",
				Setters =
				{
					new Setter { Property = Frame.CornerRadiusProperty, Value = 8F },
					new Setter { Property = Frame.HasShadowProperty, Value = false },
					new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppBackgroundColor },
					new Setter { Property = Frame.BorderColorProperty, Value = PrimaryColor }
				}
			});

			Resources.Add(new Style(typeof(StackLayout))
			{
				Class = "QuestionLayout",
				Setters =
				{
					new Setter { Property = StackLayout.SpacingProperty, Value = 20.0 },
					new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
					new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand },
					new Setter { Property = Layout.PaddingProperty, Value = ContentTopBottomPadding }
				}
			});

			Resources.Add(new Style(typeof(StackLayout))
			{
				Class = "QuestionTextLayout",
				Setters =
				{
					new Setter { Property = StackLayout.SpacingProperty, Value = 20.0 },
					new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
					new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.StartAndExpand },
					new Setter { Property = Layout.PaddingProperty, Value = ContentLeftRightPadding },
					new Setter { Property = View.MarginProperty, Value = new Thickness(0.0, 120.0, 0.0, 0.0) }
				}
			});

			Resources.Add(new Style(typeof(StackLayout))
			{
				Class = "QuestionButtonsLayout",
				Setters =
				{
					new Setter { Property = StackLayout.SpacingProperty, Value = 10.0 },
					new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
					new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.End },
					new Setter { Property = Layout.PaddingProperty, Value = ContentLeftRightPadding }
				}
			});

			Resources.Add(new Style(typeof(ScrollView))
			{
				Class = "QuestionTextLayout",
				Setters =
				{
					new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
					new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand }
				}
			});

			Color ProgressBarBackgroundColor = Color.FromRgba(238, 239, 241, 255);
			Resources.Add("ProgressBarBackgroundColor", ProgressBarBackgroundColor);
			Color ProgressBarActiveSectionBackgroundColor = Color.FromRgba(211, 211, 211, 255);
			Resources.Add("ProgressBarActiveSectionBackgroundColor", ProgressBarActiveSectionBackgroundColor);

			Resources.Add(new Style(typeof(Label))
			{
				Class = "ProgressBarTitleLabel",
				Setters =
				{
					new Setter { Property = Label.FontSizeProperty, Value = 20.0 },
					new Setter { Property = View.MarginProperty, Value = new Thickness(0.0, 30.0, 0.0, 0.0) },
					new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand },
					new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center }
				}
			});

			Resources.Add(new Style(typeof(Label))
			{
				Class = "ProgressBarPercentLabel",
				Setters =
				{
					new Setter { Property = Label.FontFamilyProperty, Value = "RobotoBold" },
					new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
					new Setter { Property = Label.FontSizeProperty, Value = 16.0 },
					new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.EndAndExpand },
					new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.End }
				}
			});

			Resources.Add(new Style(typeof(Grid))
			{
				Class = "ProgressBarSectionsGrid",
				Setters =
				{
					new Setter { Property = View.MarginProperty, Value = new Thickness(0.0, 10.0, 0.0, 10.0) },
					new Setter { Property = Layout.PaddingProperty, Value = ContentLeftRightPadding },
					new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
					new Setter { Property = Grid.ColumnSpacingProperty, Value = 0.0 }
				}
			});

			Resources.Add(new Style(typeof(Grid))
			{
				Class = "ProgressBarSectionPartsGrid",
				Setters =
				{
					new Setter { Property = View.MarginProperty, Value = new Thickness(0.0) },
					new Setter { Property = Layout.PaddingProperty, Value = new Thickness(0.0) },
					new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
					new Setter { Property = Grid.ColumnSpacingProperty, Value = 0.0 }
				}
			});

			LinearGradientBrush progressBarSectionsBrush = new LinearGradientBrush
			{
				EndPoint = new Point(1.0, 0.0)
			};
			progressBarSectionsBrush.GradientStops.Add(new GradientStop { Color = Color.FromHex("#566A8D"), Offset = 0.1F });
			progressBarSectionsBrush.GradientStops.Add(new GradientStop { Color = Color.FromHex("#7A9BA4"), Offset = 1F });

			Resources.Add(new Style(typeof(Frame))
			{
				Class = "ProgressBarSectionsFrame",
				Setters =
				{
					new Setter { Property = View.MarginProperty, Value = new Thickness(0.0, 30.0, 0.0, 0.0) },
					new Setter { Property = Layout.PaddingProperty, Value = new Thickness(0.0) },
					new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
					new Setter { Property = VisualElement.BackgroundProperty, Value = progressBarSectionsBrush },
					new Setter { Property = Frame.HasShadowProperty, Value = false },
					new Setter { Property = Frame.CornerRadiusProperty, Value = 5F },
					new Setter { Property = VisualElement.HeightRequestProperty, Value = 9D }
				}
			});

			Resources.Add(new Style(typeof(Frame))
			{
				Class = "ProgressBarSectionPartsFrame",
				Setters =
				{
					new Setter { Property = View.MarginProperty, Value = new Thickness(0.0, 30.0, 0.0, 0.0) },
					new Setter { Property = Layout.PaddingProperty, Value = new Thickness(0.0) },
					new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
					new Setter { Property = Frame.HasShadowProperty, Value = false }
				}
			});

			Resources.Add(new Style(typeof(StackLayout))
			{
				Class = "ProgressBarSection",
				Setters =
				{
					new Setter { Property = StackLayout.SpacingProperty, Value = 0.0 },
					new Setter { Property = StackLayout.OrientationProperty, Value = StackOrientation.Horizontal }
				}
			});

			Resources.Add(new Style(typeof(StackLayout))
			{
				Class = "ProgressBarSectionSeparator",
				Setters =
				{
					new Setter { Property = VisualElement.WidthRequestProperty, Value = 3D },
					new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppBackgroundColor }
				}
			});

			Resources.Add(new Style(typeof(StackLayout))
			{
				Class = "ProgressBarSectionPart",
				Setters =
				{
					new Setter { Property = StackLayout.SpacingProperty, Value = 0.0 },
					new Setter { Property = StackLayout.OrientationProperty, Value = StackOrientation.Horizontal }
				}
			});

			Resources.Add(new Style(typeof(StackLayout))
			{
				Class = "ProgressBarSectionPartBg",
				Setters =
				{
					new Setter { Property = View.MarginProperty, Value = new Thickness(0.0, 30.0, 0.0, 0.0) },
					new Setter { Property = Layout.PaddingProperty, Value = new Thickness(0.0) },
					new Setter { Property = VisualElement.WidthRequestProperty, Value = 5D }
				}
			});
		}
	}
}
