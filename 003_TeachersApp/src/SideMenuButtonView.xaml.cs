/*
 * A content view whose button click toggles the assigned navigation drawer open or shut.
 */
using System;
using Syncfusion.SfNavigationDrawer.XForms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
namespace TeachersApp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SideMenuButtonView : ContentView
	{
		public SfNavigationDrawer NavigationDrawer { get; set; }
		public SideMenuButtonView ()
		{
			InitializeComponent ();
		}

		void hamburgerButton_Clicked(object sender, System.EventArgs e)
		{
			// Clicks are ignored until a drawer is assigned.
			if(NavigationDrawer!=null)
			{
				NavigationDrawer.ToggleDrawer();
			}
		}
	}
}
