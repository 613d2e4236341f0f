/*
 * Checks that a newly created database holds every table, all empty, and that the database name
 * survives a round trip through setting.cfg, including a failed load and a missing file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PumpDLL;
using UtilityDLL;
using Xunit;

// P1 database and settings.
public class DataBaseTests
{
    static int Count(string table)
    {
        return SqlQuery.ExecuteInt("SELECT COUNT(*) FROM " + table);
    }

    [Fact]
    public void NewDataBaseHasEveryTable()
    {
        Library.Create();
        foreach (string table in new[] { "PumpTypes", "Pumps", "Motors", "MotorDimensions", "MotorSafeArea",
            "MotorSafeAreaDimensions", "MotorDrivers", "Couplings", "CorrosionResistance", "Materials",
            "MaterialClass", "MaterialClassSEW", "PumpDimensionOH1", "PumpDimensionOH2", "PumpDimensionVS4",
            "PumpDimensionSEW", "SkidSize", "PumpWeightVS4", "PumpNozzleLoadVS4", "PumpNozzleLoadOH1",
            "PumpNozzleLoadOH2", "TechnicalOH1", "TechnicalOH2", "TechnicalVS4", "TechnicalSEW",
            "SealArrangement", "TranslatePumpName", "BasePlateOH1", "BasePlateOH2" })
            Assert.Equal(0, Count(table));
    }

    [Fact]
    public void SettingsKeepTheDataBaseNameInSettingCfg()
    {
        string file = Library.Create();
        Settings.CreateDefault();
        // With the static name cleared, the next assertion can only pass if LoadSettings reads the
        // name back from setting.cfg.
        UtilityDLL.SqlQuery.dataBaseName = null;
        Settings.LoadSettings();
        Assert.Equal(file, Settings.DataBaseName);
        Assert.Equal(file, SqlQuery.dataBaseName);
        Assert.True(DataBase.LoadDataBase(file));
        // Creating over an existing file must fail, since the engine refuses a file that is
        // already there.
        Assert.ThrowsAny<Exception>(() => DataBase.CreateNewDataBase(file));

        bool loaded = true;
        // Loading a file that does not exist returns false, yet setting.cfg still ends up naming
        // it; Boxes answers any box the failed load opens.
        Boxes.Answering(DialogResult.OK, () => loaded = DataBase.LoadDataBase(file + ".old"));
        Assert.False(loaded);
        Assert.Equal(file + ".old", File.ReadAllText("setting.cfg").Trim());

        // With no setting.cfg a default one is written.
        File.Delete("setting.cfg");
        Boxes.Answering(DialogResult.OK, Settings.LoadSettings);
        Assert.Equal("", Settings.DataBaseName);
        Assert.True(File.Exists("setting.cfg"));
    }
}
