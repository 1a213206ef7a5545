// Stand-in for the Xamarin.Essentials device calls: answers from this machine, as the app's Android device would.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum DeviceType
    {
        Unknown,
        Physical,
        Virtual
    }

    public readonly struct DevicePlatform
    {
        readonly string name;

        DevicePlatform(string name)
        {
            this.name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.name == right.name;
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => left.name != right.name;
        public override bool Equals(object obj) => obj is DevicePlatform other && other.name == name;
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name;
    }

    public readonly struct DeviceIdiom
    {
        readonly string name;

        DeviceIdiom(string name)
        {
            this.name = name;
        }

        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");

        public override string ToString() => name;
    }

    public static class DeviceInfo
    {
        public static string Model => Environment.MachineName;
        public static string Manufacturer => Environment.OSVersion.Platform.ToString();
        public static string Name => Environment.MachineName;
        public static string VersionString => Environment.OSVersion.VersionString;
        /// <summary>
        /// This is always Android, whatever machine runs it.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
        public static DeviceType DeviceType => DeviceType.Physical;
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            // This only prints the URI. Xamarin.Essentials opens it.
            Console.WriteLine("[browser] " + uri);
            return Task.CompletedTask;
        }
    }
}
