/*
 * Each test writes tab-separated rows with Library.Import, runs one ReadDataBaseFromExcell reader,
 * then reads the data back through the library's own classes or counts table rows. Every test
 * starts from a fresh database in a fresh working folder, so counts start at zero. Model names in
 * the rows use an en dash, and OH1 rows carry the type in the name while OH2, VS4 and SEW rows do
 * not. The pump-list test's message boxes are answered and counted through Boxes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PumpDLL;
using UtilityDLL;
using Xunit;

// P13 imports from tab-separated exports, at the path the importers read.
public class ImportTests
{
    /// <summary>
    /// The argument is pasted after FROM, so callers may append a WHERE clause; the N before its
    /// quoted literals is dropped by the SQLite command layer before the query runs.
    /// </summary>
    static int Count(string table)
    {
        return SqlQuery.ExecuteInt("SELECT COUNT(*) FROM " + table);
    }

    [Fact]
    public void DimensionsAndTechnicalDataReadBackThroughThePump()
    {
        Library.Create();
        sPump oh1 = Library.MakePump("OH1", 50, 200, "", 2900, 100);
        sPump oh2 = Library.MakePump("OH2", 80, 315, "L", 2900, 100);
        Library.Import(ReadDataBaseFromExcell.ReadPumpDimensionsOH1,
            "OH1 40 – 160\t30\t40\t32\t80\t360\t132\t160\t100\t190\t140\t240\t190\t110\t14\t14\t24\t50\t100\t9",
            "OH1 50 – 200\t45.5\t65\t50\t100\t470\t160\t200\t110\t210\t160\t265\t212\t125\t14\t14\t28\t60\t120\t9");
        Library.Import(ReadDataBaseFromExcell.ReadPumpDimensionsOH2,
            "80 – 315 L\t310\tB2\t100\t80\t180\t600\t400\t450\t500\t42");
        Library.Import(ReadDataBaseFromExcell.ReadTechnicalOH1,
            "OH1 40 – 160\tWS25\t6305\t6306\t30\t24\t35", "OH1 50 – 200\tWS35\t6307\t6308\t40\t28\t45");
        Library.Import(ReadDataBaseFromExcell.ReadTechnicalOH2,
            "80 – 315 L\tB2\t7310\tNU310\t55\t42\t60\t200\t210");

        // Only the second OH1 row names model 50 – 200, so its cells come back: weight 45.5, inlet
        // 65 and outlet 50, where the first row would give 30, 40 and 32.
        sPumpDimensionOH d1 = oh1.GetPumpDimensionOH();
        Assert.Equal(new object[] { 65, 50, 45.5f, 60f, 100f, 265f, 160f, 200f },
            new object[] { d1.PhiInlet, d1.PhiOutlet, d1.Weight, d1.d, d1.a, d1.L5, d1.h1, d1.h2 });
        // The OH2 row is matched together with its L suffix: weight 310, inlet 100, outlet 80, and
        // d 42 from its last cell.
        sPumpDimensionOH d2 = oh2.GetPumpDimensionOH();
        Assert.Equal(new object[] { 100, 80, 310f, 42f, 180f, 400f },
            new object[] { d2.PhiInlet, d2.PhiOutlet, d2.Weight, d2.d, d2.a, d2.L5 });
        Assert.Equal("6307", oh1.GetTechnicalOH().BearingSizeMotorSide);
        Assert.Equal("NU310", oh2.GetTechnicalOH().BearingSizePumpSide);

        // A model with no row reads as empty, not as a failure.
        sPump other = Library.MakePump("OH1", 65, 250, "", 2900, 100);
        // No row names 65 – 250, so default values come back: zero for the number and null for the
        // bearing text.
        Assert.Equal(0, other.GetPumpDimensionOH().PhiInlet);
        Assert.Null(other.GetTechnicalOH().BearingSizeMotorSide);
    }

    [Fact]
    public void WeightVS4ReadsBackThroughThePump()
    {
        Library.Create();
        Library.Import(ReadDataBaseFromExcell.ReadPumpWeightVS4,
            "100 – 250\t800\t1000\t1200\t1400\t1600\t1800", "150 – 315\t900\t1100\t1300\t1500\t1700\t1900");
        Assert.Equal(800, Library.MakePump("VS4", 100, 250, "", 1450, 100).GetWeightVS4(1), 3);
        Assert.Equal(900, Library.MakePump("VS4", 150, 315, "", 1450, 100).GetWeightVS4(1), 3);
    }

    [Fact]
    public void ImportersStoreEveryRowOfTheirTables()
    {
        Library.Create();
        Library.Import(ReadDataBaseFromExcell.ReadPumpDimensionsVS4,
            "100 – 250\t150\t100\t3000\t1000\t800\t200\t2", "150 – 315\t200\t150\t4000\t1200\t900\t250\t3");
        Library.Import(ReadDataBaseFromExcell.ReadPumpDimensionsSEW,
            "65 – 160\t5.5\t2900\t132S\t132\t80\t65\t50\t300\t400\t500\t200\t150\t80.5\t95",
            "80 – 200\t11\t2900\t160M\t160\t100\t80\t65\t350\t450\t550\t250\t180\t120\t140");
        Library.Import(ReadDataBaseFromExcell.ReadSkidSize,
            "2\t6\"\t280\t240\t8\t1000\t900\t1200\t1100\t20", "3\t8\"\t340\t300\t8\t1200\t1100\t1400\t1300\t25");
        Library.Import(ReadDataBaseFromExcell.ReadPumpNozzleLoadVS4,
            "100 – 250\t1500\t1200\t1800\t2700\t1000\t800\t900\t1500", "150 – 315\t2000\t1600\t2400\t3500\t1400\t1000\t1200\t2100");
        string nozzle = "\t1500\t1200\t1800\t2700\t1000\t800\t900\t1500\t1200\t1000\t1400\t2100\t800\t600\t700\t1200";
        Library.Import(ReadDataBaseFromExcell.ReadPumpNozzleLoadOH1, "OH1 40 – 160" + nozzle, "OH1 50 – 200" + nozzle);
        Library.Import(ReadDataBaseFromExcell.ReadPumpNozzleLoadOH2, "80 – 315" + nozzle, "100 – 315" + nozzle, "100 – 400" + nozzle);
        Library.Import(ReadDataBaseFromExcell.ReadBasePlateOH1,
            "1\t2\t800 (mm)\t600\t100\t50\t30\t20\t45.5", "2\t3\t1000\t700\t120\t60\t35\t25\t60");
        Library.Import(ReadDataBaseFromExcell.ReadBasePlateOH2, "1\t2\t900\t650\t110\t55\t30\t20\t50.5", "2\t3\t1100\t750\t130\t65\t35\t25\t70");
        Library.Import(ReadDataBaseFromExcell.ReadTechnicalVS4,
            "100 – 250\tV1\t6310\t6311\t45\t40\t50", "150 – 315\tV2\t6312\t6313\t55\t48\t60");

        // The expected counts follow the rows fed in: two for each table, except nozzle loads for
        // OH2, which received three.
        Assert.Equal(new[] { 2, 2, 2, 2, 2, 3, 2, 2, 2 }, new[] { Count("PumpDimensionVS4"), Count("PumpDimensionSEW"),
            Count("SkidSize"), Count("PumpNozzleLoadVS4"), Count("PumpNozzleLoadOH1"), Count("PumpNozzleLoadOH2"),
            Count("BasePlateOH1"), Count("BasePlateOH2"), Count("TechnicalVS4") });
        // The only 800 in either base-plate row is the cell written 800 (mm), so the importer has
        // to keep the number and drop the unit text.
        Assert.Equal(800f, SqlQuery.ExecuteFloat("SELECT l1 FROM BasePlateOH1 WHERE NumberOfHolesPerSide=2"));

        // Importing again replaces the rows rather than adding to them.
        Library.Import(ReadDataBaseFromExcell.ReadSkidSize, "4\t10\"\t400\t360\t12\t1400\t1300\t1600\t1500\t30");
        Assert.Equal(1, Count("SkidSize"));
    }

    [Fact]
    public void MotorDriversKeepOneRowPerFilledCellAndReplaceOnlyTheirType()
    {
        Library.Create();
        // The first line is the header; each later filled cell becomes one row, so ABB, 400,
        // Siemens and 690 make four, and the two empty cells add none.
        Library.Import(() => ReadDataBaseFromExcell.ReadMotorDrivers("VFD"), "Brand\tVoltage", "ABB\t400", "Siemens\t", "\t690");
        Library.Import(() => ReadDataBaseFromExcell.ReadMotorDrivers("SoftStarter"), "Brand", "ABB", "Danfoss");
        Assert.Equal(4, Count("MotorDrivers WHERE type=N'VFD'"));
        // The Voltage column gave 400 and 690, so excluding 400 leaves 690, which comes back as
        // text.
        Assert.Equal("690", SqlQuery.ExecuteObject("SELECT [Option] FROM MotorDrivers WHERE Name=N'Voltage' AND [Option]<>N'400'"));

        // Re-importing VFD replaces only the VFD rows: Yaskawa is the one left, while both
        // SoftStarter rows remain.
        Library.Import(() => ReadDataBaseFromExcell.ReadMotorDrivers("VFD"), "Brand", "Yaskawa");
        Assert.Equal(1, Count("MotorDrivers WHERE type=N'VFD'"));
        Assert.Equal(2, Count("MotorDrivers WHERE type=N'SoftStarter'"));
    }

    [Fact]
    public void MotorImportsReadBackThroughTheirClasses()
    {
        Library.Create();
        // With the flag true each row has one more cell: the 7.5 row carries 10 in its second
        // cell, read back as hp, while the row imported with false has eight cells.
        Library.Import(() => ReadDataBaseFromExcell.ReadMotors("EExe II", 2900, true),
            "5.5\t7.5\t132S\t2890\t87.5\t0.88\t10.5\t7\t45", "7.5\t10\t132M\t2900\t88.5\t0.89\t14\t7.5\t55");
        Library.Import(() => ReadDataBaseFromExcell.ReadMotors("EExd EExde II", 2900, false), "11\t160M\t2930\t90\t0.9\t20\t7.2\t110");
        Assert.Equal(10, Motor.GetDetails("EExe II", 2900, "132M", 7.5f).hp);
        // The EExd row is found by 2930, the speed in its own cells, not by the 2900 given to the
        // importer; mass 110 is its last cell.
        Assert.Equal(110, Motor.GetDetails("EExd EExde II", 2930, "160M", 11).Mass);

        // The two flag sets change the row layout: the first row has twelve cells including flange
        // FF265, the second ten with no flange text.
        Library.Import(() => ReadDataBaseFromExcell.ReadMotorDimensions("EExe II", true, true), "132M\t1\t1\t0\t0\tFF265\t216\t178\t265\t500\t320\t38");
        Library.Import(() => ReadDataBaseFromExcell.ReadMotorDimensions("EExd EExde II", false, false), "160M\t0\t1\t1\t254\t210\t300\t600\t350\t42");
        Assert.Equal("FF265", MotorDimensions.GetDetails("EExe II", "132M", 2900).FlangeSize);
        Assert.Equal(42, MotorDimensions.GetDetails("EExd EExde II", "160M", 960).PhiD);

        // Found by the row's own speed 1460 and power 15, though imported under 1450; noise 68 is
        // its last cell.
        Library.Import(() => ReadDataBaseFromExcell.ReadSafeArea(1450), "15\t20\t160L\t1460\t90\t91\t0.85\t29\t7\t120\t68");
        Assert.Equal(68, MotorSafeArea.GetDetails("160L", 1460, 15).NoiseData);
        Library.Import(ReadDataBaseFromExcell.ReadSafeAreaDimensions, "160L\t0\t1\t0\t0\tFF300\t254\t254\t300\t640\t350\t42");
        Assert.Equal(640, MotorSafeAreaDimensions.GetDetails("160L", 1450).k);
        // Size 3 matches the first cell of the first row, whose last cell gives weight 4.5.
        Library.Import(ReadDataBaseFromExcell.ReadCouplings, "3\t200\t48\t38\t100\t140\t4.5", "4\t350\t55\t42\t140\t180\t6.5");
        Assert.Equal(4.5f, Couplings.GetDetails(3).Weight);
        Assert.Equal(2, Couplings.GetAllDetails().Length);
    }

    [Fact]
    public void MaterialAndSealImportsReadBackThroughTheirClasses()
    {
        Library.Create();
        // After the medium name and formula every cell is a 0 or 1 flag, and each reads back as a
        // bool.
        Library.Import(ReadDataBaseFromExcell.ReadCorrosionResistance, "Sea water\tH2O+NaCl\t0\t1\t0\t0\t0\t0\t0\t0\t0\t0\t0\t1\t1\t0\t0\t0\t1");
        sCorrosionResistance sea = CorrosionResistance.GetDetails("Sea water");
        Assert.Equal(new[] { false, true, true, true, true }, new[] { sea.I1, sea.I2, sea.D1, sea.D2, sea.T1 });
        Library.Import(ReadDataBaseFromExcell.ReadMaterials, "A216 WCB\t1.0619\tCarbon steel\tCasing\tYes\t-29/425\t250\t187\t0.3\t0.5\t0.5\t0.2\t1");
        Assert.Equal("187", Materials.GetDetails("A216 WCB").Hardness);
        Library.Import(ReadDataBaseFromExcell.ReadMaterialClass, "Shaft\tCS\tCS\tCS\tCS\tCS\t4140\t4140\t316\t12Cr\t4140\t316\tDuplex\tA20\tMonel\tNi\tTi");
        Assert.Equal("4140", MaterialClass.GetParts("S6").Shaft);
        Library.Import(ReadDataBaseFromExcell.ReadMaterialClassSEW, "Shaft\t1.0503\t1.0503\t1.4021\t1.4021\t1.4462\t1.4462");
        Assert.Equal("1.4462", MaterialClassSEW.GetParts("NAB").Shaft);
        // The model is asked for without its /A suffix, and power 4000 must pick this 5.5 row;
        // InstallationType comes back as S, P, D, a value no cell holds.
        Library.Import(ReadDataBaseFromExcell.ReadTechnicalSEW, "65 – 160/A\t6\t5.5\t2900\t6308\t6309\t30\t35\tVortex\t50\tG, D\t4x2.5\t7x1.5");
        sTechnicalSEW technical = TechnicalSEW.GetDetailsBySEWModel("65 – 160", 2900, 4000);
        Assert.Equal(new[] { "Vortex", "S, P, D", "G, D", "7x1.5" }, new[] { technical.ImpellerType, technical.InstallationType, technical.MaterialOptions, technical.CableSizeControl });
        Library.Import(ReadDataBaseFromExcell.ReadSealArrangements, "1CW-FX\tSingle\t11\tRecirculation", "2CW-CW\tDual\t53A\tPressurised");
        Assert.Equal(new[] { "11", "53A" }, SealArrangement.GetAllDetails().Select(seal => seal.APIPlan).ToArray());
    }

    [Fact]
    public void PumpListImportsConvertCheckAndReport()
    {
        Library.Create();
        // Two OH1 sources at different speeds, flows 100 and 50, plus an OH2 1 – 1 pump that the
        // next assertion no longer finds among the OH2 pumps.
        Pumps.Add(Library.MakePump("OH1", 50, 200, "", 2900, 100));
        Pumps.Add(Library.MakePump("OH1", 50, 200, "", 1450, 50));
        Pumps.Add(Library.MakePump("OH2", 1, 1, "", 2900, 100));

        // Cells 0-1 name the OH1 source, 2-4 the new model, 7-9 the speeds 960, 1450, 2900.
        Library.Import(() => ReadDataBaseFromExcell.ConvertPumpName("OH2"), "50\t200\t65\t220\tL\tx\tx\t0\t1\t1");
        Assert.Equal(new[] { "OH2-65-220-L-1450", "OH2-65-220-L-2900" }, Pumps.GetAllDetails().Where(p => p.type == "OH2").Select(p => p.GetPumpName()).ToArray());
        // Worked: the 1450 copy takes the 50-flow OH1 curves, whose largest impeller's last flow
        // is 1 * 50 * 1 = 50.
        Assert.Equal(50, Pumps.GetDetails("OH2-65-220-L-1450").pumpCurves[0].Q[4]);

        // CheckPumps writes cells 11-12 as the sizes and says when a listed pump is missing.
        string[] list = { "NAN\tx\t99\t99\t\tx\tx\t1\t1\t1\tx\t1\t1", "1\tx\t65\t220\tL\tx\tx\t1\t0\t1\tx\t80\t65" };
        // The first row, marked NAN, names 99 – 99; the second flags 960 and 2900 but not 1450,
        // and gives sizes 80 and 65.
        Library.Write("jsmith", list);
        Boxes.Answering(DialogResult.OK, () => ReadDataBaseFromExcell.CheckPumps("OH2"));
        Assert.Equal(2, Boxes.Answered); // 960 is missing, then "Operation done"
        Assert.Equal(80, Pumps.GetDetails("OH2-65-220-L-2900").size1);

        // A stored pump the list does not flag is reported, and nothing is deleted.
        Pumps.Add(Library.MakePump("OH2", 65, 220, "L", 960, 40));
        // The 960 pump added just before is flagged by the list, so only the 1450 pump is
        // reported.
        Boxes.Answering(DialogResult.OK, () => ReadDataBaseFromExcell.DeleteRedundantPumps("OH2"));
        Assert.Equal(2, Boxes.Answered); // 1450 is not flagged, then "Operation done"
        Assert.Equal(3, Pumps.GetAllDetails(new[] { "OH2" }, new[] { 960, 1450, 2900 }).Length);
    }
}
