namespace ValbeVik
{
    /// <summary>Names the CAD program the add-in is installed for, for the about text.</summary>
    public class BrandLicense
    {
        /// <summary>
        /// The product behind the configured host (appSetting ParentModuleName): acad, bcad, icad
        /// or zwcad. Any other value is shown as it is.
        /// </summary>
        public string GetInstalledProductName()
        {
            switch ((GblVal.ParentModuleName ?? string.Empty).ToLower())
            {
                case "acad":
                    return "AutoCAD";
                case "bcad":
                    return "BricsCAD";
                case "icad":
                    return "IntelliCAD";
                case "zwcad":
                    return "ZWCAD";
                default:
                    return GblVal.ParentModuleName;
            }
        }
    }
}
