namespace IxdeRoBRANDManual
{
    /// <summary>The program's settings: the CAD program it serves and the base name of its .sys and .in files.</summary>
    public static class UIClass
    {
        /// <summary>ACAD, BCAD or ICAD (appSetting cadType).</summary>
        public static string cadType;
        public static string brandexefilename = "IxdeRoBRAND";
    }
}
