/*
 * Builds an installer argument string from at most three command-line arguments, downloads two
 * executables into a temp folder, runs the first one to completion, then starts the second one
 * with that string. Arguments with path separators become UPDATESERVERPATH, other plain arguments
 * become UPDATECHANNEL, and /silent adds quiet-install switches. Properties are wrapped in
 * /v"...".
 */
using System;
using System.IO;
using System.Net;

namespace ixviFen
{
    class Program
    {
        static void Main(string[] args)
        {
            bool Silent = false;
            // More than three arguments ends the process with exit code -1 before anything is
            // downloaded.
            if (args.Length > 3)
                Environment.Exit(-1);
            string ArgumentsList = "";
            foreach (string Argument in args)
            {
                // "/silent" itself contains a slash, so it is excluded here and handled by the
                // last branch.
                if (Argument.Contains("\\") || (Argument.Contains("/") && Argument != "/silent"))
                {
                    if (ArgumentsList == "")
                        ArgumentsList = "/v\"";
                    string Server = "";
                    int index = Argument.IndexOf("/");
                    if (index != -1)
                    {
                        if (Argument.StartsWith("http"))
                            Server = Argument.Substring(index + 2);
                        else
                            Server = Argument;

                        if (!Server.EndsWith("/"))
                            Server += "/";
                    }
                    else
                    {
                        Server = Argument;
                        if (!Server.EndsWith("\\"))
                            Server += "\\";
                    }
                    //logic to point to correct server path in case someone points us to the wrong Updates path.
                    String UpdatePath10 = "UPDATES.VENDOR-WORK.EXAMPLE/UPDATES/WORK10/";
                    String UpdatePath10Com = "UPDATES.VENDOR.EXAMPLE/UPDATES/WORK10/";
                    String UpdatePathDrive = "UPDATES.VENDOR-WORK.EXAMPLE/UPDATES/WORKDRIVE/";
                    String UpdatePathDriveCom = "UPDATES.VENDOR.EXAMPLE/UPDATES/WORKDRIVE/";

                    // ToUpper makes the match case-insensitive. The trailing slash added above is
                    // needed to match these constants, while the replacement values have none.
                    if (Server.ToUpper() == UpdatePath10 || Server.ToUpper() == UpdatePath10Com)
                        Server = "updates.vendor-work.example/Updates/Work10";

                    if (Server.ToUpper() == UpdatePathDrive || Server.ToUpper() == UpdatePathDriveCom)
                        Server = "updates.vendor-work.example/Updates/WorkDrive";

                    ArgumentsList += " UPDATESERVERPATH=" + Server;
                }
                else if (!Argument.StartsWith("http") && !Argument.StartsWith("/silent"))
                {
                    if (ArgumentsList == "")
                        ArgumentsList = "/v\"";
                    ArgumentsList += " UPDATECHANNEL=" + Argument;
                }
                else if (Argument.StartsWith("/silent"))
                {
                    if (ArgumentsList == "")
                        ArgumentsList = "/v\"";
                    Silent = true;
                }
            }

            // Example: "/silent" and "beta" give /s /v" UPDATECHANNEL=beta /qn" once the closing
            // quote is added below.
            if (Silent)
                ArgumentsList = "/s " + ArgumentsList + " /qn";

            // A trailing backslash would escape the closing quote appended next, so it is doubled.
            if (ArgumentsList.EndsWith("\\"))
                ArgumentsList += "\\";

            if (ArgumentsList != "")
                ArgumentsList += "\"";

            // The base URL is concatenated directly with file names, so an override needs its own
            // trailing slash.
            string ReleasesURL = Environment.GetEnvironmentVariable("RELEASES_URL") ?? "https://updates.vendor.example/Updates/Software/AutoUpdate10/Data/";
            string ReleasesPath = Path.GetTempPath() + "weldaVo";
            String[] FilesList = { "_Clean_and_Install_weldaVo.exe", "ixviFen.exe" };

            if (!Directory.Exists(ReleasesPath))
                Directory.CreateDirectory(ReleasesPath);

            using (var client = new WebClient())
            {
                foreach (string file in FilesList)
                {
                    // A failed download throws here, so neither program is started.
                    client.DownloadFile(ReleasesURL + file, Path.Combine(ReleasesPath, file));
                }
            }

            //Execute Clean and Install App
            var UninstallProc = System.Diagnostics.Process.Start(Path.Combine(ReleasesPath, "_Clean_and_Install_weldaVo.exe"));
            // Waiting ensures the clean-and-install step finishes before the second program runs.
            UninstallProc.WaitForExit();

            //Execute ixviFen
            var StartupProc = System.Diagnostics.Process.Start(Path.Combine(ReleasesPath, "ixviFen.exe"), ArgumentsList);
            StartupProc.WaitForExit();
        }
    }
}
