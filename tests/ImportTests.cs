using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PumpDLL;
using UtilityDLL;
using Xunit;

// P13 imports from tab-separated exports, at the path the importers read.
public class ImportTests
{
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

        sPumpDimensionOH d1 = oh1.GetPumpDimensionOH();
        Assert.Equal(new object[] { 65, 50, 45.5f, 60f, 100f, 265f, 160f, 200f },
            new object[] { d1.PhiInlet, d1.PhiOutlet, d1.Weight, d1.d, d1.a, d1.L5, d1.h1, d1.h2 });
        sPumpDimensionOH d2 = oh2.GetPumpDimensionOH();
        Assert.Equal(new object[] { 100, 80, 310f, 42f, 180f, 400f },
            new object[] { d2.PhiInlet, d2.PhiOutlet, d2.Weight, d2.d, d2.a, d2.L5 });
        Assert.Equal("6307", oh1.GetTechnicalOH().BearingSizeMotorSide);
        Assert.Equal("NU310", oh2.GetTechnicalOH().BearingSizePumpSide);

        // A model with no row reads as empty, not as a failure.
        sPump other = Library.MakePump("OH1", 65, 250, "", 2900, 100);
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

        Assert.Equal(new[] { 2, 2, 2, 2, 2, 3, 2, 2, 2 }, new[] { Count("PumpDimensionVS4"), Count("PumpDimensionSEW"),
            Count("SkidSize"), Count("PumpNozzleLoadVS4"), Count("PumpNozzleLoadOH1"), Count("PumpNozzleLoadOH2"),
            Count("BasePlateOH1"), Count("BasePlateOH2"), Count("TechnicalVS4") });
        Assert.Equal(800f, SqlQuery.ExecuteFloat("SELECT l1 FROM BasePlateOH1 WHERE NumberOfHolesPerSide=2"));

        // Importing again replaces the rows rather than adding to them.
        Library.Import(ReadDataBaseFromExcell.ReadSkidSize, "4\t10\"\t400\t360\t12\t1400\t1300\t1600\t1500\t30");
        Assert.Equal(1, Count("SkidSize"));
    }

    [Fact]
    public void MotorDriversKeepOneRowPerFilledCellAndReplaceOnlyTheirType()
    {
        Library.Create();
        Library.Import(() => ReadDataBaseFromExcell.ReadMotorDrivers("VFD"), "Brand\tVoltage", "ABB\t400", "Siemens\t", "\t690");
        Library.Import(() => ReadDataBaseFromExcell.ReadMotorDrivers("SoftStarter"), "Brand", "ABB", "Danfoss");
        Assert.Equal(4, Count("MotorDrivers WHERE type=N'VFD'"));
        Assert.Equal("690", SqlQuery.ExecuteObject("SELECT [Option] FROM MotorDrivers WHERE Name=N'Voltage' AND [Option]<>N'400'"));

        Library.Import(() => ReadDataBaseFromExcell.ReadMotorDrivers("VFD"), "Brand", "Yaskawa");
        Assert.Equal(1, Count("MotorDrivers WHERE type=N'VFD'"));
        Assert.Equal(2, Count("MotorDrivers WHERE type=N'SoftStarter'"));
    }
}
