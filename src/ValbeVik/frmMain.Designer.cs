namespace ValbeVik
{
    public partial class frmMain
    {
    }
}
