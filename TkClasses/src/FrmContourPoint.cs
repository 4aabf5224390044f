/*
 * Edits the chamfer type and size values of contour points on plates and poly beams, and applies
 * the result to every selected special point in the current viewport. The constructor finds the
 * contour point that matches the given special point, and OnLoad copies its type and values into
 * the combo box and text boxes. Changing the combo calls Atualiza, which enables only the text
 * boxes that type uses. On apply, each selected point is located again by position, and a modified
 * copy is built from the controls. That copy is written back into its owner's point collection and
 * recorded as an undo command, and all commands are pushed as one UndoList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    public class FrmContourPoint : System.Windows.Forms.Form
    {
        #region variaveis
        /// <summary>
        /// Point shown when the dialog opens; only OnLoad reads it, and apply works from the
        /// current selection instead of this field.
        /// </summary>
        TkContourPoint tkp;

        /// <summary>
        /// What the chosen type needs from the user: nothing, the two offsets dx and dy, or a
        /// radius.
        /// </summary>
        private enum DadosNecessariosEnum
        {
            None,
            DxDy,
            Raio
        }

        /// <summary>
        /// Combo box labels; TiposNames, tipos and Dados are parallel arrays read by position, so
        /// an entry added to one needs a matching entry at the same position in the others. For
        /// example index 4, "Curved cut", pairs with ARC and needs a radius.
        /// </summary>
        private string[] TiposNames = new string[] { "None", "Linear", "Curved", "Arc", "Curved cut", "Square", "Square Parallel", "Line & Arc" };

        private TkContourPoint.eTipoChamfer[] tipos = new TkContourPoint.eTipoChamfer[]
        {
            TkContourPoint.eTipoChamfer.NONE,
            TkContourPoint.eTipoChamfer.LINE,
            TkContourPoint.eTipoChamfer.ROUNDING,
            TkContourPoint.eTipoChamfer.ARC_POINT,
            TkContourPoint.eTipoChamfer.ARC,
            TkContourPoint.eTipoChamfer.SQUARE,
            TkContourPoint.eTipoChamfer.SQUARE_PARALLEL,
            TkContourPoint.eTipoChamfer.LINE_ARC
        };


        /// <summary>
        /// Indexed by cbTipos.SelectedIndex in Atualiza to decide which text boxes to enable.
        /// </summary>
        private DadosNecessariosEnum[] Dados = new DadosNecessariosEnum[]
        {
            DadosNecessariosEnum.None,
            DadosNecessariosEnum.DxDy,
            DadosNecessariosEnum.Raio,
            DadosNecessariosEnum.None,
            DadosNecessariosEnum.Raio,
            DadosNecessariosEnum.DxDy,
            DadosNecessariosEnum.DxDy,
            DadosNecessariosEnum.DxDy
        };


        private TextBox tbRaio;
        private Button btAplicar;
        private Button btCancelar;
        private Label label2;
        private Label label1;
        private TextBox tbDy;
        private TextBox tbDx;
        private GroupBox groupBox2;
        private Label label3;
        private ComboBox cbTipos;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        public FrmContourPoint(TsDraft.cSpecialPoint sp)
        {
            // The UI culture is set before InitializeComponent so the resource manager loads the
            // text of the chosen language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(TkLanguages.cLanguage.Cultura);

            InitializeComponent();

            int index;
            // If the special point belongs to neither a plate nor a poly beam, or matches no
            // contour point, a new default point fills the controls instead.
            this.tkp = FrmContourPoint.GetContourPoint(sp, out index);
            if (this.tkp == null)
                this.tkp = new TkContourPoint();

            DorviNia.TsTopMostForms.RegisterForm(this);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Items are added here, before SelectedIndex is set below; setting it raises
            // SelectedIndexChanged, so Atualiza enables the right text boxes for the loaded type.
            foreach (string n in TiposNames)
                cbTipos.Items.Add(n);

            // Each type selects its combo position and fills only the values that type uses; a
            // type with no case here leaves the combo unselected.
            switch (tkp.Tipo)
            {
                case TkContourPoint.eTipoChamfer.ROUNDING:
                    cbTipos.SelectedIndex = 2;
                    DorviNia.TsDlg.SetTextBoxLength(ref tbRaio, tkp.Raio, 0);
                    break;
                case TkContourPoint.eTipoChamfer.NONE:
                    cbTipos.SelectedIndex = 0;
                    break;
                case TkContourPoint.eTipoChamfer.LINE:
                    cbTipos.SelectedIndex = 1;
                    SetDxDy(tkp);
                    break;
                case TkContourPoint.eTipoChamfer.ARC_POINT:
                    cbTipos.SelectedIndex = 3;
                    break;
                case TkContourPoint.eTipoChamfer.ARC:
                    cbTipos.SelectedIndex = 4;
                    DorviNia.TsDlg.SetTextBoxLength(ref tbRaio, tkp.Raio, 0);
                    break;
                case TkContourPoint.eTipoChamfer.SQUARE:
                    cbTipos.SelectedIndex = 5;
                    SetDxDy(tkp);
                    break;
                case TkContourPoint.eTipoChamfer.SQUARE_PARALLEL:
                    cbTipos.SelectedIndex = 6;
                    SetDxDy(tkp);
                    break;
                case TkContourPoint.eTipoChamfer.LINE_ARC:
                    cbTipos.SelectedIndex = 7;
                    SetDxDy(tkp);
                    break;
            }
        }

        /// <summary>
        /// Writes the point's dx and dy into their text boxes through SetTextBoxLength, with a
        /// third argument of 0.
        /// </summary>
        private void SetDxDy(TkContourPoint tkp)
        {
            DorviNia.TsDlg.SetTextBoxLength(ref tbDx, tkp.dx, 0);
            DorviNia.TsDlg.SetTextBoxLength(ref tbDy, tkp.dy, 0);
        }

        private void BtCancelar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BtAplicar_Click(object sender, EventArgs e)
        {
            // Applies to every selected special point, not only the one given to the constructor.
            // Each point is looked up again because its index in the owner's collection is needed
            // to replace it.
            List<DorviNia.cCommand> comms = new List<DorviNia.cCommand>();
            List<TsDraft.cSpecialPoint> pontos = GetPointsSelected();
            foreach (TsDraft.cSpecialPoint sp in pontos)
            {
                int index;
                TkContourPoint currentPoint = FrmContourPoint.GetContourPoint(sp, out index);
                // Selected points that match no contour point are skipped and add no command.
                if (currentPoint != null)
                {
                    TkContourPoint novoPonto = ModifyPoint(currentPoint);
                    DorviNia.cCommand comm = ModifyPeca(sp, currentPoint, novoPonto, index);
                    if (comm != null)
                        comms.Add(comm);
                }
            }
            // All changes go into one UndoList, so a single undo reverts every point changed by
            // this click; with no change nothing is recorded.
            if (comms.Count > 0)
                DorviNia.UndoManager.AddUndoComm(new UndoList(comms));
        }

        /// <summary>
        /// Dispatches on the owner of the special point: plates and poly beams are changed, while
        /// any other owner returns null and the caller adds no undo command.
        /// </summary>
        private DorviNia.cCommand ModifyPeca(TsDraft.cSpecialPoint sp, TkContourPoint currentPoint, TkContourPoint novoPonto, int index)
        {
            TkContourPlate tkcp;
            if ((tkcp = sp.ObjectData as TkContourPlate) != null)
                return ModifyPlate(tkcp, currentPoint, novoPonto, index);

            TkBarraPoly barra;
            if ((barra = sp.ObjectData as TkBarraPoly) != null)
                return ModifyPoly(barra, currentPoint, novoPonto, index);

            return null;
        }

        private DorviNia.cCommand ModifyPlate(TkContourPlate tkcp, TkContourPoint currentPoint, TkContourPoint novoPonto, int index)
        {
            // The new point replaces the old one at index; the old instance is not changed and is
            // handed to the undo command so it can be put back.
            tkcp.PlateGeometry.PlateContour.PointCollection.Points[index] = novoPonto;
            tkcp.Redraw();

            // For a boolean part, the father object, found by its ID in the current model, is
            // redrawn as well; a father that is not found is skipped.
            if (tkcp.Status.IsBooleanPart)
            {
                TkObject tko = TkModel.Current.TkObjects.FindID(tkcp.Status.Father);
                if (tko != null)
                    tko.Redraw();
            }

            return new UndoModifyPointContourPlate(TkModel.Current, tkcp, index, currentPoint);
        }

        private DorviNia.cCommand ModifyPoly(TkBarraPoly barra, TkContourPoint currentPoint, TkContourPoint novoPonto, int index)
        {
            // Same replacement as ModifyPlate on the beam contour, without the father redraw.
            barra.Contour.PointCollection.Points[index] = novoPonto;
            barra.Redraw();
            return new UndoModifyPointPolyBeam(TkModel.Current, barra, index, currentPoint);
        }
        
        /// <summary>
        /// Builds the new point from a copy so the old one stays intact for undo. The combo index
        /// is cast straight to eTipoChamfer, and each case sets the type and the values that type
        /// uses. Raio is read with the old radius as the default argument, and dx and dy with 0.
        /// Math.Abs stores every length as non-negative, so -20 typed in dx is kept as 20. Any
        /// index without a case becomes NONE.
        /// </summary>
        private TkContourPoint ModifyPoint(TkContourPoint oldPoint)
        {
            TkContourPoint novoPonto = oldPoint.GetCopy();
            switch ((TkContourPoint.eTipoChamfer)cbTipos.SelectedIndex)
            {
                case TkContourPoint.eTipoChamfer.ROUNDING:
                    novoPonto.Tipo = TkContourPoint.eTipoChamfer.ROUNDING;
                    novoPonto.Raio = Math.Abs(DorviNia.TsDlg.GetTextBoxLength(tbRaio, novoPonto.Raio, 1d));
                    break;
                case TkContourPoint.eTipoChamfer.LINE:
                    novoPonto.Tipo = TkContourPoint.eTipoChamfer.LINE;
                    novoPonto.dx = Math.Abs(DorviNia.TsDlg.GetTextBoxLength(tbDx, 0d, 1d));
                    novoPonto.dy = Math.Abs(DorviNia.TsDlg.GetTextBoxLength(tbDy, 0d, 1d));
                    break;
                case TkContourPoint.eTipoChamfer.ARC_POINT:
                    novoPonto.Tipo = TkContourPoint.eTipoChamfer.ARC_POINT;
                    break;
                case TkContourPoint.eTipoChamfer.ARC:
                    novoPonto.Tipo = TkContourPoint.eTipoChamfer.ARC;
                    novoPonto.Raio = Math.Abs(DorviNia.TsDlg.GetTextBoxLength(tbRaio, novoPonto.Raio, 1d));
                    break;
                case TkContourPoint.eTipoChamfer.SQUARE:
                    novoPonto.Tipo = TkContourPoint.eTipoChamfer.SQUARE;
                    novoPonto.dx = Math.Abs(DorviNia.TsDlg.GetTextBoxLength(tbDx, 0d, 1d));
                    novoPonto.dy = Math.Abs(DorviNia.TsDlg.GetTextBoxLength(tbDy, 0d, 1d));
                    break;
                case TkContourPoint.eTipoChamfer.SQUARE_PARALLEL:
                    novoPonto.Tipo = TkContourPoint.eTipoChamfer.SQUARE_PARALLEL;
                    novoPonto.dx = Math.Abs(DorviNia.TsDlg.GetTextBoxLength(tbDx, 0d, 1d));
                    novoPonto.dy = Math.Abs(DorviNia.TsDlg.GetTextBoxLength(tbDy, 0d, 1d));
                    break;
                case TkContourPoint.eTipoChamfer.LINE_ARC:
                    novoPonto.Tipo = TkContourPoint.eTipoChamfer.LINE_ARC;
                    novoPonto.dx = Math.Abs(DorviNia.TsDlg.GetTextBoxLength(tbDx, 0d, 1d));
                    novoPonto.dy = Math.Abs(DorviNia.TsDlg.GetTextBoxLength(tbDy, 0d, 1d));
                    break;
                default:
                    novoPonto.Tipo = TkContourPoint.eTipoChamfer.NONE;
                    break;
            }
            return novoPonto;
        }

        /// <summary>
        /// Collects the selected entities of the current viewport that are special points; with no
        /// current viewport the list is empty.
        /// </summary>
        private List<TsDraft.cSpecialPoint> GetPointsSelected()
        {
            List<TsDraft.cSpecialPoint> pontos = new List<TsDraft.cSpecialPoint>();
            TkViewPort tkvp = TkViewPort.CurrentTkViewPort;
            if (tkvp != null)
            {
                foreach (devDept.Eyeshot.Entities.Entity tko in ((devDept.Eyeshot.Environment)tkvp).Entities)
                {
                    TsDraft.cSpecialPoint sp;
                    if (tko.Selected && (sp = tko as TsDraft.cSpecialPoint) != null)
                    {
                        pontos.Add(sp);
                    }
                }
            }
            return pontos;
        }

        /// <summary>
        /// Returns the contour point of the plate or poly beam owning sp that lies at sp's
        /// position, along with its index. Index is -1 and the result null when the owner is of
        /// another type or no point matches.
        /// </summary>
        private static TkContourPoint GetContourPoint(TsDraft.cSpecialPoint sp, out int index)
        {
            TkContourPlate tkcp;
            if ((tkcp = sp.ObjectData as TkContourPlate) != null)
                return GetPlatePoint(tkcp, sp, out index);

            TkBarraPoly barra;
            if ((barra = sp.ObjectData as TkBarraPoly) != null)
                return GetPolyPoint(barra, sp, out index);

            index = -1;
            return null;
        }

        private static TkContourPoint GetPlatePoint(TkContourPlate tkcp, TsDraft.cSpecialPoint sp, out int index)
        {
            // Linear scan returning the first point closer than 0.1 to sp.Position: a point at
            // (100, 0, 0) matches sp at (100.05, 0, 0), distance 0.05, but not sp at (100.2, 0,
            // 0).
            for (int i = 0; i < tkcp.PlateGeometry.PlateContour.PointCollection.Points.Count; i++)
            {
                if (devDept.Geometry.Point3D.Distance(tkcp.PlateGeometry.PlateContour.PointCollection.Points[i], sp.Position) < 0.1)
                {
                    index = i;
                    return tkcp.PlateGeometry.PlateContour.PointCollection.Points[i];
                }
            }

            index = -1;
            return null;
        }

        private static TkContourPoint GetPolyPoint(TkBarraPoly barra, TsDraft.cSpecialPoint sp, out int index)
        {
            // Same first-match search within 0.1, over the beam contour.
            for (int i = 0; i < barra.Contour.PointCollection.Points.Count; i++)
            {
                if (devDept.Geometry.Point3D.Distance(barra.Contour.PointCollection.Points[i], sp.Position) < 0.1)
                {
                    index = i;
                    return barra.Contour.PointCollection.Points[i];
                }
            }

            index = -1;
            return null;
        }

        /// <summary>
        /// Disables all three text boxes first, then re-enables the ones Dados lists for the
        /// selected index, so boxes from an earlier type do not stay enabled. Example: index 2 maps
        /// to Raio, so only tbRaio is enabled.
        /// </summary>
        private void Atualiza()
        {
            tbRaio.Enabled = false;
            tbDx.Enabled = false;
            tbDy.Enabled = false;
            switch (this.Dados[cbTipos.SelectedIndex])
            {
                case DadosNecessariosEnum.None:
                    break;
                case DadosNecessariosEnum.DxDy:
                    tbDx.Enabled = true;
                    tbDy.Enabled = true;
                    break;
                case DadosNecessariosEnum.Raio:
                    tbRaio.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Keeps the enabled text boxes in step with the chosen type.
        /// </summary>
        private void cbTipos_SelectedIndexChanged(object sender, EventArgs e)
        {
            Atualiza();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmContourPoint));
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbDy = new System.Windows.Forms.TextBox();
            this.tbDx = new System.Windows.Forms.TextBox();
            this.tbRaio = new System.Windows.Forms.TextBox();
            this.btAplicar = new System.Windows.Forms.Button();
            this.btCancelar = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbTipos = new System.Windows.Forms.ComboBox();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbDy
            // 
            resources.ApplyResources(this.tbDy, "tbDy");
            this.tbDy.Name = "tbDy";
            // 
            // tbDx
            // 
            resources.ApplyResources(this.tbDx, "tbDx");
            this.tbDx.Name = "tbDx";
            // 
            // tbRaio
            // 
            resources.ApplyResources(this.tbRaio, "tbRaio");
            this.tbRaio.Name = "tbRaio";
            // 
            // btAplicar
            // 
            this.btAplicar.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btAplicar, "btAplicar");
            this.btAplicar.Name = "btAplicar";
            this.btAplicar.UseVisualStyleBackColor = true;
            this.btAplicar.Click += new System.EventHandler(this.BtAplicar_Click);
            // 
            // btCancelar
            // 
            this.btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btCancelar, "btCancelar");
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.UseVisualStyleBackColor = true;
            this.btCancelar.Click += new System.EventHandler(this.BtCancelar_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.tbDy);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.tbRaio);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.tbDx);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbTipos
            // 
            this.cbTipos.FormattingEnabled = true;
            resources.ApplyResources(this.cbTipos, "cbTipos");
            this.cbTipos.Name = "cbTipos";
            this.cbTipos.SelectedIndexChanged += new System.EventHandler(this.cbTipos_SelectedIndexChanged);
            // 
            // FrmContourPoint
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbTipos);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btCancelar);
            this.Controls.Add(this.btAplicar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmContourPoint";
            this.TopMost = true;
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
