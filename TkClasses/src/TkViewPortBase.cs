using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;

namespace TkClasses
{
    /// <summary>
    /// Base of TkViewPort: ties the drafting viewport to the current TkModel and its TkView, and
    /// declares the TkClasses-aware members that TkViewPort overrides.
    /// </summary>
    public class TkViewPortBase : TsDraft.TsDraft
    {
        // nomes dos tipos de linha registrados em cada viewport
        public static string LineTypeGridLine = "TkGridLine";
        public static string LineTypeEixoBarra = "TkEixoBarra";

        protected TkModel model = null;

        private TkView view = null;

        /// <summary>
        /// A viewport belongs to the model that is current when it is created (TkModel.Current),
        /// and registers itself in that model's viewports; the first one is the main viewport.
        /// </summary>
        public TkViewPortBase() : base()
        {
            model = TkModel.Current;
            view = new TkView();
            if (model != null)
                model.ViewPorts.AddView(this);
            TamTexto = view.TamTexto;

            LineTypes.AddOrReplace(new LinePattern(LineTypeGridLine, new float[] { 40f, -10f, 5f, -10f }));
            LineTypes.AddOrReplace(new LinePattern(LineTypeEixoBarra, new float[] { 20f, -10f }));
        }

        public TkModel Model
        {
            get { return model; }
        }

        public TkView View
        {
            get { return view; }
        }

        /// <summary>
        /// Only the 2D plane view draws in plane coordinates; the others draw in world coordinates.
        /// </summary>
        public bool Is3D
        {
            get { return view.TipoView != TkView.eTipoView.Plano2D; }
        }

        /// <summary>
        /// The view plane where a plane view is on; in the whole model 3D, the work plane.
        /// </summary>
        public override devDept.Geometry.Plane Plano
        {
            get { return view.TipoView != TkView.eTipoView.AllModel3D ? view.PlanoView : base.Plano; }
        }

        public double TamTexto { get; set; }

        #region Redefinidas em TkViewPort

        protected virtual ContextMenuStrip CreateContextMenu(TkObject tk)
        {
            return null;
        }

        public virtual void SelectTkObject(TkObject TkObj, bool selecionar = true)
        {
        }

        public virtual void DoTkQuickCopy() { }

        public virtual void DoTkCopy() { }

        public virtual void DoTkMove() { }

        public virtual void DoTkQuickMove() { }

        #endregion

        // o menu de contexto só abre quando o clique direito não cancelou um comando
        private bool menuPermitido = false;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            menuPermitido = e.Button == MouseButtons.Right && !AguardandoPonto && SelectSingleEntity == null;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button != MouseButtons.Right || !menuPermitido)
                return;
            menuPermitido = false;

            int index = GetEntityUnderMouseCursor(e.Location, true);
            if (index < 0 || index >= Entities.Count)
                return;

            Entity ent = Entities[index];
            ContextMenuStrip menu = null;
            if (ent.EntityData is TkObject)
            {
                TkObject tk = (TkObject)ent.EntityData;
                // The clicked object joins the selection, so the menu acts on it too.
                if (!ent.Selected)
                    SelectTkObject(tk, true);
                menu = CreateContextMenu(tk);
            }
            else if (ent.EntityData is TkSolda)
                menu = ContextMenuSoldas.CriaMenu((TkSolda)ent.EntityData, this);

            if (menu != null)
                menu.Show(this, e.Location);
        }
    }
}
