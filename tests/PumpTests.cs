using System;
using System.Drawing;
using PumpDLL;
using Xunit;

// P5 performance at a duty point, P7 lab test evaluation.
public class PerformanceTests
{
    [Fact]
    public void EndHeadIsInterpolatedBetweenTheBracketingCurves()
    {
        Library.Create();
        sPump pump = Library.MakePump("OH1", 50, 200, "", 2900, 100);
        // Between impellers 0.94 and 0.88, whose end heads are 30·0.94² and 30·0.88².
        float d = 0.91f;
        Assert.InRange(pump.GetHEnd(60 * d, 44 * d * d, 1), 24f, 25.8f);
        Assert.InRange(pump.GetQEnd(60 * d, 44 * d * d, 1), 89f, 93f);
    }

    [Fact]
    public void MaxRatedPowerIsThePowerAtTheEndOfTheDutyCurve()
    {
        Library.Create();
        sPump pump = Library.MakePump("OH1", 50, 200, "", 2900, 100);
        // On the largest impeller the curve ends at 100 m3/h, where its power point is 12.5 kW.
        Assert.Equal(12500, pump.GetMaxPowerRated(60, 44, 1, 1000), 0);
        float max = pump.pumpCurves[0].GetMaxPower(1, 1000);
        Assert.InRange(pump.pumpCurves[0].GetRealMaxPower(1, 1000), max, max * 1.1f);
    }

    [Fact]
    public void NpshIsCappedByTheLineThroughTheEndPoints()
    {
        Library.Create();
        sPump pump = Library.MakePump("OH1", 50, 200, "", 2900, 100);
        // The smaller impellers' NPSH tables reach further: 100 m3/h at 5.5 m on the largest,
        // 106 m3/h at 5 m on the next.
        for (int i = 0; i < 5; i++)
            for (int k = 0; k < 5; k++)
            {
                pump.pumpCurves[i].QNPSH[k] = (20 + 20 * k) * (1 + 0.06f * i);
                pump.pumpCurves[i].NPSH[k] = new[] { 1.5f, 2, 2.8f, 4, 5.5f - 0.5f * i }[k];
            }
        pump.ComputeCoeff();
        Assert.Equal(5.5f - 0.5f * 2 / 6, pump.GetNPSH(102, 27, 1), 2);
    }

    [Fact]
    public void LabPowerIsCheckedWhereTheLineThroughTheGuaranteePointMeetsTheCurve()
    {
        PointF[] hq = { new PointF(20, 50), new PointF(40, 48), new PointF(60, 44), new PointF(80, 38), new PointF(100, 30) };
        PointF[] power = { new PointF(20, 5), new PointF(40, 7), new PointF(60, 9), new PointF(80, 11), new PointF(100, 12.5f) };
        // The guarantee point lies above the curve, so the line from the origin meets it left of 60.
        PointF guarantee = new PointF(60, 50);
        Func<float, bool> accepts = p => sPump.IsLabPowerCurveAcceptable(power, 0,
            new[] { new sLabTestPoint { PG = new PointF(60, p), HTolMin = 1, HTolMax = 1 } }, hq, guarantee);
        Assert.True(accepts(8.6f));
        Assert.False(accepts(9f));
    }
}

// P12 mechanical data per model.
public class MechanicalTests
{
    [Fact]
    public void WeightVS4InterpolatesBetweenNeighbourStepsAndExtrapolatesBeyond()
    {
        Library.Create();
        Library.Import(ReadDataBaseFromExcell.ReadPumpWeightVS4, "100 – 250\t800\t1000\t1100\t1150\t1600\t2000");
        sPump pump = Library.MakePump("VS4", 100, 250, "", 1450, 100);
        Assert.Equal(1050, pump.GetWeightVS4(2.5f), 2);
        Assert.Equal(2400, pump.GetWeightVS4(7), 2);
    }
}
