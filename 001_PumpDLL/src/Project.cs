/*
 * Declares two enums: kinds of measured quantity from flow rate to pressure, and a state value
 * starting at None.
 */
namespace PumpDLL 
{
    public enum UnitType
    {
        FlowRate = 0,
        Head,
        Speed,
        Temperature,
        Density,
        Viscosity,
        Pressure,
    }

    public enum State
    {
        None = 0,
        Load,
        Save,
        Update,
    }
}
