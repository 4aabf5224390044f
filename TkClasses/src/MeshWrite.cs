/*
 * Writes an array of Eyeshot meshes to a binary .Mesh file in the layout MeshRead reads: an Int32
 * count, then each mesh through LoadSaveEntities.SaveMesh. The parameterless overload takes the
 * path from a save-file dialog and returns false if the user cancels.
 */
using System;
using System.IO;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using DorviNia;

namespace TkClasses
{
    public static class MeshWrite
    {
        static public bool WriteMeshToFile(Mesh[] meshes)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "Mesh file name";
            dlg.Filter = "Files (*.Mesh)|*.Mesh";
            dlg.FilterIndex = 2;
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog() != DialogResult.OK) return false;
            return WriteMeshToFile(dlg.FileName, meshes);
        }

        static public bool WriteMeshToFile(string fileName, Mesh[] meshes)
        {
            // A null or empty array is rejected before any file is opened, so no file is created
            // or truncated.
            if (meshes == null || meshes.Length == 0) return false;
            FileStream fs = null;
            BinaryWriter writer = null;
            try
            {
                // FileMode.Create truncates an existing file. If SaveMesh fails partway, the file
                // keeps the full count header but only the earlier meshes, and false is returned.
                fs = File.Open(fileName, FileMode.Create);
                writer = new BinaryWriter(fs);
                writer.Write(Convert.ToInt32(meshes.Length));
            }
            catch
            {
                if (fs != null) fs.Close();
                return false;
            }
            foreach (Mesh m in meshes)
            {
                if (!LoadSaveEntities.SaveMesh(writer, m))
                {
                    fs.Close();
                    return false;
                }
            }
            fs.Close();
            return true;
        }
    }
}
