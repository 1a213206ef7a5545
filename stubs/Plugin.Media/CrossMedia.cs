// Stand-in for the media plugin: this machine has no camera; a picked photo is the file that the TEACHERSAPP_PICK_FILE environment variable names, or nothing.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize
    {
        Medium
    }

    public class StoreCameraMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
        public int CompressionQuality { get; set; }
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
        public int CompressionQuality { get; set; }
    }

    public class MediaFile
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);
    }

    public interface IMedia
    {
        bool IsCameraAvailable { get; }

        bool IsTakePhotoSupported { get; }

        Task<bool> Initialize();

        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);

        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new MachineMedia();

        class MachineMedia : IMedia
        {
            public bool IsCameraAvailable => false;

            public bool IsTakePhotoSupported => false;

            public Task<bool> Initialize() => Task.FromResult(true);

            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
            {
                Console.WriteLine("[camera] no camera on this machine");
                return Task.FromResult<MediaFile>(null);
            }

            /// <summary>
            /// The options are ignored and the file is handed over as it is, unlike the plugin,
            /// which resizes and recompresses a picked photo by PhotoSize and CompressionQuality.
            /// </summary>
            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
            {
                var path = Environment.GetEnvironmentVariable("TEACHERSAPP_PICK_FILE");
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    Console.WriteLine("[photo picker] nothing picked");
                    return Task.FromResult<MediaFile>(null);
                }
                Console.WriteLine("[photo picker] " + path);
                return Task.FromResult(new MediaFile(path));
            }
        }
    }
}
