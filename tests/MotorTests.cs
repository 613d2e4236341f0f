using System;
using PumpDLL;
using Xunit;

// P8 motor data, P9 motor and coupling selection.
public class MotorTests
{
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
        foreach (string label in new[] { "EExd II T4", "EExde II T4", "EExd, EExde II T4" })
            Assert.Equal("132M", Motor.SelectMotor(label, 2900, 6000).Frame);
    }
}
