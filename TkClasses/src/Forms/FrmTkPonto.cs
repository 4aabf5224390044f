using System;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Tool window for the construction-point commands: by typed coordinates (in the work plane),
    /// dividing a line, extending a line, parallel to a line, at an intersection, projected, or
    /// on a contour. Each button starts its command on the viewport; the window stays open.
    /// </summary>
    public partial class FrmTkPonto : Form
    {
        readonly TkViewPort vp;

        public FrmTkPonto(TkViewPort vp)
        {
            this.vp = vp;
            InitializeComponent();
            DorviNia.TsTopMostForms.RegisterForm(this);
            tbX.Number = 0;
            tbY.Number = 0;
            tbZ.Number = 0;
            tbDivisoes.Number = 2;
            tbExtensao.Number = 1000;
            tbParalelo.Number = 100;
        }

        private void btCoord_Click(object sender, EventArgs e)
        {
            TkCommand_AddPointCoord.Do(vp, tbX.Number, tbY.Number, tbZ.Number);
        }

        private void btDivisao_Click(object sender, EventArgs e)
        {
            TkCommand_AddPointDivisao.Do(vp, tbDivisoes.Number);
        }

        private void btExtensao_Click(object sender, EventArgs e)
        {
            TkCommand_AddPointExtensao.Do(vp, tbExtensao.Number);
        }

        private void btParalelo_Click(object sender, EventArgs e)
        {
            TkCommand_AddPointParalelo.Do(vp, tbParalelo.Number);
        }

        private void btIntersecao_Click(object sender, EventArgs e)
        {
            TkCommand_AddPointIntersec.Do(vp);
        }

        private void btProjetado_Click(object sender, EventArgs e)
        {
            TkCommand_AddPointProjetado.Do(vp);
        }

        private void btContorno_Click(object sender, EventArgs e)
        {
            TkCommand_AddPointPoligono.Do(vp);
        }
    }
}
