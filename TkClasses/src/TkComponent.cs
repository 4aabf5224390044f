using System;
using System.Collections.Generic;
using DorviNia;
using TsDraft;
using System.IO;
using TkLanguages;
using devDept.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using System.Text;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Eyeshot.Center;
using WireMesh = devDept.Eyeshot.Entities.Mesh;
using devDept.Graphics;

namespace TkClasses
{
    /// <summary>
    /// Connection component: it groups main parts and secondary parts by name, holds named
    /// variables as text lines, and hands its logic to a plugin looked up by nomeComponente.
    /// </summary>
    public class TkComponent : TkObject
    {
        string nomeComponente;
        IGalmerenPluginComponente10 comp = null;

        /// <summary>
        /// Parts are stored by model ID and name rather than by reference, so an entry can outlive
        /// its object; lookups must handle FindID returning null.
        /// </summary>
        class cParts
        {
            public int id;
            public string nome;
        }
        List<cParts> listTkObjects;
        List<cParts> listTkMainParts;
        List<string> listVariaveis;

        public TkComponent(IGalmerenPluginComponente10 comp) : base("Component", "") 
        {
            model = TkModel.Current;
            listTkObjects = new List<cParts>();
            listTkMainParts = new List<cParts>();
            listVariaveis = new List<string>();

            this.comp = comp;
            nomeComponente = comp.GetID();
            this.Material.MaterialName = TkMaterial.MatDefault().Material;
        }

        public TkComponent() : base("Component", "")
        {
            model = TkModel.Current;
            listTkObjects = new List<cParts>();
            listTkMainParts = new List<cParts>();
            listVariaveis = new List<string>();
            this.Material.MaterialName = TkMaterial.MatDefault().Material;
        }

        //cria delegate que será executado sempre depois de concluida a leitura do arquivo para que possa construir aportes de forma e conectar entre as ligações
        public void RepeatExecution()
        {
            var vp = model.ViewPorts.GetMainTkViewPort();
            model.ListGlobalDoWork.Add(Repeat);
        }

        void Repeat()
        {
            // A fresh plugin instance is fetched by ID on every run. Any failure in Executa is
            // shown as a load error instead of being thrown.
            IGalmerenPluginComponente10 comp = Components.GetInstance(this.comp.GetID());
            if (comp != null)
            {
                try
                {
                    comp.Executa(new TkPlugin(model));
                }
                catch
                {
                    TsShowDialog.Message(TkLanguages.cLanguage.GetString("PluginErroLoad"), null);
                }
            }
        }

        public override devDept.Eyeshot.Entities.Entity[] EntitiesToDraw(TkView view)
        {
            if (!view.ConfigView.showComponentSymbols)
                return new Entity[0];

            return base.EntitiesToDraw(view);
        }

        public IGalmerenPluginComponente10 Plugin
        {
            get
            {
                return comp;
            }
        }

        public void Seleciona()
        {
            List<TkObject> tkObjects = new List<TkObject>();
            foreach (cParts part in listTkObjects)
            {
                TkObject tkObject = model.TkObjects.FindID(part.id);
                if (tkObject != null)
                    model.ViewPorts.SelectTkObject(tkObject, true);
                else
                    TsShowDialog.Message(TkLanguages.cLanguage.GetString("CompErroNullPart"), null);
            }

        }
        internal List<TkObject> listSecondaryParts()
        {
            List<TkObject> tkObjects = new List<TkObject>();
            foreach (cParts part in listTkObjects)
            {
                TkObject tkObject = model.TkObjects.FindID(part.id);
                if (tkObject != null)
                    tkObjects.Add(tkObject);
            }

            return tkObjects;
        }
        public void DesfazLigacao()
        {
            if (comp != null) comp.UndoConnection();
        }

        public void RefazLigacao()
        {
            if (comp != null) comp.RedoConnection();
        }

        //destrói o componente, mas adiciona todas as peças no modelo e não exclui as peças do modelo
        public void Explode()
        {
            //zera a propriedade ComponenteAssociado das peças ligadas
            foreach (cParts part in listTkObjects)
            {
                TkObject tkObj = model.TkObjects.FindID(part.id);
                if (tkObj != null)
                    tkObj.Status.Componente = 0;
            }
            listTkObjects.Clear();
            listTkMainParts.Clear();
            listVariaveis.Clear();
            this.RemoveAndErase();
        }

        override protected Mesh CreateMesh(bool CosideraPlanosCorte)
        {
            // The symbol is a cone 300 units tall with a base radius of 100 and 8 slices, pointing
            // up +Z from the plugin's insert point.
            double raio_esfera = 100;
            double dist = 300;
            int slices = 8;

            // With no plugin, or no insert point, there is no mesh and so no symbol to draw.
            if (comp == null)
                return null;

            Point3D P1 = comp.InsertPoint();
            if (P1 == null)
                return null;

            Point3D P2 = TsGeometry.MovePoint(P1, Vector3D.AxisZ, dist);
            WireMesh mesh = new WireMesh(WireMesh.CreateCone(raio_esfera, 0, P1, P2, slices));
            mesh.EntityData = this;
            return mesh;
        }

        public bool IsMainPart(int mainPartID)
        {
            foreach (cParts part in listTkMainParts)
            {
                if (part.id == mainPartID)
                    return true;
            }
            return false;
        }

        public void InicializaPlugin(TkPlugin tkPlugin)
        {
            comp = Components.GetInstance(nomeComponente);
            if (comp != null)
            {
                // If the plugin rejects the component, explosion is queued instead of run at once.
                // The parts are kept and only the component goes away.
                if (!comp.Inicializa(this, tkPlugin))
                    ActionRequired.AddAction(new ActionExplodeComponent (this.Identificador.ID));
            }
            else
            {
                //Insere um warning para que seja exibida uma mensagem no final da leitura do arquivo, de que a DLL que esse componente se refere não foi encontrada.
                DorviNia.cWarnings.Add(new cWarning(new string[] { TkLanguages.cLanguage.GetString("CompLoadError"), TkLanguages.cLanguage.GetString("CompDLLNotFound"), "ID : " + this.Identificador.ID.ToString() }));
            }
        }

        public void Atualiza()
        {
            if (Plugin != null) Plugin.Atualiza();
            this.Redraw();
        }

        void DelVariavel(string nome)
        {
            // Loops backwards so RemoveAt does not skip entries, and removes every line with this
            // name, duplicates included.
            for (int i = listVariaveis.Count - 1; i > -1; i--)
            {
                string variavel = listVariaveis[i];
                // Each variable is one line: the name token first, then the value. For example,
                // "alt 2.5", or a quoted string as in name "txt".
                string nometempor = DorviNia.StringUtil.GetToken(ref variavel);
                if (nometempor == nome)
                {
                    listVariaveis.RemoveAt(i);
                }
            }
        }

        public void AddVariavel(string nome, double valor)
        {
            string variavel = nome + " " + valor.ToString();
            // The old entry is deleted before adding, so each name keeps only one value; the new
            // value goes to the end of the list.
            this.DelVariavel(nome);
            listVariaveis.Add(variavel);
        }

        public void AddVariavel(string nome, int valor)
        {
            string variavel = nome + " " + valor.ToString();
            this.DelVariavel(nome);
            listVariaveis.Add(variavel);
        }

        public void AddVariavel(string nome, string valor)
        {
            string variavel = nome + " \"" + valor + "\"";
            this.DelVariavel(nome);
            listVariaveis.Add(variavel);
        }

        public void AddVariavel(string nome, bool valor)
        {
            string variavel = nome + " ";
            if (valor)
                variavel += "true";
            else
                variavel += "false";

            this.DelVariavel(nome);
            listVariaveis.Add(variavel);
        }

        /// <summary>
        /// Returns the rest of the line after the name, with its leading separator, or null when
        /// the name is absent.
        /// </summary>
        string FindVariavel(string nome)
        {
            foreach (string variavel in listVariaveis)
            {
                string variaveltemp = variavel;
                string NomeFound = DorviNia.StringUtil.GetToken(ref variaveltemp);
                if (NomeFound == nome)
                    return variaveltemp;
            }
            return null;
        }

        public bool GetVariavel(string nome, out double valor)
        {
            string var_str = this.FindVariavel(nome);
            if (var_str != null)
            {
                valor = DorviNia.StringUtil.GetNumber(ref var_str);
                return true;
            }
            else
            {
                //Insere um warning para que seja exibida uma mensagem no final da leitura do arquivo, de que essa variável não foi encontrada.
                cWarnings.Add(new cWarning(new string[] { TkLanguages.cLanguage.GetString("CompErrLoadVar"), TkLanguages.cLanguage.GetString("CompVariavel") + nome, "Lig. " + comp.GetNome() + " ID:" + this.Identificador.ID.ToString() }));
                valor = 0;
                return false;
            }
        }

        public bool GetVariavel(string nome, out int valor)
        {
            string var_str = this.FindVariavel(nome);
            if (var_str != null)
            {
                valor = DorviNia.StringUtil.GetNumberInt(ref var_str);
                return true;
            }
            else
            {
                //Insere um warning para que seja exibida uma mensagem no final da leitura do arquivo, de que essa variável não foi encontrada.
                cWarnings.Add(new cWarning(new string[] { TkLanguages.cLanguage.GetString("CompErrLoadVar"), TkLanguages.cLanguage.GetString("CompVariavel") + nome, "Lig. " + comp.GetNome() + " ID:" + this.Identificador.ID.ToString() }));
                valor = 0;
                return false;
            }
        }

        public bool GetVariavel(string nome, out string valor)
        {
            string var_str = this.FindVariavel(nome);
            if (var_str != null)
            {
                valor = DorviNia.StringUtil.GetTokenAspas(ref var_str);
                return true;
            }
            else
            {
                //Insere um warning para que seja exibida uma mensagem no final da leitura do arquivo, de que essa variável não foi encontrada.
                cWarnings.Add(new cWarning(new string[] { TkLanguages.cLanguage.GetString("CompErrLoadVar"), TkLanguages.cLanguage.GetString("CompVariavel") + nome, "Lig. " + comp.GetNome() + " ID:" + this.Identificador.ID.ToString() }));
                valor = "";
                return false;
            }
        }

        public bool GetVariavel(string nome, out bool valor)
        {
            string var_str = this.FindVariavel(nome);
            if (var_str != null)
            {
                // Anything other than the exact token "true" reads as false.
                valor = DorviNia.StringUtil.GetToken(ref var_str) == "true" ? true : false;
                return true;
            }
            else
            {
                //Insere um warning para que seja exibida uma mensagem no final da leitura do arquivo, de que essa variável não foi encontrada.
                cWarnings.Add(new cWarning(new string[] { TkLanguages.cLanguage.GetString("CompErrLoadVar"), TkLanguages.cLanguage.GetString("CompVariavel") + nome, "Lig. " + comp.GetNome() + " ID:" + this.Identificador.ID.ToString() }));
                // A missing bool defaults to true, unlike the numeric and string getters, which
                // default to 0 and "".
                valor = true;
                return false;
            }
        }
 
        cParts FindMainPart(string nome)
        {
            foreach (cParts objeto in listTkMainParts)
            {
                if (objeto.nome == nome)
                    return objeto;
            }
            return null;
        }

        public void AddTkMainObject(string nome, TkObject tkObj)
        {
            if (tkObj != null)
            {
                // Boolean parts cannot belong to a component. The method throws instead of
                // ignoring them.
                if (tkObj.Status.IsBooleanPart)
                    throw new System.ArgumentException("Não se pode adicionar peças boleanas", "TkComponent");

                cParts objeto = FindMainPart(nome);
                // Re-adding an existing name replaces its ID, so names stay unique within the
                // main-part list.
                if (objeto != null)
                    objeto.id = tkObj.Identificador.ID;
                else
                {
                    objeto = new cParts();
                    objeto.nome = nome;
                    objeto.id = tkObj.Identificador.ID;
                    listTkMainParts.Add(objeto);
                }
            }
        }
        cParts FindPart(string nome)
        {
            foreach (cParts objeto in listTkObjects)
            {
                if (objeto.nome == nome)
                    return objeto;
            }
            return null;
        }

        /// <summary>
        /// Associa um objeto a um componente. 
        /// Se o objeto não estiver no modelo, ele é adicionado e nenhuma ação é necessária
        /// Se já estiver o modelo, é só associar a ele o componente. O objeto não é excluído e o modelo não é redezenhado
        /// tkObjects <= TkComponent.cParts(1..n,id,nome),
        /// tkModel               <= TkObject(1..n,id)
        /// </summary>
        /// <param name="nome"></param>
        /// <param name="tkObj"></param>
        public void AddTkObject(string nome, TkObject tkObj)
        {
            if (tkObj != null)
            {
                if (tkObj.Status.IsBooleanPart)
                    throw new System.ArgumentException("Não se pode adicionar peças boleanas", "TkComponent");

                //Tenta encontrar part na lista de objetos TkComponent.cParts do componente
                cParts part = FindPart(nome);

                //Se encontrou exclui objeto se iraa ser adicionado outro
                if (part != null)
                {
                    // When a new object takes over a name, the one previously held under that name
                    // is removed from the model. Re-adding the same object only redraws it.
                    TkObject tkObjAntigo = model.TkObjects.FindID(part.id);
                    if (tkObjAntigo != null)
                    {
                        //Se o objeto da lista for o mesmo a ser incluido só atualiza
                        if (tkObjAntigo == tkObj)
                            tkObj.Redraw();

                        //Se o objeto da lista não for o mesmo que o objeto a ser incluido deleta o antigo
                        else
                            tkObjAntigo.RemoveAndErase();
                    }

                    part.id = tkObj.Identificador.ID;
                }

                //Se não existe na lista de objetos, cria e inclui na lista
                else
                {
                    part = new cParts();
                    part.nome = nome;
                    part.id = tkObj.Identificador.ID;
                    listTkObjects.Add(part);
                }

                //Associa o objeto a este componente e atualiza, se necessário, na model.Current
                tkObj.Status.Componente = this.Identificador.ID;
                if (model.TkObjects.FindID(part.id) == null && !tkObj.Status.IsBooleanPart)//associa ao componente
                    tkObj.InsertAndDraw();//Atualiza na model.Current em se for outro tkObj, ou tão somente atualiza se já estiver no model.Current
            }
            else
            {
                // A null object clears the name: the entry is dropped and its object is removed
                // from the model.
                cParts part = FindPart(nome);
                if (part != null)
                {
                    listTkObjects.Remove(part);
                    TkObject tkobj = model.TkObjects.FindID(part.id);
                    if (tkobj != null)
                        tkobj.RemoveAndErase();
                }
            }
        }

        public void DeleteTkObject(string nome)
        {
            foreach (cParts objeto in listTkObjects)
            {
                if (objeto.nome == nome)
                {
                    //tira da lista
                    listTkObjects.Remove(objeto);
                    //tira do modelo
                    TkObject tkObj = model.TkObjects.FindID(objeto.id);
                    if (tkObj != null)
                        tkObj.RemoveAndErase();

                    // Returning right after Remove avoids going on with a foreach over a list that
                    // has changed.
                    return;
                }
            }
        }

        public TkObject GetTkObject(string nome)
        {
            //busca na lista de objetos auxiliares
            foreach (cParts objeto in listTkObjects)
            {
                if (objeto.nome == nome)
                    return model.TkObjects.FindID(objeto.id);
            }

            //busca na lista de objetos principais
            foreach (cParts objeto in listTkMainParts)
            {
                if (objeto.nome == nome)
                    return model.TkObjects.FindID(objeto.id);
            }

            return null;
        }


        public void CallForm()
        {
            if (comp != null)
                comp.CallForm();
            else
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("CompDLLNotFound"), null);
        }

        public override int GetLoadSaveID()
        {
            return 20;
        }

        /// <summary>
        /// Layout: id 20, reserved byte, component name, main parts as a count followed by id and
        /// name pairs, secondary parts in the same form, variables as a count followed by strings,
        /// then the base data.
        /// </summary>
        public override bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                writer.Write(GetLoadSaveID());
                writer.Write((byte)0);

                writer.Write(nomeComponente);

                writer.Write(listTkMainParts.Count);
                foreach (cParts objeto in listTkMainParts)
                {
                    writer.Write(objeto.id);
                    writer.Write(objeto.nome);
                }
                writer.Write(listTkObjects.Count);
                foreach (cParts objeto in listTkObjects)
                {
                    writer.Write(objeto.id);
                    writer.Write(objeto.nome);
                }

                //chama RegistraVariaveis para registrar as variáveis dos plugins atuais(recém-atualizados), já que os atuais deve ser os mesmos que os salvos
                if (comp != null)
                {
                    // Variables are registered again just before writing, so the file holds the
                    // plugin's current values.
                    comp.RegistraVariaveis();
                    writer.Write(listVariaveis.Count);
                    foreach (string str in listVariaveis)
                        writer.Write(str);
                }
                else
                    writer.Write(0); //caso comp = null, grava a lista de objetos zerada - sem variáveis

                return base.SaveToFile(writer);
            }
            catch
            {
                return false;
            }
        }

        public override bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                int id;
                byte reserva;

                id = reader.ReadInt32();
                if (id != this.GetLoadSaveID())
                    return false;

                reserva = reader.ReadByte();

                nomeComponente = reader.ReadString();

                int count = reader.ReadInt32();
                // Lists are rebuilt from scratch, so reading replaces the parts held before
                // instead of merging with them. The plugin itself is reattached later, by
                // InicializaPlugin.
                listTkMainParts = new List<cParts>();
                for (int i = 0; i < count; i++)
                {
                    cParts parte = new cParts();
                    parte.id = reader.ReadInt32();
                    parte.nome = reader.ReadString();
                    listTkMainParts.Add(parte);
                }

                count = reader.ReadInt32();
                listTkObjects = new List<cParts>();
                for (int i = 0; i < count; i++)
                {
                    cParts parte = new cParts();
                    parte.id = reader.ReadInt32();
                    parte.nome = reader.ReadString();
                    listTkObjects.Add(parte);
                }
                count = reader.ReadInt32();
                listVariaveis = new List<string>();
                for (int i = 0; i < count; i++)
                    listVariaveis.Add(reader.ReadString());

                bool ret = base.ReadFromFile(reader);
                return ret;
            }
            catch (Exception erro)
            {
                string strerro = erro.Message;
                return false;
            }

        }
    }
}
