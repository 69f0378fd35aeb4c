namespace ValbeVik
{
    /// <summary>
    /// The type of frmMain's DataList field, which the form declares but never uses; no member of
    /// it is called.
    /// </summary>
    public class PropertiesBL
    {
    }
}
