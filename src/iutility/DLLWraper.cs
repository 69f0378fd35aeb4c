/*
 * The add-in's one door to the CAD program. In the product each member calls into the host
 * (AutoCAD through acedXxx, IntelliCAD/BricsCAD through sds_xxx); here every call is handed on to
 * the stand-in host in stubs/CadHost, which keeps the same state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CadHost;
using iutility.CADBL;

namespace iutility
{
    public static class DLLWraper
    {
        public static object GetSystemVariable(string name)
        {
            return Host.Get("var", name);
        }

        public static void SetSystemVariable(string name, object value)
        {
            Host.Set("var", name, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
        }

        public static void InvokeacedSetVar(string name, double value)
        {
            SetSystemVariable(name, value);
        }

        public static void Invokesds_SetVar(string name, double value)
        {
            SetSystemVariable(name, value);
        }

        public static string GetEnvironment(string name)
        {
            return Host.Get("env", name) ?? string.Empty;
        }

        public static void InvokeacedGetEnv(string name, StringBuilder value)
        {
            value.Clear().Append(GetEnvironment(name));
        }

        public static void Invokesds_getenv(string name, StringBuilder value)
        {
            InvokeacedGetEnv(name, value);
        }

        public static void InvokeacedSetEnv(string name, string value)
        {
            Host.Set("env", name, value);
        }

        public static void Invokesds_setenv(string name, string value)
        {
            InvokeacedSetEnv(name, value);
        }

        public static List<string> GetTextStyleList()
        {
            return Host.Names("style");
        }

        public static List<string> GetLineTypeList()
        {
            return Host.Names("linetype");
        }

        /// <summary>Makes the style current, loading it into the host if it is not there yet.</summary>
        public static void Invokeads_SetTextStyle(string name, StringBuilder style)
        {
            if (!GetTextStyleList().Contains(style.ToString(), StringComparer.OrdinalIgnoreCase))
            {
                Host.Set("style", style.ToString(), string.Empty);
            }
            SetSystemVariable(name, style.ToString());
        }

        public static void Invokesds_SetTextStyle(string name, StringBuilder style)
        {
            Invokeads_SetTextStyle(name, style);
        }

        public static void RunCommand(string command)
        {
            Host.RunCommand(command);
        }

        public static void WriteMessage(string message)
        {
            Host.WriteMessage(message);
        }

        public static CADApplication GetCADApp()
        {
            return GblVal.CADApp;
        }

        /// <summary>Adds the configuration folder to the host's support file search path.</summary>
        public static bool AddSupportPath()
        {
            string paths = Convert.ToString(GetSystemVariable("SUPPORTPATH"));
            if (!paths.Split(';').Contains(GblVal.AppPath))
            {
                SetSystemVariable("SUPPORTPATH", string.IsNullOrEmpty(paths) ? GblVal.AppPath : paths + ";" + GblVal.AppPath);
            }
            return true;
        }

        /// <summary>Loads the host's own control library (BricsCAD, IntelliCAD).</summary>
        public static bool Loadictl()
        {
            Host.Log("LOAD ictl.dll");
            return true;
        }

        /// <summary>Loads the custom code module into AutoCAD.</summary>
        public static bool LoadCustomCode()
        {
            Host.Log("LOAD acdbbrand.dll");
            return true;
        }

        public static void openDrawing(string filename)
        {
            Host.ReadDrawing(filename);
            Host.Set("doc", "open", filename);
        }

        public static bool IsOpenedDocumentNull()
        {
            return string.IsNullOrEmpty(Host.Get("doc", "open"));
        }

        /// <summary>
        /// Reads a drawing's title block. With an empty map every attribute comes back; otherwise
        /// the tags the map lists, each with the drawing's value or, where the drawing lacks the
        /// tag, the map's own.
        /// </summary>
        public static DataMap ImportDrawing(string filename, DataMap tags, OpenMode mode)
        {
            DataMap result = new DataMap();
            Drawing drawing;
            try
            {
                drawing = Host.ReadDrawing(filename);
            }
            catch (Exception ex)
            {
                tags.SetParam("openerror", ex.Message);
                return result;
            }
            if (tags.Count == 0)
            {
                foreach (var attribute in drawing.Attributes)
                {
                    result.SetParam(attribute.Key, attribute.Value);
                }
                return result;
            }
            foreach (string tag in tags.GetKeys())
            {
                result.SetParam(tag, drawing[tag] ?? tags[tag]);
            }
            return result;
        }

        /// <summary>
        /// Writes the map's values into the title-block attributes of those tags that the drawing
        /// holds and returns every attribute it then holds; TB only reads the title block, as
        /// ImportDrawing does. A drawing that can't be opened sets "openerror" in the map given
        /// and returns an empty map.
        /// </summary>
        public static DataMap UpdateDrawing(string filename, DataMap values, OpenMode mode)
        {
            if (mode == OpenMode.TB)
            {
                return ImportDrawing(filename, values, mode);
            }
            Drawing drawing;
            try
            {
                drawing = Host.ReadDrawing(filename);
            }
            catch (Exception ex)
            {
                values.SetParam("openerror", ex.Message);
                return new DataMap();
            }
            bool changed = false;
            foreach (string tag in values.GetKeys())
            {
                changed |= drawing.SetAttribute(tag, values.GetStrParam(tag));
            }
            if (changed)
            {
                drawing.Save();
            }
            return ImportDrawing(filename, new DataMap(), mode);
        }

        /// <summary>
        /// A drawing holding one of the given form layers is a form drawing: an earlier one
        /// (TELEREG) when its title block says DWG_FROM_TELEREG=YES, else a current one (TELE).
        /// </summary>
        public static DrawingType GetDrawingType(string filename, string[] layernames)
        {
            try
            {
                Drawing drawing = Host.ReadDrawing(filename);
                if (!drawing.Layers.Any(l => layernames.Contains(l.ToLower())))
                {
                    return DrawingType.INVALID;
                }
                return string.Equals(drawing["DWG_FROM_TELEREG"], "YES", StringComparison.OrdinalIgnoreCase) ? DrawingType.TELEREG : DrawingType.TELE;
            }
            catch (Exception)
            {
                return DrawingType.INVALID;
            }
        }

        /// <summary>In the open drawing, gives the target attribute the source attribute's value.</summary>
        public static bool CopyAttribute(string sourceTag, string targetTag)
        {
            string open = Host.Get("doc", "open");
            if (string.IsNullOrEmpty(open) || !File.Exists(open))
            {
                return false;
            }
            Drawing drawing = Host.ReadDrawing(open);
            string value = drawing[sourceTag];
            if (value == null || !drawing.SetAttribute(targetTag, value))
            {
                return false;
            }
            drawing.Save();
            return true;
        }

        public static ArrayList GetPlotDeviceNames()
        {
            return new ArrayList(Host.Names("device"));
        }

        public static ArrayList GetPlotConfigurationNameList()
        {
            return new ArrayList(Host.Names("config"));
        }

        public static ArrayList GetPlotStyleTableNames()
        {
            return new ArrayList(Host.Names("styletable"));
        }

        public static ArrayList GetPaperList()
        {
            return new ArrayList(Host.Names("paper"));
        }

        public static void InvokePlotDrawingList(List<string> drawings, string device, string styleTable, string paperSize)
        {
            Host.Plot(drawings, device, styleTable, paperSize);
        }
    }
}
