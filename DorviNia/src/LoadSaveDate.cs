using System;
using System.IO;

namespace DorviNia
{
    /// <summary>
    /// Dates in the binary files (licence file, server message): the DateTime as its Int64 binary
    /// form, so the kind (local/UTC) round-trips with the ticks.
    /// </summary>
    public static class LoadSaveDate
    {
        public static bool SaveDate(DateTime date, BinaryWriter writer)
        {
            try
            {
                writer.Write(date.ToBinary());
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool LoadDate(out DateTime date, BinaryReader reader)
        {
            date = DateTime.MinValue;
            try
            {
                date = DateTime.FromBinary(reader.ReadInt64());
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
