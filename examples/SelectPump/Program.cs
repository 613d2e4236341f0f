// Uses PumpDLL as its caller would: stores two pumps, selects for a duty point and draws the
// coverage chart.
//   mono SelectPump.exe <database file> <flow m3/h> <head m> <chart.png>
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using PumpDLL;

static class Program
{
    // Five impellers from the largest down: diameter, then head, NPSH and power at each flow.
    static sPump MakePump(int model1, int model2, float[] flow, float[] diameter, float[,] head, float[,] npsh, float[,] power)
    {
        // The size fields copy the model numbers, and speed is 2900, matching the OH2 type and the
        // 2900 speed that Main later asks the selector for. pumpCurves and each curve's point
        // arrays are used here without being created.
        sPump pump = new sPump { type = "OH2", model1 = model1, model2 = model2, size1 = model1, size2 = model2, speed = 2900, suffix = "" };
        for (int i = 0; i < 5; i++)
        {
            sPumpCurve curve = pump.pumpCurves[i];
            // Flows are scaled by the ratio of this impeller to the largest: for the first pump,
            // impeller 209 gives 209/219 ≈ 0.954, so its top flow 70 becomes about 66.8, while
            // head, NPSH and power keep their given values.
            float d = diameter[i] / diameter[0];
            curve.ImpSize = curve.ImpSizeNPSH = diameter[i];
            for (int k = 0; k < 5; k++)
            {
                curve.Q[k] = curve.QNPSH[k] = curve.QPower[k] = flow[k] * d;
                curve.H[k] = head[i, k];
                curve.NPSH[k] = npsh[i, k];
                curve.Power[k] = power[i, k];
            }
            // The fourth point is taken as the best-efficiency point, with a fixed 78 for every
            // curve; on the largest 50-200 impeller, that gives 55 m3/h at 46 m.
            curve.QBEP = curve.Q[3];
            curve.HBEP = curve.H[3];
            curve.BEP = 78;
        }
        // Runs once, after all five curves are filled in.
        pump.ComputeCoeff();
        return pump;
    }

    static int Main(string[] args)
    {
        if (args.Length != 4)
        {
            Console.WriteLine("usage: SelectPump <database file> <flow m3/h> <head m> <chart.png>");
            return 1;
        }
        string dataBase = Path.GetFullPath(args[0]);
        // InvariantCulture makes a dot the decimal separator whatever the machine's locale, so
        // 12.5 reads as 12.5; malformed text throws FormatException.
        float flow = float.Parse(args[1], CultureInfo.InvariantCulture);
        float head = float.Parse(args[2], CultureInfo.InvariantCulture);

        // Existence is checked before creation, so the two sample pumps go only into a new file,
        // and later runs reuse them instead of adding duplicates.
        bool created = !File.Exists(dataBase);
        if (created)
            DataBase.CreateNewDataBase(dataBase);
        // Set on every run, for new and existing files alike, before any table below is read or
        // written.
        Settings.SetDataBaseName(dataBase);
        if (created)
        {
            PumpTypes.Add(new sPumpType { Name = "OH2", Desc = "Between-bearing process pump", Catalogue = "", Brochure = "", image = "" });
            Pumps.Add(MakePump(50, 200, new float[] { 10, 25, 40, 55, 70 }, new float[] { 219, 209, 199, 189, 179 },
                new float[,] { { 58, 56, 52, 46, 38 }, { 53, 51, 47, 42, 34 }, { 48, 46, 43, 38, 31 }, { 43, 42, 38, 34, 28 }, { 39, 37, 34, 30, 25 } },
                new float[,] { { 1.2f, 1.5f, 2.1f, 3.0f, 4.4f }, { 1.2f, 1.5f, 2.0f, 2.9f, 4.2f }, { 1.1f, 1.4f, 1.9f, 2.8f, 4.0f }, { 1.1f, 1.4f, 1.9f, 2.7f, 3.8f }, { 1.0f, 1.3f, 1.8f, 2.6f, 3.6f } },
                new float[,] { { 4.1f, 6.0f, 7.6f, 8.9f, 9.8f }, { 3.6f, 5.2f, 6.6f, 7.7f, 8.5f }, { 3.1f, 4.5f, 5.7f, 6.6f, 7.3f }, { 2.7f, 3.8f, 4.9f, 5.7f, 6.2f }, { 2.3f, 3.3f, 4.2f, 4.8f, 5.3f } }));
            Pumps.Add(MakePump(80, 250, new float[] { 30, 70, 110, 150, 190 }, new float[] { 269, 256, 243, 230, 217 },
                new float[,] { { 88, 85, 80, 71, 58 }, { 80, 77, 72, 64, 52 }, { 72, 69, 65, 58, 47 }, { 64, 62, 58, 52, 42 }, { 57, 55, 52, 46, 37 } },
                new float[,] { { 1.8f, 2.2f, 3.0f, 4.3f, 6.2f }, { 1.8f, 2.1f, 2.9f, 4.1f, 5.9f }, { 1.7f, 2.0f, 2.8f, 3.9f, 5.6f }, { 1.7f, 2.0f, 2.7f, 3.7f, 5.3f }, { 1.6f, 1.9f, 2.6f, 3.5f, 5.0f } },
                new float[,] { { 19, 28, 36, 42, 46 }, { 16.5f, 24, 31, 36, 39.5f }, { 14, 20.5f, 26.5f, 31, 34 }, { 12, 17.5f, 22.5f, 26, 28.5f }, { 10, 15, 19, 22, 24 } }));
        }

        // Type and speed match what MakePump stores for the seeded pumps.
        sPumpSelector selector = new sPumpSelector { Q = flow, H = head, types = new[] { "OH2" }, speeds = new[] { 2900 }, ImpellerType = "All" };
        sSelectedPump[] selected = PumpSelector.SelectPumps(selector, 1000);
        if (selected.Length == 0)
            Console.WriteLine("No pump covers {0} m3/h at {1} m.", flow, head);
        foreach (sSelectedPump pump in selected)
            Console.WriteLine("{0}: efficiency {1:0.0} %, NPSH required {2:0.00} m, power {3:0.00} kW",
                pump.pump.GetPumpName(), pump.spec.Efficiency, pump.spec.NPSH, pump.spec.Power / 1000);

        sOverlappingMinMax range = PumpSelector.GetOverlappingCurvesMinMax(selector.types, selector.speeds, 1);
        Bitmap chart = new Bitmap(800, 520);
        Color background = Color.FromArgb(255, 255, 255, 255);
        Graphics g = Graphics.FromImage(chart);
        g.Clear(background);
        // The limits passed widen the overlap range by 20 % above the largest flow and head and 20
        // % below the smallest head: a qMax of 190 gives 228.
        Chart.DrawOverlappingCurves(g, "OH2", selector.speeds, range.qMax * 1.2f, range.hMin * 0.8f, range.hMax * 1.2f, 40, 20, 720, 460, 1, 0.5f, background, chart);
        // The Graphics is released before the bitmap is saved.
        g.Dispose();
        chart.Save(args[3], ImageFormat.Png);
        Console.WriteLine("Coverage chart written to {0}", args[3]);
        return 0;
    }
}
