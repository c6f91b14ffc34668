// Stand-in for the vendor's clean-and-install tool and installer, which can't be had here.
// It installs nothing: it prints one line, its own file name and each argument it was given, each in [brackets].
using System;
using System.IO;
using System.Linq;
using System.Reflection;

class StandIn
{
    static void Main(string[] args)
    {
        string Name = Path.GetFileName(Assembly.GetEntryAssembly().Location);
        Console.WriteLine(string.Join(" ", new[] { Name }.Concat(args).Select(Argument => "[" + Argument + "]")));
    }
}
