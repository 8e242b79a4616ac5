// Stand-in for the AmosLiOnlineUpdate component, its update server and its updater program, which
// no registry serves. HasUpdate reads the update address from the calling program's settings
// (appSettings "UpdateUrl" in App.config: a path beside the program, a file:// or an
// http://127.0.0.1 address) and compares the version published there with the program's own.
// Main is the updater: a plain stand-in that only says what it is.
using System;
using System.Configuration;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace AmosLiOnlineUpdate
{
    public static class PubMethod
    {
        /// <summary>True when the published version is newer than the calling program's; no setting or no answer is false.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasUpdate()
        {
            Version running = Assembly.GetCallingAssembly().GetName().Version;
            string address = ConfigurationManager.AppSettings["UpdateUrl"];
            if (string.IsNullOrEmpty(address))
            {
                return false;
            }
            try
            {
                Uri uri;
                if (!Uri.TryCreate(address, UriKind.Absolute, out uri))
                {
                    uri = new Uri(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, address));
                }
                using (WebClient client = new WebClient())
                {
                    Version published;
                    string text = client.DownloadString(uri);
                    return Version.TryParse(text.Trim(), out published) && published > running;
                }
            }
            catch (WebException)
            {
                return false;
            }
        }

        static int Main()
        {
            Console.WriteLine("AmosLiOnlineUpdate: updater stand-in; there is no update server here, nothing was installed.");
            return 0;
        }
    }
}
