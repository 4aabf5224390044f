using System.IO;
using System.Windows.Forms;

namespace DorviNia
{
    public class LoadSaveUtil
    {
        public static string AskSaveFileName(string titulo, string extensao, string initialDirectory = null )
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            if (initialDirectory != null)
                saveFileDialog.InitialDirectory = initialDirectory;
            saveFileDialog.Title = titulo;
            saveFileDialog.Filter = "Files (*." + extensao + ")|*." + extensao;
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.RestoreDirectory = true;
            
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return null;
            return saveFileDialog.FileName;        
        }
        public static string AskLoadFileName(string titulo, string extensao)
        {
            OpenFileDialog saveFileDialog = new OpenFileDialog();
            saveFileDialog.Title = titulo;
            saveFileDialog.Filter = "Files (*." + extensao + ")|*." + extensao;
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.RestoreDirectory = true;
            
            if ( saveFileDialog.ShowDialog() != DialogResult.OK )
                return null;
            return saveFileDialog.FileName;
        }

        public static bool IsZalnovanFileFormat( string fileName, LoadSave.IDObjectEnum tipoObj )
        {
            FileStream stream = null;
            try
            {
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                BinaryReader reader = new BinaryReader(stream);
                string id = reader.ReadString();
                if (id != "Zalnovan")
                {
                    stream.Close();
                    return false;
                }
                LoadSave.IDObjectEnum idObj = (LoadSave.IDObjectEnum) reader.ReadInt32();
                if (idObj == tipoObj)
                {
                    stream.Close();
                    return true;
                }
                stream.Close();
                return false;
            }
            catch
            {
                if (stream != null) stream.Close();
                return false;
            }
        }
    }
}
