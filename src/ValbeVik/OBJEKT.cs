namespace ValbeVik
{
    /// <summary>An object code and its description, as tobjekt holds them; one entry of the OBJEKT list.</summary>
    public class OBJEKT
    {
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public string HiddenDisplayMember { get; set; }
        /// <summary>"new" for the current standard, "old" for the earlier one.</summary>
        public string Standard { get; set; }
    }
}
