using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeachersApp.Views;
using TeachersApp.Controls;
using Syncfusion.XForms.Buttons;
using TeachersApp.Models;
using TeachersApp.Services;
using Syncfusion.GridCommon.ScrollAxis;
using Syncfusion.SfDataGrid.XForms;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Syncfusion.ListView.XForms;
using Rg.Plugins.Popup.Services;
using Plugin.Media;
using Plugin.Media.Abstractions;
using TeachersApp.Views.AttendanceAndMarks;
using TeachersApp.Popups;
using TeachersApp.Controls.TeachersApp.CustomControl;
using Syncfusion.SfRotator.XForms;
using TeachersApp.ViewModels;
using TeachersApp.Interfaces;
using SQLite;
using System.Linq.Expressions;
using Syncfusion.Data.Extensions;
using Syncfusion.DataSource.Extensions;
using static TeachersApp.ViewModels.BaseViewModel;
using Syncfusion.XForms.Graphics;

namespace TeachersApp
{
    public partial class LiveClassSchedulePage : ContentPage
    {
        /// <summary>
        /// Builds one list row as a ViewCell whose views bind to the item's properties by name:
        /// title, remarks1 to remarks3, content_url_local, description and fileName. A renamed
        /// property leaves its view empty instead of failing, because string bindings are resolved
        /// at run time.
        /// </summary>
        private object LoadDataTemplate()
        {
            double defaultFontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label));

            double titleFontSize;
            double detailFontSize;
            // Mobile platforms scale fonts by idiom. On Android or iOS, a phone gets 16 and a
            // tablet 18 for the title. Any other idiom falls back to the platform's default Label
            // size.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                case Device.iOS:
                    titleFontSize = IdiomFontSize(16, 18, defaultFontSize);
                    detailFontSize = IdiomFontSize(16, 18, defaultFontSize);
                    break;
                case Device.macOS:
                    titleFontSize = 18;
                    detailFontSize = defaultFontSize;
                    break;
                case Device.UWP:
                    // UWP uses 20 when the idiom is neither phone nor tablet, for example on a
                    // desktop. Detail text is fixed at 12 so the single-line labels stay compact.
                    titleFontSize = IdiomFontSize(18, 20, 20);
                    detailFontSize = 12;
                    break;
                case Device.WPF:
                    titleFontSize = 20;
                    detailFontSize = defaultFontSize;
                    break;
                default:
                    titleFontSize = defaultFontSize;
                    detailFontSize = defaultFontSize;
                    break;
            }

            var titleLabel = new Label
            {
                LineBreakMode = LineBreakMode.NoWrap,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("#474747"),
                FontAttributes = FontAttributes.Bold,
                FontSize = titleFontSize
            };
            titleLabel.SetBinding(Label.TextProperty, "title");

            var startStop = new SfGradientStop { Offset = 0 };
            // The two stops bind their colours to remarks2 and remarks3, so every row can show its
            // own left-to-right gradient. These values must convert to Color just like fileName.
            startStop.SetBinding(SfGradientStop.ColorProperty, "remarks2");
            var endStop = new SfGradientStop { Offset = 1 };
            endStop.SetBinding(SfGradientStop.ColorProperty, "remarks3");

            // The named style is applied first. CornerRadius, the alignments and the gradient are
            // set after it as local values, and local values take precedence over style setters.
            var statusButton = new SfButton
            {
                Margin = new Thickness(2, 2, 2, 2),
                Style = (Style)FindStaticResource("SfGradientButtonStyleHW"),
                CornerRadius = new Thickness(1.0),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                BackgroundGradient = new SfLinearGradientBrush
                {
                    GradientStops = { startStop, endStop }
                }
            };
            statusButton.SetBinding(SfButton.TextProperty, "remarks1");
            // Every row's button uses the same handler, so the handler has to find its row from
            // the sender, for example through the button's BindingContext.
            statusButton.Clicked += StatusButton_Clicked;

            var contentLabel = new Label
            {
                Padding = new Thickness(10, 0, 0, 0),
                TextColor = Color.FromHex("#474747"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.NoWrap,
                FontSize = detailFontSize
            };
            contentLabel.SetBinding(Label.TextProperty, "content_url_local");

            var descriptionLabel = new Label
            {
                Padding = new Thickness(10, 0, 0, 0),
                TextColor = Color.FromHex("#474747"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.NoWrap,
                FontSize = detailFontSize
            };
            descriptionLabel.SetBinding(Label.TextProperty, "description");

            var attachmentButton = new SfButton
            {
                Padding = new Thickness(0.0),
                IsEnabled = false,
                IsVisible = false,
                CornerRadius = new Thickness(4.0),
                Margin = new Thickness(0, 0, 2, 0),
                FontSize = 25,
                WidthRequest = 45,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)FindStaticResource("NavigationBarButtonStyle"),
                Text = (string)FindStaticResource("Attachment")
            };
            // The button colours are dynamic resources, so they follow later changes to these
            // keys, such as a theme switch.
            attachmentButton.SetDynamicResource(SfButton.BackgroundColorProperty, "Gray-White");
            attachmentButton.SetDynamicResource(SfButton.TextColorProperty, "HyperLink");

            var frame = new Frame
            {
                Padding = 1,
                Margin = 1,
                CornerRadius = 2f,
                HasShadow = Device.RuntimePlatform != Device.iOS && Device.RuntimePlatform != Device.macOS,

                Content = new Grid
                {
                    RowSpacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    Children =
                    {
                        new Grid
                        {
                            RowSpacing = 0,
                            RowDefinitions =
                            {
                                new RowDefinition { Height = GridLength.Star }
                            },
                            Children =
                            {
                                new Grid
                                {
                                    // The layout has five rows: title and status on top, a 1-unit
                                    // divider, the content row, another 1-unit divider, and the
                                    // description row. Column 0 has zero width, so column 1 (star)
                                    // and the 120-unit status column share the width.
                                    RowSpacing = 0,
                                    ColumnDefinitions =
                                    {
                                        new ColumnDefinition { Width = new GridLength(0, GridUnitType.Absolute) },
                                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                                        new ColumnDefinition { Width = new GridLength(120, GridUnitType.Absolute) }
                                    },
                                    RowDefinitions =
                                    {
                                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                                        new RowDefinition { Height = new GridLength(1, GridUnitType.Absolute) },
                                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                                        new RowDefinition { Height = new GridLength(1, GridUnitType.Absolute) },
                                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                                    },
                                    Children =
                                    {
                                        { new Grid(), 0, 0 },

                                        {
                                            new Grid
                                            {
                                                RowSpacing = 1,
                                                Padding = 5,
                                                VerticalOptions = LayoutOptions.Center,
                                                RowDefinitions =
                                                {
                                                    new RowDefinition { Height = GridLength.Star }
                                                },
                                                Children =
                                                {
                                                    { titleLabel, 0, 0 }
                                                }
                                            },
                                            1, 0
                                        },

                                        {
                                            new Grid
                                            {
                                                HorizontalOptions = LayoutOptions.Center,
                                                VerticalOptions = LayoutOptions.Center,
                                                Children =
                                                {
                                                    statusButton
                                                }
                                            },
                                            2, 0
                                        },

                                        {
                                            new BoxView
                                            {
                                                Margin = new Thickness(5, 0, 5, 0),
                                                BackgroundColor = Color.LightGray
                                            },
                                            0, 3, 1, 2
                                        },

                                        { contentLabel, 0, 3, 2, 3 },

                                        {
                                            new BoxView
                                            {
                                                Margin = new Thickness(5, 0, 5, 0),
                                                BackgroundColor = Color.LightGray
                                            },
                                            0, 3, 3, 4
                                        },

                                        { descriptionLabel, 0, 3, 4, 5 },

                                        { attachmentButton, 0, 3, 2, 3 }
                                    }
                                }
                            }
                        }
                    }
                }
            };
            // The frame's outline colour comes from fileName, so that value must convert to a
            // Color. Otherwise the outline falls back to its default.
            frame.SetBinding(Frame.OutlineColorProperty, "fileName");

            // The outer grid's padding and grey background make a gap between neighbouring frames,
            // so each row looks like a separate card.
            return new ViewCell
            {
                View = new Grid
                {
                    Padding = new Thickness(2),
                    Margin = new Thickness(1),
                    BackgroundColor = Color.FromHex("#F0F0F0"),
                    Children =
                    {
                        frame
                    }
                }
            };
        }

        /// <summary>
        /// Returns the size for the current device idiom. Desktop, TV, watch and unsupported idioms
        /// all get `otherwise`.
        /// </summary>
        private static double IdiomFontSize(double phone, double tablet, double otherwise)
        {
            switch (Device.Idiom)
            {
                case TargetIdiom.Phone:
                    return phone;
                case TargetIdiom.Tablet:
                    return tablet;
                default:
                    return otherwise;
            }
        }

        /// <summary>
        /// Looks in the page's own resources first and then in the application's. The application
        /// lookup uses the indexer, so a key missing from both places throws KeyNotFoundException,
        /// and a resource of the wrong type makes the callers' casts throw.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
