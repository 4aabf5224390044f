/*
 * Acts as the base model object for macros: each component links to its macro by storing the
 * macro's ID in Status.Componente. The base class draws a cone symbol at the insert point, clears
 * those links when removed, and gathers or selects macros and components through the same ID. Most
 * behaviour hooks are virtual and either throw or return null here, so subclasses must supply
 * them. Saving writes ID 41, a version byte, the insert point and UserName before the base data,
 * and reading checks them in the same order.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using DorviNia;

namespace TkClasses
{
    public class TkMacro : TkObject
    {
        /// <summary>
        /// Stays null until a subclass sets it; while null, InsertPoint shows an error and
        /// CreateMesh returns no mesh.
        /// </summary>
        protected Point3D insertPoint = null;

        public string UserName { get; set; } = "";
        public byte Priority { get; protected set; } = 0;

        /// <summary>
        /// SetDefault reads the first entry of the model's material table, so a model must be
        /// available when a macro is constructed.
        /// </summary>
        public TkMacro() : base("Macro","")
        {           
            Material.SetDefault();
        }


        //retorna a macro que contém o objeto
        public static TkMacro WhichMacroContainsTkObj(TkObject tkObj)
        {
            TkMacro macro = tkObj as TkMacro;
            if (macro != null)
                return macro;

            if ((tkObj == null) || (tkObj.Status.Componente == 0))
                return null;

            TkObject objMarca = tkObj.Model.TkObjects.FindID(tkObj.Status.Componente);
            TkMacro valv2 = objMarca as TkMacro;
            if (valv2 != null)
                return valv2;

            return null; //não encontrou
        }

        virtual public TkMacro GetCopy(Dictionary<TkPeca, TkPeca> listPecasCorrespondentes, TkCopy doCopy)
        {
            return null;
        }

        virtual public TkMacro GetCopy(CopyInfo copyRastreabilidade)
        {
            return null;
        }

        virtual public void RegistraParts()
        {
           
        }

        public Point3D InsertPoint()
        {
            if (insertPoint == null)
            {
                TsShowDialog.Message("Erro. Ponto de inserção do símbolo de ligação não definido para ligação", null);
                return null;
            }
            else
                return insertPoint;            
        }

        virtual public bool IsMainPart(int partID)
        {
            throw new Exception("Falta implementar função");
        }

        //Desenha Simbologia da macro se estiver selecionado
        public override Entity[] EntitiesToDraw(TkView view)
        {
            if (!view.ConfigView.showComponentSymbols)
                return new Entity[0];

            return base.EntitiesToDraw(view);
        }

        /// <summary>
        /// Every object whose Componente holds this macro's ID is reset to 0 before the base
        /// removal, so no component keeps pointing at a removed macro.
        /// </summary>
        public override void Remove()
        {
            TkModel model = TkModel.Current;

            //desmarcar os componentes
            List<TkObject> listTkObj = model.TkObjects.GetListTkObject;
            foreach (TkObject tkObj in listTkObj)
            {
                if (tkObj.Status.Componente == Identificador.ID)
                    tkObj.Status.Componente = 0;
            }

            base.Remove();
        }

        //cria simbologia macro
        protected override Mesh CreateMesh(bool CosideraPlanosCorte)
        {
            double rad = 100;
            double alt = 300;
            int quality = 8;

            Point3D point1 = InsertPoint();
            if (point1 == null)
                return null;            

            Point3D point2 = TsGeometry.MovePoint(point1, Vector3D.AxisZ, alt);

            WireMesh mesh = new WireMesh(Mesh.CreateCone(rad, 0, point1, point2, quality));//depende da escala
            mesh.EntityData = this;
            return mesh;
        }

        virtual public void Atualiza()
        {
            throw new Exception("function not implemented");
        }

        virtual public void CallForm()
        {
            throw new Exception("function not implemented");
        }

        virtual public void UndoMacro()
        {
            throw new Exception("function not implemented");
        }

        /// <summary>
        /// Collects macros whose runtime type equals macroType exactly, so subclasses of that type
        /// are excluded. It takes them from two places: macros selected directly in the main
        /// viewport, and macros reached through the Componente IDs of any other selected objects.
        /// Contains checks keep each macro and each ID only once.
        /// </summary>
        public static List<TkMacro> GetListMacrosSelecionadas(Type macroType)
        {
            TkViewPort viewPortActive = TkModel.Current.ViewPorts.GetMainTkViewPort();

            //pegar todas as entidades scp selecionadas do tipo parametrizado
            List<TkMacro> listMacro = new List<TkMacro>();

            //guardar ids
            List<int> ids = new List<int>();

            //selecionado pelo painel
            foreach (Entity entity in viewPortActive.Entities)
            {
                if ((entity.Selected) && (entity.EntityData is TkObject))
                {
                    TkObject tkObj = (TkObject)entity.EntityData;

                    // A selected macro of a different type falls to the else branch, so its own
                    // non-zero Componente is still collected.
                    if ((tkObj is TkMacro) && (tkObj.GetType() == macroType) && (!listMacro.Contains((TkMacro)tkObj)))
                        listMacro.Add((TkMacro)tkObj);
                    else
                        if ((tkObj.Status.Componente != 0) && (!ids.Contains(tkObj.Status.Componente)))
                        ids.Add(tkObj.Status.Componente);
                }
            }

            //adicionar as Macros ligadas
            foreach (int id in ids)
            {
                TkObject tkObj = TkModel.Current.TkObjects.FindID(id);

                if ((tkObj is TkMacro) && (tkObj.GetType() == macroType))
                {
                    if (!listMacro.Contains((TkMacro)tkObj))
                        listMacro.Add((TkMacro)tkObj);
                }
            }

            return listMacro;
        }

        //seleciona todos os objetos da symbologia
        public void Seleciona()
        {
            List<TkObject> listTkObj = Model.TkObjects.GetListTkObject;
            foreach (TkObject tkObj in listTkObj)
            {
                if (tkObj.Status.Componente == Identificador.ID)
                    tkObj.Select();
            }
        }

        virtual public void RedoMacro()
        {         

        }


        virtual public Object GetBackupVariaveis()
        {
            throw new Exception("Not implemented");            
        }


        virtual public void RestauraBackupVariaveis(Object backup)
        {
            throw new Exception("Not implemented");
        }       

        // ID para leitura e gravação
        public override int GetLoadSaveID()
        {
            return 41;
        }

        //gravar no arquivo
        public override bool SaveToFile(System.IO.BinaryWriter writer)
        {
            try
            {
                writer.Write(41);
                byte versao = 1;
                writer.Write(versao);

                if (!LoadSave.SavePoint3D(writer, insertPoint))
                    return false;

                writer.Write(UserName);

                return base.SaveToFile(writer);
            }
            catch
            {
                return false;
            }
        }

        //ler no arquivo
        public override bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                if (reader.ReadInt32() != 41)
                    return false;

                Int32 versao = reader.ReadByte();

                // The version byte decides what follows the point: version 0 data carries no
                // UserName, so the property keeps its empty default.
                if (!LoadSave.ReadPoint3D(reader, out insertPoint))
                    return false;
                                
                if (versao > 0)
                    UserName=reader.ReadString();

                bool ok = base.ReadFromFile(reader);            

                return ok;
            }
            catch
            {
                return false;
            }
        }
    }//TkMacro
}
