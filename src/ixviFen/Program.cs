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
            if (args.Length > 3)
                Environment.Exit(-1);
            string AruguementsList = "";
            foreach (string Argument in args)
            {
                if (Argument.Contains("\\") || (Argument.Contains("/") && Argument != "/silent"))
                {
                    if (AruguementsList == "")
                        AruguementsList = "/v\"";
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

                    if (Server.ToUpper() == UpdatePath10 || Server.ToUpper() == UpdatePath10Com)
                        Server = "updates.vendor-work.example/Updates/Work10";

                    if (Server.ToUpper() == UpdatePathDrive || Server.ToUpper() == UpdatePathDriveCom)
                        Server = "updates.vendor-work.example/Updates/WorkDrive";

                    AruguementsList += " UPDATESERVERPATH=" + Server;
                }
                else if (!Argument.StartsWith("http") && !Argument.StartsWith("/silent"))
                {
                    if (AruguementsList == "")
                        AruguementsList = "/v\"";
                    AruguementsList += " UPDATECHANNEL=" + Argument;
                }
                else if (Argument.StartsWith("/silent"))
                {
                    if (AruguementsList == "")
                        AruguementsList = "/v\"";
                    Silent = true;
                }
            }

            if (Silent)
                AruguementsList = "/s " + AruguementsList + " /qn";

            if (AruguementsList.EndsWith("\\"))
                AruguementsList += "\\";

            if (AruguementsList != "")
                AruguementsList += "\"";

            string ReleasesURL = Environment.GetEnvironmentVariable("RELEASES_URL") ?? "https://updates.vendor.example/Updates/Software/AutoUpdate10/Data/";
            string ReleasesPath = Path.GetTempPath() + "weldaVo";
            String[] FilesList = { "_Clean_and_Install_weldaVo.exe", "ixviFen.exe" };

            if (!Directory.Exists(ReleasesPath))
                Directory.CreateDirectory(ReleasesPath);

            using (var client = new WebClient())
            {
                foreach (string file in FilesList)
                {
                    client.DownloadFile(ReleasesURL + file, Path.Combine(ReleasesPath, file));
                }
            }

            //Execute Clean and Install App
            var UninstallProc = System.Diagnostics.Process.Start(Path.Combine(ReleasesPath, "_Clean_and_Install_weldaVo.exe"));
            UninstallProc.WaitForExit();

            //Execute ixviFen
            var StartupProc = System.Diagnostics.Process.Start(Path.Combine(ReleasesPath, "ixviFen.exe"), AruguementsList);
            StartupProc.WaitForExit();
        }
    }
}
