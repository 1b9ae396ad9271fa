// Stands in for 004_BillDroid's MainActivity (the Android head, not built here): sets up the
// platform, registers the device services, starts the app and shows it as text, taking commands
// from the console or from piped input (end of input quits). An argument is a link the app is
// started with.
using System;
using Bill.Host.Services;
using Xamarin.Forms;

namespace Bill.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            HeadlessPlatform.Init();
            HostDriver driver;
            try
            {
                driver = HostDriver.Start(CreateApp);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("the app failed to start: " + e);
                return 1;
            }
            Console.WriteLine(HostDriver.Help);
            // Started from a link (an intent with a link, on Android): the app gets it once it runs.
            Console.WriteLine(args.Length > 0 ? driver.Execute("open " + args[0]) : driver.Render().TrimEnd());
            while (true)
            {
                if (!Console.IsInputRedirected)
                    Console.Write("> ");
                var line = Console.ReadLine();
                if (Console.IsInputRedirected && line != null)
                    Console.WriteLine("> " + line);
                string output;
                try
                {
                    output = driver.Execute(line);
                }
                catch (Exception e)
                {
                    output = "error: " + e;
                }
                if (output == null)
                    return 0;
                Console.WriteLine(output);
            }
        }

        /// <summary>What MainActivity does: screen size, the device's locale and device services in, then LoadApplication(new App()).</summary>
        public static Application CreateApp()
        {
            App.ScreenWidth = Device.Info.ScaledScreenSize.Width;
            App.ScreenHeight = Device.Info.ScaledScreenSize.Height;
            App.Density = Device.Info.ScalingFactor;
            // The phone is a French one: dates and numbers the app formats without naming a culture follow its fr-FR locale.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = new System.Globalization.CultureInfo("fr-FR");
            DeviceServices.Register();
            return new App();
        }
    }
}
