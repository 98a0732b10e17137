namespace Intel.SSR.Hardware.EEproms
{
    /// <summary>Interface for EEPROM devices read over I2C; the library's caller hands an implementation in.</summary>
    public interface IEEpromI2c
    {
        /// <summary>Read bytes from the EEPROM.</summary>
        /// <param name="address">Address of the first byte.</param>
        /// <param name="count">Number of bytes to read.</param>
        /// <returns>The bytes at that address.</returns>
        byte[] ReadBytes(uint address, int count);
    }
}
