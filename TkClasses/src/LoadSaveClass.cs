/*
 * Opens a file as a binary stream and passes a reader or writer to the ILoadSaveClass object,
 * whose Load or Save result is returned. Any exception turns into false, and the stream is closed
 * in the finally block on every path.
 */
using System.IO;

namespace TkClasses
{
    public static class LoadSaveClass
    {
        public static bool LoadFromFile(string fileName, ILoadSaveClass lsClass)
        {
            // A missing file returns false at once instead of going through the exception path.
            if (!File.Exists(fileName))
                return false;

            FileStream fs = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(fs);
                return lsClass.Load(reader);
            }
            catch
            {
                return false;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }

        public static bool SaveToFile(string fileName, ILoadSaveClass lsClass)
        {
            FileStream fs = null;
            try
            {
                // FileMode.Create replaces the contents of an existing file or makes a new one.
                fs = new FileStream(fileName, FileMode.Create);
                BinaryWriter writer = new BinaryWriter(fs);
                return lsClass.Save(writer);
            }
            catch
            {
                return false;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }
    }
}
