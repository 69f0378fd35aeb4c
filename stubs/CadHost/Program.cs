/*
 * Stand-in for the CAD program's command line: `CadHost.exe <entry point> [args]` loads the
 * add-in's assembly by file, as a host loads a plug-in, and calls that public static method of
 * ValbeVik.VVSUIClass. `CadHost.exe setenv NAME VALUE` sets a host environment variable and
 * `CadHost.exe getenv NAME` prints one; `CadHost.exe open DRAWING` opens a drawing.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace CadHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: CadHost.exe <entry point> [args] | setenv NAME VALUE | getenv NAME | open DRAWING");
                return 2;
            }
            if (args[0] == "setenv" && args.Length == 3)
            {
                Host.Set("env", args[1], args[2]);
                return 0;
            }
            if (args[0] == "getenv" && args.Length == 2)
            {
                Console.WriteLine(Host.Get("env", args[1]));
                return 0;
            }
            if (args[0] == "open" && args.Length == 2)
            {
                Host.ReadDrawing(args[1]);
                Host.Set("doc", "open", Path.GetFullPath(args[1]));
                return 0;
            }
            string addin = Path.Combine(Host.Folder, "ValbeVik.dll");
            Type entryType = File.Exists(addin) ? Assembly.LoadFrom(addin).GetType("ValbeVik.VVSUIClass") : null;
            if (entryType == null)
            {
                Console.Error.WriteLine("The add-in ValbeVik.VVSUIClass is not built in " + Host.Folder + ".");
                return 3;
            }
            MethodInfo method = entryType.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == args[0] && m.GetParameters().Length == args.Length - 1);
            if (method == null)
            {
                Console.Error.WriteLine("No entry point " + args[0] + " taking " + (args.Length - 1) + " arguments.");
                return 2;
            }
            object[] values = method.GetParameters()
                .Select((p, i) => Convert.ChangeType(args[i + 1], p.ParameterType)).ToArray();
            object result = method.Invoke(null, values);
            Console.WriteLine(args[0] + " returned " + (result ?? "nothing"));
            // A window the command left open runs until the user closes it, as in the host.
            Form open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
            if (open != null)
            {
                Application.Run(open);
            }
            // With the command done and no window open, the host's process ends, even when a
            // thread the command started is still running.
            int code = result is int value ? value : 0;
            Environment.Exit(code);
            return code;
        }
    }
}
