/*
 * Reads FRU board info from a file on a drive found by its volume label, instead of from an
 * EEPROM. Both ReadBoarInfoArea and ReadRawFruContent go through ReadFruContent. It first runs
 * FindDevice to locate the drive and rewrite the file path, then reads the whole file. The parsed
 * board info is kept after the first call, while raw reads go to the drive every time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Intel.SSR.Formats.Fru;

namespace Intel.SSR.Hardware.Fru
{
    public class FruUsb : IFruEEprom
    {
        private string boardInfoFileName = "BoardInfo.dat";
        private string usbStickName = "TMTBOARDINF";
        private List<FruRetType> boardInfo;

        public FruUsb() { }
        /// <summary>
        /// Null or empty arguments keep the defaults. A file name with no ".dat" anywhere in it
        /// gets the extension added, so "Board" becomes "Board.dat".
        /// </summary>
        public FruUsb(string usbStickName, string boardInfoFileName): this()
        {
            if (!String.IsNullOrEmpty(usbStickName))
                this.usbStickName = usbStickName;
            if (!String.IsNullOrEmpty(boardInfoFileName))
                this.boardInfoFileName =  boardInfoFileName.Contains(".dat") ? boardInfoFileName : boardInfoFileName+".dat";
        }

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
            // Parsed once and reused, so changes made on the drive later are not seen here.
            if (boardInfo == null)
            {
                byte[] boardInfoContent = ReadFruContent();

                FruFile fruFile = new FruFile();
                fruFile.Load(boardInfoContent);
                boardInfo = fruFile.ReadBoarInfoArea();
            }
            return boardInfo;
        }

        private void FindDevice()
        {
            try
            {
                bool deviceFound = false;
                bool fileFound = false;

                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    // A drive whose label can't be read is skipped, and the scan goes on.
                    try
                    {
                        if (drive.VolumeLabel == usbStickName)
                        {
                            deviceFound = true;
                            // Path.GetFileName drops any drive root set by an earlier call, so the
                            // path stays correct on repeated lookups.
                            boardInfoFileName = string.Format("{0}{1}", drive.RootDirectory, Path.GetFileName(boardInfoFileName));
                            if (File.Exists(boardInfoFileName))
                            {
                                fileFound = true;
                                // The scan stops only when the file exists, so a labeled drive
                                // without it lets later drives be tried.
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // A missing device is checked before a missing file, so a matching label with no
                // file gives the second message.
                if (!deviceFound)
                    throw new Exception(string.Format("'{0}' USB device was not found.", usbStickName));
                if (!fileFound)
                    throw new Exception("Board info FRU file was not found.");

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private byte[] ReadFruContent()
        {
            // Must run before the file is opened, because FindDevice sets the full path used
            // below.
            FindDevice();
            FileStream fs = null;
            BinaryReader br = null;
            byte[] content = null;
            try
            {
                fs = new FileStream(boardInfoFileName, FileMode.Open, FileAccess.Read);
                br = new BinaryReader(fs);
                // The file's length sets how many bytes are read, cast to int.
                long bytesToRead = new FileInfo(boardInfoFileName).Length;
                content = br.ReadBytes((int) bytesToRead);
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (fs != null)
                    fs.Close();

                if (br != null)
                    br.Close();
            }
            return content;
        }


    }
}
