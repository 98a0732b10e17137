using System.Collections.Generic;
using Intel.SSR.Formats.Fru;
using Intel.SSR.Hardware.EEproms;

namespace Intel.SSR.Hardware.Fru
{
    /// <summary>Concrete implementation to read from FRU EEPROM device via I2C.</summary>
    public class FruEEpromI2c : FruEEpromBase, IFruEEprom
    {
        private IEEpromI2c eepromInterface;

        /// <summary>Creates an instance of FruEEpromI2c class.</summary>
        public FruEEpromI2c() { }

        /// <summary>Creates an instance of FruEEpromI2c class.</summary>
        public FruEEpromI2c(IEEpromI2c eepromInterface) { this.eepromInterface = eepromInterface; }

        /// <summary>Read content from fru eeprom storage device.</summary>
        /// <returns>FRU content</returns>
        public byte[] ReadRawFruContent()
        {
            return ReadFruContent();
        }

        /// <summary>Read Board Info Area.</summary>
        /// <returns>Content of  Board Info Area section.</returns>
        public List<FruRetType> ReadBoarInfoArea()
        {
            byte[] boardInfoContent = ReadFruContent();

            FruFile fruFile = new FruFile();
            fruFile.Load(boardInfoContent);
            return fruFile.ReadBoarInfoArea();
        }

        private byte[] ReadFruContent()
        {
            // Byte 3 of the FRU header is the Board Info Area offset in 8-byte units; 0x00 or 0xFF
            // means no area is present, so reading stops here.
            byte[] tmpBuff = eepromInterface.ReadBytes(3, 1);
            if (tmpBuff[0] == 0x00 || tmpBuff[0] == 0xff)
                throw new FruEmptyExcpetion(
                    string.Format("'Board Info Area' section is not valid in FRU device! read byte: {0:x2}", tmpBuff[0]));
            // Offset in bytes, e.g. a stored value of 1 gives 8, so the area starts at byte 8.
            int boardAreaOffset = tmpBuff[0]*8;

            // The byte after the area start (offset + 1) is the area's length in 8-byte units.
            tmpBuff = eepromInterface.ReadBytes((uint) (boardAreaOffset + 1), 1);

            int boardAreaLength = tmpBuff[0];
            // Reads from address 0 through the end of the area, e.g. offset byte 1 and length 2
            // give 8 + 16 = 24 bytes, so the result includes the common header.
            return eepromInterface.ReadBytes(0, boardAreaOffset + (boardAreaLength*8));
        }
    }
}
