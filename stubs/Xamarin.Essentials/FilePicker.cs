// Stand-in for the Xamarin.Essentials file picker: picks the file that the TEACHERSAPP_PICK_FILE environment variable names on this machine, or nothing.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class FileResult
    {
        readonly string fullPath;

        public FileResult(string fullPath)
        {
            this.fullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
        }

        public string FileName { get; }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(fullPath));
    }

    public static class FilePicker
    {
        public static Task<FileResult> PickAsync()
        {
            var path = Environment.GetEnvironmentVariable("TEACHERSAPP_PICK_FILE");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Console.WriteLine("[file picker] nothing picked");
                return Task.FromResult<FileResult>(null);
            }
            Console.WriteLine("[file picker] " + path);
            return Task.FromResult(new FileResult(path));
        }
    }
}
