// Stand-in for the Xamarin.Essentials phone dialer: shows the number it is asked to dial on the console.
using System;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            Console.WriteLine("[dialer] " + number);
        }
    }
}
