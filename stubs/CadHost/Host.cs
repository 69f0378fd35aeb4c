/*
 * Stand-in for the CAD program (AutoCAD, BricsCAD, IntelliCAD), which is a host program and is not
 * rebuilt. It keeps the host state that the add-in reads and writes through iutility.DLLWraper:
 * environment and system variables, text styles, line types, plot devices, plot configurations,
 * plot style tables and paper sizes, all in the plain text file cadhost.state beside this
 * assembly (one "kind<TAB>name<TAB>value" line each), so they last between runs. Commands and
 * messages go to cadhost.log beside it. A drawing is a plain text file: its first line is the DWG
 * version tag (AC1027 ...), then one line a layer ("LAYER<TAB>name") or a title-block attribute
 * ("TAG=value").
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CadHost
{
    public static class Host
    {
        public static readonly string Folder = Path.GetDirectoryName(typeof(Host).Assembly.Location);
        public static string StatePath = Path.Combine(Folder, "cadhost.state");
        public static string LogPath = Path.Combine(Folder, "cadhost.log");
        internal static readonly Encoding Text = new UTF8Encoding(false);

        /// <summary>The document that openDrawing opened last, or null.</summary>
        public static string OpenDocument;

        // What a newly installed host holds before anything is set.
        private static readonly string[] Defaults =
        {
            "var\tFILEDIA\t1", "var\tLTSCALE\t1", "var\tTEXTSIZE\t2.5", "var\tTEXTSTYLE\tStandard",
            "style\tStandard\t", "linetype\tContinuous\t", "linetype\tDashed\t",
            "device\tNone\t", "device\tDWG To PDF.pc3\t", "config\tDWG To PDF.pc3\t",
            "styletable\tmonochrome.ctb\t", "styletable\tacad.ctb\t",
            "paper\tISO A4 (210.00 x 297.00 MM)\t", "paper\tISO A3 (420.00 x 297.00 MM)\t"
        };

        private static List<string[]> Load()
        {
            var lines = File.Exists(StatePath) ? File.ReadAllLines(StatePath, Encoding.UTF8) : Defaults;
            return lines.Select(l => l.Split('\t')).Where(p => p.Length == 3).ToList();
        }

        private static void Save(List<string[]> entries)
        {
            File.WriteAllLines(StatePath, entries.Select(p => string.Join("\t", p)), Text);
        }

        public static string Get(string kind, string name)
        {
            var entry = Load().FirstOrDefault(p => p[0] == kind && string.Equals(p[1], name, StringComparison.OrdinalIgnoreCase));
            return entry == null ? null : entry[2];
        }

        public static void Set(string kind, string name, string value)
        {
            var entries = Load();
            var entry = entries.FirstOrDefault(p => p[0] == kind && string.Equals(p[1], name, StringComparison.OrdinalIgnoreCase));
            if (entry == null)
            {
                entries.Add(new[] { kind, name, Clean(value) });
            }
            else
            {
                entry[2] = Clean(value);
            }
            Save(entries);
        }

        private static string Clean(string value)
        {
            return (value ?? string.Empty).Replace("\t", " ").Replace("\r", " ").Replace("\n", " ");
        }

        /// <summary>The names of one kind: style, linetype, device, config, styletable, paper.</summary>
        public static List<string> Names(string kind)
        {
            return Load().Where(p => p[0] == kind).Select(p => p[1]).ToList();
        }

        public static void Log(string line)
        {
            File.AppendAllText(LogPath, line + Environment.NewLine, Text);
        }

        public static void WriteMessage(string message)
        {
            Console.WriteLine(message);
            Log("MESSAGE " + message);
        }

        public static void RunCommand(string command)
        {
            Log("COMMAND " + command.Replace("\r", "\\r"));
        }

        /// <summary>Sends drawings to a device; the host logs each plot.</summary>
        public static void Plot(IEnumerable<string> drawings, string device, string styleTable, string paper)
        {
            foreach (string drawing in drawings)
            {
                Log("PLOT " + drawing + "\t" + device + "\t" + styleTable + "\t" + paper);
            }
        }

        public static Drawing ReadDrawing(string path)
        {
            return new Drawing(path);
        }
    }

    /// <summary>A drawing file of the stand-in: version tag, layers and title-block attributes.</summary>
    public class Drawing
    {
        public string Path;
        public string Version;
        public List<string> Layers = new List<string>();
        public List<KeyValuePair<string, string>> Attributes = new List<KeyValuePair<string, string>>();

        public Drawing(string path)
        {
            Path = path;
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            if (lines.Length == 0 || !lines[0].StartsWith("AC"))
            {
                throw new InvalidDataException(path + " is not a drawing");
            }
            Version = lines[0].Trim();
            foreach (string line in lines.Skip(1))
            {
                if (line.StartsWith("LAYER\t"))
                {
                    Layers.Add(line.Substring(6));
                }
                else if (line.Contains("="))
                {
                    int i = line.IndexOf('=');
                    Attributes.Add(new KeyValuePair<string, string>(line.Substring(0, i), line.Substring(i + 1)));
                }
            }
        }

        public string this[string tag]
        {
            get
            {
                int i = Attributes.FindIndex(a => string.Equals(a.Key, tag, StringComparison.OrdinalIgnoreCase));
                return i < 0 ? null : Attributes[i].Value;
            }
        }

        /// <summary>Sets an attribute the title block holds; returns false for an unknown tag.</summary>
        public bool SetAttribute(string tag, string value)
        {
            int i = Attributes.FindIndex(a => string.Equals(a.Key, tag, StringComparison.OrdinalIgnoreCase));
            if (i < 0)
            {
                return false;
            }
            Attributes[i] = new KeyValuePair<string, string>(Attributes[i].Key, (value ?? string.Empty).Replace("\n", " "));
            return true;
        }

        public void Save()
        {
            var lines = new List<string> { Version };
            lines.AddRange(Layers.Select(l => "LAYER\t" + l));
            lines.AddRange(Attributes.Select(a => a.Key + "=" + a.Value));
            File.WriteAllLines(Path, lines, Host.Text);
        }
    }
}
