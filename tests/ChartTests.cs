/*
 * Chart drawing tests: each draws into an in-memory bitmap and judges it by counting pixels,
 * either of one exact grey taken as the grid colour or of anything not white. The coverage test
 * checks the log grid with stored pumps and again after deleting them, and the last test checks
 * the flow and head range taken from the stored curves of one pump type.
 */
using System;
using System.Drawing;
using PumpDLL;
using Xunit;

// P6 charts.
public class ChartTests
{
    /// <summary>
    /// Counts only pixels that are exactly opaque RGB 164, 164, 164; blended pixels of any other
    /// shade along a grid line are not counted.
    /// </summary>
    static int GreyPixels(Bitmap bmp, Rectangle area)
    {
        int grey = 0;
        for (int x = area.Left; x < area.Right; x++)
            for (int y = area.Top; y < area.Bottom; y++)
                if (bmp.GetPixel(x, y).ToArgb() == Color.FromArgb(255, 164, 164, 164).ToArgb())
                    grey++;
        return grey;
    }

    [Fact]
    public void CoverageChartDrawsTheLogGridOverThePumps()
    {
        Library.Create();
        Pumps.Add(Library.MakePump("OH1", 50, 200, "", 2900, 100));
        Pumps.Add(Library.MakePump("OH1", 80, 250, "", 2900, 300));
        // The second pass deletes both pumps first, so the grid must be drawn even when there are
        // no curves to cover.
        foreach (bool withPumps in new[] { true, false })
        {
            if (!withPumps)
            {
                Pumps.Delete("OH1", 2900, 50, 200, "");
                Pumps.Delete("OH1", 2900, 80, 250, "");
            }
            Bitmap bmp = new Bitmap(800, 520);
            Graphics g = Graphics.FromImage(bmp);
            Color background = Color.FromArgb(255, 255, 255, 255);
            g.Clear(background);
            Chart.DrawOverlappingCurves(g, "OH1", new[] { 2900 }, 1000, 5, 100, 40, 20, 720, 460, 0, 0.5f, background, bmp);
            g.Flush();

            // Flow 10 and 100 sit at a third and two thirds of the log width from 1 to 1000; head 10
            // at log 2 / log 20 of the curve area's height above its bottom.
            Assert.True(GreyPixels(bmp, new Rectangle(40 + 240 - 1, 20, 3, 460)) > 300);
            Assert.True(GreyPixels(bmp, new Rectangle(40 + 480 - 1, 20, 3, 460)) > 300);
            Assert.True(GreyPixels(bmp, new Rectangle(40 + 295, 20, 3, 460)) < 100); // the head lines only
            // Worked: log 2 / log 20 is about 0.2314, and 435 times that is about 100.6, cut to
            // 100, so y10 = 480 - 100 = 380 and the band checked is rows 379 to 381.
            int y10 = 20 + 460 - (int)(435 * Math.Log(2) / Math.Log(20));
            Assert.True(GreyPixels(bmp, new Rectangle(40, y10 - 1, 720, 3)) > 400);
        }
    }

    /// <summary>
    /// Renders on a white 600 by 400 bitmap and samples every second column and row, 300 by 200 =
    /// 60000 points, so a count is roughly a quarter of the pixels drawn.
    /// </summary>
    static int Drawn(Action<Graphics> draw)
    {
        Bitmap bmp = new Bitmap(600, 400);
        Graphics g = Graphics.FromImage(bmp);
        g.Clear(Color.White);
        draw(g);
        g.Flush();
        int drawn = 0;
        for (int x = 0; x < bmp.Width; x += 2)
            for (int y = 0; y < bmp.Height; y += 2)
                if (bmp.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                    drawn++;
        return drawn;
    }

    [Fact]
    public void PumpChartsDrawTheirCurves()
    {
        Library.Create();
        sPump pump = Library.MakePump("OH1", 50, 200, "", 2900, 100);
        sPumpSelector selector = new sPumpSelector { Q = 60, H = 40, types = new[] { "OH1" }, speeds = new[] { 2900 } };
        Assert.True(Drawn(g => pump.DrawRatedCurves(g, 500, 300, selector, true, true, true, true, true, true, true, true)) > 1000);
        Assert.True(Drawn(g => pump.DrawNPSH(g, 500, 300, selector, true, true, true, true)) > 500);
        Assert.True(Drawn(g => pump.DrawPower(g, 500, 300, selector, 1000, true, true, true, true)) > 500);

        // P7: the lab curves through the test points, with their tolerance boxes.
        PointF[] lab = { new PointF(20, 50), new PointF(40, 48), new PointF(60, 44), new PointF(80, 38), new PointF(100, 30) };
        sLabTestPoint[] test = { new sLabTestPoint { PG = new PointF(60, 44), QTolMin = 5, QTolMax = 5, HTolMin = 3, HTolMax = 3 } };
        Assert.True(Drawn(g => sPump.DrawLabCurve(g, 500, 300, lab, test)) > 300);
        Assert.True(Drawn(g => sPump.DrawLabPowerCurve(g, 500, 300, lab, test)) > 300);
        Assert.True(Drawn(g => sPump.DrawLabEfficiencyCurve(g, 500, 300, lab, test)) > 300);
    }

    [Fact]
    public void OverlappingRangeSpansTheStoredPumps()
    {
        Library.Create();
        Pumps.Add(Library.MakePump("OH1", 50, 200, "", 2900, 100));
        Pumps.Add(Library.MakePump("OH1", 80, 250, "", 2900, 300));
        Pumps.Add(Library.MakePump("OH2", 80, 250, "", 2900, 900));
        // Worked: each pump's smallest curve has d = 0.76, so the 100-flow pump gives qMin = 0.2 *
        // 100 * 0.76 = 15.2 and hMin = 30 * 0.76² ≈ 17.33, while the 300-flow pump's largest curve
        // gives qMax = 300 and hMax = 50. The OH2 pump, reaching 900, is of a type not asked for.
        sOverlappingMinMax range = PumpSelector.GetOverlappingCurvesMinMax(new[] { "OH1" }, new[] { 2900 }, 1);
        Assert.Equal(new[] { 20 * 0.76f, 300, 30 * 0.76f * 0.76f, 50 },
            new[] { range.qMin, range.qMax, range.hMin, range.hMax });
    }
}
