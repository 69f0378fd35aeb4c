namespace ValbeVik.Forms
{
    /// <summary>
    /// Saves GblVal.CurrentProperties into the settings database and the CAD program
    /// (IxdeRoTELESettingsBL.saveCurrentSettings); the bar follows the keys saved so far.
    /// </summary>
    public class frmProgresssettings : ProgressForm
    {
        private readonly int total;

        public frmProgresssettings() : base("Sparar inställningar...")
        {
            total = GblVal.CurrentProperties.Count;
        }

        protected override int Total
        {
            get { return total; }
        }

        protected override void DoWork()
        {
            IxdeRoTELESettingsBL.saveCurrentSettings(GblVal.CurrentProperties);
        }
    }
}
