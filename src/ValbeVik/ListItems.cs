namespace ValbeVik
{
    /// <summary>
    /// One entry of the filter column list over the drawing list: the column's header text and
    /// its DataTable column name. The combo box binds to these properties by name.
    /// </summary>
    public class FilterColumn
    {
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
    }

    /// <summary>One entry of the ASPEKT list: its text and its prefix sign (=, - or +).</summary>
    public class Aspekt
    {
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
    }

    /// <summary>
    /// One entry of the document classification list: its text, its code (&amp;EAA ...) and the
    /// description the list is sorted by.
    /// </summary>
    public class Dokumentklassifiseringskod
    {
        public string OrderBy { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
    }
}
