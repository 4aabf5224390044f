/*
 * A dialog that edits how one viewport is drawn. OnLoad copies the viewport's display flags,
 * origin-symbol visibility, depth limits and text size into the controls, then disables the
 * controls that do not apply to the view type. The OK button writes the controls back to the
 * viewport and redraws it. The apply button writes the same controls to static ConfigView members
 * instead of the viewport. Other buttons open the display-filter, selection-filter and advanced
 * dialogs, passing the same viewport where they need one.
 */
using System;
using System.Windows.Forms;
using DorviNia;
using System.Globalization;
using TkLanguages;

namespace TkClasses
{
  public class FrmConfigView : Form
  {
    /// <summary>
    /// The viewport whose settings are read in OnLoad and written by OK; it is also handed to the
    /// display filter and the advanced dialog.
    /// </summary>
    private TkViewPort vp;
    private GroupBox groupBox1;
    private CheckBox checkGrid;
    private CheckBox checkBitola;
    private CheckBox checkPlanoCorte;
    private CheckBox checkEixo;
    private CheckBox checkSolido;
    private GroupBox groupBox2;
    private TextBox tbAbaixo;
    private Label label2;
    private Label label1;
    private TextBox tbAcima;
    private TextBox tbTamTexto;
    private Label label3;
    private Button btModifica;
    private Button btCancela;
    private GroupBox groupBox3;
    private RadioButton rbOrtogonal;
    private RadioButton rbPerspectiva;
    private Button btAppy;
    private CheckBox checkLinhasPontos;
    private Button btFiltroExibicao;
    private CheckBox checkParafusos;
    private CheckBox checkModoLinha;
    private Button btFiltroSelecao;
    private CheckBox checkCompSymbols;
    private CheckBox checkOriginSymbol;
    private Button btAdvanced;

    private System.ComponentModel.IContainer components = null;

    public FrmConfigView(TkViewPort vp)
    {
      // The UI culture is set before InitializeComponent because ApplyResources picks localized
      // texts and layout for the current UI culture.
      System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(cLanguage.Cultura);

      InitializeComponent();
      this.vp = vp;

      TsTopMostForms.RegisterForm(this);
    }

    /// <summary>
    /// The controls are filled on every load, so they always start from the viewport's present
    /// state rather than from earlier edits.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      checkModoLinha.Checked = TkModel.ModoLinha;
      checkSolido.Checked = vp.View.ConfigView.showMesh;
      checkEixo.Checked = vp.View.ConfigView.showAxis;
      checkPlanoCorte.Checked = vp.View.ConfigView.showPlanosCorte;
      checkBitola.Checked = vp.View.ConfigView.showTextoBitola;
      checkGrid.Checked = vp.View.ConfigView.showGrid;
      checkLinhasPontos.Checked = vp.View.ConfigView.showLinhasPontos;
      checkParafusos.Checked = vp.View.ConfigView.showParafusos;
      checkCompSymbols.Checked = vp.View.ConfigView.showComponentSymbols;
      checkOriginSymbol.Checked = vp.OriginSymbol.Visible;
      tbAcima.Text = UserUnits.LengthString(vp.View.DepthUp, 2);
      tbAbaixo.Text = UserUnits.LengthString(vp.View.DepthDown, 2);
      tbTamTexto.Text = vp.TamTexto.ToString();

      // Only AllModel3D checks a projection radio button, taken from the camera. Plano3D and
      // Plano2D disable both radio buttons, and Plano2D also disables the cut-plane box. Any other
      // view type leaves every control enabled.
      switch (vp.View.TipoView)
      {
        case TkView.eTipoView.AllModel3D:
          checkBitola.Enabled = false;
          tbAcima.Enabled = false;
          tbAbaixo.Enabled = false;
          tbTamTexto.Enabled = false;
          if (vp.Camera.ProjectionMode == devDept.Graphics.projectionType.Perspective)
            rbPerspectiva.Checked = true;
          else
            rbOrtogonal.Checked = true;
          break;
        case TkView.eTipoView.Plano3D:
          rbOrtogonal.Enabled = false;
          rbPerspectiva.Enabled = false;
          break;
        case TkView.eTipoView.Plano2D:
          checkPlanoCorte.Enabled = false;
          rbOrtogonal.Enabled = false;
          rbPerspectiva.Enabled = false;
          break;
      }
    }

    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);
    }

    /// <summary>
    /// Runs before the form closes, because the button's DialogResult of OK ends a modal showing
    /// once this handler returns.
    /// </summary>
    private void btModifica_Click(object sender, EventArgs e)
    {
      TkModel.ModoLinha = checkModoLinha.Checked;

      vp.View.ConfigView.showMesh = checkSolido.Checked;
      vp.View.ConfigView.showAxis = checkEixo.Checked;
      vp.View.ConfigView.showPlanosCorte = checkPlanoCorte.Checked;
      vp.View.ConfigView.showTextoBitola = checkBitola.Checked;
      vp.View.ConfigView.showGrid = checkGrid.Checked;
      vp.View.ConfigView.showLinhasPontos = checkLinhasPontos.Checked;
      vp.View.ConfigView.showParafusos = checkParafusos.Checked;
      vp.View.ConfigView.showComponentSymbols = checkCompSymbols.Checked;
      vp.OriginSymbol.Visible = checkOriginSymbol.Checked;

      vp.View.DepthUp = TsDlg.GetTextBoxLength(tbAcima, vp.View.DepthUp, 1d);
      vp.View.DepthDown = TsDlg.GetTextBoxLength(tbAbaixo, vp.View.DepthDown, 1d);
      // The text size is stored on the view first and then copied to vp.TamTexto, so both hold the
      // same value the next time OnLoad reads vp.TamTexto.
      vp.View.TamTexto = TsDlg.GetTextBox(tbTamTexto, vp.TamTexto, 1d);

      vp.TamTexto = vp.View.TamTexto;

      // The projection is changed only for 3D viewports, so the radio buttons disabled in plane
      // views are never read there.
      if (vp.Is3D)
      {
        if (rbPerspectiva.Checked)
          vp.Camera.ProjectionMode = devDept.Graphics.projectionType.Perspective;
        else
          vp.Camera.ProjectionMode = devDept.Graphics.projectionType.Orthographic;
      }
      // A single redraw after every setting is written shows all the changes at once.
      TsDraw.ReDrawAll(vp);
    }

    /// <summary>
    /// Writes to static ConfigView members and not to vp, so the open viewport does not change
    /// here.
    /// </summary>
    private void btAppy_Click(object sender, EventArgs e)
    {
      ConfigView.ShowSolidContorno = checkSolido.Checked;
      ConfigView.ShowLinhaEixo = checkEixo.Checked;
      ConfigView.ShowPlanosCorte = checkPlanoCorte.Checked;
      ConfigView.ShowTextoBitola = checkBitola.Checked;
      ConfigView.ShowGrid = checkGrid.Checked;
      ConfigView.ShowLinesPontos = checkLinhasPontos.Checked;
      ConfigView.ShowParafusos = checkParafusos.Checked;
      ConfigView.ShowComponentSymbols = checkCompSymbols.Checked;
      ConfigView.ShowOriginSymbol = checkOriginSymbol.Checked;

      // The depth below is stored as an absolute value, so an entry of -500 is kept as 500. The
      // depth above keeps its sign.
      ConfigView.ProfundidadeAbaixo = Math.Abs(TsDlg.GetTextBoxLength(tbAbaixo, ConfigView.ProfundidadeAbaixo, 1d));
      ConfigView.ProfundidadeAcima = TsDlg.GetTextBoxLength(tbAcima, ConfigView.ProfundidadeAcima, 1d);
      // Unlike the OK handler, the second argument here is the constant 15 rather than the current
      // value.
      ConfigView.TamTexto = TsDlg.GetTextBox(tbTamTexto, 15, 1d);

      // Any state other than orthographic checked, including neither button checked, selects
      // perspectiva.
      if (rbOrtogonal.Checked)
        ConfigView.Tipo3D = ConfigView.Tipo3DEnum.ortogonal;
      else
        ConfigView.Tipo3D = ConfigView.Tipo3DEnum.perspectiva;
    }

    /// <summary>
    /// Escape closes the form without writing any setting.
    /// </summary>
    private void frmConfigView_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape)
        Close();
    }

    private void btFiltro_Click(object sender, EventArgs e)
    {
      vp.View.Filtro.ShowFiltro(vp);
    }

    private void BtCancela_Click(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// This dialog is opened without the viewport.
    /// </summary>
    private void btFiltroSelecao_Click(object sender, EventArgs e)
    {
      FrmFiltroSelecao f = new FrmFiltroSelecao();
      TsShowDialog.ShowDialog(f);
    }

    private void btAdvanced_Click(object sender, EventArgs e)
    {
      FrmConfigViewAdvanced frm = new FrmConfigViewAdvanced(vp);
      TsShowDialog.ShowDialog(frm);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Texts, positions and sizes come from the resource file. Click handlers are wired here, and
    /// AcceptButton makes Enter trigger the OK handler.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmConfigView));
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.checkOriginSymbol = new System.Windows.Forms.CheckBox();
      this.checkCompSymbols = new System.Windows.Forms.CheckBox();
      this.checkParafusos = new System.Windows.Forms.CheckBox();
      this.checkLinhasPontos = new System.Windows.Forms.CheckBox();
      this.checkGrid = new System.Windows.Forms.CheckBox();
      this.checkBitola = new System.Windows.Forms.CheckBox();
      this.checkPlanoCorte = new System.Windows.Forms.CheckBox();
      this.checkEixo = new System.Windows.Forms.CheckBox();
      this.checkSolido = new System.Windows.Forms.CheckBox();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.tbAbaixo = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.tbAcima = new System.Windows.Forms.TextBox();
      this.tbTamTexto = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.btModifica = new System.Windows.Forms.Button();
      this.btCancela = new System.Windows.Forms.Button();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.rbOrtogonal = new System.Windows.Forms.RadioButton();
      this.rbPerspectiva = new System.Windows.Forms.RadioButton();
      this.btAppy = new System.Windows.Forms.Button();
      this.btFiltroExibicao = new System.Windows.Forms.Button();
      this.checkModoLinha = new System.Windows.Forms.CheckBox();
      this.btFiltroSelecao = new System.Windows.Forms.Button();
      this.btAdvanced = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.checkOriginSymbol);
      this.groupBox1.Controls.Add(this.checkCompSymbols);
      this.groupBox1.Controls.Add(this.checkParafusos);
      this.groupBox1.Controls.Add(this.checkLinhasPontos);
      this.groupBox1.Controls.Add(this.checkGrid);
      this.groupBox1.Controls.Add(this.checkBitola);
      this.groupBox1.Controls.Add(this.checkPlanoCorte);
      this.groupBox1.Controls.Add(this.checkEixo);
      this.groupBox1.Controls.Add(this.checkSolido);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // checkOriginSymbol
      // 
      resources.ApplyResources(this.checkOriginSymbol, "checkOriginSymbol");
      this.checkOriginSymbol.Name = "checkOriginSymbol";
      this.checkOriginSymbol.UseVisualStyleBackColor = true;
      // 
      // checkCompSymbols
      // 
      resources.ApplyResources(this.checkCompSymbols, "checkCompSymbols");
      this.checkCompSymbols.Name = "checkCompSymbols";
      this.checkCompSymbols.UseVisualStyleBackColor = true;
      // 
      // checkParafusos
      // 
      resources.ApplyResources(this.checkParafusos, "checkParafusos");
      this.checkParafusos.Name = "checkParafusos";
      this.checkParafusos.UseVisualStyleBackColor = true;
      // 
      // checkLinhasPontos
      // 
      resources.ApplyResources(this.checkLinhasPontos, "checkLinhasPontos");
      this.checkLinhasPontos.Name = "checkLinhasPontos";
      this.checkLinhasPontos.UseVisualStyleBackColor = true;
      // 
      // checkGrid
      // 
      resources.ApplyResources(this.checkGrid, "checkGrid");
      this.checkGrid.Name = "checkGrid";
      this.checkGrid.UseVisualStyleBackColor = true;
      // 
      // checkBitola
      // 
      resources.ApplyResources(this.checkBitola, "checkBitola");
      this.checkBitola.Name = "checkBitola";
      this.checkBitola.UseVisualStyleBackColor = true;
      // 
      // checkPlanoCorte
      // 
      resources.ApplyResources(this.checkPlanoCorte, "checkPlanoCorte");
      this.checkPlanoCorte.Name = "checkPlanoCorte";
      this.checkPlanoCorte.UseVisualStyleBackColor = true;
      // 
      // checkEixo
      // 
      resources.ApplyResources(this.checkEixo, "checkEixo");
      this.checkEixo.Name = "checkEixo";
      this.checkEixo.UseVisualStyleBackColor = true;
      // 
      // checkSolido
      // 
      resources.ApplyResources(this.checkSolido, "checkSolido");
      this.checkSolido.Name = "checkSolido";
      this.checkSolido.UseVisualStyleBackColor = true;
      // 
      // groupBox2
      // 
      resources.ApplyResources(this.groupBox2, "groupBox2");
      this.groupBox2.Controls.Add(this.tbAbaixo);
      this.groupBox2.Controls.Add(this.label2);
      this.groupBox2.Controls.Add(this.label1);
      this.groupBox2.Controls.Add(this.tbAcima);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.TabStop = false;
      // 
      // tbAbaixo
      // 
      resources.ApplyResources(this.tbAbaixo, "tbAbaixo");
      this.tbAbaixo.Name = "tbAbaixo";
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
      // tbAcima
      // 
      resources.ApplyResources(this.tbAcima, "tbAcima");
      this.tbAcima.Name = "tbAcima";
      // 
      // tbTamTexto
      // 
      resources.ApplyResources(this.tbTamTexto, "tbTamTexto");
      this.tbTamTexto.Name = "tbTamTexto";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // btModifica
      // 
      resources.ApplyResources(this.btModifica, "btModifica");
      this.btModifica.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btModifica.Name = "btModifica";
      this.btModifica.UseVisualStyleBackColor = true;
      this.btModifica.Click += new System.EventHandler(this.btModifica_Click);
      // 
      // btCancela
      // 
      resources.ApplyResources(this.btCancela, "btCancela");
      this.btCancela.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btCancela.Name = "btCancela";
      this.btCancela.UseVisualStyleBackColor = true;
      this.btCancela.Click += new System.EventHandler(this.BtCancela_Click);
      // 
      // groupBox3
      // 
      resources.ApplyResources(this.groupBox3, "groupBox3");
      this.groupBox3.Controls.Add(this.rbOrtogonal);
      this.groupBox3.Controls.Add(this.rbPerspectiva);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.TabStop = false;
      // 
      // rbOrtogonal
      // 
      resources.ApplyResources(this.rbOrtogonal, "rbOrtogonal");
      this.rbOrtogonal.Name = "rbOrtogonal";
      this.rbOrtogonal.TabStop = true;
      this.rbOrtogonal.UseVisualStyleBackColor = true;
      // 
      // rbPerspectiva
      // 
      resources.ApplyResources(this.rbPerspectiva, "rbPerspectiva");
      this.rbPerspectiva.Name = "rbPerspectiva";
      this.rbPerspectiva.TabStop = true;
      this.rbPerspectiva.UseVisualStyleBackColor = true;
      // 
      // btAppy
      // 
      resources.ApplyResources(this.btAppy, "btAppy");
      this.btAppy.Name = "btAppy";
      this.btAppy.UseVisualStyleBackColor = true;
      this.btAppy.Click += new System.EventHandler(this.btAppy_Click);
      // 
      // btFiltroExibicao
      // 
      resources.ApplyResources(this.btFiltroExibicao, "btFiltroExibicao");
      this.btFiltroExibicao.Name = "btFiltroExibicao";
      this.btFiltroExibicao.UseVisualStyleBackColor = true;
      this.btFiltroExibicao.Click += new System.EventHandler(this.btFiltro_Click);
      // 
      // checkModoLinha
      // 
      resources.ApplyResources(this.checkModoLinha, "checkModoLinha");
      this.checkModoLinha.Name = "checkModoLinha";
      this.checkModoLinha.UseVisualStyleBackColor = true;
      // 
      // btFiltroSelecao
      // 
      resources.ApplyResources(this.btFiltroSelecao, "btFiltroSelecao");
      this.btFiltroSelecao.Name = "btFiltroSelecao";
      this.btFiltroSelecao.UseVisualStyleBackColor = true;
      this.btFiltroSelecao.Click += new System.EventHandler(this.btFiltroSelecao_Click);
      // 
      // btAdvanced
      // 
      resources.ApplyResources(this.btAdvanced, "btAdvanced");
      this.btAdvanced.Name = "btAdvanced";
      this.btAdvanced.UseVisualStyleBackColor = true;
      this.btAdvanced.Click += new System.EventHandler(this.btAdvanced_Click);
      // 
      // FrmConfigView
      // 
      this.AcceptButton = this.btModifica;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btAdvanced);
      this.Controls.Add(this.checkModoLinha);
      this.Controls.Add(this.btFiltroSelecao);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.btCancela);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.btModifica);
      this.Controls.Add(this.btFiltroExibicao);
      this.Controls.Add(this.groupBox3);
      this.Controls.Add(this.tbTamTexto);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.btAppy);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FrmConfigView";
      this.TopMost = true;
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfigView_KeyDown);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
