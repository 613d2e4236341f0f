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
        File.WriteAllText(Path.Combine(dir, "Uninstall.exe"), "x");
        File.WriteAllText(Path.Combine(dir, "PumpDLL.dll"), "x");
        File.WriteAllText(Path.Combine(dir, "setting.cfg"), "x");
        return dir;
    }

    // Each run is a program of its own: Mono's Windows Forms runs one Application.Run per domain.
    public class Runner : MarshalByRefObject
    {
        public int Run(string dir, DialogResult answer)
        {
            Directory.SetCurrentDirectory(dir);
            Boxes.Answering(answer, () => typeof(Uninstall.Form1).Assembly.EntryPoint.Invoke(null, null));
            return Boxes.Answered;
        }
    }

    static int RunIn(string dir, DialogResult answer)
    {
        string old = Directory.GetCurrentDirectory();
        AppDomain domain = AppDomain.CreateDomain(dir, null, AppDomain.CurrentDomain.SetupInformation);
        try { return ((Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName)).Run(dir, answer); }
        finally { AppDomain.Unload(domain); Directory.SetCurrentDirectory(old); }
    }

    [Fact]
    public void OkDeletesAllButUninstallExe()
    {
        string dir = MakeInstallFolder();
        Assert.Equal(2, RunIn(dir, DialogResult.OK));
        Assert.Equal(new[] { Path.Combine(dir, "Uninstall.exe") }, Directory.GetFileSystemEntries(dir));
    }

    [Fact]
    public void CancelDeletesNothing()
    {
        string dir = MakeInstallFolder();
        Assert.Equal(1, RunIn(dir, DialogResult.Cancel));
        Assert.Equal(8, Directory.GetFileSystemEntries(dir).Length);
    }
}
