/*
 * Stands in for the helpers of the product's LTC tool (LTCForm.dll, namespace LTCFORM) that
 * PrimaUI uses: the data access (DBA), the column captions (Lng), the error log (ErrorLog) and
 * anchoring (COM). DBA.getPrimaIn reads its rows from LTCPrimaIn.xml, a DataSet file in the
 * configuration folder (appSetting configPath).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace LTCFORM
{
    public static class DBA
    {
        public const string PrimaInFile = "LTCPrimaIn.xml";

        /// <summary>The rows of LTCPrimaIn.xml, or null where the file can't be read.</summary>
        public static DataSet getPrimaIn()
        {
            try
            {
                DataSet ds = new DataSet();
                ds.ReadXml(Path.Combine(iutility.GblVal.AppPath ?? string.Empty, PrimaInFile));
                return ds;
            }
            catch (Exception ex)
            {
                ErrorLog.LogErrorMessage(ex, ErrorLog.LOGG_ERROR, "DBA");
                return null;
            }
        }
    }

    public static class Lng
    {
        private static readonly Dictionary<string, string> captions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "flik", "Flik" }, { "rubrik1", "Rubrik 1" }, { "rubrik2", "Rubrik 2" }, { "rubrik3", "Rubrik 3" }, { "rubrik4", "Rubrik 4" }
        };

        /// <summary>The caption of a key; a key without one is shown as it is.</summary>
        public static string Elem(string key)
        {
            string caption;
            return captions.TryGetValue(key, out caption) ? caption : key;
        }
    }

    public static class ErrorLog
    {
        public const int LOGG_ERROR = 1;

        /// <summary>Appends the error to Log.txt in the configuration folder; logging never throws.</summary>
        public static void LogErrorMessage(Exception e, int level, string source)
        {
            try
            {
                File.AppendAllText(Path.Combine(iutility.GblVal.AppPath ?? string.Empty, "Log.txt"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " LTC " + level + " " + source + ": " + e.Message + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }
    }

    public static class COM
    {
        /// <summary>Anchors the control to the sides given as true.</summary>
        public static void UIAnchorStyles(Control control, bool top, bool left, bool right, bool bottom)
        {
            AnchorStyles anchor = AnchorStyles.None;
            if (top) anchor |= AnchorStyles.Top;
            if (left) anchor |= AnchorStyles.Left;
            if (right) anchor |= AnchorStyles.Right;
            if (bottom) anchor |= AnchorStyles.Bottom;
            control.Anchor = anchor;
        }
    }
}
