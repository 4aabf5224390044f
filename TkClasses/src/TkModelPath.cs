using System;
using System.IO;
using System.Windows.Forms;

namespace TkClasses
{
    /// <summary>
    /// Classe que cuida do caminho físico do arquivo .mod, também cuida de outras funções parecidas como os caminhos de salvamento das tabelas de perfis e parafusos
    /// </summary>
    public static class TkModelPath
    {
        #region Functions
        /// <summary>
        /// True until a model path is set by the setter, by CreateModelDirectory or by a save
        /// dialog.
        /// </summary>
        public static bool IsFileNameNull { get { return pathData.FileName == null; } }
        /// <summary>
        /// Pega o caminho do arquivo .mod
        /// </summary>
        public static string FileName
        {
            // Opens a save dialog on first read when no path is set; if it is cancelled the value
            // stays null and the next read asks again.
            get
            {
                if (pathData.FileName == null)
                    pathData.FileName = GetSaveFileName();
                return pathData.FileName;
            }
            set { pathData.FileName = value; }
        }
        /// <summary>
        /// Pega a pasta pai, a pasta em que está salvo o modelo
        /// </summary>
        public static string NomeDir
        {
            get
            {
                if (pathData.FileName != null)
                    return Path.GetFileName(Path.GetDirectoryName(FileName));
                else
                    return "";
            }
        }               
        /// <summary>
        /// Pega o nome do modelo
        /// </summary>
        public static string NomeModelo
        {
            get
            {
                if (pathData.FileName != null)
                    return Path.GetFileNameWithoutExtension(FileName);
                else
                    return TkLanguages.cLanguage.GetString("FileNoName");
            }
        }
        /// <summary>
        /// Pega o caminho de salvamento da tabela de perfis no momento
        /// </summary>
        public static string TabelaPerfisFileName
        {
            get
            {
                if (pathData.FileName != null)
                    return (Path.GetDirectoryName(FileName) + Path.DirectorySeparatorChar + "TabPerfis.tab");
                else
                    return null;
            }
        }
        /// <summary>
        /// Pega o caminho de salvamento da tabela de materiais no momento
        /// </summary>
        public static string TabelaMateriaisFileName
        {
            get
            {
                if (pathData.FileName != null)
                    return (Path.GetDirectoryName(FileName) + Path.DirectorySeparatorChar + "TabMateriais.tab");
                else
                    return null;
            }
        }
        /// <summary>
        /// Pega o caminho de salvamento da tabela de parafusos no momento
        /// </summary>
        public static string TabelaBoltsFileName
        {
            get
            {
                if (pathData.FileName != null)
                    return (Path.GetDirectoryName(FileName) + Path.DirectorySeparatorChar + "TabParafusos.tab");
                else
                    return null;
            }
        }
        /// <summary>
        /// Pega o caminho de salvamento do error.log caso ele exista
        /// </summary>
        public static string ErrorLogFile
        {
            get
            {
                string logName = "Error.log";
                if (pathData.FileName != null)
                    return (Path.GetDirectoryName(FileName) + Path.DirectorySeparatorChar + logName);
                else
                    return logName;
            }
        }
        /// <summary>
        /// Pega o caminho de salvamento do dicionário de perfis no momento
        /// </summary>
        public static string PerfisDicionarioFileName
        {
            get
            {
                if (pathData.FileName != null)
                    return (Path.GetDirectoryName(FileName) + Path.DirectorySeparatorChar + NomeModelo + ".dic");
                else
                    return null;
            }
        }
        /// <summary>
        /// Pega o caminho de salvamento do arquivo que guarda as classes atuais
        /// </summary>
        public static string ClassesFileName
        {
            get
            {
                if (pathData.FileName != null)
                    return (Path.GetDirectoryName(FileName) + Path.DirectorySeparatorChar + "ClassColors.dat");
                else
                    return null;
            }
        }
        /// <summary>
        /// Pega o diretorio em que estão salvos os atributos do modelo
        /// </summary>
        public static string AttributesDirectory
        {
            get
            {
                if (pathData.FileName != null)
                    return (Path.GetDirectoryName(FileName) + Path.DirectorySeparatorChar + nomeDirAtributos);
                else
                    return null;
            }
        }
        /// <summary>
        /// Pega o diretorio em que estão salvos os desenhos do modelo
        /// </summary>
        public static string DrawingsDirectory
        {
            get
            {
                if (pathData.FileName != null)
                    return (Path.GetDirectoryName(FileName) + Path.DirectorySeparatorChar + nomeDirDesenhos);
                else
                  return null;
            }
        }

        /// <summary>
        /// Unlike the other paths this reads FileName directly, so it can open the save dialog, and
        /// it throws when the dialog is cancelled.
        /// </summary>
        public static string ModelDirectoryFullName { get { return Path.GetDirectoryName(FileName); } }
        #endregion



        private static readonly PathData pathData = new PathData();

        private static readonly string nomeDirAtributos = "Attributes";
        private static readonly string nomeDirDesenhos = "Drawings";
        private static readonly string nomeDirAutoSave = "AutoSave";

        /// <summary>
        /// Creates the model folder diretorio\nomeModelo with its Drawings, Attributes and AutoSave
        /// subfolders. The path is set to nomeModelo.mod inside that folder only when every folder
        /// is created; on any exception it returns false and the path is left unchanged.
        /// </summary>
        public static bool CreateModelDirectory(string diretorio, string nomeModelo)
        {
            string fullSubdirNm = diretorio + Path.DirectorySeparatorChar + nomeModelo;
            try
            {
                Directory.CreateDirectory(fullSubdirNm);
                Directory.CreateDirectory(fullSubdirNm + Path.DirectorySeparatorChar + nomeDirDesenhos);
                Directory.CreateDirectory(fullSubdirNm + Path.DirectorySeparatorChar + nomeDirAtributos);
                Directory.CreateDirectory(fullSubdirNm + Path.DirectorySeparatorChar + nomeDirAutoSave);
            }
            catch
            {
                return false;
            }
            pathData.FileName = fullSubdirNm + Path.DirectorySeparatorChar + nomeModelo + ".mod";
            return true;
        }

        public static string GetSaveFileName()
        {
            string exten = "mod";
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Save File";
            sfd.Filter = "Files (*." + exten + ")|*." + exten;
            // FilterIndex is 1-based, and the filter has a single entry.
            sfd.FilterIndex = 2;
            sfd.RestoreDirectory = true;
            if (sfd.ShowDialog() == DialogResult.OK)
                return sfd.FileName;
            else
                return null;
        }
        /// <summary>
        /// Cycles through numbered autosave files so old ones are overwritten. Numbers run 0 to
        /// NumArquivos inclusive: with NumArquivos 3 the names end _0, _1, _2, _3, then _0 again.
        /// </summary>
        public static string GetAutoSaveFileName(TkModel model)
        {
            if (pathData.FileName == null)
                return null;
            else
            {
                string ret = Path.GetDirectoryName(FileName) + Path.DirectorySeparatorChar + "AutoSave" + Path.DirectorySeparatorChar +
                NomeModelo + "_AutoSave_" + pathData.NumAutoSave + ".mod";
                // Advanced on every call, so each call uses up a slot even when the file is never
                // written.
                pathData.NumAutoSave++;

                if (pathData.NumAutoSave > model.AutoSave.NumArquivos)
                    pathData.NumAutoSave = 0;
                return ret;
            }
        }

        #region Pastas
        /// <summary>
        /// Copia os atributos para o modelo novo que será salvo
        /// </summary>
        public static void CopiaAtributos(string otherModelFileName)
        {
            string fromDir = Path.GetDirectoryName(otherModelFileName) + Path.DirectorySeparatorChar + nomeDirAtributos;
            // Returns null when no model path is set; the copy then builds its targets from a null
            // folder.
            CopiaDiretorio(fromDir, AttributesDirectory);
        }
        /// <summary>
        /// Copia os drawings para o modelo novo que será salvo
        /// </summary>
        public static void CopiaDrawings(string otherModelFileName)
        {
            string fromDir = Path.GetDirectoryName(otherModelFileName) + Path.DirectorySeparatorChar + nomeDirDesenhos;
            CopiaDiretorio(fromDir, DrawingsDirectory);
        }

        /// <summary>
        /// Copia os arquivos de um diretorio existente para o novo diretório
        /// </summary>
        private static void CopiaDiretorio(string FromDir, string ToDir)
        {
            //Verifica se o diretório de origem existe e copia os arquivos dele para o novo
            DirectoryInfo dir = new DirectoryInfo(FromDir);
            if (dir.Exists)
            {
                FileInfo[] files = dir.GetFiles();
                foreach (FileInfo fil in files)
                {
                    string tempPath = Path.Combine(ToDir, fil.Name);
                    fil.CopyTo(tempPath, true);
                }
            }
        }
        #endregion

        private class PathData
        {
            public string FileName { get; set; } = null;
            public int NumAutoSave { get; set; } = 0;
        }
    }
}
