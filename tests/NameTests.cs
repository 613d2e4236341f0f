/*
 * Checks name translation for a pump type, where each tab-separated row written for the user pairs
 * two old model numbers with two new ones and an optional suffix. LoadValues must run for a type
 * before its names translate; names with no matching row pass through unchanged. The unit tests
 * convert values to and from metric units, list the unit and speed choices, and save and reload
 * the default units through a config file.
 */
using System;
using System.IO;
using System.Linq;
using PumpDLL;
using Xunit;

// P14 pump name translation, P15 units.
public class NameTests
{
    [Fact]
    public void TranslatedNameWithPrefixFindsThePump()
    {
        Library.Create();
        Library.Write("User1", "40\t25\t50\t32\tA");
        // Rows are loaded per type, so later lookups for OH1 find no mapping.
        TranslatePumpName.LoadValues("VS4");
        Pumps.Add(Library.MakePump("VS4", 50, 32, "A", 2900, 100));
        Assert.Equal("VS4-50-32-A", TranslatePumpName.GetNewName("VS4", 40, 25));
        // The translated name without speed plus "-2900" is the key the stored pump is found
        // under.
        Assert.Equal(50, Pumps.GetDetails(TranslatePumpName.GetNewName("VS4", 40, 25) + "-2900").model1);
    }

    [Fact]
    public void NamesTranslateBothWays()
    {
        Library.Create();
        Library.Write("User1", "40\t25\t50\t32\tA", "65\t40\t80\t50\t");
        TranslatePumpName.LoadValues("VS4");
        // The old pair 40/25 maps to 50/32 with suffix "A", and the speed is appended when given.
        // The second row has an empty suffix, so no letter appears.
        Assert.Equal("VS4-50-32-A-2950", TranslatePumpName.GetNewName("VS4", 40, 25, 2950));
        Assert.Equal("VS4-80-50-1450", TranslatePumpName.GetNewName("VS4", 65, 40, 1450));
        // No row holds 10/10, so the numbers are kept as given.
        Assert.Equal("VS4-10-10-1450", TranslatePumpName.GetNewName("VS4", 10, 10, 1450));
        Assert.Equal("VS4-40-25-2950", TranslatePumpName.GetOldName("VS4", 50, 32, "A", 2950));
        // With an empty suffix no row matches 50/32, since the only 50/32 row carries "A", so the
        // name stays in its new form.
        Assert.Equal("VS4-50-32-2950", TranslatePumpName.GetOldName("VS4", 50, 32, "", 2950));
        // When the speed is left out, the name ends at the model numbers.
        Assert.Equal("VS4-65-40", TranslatePumpName.GetOldName("VS4", 80, 50, ""));
        Assert.Equal("OH1-80-50", TranslatePumpName.GetOldName("OH1", 80, 50, ""));

        sPump pump = Library.MakePump("VS4", 50, 32, "A", 2900, 100);
        // The pump's own type, models, suffix and speed drive the same lookup as GetOldName above.
        Assert.Equal("VS4-40-25-2900", pump.GetOldName());
        Assert.Equal("VS4-50-32-A-2900", pump.GetPumpName());
        Assert.Equal("VS4-50-32-A", pump.GetPumpNameWithoutSpeed());

        // Loading again replaces the type's rows.
        Library.Write("User1", "40\t25\t51\t33\tB");
        TranslatePumpName.LoadValues("VS4");
        // After reloading, the 65/40 row is gone, so that pair passes through untranslated.
        Assert.Equal("VS4-65-40-1450", TranslatePumpName.GetNewName("VS4", 65, 40, 1450));
    }
}

public class UnitTests
{
    [Fact]
    public void MillimetresConvertBothWays()
    {
        // Millimetres convert to metres: 500 mm gives 0.5.
        Assert.Equal(0.5f, Conversion.Convert(500, "mm"));
        Assert.Equal(500f, Conversion.BackConvert(0.5f, "mm"));
    }

    [Fact]
    public void PressuresConvertToAndFromBara()
    {
        // Gauge units add one bar, and psi divides by 14.7: 5 barg is 6 bara, 14.7 psia is 1 bara,
        // and 100 psig is 100/14.7 + 1 ≈ 7.8 bara.
        Assert.Equal(new[] { 6, 1, 7.8f }, new[] { Conversion.Convert(5, "barg"), Conversion.Convert(14.7f, "psia"),
            Conversion.Convert(100, "psig") }.Select(v => (float)Math.Round(v, 2)).ToArray());
        // The reverse steps: 2 bara is 2·14.7 = 29.4 psia, and 8 bara is (8 − 1)·14.7 = 102.9
        // psig.
        Assert.Equal(new[] { 5, 29.4f, 102.9f }, new[] { Conversion.BackConvert(6, "barg"), Conversion.BackConvert(2, "psia"),
            Conversion.BackConvert(8, "psig") }.Select(v => (float)Math.Round(v, 2)).ToArray());
    }

    [Fact]
    public void EveryUnitRoundTripsAndDefaultsAreSavedAndLoaded()
    {
        // 10 l/s is 36 m³/h, 32.8 ft is about 10 m, and 212 °F is 100 °C.
        Assert.Equal(36, Conversion.Convert(10, "lit/s"), 3);
        Assert.Equal(10, Conversion.Convert(32.8f, "ft"), 3);
        Assert.Equal(100, Conversion.Convert(212, "F"), 3);
        // Each unit's Convert and BackConvert must undo each other within three decimals.
        foreach (string unit in new[] { "ft", "lit/s", "lit/min", "USgpm", "F", "hp", "mm", "barg", "psia", "psig", "m3/h", "kw" })
            Assert.Equal(12.5f, Conversion.BackConvert(Conversion.Convert(12.5f, unit), unit), 3);

        Assert.Equal(new[] { "m3/h", "lit/s", "lit/min", "USgpm" }, Units.GetUnits(UnitType.FlowRate));
        Assert.Equal(new[] { "bara", "barg", "psia", "psig" }, Units.GetUnits(UnitType.Pressure));
        Assert.Equal(new[] { 960, 1450, 2900 }, Speeds.GetSpeeds());

        // A fresh file name per run keeps concurrent or earlier runs from sharing the config.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cfg");
        DefaultUnits.Reset();
        DefaultUnits.FlowRate = "USgpm";
        DefaultUnits.SaveDefaultUnits(file);
        DefaultUnits.Reset();
        DefaultUnits.LoadDefaultUnits(file);
        // Only FlowRate was changed before saving, so the other six values come back as the Reset
        // defaults.
        Assert.Equal(new[] { "m", "USgpm", "kw", "C", "kg/m3", "cp", "bara" }, new[] { DefaultUnits.Length, DefaultUnits.FlowRate,
            DefaultUnits.Power, DefaultUnits.Temperature, DefaultUnits.Density, DefaultUnits.Viscosity, DefaultUnits.Pressure });
        // A missing file is written with the defaults.
        File.Delete(file);
        DefaultUnits.LoadDefaultUnits(file);
        Assert.Equal("m3/h", DefaultUnits.FlowRate);
        Assert.True(File.Exists(file));
    }
}
