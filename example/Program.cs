using System;
using System.IO;
using Intel.SSR.Formats.Fru;
using Intel.SSR.Hardware.EEproms;

namespace Intel.SSR.Hardware.Fru.Example
{
    /// <summary>Reads a board's FRU content and prints its Board Info Area.</summary>
    public class Program
    {
        /// <summary>
        /// One argument, an EEPROM image file, read over I2C through the EEPROM stand-in;
        /// two arguments, a USB stick label and a board info file name.
        /// </summary>
        /// <returns>0, or 1 where the FRU content can't be read.</returns>
        public static int Main(string[] args)
        {
            try
            {
                IFruEEprom fru = args.Length == 1
                    ? Factory<IFruEEprom>.Create<FruEEpromI2c>(new EEpromI2cImage(File.ReadAllBytes(args[0])))
                    : Factory<IFruEEprom>.Create<FruUsb>(args[0], args[1]);

                Console.WriteLine(BitConverter.ToString(fru.ReadRawFruContent()));
                foreach (FruRetType entry in fru.ReadBoarInfoArea())
                    Console.WriteLine("{0}: {1}", entry.Name, entry.Value);
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
