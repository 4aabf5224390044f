using System;
using System.Windows.Forms;
using devDept.Geometry;
using DorviNia;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Copies or moves the selection by a rotation in degrees about an axis through an origin,
    /// both given in work plane coordinates. A copy n is turned n times the angle.
    /// </summary>
    public partial class FrmCopyMoveRotate : Form
    {
        public enum ActionEnum { copy, move }

        readonly TkViewPort vp;
        readonly ActionEnum action;

        public FrmCopyMoveRotate(TkViewPort vp, ActionEnum action)
        {
            this.vp = vp;
            this.action = action;
            InitializeComponent();
            // Only a copy has a number of copies.
            lbQuant.Visible = tbQuant.Visible = action == ActionEnum.copy;
            this.Text = cLanguage.GetString(action == ActionEnum.copy ? "FrmCopiar" : "Mover") + " - " + cLanguage.GetString("FrmRotacao");
            TsTopMostForms.RegisterForm(this);
        }

        /// <summary>
        /// Rotates the current selection; false when the axis is a null vector.
        /// </summary>
        private bool Roda()
        {
            double vx = tbVx.Number, vy = tbVy.Number, vz = tbVz.Number;
            if (vx == 0 && vy == 0 && vz == 0)
            {
                TsShowDialog.Message(cLanguage.GetString("Move VectorInv"));
                return false;
            }
            PlanoTrabalho pt = vp.View.PlanoTrabalho;
            pt.FromPlaneToWord(ref vx, ref vy, ref vz);
            Vector3D eixo = new Vector3D(vx, vy, vz);
            Point3D origem = pt.FromPlaneToWorld(new Point3D(tbOx.Number, tbOy.Number, tbOz.Number));

            if (action == ActionEnum.copy)
                ActionCopyEntities.Do(vp, new TkCopy(tbQuant.Number, tbAngulo.Number, eixo, origem));
            else
                ActionMoveEntities.Do(vp, new TkMove(tbAngulo.Number, eixo, origem));
            vp.Invalidate();
            return true;
        }

        private void btPick_Click(object sender, EventArgs e)
        {
            // The selection is kept: it is what will be rotated.
            vp.ClearAllPreviousCommandData(false);
            vp.gettingPoint = true;
            vp.GetPointFunc = new TsDraft.DelegateGetPoint(PontoDefinido);
            vp.HelpToUser = cLanguage.GetString("ConSelPoint");
        }

        private void PontoDefinido(Point3D pto, out bool ClearCommands)
        {
            ClearCommands = true;
            Point3D p = vp.View.PlanoTrabalho.FromWorldToPlane(vp.ViewTo3D(pto));
            tbOx.Number = p.X;
            tbOy.Number = p.Y;
            tbOz.Number = p.Z;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            if (Roda()) Close();
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
