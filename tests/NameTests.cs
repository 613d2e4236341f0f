using System;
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
        TranslatePumpName.LoadValues("VS4");
        Pumps.Add(Library.MakePump("VS4", 50, 32, "A", 2900, 100));
        Assert.Equal("VS4-50-32-A", TranslatePumpName.GetNewName("VS4", 40, 25));
        Assert.Equal(50, Pumps.GetDetails(TranslatePumpName.GetNewName("VS4", 40, 25) + "-2900").model1);
    }
}

public class UnitTests
{
    [Fact]
    public void MillimetresConvertBothWays()
    {
        Assert.Equal(0.5f, Conversion.Convert(500, "mm"));
        Assert.Equal(500f, Conversion.BackConvert(0.5f, "mm"));
    }
}
