using System;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Name, profile, material, class and count of the washers and of the nuts that the
    /// insert-nuts-and-washers command stacks; the values live in DefaultNutWasher.DefaultWasher
    /// and DefaultNutWasher.DefaultNut, which fill and read the controls themselves.
    /// </summary>
    public partial class FrmNutsWashes : Form
    {
        readonly TkViewPort vp;

        public FrmNutsWashes(TkViewPort vp)
        {
            this.vp = vp;
            InitializeComponent();
            DorviNia.TsTopMostForms.RegisterForm(this);
            DefaultNutWasher.DefaultWasher.Link(ref tbNomeArr, ref cbPerfilArr, ref tbMaterialArr, ref tbClasseArr, ref tbQuantArr);
            DefaultNutWasher.DefaultNut.Link(ref tbNomePorca, ref cbPerfilPorca, ref tbMaterialPorca, ref tbClassePorca, ref tbQuantPorca);
            DefaultNutWasher.DefaultWasher.ShowValues();
            DefaultNutWasher.DefaultNut.ShowValues();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            DefaultNutWasher.DefaultWasher.UpdateValues();
            DefaultNutWasher.DefaultNut.UpdateValues();
            Close();
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
