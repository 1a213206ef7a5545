/*
 * Shows a school page in a web view, titled by the page key in Constants.NoSignInPage. The
 * constructor picks the title, then starts FillData, which fetches the page content for the
 * school's org id and that key. When the reply carries the URL` marker, FillData loads the rest of
 * the reply as the web view's address.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Octane.Xamarin.Forms.VideoPlayer;
using Newtonsoft.Json;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebPreviewPage : ContentPage
    {
        public WebPreviewPage()
        {
            InitializeComponent();

            // Each known key maps to a display title; any other key falls back to the school name.
            if (Constants.NoSignInPage == "BookList")
            {
                this.Title = "Book List";
            }
            else if (Constants.NoSignInPage == "Syllabus")
            {
                this.Title = "Syllabus";
            }
            else if (Constants.NoSignInPage == "NewsEvents")
            {
                this.Title = "News & Events";
            }
            else if (Constants.NoSignInPage == "FeedBack")
            {
                this.Title = "Feed Back";
            }
            else if (Constants.NoSignInPage == "Schedule")
            {
                this.Title = "Schedule";
            }
            else if (Constants.NoSignInPage == "TimeTable")
            {
                this.Title = "TimeTable";
            }
            else if (Constants.NoSignInPage == "OnlineClasses")
            {
                this.Title = "Online Classes";
            }
            else if (Constants.NoSignInPage == "CurrentAffairs")
            {
                this.Title = "Current Affairs";
            }
            else if (Constants.NoSignInPage == "Gallery")
            {
                this.Title = "Gallery";
            }
            else if (Constants.NoSignInPage == "Blog")
            {
                this.Title = "Blog";
            }
            else if (Constants.NoSignInPage == "DailyNews")
            {
                this.Title = "Daily News";
            }
            else
            {
                this.Title = Constants.SchoolName;
            }

            // FillData is async void, so the constructor returns before the reply arrives and the
            // web view fills in later.
            FillData();
        }

        async void FillData()
        {
            string str = await App.TodoManager.GetBookListAsync(Constants.SchoolOrgId, Constants.NoSignInPage);
            // With the next line, this strips every double quote and any existing tilde, e.g.
            // "URL`page" in quotes becomes URL`page.
            str = str.Replace('"', '~');
            str = str.Replace("~", "");
            // Replies without the marker leave the web view unchanged.
            if (str.StartsWith("URL`"))
            {
                // Replace removes every URL` occurrence, not only the prefix.
                str = str.Replace("URL`", "");
                PreviewWebView.Source = str;
            }
        }
    }
}
