/*
 * Checks the defaults that a new project and project item start with, and how the spare-part list
 * is replaced by the per-type Set methods. It also checks that the Persian-calendar date strings
 * match today's date from the .NET PersianCalendar.
 */
using System;
using PumpDLL;
using Xunit;

// P16 project data.
public class ProjectTests
{
    [Fact]
    public void ProjectItemsStartWithTheirSectionDefaults()
    {
        DefaultUnits.Reset();
        sProject project = new sProject();
        project.ProjectItems.Add(new sProjectItem());
        // ProjectItems hands back elements that need a cast, so the list is not typed to
        // sProjectItem.
        sProjectItem item = (sProjectItem)project.ProjectItems[0];
        Assert.Equal("A0", project.ProjectInformation.RevNo);
        Assert.Equal(new[] { "OH1", "All", "Intermittent", "m3/h", "mm", "Seal Tek", "ASK", "NBR" }, new[] { item.PumpType.PumpType,
            item.ProcessData.Speed, item.ProcessData.Continuity, item.ProcessData.UnitRatedFlow, item.ProcessData.UnitPumpLength,
            item.ShaftSealingSystem.SealManufacturer, item.Materials.CouplingManufacturer, item.Materials.CouplingMaterial[1].Material });
        // The process data always starts with five options.
        Assert.Equal(5, item.ProcessData.Options.Length);

        sProjectSpareParts spares = item.SpareParts;
        Assert.Equal(8, spares.SparePart.Length);
        // Each Set call replaces the list with that pump type's parts. The VS4 list has at least
        // nine entries, since index 8 is read.
        spares.SetOH2();
        Assert.Equal("Throat bushing", spares.SparePart[5].PartName);
        spares.SetVS4();
        Assert.Equal("Plain bearings", spares.SparePart[8].PartName);
        spares.SetSEW();
        Assert.Equal(new[] { "Rotor", "Set of O-rings" }, new[] { spares.SparePart[0].PartName, spares.SparePart[7].PartName });
    }

    [Fact]
    public void FarsiDateIsTodayInThePersianCalendar()
    {
        System.Globalization.PersianCalendar calendar = new System.Globalization.PersianCalendar();
        DateTime now = DateTime.Now;
        // The expected form is year/month/day, with month and day padded to two digits. The
        // cascaded form is the same digits without separators.
        string expected = string.Format("{0}/{1:00}/{2:00}", calendar.GetYear(now), calendar.GetMonth(now), calendar.GetDayOfMonth(now));
        Assert.Equal(expected, FarsiDate.GetCurrentFarsiDate());
        Assert.Equal(expected.Replace("/", ""), FarsiDate.GetCurrentFarsiDateCascaded());
    }
}
