namespace Intel.SSR.Hardware.Fru
{
    /// <summary>Base class for all components that support FRU EEPROM devices.</summary>
    public class FruEEpromBase
    {
    }
}
