using System;
using System.Windows.Forms;
using devDept.Geometry;
using DorviNia;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Linear copy of the selection: the displacement is given in work plane coordinates (typed or
    /// taken from two picked points) and each copy n is moved n times the displacement.
    /// </summary>
    public partial class FrmCopy : Form
    {
        readonly TkViewPort vp;

        public FrmCopy(TkViewPort vp)
        {
            this.vp = vp;
            InitializeComponent();
            TsTopMostForms.RegisterForm(this);
        }

        /// <summary>
        /// Copies the current selection; false when no displacement was given.
        /// </summary>
        private bool Copia()
        {
            double dx = tbDx.Number, dy = tbDy.Number, dz = tbDz.Number;
            if (dx == 0 && dy == 0 && dz == 0)
            {
                TsShowDialog.Message(cLanguage.GetString("CopyNoDesloc"));
                return false;
            }
            // TkCopy moves in world coordinates, the boxes are along the work plane axes.
            vp.View.PlanoTrabalho.FromPlaneToWord(ref dx, ref dy, ref dz);
            ActionCopyEntities.Do(vp, new TkCopy(tbQuant.Number, dx, dy, dz));
            vp.Invalidate();
            return true;
        }

        private void btPick_Click(object sender, EventArgs e)
        {
            // The selection is kept: it is what will be copied.
            vp.ClearAllPreviousCommandData(false);
            vp.gettingLine = true;
            vp.GetLineFunc = new TsDraft.DelegateGetLine(LinhaDefinida);
            vp.HelpToUser = cLanguage.GetString("CopyPickPoints");
        }

        private void LinhaDefinida(Point3D p1, Point3D p2, out bool ClearCommands)
        {
            ClearCommands = true;
            p1 = vp.ViewTo3D(p1);
            p2 = vp.ViewTo3D(p2);
            double dx = p2.X - p1.X, dy = p2.Y - p1.Y, dz = p2.Z - p1.Z;
            vp.View.PlanoTrabalho.FromWorldToPlane(ref dx, ref dy, ref dz);
            tbDx.Number = dx;
            tbDy.Number = dy;
            tbDz.Number = dz;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            if (Copia()) Close();
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
