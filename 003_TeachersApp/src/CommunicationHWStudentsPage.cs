/*
 * Builds, in code, a swipe template: a border with two rounded corners holding a gradient
 * background, overlaid with a row of three icon buttons for voice call, video call and settings.
 * Each button's command is bound through the element named StudentsPendingListView, so the
 * commands come from that list's view model and not from the swiped item. Every style and icon
 * string comes from FindStaticResource, which checks parent elements' resources before the
 * application's.
 */
namespace TeachersApp {
	public partial class CommunicationHWStudentsPage {
		private sealed partial class cg {
			internal object LoadDataTemplate()
			{
				var border = new global::Syncfusion.XForms.Border.SfBorder {
					Margin = new global::Xamarin.Forms.Thickness (0, 8.0),
				};
				border.SetDynamicResource (global::Syncfusion.XForms.Border.SfBorder.BackgroundColorProperty, "PrimaryColor");
				border.BorderColor = (global::Xamarin.Forms.Color)FindStaticResource ("Transparent");
				border.SetValue (global::Syncfusion.XForms.Border.SfBorder.BorderWidthProperty, 0.0);
				// Two of the four corner values are 30 and two are zero, so only two corners are
				// rounded.
				border.SetValue (global::Syncfusion.XForms.Border.SfBorder.CornerRadiusProperty, new global::Xamarin.Forms.Thickness (30.0, 0, 0, 30.0));

				var rootGrid = new global::Xamarin.Forms.Grid ();
				var gradientView = new global::Syncfusion.XForms.Graphics.SfGradientView ();
				gradientView.Style = (global::Xamarin.Forms.Style)FindStaticResource ("GradientViewStyle");
				// The gradient and the button grid both sit in cell 0,0 of rootGrid, and the
				// gradient is added first so the buttons are drawn on top of it.
				rootGrid.Children.Add (gradientView);

				// Three Auto columns let each button take its natural width, with 14 units between
				// them.
				var buttonsGrid = new global::Xamarin.Forms.Grid {
					Padding = new global::Xamarin.Forms.Thickness (15.0, 0),
					ColumnSpacing = 14.0,
					VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center,
					ColumnDefinitions = {
						new global::Xamarin.Forms.ColumnDefinition {
							Width = global::Xamarin.Forms.GridLength.Auto,
						},

						new global::Xamarin.Forms.ColumnDefinition {
							Width = global::Xamarin.Forms.GridLength.Auto,
						},

						new global::Xamarin.Forms.ColumnDefinition {
							Width = global::Xamarin.Forms.GridLength.Auto,
						},
					},
					RowDefinitions = {
						new global::Xamarin.Forms.RowDefinition {
							Height = global::Xamarin.Forms.GridLength.Auto,
						},
					},
				};

				var voiceCallButton = new global::Syncfusion.XForms.Buttons.SfButton ();
				// Besides its bound command, this button also reports clicks to the page through a
				// Clicked handler; the other two buttons rely on their commands alone.
				voiceCallButton.Clicked += root.VoiceCallSfButton_Clicked;
				// The source is the named list view, so the BindingContext path resolves against
				// that list's context.
				voiceCallButton.SetBinding (global::Syncfusion.XForms.Buttons.SfButton.CommandProperty, new global::Xamarin.Forms.Binding ("BindingContext.MakeVoiceCallCommand", source: FindStudentsPendingListView ()));
				voiceCallButton.Style = (global::Xamarin.Forms.Style)FindStaticResource ("SwipeTemplateBorderStyle");
				var voiceCallLabel = new global::Xamarin.Forms.Label ();
				voiceCallLabel.Style = (global::Xamarin.Forms.Style)FindStaticResource ("SwipeTemplateButtonStyle");
				voiceCallLabel.Text = (string)FindStaticResource ("PhoneFill");
				// The label shows the resource's icon string; with no Grid.Column set, this button
				// stays in column 0.
				voiceCallButton.SetValue (global::Syncfusion.XForms.Buttons.SfButton.ContentProperty, voiceCallLabel);
				buttonsGrid.Children.Add (voiceCallButton);

				var videoCallButton = new global::Syncfusion.XForms.Buttons.SfButton ();
				videoCallButton.SetValue (global::Xamarin.Forms.Grid.ColumnProperty, 1);
				videoCallButton.SetBinding (global::Syncfusion.XForms.Buttons.SfButton.CommandProperty, new global::Xamarin.Forms.Binding ("BindingContext.MakeVideoCallCommand", source: FindStudentsPendingListView ()));
				videoCallButton.Style = (global::Xamarin.Forms.Style)FindStaticResource ("SwipeTemplateBorderStyle");
				var videoCallLabel = new global::Xamarin.Forms.Label ();
				videoCallLabel.Style = (global::Xamarin.Forms.Style)FindStaticResource ("SwipeTemplateButtonStyle");
				videoCallLabel.Text = (string)FindStaticResource ("Video");
				videoCallButton.SetValue (global::Syncfusion.XForms.Buttons.SfButton.ContentProperty, videoCallLabel);
				buttonsGrid.Children.Add (videoCallButton);

				var settingsButton = new global::Syncfusion.XForms.Buttons.SfButton ();
				settingsButton.SetValue (global::Xamarin.Forms.Grid.ColumnProperty, 2);
				settingsButton.SetBinding (global::Syncfusion.XForms.Buttons.SfButton.CommandProperty, new global::Xamarin.Forms.Binding ("BindingContext.ShowSettingsCommand", source: FindStudentsPendingListView ()));
				settingsButton.Style = (global::Xamarin.Forms.Style)FindStaticResource ("SwipeTemplateBorderStyle");
				var settingsLabel = new global::Xamarin.Forms.Label ();
				settingsLabel.Style = (global::Xamarin.Forms.Style)FindStaticResource ("SwipeTemplateButtonStyle");
				settingsLabel.Text = (string)FindStaticResource ("Settings");
				settingsButton.SetValue (global::Syncfusion.XForms.Buttons.SfButton.ContentProperty, settingsLabel);
				buttonsGrid.Children.Add (settingsButton);

				rootGrid.Children.Add (buttonsGrid);
				border.Content = rootGrid;
				return border;
			}

			object FindStudentsPendingListView ()
			{
				// Looks the name up in root's name scope; it runs once per button, so there are
				// three lookups each time the template is built.
				return global::Xamarin.Forms.NameScopeExtensions.FindByName<object> (root, "StudentsPendingListView");
			}

			object FindStaticResource (string key)
			{
				// Parents are tried in order, and the first one with created resources holding the
				// key wins; a provider whose resources were never created is skipped.
				if (parentValues != null) {
					foreach (var parent in parentValues) {
						if (parent is global::Xamarin.Forms.IResourcesProvider provider
							&& provider.IsResourcesCreated
							&& provider.Resources.TryGetValue (key, out var value))
							return value;
					}
				}
				// Application resources are the fallback; if the key is missing here too, the
				// indexer throws KeyNotFoundException.
				return global::Xamarin.Forms.Application.Current.Resources [key];
			}
		}
	}
}
