// Stand-in for the console that loads the plug-in: it loads IXVEVO.SCCM.PluginConnector.dll from
// the folder given as its argument and calls Connector's entry points from its main window.
// Usage: Console.exe PLUGIN_FOLDER
using System;
using System.IO;
using System.Reflection;
using System.Windows;

namespace IXVEVO.SCCM.Stubs.Console
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Assembly plugin = Assembly.LoadFrom(Path.Combine(Path.GetFullPath(args[0]), "IXVEVO.SCCM.PluginConnector.dll"));
            new Application().Run(new MainWindow(plugin.GetType("IXVEVO.SCCM.PluginConnector.Connector", true)));
        }
    }
}
