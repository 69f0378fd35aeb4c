using System;

namespace ValbeVik
{
    /// <summary>
    /// One form type: a built-in one (only DisplayMember and ValueMember set) or a custom template
    /// from IxdeRoTELE_BlankettList.config, whose file in the application folder is
    /// ValueMember + "." + Ext. The lists bind to these properties by name.
    /// </summary>
    public class BLANKETTYP
    {
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public string Ext { get; set; }
        public bool IsCustom { get; set; }
        public bool IsTidigare { get; set; }
        /// <summary>The parent form type's display text.</summary>
        public string ParentBlankett { get; set; }
        public Guid Id { get; set; }
    }

    /// <summary>
    /// The custom form templates as they are serialized to IxdeRoTELE_BlankettList.config:
    /// &lt;BLANKETTYPS&gt;&lt;BLANKETTYPList&gt;&lt;BLANKETTYP&gt;... The list is null when the file has none.
    /// </summary>
    public class BLANKETTYPS
    {
        public BLANKETTYP[] BLANKETTYPList { get; set; }
    }
}
