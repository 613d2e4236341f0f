using System;
using System.Globalization;
using System.IO;
using System.Threading;
using PumpDLL;

// A new database in a new temp folder, which becomes the working folder as the library expects.
static class Library
{
    public static string Create()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        Directory.SetCurrentDirectory(dir);
        string file = Path.Combine(dir, "pumps.sdf");
        DataBase.CreateNewDataBase(file);
        Settings.SetDataBaseName(file);
        return file;
    }

    // Runs the calls under German number formats, whose decimal separator is a comma.
    public static void WithCommaDecimals(Action action)
    {
        CultureInfo old = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try { action(); }
        finally { Thread.CurrentThread.CurrentCulture = old; }
    }

    // Writes the tab-separated rows where the importers read them, then runs the importer.
    public static void Import(Action read, params string[] rows)
    {
        Write("jsmith", rows);
        read();
    }

    // C:\Users\<user>\Desktop\corrosion.txt, which MONO_IOMAP=all finds below the working folder.
    public static void Write(string user, params string[] rows)
    {
        string dir = Path.Combine(Directory.GetCurrentDirectory(), "C:", "Users", user, "Desktop");
        Directory.CreateDirectory(dir);
        File.WriteAllLines(Path.Combine(dir, "corrosion.txt"), rows);
    }

    // Five impeller curves, the largest first; flow scales with the impeller, head with its square.
    public static sPump MakePump(string type, int model1, int model2, string suffix, int speed, float flow)
    {
        float[] q = { 0.2f, 0.4f, 0.6f, 0.8f, 1f }, h = { 50, 48, 44, 38, 30 };
        float[] power = { 5, 7, 9, 11, 12.5f }, npsh = { 1.5f, 2, 2.8f, 4, 5.5f };
        sPump pump = new sPump { type = type, model1 = model1, model2 = model2, suffix = suffix, speed = speed, size1 = model1, size2 = model2 };
        for (int i = 0; i < 5; i++)
        {
            sPumpCurve curve = pump.pumpCurves[i];
            float d = 1 - 0.06f * i;
            curve.ImpSize = 250 * d;
            curve.ImpSizeNPSH = curve.ImpSize;
            curve.QBEP = 0.6f * flow * d;
            curve.HBEP = 44 * d * d;
            curve.BEP = 80;
            for (int k = 0; k < 5; k++)
            {
                curve.Q[k] = curve.QPower[k] = curve.QNPSH[k] = q[k] * flow * d;
                curve.H[k] = h[k] * d * d;
                curve.Power[k] = power[k] * flow / 100 * d * d * d;
                curve.NPSH[k] = npsh[k];
            }
        }
        pump.ComputeCoeff();
        return pump;
    }
}
