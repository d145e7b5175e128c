// Stand-in for the Windows Script Host object model (IWshRuntimeLibrary): only the shortcut calls
// of TALRETECSetupProgress.CreateShortCut. Save writes the shortcut's values into the file at its
// path as lines of Name=Value, not in the .lnk format.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string Description { get; set; }
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }

        private class WshShortcut : IWshShortcut
        {
            private readonly string pathLink;

            public WshShortcut(string pathLink)
            {
                this.pathLink = pathLink;
            }

            public string Description { get; set; }
            public string TargetPath { get; set; }
            public string WorkingDirectory { get; set; }
            public string IconLocation { get; set; }

            public void Save()
            {
                File.WriteAllLines(pathLink, new[]
                {
                    "TargetPath=" + TargetPath,
                    "WorkingDirectory=" + WorkingDirectory,
                    "Description=" + Description,
                    "IconLocation=" + IconLocation
                });
            }
        }
    }
}
