/*
 * Exercises the motor, motor-dimension, safe-area and coupling tables through their
 * Add/GetDetails/Update/Delete/IsAvailable calls. It also checks the selection rules that pick the
 * smallest rating covering a required power. Each test starts with Library.Create and, where units
 * matter, DefaultUnits.Reset, because the tables and the default units are shared static state.
 * Pump-driven motor selection, the motor electrical spec and the derating and service factors are
 * checked with worked numbers.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PumpDLL;
using Xunit;

// P8 motor data, P9 motor and coupling selection.
public class MotorTests
{
    /// <summary>
    /// Derived fields follow fixed rules so tests can predict them: Speed is rpm − 40 (2900 gives
    /// 2860, 1450 gives 1410), IN is twice the kW and Mass is ten times the kW.
    /// </summary>
    static sMotor NewMotor(string type, int rpm, float kw, string frame)
    {
        return new sMotor { type = type, rpm = rpm, KW = kw, hp = kw / 0.75f, Speed = rpm - 40, Frame = frame,
            Etta = 88, CosPhi = 0.85f, IN = kw * 2, IS_IN = 7, Mass = kw * 10 };
    }

    [Fact]
    public void FlameproofLabelsSelectTheStoredFlameproofMotors()
    {
        Library.Create();
        Motor.Add(NewMotor("EExd EExde II", 2900, 5.5f, "132S"));
        Motor.Add(NewMotor("EExd EExde II", 2900, 7.5f, "132M"));
        // Each label must reach the stored "EExd EExde II" rows. A demand of 6000 exceeds the 5.5
        // kW motor's 5500, so the 7.5 kW motor on frame 132M is expected.
        foreach (string label in new[] { "EExd II T4", "EExde II T4", "EExd, EExde II T4" })
            Assert.Equal("132M", Motor.SelectMotor(label, 2900, 6000).Frame);
    }

    static sMotorSafeArea NewSafeAreaMotor(int rpm, float kw, string frame)
    {
        return new sMotorSafeArea { rpm = rpm, KW = kw, hp = kw / 0.75f, Speed = rpm - 40, Frame = frame,
            Ett = 87, Etta = 88, CosPhi = 0.86f, IN = kw * 2, IS_IN = 7, Mass = kw * 9, NoiseData = 70 };
    }

    static sCoupling NewCoupling(int size, int motorSide, int pumpSide)
    {
        return new sCoupling { size = size, TkN = size * 10, MotorSideBoreDia = motorSide, PumpSideBoreDia = pumpSide,
            SpacerLZ = 100, SpacerBetweenShaft = 140, Weight = size / 10f };
    }

    [Fact]
    public void MotorTablesAddGetUpdateAndDelete()
    {
        Library.Create();
        Motor.Add(NewMotor("EExe II", 1450, 11, "160M"));
        // Lookups key on the derived Speed (1410), not on the rpm of 1450 given when adding.
        Assert.True(Motor.IsAvailable("EExe II", 1410, "160M", 11));
        Assert.Equal(22, Motor.GetDetails("EExe II", 1410, "160M", 11).IN);
        sMotor motor = NewMotor("EExe II", 1450, 11, "160L");
        // Changing the frame in an update moves the row off its old key, so the old key then
        // reports unavailable.
        Motor.Update("EExe II", 1410, "160M", 11, motor);
        Assert.False(Motor.IsAvailable("EExe II", 1410, "160M", 11));
        Assert.Equal("160L", Motor.GetAllDetails().Single().Frame);
        Motor.Delete("EExe II", 1410, "160L", 11);
        Assert.Empty(Motor.GetAllDetails());

        sMotorDimensions dimensions = new sMotorDimensions { type = "EExe II", Frame = "160M", Pole2 = true, Pole4 = true, FlangeSize = "FF300", a = 254, b = 210, f = 300, k = 600, p = 350, PhiD = 42 };
        MotorDimensions.Add(dimensions);
        // The dimension row is flagged for the first two pole settings only. Speed 1450 finds it,
        // while 960 gets back an empty record whose Frame is null instead of a missing result.
        Assert.Equal(42, MotorDimensions.GetDetails("EExe II", "160M", 1450).PhiD);
        Assert.Null(MotorDimensions.GetDetails("EExe II", "160M", 960).Frame);
        dimensions.PhiD = 48;
        MotorDimensions.Update("EExe II", "160M", true, true, false, false, dimensions);
        Assert.Equal(48, MotorDimensions.GetDetails("EExe II", "160M", true, true, false, false).PhiD);
        MotorDimensions.Delete("EExe II", "160M", true, true, false, false);
        Assert.False(MotorDimensions.IsAvailable("EExe II", "160M", true, true, false, false));

        MotorSafeArea.Add(NewSafeAreaMotor(2900, 15, "160M"));
        Assert.True(MotorSafeArea.IsAvailable("160M", 2860, 15));
        sMotorSafeArea safe = NewSafeAreaMotor(2900, 15, "160M");
        safe.NoiseData = 72;
        MotorSafeArea.Update("160M", 2860, 15, safe);
        Assert.Equal(72, MotorSafeArea.GetDetails("160M", 2860, 15).NoiseData);
        MotorSafeArea.Delete("160M", 2860, 15);
        Assert.False(MotorSafeArea.IsAvailable("160M", 2860, 15));

        sMotorSafeAreaDimensions safeDimensions = new sMotorSafeAreaDimensions { Frame = "160M", Pole2 = true, FlangeSize = "FF300", a = 254, b = 210, f = 300, k = 600, p = 350, PhiD = 42 };
        MotorSafeAreaDimensions.Add(safeDimensions);
        Assert.Equal(600, MotorSafeAreaDimensions.GetDetails("160M", 2900).k);
        safeDimensions.k = 640;
        MotorSafeAreaDimensions.Update("160M", true, false, false, false, safeDimensions);
        Assert.Equal(640, MotorSafeAreaDimensions.GetDetails("160M", true, false, false, false).k);
        MotorSafeAreaDimensions.Delete("160M", true, false, false, false);
        Assert.False(MotorSafeAreaDimensions.IsAvailable("160M", true, false, false, false));

        Couplings.Add(NewCoupling(5, 42, 32));
        Assert.True(Couplings.IsAvailable(5));
        // This update changes the key itself from size 5 to size 6, so the record is read back
        // under 6.
        Couplings.Update(5, NewCoupling(6, 48, 38));
        Assert.Equal(48, Couplings.GetDetails(6).MotorSideBoreDia);
        Couplings.Delete(6);
        Assert.False(Couplings.IsAvailable(6));

        // Fractional values keep their decimal point in the SQL under a comma culture.
        Library.WithCommaDecimals(() =>
        {
            Motor.Add(NewMotor("EExe II", 2900, 5.5f, "132S"));
            Assert.Equal(11, Motor.GetDetails("EExe II", 2860, "132S", 5.5f).IN);
            MotorSafeArea.Add(NewSafeAreaMotor(2900, 5.5f, "132S"));
            Assert.Equal(49.5f, MotorSafeArea.GetDetails("132S", 2860, 5.5f).Mass);
            dimensions.a = 254.5f;
            // The row deleted above can be added again, now with a fractional value in it.
            MotorDimensions.Add(dimensions);
            dimensions.b = 210.5f;
            MotorDimensions.Update("EExe II", "160M", true, true, false, false, dimensions);
            sMotorDimensions stored = MotorDimensions.GetDetails("EExe II", "160M", 1450);
            Assert.Equal(new[] { 254.5f, 210.5f }, new[] { stored.a, stored.b });
        });
    }

    [Fact]
    public void SelectionPicksTheSmallestRatingThatCovers()
    {
        Library.Create();
        DefaultUnits.Reset();
        // The ratings are added out of order, so the expected picks cannot depend on insertion
        // order.
        foreach (float kw in new[] { 7.5f, 5.5f, 11 })
        {
            Motor.Add(NewMotor("EExe II", 2900, kw, "M" + kw));
            MotorSafeArea.Add(NewSafeAreaMotor(2900, kw, "S" + kw));
        }
        // Only frame S11 gets dimensions, which is where the pump selection below reads its shaft
        // diameter of 42.
        MotorSafeAreaDimensions.Add(new sMotorSafeAreaDimensions { Frame = "S11", Pole2 = true, FlangeSize = "FF300", k = 600, PhiD = 42 });
        // The "T3" suffix on the label still matches the stored "EExe II" type. 6000 skips 5.5 kW
        // and lands on 7.5 kW, while exactly 5500 is covered by the 5.5 kW rating.
        Assert.Equal(7.5f, Motor.SelectMotor("EExe II T3", 2900, 6000).KW);
        Assert.Equal(5.5f, Motor.SelectMotor("EExe II", 2900, 5500).KW);
        Assert.Null(Motor.SelectMotor("EExe II", 2900, 12000));
        Assert.Equal(11, MotorSafeArea.SelectMotor(2900, 8000).KW);
        Assert.Null(MotorSafeArea.SelectMotor(1450, 1000));

        ComboBox options = new ComboBox();
        Motor.SetPowerOptions(options, "EExe II T3", 2900, 6000);
        // Only ratings at or above the 6000 demand are listed, labelled in the default kW unit.
        Assert.Equal(new[] { "7.5 kw", "11 kw" }, options.Items.Cast<string>().ToArray());

        // 7 kW at the duty needs 7 / 0.97 · 1.25 ≈ 9 kW with its service factor: the 11 kW motor.
        sPump pump = Library.MakePump("OH1", 50, 200, "", 2900, 100);
        sMotorSelector motorSelector = new sMotorSelector { AreaClassification = "Safe Area", Q = 40, H = 48,
            viscosity = 1, Density = 1000, Temperature = 20, Altitude = 0, DeratingFactor = "", RecommendedPower = "" };
        // The "Safe Area" classification routes selection to the safe-area tables, so PhiD comes
        // from the S11 dimensions.
        sMotorSelected selected = pump.SelectMotor(motorSelector);
        Assert.Equal(11, selected.KW);
        Assert.Equal(42, selected.PhiD);
        // A recommended power without its unit is ignored and the computed rating stays.
        motorSelector.RecommendedPower = "5.5";
        Assert.Equal(11, pump.SelectMotor(motorSelector).KW);
        // Written with its unit, the recommended power picks that exact rating from the
        // hazardous-area table.
        Assert.Equal(7.5f, pump.SelectRecommendedMotor("EExe II T3", "7.5 kw", 2900).KW);
        sMotorSpec spec = Motor.GetMotorSpec(36, 10, 400, 1000, 0.7f, 0.9f, 0.85f);
        // Hydraulic power is 1000·9.81·36/3600·10 = 981 W, and dividing by 0.7 gives 1401.4 W. The
        // current equals Pin/(√3·400·0.85) = 1605.3/588.9 ≈ 2.73.
        Assert.Equal(new[] { 981f, 1401.4f, 1605.3f, 2.73f }, new[] { spec.PH, spec.PBHP, spec.Pin, spec.AbsorbedCurrent }
            .Select(v => (float)Math.Round(v, v < 10 ? 2 : 1)).ToArray());
        // These are the expected factor values at each breakpoint: temperature 1 at 39 and 0.925
        // at 50, altitude 1 at 999 and 0.885 at 2500, and service factor 1.25, 1.15 and 1.1 as
        // power rises.
        float[] factors = { sPump.GetFT(39), sPump.GetFT(50), sPump.GetFA(999), sPump.GetFA(2500), sPump.GetFS(21000), sPump.GetFS(30000), sPump.GetFS(60000) };
        float[] expected = { 1, 0.925f, 1, 0.885f, 1.25f, 1.15f, 1.1f };
        for (int i = 0; i < factors.Length; i++)
            Assert.Equal(expected[i], factors[i], 3);

        Couplings.Add(NewCoupling(1, 45, 30));
        Couplings.Add(NewCoupling(2, 42, 32));
        Couplings.Add(NewCoupling(3, 38, 40));
        // Couplings 1 and 2 both have motor-side bores of at least 40. The expected result skips
        // coupling 1, whose pump-side bore only equals 30, and no coupling's motor-side bore
        // reaches 50.
        Assert.Equal(2, Couplings.SelectCoupling(40, 30).size);
        Assert.Null(Couplings.SelectCoupling(50, 30));
    }

    [Fact]
    public void RecommendedPowerListedInHorsepowerSelectsThatMotor()
    {
        Library.Create();
        DefaultUnits.Reset();
        // With horsepower as the default power unit, options are listed as kW/0.75: 18.5 kW shows
        // as 24.67 hp.
        DefaultUnits.Power = "hp";
        try
        {
            foreach (float kw in new[] { 18.5f, 22 })
            {
                Motor.Add(NewMotor("EExe II", 1450, kw, "M" + kw));
                MotorSafeArea.Add(NewSafeAreaMotor(1450, kw, "S" + kw));
            }
            ComboBox options = new ComboBox();
            Motor.SetPowerOptions(options, "EExe II T3", 1450, 1000);
            Assert.Equal("24.67 hp", options.Items[0]);
            sPump pump = Library.MakePump("OH1", 50, 200, "", 1450, 100);
            // The hp label is mapped back to the 18.5 kW rating in both the safe-area and the
            // hazardous tables.
            Assert.Equal(18.5f, pump.SelectRecommendedMotor("Safe Area", "24.67 hp", 1450).KW);
            Assert.Equal(18.5f, pump.SelectRecommendedMotor("EExe II T3", "24.67 hp", 1450).KW);
        }
        finally
        {
            // DefaultUnits is static and shared, so it is reset even when an assertion fails,
            // keeping "hp" out of later tests.
            DefaultUnits.Reset();
        }
    }
}
