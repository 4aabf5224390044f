using System;
using System.Windows.Forms;
using devDept.Geometry;
using DorviNia;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Copies or moves the selection by mirroring it across the plane that holds the line from
    /// start to end point (work plane coordinates) and the normal of the work plane.
    /// </summary>
    public partial class FrmCopyMoveMirror : Form
    {
        public enum ActionEnum { copy, move }

        readonly TkViewPort vp;
        readonly ActionEnum action;

        public FrmCopyMoveMirror(TkViewPort vp, ActionEnum action)
        {
            this.vp = vp;
            this.action = action;
            InitializeComponent();
            this.Text = cLanguage.GetString(action == ActionEnum.copy ? "CopyMirror" : "MoveMirror");
            TsTopMostForms.RegisterForm(this);
        }

        /// <summary>
        /// Mirrors the current selection; false when the two points give no plane.
        /// </summary>
        private bool Espelha()
        {
            PlanoTrabalho pt = vp.View.PlanoTrabalho;
            Point3D p1 = pt.FromPlaneToWorld(new Point3D(tbX1.Number, tbY1.Number, tbZ1.Number));
            Point3D p2 = pt.FromPlaneToWorld(new Point3D(tbX2.Number, tbY2.Number, tbZ2.Number));
            Plane plano = new Plane(p1, new Vector3D(p1, p2), pt.AxisZ);
            if (!plano.IsValid())
            {
                TsShowDialog.Message(cLanguage.GetString("InvalidPlane"));
                return false;
            }
            if (action == ActionEnum.copy)
                ActionCopyEntities.Do(vp, new TkCopy(plano));
            else
                ActionMoveEntities.Do(vp, new TkMove(plano));
            vp.Invalidate();
            return true;
        }

        private void btPick_Click(object sender, EventArgs e)
        {
            // The selection is kept: it is what will be mirrored.
            vp.ClearAllPreviousCommandData(false);
            vp.gettingLine = true;
            vp.GetLineFunc = new TsDraft.DelegateGetLine(LinhaDefinida);
            vp.HelpToUser = cLanguage.GetString("PointDefLin");
        }

        private void LinhaDefinida(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            ClearCommands = true;
            p1 = vp.View.PlanoTrabalho.FromWorldToPlane(vp.ViewTo3D(p1));
            p2 = vp.View.PlanoTrabalho.FromWorldToPlane(vp.ViewTo3D(p2));
            tbX1.Number = p1.X; tbY1.Number = p1.Y; tbZ1.Number = p1.Z;
            tbX2.Number = p2.X; tbY2.Number = p2.Y; tbZ2.Number = p2.Z;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            if (Espelha()) Close();
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
