/*
 * The ways a drawing is opened in the CAD program and the kinds of drawing that the add-in tells
 * apart. Callers name several values in more than one way; those names are aliases of one value.
 */
namespace iutility.CADBL
{
    public enum OpenMode
    {
        Read = 0,
        OpenForRead = Read,
        kForRead = Read,
        Write = 1,
        ForWrite = Write,
        /// <summary>Read the title block only.</summary>
        TB = 2
    }

    public enum DrawingType
    {
        /// <summary>A drawing whose type can't be told from its layers.</summary>
        INVALID = 0,
        ERROR_CANT_DETERMINE = INVALID,
        /// <summary>A drawing on the current form templates.</summary>
        TELE = 1,
        VVSBlankett = TELE,
        BLANKETTDWG = TELE,
        /// <summary>A drawing on the earlier form templates.</summary>
        TELEREG = 2,
        TidigareBlankett = TELEREG,
        /// <summary>An own form template on the earlier standard, as frmAddBlanket names it.</summary>
        EGENBLANKETTDWG = TELEREG
    }
}
