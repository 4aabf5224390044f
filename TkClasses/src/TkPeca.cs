/*
 * Extends TkObject into a part that can carry boolean parts, cut planes, numbering series and a
 * finishing. The inherited GetMesh builds the raw mesh and then calls AdditionalChangesInMesh,
 * which here runs BooleanOperation and records the IDs of boolean parts that caused problems.
 * EntitiesToDraw can then draw those boolean parts next to the part. Most edits set
 * PartNumber.NeedToBeChecked, so Mark returns the stored mark with a trailing "?" until a new mark
 * is assigned. SaveToFile writes this class's block (marker 1, version 4) before the base block,
 * and ReadFromFile must read them back in the same order.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using DorviNia;

namespace TkClasses
{
    public abstract class TkPeca : TkObject
    {
        /// <summary>
        /// The base getter always returns "N/D". The setter only shows a message and discards the
        /// value, so subclasses that have a gauge must override both accessors.
        /// </summary>
        public virtual string Bitola
        {
            get { return "N/D"; }
            set
            {
                TsShowDialog.Message("Erro interno, tentativa de se definir uma bitola em classe abstrata (TkPeca)");
            }
        }


        /// <summary>
        /// AssemblyNumber and PartNumber are saved as prefix, start number and check flag.
        /// PartNumber.NeedToBeChecked controls the "?" suffix in Mark.
        /// </summary>
        public TkNumberingSeries AssemblyNumber = new TkNumberingSeries();
        public TkNumberingSeries PartNumber = new TkNumberingSeries();

        /// <summary>
        /// The Finishing setter ignores null and empty values, so once set, this field can only be
        /// cleared by loading or copying.
        /// </summary>
        protected string finishing = "";

        public static readonly bool BooleanOperationsLigada = true;
        /// <summary>
        /// Filled by reference in BooleanOperation.DoBooleanOperation with the IDs of boolean parts
        /// that caused problems. Null means nothing is recorded. It is cleared when a mesh is
        /// forced, and it is saved and loaded with the part.
        /// </summary>
        internal int[] booleanCutProblems = null;


        public List<int> listBooleanAjustadas = new List<int>();
        /// <summary>
        /// Created on first use. Each entry is a copy owned by this part, with Status.Father set to
        /// this part's ID.
        /// </summary>
        protected List<TkObject> listBooleans = null;
        /// <summary>
        /// Created in the constructor and again on load. Every plane added through CutByPlane or
        /// read from file has its peca pointing back to this part.
        /// </summary>
        protected List<TkPlanoCorte> listCutPlanes = null;

        /// <summary>
        /// Filled by CopyDados on the source part with old-ID to new-ID pairs for boolean parts and
        /// cut planes. They stay null until a copy is made, and each copy replaces them.
        /// </summary>
        public Dictionary<int, int> dictionaryBooleanPartsCopied = null;
        public Dictionary<int, int> dictionaryCutPlanesCopied = null;


        public TkPeca(string nome, string classe) : base(nome, classe)
        {
            listCutPlanes = new List<TkPlanoCorte>();
        }
        /// <summary>
        /// Requires model to be set, because the lookup goes through model.Welds.
        /// </summary>
        public TkSolda[] GetWelds()
        {
            return model.Welds.WeldsFromPart(this);
        }

        /// <summary>
        /// A forced rebuild first clears the problem list, so AdditionalChangesInMesh fills it
        /// again from scratch. Without forcing, a cached mesh is returned and the earlier list is
        /// kept.
        /// </summary>
        public override Mesh GetMesh(bool ConsideraPlanosCorte, bool ForcarRecalculo = false)
        {
            if (ForcarRecalculo) booleanCutProblems = null;
            return base.GetMesh(ConsideraPlanosCorte, ForcarRecalculo);
        }
        /// <summary>
        /// Returns a copy, so callers cannot change the stored IDs. It returns null when no
        /// problems are recorded.
        /// </summary>
        public int[] BooleanCutProblems { get => booleanCutProblems == null ? null : booleanCutProblems.ToArray(); }


        /// <summary>
        /// Retorna true se o ponto de interrogação não está aparecendo
        /// </summary>
        public bool PartIsMarked
        {
            get
            {
                // The mark counts only when it is set and the numbering is up to date. For
                // example, mark "B12" with a stale PartNumber makes Mark return "B12?", which is
                // not empty, but the second test still gives false.
                return ((Mark != "") && (!PartNumber.NeedToBeChecked));
            }
        }


        /// <summary>
        /// The Nome setter calls this on every assignment, even when the value is the same.
        /// </summary>
        protected override void NameWasModified()
        {
            base.NameWasModified();
            PartNumber.NeedToBeChecked = true;
        }

        /// <summary>
        /// Any material change that reaches this method makes the current mark stale.
        /// </summary>
        internal override void MaterialWasModified()
        {
            base.MaterialWasModified();
            PartNumber.NeedToBeChecked = true;
        }

        /// <summary>
        /// The Classe setter calls this only for a non-null value that differs from the current
        /// class.
        /// </summary>
        protected override void ClassWasModified()
        {
            base.ClassWasModified();
            PartNumber.NeedToBeChecked = true;
        }



        public string Finishing
        {
            get => finishing;
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // The numbering is flagged only when the value really changes. Assigning the
                    // same finishing again keeps the mark valid.
                    if (finishing != value)
                        PartNumber.NeedToBeChecked = true;
                    finishing = value;
                }
            }
        }

        /// <summary>
        /// O que é configurado como marca na peça é a marca que será retornada no GET por essa rotina
        /// O problema é que se a peça for tocada, PartNumber.NeedToBeChecked = true, sendo necessário recalcular sua numeração caso seja necessário saber a mark dela
        /// Nesse caso a marca é retornada com um ponto de interrogação no final da string indicando que essa marca não está atualizada
        /// Para voltar, a propriedade set deve ser chamada para se definir o número, definir assim como o número definido pelo MarkManager
        /// </summary>
        public override string Mark
        {
            set
            {
                // Assigning a mark is what clears the staleness, even when the value assigned is
                // "".
                mark = value;
                PartNumber.NeedToBeChecked = false;
            }
            get
            {
                // An empty mark stays "" even when stale. Otherwise "A3" becomes "A3?" while
                // PartNumber.NeedToBeChecked is true.
                if ((mark != "") && (PartNumber.NeedToBeChecked))
                {
                    return mark + "?";
                }
                else
                {
                    return mark;
                }
            }
        }

        /// <summary>
        /// Adiciona uma linha de corte para a peça
        /// </summary>
        public int CutByPlane(TkPlanoCorte planoCorte)
        {
            // The list is created if it is missing. The plane's back reference is set, and the
            // returned value is the plane's own ID.
            if (listCutPlanes == null) listCutPlanes = new List<TkPlanoCorte>();
            listCutPlanes.Add(planoCorte);
            planoCorte.peca = this;
            PartNumber.NeedToBeChecked = true;
            return planoCorte.Identificador.ID;
        }

        /// <summary>
        /// Apaga todos os TkLineCorte adicionados as TkPecas
        /// </summary>
        public void DeletePlanosCorteFit()
        {
            // If the list was never created, nothing happens and the numbering is not flagged.
            if (listCutPlanes != null)
            {
                listCutPlanes.Clear();
                PartNumber.NeedToBeChecked = true;
            }
        }


        public void DeleteBoleans()
        {
            // The list is emptied but kept, so ListBooleans returns an empty list rather than null
            // afterwards.
            if (listBooleans != null)
            {
                listBooleans.Clear();
                PartNumber.NeedToBeChecked = true;
            }
        }


        public override void Redraw()
        {
            // Marks every boolean part for regeneration before the redraw, so each one rebuilds
            // its own mesh the next time it is drawn.
            if (ListBooleans != null)
            {
                foreach (TkObject tki in ListBooleans)
                    tki.Status.RegenNecessario = true;
            }
            base.Redraw();
        }





        public List<TkBoltGroup> ListOfBolts
        {
            get
            {
                // Scans every bolt group in the model on each call and builds a new list of the
                // groups whose PartsID contains this part's ID. Model must be set.
                List<TkBoltGroup> allBolts = Model.TkObjects.GetListTkBoltGroup;
                List<TkBoltGroup> boltsInPart = new List<TkBoltGroup>();
                foreach (TkBoltGroup tkbg in allBolts)
                {
                    if (tkbg.PartsID.Contains(Identificador.ID))
                        boltsInPart.Add(tkbg);
                }
                return boltsInPart;
            }
        }

        /// <summary>
        /// Ponto do centro da peça
        /// </summary>
        public virtual Point3D MidPoint
        {
            get
            {
                // Parts that do not override MidPoint throw when it is read.
                throw new Exception("Not implemented midpoint calculation for this object");
            }
        }

        public override Entity[] EntitiesToDraw(TkView view)
        {
            // An empty or null base result is returned unchanged, so boolean parts are not drawn
            // when the part itself is not in the view.
            Entity[] peca = base.EntitiesToDraw(view);
            if (peca == null || peca.Length == 0) return peca;
            List<Entity> entsRetorno = peca.ToList();
            // Boolean parts are added either when the view shows all of them, or when problems are
            // recorded and the view asks to show problem booleans.
            if (view.ConfigView.showBooleanParts || (booleanCutProblems != null && view.ConfigView.ShowProblemsBooleans))
            {
                //Desenha partes booleanas dependentes
                if (ListBooleans != null)
                {
                    foreach (TkObject bool1 in ListBooleans)
                    {
                        // When showBooleanParts is false, this point is reached only because
                        // booleanCutProblems is not null, so Contains can be called. Only parts
                        // whose ID is listed are drawn.
                        if (view.ConfigView.showBooleanParts || booleanCutProblems.Contains(bool1.Identificador.ID))
                        {
                            var entts = bool1.EntitiesToDraw(view);
                            if (entts == null) continue;

                            foreach (var item in entts)
                            {
                                if (item is Mesh)
                                {
                                    Mesh meshTemp = item as Mesh;
                                    if ((meshTemp != null) && meshTemp.IsValid())
                                    {
                                        // Like the base, non-principal views get a clone tagged
                                        // with the boolean part, so the color changes below do not
                                        // touch the mesh the principal view uses.
                                        if (!view.ViewPrincipal)
                                        {
                                            meshTemp = (Mesh)meshTemp.Clone();
                                            meshTemp.EntityData = bool1;
                                        }
                                        // Boolean meshes are drawn white, follow their layer's
                                        // color method, and are forced visible.
                                        meshTemp.Color = System.Drawing.Color.White;
                                        meshTemp.ColorMethod = colorMethodType.byLayer;
                                        meshTemp.Visible = true;
                                        entsRetorno.Add(meshTemp);
                                    }
                                }
                                else
                                {
                                    // Non-mesh entities from the boolean part, such as line-mode
                                    // drawings, are added only when valid.
                                    if (item.IsValid())
                                        entsRetorno.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            return entsRetorno.ToArray();
        }


        /// <summary>
        /// Retorna uma lista de boleanas presentes nesse objeto
        /// </summary>
        public List<TkObject> ListBooleans
        {
            get
            {
                // Returns the live internal list, which is null when no boolean part has been
                // added or loaded.
                return listBooleans;
            }
        }
        /// <summary>
        /// Retorna um array de planos de corte
        /// </summary>
        public List<TkPlanoCorte> ListasCorte
        {
            get
            {
                // Planes whose Plano is null are removed before the live list is returned.
                CheckNullPlanes();
                return listCutPlanes;
            }
        }
        void CheckNullPlanes()
        {
            // Iterates backwards so that RemoveAt does not shift entries that have not been
            // visited yet. Removing a plane here does not flag the numbering.
            for (int i = listCutPlanes.Count - 1; i > -1; i--)
            {
                var tkpc = listCutPlanes[i];

                if (tkpc.Plano == null)
                {
                    listCutPlanes.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// Retorna as linhas de interseção entre o objeto e a entrada
        /// Ignora os planos de corte, ou seja, calcula a interseção independente da peça estar em um local que terá parte da peça cortada
        /// </summary>
        public Segment3D[] LinhasIntersecao(TkObject tk)
        {
            // Both meshes come from GetMesh, so cached meshes are reused unless a rebuild is
            // pending. The result is null when either mesh is missing, for example when a material
            // is null.
            Mesh meshs = GetMesh(true);
            Mesh meshf = tk.GetMesh(true);

            if (meshs != null && meshf != null)
            {
                Solid solidSource = meshs.ConvertToSolid();
                Solid solidFathe = meshf.ConvertToSolid();
                // The loops are computed between the two solids converted from the meshes, with a
                // tolerance of 0.0.
                var bodies = Solid.IntersectionLoops(solidSource, solidFathe, 0.0);
                return bodies;
            }
            else
                return null;
        }





        /// <summary>
        /// Realiza as operações booleanas entre a malha e as booleanas presentes no objeto, retornado a nova malha
        /// </summary>
        protected override Mesh AdditionalChangesInMesh(Mesh mesh)
        {
            // A null mesh passes straight through. Otherwise BooleanOperation may replace meshTemp
            // and refills booleanCutProblems by reference.
            if (mesh == null) return null;
            var meshTemp = mesh;
            BooleanOperation brt = new BooleanOperation(this);
            brt.DoBooleanOperation(ref meshTemp, ref booleanCutProblems);
            return meshTemp;
        }

        /// <summary>
        /// Rotação da peça
        /// </summary>
        public override void Rotate(double angGraus, Vector3D vector, Point3D origem)
        {
            // Here this only marks the numbering as stale. The base warning is not raised, and cut
            // planes and boolean parts are rotated separately by RotatePlanesAndBooleans.
            PartNumber.NeedToBeChecked = true;
        }
        internal void RotatePlanesAndBooleans(double angGraus, Vector3D vector, Point3D origem)
        {
            // Every cut plane and every boolean part is rotated with the same angle, axis and
            // origin, which keeps them aligned with the part. listCutPlanes must not be null.
            foreach (TkPlanoCorte tkplan in listCutPlanes)
                tkplan.Rotate(angGraus, vector, origem);
            if (listBooleans != null)
            {
                foreach (TkObject tko in listBooleans)
                {
                    tko.Rotate(angGraus, vector, origem);
                }
            }
        }

        /// <summary>
        /// Espelho da peça
        /// </summary>
        internal void MirrorPlanesAndBoolean(Plane planoMirror)
        {
            // Mirrors every cut plane and every boolean part across the same plane. listCutPlanes
            // must not be null.
            foreach (TkPlanoCorte tkplan in listCutPlanes)
                tkplan.Mirror(planoMirror);
            if (listBooleans != null)
            {
                foreach (TkObject tko in listBooleans)
                {
                    tko.Mirror(planoMirror);
                }
            }
        }

        /// <summary>
        /// Remove uma parte boleana da lista de boleanas da peça
        /// </summary>
        public void DelBoolean(int BooleanID)
        {
            if (listBooleans != null)
            {
                // Removes only the first entry found from the end with the given ID, then stops.
                // An unknown ID leaves the list and the numbering flag unchanged.
                for (int i = listBooleans.Count - 1; i > -1; i--)
                {
                    TkObject tko = listBooleans[i];
                    if (tko.Identificador.ID == BooleanID)
                    {
                        listBooleans.Remove(tko);
                        PartNumber.NeedToBeChecked = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Adiciona uma parte boleana a peça, o objeto será copiado
        /// Retorna o ID da nova parte boleana adicionada, caso não tenha sucesso retorna -1 
        /// </summary>
        public int AddBoolean(TkObject tkObj)
        {
            // The new boolean part itself is discarded; only the returned ID is kept.
            return AddBoolean(tkObj, out _);
        }


        /// <summary>
        /// Adiciona uma parte boleana a peça, o objeto será copiado
        /// Retorna o ID da nova parte boleana newBoleanID
        /// Retorna o ID da parte boleana da classe original (onde a parte queria se boleana adicionada), caso a adição não tenha sucesso retorna -1
        /// </summary>
        public int AddBoolean(TkObject tkObj, out TkObject newBooleanPart)
        {
            if (listBooleans == null) listBooleans = new List<TkObject>();

            // The stored boolean part is a copy made by GetCopy. It takes this part's class, and
            // SetAsBooleanPart points its Father to this part.
            TkObject tpc = tkObj.GetCopy();
            tpc.Classe = Classe;
            newBooleanPart = tpc;
            if (tpc != null)
            {
                listBooleans.Add(tpc);
                PartNumber.NeedToBeChecked = true;
                tpc.SetAsBooleanPart(this);
                return tpc.Identificador.ID;
            }
            else return -1;
        }



        public TkObject FindBoolean(int booleanID)
        {
            // Linear search by ID. It returns null when there are no boolean parts or no match.
            if (listBooleans == null) return null;
            foreach (TkObject tko in listBooleans)
            {
                if (tko.Identificador.ID == booleanID)
                    return tko;
            }
            return null;
        }

        protected override void CopyDados(TkObject obj)
        {
            base.CopyDados(obj);
            // These maps are stored on the source part and replaced on every copy, so they must be
            // read right after the copy.
            dictionaryBooleanPartsCopied = new Dictionary<int, int>();
            dictionaryCutPlanesCopied = new Dictionary<int, int>();
            if (obj is TkPeca)
            {
                var objTemp = obj as TkPeca;
                if (listBooleans != null)
                {
                    objTemp.listBooleans = new List<TkObject>();
                    foreach (TkObject tko in listBooleans)
                    {
                        // Boolean parts and cut planes are added through AddBoolean and
                        // CutByPlane, so the copies get their Father or back reference and the
                        // numbering flag, and each old ID is paired with the new one.
                        int newBoolean = objTemp.AddBoolean(tko.GetCopy());
                        dictionaryBooleanPartsCopied.Add(tko.Identificador.ID, newBoolean);
                    }
                }

                foreach (TkPlanoCorte tkc in listCutPlanes)
                {
                    TkPlanoCorte newCutPlane = (tkc.GetCopy()) as TkPlanoCorte;
                    objTemp.CutByPlane(newCutPlane);
                    dictionaryCutPlanesCopied.Add(tkc.Identificador.ID, newCutPlane.Identificador.ID);
                }
                // The numbering series are copied after the additions above, so the target ends up
                // with this part's NeedToBeChecked state instead of the flag those additions set.
                objTemp.AssemblyNumber = AssemblyNumber.GetCopy();
                objTemp.PartNumber = PartNumber.GetCopy();
                objTemp.finishing = finishing;
            }
        }


        public override void Move(double dx, double dy, double dz)
        {
            // The base Move handles the part itself. After it, boolean parts are shifted by the
            // same offset and marked to rebuild their meshes, and the cut planes are shifted as
            // well.
            base.Move(dx, dy, dz);
            PartNumber.NeedToBeChecked = true;
            //Move booleanas
            if (listBooleans != null)
            {
                foreach (TkObject tko in listBooleans)
                {
                    tko.Move(dx, dy, dz);
                    tko.Status.RegenNecessario = true;
                }
            }

            //Move linhas de corte
            foreach (TkPlanoCorte tkpc in listCutPlanes)
                tkpc.Move(dx, dy, dz);
        }

        /// <summary>
        /// retorna um array de planos com os planos de corte da peça, caso a peça não tenha planos de corte retorna null
        /// </summary>
        /// <returns></returns>
        internal LinearPath[] CutPlanes()
        {
            // Returns null only when the list was never created. Null planes are purged first, so
            // a part with no planes gets an empty array.
            if (listCutPlanes == null) return null;
            List<LinearPath> plans = new List<LinearPath>();

            CheckNullPlanes();
            foreach (TkPlanoCorte tkpc in listCutPlanes)
                plans.Add(tkpc.GetLinearPath());
            return plans.ToArray();
        }

        /// <summary>
        /// Remove um TkLineCorte, retorna true ou false para os casos da peça não ter o TkLineCorte com esse ID
        /// </summary>
        public void RemoveCutPlane(int planeId)
        {
            // The removed plane is discarded. An unknown ID does nothing.
            RemoveCutPlane(planeId, out _);
        }
        internal void RemoveCutPlane(int planeId, out TkPlanoCorte planoCorte)
        {
            planoCorte = null;
            // Gives back the removed plane through planoCorte, or null when no plane has that ID.
            // Only the first match found from the end is removed.
            for (int i = listCutPlanes.Count - 1; i > -1; i--)
            {
                TkPlanoCorte tkpc = listCutPlanes[i];
                if (tkpc.Identificador.ID == planeId)
                {
                    listCutPlanes.Remove(tkpc);
                    PartNumber.NeedToBeChecked = true;
                    planoCorte = tkpc;
                    return;
                }
            }
        }

        public void RemoveAllCutPlanes()
        {
            // Empties the list and always flags the numbering, even when there were no planes.
            listCutPlanes.Clear();
            PartNumber.NeedToBeChecked = true;
        }

        public override int GetLoadSaveID()
        {
            // Written before each boolean part in SaveToFile, so that
            // LoadSaveTkObjects.CreateTkObject can build the right class when reading.
            return 1;
        }


        /// <summary>
        /// Salva a classe em um arquivo binário
        /// </summary>
        /// <returns>True = sucesso, false  = sem sucesso</returns>
        public override bool SaveToFile(System.IO.BinaryWriter writer)
        {

            // Writes, in order: marker 1, version byte 4, finishing, boolean part count with an ID
            // and block for each part, problem ID count and IDs, cut plane count and blocks, both
            // numbering prefixes and start numbers, both check flags, and then the base block.
            // ReadFromFile depends on this exact order.
            try
            {
                //Marca para leitura
                writer.Write(1);
                //Versão da peça (finshing)
                writer.Write((byte)4);
                // Null is written as "" because BinaryWriter.Write(string) does not accept null.
                if (string.IsNullOrEmpty(finishing))
                    finishing = "";
                writer.Write(finishing);
                if (listBooleans == null)
                {
                    writer.Write(0);
                }
                else
                {
                    writer.Write(listBooleans.Count);
                    foreach (TkObject tko in listBooleans)
                    {
                        writer.Write(tko.GetLoadSaveID());
                        if (!tko.SaveToFile(writer))
                            return false;
                    }
                }
                if (booleanCutProblems == null)
                {
                    writer.Write(0);
                }
                else
                {
                    writer.Write(booleanCutProblems.Length);
                    foreach (int t in booleanCutProblems)
                        writer.Write(t);
                }

                writer.Write(listCutPlanes.Count);
                foreach (TkPlanoCorte tkpc in listCutPlanes)
                {
                    if (!tkpc.SaveToFile(writer))
                        return false;
                }

                //Adicionado na versão 2
                writer.Write(AssemblyNumber.Prefix);
                writer.Write(AssemblyNumber.StartNumber);
                writer.Write(PartNumber.Prefix);
                writer.Write(PartNumber.StartNumber);
                //Adicionado na versão 3
                writer.Write(AssemblyNumber.NeedToBeChecked);
                writer.Write(PartNumber.NeedToBeChecked);

                //Chama função pai
                return base.SaveToFile(writer);
            }
            catch
            {
                // Any exception ends in false, and the writer may already hold part of the block.
                return false;
            }
        }


        /// <summary>
        /// Faz a leitura de um arquivo salvado da classe
        /// </summary>
        /// <returns>True = sucesso, false  = sem sucesso</returns>
        public override bool ReadFromFile(System.IO.BinaryReader reader)
        {
            try
            {
                int IniZero = reader.ReadInt32();
                // Marker 1 separates this block from the base block, which starts with 0.
                if (IniZero != 1)
                    return false;
                int version = reader.ReadByte();
                // Files with version 0 have no finishing stored, so it falls back to "".
                if (version >= 1)
                    finishing = reader.ReadString();
                else
                    finishing = "";
                // With a zero count, the boolean list stays null, as it was before the save.
                listBooleans = null;
                int cnt = reader.ReadInt32();
                if (cnt != 0)
                {
                    listBooleans = new List<TkObject>();
                    for (int i = 0; i < cnt; i++)
                    {
                        // Each boolean part is built from its saved load/save ID and then reads
                        // its own full block. A failed read stops the whole load.
                        TkObject tkl = LoadSaveTkObjects.CreateTkObject(reader.ReadInt32());
                        if (tkl.ReadFromFile(reader))
                            listBooleans.Add(tkl);
                        else
                            return false;
                    }
                }

                // The problem list exists only from version 4. A stored length of 0 leaves the
                // field as it was.
                if (version >= 4)
                {
                    int tam = reader.ReadInt32();
                    if (tam > 0)
                    {
                        booleanCutProblems = new int[tam];
                        for (int j = 0; j < tam; j++)
                            booleanCutProblems[j] = reader.ReadInt32();
                    }
                }

                int cnt1 = reader.ReadInt32();

                // The plane list is replaced, and each plane read gets its back reference to this
                // part.
                listCutPlanes = new List<TkPlanoCorte>();

                for (int i = 0; i < cnt1; i++)
                {
                    TkPlanoCorte tkl = new TkPlanoCorte();
                    if (tkl.ReadFromFile(reader))
                    {
                        tkl.peca = this;
                        listCutPlanes.Add(tkl);
                    }
                    else
                        return false;
                }
                // Files older than version 3 have no flags, so both numbering series load as not
                // needing a check.
                bool NeedToBeCheckedAssembly = false;
                bool NeedToBeCheckedPart = false;
                if (version >= 2)
                {
                    AssemblyNumber.Prefix = reader.ReadString();
                    AssemblyNumber.StartNumber = reader.ReadInt32();
                    PartNumber.Prefix = reader.ReadString();
                    PartNumber.StartNumber = reader.ReadInt32();
                    if (version >= 3)
                    {
                        NeedToBeCheckedAssembly = reader.ReadBoolean();
                        NeedToBeCheckedPart = reader.ReadBoolean();
                    }
                }
                //Chamada pai para peça
                bool resultado = base.ReadFromFile(reader);
                // The flags are applied after the base read, so the saved values win over any
                // change the base read makes to the numbering state.
                AssemblyNumber.NeedToBeChecked = NeedToBeCheckedAssembly;
                PartNumber.NeedToBeChecked = NeedToBeCheckedPart;
                return resultado;
            }
            catch
            {
                return false;
            }
        }



    }
}
