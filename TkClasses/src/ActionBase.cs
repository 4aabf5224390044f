/*
 * Sorts the entities currently selected in the Eyeshot model into typed lists that subclasses read
 * after calling GetSelectedTkObjects. Each call rebuilds every list from scratch, then classifies
 * each selected entity by its EntityData, or by the entity itself for cSpecialPoint, and the first
 * matching branch wins. Selecting a TkPeca also pulls in its assembly, its twin bar and its welds.
 * Last, cut planes and boolean parts are dropped when they have no parent piece or when that piece
 * is already in the selection.
 */
using devDept.Eyeshot.Entities;
using System.Collections.Generic;
using System.Linq;
using TsDraft;

namespace TkClasses
{
    public class ActionBase
    {
        /// <summary>
        /// Model whose Entities are scanned; set once by the constructor and never replaced here.
        /// </summary>
        protected devDept.Eyeshot.Model vp;
        protected List<TkSolda> listSelectedSoldas;
        protected List<TkPlanoCorte> listSelectedPlanosCorte;
        protected List<TkObject> listSelectedBooleanParts;
        protected List<TkMacro> listSelectedMacros;
        protected List<TkGrid> listSelectedTkGrids;
        protected List<TkPeca> listSelectedPecas;
        protected List<TkBoltGroup> listSelectedBolts;
        protected List<TkObject> listSelectedOthers;
        protected List<TkBarraTwin> listSelectedTwins;
        protected List<TkAssembly> listSelectedAssemblies;
        protected List<cSpecialPoint> listSelectedSpecialPoints;
        /// <summary>
        /// Pieces found inside a macro, kept apart from listSelectedPecas so they are not treated
        /// as loose pieces.
        /// </summary>
        protected List<TkObject> listPecasDeMacros;

        protected ActionBase(devDept.Eyeshot.Model vp) { this.vp = vp; }

        /// <summary>
        /// Returns true when at least one selected entity carries TkObject or TkSolda data or is a
        /// cSpecialPoint. The lists are reset even when it returns false, so callers can still read
        /// them as empty.
        /// </summary>
        protected bool GetSelectedTkObjects() //seleciona todos os objetos selecionados no grafico
        {
            bool selecOk = false;
            listSelectedSoldas = new List<TkSolda>();
            listSelectedPlanosCorte = new List<TkPlanoCorte>();
            listSelectedBooleanParts = new List<TkObject>();
            listSelectedMacros = new List<TkMacro>();
            listSelectedTkGrids = new List<TkGrid>();
            listSelectedPecas = new List<TkPeca>();
            listSelectedBolts = new List<TkBoltGroup>();
            listSelectedOthers = new List<TkObject>();
            listSelectedTwins = new List<TkBarraTwin>();
            listSelectedAssemblies = new List<TkAssembly>();
            listSelectedSpecialPoints = new List<cSpecialPoint>();
            listPecasDeMacros = new List<TkObject>();

            foreach (Entity entity in vp.Entities)
            {
                if (entity.Selected)
                {
                    // Branch order matters: cut planes are tested before boolean parts, and macro
                    // membership before grid, bolt and piece. A TkPeca inside a macro therefore
                    // lands in listPecasDeMacros, not listSelectedPecas, and brings no welds or
                    // assembly with it.
                    if (entity.EntityData is TkObject tk)
                    {
                        selecOk = true;
                        if (tk is TkPlanoCorte cutbox)
                        {
                            listSelectedPlanosCorte.Add(cutbox);
                        }
                        else if (tk.Status.IsBooleanPart)
                        {
                            listSelectedBooleanParts.Add(tk);
                        }
                        else if (PecaOuSimboloDeMacro(tk, out TkMacro macro))
                        {
                            if (!listSelectedMacros.Contains(macro)) listSelectedMacros.Add(macro);
                            if (!listPecasDeMacros.Contains(tk)) listPecasDeMacros.Add(tk);
                        }
                        else if (tk is TkGrid grid)
                        {
                            // A locked grid is also deselected in the model as a side effect, so
                            // it is neither listed nor left highlighted.
                            if (grid.Grid.Locked) entity.Selected = false;
                            else if (!listSelectedTkGrids.Contains(grid)) listSelectedTkGrids.Add(grid);
                        }
                        else if (tk is TkBoltGroup bolts)
                        {
                            if (!listSelectedBolts.Contains(bolts)) listSelectedBolts.Add(bolts);
                        }
                        else if (tk is TkPeca peca)
                        {
                            // The Registra calls run only the first time a piece is added, so each
                            // piece's assembly, twin and welds are looked up once.
                            if (!listSelectedPecas.Contains(peca))
                            {
                                listSelectedPecas.Add(peca);
                                RegistraPecaAssembly(peca);
                                RegistraPecaTwinBarra(peca);
                                RegistraPecaSoldas(peca);
                            }
                        }
                        else
                        {
                            if (!listSelectedOthers.Contains(tk)) listSelectedOthers.Add(tk);
                        }
                    }
                    else if (entity.EntityData is TkSolda solda)
                    {
                        selecOk = true;
                        if (!listSelectedSoldas.Contains(solda)) listSelectedSoldas.Add(solda);
                    }
                    else if (entity is cSpecialPoint spec)
                    {
                        // Special points are not checked for duplicates, unlike the other lists.
                        listSelectedSpecialPoints.Add(spec);
                        selecOk = true;
                    }
                }
            }

            // Both clean-ups must run after the whole loop, because a piece that comes later in
            // the entity order can still cause an earlier cut plane or boolean part to be removed.
            LimpaPlanosCorte();
            LimpaBooleanParts();
            return selecOk;
        }

        bool PecaOuSimboloDeMacro (TkObject tk, out TkMacro macro)
        {
            // The out macro is whatever WhichMacroContainsTkObj returns, and the method reports
            // true only when that is non-null.
            macro = TkMacro.WhichMacroContainsTkObj(tk);
            return macro != null;
        }

        void RegistraPecaAssembly (TkPeca peca)
        {
            TkAssembly asse = peca.Assembly.GetAssembly();
            // A piece with no assembly (null) is skipped, and one assembly shared by several
            // pieces is listed once.
            if (asse != null && !listSelectedAssemblies.Contains(asse)) listSelectedAssemblies.Add(asse);
        }

        void RegistraPecaSoldas(TkPeca peca)
        {
            // Welds of the piece are merged with any welds selected directly, without duplicates.
            TkSolda[] weld = peca.GetWelds();
            foreach (TkSolda s in weld)
            {
                if (!listSelectedSoldas.Contains(s)) listSelectedSoldas.Add(s);
            }
        }

        void RegistraPecaTwinBarra(TkPeca peca)
        {
            // Only TkBarra pieces can contribute a twin, and a null TwinBarra is ignored.
            if (peca is TkBarra barra)
            {
                TkBarraTwin twin = barra.TwinBarra;
                if (twin != null && !listSelectedTwins.Contains(twin)) listSelectedTwins.Add(twin);
            }
        }

        void LimpaPlanosCorte()
        {
            // Walks backwards so that RemoveAt does not shift the indexes still to be visited.
            for (int i = listSelectedPlanosCorte.Count - 1; i > -1; i--)
            {
                TkPlanoCorte planoCorte = listSelectedPlanosCorte[i];
                TkPeca pai = planoCorte.peca;
                // Example: a cut plane whose piece is also selected is removed, because the piece
                // already stands for it; a plane with a null piece is removed too. It is kept only
                // when its piece exists and is not selected.
                if (pai == null || listSelectedPecas.Contains(pai))
                {
                    listSelectedPlanosCorte.RemoveAt(i);
                }
            }
        }

        void LimpaBooleanParts()
        {
            for (int i = listSelectedBooleanParts.Count - 1; i > -1; i--)
            {
                TkObject bp = listSelectedBooleanParts[i];
                TkObject pai = bp.TkFather;
                // Same rule as for cut planes, using TkFather as the parent of the boolean part.
                if (pai == null || listSelectedPecas.Contains(pai)) listSelectedBooleanParts.RemoveAt(i);
            }
        }

    }
}
