// Stand-in for the file picker plugin: picks the file that the TEACHERSAPP_PICK_FILE environment variable names on this machine, or nothing.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.FilePicker.Abstractions;

namespace Plugin.FilePicker.Abstractions
{
    public class FileData
    {
        public FileData(string filePath)
        {
            FileName = Path.GetFileName(filePath);
            DataArray = File.ReadAllBytes(filePath);
        }

        public string FileName { get; }
        public byte[] DataArray { get; }
    }

    public interface IFilePicker
    {
        Task<FileData> PickFile();
    }
}

namespace Plugin.FilePicker
{
    public static class CrossFilePicker
    {
        public static IFilePicker Current { get; } = new MachineFilePicker();

        class MachineFilePicker : IFilePicker
        {
            /// <summary>
            /// The task is already complete when returned, unlike the plugin, whose task finishes
            /// only once the user has picked or cancelled.
            /// </summary>
            public Task<FileData> PickFile()
            {
                var path = Environment.GetEnvironmentVariable("TEACHERSAPP_PICK_FILE");
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    Console.WriteLine("[file picker] nothing picked");
                    return Task.FromResult<FileData>(null);
                }
                Console.WriteLine("[file picker] " + path);
                return Task.FromResult(new FileData(path));
            }
        }
    }
}
