/*
 * Stand-in for Microsoft.Vbe.Interop, the object model of the VBA editor in Office (a host program
 * that is not rebuilt here). It holds only what OpenWorkbook reads: the project of an opened
 * workbook, its components and their code modules. The components are the workbook's document
 * modules, ThisWorkbook and one for each sheet, named by their code names. The code text itself
 * stays compressed inside the workbook's vbaProject.bin, which this stand-in does not read: every
 * module has no lines.
 */
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Vbe.Interop
{
    public enum vbext_ProcKind
    {
        vbext_pk_Proc = 0,
        vbext_pk_Let = 1,
        vbext_pk_Set = 2,
        vbext_pk_Get = 3
    }

    public class VBProject
    {
        internal VBProject(string name, IEnumerable<string> componentNames)
        {
            Name = name;
            VBComponents = new VBComponents(componentNames);
        }

        public string Name { get; private set; }
        public VBComponents VBComponents { get; private set; }
    }

    public class VBComponents : IEnumerable
    {
        private readonly List<VBComponent> components = new List<VBComponent>();

        internal VBComponents(IEnumerable<string> names)
        {
            foreach (string name in names)
            {
                components.Add(new VBComponent(name));
            }
        }

        public IEnumerator GetEnumerator()
        {
            return components.GetEnumerator();
        }
    }

    public class VBComponent
    {
        internal VBComponent(string name)
        {
            Name = name;
            CodeModule = new CodeModule(name);
        }

        public string Name { get; private set; }
        public CodeModule CodeModule { get; private set; }
    }

    public class CodeModule
    {
        internal CodeModule(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>The code text is not read (see the top of this file), so this is 0.</summary>
        public int CountOfLines
        {
            get { return 0; }
        }

        /// <summary>Name of the procedure holding the line: with no lines, none, so "".</summary>
        public string get_ProcOfLine(int Line, out vbext_ProcKind ProcKind)
        {
            ProcKind = vbext_ProcKind.vbext_pk_Proc;
            return string.Empty;
        }
    }
}
