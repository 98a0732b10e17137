using System.Collections.Generic;
using Intel.SSR.Formats.Fru;

namespace Intel.SSR.Hardware.Fru
{
    /// <summary>Interface for FRU EEPROM devices.</summary>
    public interface IFruEEprom
    {
        /// <summary>Read content from fru eeprom storage device.</summary>
        /// <returns>FRU content</returns>
        byte[] ReadRawFruContent();
        
        /// <summary>Read Board Info Area.</summary>
        /// <returns>Content of  Board Info Area section.</returns>
        List<FruRetType> ReadBoarInfoArea();
    }
}
