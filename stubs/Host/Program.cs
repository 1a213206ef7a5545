// Stand-in for the app's Android head: a text console that starts the app and takes typed commands.
using System;
using System.IO;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var data = Path.Combine(Environment.CurrentDirectory, "phone-data");
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data")
                {
                    data = args[i + 1];
                }
            }
            var phone = new Phone(data, Console.Out);
            phone.Show();
            string line;
            while ((line = Console.ReadLine()) != null && phone.Execute(line))
            {
            }
        }
    }
}
