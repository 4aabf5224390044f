    /*
     * Hosts a model viewport that converts points between view and model coordinates according to
     * the view type. It restricts selection by the selection filter and by active clip planes.
     * Mouse, key, copy, move and delete actions are forwarded to event and command classes. The
     * view type (AllModel3D, Plano3D or Plano2D) decides whether points are kept as they are,
     * projected onto the view plane, or treated as plane-local. Static properties hold the main
     * form and the current viewport for code shared across viewports.
     */
    using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using System.Windows.Forms;
using System.Drawing;
using DorviNia;
using TsDraft;

namespace TkClasses
{
    //
    // Implements a viewport on the TkObjectsModel
    // Override Tk... methods in specific classes
    //
    public partial class TkViewPort : TkViewPortBase
    {


        /// <summary>
        /// Shared by all viewports and assigned by outside code.
        /// </summary>
        public static Form FormPrincipal { get; set; } = null;

        public static TkViewPort CurrentTkViewPort { get; set; } = null;



        /// <summary>
        /// Stays null until it is set with a non-empty list.
        /// </summary>
        protected List<TkObject> filtredListObjects = null;

        public TkViewPort_Select Selection = null;



        public TkViewPort() : base()
        {
            // Status is updated before Selection and Snap are created.
            AtualizaStatus();
            Selection = new TkViewPort_Select(this);
            Snap = new TkSnapPointClass(this);
        }


        //
        // Ajustes de ponto quando do inserir directo em 3D
        //
        public Point3D AjustaPonto(Point3D p)
        {
            // In the full 3D model view points pass through unchanged. In plane views they are
            // projected onto the view plane and returned as 3D points lying on it.
            if (View.TipoView == TkView.eTipoView.AllModel3D)
                return p;
            else
                return View.PlanoView.PointAt(View.PlanoView.Project(p));
        }

        public void AjustaLinearPath(LinearPath lp)
        {
            // Only plane 3D views flatten the path; every vertex is replaced by its projection
            // onto the view plane.
            if (View.TipoView == TkView.eTipoView.Plano3D)
            {
                Plane plano = View.PlanoView;
                Point3D[] ps = lp.Vertices;
                List<Point3D> points = new List<Point3D>();
                foreach (Point3D po in ps)
                    points.Add(plano.PointAt(plano.Project(po)));

                lp.Vertices = points.ToArray();
            }
        }



        protected override ContextMenuStrip CreateContextMenu(TkObject tk)
        {
            return TkClasses.ContextMenu.CriaMenu(tk, this);
        }


        protected override void ClearSelection()
        {
            TkModel.Current.ViewPorts.ClearSelecao();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // Base handling runs first, and right double-clicks stop there.
            base.OnMouseDoubleClick(e);

                if (e.Button == MouseButtons.Right)
                    return;

            TkViewPort_Events.DoubleClick(this, e);
        }


        //
        // Devera ser chamado pelo menu
        //
        protected override void DeleteSelecionados()
        {
            ActionDeleteEntities.Do(this);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The event handler sees the key before the base viewport does.
            TkViewPort_Events.OnKeyDown(this, e);
            base.OnKeyDown(e);
        }

        //
        // So tratados como Propriedade quando FiltredListObjects == null
        //
        public List<TkObject> FiltredListObjects
        {
            get
            { return filtredListObjects; }

            set
            {
                // Null or empty lists are ignored, so the previous filtered list stays in place
                // and this setter cannot reset it to null.
                if (value != null)
                    if (value.Count > 0)
                    {
                        filtredListObjects = value;
                    }
            }
        }


        public void CloseView()
        {
            model.ViewPorts.DelView(this);
        }

        //
        // Altera o plano de trabalho para coincidir com acam view
        //
        public void SetPlanoView3D(Plane plano)
        {

            // In a plane 3D view the work plane follows the view plane.
            View.TipoView = TkView.eTipoView.Plano3D;
            View.SetNewPlanoView(plano);
            View.PlanoTrabalho.ChangePlaneTo(plano, this);
        }


        public void SetPlanoView2D(Plane plano)
        {
            View.TipoView = TkView.eTipoView.Plano2D;
            View.SetNewPlanoView(plano);
            // In a 2D view the work plane is XY, because view coordinates are plane-local, as
            // ViewTo3D maps them with PointAt.
            View.PlanoTrabalho.ChangePlaneTo(Plane.XY, this);

        }

        private Plane[] GetCurrentClipPlanes()
        {
            List<Plane> planes = new List<Plane>();
            // The six clip slots are read in order. Only active ones go into the result, as
            // clones, so callers can change them without affecting the viewport.
            ClippingPlane[] clips = new ClippingPlane[] { ClippingPlane1, ClippingPlane2, ClippingPlane3, ClippingPlane4, ClippingPlane5, ClippingPlane6 };
            for (int i = 0; i < clips.Length; i++)
            {
                if (clips[i].Active)
                    planes.Add((Plane)clips[i].Plane.Clone());
            }
            return planes.ToArray();
        }

        //
        // Devolver true se a entidade for cortada pelo plano clip
        //
        private bool IsHiddenByClipPlane(Plane clip, Entity ent)
        {
            // Vertices are gathered only for meshes, lines, points, composite curves and text.
            // Other entity types are never treated as hidden.
            Point3D[] vertices = null;
            if (ent is Mesh)
            {
                vertices = (ent as Mesh).Vertices;
            }
            else if (ent is Line)
            {
                Line l = ent as Line;
                vertices = new Point3D[] { l.StartPoint, l.EndPoint };
            }
            else if (ent is devDept.Eyeshot.Entities.Point)
            {
                devDept.Eyeshot.Entities.Point p = ent as devDept.Eyeshot.Entities.Point;
                vertices = new Point3D[] { p.Position };
            }
            else if (ent is CompositeCurve)
            {
                vertices = (ent as CompositeCurve).Vertices;
            }
            else if (ent is Text)
            {
                Text t = ent as Text;
                vertices = new Point3D[] { t.InsertionPoint };
            }

            if (vertices != null)
            {
                foreach (Point3D p in vertices)
                {
                    // One vertex on the negative side of the plane keeps the entity visible. The
                    // entity counts as hidden only when all its vertices lie at zero or positive
                    // distance.
                    if (p.DistanceTo(clip) < 0)
                        return false;
                }
                return true;
            }
            else
                return false;
        }

        //
        // altera a propriedade selecionado do ents parameter
        // filtrando para caso de estar seleccionado o objeto no model
        // 
        protected override void SelectListEntities(int[] ents, bool selected)
        {
            // clip planes
            Plane[] clipPlanes = GetCurrentClipPlanes();

            for (int i = 0; i < ents.Length; i++)
            {
                var ent = Entities[ents[i]];
                if (FiltroSelecao.FiltroOk(ent))
                {
                    if (clipPlanes.Length > 0)
                    {
                        // The loop stops at the first plane that hides the entity. Hidden entities
                        // keep their previous selection state.
                        bool hidden = false;
                        int j = 0;
                        while (j < clipPlanes.Length && !hidden)
                        {
                            hidden = IsHiddenByClipPlane(clipPlanes[j], ent);
                            j++;
                        }
                        if (!hidden)
                            ent.Selected = selected;
                    }
                    else
                        ent.Selected = selected;
                }
            }

            // points de referencia
            for (int i = listSpecialPoints.Count - 1; i > -1; i--)
            {
                // Unselected special reference points are removed from both the entities and the
                // list. Walking backwards keeps the remaining indices valid.
                TsDraft.cSpecialPoint sp = listSpecialPoints[i];
                if (!sp.Selected)
                {
                    Entities.Remove(sp);
                    listSpecialPoints.Remove(sp);
                }
            }


            if (selected)
            {
                List<TkObject> objs = Selection.GetSelecionados();
                // Complementary info is shown only for fewer than 2000 selected objects: 1999 get
                // it, 2000 do not.
                if (objs.Count < 2000)
                    foreach (TkObject ob in objs)
                        TkCommand_ShowInfoComplementar.Do(this, ob);
            }
        }



        //
        // Select using MouseMove
        //
        public override void SelectByPick(Entity ent, bool selecionar, TsDraft.TipoSelecaoEnum tipo)
        {
            // Auto-save is checked before each pick selection.
            Model.AutoSave.CheckAutoSave();
            TkViewPort_Events.SelectByPick(this, ent, selecionar, tipo);
            AtualizaStatus();
        }

        //
        // Select by ListBox on GroupForm
        //
        public override void SelectTkObject(TkObject TkObj, bool selecionar = true)
        {
            foreach (var ent in Entities)
            {
                // Grouping takes precedence. With assembly selection on and an assembly ID above
                // zero, the whole assembly is selected; otherwise, with component selection on and
                // a component above zero, the whole component is selected; otherwise only entities
                // whose data is this object.
                if (Model.SelecAssembly && TkObj.Assembly.AssemblyID > 0)
                {
                    if (ent.EntityData is TkObject)
                    {
                        TkObject ob = ent.EntityData as TkObject;
                        if (ob.Assembly.AssemblyID == TkObj.Assembly.AssemblyID)
                            ent.Selected = selecionar;
                    }
                }
                else if (Model.SelecComponent && TkObj.Status.Componente > 0)
                {
                    if (ent.EntityData is TkObject)
                    {
                        TkObject ob = ent.EntityData as TkObject;
                        if (ob.Status.Componente == TkObj.Status.Componente)
                            ent.Selected = selecionar;
                    }
                }
                else
                {
                    if (ent.EntityData == TkObj)
                        ent.Selected = selecionar;
                }
            }

            Invalidate();
        }

        public override void DoTkQuickCopy()
        {
            TkCommand_DoQuickCopyMove.DoCopy(this);
        }

        public override void DoTkCopy()
        {
            FrmCopy frm = new FrmCopy(this);
            frm.Show();
        }

        public override void DoTkMove()
        {
            FrmMove frm = new FrmMove(this);
            frm.Show();
        }

        public override void DoTkQuickMove()
        {
            TkCommand_DoQuickCopyMove.DoMove(this);
        }



        internal bool ViewIsEmpty()
        {
            foreach (Entity ent in Entities)
            {
                // Entities without a TkObject as data, such as clip cones, do not count.
                if (ent.EntityData is TkObject)
                    return false;
            }

            return true;
        }


        // para passar da viewport  p para o 3D
        public Point3D ViewTo3D(Point3D p)
        {
            // AllModel3D returns a clone of p. Plano3D drops the component along the plane normal.
            // Plano2D reads p as plane-local coordinates and maps them into model space. Any other
            // view type gives null.
            switch (View.TipoView)
            {
                case TkView.eTipoView.AllModel3D:
                    return (Point3D)((Point2D)p).Clone();

                case TkView.eTipoView.Plano3D:
                    {
                        Point2D point = View.PlanoView.Project(p);
                        return View.PlanoView.PointAt(new Point3D(point.X, point.Y, 0));
                    }
                case TkView.eTipoView.Plano2D:
                    return View.PlanoView.PointAt(p);

                default:
                    return null;
            }
        }

        public Point3D View2DPoint(Point3D p)
        {
            switch (View.TipoView)
            {
                case TkView.eTipoView.AllModel3D:
                    return (Point3D)((Point2D)p).Clone();

                // In a 2D view p is already plane-local, so only its Z is reset to 0.
                case TkView.eTipoView.Plano2D:
                    return new Point3D((p as Point2D).X, (p as Point2D).Y, 0);

                case TkView.eTipoView.Plano3D:
                    {
                        // The point is projected into plane-local X and Y with Z set to 0, the
                        // reverse of ViewTo3D's Plano2D case.
                        Point2D point = View.PlanoView.Project(p);
                        return new Point3D(point.X, point.Y, 0);
                    }
                default:
                    return null;
            }
        }


    }
}
