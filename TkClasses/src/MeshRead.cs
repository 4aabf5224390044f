/*
 * Loads an array of Eyeshot meshes from a binary .Mesh file, the layout MeshWrite produces: an
 * Int32 count, then that many meshes, each read by LoadSaveEntities.ReadMesh. The parameterless
 * overload gets the path from an open-file dialog and returns null if the user cancels.
 */
using devDept.Eyeshot.Entities;
using System.IO;
using System.Windows.Forms;

namespace TkClasses
{
    public static class MeshRead
    {
        static public Mesh[] ReadMeshFromFile()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Open Mesh File";
            dlg.Filter = "Files (*.Mesh)|*.Mesh";
            dlg.FilterIndex = 2;
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog() != DialogResult.OK) return null;
            return ReadMeshFromFile(dlg.FileName);

        }
        static public Mesh[] ReadMeshFromFile(string fileName)
        {
            // Null is the only failure signal. It covers a missing file, an unreadable count, and
            // any mesh that fails or reads as null. No partial array is returned.
            if (!File.Exists(fileName)) return null;
            FileStream fs = null;
            BinaryReader reader = null;
            int count = 0;
            try
            {
                fs = File.Open(fileName, FileMode.Open, FileAccess.Read);
                reader = new BinaryReader(fs);
                count = reader.ReadInt32();
            }
            catch
            {
                if (fs != null) fs.Close();
                return null;
            }
            // A count of zero gives an empty array rather than null.
            Mesh[] meshes = new Mesh[count];
            for (int i = 0; i < count; i++)
            {
                Mesh m = null;
                if (!DorviNia.LoadSaveEntities.ReadMesh(reader, out m) || m == null)
                {
                    fs.Close();
                    return null;
                }
                meshes[i] = m;
            }
            fs.Close();
            return meshes;
        }
    }
}
