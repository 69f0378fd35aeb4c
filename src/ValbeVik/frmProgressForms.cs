using System.IO;
using iutility;

namespace ValbeVik
{
    /// <summary>Adds a drawing to the project database: its title-block data under its path.</summary>
    public class frmAddProjectProgress : ProgressForm
    {
        public DataMap dwgdata;
        public FileInfo newdwgfileinfo;

        public frmAddProjectProgress() : base("Lägger till ritningen i projektet...")
        {
        }

        protected override void DoWork()
        {
            DataAccess.updateDrawingData(dwgdata, newdwgfileinfo.FullName);
        }
    }

    /// <summary>Adds a new test protocol, made from a parts list, to the project database.</summary>
    public class frmStycklistaProgress : ProgressForm
    {
        public DataMap dwgdata;
        public FileInfo newdwgfileinfo;

        public frmStycklistaProgress() : base("Skapar provningsprotokoll...")
        {
        }

        protected override void DoWork()
        {
            DataAccess.updateDrawingData(dwgdata, newdwgfileinfo.FullName);
        }
    }

    /// <summary>
    /// Shown when drawings have been linked to another folder. The caller has already stored the
    /// new paths and updated the drawings before it opens the window, so it closes once shown.
    /// </summary>
    public class frmChangePathProgress : ProgressForm
    {
        public frmChangePathProgress() : base("Uppdaterar sökvägar...")
        {
        }
    }
}
