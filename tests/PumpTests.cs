/*
 * Tests the pump libraries end to end: the pump type table, stored pump models with five impeller
 * curves, selection of pumps for a duty point, performance at a point, and lab-test acceptance.
 * Library.MakePump builds a pump whose first curve has five points ending at the given flow, with
 * smaller impellers scaled from it. Library.Create resets the shared store at the start of each
 * test. Most expected values are traced from the largest impeller's points.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PumpDLL;
using Xunit;

// P2 pump types.
public class PumpTypeTests
{
    [Fact]
    public void PumpTypesAreAddedRenamedListedAndDeleted()
    {
        Library.Create();
        PumpTypes.Add(new sPumpType { Name = "OH1", Desc = "End suction", Catalogue = "oh1.pdf", Brochure = "b.pdf", image = "oh1.png" });
        PumpTypes.Add(new sPumpType { Name = "VS4", Desc = "Vertical", Catalogue = "", Brochure = "", image = "" });
        Assert.Equal("oh1.pdf", PumpTypes.GetDetails("OH1").Catalogue);

        // The update renames the key from OH1 to OH2, so the old name is no longer available.
        PumpTypes.Update("OH1", new sPumpType { Name = "OH2", Desc = "Between bearings", Catalogue = "", Brochure = "", image = "" });
        Assert.False(PumpTypes.IsAvailable("OH1"));
        Assert.Equal("Between bearings", PumpTypes.GetDetails("OH2").Desc);
        Assert.Equal(new[] { "OH2", "VS4" }, PumpTypes.GetTypes());
        ComboBox combo = new ComboBox();
        PumpTypes.FillComboBox(combo);
        Assert.Equal(new object[] { "OH2", "VS4" }, combo.Items.Cast<object>().ToArray());

        PumpTypes.Delete("VS4");
        Assert.Equal(new[] { "OH2" }, PumpTypes.GetTypes());
        // A missing type comes back as an empty record with a null Name, not as a failure.
        Assert.Null(PumpTypes.GetDetails("VS4").Name);
    }
}

// P3 pump models with five curves.
public class PumpModelTests
{
    [Fact]
    public void PumpsAreStoredFoundByKeyOrNameFilteredUpdatedAndDeleted()
    {
        Library.Create();
        Pumps.Add(Library.MakePump("OH1", 50, 200, "", 2900, 100));
        // The last MakePump argument sets the flow at the curve's end, as Q[4] = 300 shows.
        Pumps.Add(Library.MakePump("OH1", 80, 250, "L", 2900, 300));
        Pumps.Add(Library.MakePump("OH1", 65, 315, "", 1450, 50));

        sPump pump = Pumps.GetDetails("OH1", 2900, 80, 250, "L");
        Assert.Equal(300, pump.pumpCurves[0].Q[4]);
        // A lookup by full name and a lookup by its parts must give the same fitted coefficients.
        Assert.Equal(pump.pumpCurves[3].Coeff, Pumps.GetDetails("OH1-80-250-L-2900").pumpCurves[3].Coeff);
        Assert.Equal(200, Pumps.GetDetails("OH1-50-200-2900").model2);
        // The suffix "L" is part of the name, so leaving it out finds nothing.
        Assert.Null(Pumps.GetDetails("OH1-80-250-2900"));
        Assert.Equal(2, Pumps.GetAllDetails(new[] { "OH1" }, new[] { 2900 }).Length);
        Assert.Equal(65, Pumps.GetAllDetails("OH1", 1450).Single().model1);

        pump.size1 = 99;
        pump.pumpCurves[0].H[0] = 60;
        Pumps.Update("OH1", 2900, 80, 250, "L", pump);
        Assert.Equal(99, Pumps.GetDetails("OH1", 2900, 80, 250, "L").size1);
        Assert.Equal(60, Pumps.GetDetails("OH1", 2900, 80, 250, "L").pumpCurves[0].H[0]);

        ComboBox models1 = new ComboBox(), models2 = new ComboBox();
        Pumps.FillComboBoxModel1(models1, "OH1", 2900);
        Pumps.FillComboBoxModel2(models2, "OH1", 2900);
        // Model lists hold each distinct value for the type and speed, and the first one becomes
        // the combo's text.
        Assert.Equal(new object[] { "50", "80" }, models1.Items.Cast<object>().ToArray());
        Assert.Equal("50", models1.Text);
        Assert.Equal(new object[] { "200", "250" }, models2.Items.Cast<object>().ToArray());

        // Under a comma culture the fractional curve values still go into the SQL with a point.
        Library.WithCommaDecimals(() =>
        {
            Pumps.Add(Library.MakePump("OH1", 40, 160, "", 2900, 50));
            pump.pumpCurves[1].H[0] = 47.5f;
            Pumps.Update("OH1", 2900, 80, 250, "L", pump);
        });
        // Curve 1 is the first curve scaled by impeller ratio 0.94 with head scaled by its square,
        // so its first head is 50·0.94².
        Assert.Equal(50 * 0.94f * 0.94f, Pumps.GetDetails("OH1-40-160-2900").pumpCurves[1].H[0], 3);
        Assert.Equal(47.5f, Pumps.GetDetails("OH1", 2900, 80, 250, "L").pumpCurves[1].H[0]);

        Pumps.Delete("OH1", 2900, 80, 250, "L");
        Assert.False(Pumps.IsAvailable("OH1", 2900, 80, 250, "L"));
        Assert.True(Pumps.IsAvailable("OH1", 2900, 50, 200, ""));
    }
}

// P4 pump selection for a duty point.
public class SelectionTests
{
    [Fact]
    public void SelectionKeepsThePumpsCoveringTheDutyOrderedByValue()
    {
        Library.Create();
        Pumps.Add(Library.MakePump("OH1", 50, 200, "", 2900, 100));
        Pumps.Add(Library.MakePump("OH1", 80, 250, "", 2900, 300));
        sPumpSelector selector = new sPumpSelector { Q = 60, H = 40, types = new[] { "OH1" }, speeds = new[] { 2900 }, ImpellerType = "All" };

        // Both pumps cover 60 m³/h at 40 m at 2900 rpm, and are returned best value first.
        sSelectedPump[] both = PumpSelector.SelectPumps(selector, 1000);
        Assert.Equal(new[] { "OH1-50-200-2900", "OH1-80-250-2900" }, both.Select(p => p.pump.GetPumpName()).ToArray());
        Assert.True(both[0].value > both[1].value);
        ListView list = new ListView();
        PumpSelector.FillListBox(list, selector, 1000);
        Assert.Equal(new[] { "OH1-50-200-2900", "OH1-80-250-2900" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());

        // 120 m3/h lies past the end of the smaller pump's curves.
        selector.Q = 120;
        // The 50-200 pump's curves end at 100 m³/h, so only the larger pump remains.
        Assert.Equal("OH1-80-250-2900", PumpSelector.SelectPumps(selector, 1000).Single().pump.GetPumpName());

        // NPSH available below the smaller pump's required value marks it and ranks it last.
        selector.Q = 60;
        selector.bNPSH = true;
        selector.npsh = 3;
        sSelectedPump[] npsh = PumpSelector.SelectPumps(selector, 1000);
        Assert.Equal("OH1-80-250-2900", npsh[0].pump.GetPumpName());
        // The flagged pump is kept in the result but marked red.
        Assert.True(npsh[1].spec.DefectNPSH && npsh[1].bRed);
    }
}

// P5 performance at a duty point, P7 lab test evaluation.
public class PerformanceTests
{
    [Fact]
    public void SpecAtAPointOnTheCurveMatchesItsData()
    {
        Library.Create();
        Pumps.Add(Library.MakePump("OH1", 50, 200, "", 2900, 100));
        // The pump is read back from the store, so the spec uses the stored coefficients.
        sPump pump = Pumps.GetDetails("OH1-50-200-2900");
        // The largest impeller's third point: 60 m3/h, 44 m, 9 kW, NPSH 2.8 m.
        sPumpSelector selector = new sPumpSelector { Q = 60, H = 44 };
        sPumpSpec spec = pump.GetPumpSpec(selector);
        // Efficiency is ρ·g·Q·H over shaft power: 1000·9.81·(60/3600)·44/9000 ≈ 0.799, or 79.9 %.
        float efficiency = (float)(1000 * 9.81 * 60 / 3600 * 44 / 9000 * 100);
        Assert.Equal(44, spec.HMax, 1);
        Assert.Equal(efficiency, spec.Efficiency, 1);
        Assert.Equal(2.8f, spec.NPSH, 1);
        Assert.Equal(9000, spec.Power, 0);
        Assert.Equal(Pumps.GetPBHP(60, 44, 1000, spec.Efficiency / 100), spec.Power, 0);
        // On the largest impeller the flow runs out at 100 m³/h, and the head at zero flow is 50
        // m.
        Assert.Equal(100, pump.GetQEnd(60, 44, 1), 1);
        Assert.Equal(50, pump.GetShutoffHead(60, 44, 1), 1);
        Assert.Equal(new[] { 60f, 44, 80, 250 }, new[] { pump.GetQBEP(60, 44, 1), pump.GetHBEP(60, 44, 1), pump.GetBEP(60, 44, 1),
            pump.GetImpellerSize(60, 44, 1) }.Select(v => (float)Math.Round(v, 1)).ToArray());
        sPumpValue value = pump.GetPumpValue(60, 44, 1, 3);
        // NPSH available of 3 is still flagged against the 2.8 m read at this point. Passing −1
        // raises no NPSH flag.
        Assert.True(value.DefectNPSH && !value.DefectPreferedRegion);
        Assert.False(pump.GetPumpValue(60, 44, 1, -1).DefectNPSH);

        selector.bViscosity = true;
        selector.viscosity = 200;
        sPumpSpec viscous = pump.GetPumpSpec(selector);
        // At 200 cP both the head and the efficiency must drop clearly below their water values.
        Assert.True(viscous.HMax < spec.HMax - 1);
        Assert.True(viscous.Efficiency < spec.Efficiency - 5);
        sViscosityFactors factors = pump.pumpCurves[0].ComputeViscosityFactors(200, 60);
        Assert.True(factors.CH < 1 && factors.CQ < 1 && factors.Ceff < 1);
    }

    [Fact]
    public void EndHeadIsInterpolatedBetweenTheBracketingCurves()
    {
        Library.Create();
        sPump pump = Library.MakePump("OH1", 50, 200, "", 2900, 100);
        // Between impellers 0.94 and 0.88, whose end heads are 30·0.94² and 30·0.88².
        float d = 0.91f;
        // Q scaled by d and H by d² keep the point on the affinity curve through (60, 44). The end
        // heads bracket it at 30·0.94² ≈ 26.5 and 30·0.88² ≈ 23.2, and the end flows at 94 and 88.
        Assert.InRange(pump.GetHEnd(60 * d, 44 * d * d, 1), 24f, 25.8f);
        Assert.InRange(pump.GetQEnd(60 * d, 44 * d * d, 1), 89f, 93f);
        // For a viscous liquid each curve's end head takes its head factor, as the spec shows.
        sPumpSpec viscous = pump.GetPumpSpec(new sPumpSelector { Q = 60 * d, H = 44 * d * d, bViscosity = true, viscosity = 200 });
        Assert.Equal(viscous.HEnd, pump.GetHEnd(60 * d, 44 * d * d, 200), 2);
    }

    [Fact]
    public void MaxRatedPowerIsThePowerAtTheEndOfTheDutyCurve()
    {
        Library.Create();
        sPump pump = Library.MakePump("OH1", 50, 200, "", 2900, 100);
        // On the largest impeller the curve ends at 100 m3/h, where its power point is 12.5 kW.
        Assert.Equal(12500, pump.GetMaxPowerRated(60, 44, 1, 1000), 0);
        float max = pump.pumpCurves[0].GetMaxPower(1, 1000);
        // The real maximum may exceed the curve's maximum by up to a tenth.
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
                // Curve i's NPSH flows are scaled by 1 + 0.06·i, so curve 1 ends at 106 where
                // curve 0 ends at 100. Each further curve's last NPSH value is 0.5 m lower.
                pump.pumpCurves[i].QNPSH[k] = (20 + 20 * k) * (1 + 0.06f * i);
                pump.pumpCurves[i].NPSH[k] = new[] { 1.5f, 2, 2.8f, 4, 5.5f - 0.5f * i }[k];
            }
        // The coefficients must be refitted after editing the tables, or the old fit would still
        // be used.
        pump.ComputeCoeff();
        // The line from (100, 5.5) to (106, 5) falls 0.5/6 per m³/h, so at 102 it gives 5.5 −
        // 2·0.5/6 ≈ 5.33.
        Assert.Equal(5.5f - 0.5f * 2 / 6, pump.GetNPSH(102, 27, 1), 2);
    }

    [Fact]
    public void LabCurveIsAcceptedWhenItPassesThroughEachToleranceBox()
    {
        PointF[] lab = { new PointF(20, 50), new PointF(40, 48), new PointF(60, 44), new PointF(80, 38), new PointF(100, 30) };
        Func<float, bool> accepts = h => sPump.IsLabCurveAcceptable(lab, 0,
            new[] { new sLabTestPoint { PG = new PointF(70, h), QTolMin = 2, QTolMax = 2, HTolMin = 2, HTolMax = 2 } });
        // Between (60,44) and (80,38) the curve passes about 41 m near 70 m³/h. A box centred at
        // 41.3 holds it, and one centred at 46 does not.
        Assert.True(accepts(41.3f));
        Assert.False(accepts(46));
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
        // The line H = (50/60)·Q meets the head curve near 54 m³/h, where power is below the 9 kW
        // it has at 60. So 8.6 passes and 9 fails.
        Assert.True(accepts(8.6f));
        Assert.False(accepts(9f));
    }
}
