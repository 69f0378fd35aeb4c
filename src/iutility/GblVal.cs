/*
 * State shared by the add-in's parts and the CAD program wrapper. ValbeVik.GblVal hands its
 * members of the same names on to these, so each value is held once.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace iutility
{
    public delegate void PointerToAppendLog(string message);

    public static class GblVal
    {
        /// <summary>The configuration folder (appSetting configPath).</summary>
        public static string AppPath;
        public static string acadexe;
        /// <summary>The host: acad, bcad, icad or zwcad.</summary>
        public static string ParentModuleName;
        public static string SlowSpeedCutOff;
        /// <summary>Set before a drawing is read or written, so the host closes it afterwards.</summary>
        public static bool CloseNewDrawing;
        public static bool EnableLogging;
        public static bool EnableUndoRecording;
        public static PointerToAppendLog AppendLog;
        public static CADApplication CADApp = new CADApplication();
        /// <summary>The settings controls that the last DataConverter call met, by key.</summary>
        public static Dictionary<string, Control> ControlsCollection;
        /// <summary>Captions of the discipline whose settings are read (pklass) and shown (cklass).</summary>
        public static string pklass = string.Empty;
        public static string cklass = string.Empty;
    }

    /// <summary>The running CAD program, as the add-in talks to it.</summary>
    public class CADApplication
    {
        public void WriteMessage(string message)
        {
            DLLWraper.WriteMessage(message);
        }
    }
}
