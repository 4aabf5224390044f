using System.Collections.Generic;
using DorviNia;
using TsDraft;
using WeldeTia;

namespace TkClasses
{
    /// <summary>
    /// Changes that reach across the model: a profile edited in the profile table, and moves of
    /// special points (with their undo).
    /// </summary>
    public class TkModelModify
    {
        private TkModel model;

        public TkModelModify(TkModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Puts the edited profile in the table in place of the one with the same name, and
        /// rebuilds every member that uses it.
        /// </summary>
        public void UpdateTkBitolaInModel(TkBitola bit)
        {
            if (bit == null) return;

            model.Tabelas.TabelaPerfis.Add(bit);

            List<TkBarra> barras = ListBarrasUsamBit(bit.Bitola);
            foreach (TkBarra barra in barras)
                barra.SetBitola(bit);

            model.TkObjects.Redraw(barras);
        }

        /// <summary>
        /// Members whose profile has the given name (compared as the table does, ignoring case).
        /// </summary>
        public List<TkBarra> ListBarrasUsamBit(string nomeBitola)
        {
            List<TkBarra> list = new List<TkBarra>();
            foreach (TkObject tk in model.TkObjects.GetListTkObject)
            {
                TkBarra barra = tk as TkBarra;
                if (barra != null && string.Compare(barra.Bitola, nomeBitola, true) == 0)
                    list.Add(barra);
            }
            return list;
        }

        /// <summary>
        /// Moves the parts' points that the special points mark by (dx, dy, dz), and the special
        /// points with them, so that a later move (the undo) finds them at their new place.
        /// </summary>
        public void MoveSpecialPoints(TkViewPort vp, List<cSpecialPoint> list, double dx, double dy, double dz)
        {
            ActionMoveSpecialPoint action = new ActionMoveSpecialPoint(list);
            action.DoWork(new TkMove(dx, dy, dz));

            foreach (cSpecialPoint sp in list)
                sp.Translate(dx, dy, dz);

            vp.Invalidate();
        }
    }
}
