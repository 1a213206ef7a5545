/*
 * Shows a school communication PDF in an embedded viewer: when the page appears it loads the
 * document named by Constants.PdfUrl, then disables the viewer toolbar and turns on text selection
 * with its context menu. The busy indicator is cleared only when the viewer raises its
 * DocumentLoaded event.
 */
using Syncfusion.SfNavigationDrawer.XForms;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using TeachersApp;
using Xamarin.Forms;

namespace TeachersApp
{
    public partial class CommunicationPdfPage : ContentPage
    {
        private string _pdfFile;
        public CommunicationPdfPage(string pdfFile)
        {
            InitializeComponent();
            Title = Constants.SchoolName;
            TitleLabel.Text = Constants.SchoolName;
            _pdfFile = pdfFile;
        }
        protected async override void OnAppearing()
        {
            try
            {
                // A non-http PdfUrl is loaded from the local Documents folder, a remote one is
                // downloaded.
                if (!Constants.PdfUrl.ToLower().StartsWith("http"))
                {
                    // Keeps only the text after the last '/', so "files/notice.pdf" gives
                    // "notice.pdf"; with no '/', LastIndexOf returns -1, the start index becomes 0
                    // and the whole string is used.
                    string pdfFileName = Constants.PdfUrl.Substring(Constants.PdfUrl.LastIndexOf('/')+1);
                    Stream stream = DependencyService.Get<IPicture_Details>().GetFileStream("Documents", pdfFileName);
                    pdfViewerControl.LoadDocument(stream);
                }
                else
                {
                    pdfViewerControl.LoadDocument(await DownloadPdfStream(Constants.PdfUrl));
                }
            }
            catch (Exception)
            {

            }
            // These settings sit after the try/catch, so they are applied whether or not loading
            // succeeded.
            pdfViewerControl.Toolbar.Enabled = false;
            pdfViewerControl.IsTextSelectionEnabled = true;
            pdfViewerControl.TextSelectionSettings.ShowContextMenu = true;
        }

        private async Task<Stream> DownloadPdfStream(string URL)
        {
            HttpClient httpClient = new HttpClient();
            HttpResponseMessage response;
             response = await httpClient.GetAsync(URL);
            // Only one 302 Found redirect is followed, to the Location header's absolute URI; any
            // other status returns its body as the stream.
            if (response.StatusCode == HttpStatusCode.Found)
            {
                response = await httpClient.GetAsync(response.Headers.Location.AbsoluteUri);
            }
            return await response.Content.ReadAsStreamAsync();
        }

        private void pdfViewerControl_DocumentLoaded(object sender, System.EventArgs args)
        {
            busyindicator.IsBusy = false;
        }
        private void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }
        void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // On each size change the safe-area spacer takes the stored height, but only while the
            // setting is enabled.
            if (AppSettings.Instance.IsSafeAreaEnabled)
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
        }

    }
}
