// Stand-in for the I2C EEPROM device, which isn't here: serves ReadBytes from a memory image
// of the EEPROM given to its constructor.
using System;

namespace Intel.SSR.Hardware.EEproms
{
    /// <summary>EEPROM over I2C served from a memory image.</summary>
    public class EEpromI2cImage : IEEpromI2c
    {
        private byte[] image;

        /// <summary>Creates an instance of EEpromI2cImage class.</summary>
        public EEpromI2cImage(byte[] image) { this.image = image; }

        /// <summary>Read bytes from the memory image.</summary>
        public byte[] ReadBytes(uint address, int count)
        {
            return image.AsSpan((int) address, count).ToArray();
        }
    }
}
