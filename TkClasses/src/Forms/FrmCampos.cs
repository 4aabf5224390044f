using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Fields that every part form shows: name, profile (or plate thickness), material, class,
    /// finishing and the part and assembly numbering series.
    /// </summary>
    internal class PecaDadosBox : GroupBox
    {
        internal TextBox tbNome = new TextBox() { Name = "tbNome" };
        internal TextBox tbBitola;
        internal TextBoxMaterial tbMaterial = new TextBoxMaterial() { Name = "tbMaterial" };
        internal TextBoxClasse tbClasse = new TextBoxClasse() { Name = "tbClasse" };
        internal TextBox tbFinishing = new TextBox() { Name = "tbFinishing" };
        internal TextBox tbPartPrefix = new TextBox() { Name = "tbPartPrefix" };
        internal TextBoxInt tbPartStart = new TextBoxInt() { Name = "tbPartStart", Minimo = 1, DefaultValue = 1 };
        internal TextBox tbAssPrefix = new TextBox() { Name = "tbAssPrefix" };
        internal TextBoxInt tbAssStart = new TextBoxInt() { Name = "tbAssStart", Minimo = 1, DefaultValue = 1 };

        /// <summary>
        /// A plate has no catalogue profile: its thickness is typed as letters and number (PL12.5)
        /// in a TextBoxEspChapa, with no profile button.
        /// </summary>
        internal PecaDadosBox(bool chapa)
        {
            Size = new Size(330, 230);
            TextBoxColorClass tbCor = new TextBoxColorClass() { Location = new Point(280, 98), Size = new Size(40, 20), tbClasse = tbClasse };
            tbClasse.TbClassColor = tbCor;
            AddLinha(new Label() { Text = cLanguage.GetString("LMNome") }, tbNome, 20);
            if (chapa)
            {
                tbBitola = new TextBoxEspChapa() { Name = "tbBitola" };
                AddLinha(new Label() { Text = cLanguage.GetString("LMBitola") }, tbBitola, 46);
            }
            else
            {
                tbBitola = new TextBoxProfile() { Name = "tbBitola" };
                AddLinha(new ButtonProfile() { Text = cLanguage.GetString("LMBitola"), TbProfile = tbBitola }, tbBitola, 46);
            }
            AddLinha(new ButtonMaterial() { Text = cLanguage.GetString("FrmMaterial"), TbMaterial = tbMaterial }, tbMaterial, 72);
            AddLinha(new Label() { Text = cLanguage.GetString("FrmClasse") }, tbClasse, 98);
            tbClasse.Width = 150;
            Controls.Add(tbCor);
            AddLinha(new Label() { Text = cLanguage.GetString("FrmAcabamento") }, tbFinishing, 124);
            Controls.Add(new Label() { Text = cLanguage.GetString("FrmPrefixo"), Location = new Point(120, 150), AutoSize = true });
            Controls.Add(new Label() { Text = cLanguage.GetString("FrmNumInicial"), Location = new Point(225, 150), AutoSize = true });
            AddNumeracao(cLanguage.GetString("FrmNumPeca"), tbPartPrefix, tbPartStart, 170);
            AddNumeracao(cLanguage.GetString("FrmNumConjunto"), tbAssPrefix, tbAssStart, 196);
        }

        void AddLinha(Control titulo, Control campo, int y)
        {
            titulo.Location = new Point(10, y);
            titulo.Size = new Size(105, 22);
            campo.Location = new Point(120, y);
            campo.Size = new Size(200, 20);
            Controls.Add(titulo);
            Controls.Add(campo);
        }

        void AddNumeracao(string titulo, TextBox prefixo, TextBoxInt inicio, int y)
        {
            Controls.Add(new Label() { Text = titulo, Location = new Point(10, y), Size = new Size(105, 22) });
            prefixo.Location = new Point(120, y);
            prefixo.Size = new Size(95, 20);
            inicio.Location = new Point(225, y);
            inicio.Size = new Size(95, 20);
            Controls.Add(prefixo);
            Controls.Add(inicio);
        }

        internal void SetValues(string nome, string bitola, string material, string classe, string finishing, TkNumberingSeries partNumber, TkNumberingSeries assemblyNumber)
        {
            tbNome.Text = nome;
            tbBitola.Text = bitola;
            tbMaterial.Text = material;
            tbClasse.Text = classe;
            tbFinishing.Text = finishing;
            tbPartPrefix.Text = partNumber.Prefix;
            tbPartStart.Number = partNumber.StartNumber;
            tbAssPrefix.Text = assemblyNumber.Prefix;
            tbAssStart.Number = assemblyNumber.StartNumber;
        }

        internal TkNumberingSeries PartNumber { get { return new TkNumberingSeries(tbPartPrefix.Text, tbPartStart.Number); } }

        internal TkNumberingSeries AssemblyNumber { get { return new TkNumberingSeries(tbAssPrefix.Text, tbAssStart.Number); } }

        /// <summary>
        /// Writes the fields into an existing part. The part number goes through the
        /// TkNumberingSeries helpers, which clear the mark when prefix or start number change.
        /// </summary>
        internal void ApplyTo(TkPeca peca)
        {
            peca.Nome = tbNome.Text;
            peca.Bitola = tbBitola.Text;
            peca.Material.MaterialName = tbMaterial.Text;
            peca.Classe = tbClasse.Text;
            peca.Finishing = tbFinishing.Text;
            TkNumberingSeries.ChangePartPrefix(peca, tbPartPrefix.Text);
            TkNumberingSeries.ChangePartStartNumber(peca, tbPartStart.Number);
            peca.AssemblyNumber.Prefix = tbAssPrefix.Text;
            peca.AssemblyNumber.StartNumber = tbAssStart.Number;
        }
    }

    /// <summary>
    /// Plane, rotation and depth of a beam, or vertical, rotation and horizontal of a column, each
    /// with its offset; the rotation carries the extra angle in degrees.
    /// </summary>
    internal class PosicaoBox : GroupBox
    {
        readonly bool coluna;
        internal ComboBoxPlane cbPlano = new ComboBoxPlane() { Name = "cbPlano" };
        internal ComboBoxDepth cbDepth = new ComboBoxDepth() { Name = "cbDepth" };
        internal ComboBoxVertical cbVertical = new ComboBoxVertical() { Name = "cbVertical" };
        internal ComboBoxHorizontal cbHorizontal = new ComboBoxHorizontal() { Name = "cbHorizontal" };
        internal ComboBoxRotation cbRotacao = new ComboBoxRotation() { Name = "cbRotacao" };
        internal TextBoxLength tbDeslocPlano = new TextBoxLength() { Name = "tbDeslocPlano" };
        internal TextBoxLength tbDeslocDepth = new TextBoxLength() { Name = "tbDeslocDepth" };
        internal TextBoxDouble tbAngRotacao = new TextBoxDouble() { Name = "tbAngRotacao" };

        internal PosicaoBox(bool coluna)
        {
            this.coluna = coluna;
            Text = cLanguage.GetString("FrmPosicao");
            Size = new Size(330, 110);
            if (coluna)
            {
                AddLinha(cLanguage.GetString("FrmVertical"), cbVertical, tbDeslocPlano, 20);
                AddLinha(cLanguage.GetString("FrmRotacao"), cbRotacao, tbAngRotacao, 46);
                AddLinha(cLanguage.GetString("FrmHorizontal"), cbHorizontal, tbDeslocDepth, 72);
                cbVertical.SetItems();
                cbHorizontal.SetItems();
            }
            else
            {
                AddLinha(cLanguage.GetString("Plano"), cbPlano, tbDeslocPlano, 20);
                AddLinha(cLanguage.GetString("FrmRotacao"), cbRotacao, tbAngRotacao, 46);
                AddLinha(cLanguage.GetString("FrmProfundidade"), cbDepth, tbDeslocDepth, 72);
                cbPlano.SetItems();
                cbDepth.SetItems();
            }
            cbRotacao.SetItems();
        }

        void AddLinha(string titulo, ComboBox cb, TextBox tb, int y)
        {
            Controls.Add(new Label() { Text = titulo, Location = new Point(10, y), Size = new Size(105, 22) });
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.Location = new Point(120, y);
            cb.Size = new Size(110, 21);
            tb.Location = new Point(240, y);
            tb.Size = new Size(80, 20);
            Controls.Add(cb);
            Controls.Add(tb);
        }

        internal void SetPosition(TkPosition p)
        {
            if (coluna)
            {
                cbVertical.Vertical = p.Vertical;
                cbHorizontal.Horizontal = p.Horizontal;
            }
            else
            {
                cbPlano.Plano = p.Plano;
                cbDepth.Depth = p.Depth;
            }
            cbRotacao.Rotation = p.Rotacao;
            tbDeslocPlano.Number = p.DeslocPlane;
            tbDeslocDepth.Number = p.DeslocDepth;
            tbAngRotacao.Number = p.AngRotacao;
        }

        /// <summary>
        /// A new position object each time, so a default that a created object keeps by reference
        /// is never changed afterwards through the form.
        /// </summary>
        internal TkPosition GetPosition()
        {
            TkPosition p;
            if (coluna) p = new TkPosition(cbHorizontal.Horizontal, cbVertical.Vertical, cbRotacao.Rotation);
            else p = new TkPosition(cbPlano.Plano, cbDepth.Depth, cbRotacao.Rotation);
            p.DeslocPlane = tbDeslocPlano.Number;
            p.DeslocDepth = tbDeslocDepth.Number;
            p.AngRotacao = tbAngRotacao.Number;
            return p;
        }

        /// <summary>
        /// Sets the geometry one value at a time, as UndoBarraProps restores it, so each change
        /// flags the part for checking; the angle goes last because a quarter turn moves the
        /// plane and depth.
        /// </summary>
        internal void ApplyTo(BarraGeometry g)
        {
            if (coluna)
            {
                g.Vertical = cbVertical.Vertical;
                g.Horizontal = cbHorizontal.Horizontal;
            }
            else
            {
                g.Plano = cbPlano.Plano;
                g.Depth = cbDepth.Depth;
            }
            g.Rotacao = cbRotacao.Rotation;
            g.DeslocPlane = tbDeslocPlano.Number;
            g.DeslocDepth = tbDeslocDepth.Number;
            g.AngRotacao = tbAngRotacao.Number;
        }
    }

    /// <summary>
    /// Offsets dx, dy, dz of the start and of the end of a member.
    /// </summary>
    internal class OffsetsBox : GroupBox
    {
        internal TextBoxLength[] tbOffsets = new TextBoxLength[6]; // dx1, dy1, dz1, dx2, dy2, dz2

        internal OffsetsBox()
        {
            Text = cLanguage.GetString("FrmDeslocPontas");
            Size = new Size(330, 90);
            string[] eixos = { "dx", "dy", "dz" };
            for (int j = 0; j < 3; j++)
                Controls.Add(new Label() { Text = eixos[j], Location = new Point(120 + j * 70, 16), AutoSize = true });
            string[] pontas = { cLanguage.GetString("FrmInicio"), cLanguage.GetString("FrmFim") };
            for (int i = 0; i < 2; i++)
            {
                Controls.Add(new Label() { Text = pontas[i], Location = new Point(10, 36 + i * 26), Size = new Size(105, 22) });
                for (int j = 0; j < 3; j++)
                {
                    TextBoxLength tb = new TextBoxLength() { Name = "tbOffset" + (i * 3 + j), Location = new Point(120 + j * 70, 36 + i * 26), Size = new Size(62, 20) };
                    tbOffsets[i * 3 + j] = tb;
                    Controls.Add(tb);
                }
            }
        }

        internal void SetValues(double dx1, double dy1, double dz1, double dx2, double dy2, double dz2)
        {
            double[] v = { dx1, dy1, dz1, dx2, dy2, dz2 };
            for (int i = 0; i < 6; i++) tbOffsets[i].Number = v[i];
        }

        internal double this[int i] { get { return tbOffsets[i].Number; } }
    }
}
