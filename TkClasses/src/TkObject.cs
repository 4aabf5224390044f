using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// Base of every model object: holds name, class, identifiers, status, material and assembly,
    /// and owns the cached mesh that drawing and intersection use.
    /// </summary>
    public abstract class TkObject : ITsLoadSave_R1
    {
        protected string nome;

        public string TeklaMark { get; set; } = "";
        protected string mark = "";
        protected string classe;

        public TkIdentificador Identificador;

        public TkObjectStatus Status;

        public TkObjectMaterial Material;

        public TkObjectAssembly Assembly;

        protected TkModel model = null;
        protected int fase = 1;

        /// <summary>
        /// The model and phase are taken from TkModel.Current at construction, so an object built
        /// with no current model has a null model and stays in phase 1.
        /// </summary>
        public TkObject(string nome, string classe)
        {
            this.nome = nome;
            this.classe = classe;
            Identificador = new TkIdentificador();
            Status = new TkObjectStatus();
            Material = new TkObjectMaterial(this);
            Assembly = new TkObjectAssembly(this);
            // The lock check runs before the model is read, so a failing check stops construction
            // before the object is tied to any model.
            TsLock.Check();
            model = TkModel.Current;
            if (model != null)
                fase = model.PhaseManager.Atual;
        }

        /// <summary>
        /// Regarrega informações de um objeto a partir do seu número de ID
        /// </summary>
        /// <param name="id"></param>
        public static TkObject FindID(int id)
        {
            // Throws if TkModel.Current is null; the lookup uses the current model, not the model
            // stored in this object.
            return TkModel.Current.TkObjects.FindID(id);
        }

        public override string ToString()
        {
            return base.ToString() + " ID " + Identificador.ID.ToString();
        }

        public string prefixo = "";

        public TkPeca TkFather
        {
            get
            {
                // Throws an invalid cast if the father ID resolves to an object that is not a
                // TkPeca.
                return (TkPeca)model.TkObjects.FindID(Status.Father);
            }
        }

        /// <summary>
        /// Insere uma peça no model
        /// </summary>
        public void Insert()
        {
            List<TkObject> objs = new List<TkObject>() { this };
            model.TkObjects.Add(objs);
        }

        /// <summary>
        /// Remove um TkObject do model
        /// </summary>
        public virtual void Remove()
        {
            List<TkObject> objs = new List<TkObject>() { this };
            model.TkObjects.Delete(objs);
        }

        /// <summary>
        /// Insere e desenha a peça
        /// </summary>
        public void InsertAndDraw()
        {
            Insert();
            Draw();
        }

        /// <summary>
        /// Exibe as peças na tela
        /// </summary>
        public void Draw()
        {
            List<TkObject> objs = new List<TkObject>() { this };
            model.TkObjects.Draw(objs);
        }

        /// <summary>
        /// Função que apaga os elementos da tela
        /// </summary>
        public void Erase()
        {
            List<TkObject> objs = new List<TkObject>() { this };
            model.TkObjects.Erase(objs);
        }

        /// <summary>
        /// Apaga e remove as peças
        /// </summary>
        public void RemoveAndErase()
        {
            Remove();
            Erase();
        }


        //Atualiza o desenho do objeto
        public virtual void Redraw()
        {
            // Objects that have no model skip redraw quietly, unlike Draw, Erase, Insert and
            // Remove, which dereference the model directly.
            if (model == null) return;
            List<TkObject> objs = new List<TkObject>() { this };
            model.TkObjects.Redraw(objs);
        }

        public virtual void Select()
        {
            if (model != null)
                model.ViewPorts.SelectTkObject(this);
        }


        //Função que é chamada quando se modifica o material deste objeto, quem define se realmente ocorreu uma mudança de material que deve interferir nas entidades
        //É o TkObjectMaterial, nos métodos que alteram o material e essa função as eyeshot é a função do executa do comando de alterar material
        internal virtual void MaterialWasModified() { }

        public virtual void AtualizaMaterialEBitola()
        {
            Material.AtualizaTkMaterial();
        }

        public virtual Entity[] EntitiesToDraw(TkView view)
        {
            // Objects neither inside the view nor crossing its cut plane give an empty array, not
            // null, so callers can loop over the result without a check.
            if (!IsInTkView(view) && !IsTkCrossingView(view)) return new Entity[] { };
            else
            if (TkModel.ModoLinha)
                return DrawLineMode();
            else if (view.ConfigView.showMesh)
            {
                var meshTemp = GetMesh(view.ConfigView.consideraPlanoCorte);
                if (meshTemp != null && meshTemp.IsValid())
                {
                    // Secondary views draw a clone tagged with this object, so cutting by the view
                    // planes below leaves the cached mesh intact for the main view.
                    if (!view.ViewPrincipal)
                    {
                        meshTemp = (Mesh)meshTemp.Clone();
                        meshTemp.EntityData = this;
                    }
                    // For a 3D plan view the mesh is trimmed to the slab between the upper and
                    // lower planes; a failed cut leaves the mesh as it was, partly cut or whole.
                    if (view.TipoView == TkView.eTipoView.Plano3D)
                    {
                        try
                        {
                            meshTemp.CutBy(view.PlanoUp);
                            meshTemp.CutBy(view.PlanoDown);
                        }
                        catch { }
                    }
                    return new Entity[] { meshTemp };
                }
                else
                    return DrawLineMode();
            }
            else
                return new Entity[] { };
        }

        public virtual Entity[] DrawLineMode()
        {
            // Callers must allow for null here; TkPeca.EntitiesToDraw passes a null result
            // straight back.
            return null;
        }

        /// <summary>
        /// PropertyGrid Prefixo do nome da peça
        /// </summary>
        public virtual string Prefixo
        {
            set { prefixo = value; }
            get { return prefixo; }
        }


        /// <summary>
        /// Propriedades que devem ser salvar no arquivo do projeto associado ao TkModel
        /// </summary>
        public int Fase
        {
            get { return fase; }
            set
            {
                fase = value;
            }
        }

        public virtual string Mark
        {
            set { mark = value; }
            get { return mark; }
        }


        //Configura uma peça para ser uma boleana de outra peça, ela não será exibida isoladamente, apenas como boleana
        public void SetAsBooleanPart(TkObject fatherObject)
        {
            // Only the father link is set; the part is not added to the father's boolean list
            // here, so TkPeca.AddBoolean does that step.
            Status.Father = fatherObject.Identificador.ID;
        }

        //Função que é chamada quando o nome é modificado (referência para a mudança no nome das peças associadas, veja TkPeca)
        protected virtual void NameWasModified() { }
        //Função que é chamada quando a classe é modificada (referência para a mudança na classe das peças associadas, veja TkPeca)
        protected virtual void ClassWasModified() { }


        /// <summary>
        /// Nome do objeto
        /// </summary>
        public string Nome
        {
            get { return nome; }
            set
            {
                nome = value;
                NameWasModified();
            }
        }

        public TkModel Model { get { return model; } set { model = value; } }


        /// <summary>
        /// Classe do objeto
        /// </summary>
        public virtual string Classe
        {
            get { return classe; }
            set
            {
                if (value != null)
                {
                    // Null is ignored, and the hook fires only on a real change, before the new
                    // value is stored.
                    if (classe != value)
                        ClassWasModified();
                    classe = value;
                }
            }
        }




        /// <summary>
        /// Gera uma cópia da peça
        ///
        /// Essa função não copia o campo status da peça
        /// </summary>
        public virtual TkObject GetCopy()
        {
            return null;
        }


        /// <summary>
        /// Rotação da peça
        /// </summary>
        public virtual void Rotate(double angGraus, Vector3D vector, Point3D origem)
        {
            DorviNia.cWarnings.Add(new cWarning("Erro de rotação", "Rotina de " + this.GetType().ToString() + " ainda não implementado", "ID:" + this.Identificador.ID.ToString()));
        }

        /// <summary>
        /// Espelho da peça
        /// </summary>
        public virtual void Mirror(Plane planoMirror)
        {

        }

        public virtual Plane PlanoDaPeca()
        {
            return null;
        }
        public virtual Plane PlanoNormalDaPeca()
        {
            return null;
        }

        /// <summary>
        /// Copia os dados deste objeto para o objeto de entrada
        /// </summary>
        protected virtual void CopyDados(TkObject obj)
        {
            // Identifier ID, phase, name and class are not copied; the copy keeps the ID it was
            // given when it was constructed.
            obj.Model = Model;
            obj.Identificador.TsID = Identificador.TsID;
            obj.Identificador.TsMod = Identificador.TsMod;
            obj.Status.Father = Status.Father;
            obj.Material.MaterialName = Material.MaterialName;
        }


        /// <summary>
        /// função que move a peça dentro do projeto
        /// não devem existir classes derivadas do TkObject que sobrecarregue essa função
        /// Deve ser sobrecarregada a função Move com três parâmetros
        /// </summary>
        /// <param name="vector"></param>
        public void Move(Vector3D vector)
        {
            // Only the three-argument overload is virtual, so every move path reaches the derived
            // logic through it.
            Move(vector.X, vector.Y, vector.Z);
        }

        /// <summary>
        /// Rotina de movimento da peça. 
        /// ATENÇÃO: A rotina deve contemplar qualquer mudança interna necessária no objeto para que ele seja erisado e nova malha seja criada reproduzindo a mesma forma com as modificações da rotina se for necessário
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        /// <param name="dz"></param>
        public virtual void Move(double dx, double dy, double dz)
        { }


        /// <summary>
        /// Função que realiza as diversas modificações necessárias na malha gerada pelo método CreateMesh
        /// </summary>
        protected virtual Mesh AdditionalChangesInMesh(Mesh mesh) { return mesh; }

        /// <summary>
        /// The getter and setter are shown, but nothing in this code reads this flag.
        /// </summary>
        public static bool DoBooleanOperations { get; set; } = true;

        /// <summary>
        /// Gera a malha do objeto
        ///
        /// Se ForçarRecalculo = False, o objeto verificar se é necessário recalcular a malha (novo TkParaf, se a malha não já existe)
        /// Se a malha já foi calculada e nada mudou, a mesma malha é retornada sem recalcular
        /// </summary>
        public virtual Mesh GetMesh(bool ConsideraPlanosCorte, bool ForcarRecalculo = false)
        {

            // The flag is cleared before the mesh is rebuilt, so a rebuild that throws still
            // leaves the flag off and the next call does not retry.
            if (myMesh == null || (Status.RegenNecessario || ForcarRecalculo))
            {
                Status.RegenNecessario = false;
                // An object with no material has a null mesh, so callers of GetMesh must allow for
                // null.
                if (!Material.MaterialIsNull())
                {
                    myMesh = CreateMesh(ConsideraPlanosCorte);
                    myMesh = AdditionalChangesInMesh(myMesh);
                    // A boolean part is wrapped as a wire mesh so it shows as an outline, not as a
                    // solid part.
                    if (Status.IsBooleanPart && myMesh != null)
                        myMesh = new WireMesh(myMesh);
                }
                else
                    myMesh = null;
            }
            return myMesh;
        }
        private Mesh myMesh = null;
        public bool MeshIsNull { get { return myMesh == null; } }

        /// <summary>
        /// Redefine a rotina CreateMesh para gerar a malha do objeto, a rotina pd Ser
        /// </summary>
        protected virtual Mesh CreateMesh(bool CosideraPlanosCorte)
        {
            return null;
        }


        /// <summary>
        /// Retorna true se o objeto TkPeca será exibido na view, redefinir a função para mudar o comportamento
        /// </summary>
        public virtual bool IsInTkView(TkView view)
        {
            if (view.TipoView == TkView.eTipoView.AllModel3D)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Retorna true se o objeto TkPeca está cruzando o plano de corte da TkView
        /// </summary>
        public virtual bool IsTkCrossingView(TkView view)
        {
            return false;
        }



        /// <summary>
        /// Código definido para cada classe que herda de um TkObject e permite que o arquivo de salvamento seja aberto corretamente
        /// Cada classe que herda de um TkObject terá um código diferente
        /// </summary>
        public virtual int GetLoadSaveID() { return 0; }

        /// <summary>
        /// Função que Salva o conteúdo do objeto em um arquivo binário
        /// </summary>
        /// <returns>True = sucesso, false sem sucesso</returns>
        public virtual bool SaveToFile(System.IO.BinaryWriter writer)
        {
            try
            {
                //Marca para leitura
                writer.Write(0);
                //Versão do objeto de salvamento
                writer.Write((byte)1);
                // Field order here must match ReadFromFile exactly, because the binary stream
                // carries no field names.
                writer.Write(nome);
                writer.Write(classe);
                writer.Write(Identificador.TeklaID);
                writer.Write(Identificador.Guid);
                writer.Write(fase);
                // BinaryWriter.Write(string) throws on null, so null strings are stored as empty
                // strings.
                if (Material.MaterialName == null)
                    writer.Write("");
                else
                    writer.Write(Material.MaterialName);
                writer.Write(Identificador.ID);
                if (prefixo == null)
                    prefixo = "";
                writer.Write(prefixo);
                writer.Write(Assembly.AssemblyID);
                if (mark == null)
                    mark = "";
                writer.Write(mark);

                if (TeklaMark == null)
                    TeklaMark = "";
                writer.Write(TeklaMark);
                writer.Write(Status.Componente);
                writer.Write(Status.Father);
                // The mesh is optional in the file; a flag written first tells the reader whether
                // mesh data follows.
                if (myMesh != null && Preferencias.SalvarMeshes)
                {
                    writer.Write(true);
                    if (!LoadSaveEntities.SaveMesh(writer, myMesh))
                        return false;
                }
                else
                    writer.Write(false);
                return true;
            }
            catch
            {
                // Any exception becomes false, and the stream may already hold a partly written
                // record.
                return false;
            }
        }
        /// <summary>
        /// Função que carrega o conteúdo do objeto de um arquivo binário
        /// </summary>
        /// <returns>True = sucesso, false sem sucesso</returns>
        public virtual bool ReadFromFile(System.IO.BinaryReader reader)
        {
            try
            {
                int IniZero = reader.ReadInt32();
                if (IniZero != 0)
                    return false;
                int version = reader.ReadByte();
                // A loaded object attaches to the current model, not to any model stored in the
                // file.
                model = TkModel.Current;
                nome = reader.ReadString();
                classe = reader.ReadString();
                int TeklaId = reader.ReadInt32();
                string Guid = reader.ReadString();
                fase = reader.ReadInt32();

                // Setting MaterialName may change Status.MustBeDeleted, so the value is saved
                // first and put back afterwards.
                bool MustBeDeleted = Status.MustBeDeleted;
                Material.MaterialName = reader.ReadString();
                Status.MustBeDeleted = MustBeDeleted;
                int idx = reader.ReadInt32();
                // The identifier is replaced outright with the file's ID, Tekla ID and GUID.
                Identificador = new TkIdentificador(idx, TeklaId, Guid);

                prefixo = reader.ReadString();
                Assembly.AssemblyID = reader.ReadInt32();
                mark = reader.ReadString();
                if (version >= 1)
                    TeklaMark = reader.ReadString();
                Status.Componente = reader.ReadInt32();
                Status.Father = reader.ReadInt32();
                bool temMesh = reader.ReadBoolean();
                if (temMesh == true)
                {
                    // A stored mesh is used as is and regeneration is marked as not needed;
                    // boolean children, whose father is above 0, are wrapped as wire meshes the
                    // same way GetMesh does.
                    if (!LoadSaveEntities.ReadMesh(reader, out myMesh))
                        return false;
                    Status.RegenNecessario = false;
                    if (Status.Father > 0)
                        myMesh = new WireMesh(myMesh);
                    myMesh.EntityData = this;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
