// Stand-in for the services the app's Android head registers: SQLite file, display settings, push token, saved files, dialogs.
using System;
using System.Collections.Generic;
using System.IO;
using Acr.UserDialogs;
using SQLite;
using TeachersApp;
using TeachersApp.Models;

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

    class PictureFiles : IPicture_Details
    {
        readonly string folder;

        public PictureFiles(string folder)
        {
            this.folder = folder;
        }

        string PathOf(string fileType, string fileName) => Path.Combine(folder, fileType, fileName);

        public string FileExistsToDisk(string fileType, string fileName) => File.Exists(PathOf(fileType, fileName)) ? PathOf(fileType, fileName) : "";

        public Stream GetFileStream(string fileType, string fileName) => File.OpenRead(PathOf(fileType, fileName));

        public string SaveFileToDisk(byte[] data, string extension, string fileType, string fileName)
        {
            Directory.CreateDirectory(Path.Combine(folder, fileType));
            File.WriteAllBytes(PathOf(fileType, fileName), data);
            return PathOf(fileType, fileName);
        }
    }

    class ConsoleDialogs : IUserDialogs
    {
        readonly TextWriter output;

        public ConsoleDialogs(TextWriter output)
        {
            this.output = output;
        }

        public void ShowLoading(string title = null, MaskType? maskType = null) => output.WriteLine("[loading] " + title);

        public void HideLoading()
        {
        }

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
            public void Dispose()
            {
            }
        }
    }
}
