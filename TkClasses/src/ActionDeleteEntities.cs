using System;
using System.Collections.Generic;

using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Graphics;
using devDept.Geometry;
using DorviNia;

namespace TkClasses
{
	/// <summary>
	/// Flow for DELETE action:
	/// Delete                    _BooleanParts
	///              ____________/
	///             |
	/// Parts_______|_Macros
	///             |
	///             |__Grids
	/// 
	/// Root is only Parts... because if I delete parts I must assure that I won't leave free standing macros or boleans
	/// </summary>
	public class ActionDeleteEntities : ActionBase, DorviNia.UndoManager.IUndoAction
	{
		/// <summary>
		/// Grids, parts, bolts and twins are gathered here and removed in one batch at the end of
		/// DeleteAll.
		/// </summary>
		List<TkObject> ToBeDeleted = new List<TkObject>();
		/// <summary>
		/// Parts whose cut planes or booleans changed and need redrawing after the delete.
		/// </summary>
		List<TkPeca> ToBeRedrawn = new List<TkPeca>();

		/// <summary>
		/// One entry per assembly touched by deleted parts, kept for undo.
		/// </summary>
		List<AssemblyModifications> listAssembliesModifications = new List<AssemblyModifications>();

		#region Constructors

		/// <summary>
		/// Constructor privado para ser usado somente com os metodos estaticos
		/// </summary>
		/// <param name="vp">na verdade o viewport nem eh necessario, deixei aqui por via das duvidas</param>
		private ActionDeleteEntities(devDept.Eyeshot.Model vp) : base(vp)
		{
			// Kept so the viewport can be invalidated after delete, undo and redo.
			this.vp = vp;
		}

		/// <summary>
		/// Usado para EXECUTAR de fato o código
		/// </summary>
		/// <param name="vp">ViewPort onde estão os objetos para serem deletados</param>
		public static void Do(devDept.Eyeshot.Model vp)
		{
			// Nothing happens and no undo is registered when there is no valid selection.
			ActionDeleteEntities ade = new ActionDeleteEntities(vp);
            if (ade.GetSelectedTkObjects())
                ade.DoWork();
        }

        #endregion

        /// <summary>
        /// Nao sabia quem tinha que iniciar os passos... colocar o do assim dentro do construtor?
        /// cagou num metodo static, setei ele para private e criei o do na mão
        /// Fica assim pq é + fácil dar undo no DeleteEntities assim
        /// </summary>
        internal void DoWork()
        {
            //Limpa a barra de status e specialpoints, pois pode ter algum objeto que nao esta mais selecionado mas que aparece o specialpoint
            TkModel.Current.ViewPorts.LimpaSpecialPoints();

            //Deleta tudo o que esta selecionado no viewport
            DeleteAll();

            // Redraw runs after all deletions so fathers show the geometry without the removed
            // planes and booleans.
            RedrawPartsToBeRedrawn();

            // Forces the viewport to repaint with the deleted objects gone.
            vp.Invalidate();

            // Registered last, after the lists hold everything that was removed.
            UndoManager.AddUndoComm(this);
        }

        private void DeleteAll()
        {
            //Ordem importa
            DeletePlanosCorte();
            // Booleans come off their fathers before parts are deleted, while the fathers can
            // still be found through TkFather.
            DeleteBooleanParts();
            // Grids only join the batch list; the actual removal waits for the end.
            DeleteGrids();
            // Parts must run before bolts and welds, since this step adds the bolts and welds
            // attached to each part to their lists.
            DeletePecas();
            // Macros run after parts so macros whose main part was selected are found and deleted
            // with them.
            DeleteMacros();
            // Runs after DeletePecas, so bolts of deleted parts are included.
            DeleteBolts();
            DeleteSoldas();
            // Uses the list of assembly modifications; parts only reach it through
            // RegistraAssemblyModification.
            ModifyAssemblies();
            DeleteOthers();
            // Twins added by RegistraTwinBarra are removed here, keeping a pair from losing one
            // bar.
            DeleteTwins();

            // One batch delete for all gathered objects; skipped when nothing was gathered.
            if (ToBeDeleted.Count > 0)
            {
                TkModel.Current.TkObjects.Delete(ToBeDeleted);
                TkModel.Current.TkObjects.Erase(ToBeDeleted);
            }
        }

        /// <summary>
        /// The list is not cleared here, so a later Undo or ReDo redraws these parts again.
        /// </summary>
        private void RedrawPartsToBeRedrawn()
        {
            foreach (TkObject obj in ToBeRedrawn)
                obj.Redraw();
        }

        #region Undo and Redo

        /// <summary>
        /// Dá o undo nos objetos afetados pelo delete
        /// </summary>
        public void Undo()
        {
            //atencao a ordem da chamada deste undos
            UndoDeletePlanosCorte();
            // Undo follows the same order as DeleteAll: planes and booleans are restored onto
            // parts, then parts come back.
            UndoDeleteBooleanParts();
            // Parts and grids must be back in the model before macros, bolts and welds that refer
            // to them.
            UndoDeletePecasEGrids();
            // Macros are redone after their parts are in the model again.
            UndoDeleteMacros();
            UndoDeleteBolts();
            UndoDeleteSoldas();
            // Assemblies are restored after their parts have been reinserted.
            UndoModifyAssemblies();
            UndoDeleteOthers();
            UndoDeleteTwins();

            // Parts whose cut planes and booleans changed are redrawn again.
            RedrawPartsToBeRedrawn();
            // Repaints the viewport with the restored objects.
            vp.Invalidate();
        }

        /// <summary>
        /// Refaz o delete
        /// </summary>
        public void ReDo()
        {
            // Reruns the full delete on the current lists; macros found on the first run stay in
            // listSelectedMacros, and booleans use the refreshed list from the last Undo.
            DeleteAll();

            // Parts changed by the redone delete are redrawn.
            RedrawPartsToBeRedrawn();
            // Repaints the viewport after the redo.
            vp.Invalidate();
        }

        #endregion

        #region Complex Delete Part Functions

        /// <summary>
        /// Metodo que registra coisas que foram modificadas dentro dos assemblies por causa da remocao de parts
        /// </summary>
        /// <param name="peca">peça que esta sendo removida e esta atrelada a um assembly</param>
        private void RegistraAssemblyModification(TkPeca peca)
        {
            // A part that does not belong to an assembly gets no modification entry.
            TkAssembly tkAss = peca.Assembly.GetAssembly();

            if (tkAss != null)
            {
                // Parts of the same assembly are grouped into a single entry so the assembly is
                // handled once.
                AssemblyModifications am = FindAssemblyModification(tkAss);

                if (am == null)
                {
                    am = new AssemblyModifications();
                    am.Assembly = tkAss;
                    listAssembliesModifications.Add(am);
                }

                // The same part can be listed twice if this is called twice for it.
                am.listPecasToRemove.Add(peca);
            }
        }

        /// <summary>
        /// Caso insira esta parte eh importante manter a twin na listSelectedTwins, se nao vai ficar uma peça desemparelhada na twin que serve pra nada
        /// </summary>
        /// <param name="peca">peça que foi selecionada para ser deletada</param>
        private void RegistraTwinBarra(TkPeca peca)
        {
            // Only bars can belong to a twin; other parts are ignored.
            TkBarra barra = peca as TkBarra;

            if (barra != null)
            {
                // Each twin is added once, whichever of its bars was selected.
                TkBarraTwin twin = barra.TwinBarra;
                if (twin != null)
                {
                    //verificar se esta na lista primeiro
                    if (!listSelectedTwins.Contains(twin))
                        listSelectedTwins.Add(twin);
                }
            }
        }

        #endregion

        /// <summary>
        /// Verifica se alguma das TkObjects que estão no listSelectedTkObjects fazem parte de alguma macro
        /// </summary>
        /// <param name="tk">Objeto que se quer verificar se é parte de uma macro, se não ele pode deletar a macro inteira</param>
        /// <param name="macro">macro que contém este objeto</param>
        /// <returns>verdadeiro se a peça é uma parte da macro</returns>
        private bool PecaOuSimboloDeMacro(TkObject tk, out TkMacro macro)
        {
            // True when some macro holds this object.
            macro = TkMacro.WhichMacroContainsTkObj(tk);

            return macro != null;
        }

        /// <summary>
        /// deletar planos de corte the classe
        /// </summary>
        private void DeletePlanosCorte()
        {
            // Each plane is removed from its part by ID; the removed plane returned here is not
            // kept, as undo reapplies the selected plane itself.
            foreach (TkPlanoCorte plano in listSelectedPlanosCorte)
            {
                TkPeca peca = plano.peca;

                TkPlanoCorte removedPlano;
                peca.RemoveCutPlane(plano.Identificador.ID, out removedPlano);

                // The cut part must be redrawn to show it uncut.
                ToBeRedrawn.Add(peca);
            }
        }

        /// <summary>
        /// Deletar os booleanos ... vai deletar tudo e dps desfazer... vai ser "recortado" covardemente...
        /// </summary>
        private void DeleteBooleanParts()
        {
            // Booleans without a TkPeca father are skipped; undo later uses Status.Father to find
            // the father again.
            foreach (TkObject obj in listSelectedBooleanParts)
            {
                TkObject bool_p = obj.TkFather;

                TkPeca father;

                if (bool_p != null && (father = bool_p as TkPeca) != null)
                {
                    // Only the attachment is deleted; the boolean is not put in ToBeDeleted.
                    father.DelBoolean(obj.Identificador.ID);
                    ToBeRedrawn.Add(father);
                }
            }
        }

        /// <summary>
        /// Deleta as macros selecionadas e as que tem peça principal selecionada
        /// </summary>
        private void DeleteMacros()
        {
            //Pega todas as macros do modelo
            List<TkMacro> allMacros = TkModel.Current.TkObjects.GetListMacros();

            //verifica se em allMacros deixaram de fazer parte da listSelected alguma das Macros... só estamos interessados nas Macros principais
            //as Macros parciais não importam porque elas estarao dentro do listSelected, logo todas as peças delas estarão dentro
            foreach (TkMacro macro in allMacros)
            {
                // Macros already selected stay as they are; others are only added if their main
                // part is being deleted.
                if (!listSelectedMacros.Contains(macro))
                {
                    //caso a peça principal dela esteja selecionada, adicionamos a macro para ser deletada
                    if (MacroParteConteudo_e_estaNaLista(macro))
                        listSelectedMacros.Add(macro);
                }
            }

            //deleta as macros
            foreach (TkMacro macro in listSelectedMacros)
            {
                // Parts are unregistered from the macro before it leaves the model and the
                // drawing.
                macro.UndoMacro();
                macro.RemoveAndErase();
            }
        }

        /// <summary>
        /// deletar os grids
        /// </summary>
        private void DeleteGrids()
        {
            // Grids only join the batch list; removal happens at the end of DeleteAll.
            ToBeDeleted.AddRange(listSelectedTkGrids);
        }

        /// <summary>
        /// delatear os pecas.. os parafusos e soldas destas peças tb sao colocados para serem deletados
        /// </summary>
        private void DeletePecas()
        {
            // Bolts and welds of each part are added to their selections, with duplicates skipped,
            // so no bolt or weld is left pointing at a deleted part.
            foreach (TkPeca peca in listSelectedPecas)
            {
                //pega parafusos desta peça e coloca p/ deletar
                TkBoltGroup[] bolts = TkModel.Current.TkObjects.ParafusosDestaPeca(peca);
                // A part without bolts skips the inner loop.
                if (bolts.Length != 0)
                {
                    foreach (TkBoltGroup bolt in bolts)
                    {
                        //só adiciona se ele já não esta na lista p/ ser deletado
                        if (!listSelectedBolts.Contains(bolt))
                            listSelectedBolts.Add(bolt);
                    }
                }

                //pega soldas desta peça e coloca p/ deletar
                TkSolda[] soldas = TkModel.Current.Welds.WeldsFromPart(peca);
                // Each weld is listed once even if it joins two selected parts.
                foreach (TkSolda solda in soldas)
                {
                    if (!listSelectedSoldas.Contains(solda))
                        listSelectedSoldas.Add(solda);
                }

                //adiciona p/ deletar
                ToBeDeleted.Add(peca);
                RegistraAssemblyModification(peca);
            }
        }

        /// <summary>
        /// Deleta as soldas isoladas
        /// </summary>
        private void DeleteSoldas()
        {
            // Welds are removed one by one rather than through the batch delete.
            foreach (TkSolda solda in listSelectedSoldas)
            {
                solda.Remove();
            }
        }

        /// <summary>
        /// Deleta os bolt_group... 
        /// </summary>
        private void DeleteBolts()
        {
            // Includes bolts added by DeletePecas.
            ToBeDeleted.AddRange(listSelectedBolts);
        }

        /// <summary>
        /// Modificar os assemblies: explode os que perderam a peça principal, ou remove as peças deletadas dos demais
        /// </summary>
        private void ModifyAssemblies()
        {
            // An assembly that lost its main part is dissolved; otherwise only the deleted parts
            // leave it.
            foreach (AssemblyModifications am in listAssembliesModifications)
            {
                if (am.HasToExplode())
                {
                    //importante, se não tiver essa linha, quando a peça do assembly for deleta
                    //caso ela NÃO estiver presente no modelo, é lançado uma Exception... a peça
                    //não existe mais então todos os pais dela tb não existem mas o modelo  não sabe
                    //disso!
                    TkObject tkObj = am.Assembly.GetMainPart();
                    if (tkObj != null)
                    {
                        // Setting AssemblyID to 0 detaches each remaining part from the assembly
                        // before the assembly itself is removed.
                        tkObj.Assembly.AssemblyID = 0;

                        List<TkObject> parts = am.Assembly.PartsCollection.GetSecondaryParts();
                        foreach (TkObject obj in parts)
                            obj.Assembly.AssemblyID = 0;

                        // Only marked exploded when a main part was found, which is what
                        // UndoModifyAssemblies checks.
                        am.WasExploded = true;
                    }
                    // Removes the assembly object from the model whether or not a main part was
                    // found.
                    TkModel.Current.TkObjects.DelTkObjectFromModel(am.Assembly, false);
                }
                else
                {
                    // The assembly keeps its main part and loses only the parts that were deleted.
                    foreach (TkPeca p in am.listPecasToRemove)
                        am.Assembly.PartsCollection.RemovePart(p);
                }
            }
        }

        /// <summary>
        /// Deletar todos os outros objetos selecionados, perigoso!
        /// </summary>
        private void DeleteOthers()
        {
            // Other objects are removed straight away instead of joining the batch list.
            TkModel.Current.TkObjects.Delete(listSelectedOthers);
            TkModel.Current.TkObjects.Erase(listSelectedOthers);
        }

        /// <summary>
        /// Deleta as twins
        /// </summary>
        private void DeleteTwins()
        {
            // Includes twins added from their selected bars.
            ToBeDeleted.AddRange(listSelectedTwins);
        }

        #region Undos

        /// <summary>
        /// Devolver os planos de corte!
        /// </summary>
        private void UndoDeletePlanosCorte()
        {
            // A plane whose part is null is skipped on undo.
            foreach (TkPlanoCorte plano in listSelectedPlanosCorte)
            {
                TkPeca peca = plano.peca;

                if (peca != null)
                    peca.CutByPlane(plano);
            }
        }

        /// <summary>
        /// Devolver os booleanos no devido lugar... cruz credo que merda ein...
        /// </summary>
        private void UndoDeleteBooleanParts()
        {
            List<TkObject> boolParts = new List<TkObject>();

            foreach (TkObject obj in listSelectedBooleanParts)
            {
                // The father is found by the ID stored in Status.Father, since the boolean is no
                // longer attached.
                TkObject father = TkModel.Current.TkObjects.FindID(obj.Status.Father);

                TkPeca fatherPeca;

                if (father != null && (fatherPeca = father as TkPeca) != null)
                {
                    TkObject sbtr;
                    // The returned subtraction is kept when non-null; a null result drops that
                    // boolean from later redo.
                    fatherPeca.AddBoolean(obj, out sbtr);

                    if (sbtr != null)
                        boolParts.Add(sbtr);
                }
            }

            // Replaced with the reattached objects so ReDo deletes the ones now attached.
            listSelectedBooleanParts = boolParts;
        }

        /// <summary>
        /// bom... reinserir a macro essa nao fodeu nao... o problema de redesenhar ela eh que ela usa as specialMesh e tals, como ela ta foda kkkk. entao arrumado
        /// </summary>
        private void UndoDeleteMacros()
        {
            //Refaz a macro dentro do model e no desenho
            foreach (TkMacro macro in listSelectedMacros)
            {
                // The macro is redone before it is reinserted and drawn, the reverse of
                // DeleteMacros.
                macro.RedoMacro();
                macro.InsertAndDraw();
            }
        }

        /// <summary>
        /// Isso aqui ta lindo, so precisa de redraw geral depois dessa chamada...
        /// </summary>
        private void UndoDeletePecasEGrids()
        {
            // Parts and grids are added first and drawn together afterwards.
            TkModel.Current.TkObjects.Add(listSelectedPecas);
            TkModel.Current.TkObjects.Add(listSelectedTkGrids);

            List<TkObject> tkObjs = new List<TkObject>();
            tkObjs.AddRange(listSelectedPecas);
            tkObjs.AddRange(listSelectedTkGrids);

            // Draws parts and grids in one call.
            TsDraw.DrawListTkObject(TkModel.Current, tkObjs);
        }

        /// <summary>
        /// Reinsere e redesenha os parafusos deletados
        /// </summary>
        private void UndoDeleteBolts()
        {
            // Bolts go back into the model and are then drawn.
            TkModel.Current.TkObjects.Add(listSelectedBolts);

            List<TkObject> tkObjs = new List<TkObject>();
            tkObjs.AddRange(listSelectedBolts);

            TsDraw.DrawListTkObject(TkModel.Current, tkObjs);
        }

        /// <summary>
        /// desfaz implementacao das soldas isoladas que foram deletadas
        /// </summary>
        private void UndoDeleteSoldas()
        {
            // Welds go back into the weld collection, then are redrawn in this viewport.
            TkModel.Current.Welds.Add(listSelectedSoldas);

            Welding.Redraw(vp, listSelectedSoldas);
        }

        /// <summary>
        /// Se os assemblies foram explodidos, cria outro e dane-se, se as pecas foram removidas, apenas readiciona assim no mundo das coisas dentro deles
        /// </summary>
        private void UndoModifyAssemblies()
        {
            // Exploded assemblies are rebuilt; the others only get their removed parts back.
            foreach (AssemblyModifications am in listAssembliesModifications)
            {
                if (am.WasExploded)
                    am.Assembly.UnExplode();
                else
                {
                    // Parts are re-added as a batch into the assembly they left.
                    TkObject[] parts = am.listPecasToRemove.ToArray();
                    am.Assembly.PartsCollection.AddPecas(parts);
                }
            }
        }

        /// <summary>
        /// Voltar o que restou...
        /// </summary>
        private void UndoDeleteOthers()
        {
            // Other objects are added and drawn again.
            TkModel.Current.TkObjects.Add(listSelectedOthers);
            TkModel.Current.TkObjects.Draw(listSelectedOthers);
        }

        /// <summary>
        /// Voltando...
        /// </summary>
        private void UndoDeleteTwins()
        {
            // Twins are only added back, not drawn here.
            TkModel.Current.TkObjects.Add(listSelectedTwins);
        }

        #endregion

        #region Private Aux Classes

        /// <summary>
        /// Classe auxiliar para rastrear quando os assemblies são apagados dentro do delete, aparentemente esta modificação
        /// nao tem como ser Feita antes... pelo menos é mais facil assim
        /// </summary>
        private class AssemblyModifications
        {
            /// <summary>
            /// The assembly whose parts are being deleted.
            /// </summary>
            public TkAssembly Assembly;

            /// <summary>
            /// True when any removed part is the assembly's main part, so it must be dissolved.
            /// </summary>
            public bool HasToExplode()
            {
                foreach (TkPeca peca in listPecasToRemove)
                {
                    if (peca.Identificador.ID == Assembly.PartsCollection.MainPartID)
                        return true;
                }
                return false;
            }

            /// <summary>
            /// Parts of this assembly removed by the delete.
            /// </summary>
            public List<TkPeca> listPecasToRemove = new List<TkPeca>();
            /// <summary>
            /// Set only when the main part was found and the parts were detached.
            /// </summary>
            public bool WasExploded = false;
        }

        #endregion

        #region Private Aux Functions

        /// <summary>
        /// Encontra a modificacao feita no assembly especificado
        /// </summary>
        /// <param name="tkAss">assembly que foi modificado</param>
        /// <returns></returns>
        private AssemblyModifications FindAssemblyModification(TkAssembly tkAss)
        {
            // Compared by reference; the same assembly object maps to one entry.
            foreach (AssemblyModifications am in listAssembliesModifications)
            {
                if (am.Assembly == tkAss)
                    return am;
            }
            return null;
        }

        /// <summary>
        /// Verifica se alguma peça da listSelected é a peça principal da Macro, caso seja ela deve ser apagada tbM!
        /// </summary>
        /// <param name="macro">macro que se quer verificar se contém algo na listSelected</param>
        /// <returns></returns>
        private bool MacroParteConteudo_e_estaNaLista(TkMacro macro)
        {
            // True as soon as one selected part is the macro's main part.
            foreach (TkPeca peca in listSelectedPecas)
            {
                if (macro.IsMainPart(peca.Identificador.ID))
                    return true;
            }

            return false;
        }

        #endregion
    }
}
