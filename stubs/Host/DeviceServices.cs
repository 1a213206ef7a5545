// Stand-in for the services the app's Android head registers: SQLite file, display settings, push token, dialogs, files, photo and document viewers, photo gallery, the UPI payment apps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.Media;
using SQLite;
using TeachersApp;
using TeachersApp.Models;
using Xamarin.Forms;

namespace Host
{
    class SQLiteFile : ISQLite
    {
        readonly string folder;

        public SQLiteFile(string folder)
        {
            this.folder = folder;
        }

        public SQLiteConnection GetConnection() => new SQLiteConnection(Path.Combine(folder, "TodoSQLite.db3"));
    }

    class PhoneDisplaySettings : IDisplaySettings
    {
        public double GetHeight() => 640;

        public double GetWidth() => 360;

        public string GetAppVersion() => "1.0";

        public string GetVersion() => "9";

        public string GetModel() => Environment.MachineName;

        public string GetDevice() => "Android";

        public double PlayStoreVersion() => 0;
    }

    class PushToken : INotification
    {
        readonly string file;

        public PushToken(string folder)
        {
            file = Path.Combine(folder, "push-token.txt");
        }

        public string GetToken()
        {
            if (!File.Exists(file))
            {
                File.WriteAllText(file, Guid.NewGuid().ToString("N"));
            }
            return File.ReadAllText(file);
        }
    }

    class ConsoleDialogs : IUserDialogs
    {
        readonly TextWriter output;

        public ConsoleDialogs(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>
        /// Acr shows a progress dialog here, while this stub only writes the title out.
        /// </summary>
        public void ShowLoading(string title = null, MaskType? maskType = null) => output.WriteLine("[loading] " + title);

        /// <summary>
        /// Empty in this stub, while Acr's HideLoading dismisses the loading dialog.
        /// </summary>
        public void HideLoading()
        {
        }

        /// <summary>
        /// Acr shows an alert dialog, while this stub only writes the alert out.
        /// </summary>
        public void Alert(string message, string title = null, string okText = null) => output.WriteLine($"[alert] {title} | {message} | [{okText ?? "OK"}]");

        public IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            if (show)
            {
                ShowLoading(title, maskType);
            }
            return new Hide();
        }

        class Hide : IDisposable
        {
            /// <summary>
            /// Disposing does nothing here, while the dialog returned by Acr's Loading hides when
            /// disposed.
            /// </summary>
            public void Dispose()
            {
            }
        }
    }

    class PhoneFiles : IPicture_Details
    {
        readonly string folder;

        public PhoneFiles(string folder)
        {
            this.folder = folder;
        }

        string PathOf(string fileType, string fileName) => Path.Combine(folder, fileType, Path.GetFileName(fileName));

        public string FileExistsToDisk(string fileType, string fileName) => File.Exists(PathOf(fileType, fileName)) ? PathOf(fileType, fileName) : "";

        public Stream GetFileStream(string fileType, string fileName) => File.OpenRead(PathOf(fileType, fileName));

        public string SaveFileToDisk(byte[] data, string extension, string fileType, string fileName)
        {
            Directory.CreateDirectory(Path.Combine(folder, fileType));
            File.WriteAllBytes(PathOf(fileType, fileName), data);
            return PathOf(fileType, fileName);
        }
    }

    class PhoneViewers : INativePages, IDocumentView
    {
        readonly TextWriter output;

        public PhoneViewers(TextWriter output)
        {
            this.output = output;
        }

        static string Describe(string path) => File.Exists(path) ? $"{path} ({new FileInfo(path).Length} bytes)" : path;

        public void StartPhotoViewerAndroid(params string[] imagePaths)
        {
            foreach (var path in imagePaths)
            {
                output.WriteLine("[photo viewer] " + Describe(path));
            }
        }

        public void DocumentView(string filePath, string title, string mimeType) => output.WriteLine("[document viewer] " + Describe(filePath));
    }

    class PhoneGallery : IMediaService
    {
        public async Task OpenGallery()
        {
            var file = await CrossMedia.Current.PickPhotoAsync();
            if (file != null)
            {
                var photos = new List<PhotoFile> { new PhotoFile { Path = file.Path, Bytes = File.ReadAllBytes(file.Path) } };
                MessagingCenter.Send((App)Application.Current, "ImagesSelected", photos);
            }
        }
    }

    public class PaymentApps : IPaymentService
    {
        readonly TextWriter output;

        public PaymentApps(TextWriter output)
        {
            this.output = output;
        }

        public bool Paid { get; set; }

        public Task OpenPayment(Payment payment)
        {
            payment.Status = Paid ? "SUCCESS" : "FAILURE";
            payment.Trans_Ref = payment.Ref_Id;
            payment.Trans_Id = Paid ? "UPI" + payment.Ref_Id : "";
            payment.ResponseCode = Paid ? "00" : "";
            output.WriteLine($"[payment] {payment.PayBy}: {payment.Amount} to {payment.Payment_Name} <{payment.Payment_UPI}>, {payment.Trans_Remarks} -> {payment.Status}");
            Device.BeginInvokeOnMainThread(() => MessagingCenter.Send(App.CurrentApp, "PaymentCompleted", payment));
            return Task.CompletedTask;
        }
    }
}
