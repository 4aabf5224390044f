/*
 * Shows and edits the layer and geometry of drawing entities passed in from a Model. For one Line,
 * Circle, Point, LinearDim or Text, OnLoad fills the text boxes from that entity and disables the
 * boxes its type does not use. For several entities it only preselects the layer they all share.
 * On OK, button1_Click writes back a field only when its text differs from the value formatted the
 * same way as on load. Points are parsed with StringToPto and numbers with GetNumberTextBox; on
 * bad input either shows a message, and that field stays unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using DorviNia;

namespace TsDraft
{
    public partial class frmProperties : Form
    {
        private List<devDept.Eyeshot.Entities.Entity> list;
        private devDept.Eyeshot.Model vp;

        public frmProperties(
            List<devDept.Eyeshot.Entities.Entity> list,
            devDept.Eyeshot.Model vp)
        {
            InitializeComponent();
            this.list = list;
            this.vp = vp;
        }
        /// <summary>
        /// Returns the layer name shared by every entity, or null when the list is empty or any
        /// name differs; for example, layers "A", "A", "B" give null.
        /// </summary>
        string ListLayerName()
        {
            if (list.Count <= 0)
                return null;
            string name = list[0].LayerName;
            for (int i = 1; i < list.Count; i++)
                if (list[i].LayerName != name) return null;
            return name;
        }

        /// <summary>
        /// Keeps only X and Y, separated by one space, in current-culture number format. Z is
        /// dropped. button1_Click compares this same string with the box text to detect edits.
        /// </summary>
        string PtoToString(Point3D pto)
        {
            string s = pto.X.ToString() + " " + pto.Y.ToString();
            return s;
        }
        /// <summary>
        /// StringUtil.GetNumber takes the string by ref and is called twice, for X and then Y. Z is
        /// set to 0, so an edited point loses any Z. Any exception shows a message and returns
        /// null, and callers then keep the old point.
        /// </summary>
        Point3D StringToPto(string sPto)
        {
            try
            {
                double x = StringUtil.GetNumber(ref sPto);
                double y = StringUtil.GetNumber(ref sPto);
                return new Point3D(x, y, 0);
            }
            catch
            {
                TsShowDialog.Message("Invalid point coordinates");
            }
            return null;
        }

        private bool GetNumberTextBox(TextBox tb, out double num)
        {
            num = 0;
            try
            {
                num = Convert.ToDouble(tb.Text);
                return true;
            }
            catch
            {
                TsShowDialog.Message("Invalid number");
            }
            return false;
        }
        /// <summary>
        /// Linear search by layer name. Returns -1 when no layer matches, including a null name; as
        /// a SelectedIndex, -1 leaves the combo with no selection.
        /// </summary>
        private int GetSelectedIndexLayer(string layerName)
        {
            for (int i = 0; i < vp.Layers.Count; i++)
            {
                if (vp.Layers[i].Name == layerName)
                        return i;
            }
            return -1;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Names are added in vp.Layers order, so a combo index equals the layer index that
            // button1_Click reads back.
            for(int i=0;i<vp.Layers.Count;i++)
                cbLayer.Items.Add(vp.Layers[i].Name);
            // A single entity of any other type gets only its layer shown; all text boxes stay
            // empty and enabled.
            if (list.Count == 1)
            {
                cbLayer.SelectedIndex = GetSelectedIndexLayer(list[0].LayerName);
                if (list[0] is Line)
                {
                    Line line = list[0] as Line;
                    tbPto1.Text = PtoToString(line.StartPoint);
                    tbPto2.Text = PtoToString(line.EndPoint);
                    tbPto3.Enabled = false;
                    tbRaio.Enabled = false;
                    tbTamanho.Enabled = false;
                    tbTexto.Enabled = false;
                }
                else if (list[0] is Circle)
                {
                    Circle cir = list[0] as Circle;
                    tbPto1.Text = PtoToString(cir.Center);
                    tbPto2.Enabled = false;
                    tbPto3.Enabled = false;
                    tbRaio.Text = cir.Radius.ToString();
                    tbTamanho.Enabled = false;
                    tbTexto.Enabled = false;
                }
                else if (list[0] is devDept.Eyeshot.Entities.Point)
                {
                    devDept.Eyeshot.Entities.Point point =
                        list[0] as devDept.Eyeshot.Entities.Point;
                    tbPto1.Text = PtoToString(point.Position);
                    tbPto2.Enabled = false;
                    tbPto3.Enabled = false;
                    tbRaio.Enabled = false;
                    tbTamanho.Enabled = false;
                    tbTexto.Enabled = false;
                }
                else if (list[0] is LinearDim)
                {
                    LinearDim dim = list[0] as LinearDim;
                    tbPto1.Text = PtoToString(dim.ExtLine1);
                    tbPto2.Text = PtoToString(dim.ExtLine2);
                    tbPto3.Text = PtoToString(dim.DimLinePosition);
                    tbRaio.Enabled = false;
                    // The Tamanho box holds the dimension Height; on OK a new value also becomes
                    // ArrowheadSize.
                    tbTamanho.Text = dim.Height.ToString();
                    tbTexto.Enabled = false;
                }
                else if (list[0] is Text)
                {
                    Text text = list[0] as Text;
                    tbPto1.Text = PtoToString(text.InsertionPoint);
                    tbPto2.Enabled = false;
                    tbPto3.Enabled = false;
                    tbRaio.Enabled = false;
                    tbTamanho.Text = text.Height.ToString();
                    tbTexto.Text = text.TextString;
                }
            }
            else
            {
                // With mixed layers ListLayerName gives null, which maps to -1 and no selection.
                cbLayer.SelectedIndex = GetSelectedIndexLayer(ListLayerName());
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // With more than one entity nothing is written back, not even the layer.
            if (list.Count == 1) {
                // -1 means no layer was picked, so the layer is left as it was.
                if(cbLayer.SelectedIndex!=-1)
                    list[0].LayerName = vp.Layers[cbLayer.SelectedIndex].Name;
                if (list[0] is Line)
                {
                    Line line = list[0] as Line;
                    // An untouched box matches PtoToString exactly and is skipped, so an unedited
                    // point keeps its Z.
                    if(tbPto1.Text != PtoToString(line.StartPoint))
                    {
                        Point3D pto = StringToPto(tbPto1.Text);
                        if (pto != null) line.StartPoint = pto;
                    }
                    if (tbPto2.Text != PtoToString(line.EndPoint))
                    {
                        Point3D pto = StringToPto(tbPto2.Text);
                        if (pto != null) line.EndPoint = pto;
                    }
                }
                else if (list[0] is Circle)
                {
                    Circle cir = list[0] as Circle;
                    if(tbPto1.Text != PtoToString(cir.Center))
                    {
                        Point3D pto = StringToPto(tbPto1.Text);
                        if (pto != null) cir.Center = pto;
                    }
                    // The radius is compared with the same ToString used in OnLoad, so an
                    // unchanged value is not parsed again.
                    if (tbRaio.Text != cir.Radius.ToString())
                    {
                        if (GetNumberTextBox(tbRaio,out double num))
                            cir.Radius = num;
                    }
                }
                else if (list[0] is devDept.Eyeshot.Entities.Point)
                {
                    devDept.Eyeshot.Entities.Point point =
                        list[0] as devDept.Eyeshot.Entities.Point;
                    if (tbPto1.Text != PtoToString(point.Position))
                    {
                        Point3D pto = StringToPto(tbPto1.Text);
                        if (pto != null) point.Position = pto;
                    }
                }
                else if (list[0] is LinearDim)
                {
                    LinearDim dim = list[0] as LinearDim;
                    if (tbPto1.Text != PtoToString(dim.ExtLine1))
                    {
                        Point3D pto = StringToPto(tbPto1.Text);
                        if (pto != null) dim.ExtLine1 = pto;
                    }
                    if (tbPto2.Text != PtoToString(dim.ExtLine2))
                    {
                        Point3D pto = StringToPto(tbPto2.Text);
                        if (pto != null) dim.ExtLine2 = pto;
                    }
                    if (tbPto3.Text != PtoToString(dim.DimLinePosition))
                    {
                        Point3D pto = StringToPto(tbPto3.Text);
                        if (pto != null) dim.DimLinePosition = pto;
                    }
                    if (tbTamanho.Text != dim.Height.ToString())
                    {
                        if (GetNumberTextBox(tbTamanho, out double num))
                        {
                            dim.Height = num;
                            // The one size value drives both the dimension height and the
                            // arrowhead size.
                            dim.ArrowheadSize = num;
                        }
                    }
                }
                else if (list[0] is Text)
                {
                    Text text = list[0] as Text;
                    if (tbPto1.Text != PtoToString(text.InsertionPoint))
                    {
                        Point3D pto = StringToPto(tbPto1.Text);
                        if (pto != null) text.InsertionPoint = pto;
                    }
                    if (tbTamanho.Text != text.Height.ToString())
                    {
                        if (GetNumberTextBox(tbTamanho, out double num))
                            text.Height = num;
                    }
                    // Only a changed text string calls vp.Entities.Regen(); no other edit in this
                    // method calls it.
                    if (tbTexto.Text != text.TextString)
                    {
                        text.TextString = tbTexto.Text;
                        vp.Entities.Regen();
                    }
                }
            }
        }
    }
}
