/*
 * Snapshots the part meshes shown in a viewport, keyed by object ID, so they can be saved and
 * compared later. CreateFormViewport keeps each mesh whose EntityData is a TkObject. Its key is
 * either Identificador.ID or TeklaID. Save and Load write and read a binary layout in the same
 * field order. CompareBaselines builds a current snapshot with the saved baseline's ID mode so
 * both are keyed the same way. It fills BaselineDiferences with added, missing and changed IDs,
 * then either shows a message or opens FrmCompareBaseline.
 */
namespace TkClasses
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    using TkWelds;

    using DorviNia;

    using IO = System.IO;

    ///<summary>Classe que guarda o estado atual do Objetos do mode para comparar depois quando foi salvo</summary>
    public class BaselineModel : ILoadSaveClass
    {
        /// <summary>
        /// Save writes this first and Load checks it, so a file that starts with anything else is
        /// rejected.
        /// </summary>
        private static readonly string assinatura = "hjwy";

        #region attributes

        /// <summary>
        /// The key follows UsingTeklaIDs. The value is the mesh entity taken from the viewport or
        /// read from the file.
        /// </summary>
        private Dictionary<int, devDept.Eyeshot.Entities.Mesh> MeshList;

        public bool UsingTeklaIDs { get; private set; } = false;

        #endregion //attributes

        ///<summary>Construtor, só inicializa a lista</summary>
        public BaselineModel(bool UsingTeklaIDs)
        {
            this.MeshList = new Dictionary<int, devDept.Eyeshot.Entities.Mesh>();
            this.UsingTeklaIDs = UsingTeklaIDs;
        }

        #region public external methods and functions

        ///<summary>Metodo criar dados de baseline a partir de um Viewport</summary>
        public static BaselineModel CreateFormViewport(devDept.Eyeshot.Model vp, bool usingTeklaIDs)
        {
            BaselineModel baseline = new BaselineModel(usingTeklaIDs);
            //Capturar dados para salvar baseline

            foreach (var ent in vp.Entities)
            {
                if (ent is devDept.Eyeshot.Entities.Mesh mesh)
                {
                    ///<summary>Só interessa os mesh que são pecas do modelo</summary>
                    if (ent.EntityData is TkObject tkOb)
                    {
                        var id = tkOb.Identificador.ID;
                        if (usingTeklaIDs)
                            /// <summary>Se estou usando teklaIDs como base de comparação, não uso o ID da viewport</summary>
                            id = tkOb.Identificador.TeklaID;
                        // IDs of 0 or less are left out, so they never show up in any comparison
                        // list. Dictionary.Add throws on a duplicate key, so two meshes with the
                        // same ID stop the capture.
                        if (id > 0 )
                            baseline.MeshList.Add(id, mesh);
                    }
                }
            }
            return baseline;
        }

        ///<summary>Salvar o Baseline para um arquivo</summary>
        public bool SaveToFile(string fileName)
        {
            return TkClasses.LoadSaveClass.SaveToFile(fileName, this);
        }

        ///<summary>Carregar o Baseline de um arquivo File</summary>
        public static BaselineModel LoadFromFile(string fileName)
        {
            // The false is overwritten by Load from the file when the file's version is at least
            // 1. Any load failure gives null.
            BaselineModel baseline = new BaselineModel(false);
            if( TkClasses.LoadSaveClass.LoadFromFile(fileName, baseline))
                return baseline;
            else
                return null;
        }

        ///<summary>Mostrar as diferencas entre baseline salvo e atual no ViewPort</summary>
        public static void CompareBaselines(BaselineModel savedBaseline, devDept.Eyeshot.Model vp)
        {
            BaselineDiferences diferencas = new TkClasses.BaselineDiferences(savedBaseline.UsingTeklaIDs);

            // Uses the saved mode so the two dictionaries share one key kind.
            BaselineModel currentModel = CreateFormViewport(vp, savedBaseline.UsingTeklaIDs);

            // Example: current keys {1,2,3} and saved keys {2,3,4} give [1] here and [4] next.
            // Only meshes 2 and 3 are compared for changes.
            diferencas.PecasNaoEncontradasEmBaseLine = FindPecasNaoEncontradasEmBaseline(currentModel, savedBaseline);
            diferencas.PecasNaoEncontradasNoModel = FindPecasNaoEncontradasNoModel(currentModel, savedBaseline);
            diferencas.PecasComMeshDiferentes = FindPecasComMeshDiferentes(currentModel, savedBaseline);
            if(diferencas.AreEqual())
                DorviNia.TsShowDialog.Message("The model is equal to the baseline.", (string)null);
            else
            {
                FrmCompareBaseline janela = new FrmCompareBaseline(diferencas, vp);
                janela.Show();
            }
        }
        #endregion

        #region private  methods and functions

        ///<summary>Procura pecas que estao no modelo atual mas não estavam no modelo salvo como baseline</summary>
        private static List<int> FindPecasNaoEncontradasEmBaseline(BaselineModel currentModel, BaselineModel savedBaseline)
        {
            List<int> listaRetorno = new List<int>();
            foreach (var mesh in currentModel.MeshList)
            {
                if (!savedBaseline.MeshList.ContainsKey(mesh.Key))
                    listaRetorno.Add(mesh.Key);
            }
            return listaRetorno;
        }
        ///<summary>Procura pecas que estavam no modelo salvo como baseline porem não estao no modelo atual</summary>
        private static List<int> FindPecasNaoEncontradasNoModel(BaselineModel currentModel, BaselineModel savedBaseline)
        {
            List<int> listaRetorno = new List<int>();
            foreach (var mesh in savedBaseline.MeshList)
            {
                if (!currentModel.MeshList.ContainsKey(mesh.Key))
                    listaRetorno.Add(mesh.Key);
            }
            return listaRetorno;
        }

        ///<summary>Procura pecas que estão em ambos os modelos so que mudaram</summary>
        private static List<int> FindPecasComMeshDiferentes(BaselineModel currentModel, BaselineModel savedBaseline)
        {
            List<int> listaRetorno = new List<int>();
            foreach (var pair in currentModel.MeshList)
            {
                if (savedBaseline.MeshList.TryGetValue(pair.Key, out devDept.Eyeshot.Entities.Mesh value2))
                {
                    bool diferente = !MeshesIguais(pair.Value, value2);
                    if (diferente)
                        listaRetorno.Add(pair.Key);
                }
            }
            return listaRetorno;
        }
        private static bool MeshesIguais(devDept.Eyeshot.Entities.Mesh m1, devDept.Eyeshot.Entities.Mesh m2)
        {
            // Meshes are compared through the line collections built from them, not by reference.
            LineCollection l1 = MeshData.CreateLineCollectionFromMesh(m1);
            LineCollection l2 = MeshData.CreateLineCollectionFromMesh(m2);
            return l1.IsEqual(l2);
        }

        #endregion //private  methods and functions

        #region ILoadSaveClass Interface
        public bool Save(BinaryWriter writer)
        {
            try
            {
                writer.Write(assinatura);
                // Load reads the following flag only when this byte is 1 or more.
                writer.Write((Byte)1);//Versao
                writer.Write(UsingTeklaIDs);

                // Writes the count, then each ID followed by its mesh. ReadMeshList reads them in
                // this order.
                writer.Write(this.MeshList.Count);
                foreach (var mepair in MeshList)
                {
                    writer.Write(mepair.Key);
                    // A failed mesh stops writing partway through the file and reports false.
                    if (!LoadSaveEntities.SaveMesh(writer, mepair.Value))
                        return false;
                }
                return true;
            }
            catch
            {
                // Any exception is reported only as false.
                return false;
            }
        }

        public bool Load(BinaryReader reader)
        {
            try
            {
                string s = reader.ReadString();
                if (s != assinatura)
                    return false;

                Byte versao = reader.ReadByte();
                // For version 0, UsingTeklaIDs keeps the value given in the constructor.
                if (versao >= 1)
                    UsingTeklaIDs = reader.ReadBoolean();
                return ReadMeshList(reader);
            }
            catch
            {
                return false;
            }
        }

        private bool ReadMeshList(BinaryReader reader)
        {
            // The mesh is passed as out and filled by ReadMesh for each entry.
            devDept.Eyeshot.Entities.Mesh mesh = null;
            try
            {
                // Entries are added to the existing dictionary. A duplicate ID in the file throws,
                // and the catch turns that into false.
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    int id = reader.ReadInt32();
                    if (!DorviNia.LoadSaveEntities.ReadMesh(reader, out mesh))
                        return false;
                    // On a failure partway, the entries read so far stay in MeshList. LoadFromFile
                    // then returns null instead of the object.
                    this.MeshList.Add(id, mesh);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion //ILoadSaveClass Interface
    }//Final classe

}
