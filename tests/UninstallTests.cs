/*
 * Runs the uninstaller against a temporary install folder holding five subfolders with one file
 * each, Uninstall.exe, PumpDLL.dll and setting.cfg. Each run loads the program into a fresh
 * AppDomain through a MarshalByRefObject runner. Message boxes get a preset answer, and the test
 * reads back the number of boxes answered. The current directory is process-wide, so it is set for
 * the run and restored afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class UninstallTests
{
    static string MakeInstallFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        foreach (string folder in new[] { "AskProjectDatasheets", "DBImages", "Users", "SealImages", "Catalogues" })
        {
            Directory.CreateDirectory(Path.Combine(dir, folder));
            File.WriteAllText(Path.Combine(dir, folder, "a.txt"), "x");
        }
        // The executable is copied from the assembly that holds Uninstall.Form1, so the run uses
        // the built uninstaller.
        File.Copy(typeof(Uninstall.Form1).Assembly.Location, Path.Combine(dir, "Uninstall.exe"));
        File.WriteAllText(Path.Combine(dir, "PumpDLL.dll"), "x");
        File.WriteAllText(Path.Combine(dir, "setting.cfg"), "x");
        return dir;
    }

    // Each run is a program of its own, started from the install folder's Uninstall.exe in the
    // working folder given: Mono's Windows Forms runs one Application.Run per domain.
    public class Runner : MarshalByRefObject
    {
        /// <summary>
        /// Runs inside the new domain. The return value crosses back through the proxy.
        /// </summary>
        public int Run(string dir, string workingDir, DialogResult answer)
        {
            Directory.SetCurrentDirectory(workingDir);
            Boxes.Answering(answer, () => AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(dir, "Uninstall.exe")));
            return Boxes.Answered;
        }
    }

    static int RunIn(string dir, string workingDir, DialogResult answer)
    {
        string old = Directory.GetCurrentDirectory();
        // ApplicationBase points at the install folder, so the program's assemblies load from
        // there.
        AppDomain domain = AppDomain.CreateDomain(dir, null, new AppDomainSetup { ApplicationBase = dir });
        try { return ((Runner)domain.CreateInstanceFromAndUnwrap(typeof(Runner).Assembly.Location, typeof(Runner).FullName)).Run(dir, workingDir, answer); }
        finally { AppDomain.Unload(domain); Directory.SetCurrentDirectory(old); }
    }

    [Fact]
    public void OkDeletesAllButUninstallExe()
    {
        string dir = MakeInstallFolder();
        // Started from another folder, it still uninstalls its own folder and leaves that one.
        string elsewhere = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(elsewhere);
        File.WriteAllText(Path.Combine(elsewhere, "user.txt"), "x");
        // Answering OK is expected to go through two boxes, and only Uninstall.exe may remain
        // afterwards.
        Assert.Equal(2, RunIn(dir, elsewhere, DialogResult.OK));
        Assert.Equal(new[] { Path.Combine(dir, "Uninstall.exe") }, Directory.GetFileSystemEntries(dir));
        Assert.True(File.Exists(Path.Combine(elsewhere, "user.txt")));
    }

    [Fact]
    public void CancelDeletesNothing()
    {
        string dir = MakeInstallFolder();
        // Cancel is expected after one box and leaves all eight entries: five folders and three
        // files.
        Assert.Equal(1, RunIn(dir, dir, DialogResult.Cancel));
        Assert.Equal(8, Directory.GetFileSystemEntries(dir).Length);
    }
}
