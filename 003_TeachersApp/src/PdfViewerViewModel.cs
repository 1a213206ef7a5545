/*
 * Downloads a PDF from Constants.PdfUrl into memory as soon as the view model is built and exposes
 * it as a stream property that raises change notification, so a bound viewer picks the document up
 * once it arrives.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace TeachersApp
{
    public class PdfViewerViewModel : BaseViewModel
    {
        Stream pdfDocumentStream;

        public PdfViewerViewModel()
        {
            // ToLower makes the "http" check case-insensitive and also admits https; any other
            // value leaves the stream null.
            if (Constants.PdfUrl != null && Constants.PdfUrl.ToLower().StartsWith("http"))
            {
                // The task is discarded, so the constructor returns before the download ends and
                // any exception stays inside that task.
                _ = LoadDocumentAsync(Constants.PdfUrl);
            }
        }

        public Stream PdfDocumentStream
        {
            get { return pdfDocumentStream; }
            set { pdfDocumentStream = value; RaisePropertyChanged(); }
        }

        async Task LoadDocumentAsync(string url)
        {
            using (var httpClient = new HttpClient())
            {
                var response = await httpClient.GetAsync(url);
                // Only a 302 is followed, once and by hand; every other status reads its body as
                // the document.
                if (response.StatusCode == HttpStatusCode.Found)
                {
                    response = await httpClient.GetAsync(response.Headers.Location.AbsoluteUri);
                }
                // The whole body is buffered before assignment, so the setter fires once with a
                // complete stream.
                var stream = new MemoryStream(await response.Content.ReadAsByteArrayAsync());
                PdfDocumentStream = stream;
            }
        }
    }
}
