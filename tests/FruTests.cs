/*
 * Tests the FRU readers against one in-memory image. Each reader is built through the factory or
 * its constructor, and its Board Info Area entries, written as "Name: Value" lines, are compared
 * with one expected list. The tests cover each field encoding, a missing area, the USB file path
 * and its caching, the USB error messages and a factory failure.
 */
using System;
using System.IO;
using System.Linq;
using Intel.SSR.Formats.Fru;
using Intel.SSR.Hardware.EEproms;
using Intel.SSR.Hardware.Fru;
using Xunit;

namespace Intel.SSR.Hardware.Fru.Tests
{
    public class FruTests
    {
        // Common header with the Board Info Area at 1 x 8, a 4 x 8 byte area, then 4 bytes beyond it.
        private static readonly byte[] Image =
        {
            0x01, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0xfe,
            0x01, 0x04, 0x19, 0x2e, 0x72, 0xf5,     // version, length, language, 2026-08-01 12:30
            0x83, 0x29, 0xdc, 0xa6,                 // 6-bit ASCII "IPMI"
            0x43, 0x12, 0xb3, 0xca,                 // BCD plus "12-3. "
            0x02, 0xde, 0xad,                       // binary
            0xc0,                                   // empty
            0xc2, 0x76, 0x31,                       // "v1"
            0xc2, 0x4f, 0x4b,                       // custom "OK"
            0xc1, 0xc2, 0x5a, 0x5a, 0x00, 0x00, 0x00, 0x00, // end marker, a field after it, padding
            0xee, 0xee, 0xee, 0xee
        };

        /// <summary>
        /// Each field's type/length byte picks its decoding. 0x83 is 3 bytes of 6-bit ASCII, which
        /// give 4 characters. 0x43 is BCD plus, where 0xB3 gives "-3" and 0xCA gives ". ". 0x02 is
        /// binary shown as hex, and 0xC0 is an empty text field. The field after the 0xC1 end
        /// marker is never reached.
        /// </summary>
        private static readonly string[] Entries =
        {
            "Mfg Date/Time: 2026-08-01 12:30", "Board Manufacturer: IPMI", "Board Product Name: 12-3. ",
            "Board Serial Number: DEAD", "Board Part Number: ", "FRU File ID: v1", "Custom Field 1: OK"
        };

        private static string[] Read(IFruEEprom fru)
        {
            return fru.ReadBoarInfoArea().Select(entry => entry.Name + ": " + entry.Value).ToArray();
        }

        [Fact]
        public void I2cReadsBoardAreaOnlyAndDecodesEachFieldType()
        {
            IFruEEprom fru = Factory<IFruEEprom>.Create<FruEEpromI2c>(new EEpromI2cImage(Image));

            // The 40 bytes are the 8-byte header plus the 4 x 8 byte area, so the 4 trailing 0xEE
            // bytes are not read.
            Assert.Equal(Image.Take(40), fru.ReadRawFruContent());
            Assert.Equal(Entries, Read(fru));
        }

        [Fact]
        public void MissingBoardAreaThrows()
        {
            byte[] image = (byte[]) Image.Clone();
            // Both 0x00 and 0xFF at header byte 3 mean the area is absent; the 0xFF case calls
            // FruFile directly.
            image[3] = 0x00;
            Assert.Throws<FruEmptyExcpetion>(() => new FruEEpromI2c(new EEpromI2cImage(image)).ReadBoarInfoArea());

            image[3] = 0xff;
            FruFile fruFile = new FruFile();
            fruFile.Load(image);
            Assert.Throws<FruEmptyExcpetion>(() => fruFile.ReadBoarInfoArea());
        }

        [Fact]
        public void UsbReadsFileAtLabelledDriveAndCachesBoardArea()
        {
            // On Linux each mount point is a drive whose volume label is its path, so "/" plays the stick.
            string name = "fru-" + Guid.NewGuid().ToString("N");
            File.WriteAllBytes("/" + name + ".dat", Image);
            try
            {
                IFruEEprom fru = Factory<IFruEEprom>.Create<FruUsb>("/", name);
                // Over USB the raw content is the whole file, trailing bytes included.
                Assert.Equal(Image, fru.ReadRawFruContent());
                Assert.Equal(Entries, Read(fru));

                // Reading again after the file is gone still gives the entries, so the first
                // read's result is kept.
                File.Delete("/" + name + ".dat");
                Assert.Equal(Entries, Read(fru));
            }
            finally
            {
                // This runs again after the delete above; File.Delete does not throw when the file
                // is already gone.
                File.Delete("/" + name + ".dat");
            }
        }

        [Fact]
        public void UsbErrorsTellMissingStickFromMissingFile()
        {
            Exception noStick = Assert.Throws<Exception>(() => new FruUsb("NO-SUCH-STICK", null).ReadRawFruContent());
            Assert.Equal("'NO-SUCH-STICK' USB device was not found.", noStick.Message);

            Exception noFile = Assert.Throws<Exception>(() => new FruUsb("/", "fru-" + Guid.NewGuid().ToString("N")).ReadBoarInfoArea());
            Assert.Equal("Board info FRU file was not found.", noFile.Message);
        }

        [Fact]
        public void FactoryThrowsWhereNoConstructorTakesTheArguments()
        {
            Assert.Throws<MissingMethodException>(() => Factory<IFruEEprom>.Create<FruEEpromI2c>("not an EEPROM"));
        }
    }
}
