using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Contour plate settings. Without a plate it edits TkContourPlate.Default, read by the next
    /// inserted plate; with Plate set it edits that plate. The profile field holds letters and
    /// thickness together, as in PL12.5.
    /// </summary>
    public partial class FrmPlate : Form
    {
        readonly TkViewPort vp;
        TkContourPlate plate = null;

        public FrmPlate(TkViewPort vp)
        {
            this.vp = vp;
            InitializeComponent();
            DorviNia.TsTopMostForms.RegisterForm(this);
            TkContourPlateDefault d = TkContourPlate.Default;
            ShowValues(d.Nome, d.Letras + d.Espessura.ToString().Replace(',', '.'), d.Material, d.Classe, d.Finishing, d.PartNumber, d.AssemblyNumber, d.Depth, d.Profundidade);
        }

        /// <summary>
        /// The plate that OK modifies; setting it shows its values.
        /// </summary>
        public TkContourPlate Plate
        {
            get { return plate; }
            set
            {
                plate = value;
                ShowValues(plate.Nome, plate.Bitola, plate.Material.MaterialName, plate.Classe, plate.Finishing, plate.PartNumber, plate.AssemblyNumber, plate.Depth, plate.Profundidade);
            }
        }

        void ShowValues(string nome, string bitola, string material, string classe, string finishing, TkNumberingSeries partNumber, TkNumberingSeries assemblyNumber, TkContourPlate.eTkPlatePos depth, double profundidade)
        {
            gbDados.SetValues(nome, bitola, material, classe, finishing, partNumber, assemblyNumber);
            cbDepth.Depth = depth;
            tbProfundidade.Number = profundidade;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            if (plate == null) SetDefault();
            else ModifyPlate();
            Close();
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A profile text that cannot be read keeps the default letters and thickness.
        /// </summary>
        void SetDefault()
        {
            TkContourPlateDefault d = TkContourPlate.Default;
            d.Nome = gbDados.tbNome.Text;
            if (TkContourPlate.DecifraBitola(gbDados.tbBitola.Text, out string letras, out double espessura))
            {
                d.Letras = letras;
                d.Espessura = espessura;
            }
            d.Material = gbDados.tbMaterial.Text;
            d.Classe = gbDados.tbClasse.Text;
            d.Finishing = gbDados.tbFinishing.Text;
            d.PartNumber = gbDados.PartNumber;
            d.AssemblyNumber = gbDados.AssemblyNumber;
            d.Depth = cbDepth.Depth;
            d.Profundidade = tbProfundidade.Number;
        }

        void ModifyPlate()
        {
            UndoChapaProps undo = new UndoChapaProps(plate.Model, new List<TkContourPlate>() { plate });
            gbDados.ApplyTo(plate);
            plate.Depth = cbDepth.Depth;
            plate.Profundidade = tbProfundidade.Number;
            plate.Redraw();
            DorviNia.UndoManager.AddUndoComm(undo);
        }
    }
}
