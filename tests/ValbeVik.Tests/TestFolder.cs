using System;
using System.IO;
using CadHost;

namespace ValbeVik.Tests
{
    /// <summary>
    /// Gives a test a folder of its own as the add-in's configuration folder and for the CAD
    /// stand-in's state and log, and puts the stand-in's files back beside the tests afterwards.
    /// </summary>
    public abstract class TestFolder : IDisposable
    {
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "vvtest-" + Path.GetRandomFileName());

        protected TestFolder()
        {
            Directory.CreateDirectory(dir);
            iutility.GblVal.AppPath = dir;
            Host.StatePath = Path.Combine(dir, "cadhost.state");
            Host.LogPath = Path.Combine(dir, "cadhost.log");
        }

        public virtual void Dispose()
        {
            Host.StatePath = Path.Combine(Host.Folder, "cadhost.state");
            Host.LogPath = Path.Combine(Host.Folder, "cadhost.log");
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }
    }
}
