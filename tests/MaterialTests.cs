/*
 * Tests for materials, material classes, corrosion flags, seal arrangements and per-model
 * mechanical data. Each test stores rows on a fresh database, mostly through the library's Add
 * methods and in one case through an import, then reads them back by name, class code, model,
 * speed or power. Lookups that find no row are expected to return a struct with empty fields,
 * while an unknown material-class code throws.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PumpDLL;
using Xunit;

// P10 materials.
public class MaterialTests
{
    [Fact]
    public void MaterialsAreFoundByNameAndWithinALongerText()
    {
        Library.Create();
        Materials.Add(new sMaterial { MaterialName = "A216 WCB", MaterialNo = "1.0619", Category = "Carbon steel", Usage = "Casing",
            NACE_MR_0175 = "Yes", TempRange = "-29/425", YieldStress = "250", Hardness = "187", CarbonPercentage = "0.3",
            ChromePercentage = "0.5", NikelPercentage = "0.5", MolbidenPercentage = "0.2", MangiumPercentage = "1" });
        Assert.Equal("1.0619", Materials.GetDetails("A216 WCB").MaterialNo);
        // The free lookup finds the material whose name appears inside the longer text; the next
        // assertion shows that a miss gives empty fields rather than an exception.
        Assert.Equal("0.2", Materials.GetDetails_Freer("Casing of A216 WCB, cast").MolbidenPercentage);
        Assert.Null(Materials.GetDetails_Freer("A351 CF8M").MaterialNo);
    }

    [Fact]
    public void MaterialClassesGiveEachPartItsMaterial()
    {
        Library.Create();
        MaterialClass.Add(new sMaterialClass { Part = "Impeller", I1 = "Cast iron", I2 = "Bronze", S1 = "Cast iron", S3 = "Ni-resist",
            S4 = "Carbon steel", S5 = "Carbon steel", S6 = "12% chrome", S8 = "316 SS", C6 = "12% chrome", A7 = "Austenitic",
            A8 = "316 SS", D1 = "Duplex", R1 = "Alloy 20", P1 = "Monel", P2 = "Nickel", T1 = "Titanium" });
        MaterialClass.Add(new sMaterialClass { Part = "Shaft", I1 = "Carbon steel", I2 = "Carbon steel", S1 = "Carbon steel",
            S3 = "Carbon steel", S4 = "Carbon steel", S5 = "AISI 4140", S6 = "AISI 4140", S8 = "316 SS", C6 = "12% chrome",
            A7 = "AISI 4140", A8 = "316 SS", D1 = "Duplex", R1 = "Alloy 20", P1 = "Monel", P2 = "Nickel", T1 = "Titanium" });
        sParts parts = MaterialClass.GetParts("S6");
        // No CaseWearRings row was added, so that part comes back null.
        Assert.Equal(new[] { "12% chrome", "AISI 4140", null }, new[] { parts.Impeller, parts.Shaft, parts.CaseWearRings });

        MaterialClassSEW.Add(new sMaterialClassSEW { Part = "Impeller", G = "Grey iron", D = "Ductile iron", B = "Bronze", N = "Ni-resist", NAB = "Ni-Al-bronze", S = "CF8M" });
        Assert.Equal("Ni-Al-bronze", MaterialClassSEW.GetParts("NAB").Impeller);

        ComboBox combo = new ComboBox();
        MaterialClass.FillOptionMaterialComboBox("OH1", combo);
        Assert.Equal(9, combo.Items.Count);
        // The same combo is reused, so the next assertion reads the fifth item as filled for SEW.
        MaterialClass.FillOptionMaterialComboBox("SEW", combo);
        Assert.Equal("NAB (Ni-Al-Bronze)", combo.Items[4]);
        // A class code that is no column throws.
        Assert.ThrowsAny<Exception>(() => MaterialClass.GetParts("Z9"));
    }

    [Fact]
    public void CorrosionResistanceKeepsItsFlags()
    {
        Library.Create();
        CorrosionResistance.Add(new sCorrosionResistance { PumpMedium = "Sea water", Formula = "H2O+NaCl", I2 = true, D1 = true, D2 = true, T1 = true });
        CorrosionResistance.Add(new sCorrosionResistance { PumpMedium = "Ammonia", Formula = "NH3", S1 = true });
        sCorrosionResistance sea = CorrosionResistance.GetDetails("Sea water");
        // Flags left unset in the initialiser read back false, such as S1 for sea water.
        Assert.Equal(new[] { false, true, false, true, true, true }, new[] { sea.I1, sea.I2, sea.S1, sea.D1, sea.D2, sea.T1 });
        ComboBox combo = new ComboBox();
        CorrosionResistance.FillFluidNameComboBox(combo);
        // Ammonia comes first though it was added second.
        Assert.Equal(new[] { "Ammonia", "Sea water" }, combo.Items.Cast<string>().ToArray());
    }
}

// P11 seal arrangements.
public class SealTests
{
    [Fact]
    public void SealArrangementsAreStoredAndShowTheirImage()
    {
        Library.Create();
        SealArrangement.Add(new sSealArrangement { DesignationCode = "1CW-FX", Description = "Single seal", APIPlan = "11", Explanation = "Recirculation", SealImage = "plan11.png" });
        SealArrangement.Add(new sSealArrangement { DesignationCode = "2CW-CW", Description = "Dual seal", APIPlan = "53A", Explanation = "Pressurised", SealImage = "" });
        sSealArrangement[] seals = SealArrangement.GetAllDetails();
        Assert.Equal(new[] { "11", "53A" }, seals.Select(s => s.APIPlan).ToArray());

        // The file is saved relative to the working folder Library.Create set, under SealImages,
        // after the seal rows are stored, and GetSealImage must find it there.
        Directory.CreateDirectory("SealImages");
        new Bitmap(30, 20).Save(Path.Combine("SealImages", "plan11.png"));
        using (Image image = seals[0].GetSealImage())
            Assert.Equal(30, image.Width);
        // The second seal has an empty image name, and null comes back rather than an exception.
        Assert.Null(seals[1].GetSealImage());
    }
}

// P12 mechanical data per model.
public class MechanicalTests
{
    /// <summary>
    /// Builds a row for the given model, speed and power; the power string goes to both P1 and P2,
    /// and the other fields are fixed.
    /// </summary>
    static sTechnicalSEW Technical(string model, string speed, string p2, string impeller)
    {
        return new sTechnicalSEW { Model = model, P1 = p2, P2 = p2, Speed = speed, BearingSizeMotorSide = "6308", BearingSizePumpSide = "6309",
            ShaftSealingSizeMotorSide = "30", ShaftSealingSizePumpSide = "35", ImpellerType = impeller, FreePassage = "50",
            InstallationType = "S, P", MaterialOptions = "G, D", CableSizePower = "4x2.5", CableSizeControl = "7x1.5" };
    }

    [Fact]
    public void TechnicalSEWIsPickedByModelSpeedAndPower()
    {
        Library.Create();
        TechnicalSEW.Add(Technical("65 – 160/A", "2900", "5.5", "Vortex"));
        TechnicalSEW.Add(Technical("65 – 160/B", "2900", "7.5", "Channel"));
        TechnicalSEW.Add(Technical("65 – 160/C", "1450", "7.5", "Cutter"));
        // At 2900, 6000 skips the 5.5 row and takes 7.5; at 1450 only the Cutter row exists; 8000
        // exceeds every 2900 row and gives no model.
        Assert.Equal("Channel", TechnicalSEW.GetDetailsBySEWModel("65 – 160", 2900, 6000).ImpellerType);
        Assert.Equal("Cutter", TechnicalSEW.GetDetailsBySEWModel("65 – 160", 1450, 2000).ImpellerType);
        Assert.Null(TechnicalSEW.GetDetailsBySEWModel("65 – 160", 2900, 8000).Model);

        sPump oh1 = Library.MakePump("OH1", 50, 200, "L", 2900, 100);
        // OH1 models carry the type and suffix; the VS4 model below does not, and its nozzle text
        // is Unknown.
        Assert.Equal("OH1 50 – 200 L", oh1.GetModel());
        Assert.Equal("ANSI B16.5, 300#, RF", oh1.GetNozzleSpecification());
        Assert.Equal("Unknown", Library.MakePump("VS4", 100, 250, "", 1450, 100).GetNozzleSpecification());
        Assert.Equal("100 – 250", Library.MakePump("VS4", 100, 250, "", 1450, 100).GetModel());
    }

    [Fact]
    public void TechnicalSEWPowerComparesAsANumber()
    {
        Library.Create();
        TechnicalSEW.Add(Technical("100 – 250/110", "1450", "11", "Vortex"));
        TechnicalSEW.Add(Technical("100 – 250/150", "1450", "15", "Channel"));
        // Power is stored as text, yet 9000 finds the 11 row, while 12000 exceeds 11 and finds
        // none for that model.
        Assert.Equal("Vortex", TechnicalSEW.GetDetails("100 – 250/110", 1450, 9000).ImpellerType);
        Assert.Null(TechnicalSEW.GetDetails("100 – 250/110", 1450, 12000).Model);
        string impeller = null;
        // Under a comma-decimal culture the same lookup, now with 9500, must still find the row.
        Library.WithCommaDecimals(() => impeller = TechnicalSEW.GetDetails("100 – 250/110", 1450, 9500).ImpellerType);
        Assert.Equal("Vortex", impeller);
    }

    [Fact]
    public void WeightVS4InterpolatesBetweenNeighbourStepsAndExtrapolatesBeyond()
    {
        Library.Create();
        Library.Import(ReadDataBaseFromExcell.ReadPumpWeightVS4, "100 – 250\t800\t1000\t1100\t1150\t1600\t2000");
        sPump pump = Library.MakePump("VS4", 100, 250, "", 1450, 100);
        // Worked: with steps 1 to 6 weighing 800 to 2000, step 2.5 lies halfway from 1000 to 1100,
        // giving 1050; step 7 continues the last step's rise of 400 past 2000, giving 2400.
        Assert.Equal(1050, pump.GetWeightVS4(2.5f), 2);
        Assert.Equal(2400, pump.GetWeightVS4(7), 2);

        // Another type is refused with a box and weighs 0.
        float weight = -1;
        Boxes.Answering(DialogResult.OK, () => weight = Library.MakePump("OH1", 50, 200, "", 2900, 100).GetWeightVS4(2));
        Assert.Equal(0, weight);
    }
}
