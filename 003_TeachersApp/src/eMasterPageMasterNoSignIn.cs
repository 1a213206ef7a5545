/*
 * Builds the menu pane for users who are not signed in: a list of menu entries bound through a
 * nested view model, and a tappable profile image that opens the student profile page. The
 * ListView property hands the XAML list to the owning page so it can react to selections using
 * each entry's Id and TargetType.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class eMasterPageMasterNoSignIn : ContentPage
	{
		/// <summary>
		/// Gives the owning page the XAML list so it can handle item selection.
		/// </summary>
		public ListView ListView { get { return ListViewMenuItems; } }

        public eMasterPageMasterNoSignIn()
        {
            InitializeComponent();

            // Set after InitializeComponent, so the XAML bindings to MenuItems resolve against
            // this view model.
            BindingContext = new eMasterPageMasterViewModel();
            var tap_Image = new TapGestureRecognizer();
            tap_Image.Tapped += (object sender, EventArgs e) =>
            {
                // Each branch that calls NavigateTo casts the app's MainPage to eMasterPage, and
                // the cast throws if MainPage is some other page type.
                if (App.DisplaySettings.GetDevice() == "Android")
                {
                    // Takes the major version from the version string, e.g. "4.4.2" gives 4, so
                    // such a device pushes onto this page's own stack instead; a non-numeric first
                    // part makes Convert throw.
                    if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
                    {
                        ((eMasterPage)Xamarin.Forms.Application.Current.MainPage).NavigateTo(new StudentProfilePage());
                    }
                    else
                    {
                        Navigation.PushAsync(new StudentProfilePage());
                    }
                }
                else 
                {
                    ((eMasterPage)Xamarin.Forms.Application.Current.MainPage).NavigateTo(new StudentProfilePage());
                }
                
            };
            profileImage.GestureRecognizers.Add(tap_Image);
        }
		class eMasterPageMasterViewModel : INotifyPropertyChanged
		{
			
			/// <summary>
			/// Filled once in the constructor and never replaced.
			/// </summary>
			public ObservableCollection<eMasterPageMenuItem> MenuItems { get; }

			public eMasterPageMasterViewModel()
			{
                MenuItems = new ObservableCollection<eMasterPageMenuItem>();
                MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "Home", Icon = "icon.png", TargetType = typeof(HomePageNoSignInPage) });
                // Most entries share WebPreviewPage as TargetType, so only their Id, Title and
                // Icon tell them apart.
                MenuItems.Add(new eMasterPageMenuItem { Id = -101, Title = "Website", Icon = "homework_c.png", TargetType = typeof(WebPreviewPage) });
                MenuItems.Add(new eMasterPageMenuItem { Id = -103, Title = "Video Gallery", Icon = "photogallery_c.png", TargetType = typeof(WebPreviewPage) });
                MenuItems.Add(new eMasterPageMenuItem { Id = -102, Title = "Book List", Icon = "Messages_c.png", TargetType = typeof(WebPreviewPage) });
                MenuItems.Add(new eMasterPageMenuItem { Id = 10, Title = "Syllabus", Icon = "applyLeave_c.png", TargetType = typeof(WebPreviewPage) });
                MenuItems.Add(new eMasterPageMenuItem { Id = 1, Title = "News & Events", Icon = "examSchedule_c.png", TargetType =  typeof(WebPreviewPage) });
                
                MenuItems.Add(new eMasterPageMenuItem { Id = 2, Title = "Feed Back", Icon = "feeDue_c.png", TargetType = typeof(WebPreviewPage) });


            }

			public event PropertyChangedEventHandler PropertyChanged;
			void OnPropertyChanged([CallerMemberName] string propertyName = "")
			{
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}
	}
}
