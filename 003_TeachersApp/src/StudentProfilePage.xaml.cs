using Acr.UserDialogs;
using Plugin.Media;
using System;
using System.Collections.Generic;
using System.IO;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Cards;
using TeachersApp.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentProfilePage : ContentPage
    {
        public StudentProfilePage()
        {
            InitializeComponent();
            // The list view calls LoadDataTemplate to build each row's card; the template is in
            // place before GetProfile supplies the items.
            ProfileListView.ItemTemplate = new DataTemplate(LoadDataTemplate);

            if (Constants.UserInfo.IsTeacher)
            {
                TitleLabel.Text = "Employee Profile";
            }
            else
            {
                TitleLabel.Text = "Student Profile";
            }
           
            menuListview.NavigationDrawer = navigationDrawer;

           // Runs after InitializeComponent, because it writes to the named labels and list that
           // the XAML creates.
           GetProfile();

        }



       private void GetProfile()
       {

            StudentNameLabel.Text = Constants.UserInfo.StudentName;
            ProfileImage.Source = Constants.UserInfo.PhotoPath;

            // Teachers get class, section and roll number blanked, with their titles and both
            // separators hidden. Students get the three values from UserInfo and keep the titles
            // as the XAML sets them.
            if (Constants.UserInfo.IsTeacher)
            {
                ClassLabel.Text = "";
                SectionLabel.Text = "";
                RollNoLabel.Text = "";

                ClassTitleLabel.IsVisible = false;
                SectionTitleLabel.IsVisible = false;
                RollNoTitleLabel.IsVisible = false;

                Seperator1.IsVisible = false;
                Seperator2.IsVisible = false;

            }
            else
            {
                ClassLabel.Text = Constants.UserInfo.Class;
                SectionLabel.Text = Constants.UserInfo.Section;
                RollNoLabel.Text = Constants.UserInfo.RollNo;

            }


            // Rows appear in the order they are added. ID, gender and DOB are always present; each
            // later field is added only when it is not the empty string. A null field is not equal
            // to "", so it still gets a row, with empty text.
            List<Profile> profileList = new List<Profile>();


                if (Constants.UserInfo.IsTeacher)
                {
                    // Teachers see the same AdmissionNo field, but under an "Employee: " label.
                    profileList.Add(new Profile
                    {
                        Name = "Employee: ",
                        Text = Constants.UserInfo.AdmissionNo,
                        ImagePath = "AdmissionNo.png"
                    });
                }
                else
                {
                    profileList.Add(new Profile
                    {
                        Name = "Admn. No: ",
                        Text = Constants.UserInfo.AdmissionNo,
                        ImagePath = "AdmissionNo.png"
                    });
                }
                

                // The mapping writes back into the shared UserInfo, so "M" becomes "Male" for the
                // rest of the session. On the next visit the value is already "Male" and passes
                // through unchanged. Any other code, such as "O", is shown as is.
                if (Constants.UserInfo.Gender == "M")
                {
                    Constants.UserInfo.Gender = "Male";
                }
                else if (Constants.UserInfo.Gender == "F")
                {
                    Constants.UserInfo.Gender = "Female";
                }

                profileList.Add(new Profile
                {
                    Name = "Gender ",
                    Text = Constants.UserInfo.Gender,
                    ImagePath = "Gender.png"
                });

                profileList.Add(new Profile
                {
                    Name = "DOB ",
                    Text = Constants.UserInfo.DOB,
                    ImagePath = "DOB.png"
                });

                if (Constants.UserInfo.MobileNo != "")
                {
                    profileList.Add(new Profile
                    {
                        Name = "Mobile ",
                        Text = Constants.UserInfo.MobileNo,
                        ImagePath = "Mobile.png"
                    });
                }

                if (Constants.UserInfo.FatherName != "")
                {
                    profileList.Add(new Profile
                    {
                        Name = "Father ",
                        Text = Constants.UserInfo.FatherName,
                        ImagePath = "Father.png"
                    });
                }

                if (Constants.UserInfo.MotherName != "")
                {
                    profileList.Add(new Profile
                    {
                        Name = "Mother ",
                        Text = Constants.UserInfo.MotherName,
                        ImagePath = "Mother.png"
                    });
                }

                if (Constants.UserInfo.HNo != "")
                {
                    profileList.Add(new Profile
                    {
                        Name = "D.No ",
                        Text = Constants.UserInfo.HNo,
                        ImagePath = "doorno.png"
                    });
                }

                if (Constants.UserInfo.Street != "")
                {
                    profileList.Add(new Profile
                    {
                        Name = "Street ",
                        Text = Constants.UserInfo.Street,
                        ImagePath = "street.png"
                    });
                }

                if (Constants.UserInfo.City != "")
                {
                    profileList.Add(new Profile
                    {
                        Name = "City ",
                        Text = Constants.UserInfo.City,
                        ImagePath = "City.png"
                    });
                }

                if (Constants.UserInfo.State != "")
                {
                    profileList.Add(new Profile
                    {
                        Name = "State ",
                        Text = Constants.UserInfo.State,
                        ImagePath = "State.png"
                    });
                }

                if (Constants.UserInfo.PinCode != "")
                {
                    profileList.Add(new Profile
                    {
                        Name = "Pincode ",
                        Text = Constants.UserInfo.PinCode,
                        ImagePath = "PinCode.png"
                    });
                }




                // Assigning a new List replaces any earlier items. List<T> raises no change
                // notifications, so later edits to profileList would not reach the view.
                this.ProfileListView.ItemsSource = profileList;

          
        }

        private void BackButtonPressed(object sender, EventArgs e)
        {
            // Pops this page with animation; the returned task is not awaited.
            this.Navigation.PopAsync(true);
        }



        /// <summary>
        /// The handler is async void, so every failure is handled in the catch below, which hides
        /// the loading dialog and shows the exception message.
        /// </summary>
        private async void EditPhotoButton_Clicked(object sender, EventArgs e)
        {
            try
            {

                await CrossMedia.Current.Initialize();

                // Without a usable camera the user is alerted and the handler stops before the
                // picker opens.
                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                {

                    await DisplayAlert("No Camera", ":( No camera available.", "OK");
                    return;
                }

                // The picked photo is resized to the plugin's medium size and compressed at
                // quality 90 before its bytes are read.
                var file = await CrossMedia.Current.PickPhotoAsync( new Plugin.Media.Abstractions.PickMediaOptions
                                     {
                                         PhotoSize = Plugin.Media.Abstractions.PhotoSize.Medium,
                                         CompressionQuality = 90
                                     }
                                    );


                // A null file means the picker was cancelled: nothing is uploaded and the image
                // stays as it is.
                if (file == null)
                    return;


                // The whole image is copied into memory because the upload model carries it as a
                // byte array.
                var memStream = new MemoryStream();
                file.GetStream().CopyTo(memStream);
                var body = memStream.ToArray();


                // The loading overlay appears only after the picker closes and the file is read,
                // so it covers just the upload.
                UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);


                StudentPhoto studentPhoto = new StudentPhoto();

                studentPhoto.StudentId = Constants.UserInfo.StudentId;
                studentPhoto.OrgId = Constants.UserInfo.SchoolId;
                studentPhoto.fileBytes = body;
                // Path.GetExtension keeps the leading dot, for example ".jpg" for "img_01.jpg",
                // and gives an empty string when the path has none.
                studentPhoto.Extension = Path.GetExtension(file.Path);

                // This branch tests IsStudent while the title tests IsTeacher. Anyone whose
                // IsStudent is false is sent as "Teacher".
                if (Constants.UserInfo.IsStudent)
                {
                    studentPhoto.PType = "Student";
                }
                else
                {
                    studentPhoto.PType = "Teacher";
                }
                

                Response response = await App.TodoManager.SaveStudentPhotoAsync(studentPhoto);

                // Only the exact string "success" updates the picture. Any other result leaves the
                // old photo and shows no message. UserInfo.PhotoPath is not changed here.
                if (response.result == "success")
                {
                    // Forms calls this factory when it loads the image, so the source reads the
                    // picked file through the MediaFile stream and not the byte array already
                    // uploaded.
                    ProfileImage.Source = ImageSource.FromStream(() =>
                    {
                        return file.GetStream();

                    });

                }

                UserDialogs.Instance.HideLoading();

               
            }
            catch(Exception ex)
            {
                // Hides the overlay here too, because the exception may have been raised after
                // ShowLoading.
                UserDialogs.Instance.HideLoading();
                await DisplayAlert("Error",ex.Message, "OK");
            }
        }

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {

            // Runs on every size change, such as a rotation. The spacer height is set only when
            // safe-area handling is enabled; otherwise it keeps its XAML value.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                this.iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }

        /// <summary>
        /// Builds one card per Profile. Text sits in row 0 (Auto height) because no row is set for
        /// it, and Name sits below in row 1 (star) at size 12. The icon spans both rows and is
        /// aligned to the end. Cards are 343 wide on phones and 736 on every other idiom.
        /// </summary>
        object LoadDataTemplate()
        {
            Label textLabel = new Label
            {
                Style = (Style)Application.Current.Resources["ProfileLabelStyle"],
            };
            textLabel.SetBinding(Label.TextProperty, "Text");

            Label nameLabel = new Label
            {
                FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("12"),
                Style = (Style)Application.Current.Resources["ProfileLabelStyle"],
                HeightRequest = 18,
            };
            Grid.SetRow(nameLabel, 1);
            // Dynamic resources are looked up by key in the application resources and update the
            // label if those entries are replaced.
            nameLabel.SetDynamicResource(Label.FontFamilyProperty, "Montserrat-Medium");
            nameLabel.SetDynamicResource(Label.TextColorProperty, "Gray-700");
            nameLabel.SetBinding(Label.TextProperty, "Name");

            Image image = new Image
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 32,
                HeightRequest = 31,
            };
            Grid.SetRowSpan(image, 2);
            // ImagePath holds a bare file name such as "Gender.png", which the Image resolves as a
            // file image source.
            image.SetBinding(Image.SourceProperty, "ImagePath");

            SfCardView sfCardView = new SfCardView
            {
                WidthRequest = new OnIdiom<double> { Phone = 343, Default = 736 },
                CornerRadius = new Thickness(4),
                BorderWidth = 0,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HasShadow = true,
                Content =
                    new Grid
                    {
                        RowSpacing = 0,
                        Padding = 16,
                        RowDefinitions =
                        {
                            new RowDefinition {Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto")},
                            new RowDefinition {Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*")},
                        },
                        Children =
                        {
                            textLabel,
                            nameLabel,
                            image
                        }
                    }
            };
            // The background is set as a dynamic resource so that a replaced "Gray-White" entry
            // recolours existing cards.
            sfCardView.SetDynamicResource(SfCardView.BackgroundColorProperty, "Gray-White");
            return sfCardView;
        }
    }


}
