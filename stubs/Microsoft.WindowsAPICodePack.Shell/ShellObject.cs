/*
 * Stand-in for Microsoft.WindowsAPICodePack.Shell (Windows API Code Pack), which reads file
 * properties through the Windows Shell property system. It holds only what OpenWorkbook reads: the
 * System.Title property of a file. For an Office Open XML file (.xlsm, .docx ...) the shell takes
 * the title from the package's core properties, and so does this stand-in. A file that is no such
 * package has no title here.
 */
using System;
using System.IO;
using System.IO.Packaging;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellObject : IDisposable
    {
        private readonly string path;

        private ShellObject(string path)
        {
            this.path = path;
            Properties = new ShellProperties(this);
        }

        public static ShellObject FromParsingName(string parsingName)
        {
            if (!File.Exists(parsingName))
            {
                throw new FileNotFoundException("The file does not exist.", parsingName);
            }
            return new ShellObject(parsingName);
        }

        public ShellProperties Properties { get; private set; }

        internal object ReadProperty(PropertyKey key)
        {
            if (key.CanonicalName != SystemProperties.System.Title.CanonicalName)
            {
                return null;
            }
            try
            {
                using (Package package = Package.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    string title = package.PackageProperties.Title;
                    return string.IsNullOrEmpty(title) ? null : title;
                }
            }
            catch (Exception)
            {
                // Not a package (or not readable as one): no title.
                return null;
            }
        }

        public void Dispose()
        {
        }
    }

    public class ShellProperties
    {
        private readonly ShellObject owner;

        internal ShellProperties(ShellObject owner)
        {
            this.owner = owner;
        }

        public IShellProperty GetProperty(PropertyKey key)
        {
            return new ShellProperty(owner.ReadProperty(key));
        }

        private class ShellProperty : IShellProperty
        {
            internal ShellProperty(object value)
            {
                ValueAsObject = value;
            }

            public object ValueAsObject { get; private set; }
        }
    }
}

namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    public struct PropertyKey
    {
        internal PropertyKey(string canonicalName)
        {
            CanonicalName = canonicalName;
        }

        /// <summary>The property's name in the Windows property system, e.g. "System.Title".</summary>
        public string CanonicalName { get; private set; }
    }

    public interface IShellProperty
    {
        object ValueAsObject { get; }
    }

    public static class SystemProperties
    {
        public static class System
        {
            public static PropertyKey Title
            {
                get { return new PropertyKey("System.Title"); }
            }
        }
    }
}
