using System;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;

namespace TkClasses.Forms
{
    /// <summary>
    /// Lists the weld entities that the weld-part command has just drawn; picking one in the list
    /// selects it alone in the viewport.
    /// </summary>
    public partial class FrmWeldJustCreated : Form
    {
        readonly devDept.Eyeshot.Model vp;
        readonly Entity[] welds;

        public FrmWeldJustCreated(devDept.Eyeshot.Model vp, Entity[] welds)
        {
            this.vp = vp;
            this.welds = welds;
            InitializeComponent();
            for (int i = 0; i < welds.Length; i++)
            {
                // A weld entity carries its TkSolda; any other entity is named by its place.
                if (welds[i].EntityData is TkSolda solda)
                    lbSoldas.Items.Add((i + 1).ToString() + "  " + solda.ToString());
                else
                    lbSoldas.Items.Add((i + 1).ToString());
            }
        }

        private void lbSoldas_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = lbSoldas.SelectedIndex;
            if (i > -1)
            {
                vp.Entities.ClearSelection();
                welds[i].Selected = true;
                vp.Invalidate();
            }
        }
    }
}
