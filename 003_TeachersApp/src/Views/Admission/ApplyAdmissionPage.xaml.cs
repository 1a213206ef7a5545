using Acr.UserDialogs;
using Plugin.Connectivity;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TeachersApp.Controls;
using TeachersApp.Converters;
using TeachersApp.Models;
using TeachersApp.ViewModels.ContactUs;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Views.Admission
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public partial class ApplyAdmissionPage : ContentPage
    {
        /// <summary>
        /// Half the page width, computed only for landscape tablets and desktops and applied as the
        /// form frame's width request.
        /// </summary>
        private double frameWidth;

        /// <summary>
        /// Full branch records from the server, set only by FillBranches and filtered by both
        /// selection handlers. It stays null in SchoolOrgId 70 mode, where neither handler reads
        /// it.
        /// </summary>
        IEnumerable<BranchBO> BranchList;
        /// <summary>
        /// One BranchBO per distinct BranchState (or per fixed stream), with only BranchState
        /// filled; used as the state picker's data source.
        /// </summary>
        List<BranchBO> StateList;

        /// <summary>
        /// Root layout holding the banner and the form frame; OnSizeAllocated and DefaultStyle flip
        /// its orientation.
        /// </summary>
        private StackLayout MainStack;
        private Image BannerImage;
        private Frame MainFrame;
        private StackLayout MainFrameStack;
        private BorderlessEntry ContactNameEntry;
        private BorderlessEntry MobileEntry;
        private BorderlessEntry PresentClassEntry;
        private BorderlessEntry AdmissionClassEntry;
        private BorderlessEntry PresentSchoolPlaceEntry;
        private SfComboBox StatePicker;
        private SfComboBox CurriculumPicker;
        private SfComboBox BranchPicker;
        private SfBorder BranchBorder;
        private BorderlessEditor MessageEntry;

        public ApplyAdmissionPage()
        {
            // Must run first: it creates every control field that the lines below read.
            InitializeComponent();
            BannerImage.Source = App.BaseDSImageUrl + "applyAdmission.jpg";
            // For SchoolOrgId 70 the state picker lists streams and the curriculum picker lists
            // combinations. The branch border is hidden, and the send handler skips the branch
            // check to match.
            if(Constants.SchoolOrgId == 70)
            {
                ContactNameEntry.Placeholder = "Student Name";
                PresentClassEntry.Placeholder = "Father/Mother Name";
                AdmissionClassEntry.Placeholder = "SSLC HT No.";
                PresentSchoolPlaceEntry.Placeholder = "Present School";
                StatePicker.Watermark = "Stream";
                CurriculumPicker.Watermark = "Combination";
                BranchBorder.IsVisible = false;
                FillStreams();
            }
            else
                FillBranches();
        }

        /// <summary>
        /// Loads Styles.xaml as an embedded resource dictionary, merges it, and registers the
        /// converters before any GetStaticResource call, because those lookups search the page's
        /// Resources first. It then creates the banner, the framed stack of entries, the three
        /// pickers, the message editor and the send button in on-screen order. The send button is
        /// both bound to SendCommand on the ContactUsViewModel binding context and wired to
        /// SfButton_Clicked.
        /// </summary>
        private void InitializeComponent()
        {
            var styles = new ResourceDictionary();
            styles.SetAndLoadSource(
                new Uri("Styles.xaml", UriKind.RelativeOrAbsolute),
                "Views/Admission/Styles.xaml",
                typeof(ApplyAdmissionPage).GetTypeInfo().Assembly,
                null);

            var colorConverter = new BooleanToColorConverter();
            var resources = new ResourceDictionary();
            resources.MergedDictionaries.Add(styles);
            resources.Add("BooleanToColorConverter", new BooleanToColorConverter());
            resources.Add("StringToBooleanConverter", new StringToBooleanConverter());
            resources.Add("ColorConverter", colorConverter);
            Resources = resources;

            SetDynamicResource(BackgroundColorProperty, "Gray-White");
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = new ContactUsViewModel();

            MainStack = new StackLayout { Spacing = 0 };

            BannerImage = new Image
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 200,
                Opacity = 8
            };
            BannerImage.SetDynamicResource(BackgroundColorProperty, "Gray-White");
            MainStack.Children.Add(BannerImage);

            MainFrame = new Frame
            {
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            MainFrame.SetDynamicResource(BackgroundColorProperty, "Gray-White");
            MainFrame.SetDynamicResource(Frame.BorderColorProperty, "Gray-White");

            MainFrameStack = new StackLayout
            {
                Padding = new Thickness(15),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 16
            };

            var titleLabel = new Label
            {
                Margin = new Thickness(0, 16, 0, 16),
                FontFamily = (OnPlatform<string>)GetStaticResource("Montserrat-SemiBold"),
                FontSize = 20,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                LineHeight = Device.RuntimePlatform == Device.Android ? 1.25 : -1,
                Text = "Apply for Admission",
                VerticalTextAlignment = TextAlignment.Center
            };
            titleLabel.SetDynamicResource(Label.TextColorProperty, "Gray-900");
            MainFrameStack.Children.Add(titleLabel);

            ContactNameEntry = new BorderlessEntry();
            MainFrameStack.Children.Add(CreateEntryBorder(ContactNameEntry, "Contact Name"));

            MobileEntry = new BorderlessEntry();
            MainFrameStack.Children.Add(CreateEntryBorder(MobileEntry, "Mobile"));

            PresentClassEntry = new BorderlessEntry();
            MainFrameStack.Children.Add(CreateEntryBorder(PresentClassEntry, "Child Present Class"));

            AdmissionClassEntry = new BorderlessEntry();
            MainFrameStack.Children.Add(CreateEntryBorder(AdmissionClassEntry, "Admission for Class"));

            PresentSchoolPlaceEntry = new BorderlessEntry();
            MainFrameStack.Children.Add(CreateEntryBorder(PresentSchoolPlaceEntry, "Present School & Place"));

            StatePicker = CreatePicker("BranchState", "State", "State");
            StatePicker.SelectionChanged += StatePicker_SelectionChanged;
            MainFrameStack.Children.Add(CreatePickerBorder(StatePicker, colorConverter));

            CurriculumPicker = CreatePicker("Curriculum", "Curriculum", "Curriculum");
            CurriculumPicker.SelectionChanged += CurriculumPicker_SelectionChanged;
            MainFrameStack.Children.Add(CreatePickerBorder(CurriculumPicker, colorConverter));

            BranchPicker = CreatePicker("BranchName", "Branch", "Branch");
            BranchBorder = CreatePickerBorder(BranchPicker, colorConverter);
            MainFrameStack.Children.Add(BranchBorder);

            MessageEntry = new BorderlessEditor
            {
                HeightRequest = 120,
                Placeholder = "Type message if any",
                Margin = Device.RuntimePlatform == Device.iOS
                    ? new Thickness(-5, 0, 5, 0)
                    : new Thickness(0, 0, 5, 0)
            };
            MessageEntry.SetDynamicResource(Editor.PlaceholderColorProperty, "Gray-700");
            MessageEntry.SetDynamicResource(Editor.TextColorProperty, "Gray-900");

            var messageBorder = new SfBorder
            {
                HeightRequest = 120,
                Style = (Style)GetStaticResource("SfBorderStyle"),
                Content = MessageEntry
            };
            MainFrameStack.Children.Add(messageBorder);

            var sendButton = new SfButton
            {
                Style = (Style)GetStaticResource("SfGradientButtonStyle"),
                Text = "SEND"
            };
            sendButton.SetBinding(SfButton.CommandProperty, "SendCommand");
            sendButton.Clicked += SfButton_Clicked;
            MainFrameStack.Children.Add(sendButton);

            MainFrame.Content = MainFrameStack;
            MainStack.Children.Add(MainFrame);

            Content = new ScrollView { Content = MainStack };
        }

        /// <summary>
        /// Sets the shared 40-unit height, placeholder and entry style on the given entry in place.
        /// It then wraps the entry in a styled SfBorder, which is what the form adds.
        /// </summary>
        private SfBorder CreateEntryBorder(BorderlessEntry entry, string placeholder)
        {
            entry.HeightRequest = 40;
            entry.Placeholder = placeholder;
            entry.Style = (Style)GetStaticResource("BorderlessEntryStyle");
            entry.VerticalOptions = LayoutOptions.Center;

            return new SfBorder
            {
                Style = (Style)GetStaticResource("SfBorderStyle"),
                Content = entry
            };
        }

        /// <summary>
        /// The displayed text and SelectedValue both come from the same BranchBO property, so
        /// SelectedValue is a plain string such as a state or curriculum name. SelectedItem is
        /// two-way bound to the binding-context property named by selectedItemPath.
        /// </summary>
        private SfComboBox CreatePicker(string memberPath, string selectedItemPath, string watermark)
        {
            var picker = new SfComboBox
            {
                DisplayMemberPath = memberPath,
                SelectedValuePath = memberPath,
                Style = (Style)GetStaticResource("ComboBoxStyle"),
                Watermark = watermark,
                DropDownButtonSettings = CreateDropDownButtonSettings()
            };
            picker.SetBinding(SfComboBox.SelectedItemProperty, new Binding(selectedItemPath, BindingMode.TwoWay));
            return picker;
        }

        /// <summary>
        /// The border's color follows the picker's focus: IsFocused is passed through the given
        /// color converter with parameter "3".
        /// </summary>
        private SfBorder CreatePickerBorder(SfComboBox picker, IValueConverter colorConverter)
        {
            var border = new SfBorder
            {
                HeightRequest = 40,
                Style = (Style)GetStaticResource("FormBorderStyle"),
                Content = picker
            };
            border.SetBinding(SfBorder.BorderColorProperty,
                new Binding("IsFocused", converter: colorConverter, converterParameter: "3", source: picker));
            return border;
        }

        /// <summary>
        /// Builds a new 30 by 30 drop-down button for each picker, showing a font-icon label, so no
        /// icon view is shared between pickers.
        /// </summary>
        private DropDownButtonSettings CreateDropDownButtonSettings()
        {
            var icon = new Label
            {
                Margin = new Thickness(0),
                FontFamily = (OnPlatform<string>)GetStaticResource("FontIcons"),
                FontSize = 25,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = (string)GetStaticResource("DropDownButtonIcon"),
                VerticalTextAlignment = TextAlignment.Center
            };
            icon.SetDynamicResource(Label.TextColorProperty, "Gray-600");

            return new DropDownButtonSettings
            {
                Width = 30,
                Height = 30,
                View = icon
            };
        }

        /// <summary>
        /// Resolves a key the way a XAML static reference would: the page's resources (including
        /// merged Styles.xaml) first, then the application's. A missing key throws
        /// KeyNotFoundException instead of returning null, so a renamed style fails while the page
        /// is being built.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        /// <summary>
        /// Fills the state picker with the two fixed streams, SCIENCE and COMMERCE, as BranchBO
        /// entries with only BranchState set. StatePicker_SelectionChanged then reads them the same
        /// way it reads server branches.
        /// </summary>
        private async void FillStreams()
        {
            StateList = new List<BranchBO>();
            string[] states = "SCIENCE,COMMERCE".Split(',');
            foreach (var state in states)
            {
                StateList.Add(new BranchBO { BranchState = state });
            }
            List<SfComboBoxItem> stateItems = new List<SfComboBoxItem>();
            foreach (BranchBO branchRec in StateList)
            {
                stateItems.Add(new SfComboBoxItem(branchRec.BranchState, ""));
            }
            StatePicker.DataSource = StateList;
        }

        /// <summary>
        /// Shows a loading overlay while fetching the school's branches and caches any non-null
        /// result in the local database. It then builds the distinct state list for the state
        /// picker.
        /// </summary>
        private async void FillBranches()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.None);
            BranchList = await App.TodoManager.GetBranchListAsync(Constants.SchoolOrgId);
            if (BranchList != null)
            {
                App.Database.Save_Branches(BranchList);
            }
            UserDialogs.Instance.HideLoading();
            // Null and empty results give the same alert and leave the state picker without data,
            // so the send handler later stops at its state check.
            if (BranchList == null)
            {
                await DisplayAlert("Alert", "Branch details not loaded", "OK");
                return;
            }
            else
            if (BranchList.Count() == 0)
            {
                await DisplayAlert("Alert", "Branch details not loaded", "OK");
                return;
            }

            // Keeps the first occurrence of each BranchState in source order. For example,
            // branches in states A, B, A give the list A, B.
            StateList = new List<BranchBO>();
            using (var enumerator = BranchList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var branchRec = enumerator.Current;

                    if (StateList
                        .Where(s => s.BranchState == branchRec.BranchState)
                        .FirstOrDefault() == null)
                    {
                        StateList.Add(new BranchBO { BranchState = branchRec.BranchState });
                    }

                }
            }
            List<SfComboBoxItem> stateItems = new List<SfComboBoxItem>();

            foreach (BranchBO branchRec in StateList)
            {
                stateItems.Add(new SfComboBoxItem(branchRec.BranchState, ""));
            }
            StatePicker.DataSource = StateList;
            // With exactly one state, it is preselected by name, which matches the picker's
            // SelectedValuePath.
            if (StateList.Count == 1)
                StatePicker.SelectedValue = StateList[0].BranchState;
        }

        /// <summary>
        /// Landscape tablets and desktops put the banner and form side by side, with the form half
        /// the width. Portrait and landscape phones use DefaultStyle. This runs on every size
        /// change, and DefaultStyle sets back the orientation, margins, corner radius and shadow.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // A square size is not greater in width, so it takes the default path.
            if (width > height) // Landscape
            {
                if (
                Device.Idiom == TargetIdiom.Tablet ||
                Device.Idiom == TargetIdiom.Desktop
                )
                {
                    frameWidth = width / 2;
                    MainStack.Orientation = StackOrientation.Horizontal;
                    MainFrame.VerticalOptions = LayoutOptions.FillAndExpand;
                    MainFrame.Margin = new Thickness(0);
                    MainFrame.CornerRadius = 0;
                    MainFrame.HasShadow = false;
                    MainFrameStack.VerticalOptions = LayoutOptions.StartAndExpand;
                    if (frameWidth > 0)
                        MainFrame.WidthRequest = frameWidth;
                }
                else
                    DefaultStyle(height);
            }
            else
                DefaultStyle(height);
        }

        /// <summary>
        /// On tablets, the frame height is half the page height (a 1000-high page gives 500), with
        /// square corners, no shadow and side margins on the inner stack. On phones, a -50 top
        /// margin pulls the frame up over the banner, with rounded corners and a shadow.
        /// </summary>
        private void DefaultStyle(double height)
        {
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                MainFrame.HeightRequest = height / 2;
                MainStack.Orientation = StackOrientation.Vertical;
                MainFrame.VerticalOptions = LayoutOptions.End;
                MainFrame.Margin = new Thickness(0);
                MainFrame.CornerRadius = 0;
                MainFrame.HasShadow = false;
                MainFrameStack.VerticalOptions = LayoutOptions.StartAndExpand;
                MainFrameStack.Margin = new Thickness(20, 0, 20, 0);
            }
            else
            {
                MainStack.Orientation = StackOrientation.Vertical;
                MainFrame.VerticalOptions = LayoutOptions.End;
                MainFrame.Margin = new Thickness(15, -50, 15, 15);
                MainFrameStack.VerticalOptions = LayoutOptions.EndAndExpand;
                MainFrame.CornerRadius = 5;
                MainFrame.HasShadow = true;
                MainFrameStack.Margin = new Thickness(0);
            }
        }

        /// <summary>
        /// Checks the fields in on-screen order and stops at the first one that is missing, showing
        /// one alert. Null and empty text are checked separately but give the same message, and
        /// whitespace-only text passes. For SchoolOrgId 70 the messages use the relabelled names.
        /// </summary>
        async void SfButton_Clicked(object sender, EventArgs e)
        {
            if (ContactNameEntry.Text == null)
            {
                if (Constants.SchoolOrgId == 70)
                    await DisplayAlert("", "Student Name not entered", "OK");
                else 
                    await DisplayAlert("", "Contact Name not entered", "OK");
                return;
            }
            if (ContactNameEntry.Text == "")
            {
                if (Constants.SchoolOrgId == 70)
                    await DisplayAlert("", "Student Name not entered", "OK");
                else
                    await DisplayAlert("", "Contact Name not entered", "OK");
                return;
            }
            if (MobileEntry.Text == null)
            {
                await DisplayAlert("", "Mobile Number not entered", "OK");
                return;
            }
            if (MobileEntry.Text == "")
            {
                await DisplayAlert("", "Mobile Number not entered", "OK");
                return;
            }
            if (PresentClassEntry.Text == null)
            {
                if (Constants.SchoolOrgId == 70)
                    await DisplayAlert("", "Father/Mother Name not entered", "OK");
                else
                    await DisplayAlert("", "Present Class not entered", "OK");
                return;
            }
            if (PresentClassEntry.Text == "")
            {
                if (Constants.SchoolOrgId == 70)
                    await DisplayAlert("", "Father/Mother Name not entered", "OK");
                else
                    await DisplayAlert("", "Present Class not entered", "OK");
                return;
            }
            if (AdmissionClassEntry.Text == null)
            {
                if (Constants.SchoolOrgId == 70)
                    await DisplayAlert("", "SSLC HT No. not entered", "OK");
                else
                    await DisplayAlert("", "Admission Class not entered", "OK");
                return;
            }
            if (AdmissionClassEntry.Text == "")
            {
                if (Constants.SchoolOrgId == 70)
                    await DisplayAlert("", "SSLC HT No. not entered", "OK");
                else
                    await DisplayAlert("", "Admission Class not entered", "OK");
                return;
            }
            if (PresentSchoolPlaceEntry.Text == null)
            {
                await DisplayAlert("", "Present School & Place not entered", "OK");
                return;
            }
            if (PresentSchoolPlaceEntry.Text == "")
            {
                await DisplayAlert("", "Present School & Place not entered", "OK");
                return;
            }
            // A picker counts as unset when SelectedIndex is -1, the value the selection handlers
            // reset it to when a list has several entries.
            if (StatePicker.SelectedIndex == -1)
            {
                if (Constants.SchoolOrgId == 70)
                    await DisplayAlert("", "Stream not entered", "OK");
                else
                    await DisplayAlert("", "State not selected", "OK");
                return;
            }
            if (CurriculumPicker.SelectedIndex == -1)
            {
                if (Constants.SchoolOrgId == 70)
                    await DisplayAlert("", "Combination not entered", "OK");
                else
                    await DisplayAlert("", "Curriculum not selected", "OK");
                return;
            }
            // Branch is required only when its picker is shown, that is, when SchoolOrgId is not
            // 70.
            if(Constants.SchoolOrgId != 70)
            {
                if (BranchPicker.SelectedIndex == -1)
                {
                    await DisplayAlert("", "Branch not selected", "OK");
                    return;
                }
            }
            // Connectivity is checked after the field checks, so an offline user still sees field
            // alerts first.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            string contactName = ContactNameEntry.Text;
            string mobile = MobileEntry.Text;
            string presentClass = PresentClassEntry.Text;
            string admissionClass = AdmissionClassEntry.Text;
            string presentSchoolPlace = PresentSchoolPlaceEntry.Text;
            string message = MessageEntry.Text;
            if (message == null) message = "";
            // SelectedValue holds the BranchState or Curriculum string because of the
            // SelectedValuePath set in CreatePicker. The checks above have required a selected
            // index.
            string state = StatePicker.SelectedValue.ToString();
            string curriculum = CurriculumPicker.SelectedValue.ToString();
            // In SchoolOrgId 70 mode the branch stays empty.
            string branch = "";
            if (Constants.SchoolOrgId != 70)
                 branch = BranchPicker.SelectedValue.ToString();
            if (branch == null) branch = "";
            if (curriculum == null) curriculum = "";
            if (state == null) state = "";

            // In SchoolOrgId 70 mode, ContactName, PresentClass and AdmissionClass carry the
            // relabelled values, such as the student name and SSLC HT No.
            ApplyAdm admRec = new ApplyAdm();
            admRec.SchoolId = Constants.SchoolOrgId;
            admRec.ContactName = contactName;
            admRec.Mobile = mobile;
            admRec.PresentClass = presentClass;
            admRec.AdmissionClass = admissionClass;
            admRec.PresentSchool = presentSchoolPlace;
            admRec.Branch = branch;
            admRec.State = state;
            admRec.Curriculum = curriculum;
            admRec.Message = message;

            UserDialogs.Instance.ShowLoading("Loading", MaskType.None);
            // The returned record replaces admRec; its result is compared with "success", and any
            // other value is shown to the user as the message.
            admRec = await App.TodoManager.SaveApplyAdmissionAsync(admRec);
            UserDialogs.Instance.HideLoading();
            // On UWP the alert comes from UserDialogs instead of the page's DisplayAlert. On
            // success only the text fields are cleared; the picker selections stay.
            if (admRec.result == "success")
            {
                if (App.DisplaySettings.GetDevice() == "UWP")
                    UserDialogs.Instance.Alert("Admission information successfully sent.", "", "Ok");
                else
                    await DisplayAlert("", "Admission information successfully sent.", "OK");
                ContactNameEntry.Text = "";
                MobileEntry.Text = "";
                PresentClassEntry.Text = "";
                AdmissionClassEntry.Text = "";
                PresentSchoolPlaceEntry.Text = "";
                MessageEntry.Text = "";
            }
            else
               if (App.DisplaySettings.GetDevice() == "UWP")
                UserDialogs.Instance.Alert(admRec.result, "", "Ok");
            else
                await DisplayAlert("", admRec.result, "OK");
        }

        /// <summary>
        /// Rebuilds the curriculum list for the chosen state and ignores a null value. In
        /// SchoolOrgId 70 mode the lists are fixed per stream: SCIENCE gives PCMB and PCMCs, and
        /// COMMERCE gives three combinations. Otherwise the list is the distinct Curriculum values
        /// among BranchList records in the chosen BranchState, in first-occurrence order.
        /// </summary>
        private void StatePicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            if (e.Value != null)
            {
                if(Constants.SchoolOrgId == 70)
                {
                    string strCurriculums = "";
                    // A value matching neither stream leaves the string empty, and Split then
                    // gives a single empty entry.
                    if ((e.Value as BranchBO).BranchState == "SCIENCE")
                        strCurriculums = "PCMB,PCMCs";
                    else
                     if ((e.Value as BranchBO).BranchState == "COMMERCE")
                        strCurriculums = "EBACs,ABMS(Stat),HEBA";
                    List<BranchBO> CurriculumList = new List<BranchBO>();
                    string[] Curriculums = strCurriculums.Split(',');
                    foreach (var curriculum in Curriculums)
                    {
                        CurriculumList.Add(new BranchBO { Curriculum = curriculum });
                    }
                    List<SfComboBoxItem> curriculumItems = new List<SfComboBoxItem>();
                    foreach (BranchBO branchRec in CurriculumList)
                    {
                        curriculumItems.Add(new SfComboBoxItem(branchRec.Curriculum, ""));
                    }
                    CurriculumPicker.ItemsSource = null;
                    BranchPicker.ItemsSource = null;
                    CurriculumPicker.DataSource = CurriculumList;
                    // A single entry is selected automatically. Otherwise the selection is reset
                    // to index -1 and the watermark text restored, so the send check sees no
                    // combination until the user picks one.
                    if (curriculumItems.Count == 1)
                        CurriculumPicker.SelectedValue = CurriculumList[0].Curriculum;
                    else
                    {
                        CurriculumPicker.SelectedValue = null;
                        CurriculumPicker.SelectedIndex = -1;
                        CurriculumPicker.Watermark = "Combination";
                        CurriculumPicker.Text = "Combination";
                    }
                }
                else
                {
                    List<BranchBO> CurriculumList = new List<BranchBO>();
                    {
                        // Records are matched by comparing their BranchState with the selected
                        // entry's BranchState.
                        foreach (BranchBO branchRec in BranchList.Where(b => b.BranchState == (e.Value as BranchBO).BranchState))
                        {
                            if (CurriculumList
                                .Where(s => s.Curriculum == branchRec.Curriculum)
                                .FirstOrDefault() == null)
                            {
                                CurriculumList.Add(new BranchBO { Curriculum = branchRec.Curriculum });
                            }
                        }
                        List<SfComboBoxItem> curriculumItems = new List<SfComboBoxItem>();
                        foreach (BranchBO branchRec in CurriculumList)
                        {
                            curriculumItems.Add(new SfComboBoxItem(branchRec.Curriculum, ""));
                        }
                        CurriculumPicker.ItemsSource = null;
                        BranchPicker.ItemsSource = null;
                        CurriculumPicker.DataSource = CurriculumList;
                        // As in the fixed-list branch, one curriculum is selected automatically
                        // and several clear the selection back to index -1.
                        if (curriculumItems.Count == 1)
                            CurriculumPicker.SelectedValue = CurriculumList[0].Curriculum;
                        else
                        {
                            CurriculumPicker.SelectedValue = null;
                            CurriculumPicker.SelectedIndex = -1;
                            CurriculumPicker.Watermark = "Curriculum";
                            CurriculumPicker.Text = "Curriculum";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing for SchoolOrgId 70, where the branch picker is hidden. Otherwise it lists
        /// the BranchList records matching both the state picker's current SelectedValue and the
        /// chosen curriculum. With exactly one match, that branch's name is selected.
        /// </summary>
        private void CurriculumPicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            if(Constants.SchoolOrgId == 70)
                return;
            if (e.Value != null)
            {
                string selectedBranch = "";
                List<SfComboBoxItem> branchItems = new List<SfComboBoxItem>();
                foreach (BranchBO branchRec in BranchList.Where(b => b.BranchState == StatePicker.SelectedValue.ToString() && b.Curriculum == (e.Value as BranchBO).Curriculum))
                {
                    branchItems.Add(new SfComboBoxItem(branchRec.BranchName, ""));
                    // Ends as the last match's name, which is used only when there is exactly one
                    // match.
                    selectedBranch = branchRec.BranchName;
                }
                // The same filter is applied again to give the picker the full records, whose
                // BranchName supplies both the display text and SelectedValue.
                BranchPicker.DataSource = BranchList.Where(b => b.BranchState == StatePicker.SelectedValue.ToString()
                    && b.Curriculum == (e.Value as BranchBO).Curriculum).ToList();
                // Several matches clear the selection back to index -1 with the Branch watermark,
                // so the send check requires the user to choose one.
                if (branchItems.Count == 1)
                    BranchPicker.SelectedValue = selectedBranch;
                else
                {
                    BranchPicker.SelectedValue = null;
                    BranchPicker.SelectedIndex = -1;
                    BranchPicker.Watermark = "Branch";
                    BranchPicker.Text = "Branch";

                }
            }
        }
    }
}
