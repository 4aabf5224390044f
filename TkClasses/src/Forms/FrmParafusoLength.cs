using System.Windows.Forms;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// Length of the bolts of a bolt group as CalcBoltLength works it out: the grip of the joined
    /// parts, the catalogue thread, nut and washer heights, the extra projection and the bolt's
    /// washer and nut options, then the catalogue length chosen and the number of washers.
    /// </summary>
    public partial class FrmParafusoLength : Form
    {
        public FrmParafusoLength(TkBoltGroup bolt)
        {
            InitializeComponent();
            TsTopMostForms.RegisterForm(this);

            CalcBoltLength calc = new CalcBoltLength(bolt);
            // Calcula leaves "??" as the length when the catalogue has no thread for the bolt or no
            // size is long enough.
            calc.Calcula(out string boltLength, out int numWashers);

            lbGrip.Text = UserUnits.LengthString(calc.Grip, 1);
            lbThread.Text = UserUnits.LengthString(calc.Thread, 1);
            lbNut.Text = UserUnits.LengthString(calc.NutDim, 1);
            lbWasher.Text = UserUnits.LengthString(calc.WasherDim, 1);
            lbExtra.Text = UserUnits.LengthString(calc.ExtraLength, 1);
            ckArruelaAnt.Checked = calc.UseBackWasher;
            ckArruelaPost.Checked = calc.UseFrontWasher;
            ckSegundaPorca.Checked = calc.UseTwoNuts;
            lbBoltLength.Text = calc.BoltPrefix + " " + boltLength + "  " + bolt.Material.MaterialName;
            lbNumWashers.Text = numWashers.ToString();
        }
    }
}
