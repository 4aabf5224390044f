/*
 * TkModel gathers one model's parts (objects, viewports, tables, phases, drawing helpers, grids,
 * welds, autosave) and registers itself in a static holder as the current model, so static helpers
 * such as DrawIn3D reach it without a reference. Saving runs from SaveModel or SaveModelAs into
 * SaveWithFileName, which backs up the existing file, hands this ITsLoadSave_R1 object to
 * LoadSave.Save, restores the backup on failure and otherwise writes the side tables and part
 * classes. SaveToFile and ReadFromFile share one binary layout written and read in the same order,
 * with a version byte deciding which later fields are present. LockModel and UnlockModel toggle a
 * persisted password lock that blocks saving through ModelLocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using devDept.Graphics;
using devDept.Eyeshot.Entities;

using DorviNia;
using TkBolts;
using WeldeTia;
using TkClasses.TkModelDraw;

using TsDraft;

namespace TkClasses
{
    public class TkModel : ITsLoadSave_R1
    {
        #region Campos estáticos do modelo atual
        /// <summary>
        /// One shared holder for all instances, so whichever TkModel was constructed last is the
        /// one static members act on.
        /// </summary>
        static readonly StaticData staticData = new StaticData();

        class StaticData
        {
            /// <summary>
            /// Stays null until the first TkModel is constructed; DrawIn3D and RemoveIn3D test for
            /// null before using it.
            /// </summary>
            public TkModel currentModel { get; set; } = null;

            /// <summary>
            /// Process-wide flag exposed only through the static ModoLinha property, not tied to
            /// any model instance.
            /// </summary>
            public bool ModoLinha { get; set; } = false;
        }
        #endregion

        public TkModelObjects TkObjects;
        public TkModelViewPorts ViewPorts;
        public TkModelTabelas Tabelas;
        public PhaseManager PhaseManager;
        public TkModelDrawEntities DrawAuxiliar;
        public TkModelModify Modify;
        public TkModelGrids Grids;
        public WeldCollection Welds;
        public AutoSave AutoSave;

        /// Propriedades tipicas usadas na interface:
        public TkView prov3DView = null; // view para visualizacao de conjunto ou peca no combo da esquerda
        /// <summary>
        /// When true, SaveModel and SaveModelAs show a message and return without writing anything.
        /// </summary>
        public bool ReadOnlyModel = false;

        /// <summary>
        /// Persisted by SaveToFile and restored by ReadFromFile; ModelLocked reports it unless
        /// permiteSalvar is set.
        /// </summary>
        private bool modelLocked = false;
        /// <summary>
        /// Written next to the lock flag; UnlockModel compares the entered password against it.
        /// </summary>
        private string lockedPassword = "";

        /// <summary>
        /// Called after each successful SaveWithFileName when set.
        /// </summary>
        public DelegateAtualizaTitulo FuncAtualizaTitulo = null;
        // para selecionar um Assembly ou Component e colocar os nomes no Title
        public bool SelecAssembly = false;

        public bool SelecComponent = false;

        /// <summary>
        /// Propriedades de model para acertar a visualizacao, para nao precisar ficar atualizando em varios formularios diferentes
        /// </summary>
        public List<DelegateDoWork> ListGlobalDoWork = new List<DelegateDoWork>();

        public TkModel()
        {
            AutoSave = new AutoSave(this, 40, 5);

            TkObjects = new TkModelObjects(this);
            ViewPorts = new TkModelViewPorts();
            Tabelas = new TkModelTabelas();
            PhaseManager = new PhaseManager(this);
            DrawAuxiliar = new TkModelDrawEntities(this);
            Modify = new TkModelModify(this);
            Grids = new TkModelGrids(this);
            Welds = new WeldCollection(this); 
            // Every construction replaces the static current model, so creating a second TkModel
            // redirects all static calls to it.
            Current = this;
        }

        #region Propriedade Current
        /// <summary>
        /// Quando essa classe e criada, automaticamente o atributo Current eh definido
        /// </summary>
        public static TkModel Current
        {
            get
            {
                return staticData.currentModel;
            }
            set
            {
                staticData.currentModel = value;
            }
        }

        #region GetSetModoLinha

        public static bool ModoLinha
        {
            get
            {
                return staticData.ModoLinha;
            }
            set
            {
                staticData.ModoLinha = value;
            }
        }

        #endregion

        #endregion


        /// <summary>
        /// Both static draw helpers silently do nothing when no model has been constructed yet.
        /// </summary>
        public static void DrawIn3D(Entity ent)
        {
            if (staticData.currentModel != null) staticData.currentModel.DrawAuxiliar.Draw3D(ent);
        }

        public static void RemoveIn3D(Entity ent)
        {
            if (staticData.currentModel != null) staticData.currentModel.DrawAuxiliar.RemoveFrom3D(ent);
        }

        #region Funcoes que realizao o processo de SalvarAs e Salvar do Model atual

        #region Salvar como

        public void SaveModelAs()
        {
            // Locked models fall here too, unless permiteSalvar is temporarily set.
            if (ReadOnlyModel || ModelLocked)
            {
                TsShowDialog.Message("Model in read only mode. It can't be saved.");
                return;
            }

            bool excluiPastaOriginal = false;
            string fileNameOriginal = null;
            // The previous name is kept only when one existed, so attributes and drawings can be
            // copied from the old location after saving.
            if (!TkModelPath.IsFileNameNull)
            {
                excluiPastaOriginal = true;
                fileNameOriginal = TkModelPath.FileName;
            }

            string fileName = TkModelPath.GetSaveFileName();

            // A null name stops the operation with nothing written.
            if (fileName == null) return;


            string modelName = Path.GetFileNameWithoutExtension(fileName);

            // The model folder is named after the chosen file without its extension, e.g.
            // C:\Work\Tower.ext gives a folder Tower under C:\Work.
            if (!TkModelPath.CreateModelDirectory(Path.GetDirectoryName(fileName),modelName ))
            {
                TsShowDialog.Message(TkLanguages.cLanguage.GetString("CantCreateDir"));
                return;
            }

            // Saves to TkModelPath.FileName as it stands after the dialog and folder creation, not
            // to the local fileName directly; copying from the old location happens only when this
            // save succeeds.
            if (SaveWithFileName(TkModelPath.FileName))
            {
                if (excluiPastaOriginal)
                {
                    // Copiar arquivos originais
                    TkModelPath.CopiaAtributos(fileNameOriginal);
                    TkModelPath.CopiaDrawings(fileNameOriginal);
                }
            }
        }
        #endregion

        #region Salvar modelo

        public void SaveModel()
        {
            if (ReadOnlyModel || ModelLocked)
            {
                TsShowDialog.Message("Model in read only mode. It can't be saved.", "TorriNor 3D");
                return;
            }
            // Without a file name this returns silently; a first save has to go through
            // SaveModelAs.
            if (TkModelPath.FileName == null) return;

            string fileName = TkModelPath.FileName;

            string nomeDir = TkModelPath.NomeDir;
            string nomeModelo = TkModelPath.NomeModelo;

            // Se diretorios origem e destino das pastas forem diferentes,
            // salva model dentro do da pasta com nome do model e move pastas de backup
            if (nomeDir != nomeModelo)
            {
                if (TkModelPath.CreateModelDirectory(Path.GetDirectoryName(TkModelPath.FileName), nomeModelo))
                {
                    try
                    {
                        // The old file is renamed to .oldmod; any error from the rename is
                        // swallowed so the save still proceeds.
                        File.Move(fileName, Path.ChangeExtension(fileName, ".oldmod"));
                    }
                    catch
                    {

                    }
                }
                else
                {
                    TsShowDialog.Message(TkLanguages.cLanguage.GetString("CantCreateDir"));
                    return;
                }
            }

            // The result is not used here; failures are already reported by SaveWithFileName.
            SaveWithFileName(TkModelPath.FileName);
        }

        #endregion Salvar modelo

        /// <summary>
        /// Returns true only when LoadSave.Save succeeds; the table and class writes that follow
        /// are not checked.
        /// </summary>
        internal bool SaveWithFileName(string fileName)
        {
            bool result = false;

            // Criar cópia backup do arquivo
            string backupName = Path.ChangeExtension(fileName, "backup");
            // The stale backup is deleted first because File.Copy without overwrite throws when
            // the destination exists; e.g. model.ext is copied to model.backup.
            if (File.Exists(backupName)) File.Delete(backupName);
            if (File.Exists(fileName)) File.Copy(fileName, backupName);
            // Inverted so that result true means the save failed.
            result = !LoadSave.Save(this, fileName);

            if (result)
            {
                TsShowDialog.Message(TkLanguages.cLanguage.GetString("ProblemSaving"));

                // Restaurar cópia backup do modelo:
                if (File.Exists(backupName))
                {
                    // The failed file is deleted before copying back, since File.Copy would
                    // otherwise throw on the existing destination.
                    File.Delete(fileName);
                    File.Copy(backupName, fileName);
                }
                return false;
            }

            // These paths come from TkModelPath, not from the fileName argument, and are written
            // only after the model file saved.
            Tabelas.TabelaPerfis.SalvaTabela(TkModelPath.TabelaPerfisFileName);
            Tabelas.TabelaMateriais.SalvaTabela(TkModelPath.TabelaMateriaisFileName);
            Tabelas.BoltCatalogo.SalvaTabela(TkModelPath.TabelaBoltsFileName);

            PartClasses.Save(TkModelPath.ClassesFileName);

            if (FuncAtualizaTitulo != null) FuncAtualizaTitulo();
            return true;
        }
        #endregion

        public Color ColorByClasse(string classe)
        {
            return PartClasses.ColorByClasse(classe);
        }

        /// <summary>
        /// Trava o modelo com uma senha para que apenas pessoas ou administradores possam modificar
        /// </summary>
        public bool ModelLocked
        {
            get
            {
                // permiteSalvar overrides the lock so LockModel's own save passes the guard in
                // SaveModel after modelLocked is already true.
                if (permiteSalvar) return false; else
                    return modelLocked;
            }
        }

        /// <summary>
        /// Does nothing if already locked; after the dialog it sets the lock, saves with
        /// permiteSalvar raised, then clears it, so further saves in this session are refused as
        /// well.
        /// </summary>
        public void LockModel()
        {
            if (modelLocked) return;

            FrmPassword frmPassword = new FrmPassword();
            if (TsShowDialog.ShowDialog(frmPassword) == DialogResult.OK)
            {
                modelLocked = true;
                lockedPassword = frmPassword.Password;
                permiteSalvar = true;
                SaveModel();
                permiteSalvar = false;

                TsShowDialog.Message("Model will be locked next time you open it.", "TorriNor 3D");
            }
        }

        /// <summary>
        /// Counts wrong passwords for this instance; after 3 failures UnlockModel refuses, and
        /// nothing in this class resets it.
        /// </summary>
        int tentativas = 0;
        /// <summary>
        /// The flag is cleared before SaveModel so the lock guard lets the save through.
        /// </summary>
        public void UnlockModel()
        {
            if (!modelLocked) return;
            if (tentativas >= 3)
            {
                TsShowDialog.Message("Model can't be unlocked", "TorriNor 3D");
                return;
            }

            FrmPassword frmPassword = new FrmPassword();
            if (TsShowDialog.ShowDialog(frmPassword) == DialogResult.OK)
            {
                if (lockedPassword == frmPassword.Password)
                {
                    modelLocked = false;
                    SaveModel();

                    TsShowDialog.Message("Model will be unlocked next time you open it.", "TorriNor 3D");
                }
                else
                {
                    tentativas++;
                    TsShowDialog.Message("Incorrect password", "TorriNor 3D");
                }

            }
        }

        bool permiteSalvar = false; // para senha de model
        /// <summary>
        /// Written by SaveToFile; ReadFromFile rejects a higher byte and skips fields newer than
        /// the file (3 lock, 4 version string, 5 welds, 7 user units).
        /// </summary>
        const byte versaoAtualArquivo = 7;
        /// <summary>
        /// Versões:
        /// 4 -> Agora fica registrado o número da versão do TkModel
        /// 7 -> UserUnits
        /// </summary>

        #region Load/Save
        public int GetLoadSaveID()
        {
            // Written first and checked first on read so a record of another type is rejected.
            return 28;
        }

        /// <summary>
        /// Layout order: ID, version byte, version string, lock flag, password, deleted IDs,
        /// objects each prefixed by their own ID, phases, current phase, saved filters, main view,
        /// saved views, welds, user units; any failed part or exception returns false.
        /// </summary>
        public bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                writer.Write(GetLoadSaveID());
                writer.Write(versaoAtualArquivo);
                writer.Write("2.88");

                writer.Write(modelLocked);
                writer.Write(lockedPassword);

                List<int> listDeletedIDs = TkObjects.GetListDeletedTeklaObjects;
                writer.Write(listDeletedIDs.Count);

                foreach (int delID in listDeletedIDs)
                    writer.Write(delID);

                List<TkObject> listTkObjects = TkObjects.GetListTkObject;
                writer.Write(listTkObjects.Count);
                foreach (TkObject tkObject in listTkObjects)
                {
                    writer.Write(tkObject.GetLoadSaveID());
                    if (!tkObject.SaveToFile(writer))
                    {
                        return false;
                    }
                }

                writer.Write(PhaseManager.ListPhases.Count);
                foreach (Phase phase in PhaseManager.ListPhases)
                {
                    writer.Write(phase.Nome);
                    writer.Write(phase.PhaseNum);
                }
                writer.Write(PhaseManager.Atual);

                // A null filter list is still written as count zero so the reader always finds the
                // integer.
                if (TkFiltro2.listFiltrosSalvos == null) writer.Write(0);
                else
                {
                    writer.Write(TkFiltro2.listFiltrosSalvos.Count);
                    foreach (TkFiltro2 filtro in TkFiltro2.listFiltrosSalvos) { if (!filtro.SaveToFile(writer)) return false; }
                }

                TkView tkView = ViewPorts.GetMainTkViewPort().View;
                // The main view is renamed before writing; on load it goes into prov3DView rather
                // than back into a viewport.
                tkView.Nome = "TkViewport3D";
                if (!tkView.SaveToFile(writer)) return false;

                writer.Write(ViewPorts.GetListSavedViews.Count);
                foreach (TkView tkFView in ViewPorts.GetListSavedViews) { if (!tkFView.SaveToFile(writer)) return false; }

                // Written unconditionally; the reader only expects it in files of version 5 or
                // later.
                Welds.Save(writer);

                if (!UserUnits.SaveToFile(writer)) return false;

                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                if (reader.ReadInt32() != GetLoadSaveID()) return false;

                int versaoArquivo = reader.ReadByte();

                // E.g. a file byte of 8 against the current 7 is refused with a message.
                if (versaoArquivo > versaoAtualArquivo)
                {
                    TsShowDialog.Message("You will need a newer version of TorriNor to load this model.", "TorriNor Version");
                    return false;
                }

                if (versaoArquivo >= 4)
                {
                    string versaoTorriNor = reader.ReadString();
                    // Culture-sensitive string comparison of the stored version, e.g. "2.9"
                    // compares greater than "2.88" and the load is refused.
                    if (String.Compare(versaoTorriNor, "2.88") > 0)
                    {
                        TsShowDialog.Message("You will need a " + versaoTorriNor + "version (or newer) to load this model.", "TorriNor Version");
                        return false;
                    }
                }

                // Files below version 3 leave the current lock fields unchanged.
                if (versaoArquivo >= 3)
                {
                    modelLocked = reader.ReadBoolean();
                    lockedPassword = reader.ReadString();
                }

                int countObjDel = reader.ReadInt32();
                TkObjects.GetListDeletedTeklaObjects.Clear();
                for (int i = 0; i < countObjDel; i++) TkObjects.AddDeletedTeklaObject(reader.ReadInt32());

                int countObjects = reader.ReadInt32();
                List<TkObject> listTkObjects = new List<TkObject>();
                List<int> listIDTkComponents = new List<int>();
                for (int i = 0; i < countObjects; i++)
                {
                    int loadsaveID = reader.ReadInt32();
                    // The factory builds the object from its stored ID; an unknown ID aborts the
                    // whole load.
                    TkObject tkObject = LoadSaveTkObjects.CreateTkObject(loadsaveID);

                    if (tkObject == null )
                    {
                        return false;
                    }

                    if (!tkObject.ReadFromFile(reader))
                    {
                        string[] stringLog = { "Error loading file", DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString(),
                            "Entity " + i.ToString() , tkObject.GetType().ToString() };
                        // Overwrites the error log with the time, the entity index and its type
                        // before giving up.
                        File.WriteAllLines(TkModelPath.ErrorLogFile, stringLog);
                        return false;
                    }

                    // Components are not added to the object list, only their IDs are collected;
                    // old bolt groups are replaced by the bolt group they wrap.
                    if (tkObject is TkComponent) listIDTkComponents.Add(tkObject.Identificador.ID);
                    else if (tkObject is TkOldGroupParafuso)
                    {
                        TkOldGroupParafuso tkOldBolt = (TkOldGroupParafuso)tkObject;
                        listTkObjects.Add(tkOldBolt.BoltGroup);
                    }
                    else listTkObjects.Add(tkObject);
                }

                // Alguns objetos que a classe era diferente de 0 mas o componente é 0, PROBLEMA 20150126
                foreach (TkObject tkObject in listTkObjects)
                {
                    // An object pointing at a loaded component loses that link, e.g. component ID
                    // 15 read and an object with Componente 15 gets 0.
                    if (listIDTkComponents.Contains(tkObject.Status.Componente)) tkObject.Status.Componente = 0;
                }

                TkObjects.Add(listTkObjects);

                int countPhases = reader.ReadInt32();
                // A fresh PhaseManager replaces the previous one instead of clearing it.
                PhaseManager = new PhaseManager(this);
                for (int i = 0; i < countPhases; i++)
                {
                    string nome = reader.ReadString();
                    int phase = reader.ReadInt32();
                    PhaseManager.AddPhase(phase, nome);
                }

                PhaseManager.Atual = reader.ReadInt32();

                int countFiltros = reader.ReadInt32();
                // With zero stored filters the existing static list is kept as it was.
                if (countFiltros > 0)
                    TkFiltro2.listFiltrosSalvos = new List<TkFiltro2>();

                for (int i = 0; i < countFiltros; i++)
                {
                    TkFiltro2 filtro = new TkFiltro2();
                    if (!filtro.ReadFromFile(reader)) return false;
                    TkFiltro2.listFiltrosSalvos.Add(filtro);
                }

                prov3DView = new TkView();
                if (!prov3DView.ReadFromFile(reader)) return false;

                int countViews = reader.ReadInt32();
                // Saved views are cleared only when the file has at least one; otherwise the
                // current ones remain.
                if (countViews > 0)
                    ViewPorts.GetListSavedViews.Clear();

                for (int i = 0; i < countViews; i++)
                {
                    TkView fview = new TkView();
                    if (!fview.ReadFromFile(reader)) return false;
                    ViewPorts.AddSavedView(fview);
                }

                if (versaoArquivo >= 5)
                {
                    if (!Welds.Load(reader)) return false;
                }

                if (versaoArquivo >= 7)
                {
                    if (!UserUnits.ReadFile(reader)) return false; 
                }

                // Pending actions run only once everything has been read successfully.
                ActionRequired.DoAllActionsRequired();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
    #endregion

}
