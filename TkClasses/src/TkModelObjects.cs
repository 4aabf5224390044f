/*
 * Keeps the model's TkObjects in a dictionary keyed by their identifier ID, alongside a list of
 * Tekla IDs of objects that were removed, and connects that store to the model's viewports. Add
 * only registers objects and does not draw them, so callers follow it with Draw. Redraw flags
 * objects for regeneration, erases their entities from every viewport and draws them again. Delete
 * takes objects out of the dictionary and records their Tekla IDs, and re-adding an object clears
 * that record. The remaining members scan the dictionary to find objects, collect subsets, push
 * updates to components and macros, link profiles and materials, and detect overlapping bars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using devDept.Eyeshot.Entities;
using DorviNia;
using devDept.Geometry;

namespace TkClasses
{
    public class TkModelObjects
    {
        /// <summary>
        /// Main store, keyed by Identificador.ID; Dictionary.Add throws on a duplicate key, so two
        /// objects with the same ID cannot both be registered.
        /// </summary>
        private Dictionary<int, TkObject> dicTkObjects;
        TkModel model;
        /// <summary>
        /// Holds the Tekla IDs of removed objects; Delete and DelTkObjectFromModel record only
        /// positive IDs, and they append without checking for an existing entry.
        /// </summary>
        private List<int> listDeletedTeklaObject = null;
        public TkModelObjects(TkModel model)
        {
            this.model = model;
            dicTkObjects = new Dictionary<int, TkObject>();
            listDeletedTeklaObject = new List<int>();
        }

        /// <summary>
        /// Scans every viewport's entities and collects the ID of each selected entity whose
        /// EntityData is a TkObject. The Contains check means an object selected in two viewports
        /// is listed once, in order of first viewport, then entity index. If nothing is selected,
        /// the result is an empty array.
        /// </summary>
        public int[] GetSelectedIDs()
        {
            List<int> listSelectedID = new List<int>();
            foreach (TkViewPort vp in model.ViewPorts)
            {
                for (int i = 0; i < vp.Entities.Count; i++)
                {
                    var item = vp.Entities[i];
                    if (item.Selected)
                    {
                        if (item.EntityData is TkObject)
                        {
                            TkObject tk = (TkObject)item.EntityData;
                            if (!listSelectedID.Contains(tk.Identificador.ID))
                                listSelectedID.Add(tk.Identificador.ID);
                        }
                    }
                }
            }
            return listSelectedID.ToArray();
        }
        /// <summary>
        /// Runs the same scan as GetSelectedIDs but returns the objects themselves; duplicates are
        /// dropped through List.Contains, which uses the object's equality.
        /// </summary>
        public TkObject[] GetSelectedTkObjects()
        {
            List<TkObject> listSelected = new List<TkObject>();
            foreach (TkViewPort vp in model.ViewPorts)
            {
                for (int i = 0; i < vp.Entities.Count; i++)
                {
                    var item = vp.Entities[i];
                    if (item.Selected)
                    {
                        if (item.EntityData is TkObject)
                        {
                            TkObject tk = (TkObject)item.EntityData;
                            if (!listSelected.Contains(tk))
                                listSelected.Add(tk);
                        }
                    }
                }
            }
            return listSelected.ToArray();
        }

        /// <summary>
        /// Quantidade de TkObjetos (peças, parafusos, nós, linhas, tipo de solda, etc...)
        /// </summary>
        public int Count { get { return dicTkObjects.Count; } }

        #region Incluir objetos no model

        /// <summary>
        /// Adiciona uma lista de TkObjetos ao modelo
        /// </summary>
        public void AddTkObject(List<TkObject> listTkObjects)
        {
            // Each object is registered, and then the whole list is drawn in one TsDraw call. A
            // duplicate ID throws before the draw and leaves the earlier items registered. Unlike
            // Add, this path does not reset Status.Deleted or touch the deleted Tekla ID list.
            foreach (TkObject tk in listTkObjects)
            {
                dicTkObjects.Add(tk.Identificador.ID, tk);
            }
            TsDraw.DrawListTkObject(model, listTkObjects);
        }

        /// <summary>
        /// Adiciona uma lista de objetos TkObjects ao modelo
        /// </summary>
        public void Add<T>(List<T> listTkObjects) where T : TkObject
        {
            // Registers the objects only. A duplicate ID throws partway through, which leaves
            // earlier items registered and later ones not.
            foreach (T tk in listTkObjects)
            {
                dicTkObjects.Add(tk.Identificador.ID, tk);
                // A restored object that was flagged by Delete counts as live again.
                tk.Status.Deleted = false;
                //Se o objeto estava na lista de deletados, apaga
                if (tk.Identificador.TeklaID > 0)
                {
                    // Only positive Tekla IDs are ever recorded, so other values are skipped.
                    // List.Remove drops just the first matching entry.
                    if (listDeletedTeklaObject.Contains(tk.Identificador.TeklaID))
                    {
                        listDeletedTeklaObject.Remove(tk.Identificador.TeklaID);
                    }
                }
            }
            //Não estou desenhando os objetos aqui pq pode existir objetos que ainda não estão na lista que será desenhada
            //Assim poderia desenhar o objeto apenas uma vez, deixo o código do Draw para ser chamado apenas uma vez na chamada do método
        }
        #endregion

        #region Deletar objeto do model

        /// <summary>
        /// Apaga uma lista de objetos TkObject do modelo
        /// </summary>
        public void Delete<T>(List<T> listTkObjects) where T : TkObject
        {
            // For each non-null item, the code sets Status.Deleted, detaches the item from its
            // assembly, removes it from the dictionary (nothing happens if it is absent) and
            // records a positive Tekla ID. Viewport entities stay in place; Erase or Redraw
            // removes them.
            foreach (T tk1 in listTkObjects)
            {
                TkObject tk = (TkObject)tk1;
                if (tk != null)
                {
                    tk.Status.Deleted = true;

                    StaticDelTkObject(tk);

                    dicTkObjects.Remove(tk.Identificador.ID);

                    if (tk.Identificador.TeklaID > 0)
                        listDeletedTeklaObject.Add(tk.Identificador.TeklaID);
                }
            }
        }

        /// <summary>
        /// Removes the object from the dictionary and records its Tekla ID. When Redraw is true, it
        /// also removes the object's drawing from each viewport through TsDraw.RemoveObj. Unlike
        /// Delete, it leaves Status.Deleted and the assembly membership as they are.
        /// </summary>
        internal void DelTkObjectFromModel(TkObject TkObj, bool Redraw)
        {
            if (TkObj != null)
            {
                dicTkObjects.Remove(TkObj.Identificador.ID);
                if (TkObj.Identificador.TeklaID > 0)
                    listDeletedTeklaObject.Add(TkObj.Identificador.TeklaID);
                if (Redraw)
                    foreach (TkViewPort vp in model.ViewPorts)
                        TsDraw.RemoveObj(vp, TkObj);
            }
        }
        #endregion

        #region Redesenhar objetos na tela

        public void Draw<T>(List<T> list) where T : TkObject
        {
            // Distinct stops the same object from being drawn twice in one viewport. It reassigns
            // the parameter, so the caller's list is not changed.
            list = list.Distinct().ToList();
            // An object is drawn into a viewport only when it lies inside that viewport's view or
            // crosses it.
            foreach (TkViewPort tkvp in model.ViewPorts)
            {
                foreach (T tk in list)
                {
                    if ((tk.IsInTkView(tkvp.View)) || (tk.IsTkCrossingView(tkvp.View)))
                    {
                        // Drawing a bolt group turns on showParafusos for that view, so the new
                        // bolts are not hidden by the view settings.
                        if (tk is TkBoltGroup)
                            tkvp.View.ConfigView.showParafusos = true;
                        TsDraw.DrawTkObjectEntities(tkvp, tk, false);
                    }
                }
            }
        }
        public void Redraw<T>(List<T> listTkObj) where T : TkObject
        {
            // A boolean part is replaced by its father, found through Status.Father. For example,
            // a cut part whose Father is 12 leads to object 12 being erased, together with its
            // ListBooleans, and then redrawn. A boolean part whose father is not found is left out
            // completely.
            listTkObj = listTkObj.Distinct().ToList();

            //Recupera o pai das barras de booleana, garantindo que ele será redesenhado
            List<TkObject> listTkObj1 = internalGetListTkObjectPlusFather(listTkObj);

            // The flag is set on the substituted list before Erase and Draw run, so the drawing
            // step already sees RegenNecessario on every object it redraws.
            foreach (TkObject tk in listTkObj1)
            {
                tk.Status.RegenNecessario = true;
            }

            //Apaga os objetos do model
            Erase<TkObject>(listTkObj1);

            //Desenha os objetos novamente no model
            Draw<TkObject>(listTkObj1);
        }
        #endregion

        /// <summary>
        /// Remove a lista de objetos passada como parametro dos viewPorts
        /// </summary>
        public void Erase<T>(List<T> listTkObj) where T : TkObject
        {
            //Cria a lista de todos os objetos que devem ser apagados
            var listObjectsToRemove = new List<TkObject>();
            // The removal set starts with the given objects; each TkPeca's ListBooleans is added
            // next, so its cut parts disappear with it.
            listObjectsToRemove.AddRange(listTkObj);
            foreach (T tk in listTkObj)
            {
                var tkPeca = tk as TkPeca;
                if (tkPeca != null)
                {
                    if (tkPeca.ListBooleans != null)
                        listObjectsToRemove.AddRange(tkPeca.ListBooleans);
                }
            }

            // Each viewport is scanned from the last entity to the first, so removing an entity
            // does not shift the indexes still to be visited.
            foreach (TkViewPort vp in model.ViewPorts)
            {
                //A lista tem que iniciar do ultimo elemento e ir voltando, pois dentro do loop os elementos podem ser removidos da lista
                for (int i = vp.Entities.Count - 1; i > -1; i--)
                {
                    Entity ent = vp.Entities[i];
                    // TkObject entities are matched directly. A TkPlanoCorte entity is matched
                    // through its peca, so a part's cutting planes are removed with the part. Each
                    // check is a linear Contains, so the cost grows with entities times objects.
                    if (ent.EntityData is TkObject)
                    {
                        if (listObjectsToRemove.Contains(ent.EntityData))
                            vp.Entities.Remove(ent);
                    }
                    else if (ent.EntityData is TkPlanoCorte)
                    {
                        TkPlanoCorte plCorte = (TkPlanoCorte)ent.EntityData;
                        if (listObjectsToRemove.Contains(plCorte.peca))
                            vp.Entities.Remove(ent);
                    }
                }
                // Each viewport is invalidated after its own scan, so all of them repaint without
                // the removed entities.
                vp.Invalidate();
            }
        }
        /// <summary>
        /// Adds the ID only when it is absent, so this path never creates duplicates.
        /// </summary>
        public void AddDeletedTeklaObject(int TeklaID)
        {
            if (!listDeletedTeklaObject.Contains(TeklaID))
                listDeletedTeklaObject.Add(TeklaID);
        }
        /// <summary>
        /// Removes the first occurrence; nothing happens when the ID is absent.
        /// </summary>
        public void DelDeletedTeklaObject(int TeklaID)
        {
            listDeletedTeklaObject.Remove(TeklaID);
        }

        /// <summary>
        /// Retorna o enésimo objeto da lista de objetos TkObject
        /// </summary>
        public TkObject ElementAt(int index)
        {
            // Any index outside 0..Count-1 returns null instead of throwing. The position follows
            // the dictionary's enumeration order, which Dictionary does not specify, and ElementAt
            // walks the entries linearly.
            if ((index > -1) && (index < dicTkObjects.Count))
            {
                return dicTkObjects.ElementAt(index).Value;
            }
            return null;
        }

        /// <summary>
        /// Procura algum TkObject com o ID = id
        /// </summary>
        public TkObject FindID(int id)
        {
            TkObject tkObj = null;
            // A hashed lookup; an unknown id returns null.
            if (dicTkObjects.TryGetValue(id, out tkObj))
                return tkObj;

            return null;
        }

        /// <summary>
        /// Procura algum TkObject com o BIM ID = guid
        /// </summary>
        public TkObject FindGuid(string guid)
        {
            // A linear scan that returns the first match in enumeration order.
            foreach (KeyValuePair<int, TkObject> kvp in dicTkObjects)
            {
                TkObject tk = kvp.Value;
                if (tk.Identificador.Guid == guid)
                    return tk;
            }
            return null;
        }

        /// <summary>
        /// Procura algum TkObjeto com o Tekla ID = TeklaID
        /// </summary>
        public TkObject FindTeklaID(int TeklaID)
        {
            // A linear scan that matches any object whose TeklaID equals the argument, including
            // non-positive values.
            foreach (KeyValuePair<int, TkObject> kvp in dicTkObjects)
            {
                TkObject tk = kvp.Value;
                if (tk.Identificador.TeklaID == TeklaID)
                    return tk;
            }
            return null;
        }
        /// <summary>
        /// Procura algum Componente que seja do plugin = plugin
        /// </summary>
        public TkComponent FindComponente(IGalmerenPluginComponente10 plugin)
        {
            // Returns the first TkComponent whose Plugin == plugin, or null when none matches.
            foreach (KeyValuePair<int, TkObject> kvp in dicTkObjects)
            {
                TkObject tk = kvp.Value;
                if (tk is TkComponent)
                {
                    TkComponent tkC = tk as TkComponent;
                    if (tkC.Plugin == plugin)
                        return tkC;
                }
            }
            return null;
        }

        /// <summary>
        /// Retorna todos os parafusos que possuem a peça = tkPeca
        /// </summary>
        public TkBoltGroup[] ParafusosDestaPeca(TkObject tk)
        {
            // Collects every bolt group whose Parts array contains tk; a bolt group with null
            // Parts is skipped.
            List<TkBoltGroup> listBolts = new List<TkBoltGroup>();
            foreach (KeyValuePair<int, TkObject> kvp in dicTkObjects)
            {
                if (kvp.Value is TkBoltGroup)
                {
                    TkBoltGroup bolt = ((TkBoltGroup)kvp.Value);
                    TkObject[] pTK = bolt.Parts;
                    if (pTK != null && pTK.Contains(tk))
                        if (!listBolts.Contains(bolt))
                            listBolts.Add(bolt);
                }
            }
            return listBolts.ToArray<TkBoltGroup>();
        }

        /// <summary>
        /// Atualiza os componentes que possuem o TkObj como peça
        /// </summary>
        public void AtualizaComponentes(TkObject tk)
        {
            // Wraps the single object in a list so the generic overload does the work.
            var tkObject = new List<TkObject>();
            tkObject.Add(tk);
            this.AtualizaComponentes<TkObject>(tkObject);
        }

        internal List<TkMacro> GetListMacros()
        {
            var listMacros = new List<TkMacro>();
            foreach (var kvp in dicTkObjects)
            {
                TkObject tk = kvp.Value;
                if (tk is TkMacro)
                    listMacros.Add((TkMacro)tk);
            }
            return listMacros;
        }

        /// <summary>
        /// Atualiza os componentes e Macros que possuem os objetos de list como peças
        /// </summary>
        public void AtualizaComponentes<T>(List<T> list) where T : TkObject
        {
            // The first pass collects every component and macro in the model. The second keeps
            // only those for which IsMainPart is true for the ID of some object in list. Each
            // component or macro is updated once, even when it matches several objects; for
            // example, if parts 5 and 8 both belong to macro M, M runs once.
            List<TkComponent> listComponentesModel = new List<TkComponent>();
            List<TkMacro> listMacrosModel = new List<TkMacro>();
            //Sera enviado apenas os componentes que possuem os TkObject de list como peça
            foreach (KeyValuePair<int, TkObject> kvp in dicTkObjects)
            {
                TkObject tk = kvp.Value;
                if (tk is TkComponent)
                    listComponentesModel.Add((TkComponent)tk);
                if (tk is TkMacro)
                    listMacrosModel.Add((TkMacro)tk);
            }

            List<TkComponent> listComponentesPartes = new List<TkComponent>();
            List<TkMacro> listMacrosPartes = new List<TkMacro>();
            foreach (T objTK in list)
            {
                TkObject TkObj = (TkObject)objTK;
                foreach (TkComponent tkC in listComponentesModel)
                {
                    if (tkC.IsMainPart(TkObj.Identificador.ID) && !listComponentesPartes.Contains(tkC))
                        listComponentesPartes.Add(tkC);
                }
                foreach (TkMacro tkM in listMacrosModel)
                {
                    if (tkM.IsMainPart(TkObj.Identificador.ID) && !listMacrosPartes.Contains(tkM))
                        listMacrosPartes.Add(tkM);
                }
            }
            //Com verbo imperativo, pede pra o componente se atualizar
            foreach (TkComponent tkComp in listComponentesPartes)
                tkComp.Atualiza();
            // Macros are redrawn right after they update; components get only Atualiza.
            foreach (TkMacro tkMacro in listMacrosPartes)
            {
                tkMacro.Atualiza();
                tkMacro.Redraw();
            }
        }

        /// <summary>
        /// Faz o link entre os TkObj e as peças em tkModel, tkBarra e tkMaterial
        /// </summary>
        public void LinkPerfisMateriais()
        {
            // Links every registered object, plus the ListBooleans entries of each TkPeca, which
            // are not in the dictionary.
            foreach (KeyValuePair<int, TkObject> kvp in dicTkObjects)
            {
                TkObject TkObj = kvp.Value;
                LinkPerfisMateriais(TkObj);

                if (TkObj is TkPeca)
                {
                    TkPeca tkPeca = TkObj as TkPeca;
                    List<TkObject> LTkObj = tkPeca.ListBooleans;
                    if (LTkObj != null)
                        foreach (TkObject itemTkObj in LTkObj)
                            LinkPerfisMateriais(itemTkObj);
                }
            }
        }
        internal void LinkPerfisMateriais(TkObject tk)
        {
            // The material check is skipped for these graphic types. Contains compares exact
            // runtime types, so a subclass of one of them is still checked.
            var listaObjetosGrafico = new Type[]
            {
                typeof(TkAssembly),typeof(TkComponent),typeof(TkGrid),typeof(TkCircle),typeof(TkLine),typeof(TkPonto) };
            #region Atualiza e verifica se existe o material no modelo
            if (!listaObjetosGrafico.Contains(tk.GetType()))
            {
                // The name is read before AtualizaTkMaterial runs, so the warning quotes the
                // material name that was requested.
                string mName = tk.Material.MaterialName;
                tk.Material.AtualizaTkMaterial();
                // A warning is raised only when no TkMaterial was resolved and the preference to
                // show it is enabled.
                if (tk.Material.TKMaterial == null)
                    if (Preferencias.showWarningMaterialNotFoud)
                        DorviNia.cWarnings.Add(new DorviNia.cWarning(new string[]{
                            TkLanguages.cLanguage.GetString("MatNotFound"), "\"" + mName + "\"", "ID:" + tk.Identificador.ID.ToString() }));
            }
            #endregion

            #region Atualiza e verifica se existe o perfil no Modelo
            if (tk is TkBarra)
            {
                var tkB = tk as TkBarra;
                // The name is kept for the warning message.
                var nameBitola = tkB.Bitola;
                // The self-assignment runs the Bitola setter. TkBitola is checked right after it.
                tkB.Bitola = tkB.Bitola;
                if (tkB.TkBitola == null)
                    if (Preferencias.showWarningProfileNotFound)
                        DorviNia.cWarnings.Add(new DorviNia.cWarning(new string[] {
                            TkLanguages.cLanguage.GetString("BitNotFound"), "\"" + nameBitola + "\"", "ID:" + tk.Identificador.ID.ToString() }));
            }
            #endregion
        }
        /// <summary>
        /// Builds a new list on every call, so changes to the list do not affect the store.
        /// </summary>
        public List<TkObject> GetListTkObject
        {
            get
            {
                List<TkObject> list = new List<TkObject>();
                foreach (KeyValuePair<int, TkObject> kvp in dicTkObjects)
                {
                    list.Add(kvp.Value);
                }
                return list;
            }
        }
        /// <summary>
        /// Returns the parts whose booleanCutProblems array is non-null and not empty.
        /// </summary>
        public TkPeca[] GetListBooleanProblems()
        {
            List<TkPeca> list = new List<TkPeca>();
            foreach (KeyValuePair<int, TkObject> kvp in dicTkObjects)
            {
                if (kvp.Value is TkPeca)
                {
                    TkPeca tkPeca = kvp.Value as TkPeca;
                    if (tkPeca.booleanCutProblems != null)
                        if (tkPeca.booleanCutProblems.Length > 0)
                            list.Add(tkPeca);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Retorna a lista de todos os objetos do tipo TkBarraTwin
        /// </summary>
        public List<TkBarraTwin> GetListTkBarraTwin
        {
            // Builds a new list on every access.
            get
            {
                List<TkBarraTwin> list = new List<TkBarraTwin>();
                foreach (KeyValuePair<int, TkObject> kvp in dicTkObjects)
                {
                    if (kvp.Value is TkBarraTwin)
                        list.Add((TkBarraTwin)kvp.Value);
                }
                return list;
            }
        }
        /// <summary>
        /// Retorna a lista de todos os objetos do tipo TkBoltGroup
        /// </summary>
        public List<TkBoltGroup> GetListTkBoltGroup
        {
            // Builds a new list on every access.
            get
            {
                List<TkBoltGroup> list = new List<TkBoltGroup>();
                foreach (KeyValuePair<int, TkObject> kvp in dicTkObjects)
                {
                    if (kvp.Value is TkBoltGroup)
                        list.Add((TkBoltGroup)kvp.Value);
                }
                return list;
            }
        }
        /// <summary>
        /// Returns the objects whose Fase equals numPhase; the list is empty when none match.
        /// </summary>
        public List<TkObject> ListObjectsPhase(int numPhase)
        {
            List<TkObject> listTkObj = new List<TkObject>();
            foreach (KeyValuePair<int, TkObject> kvp in dicTkObjects)
            {
                TkObject tk = kvp.Value;
                if (tk.Fase == numPhase)
                    listTkObj.Add(tk);
            }
            return listTkObj;
        }

        #region Auxiliares
        /// <summary>
        /// Retorna a lista de todos os objetos TkObjects que foram apagados do model
        /// </summary>
        public List<int> GetListDeletedTeklaObjects
        {
            // Returns the field itself, not a copy, so a caller's edits change the recorded
            // deleted IDs.
            get { return listDeletedTeklaObject; }
        }
        #endregion

        /// <summary>
        /// Retorna a lista com todas as barras que se sobrepoem, desde que elas pertençam ao grid primario
        /// </summary>
        public void CheckOutSobreposicao(TkViewPort vp)
        {
            // Checks bars for overlap and reports them. Overlapping bars are added in pairs, so
            // when bar A overlaps bar B the list is [A, B] and the message reports 2. Both bars
            // are then selected in the viewport.
            List<TkBarra> listWrongBeams = new List<TkBarra>();

            //Verifica se existem barras previamente selecionadas
            List<TkObject> listSelected = vp.Selection.GetSelecionados(null);
            // With an empty selection, the check covers every object in the model.
            if (listSelected.Count == 0)
                listSelected = this.GetListTkObject;

            TkProgressBar.Start(TkLanguages.cLanguage.GetString("CheckSobrep"), false);

            foreach (TkObject tk in listSelected)
            {
                if (tk is TkBarra)
                {
                    // A bar that was already added as another bar's partner is skipped, so the
                    // same pair is not reported twice from both sides.
                    if (!listWrongBeams.Contains(tk))
                    {
                        var tkB = tk as TkBarra;
                        var overlapBeam = CheckSobreposicao(tkB);
                        if (overlapBeam != null)
                        {
                            listWrongBeams.Add(tkB);
                            listWrongBeams.Add(overlapBeam);
                        }
                    }
                }
            }
            // The progress bar is closed before any dialog is shown.
            TkProgressBar.Close();
            if (listWrongBeams.Count > 0)
            {
                TsShowDialog.Message(listWrongBeams.Count.ToString() +
                    TkLanguages.cLanguage.GetString("SobrepEncontradas"), null);

                //Seleciona as barras na view
                foreach (TkBarra tk in listWrongBeams)
                    vp.SelectTkObject(tk, true);
                vp.Invalidate();
            }
            else
                TsShowDialog.Message(TkLanguages.cLanguage.GetString("SobrNotFound"), null);
        }
        /// <summary>
        /// Returns the first other bar that is collinear with barra and overlaps it, or null if
        /// there is none. When the bars share an endpoint within dist, they count only if a far
        /// endpoint lies inside the other bar. For example, 0→10 and 10→20 share 10; 20 gives
        /// 20+10=30≠10, and 0 gives 10+20=30≠10, so they do not overlap. With no shared endpoint,
        /// any endpoint inside the other bar counts.
        /// </summary>
        internal TkBarra CheckSobreposicao(TkBarra barra)
        {
            Line l1 = new Line(barra.Geometry.RealStartPoint, barra.Geometry.RealEndPoint);
            Point3D sp1 = barra.Geometry.RealStartPoint;
            Point3D ep1 = barra.Geometry.RealEndPoint;
            // Endpoints closer than 1.0 count as the same point. The looser 0.1 default applies
            // separately, in IsPointInsideLine.
            double dist = 1.0;

            foreach (KeyValuePair<int, TkObject> kvp in dicTkObjects)
            {
                TkObject tkOt = kvp.Value;
                if ((tkOt is TkBarra) && (tkOt != barra))
                {
                    TkBarra beam2 = tkOt as TkBarra;
                    Line l2 = new Line(beam2.Geometry.RealStartPoint, beam2.Geometry.RealEndPoint);
                    if (Line.AreCollinear(l1, l2))
                    {
                        Point3D sp2 = beam2.Geometry.RealStartPoint;
                        Point3D ep2 = beam2.Geometry.RealEndPoint;
                        // The shared-endpoint cases form an else-if chain, so only the first
                        // coincidence found is tested.
                        if (Point3D.AreEqual(sp1, sp2, dist))
                        {
                            if (IsPointInsideLine(l1, ep2) || IsPointInsideLine(l2, ep1))
                                return beam2;
                        }
                        else if (Point3D.AreEqual(sp1, ep2, dist))
                        {
                            if (IsPointInsideLine(l1, sp2) || IsPointInsideLine(l2, ep1))
                                return beam2;
                        }
                        else if (Point3D.AreEqual(ep1, sp2, dist))
                        {
                            if (IsPointInsideLine(l1, ep2) || IsPointInsideLine(l2, sp1))
                                return beam2;
                        }
                        else if (Point3D.AreEqual(ep1, ep2, dist))
                        {
                            if (IsPointInsideLine(l1, sp2) || IsPointInsideLine(l2, sp1))
                                return beam2;
                        }
                        else if (IsPointInsideLine(l1, sp2) || IsPointInsideLine(l1, ep2))
                            return beam2;
                        else if (IsPointInsideLine(l2, sp1) || IsPointInsideLine(l2, ep1))
                            return beam2;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// A point lies on the segment when the sum of its distances to both ends equals the
        /// length, within the tolerance. On 0→10, the point 4 gives 4+6=10 and is inside, while 12
        /// gives 12+2=14 and is outside. Endpoints themselves count as inside.
        /// </summary>
        bool IsPointInsideLine(Line linha, Point3D pto, double tolerancia = 0.1)
        {
            double somaDist = pto.DistanceTo(linha.StartPoint) + pto.DistanceTo(linha.EndPoint);
            return (Math.Abs(somaDist - linha.Length()) <= tolerancia);
        }
        #region Auxiliares Estáticos
        /// <summary>
        /// Remove o TkObject da assembly a que ele pertence
        /// </summary>
        internal static void StaticDelTkObject(TkObject tk)
        {
            // Finds the object's owning TkAssembly and removes the object from it; nothing happens
            // if there is no assembly.
            TkAssembly tkA = tk.Assembly.GetAssembly();
            if (tkA != null)
                tkA.RemovePeca(tk);
        }
        #endregion
        #region Internal
        /// <summary>
        /// Builds the list Redraw works on. A non-boolean object is kept as it is, and a boolean
        /// part is replaced by its father when that father is found. Duplicates can occur when two
        /// cut parts share a father; Draw's Distinct and Erase's Contains tolerate them.
        /// </summary>
        private List<TkObject> internalGetListTkObjectPlusFather<T>(List<T> listTkObj) where T : TkObject
        {
            var listTkObj1 = new List<TkObject>();
            foreach (T tk in listTkObj)
            {
                TkObject tkObj = (TkObject)tk;
                if (tkObj.Status.IsBooleanPart)
                {
                    TkObject pecaFather = model.TkObjects.FindID(tkObj.Status.Father);
                    if (pecaFather != null)
                        listTkObj1.Add(pecaFather);
                }
                else
                    listTkObj1.Add(tkObj);
            }
            return listTkObj1;
        }
        #endregion
    }
}
