// Stand-in for the IWshRuntimeLibrary interop assembly of the Windows Script Host (wshom.ocx),
// which the SDK's MSBuild can't generate from a COMReference: only the members that Fenrenix calls.
// Save() hands the shortcut on to the Windows Script Host itself (WScript.Shell) by late binding.
using System;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string Arguments { get; set; }
        string TargetPath { get; set; }
        int WindowStyle { get; set; }
        string Description { get; set; }
        string WorkingDirectory { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    public class WshShortcut : IWshShortcut
    {
        private readonly string pathLink;

        public WshShortcut(string pathLink)
        {
            this.pathLink = pathLink;
        }

        public string Arguments { get; set; }
        public string TargetPath { get; set; }
        public int WindowStyle { get; set; }
        public string Description { get; set; }
        public string WorkingDirectory { get; set; }

        public void Save()
        {
            dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell", true));
            dynamic shortcut = shell.CreateShortcut(pathLink);
            shortcut.Arguments = Arguments;
            shortcut.TargetPath = TargetPath;
            shortcut.WindowStyle = WindowStyle;
            shortcut.Description = Description;
            shortcut.WorkingDirectory = WorkingDirectory;
            shortcut.Save();
        }
    }
}
