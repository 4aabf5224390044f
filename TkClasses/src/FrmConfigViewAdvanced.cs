/*
 * An advanced settings dialog for one viewport. OnLoad copies the viewport's flags into the
 * checkboxes and snapshots four of them. OK writes the checkboxes back and regenerates every view
 * of the current model only when one of those four changed. Apply writes the same flags, except
 * the boolean-operations switch, to static ConfigView members. The boolean-operations checkbox is
 * locked off when TkPeca.BooleanOperationsLigada is false.
 */
using System;
using System.Windows.Forms;
using DorviNia;
using System.Globalization;
using TkLanguages;

namespace TkClasses
{
  public class FrmConfigViewAdvanced : Form
  {
    private TkViewPort vp;
    private CheckBox checkPlanosCorte;
    private CheckBox checkEixoLocais;
    private Button btOK;
    private Button btCancela;
    private GroupBox groupBox1;
    private CheckBox checkPlanoParafusos;
    private CheckBox checkShowCutFit;
    private CheckBox checkShowBoolean;
    private CheckBox checkBooleanOperations;
    private CheckBox checkPlanoContourPlate;
    private GroupBox groupBox2;
    private CheckBox checkShowBooleanWhenClick;
    private GroupBox groupBox3;
    private CheckBox checkShowBooleanProblems;
    private Button btApply;

    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Snapshots compared in the OK handler to decide whether views must be regenerated. OnLoad
    /// overwrites all four, so these initial values are only seen if OnLoad has not run.
    /// </summary>
    private bool previousConsideraPlanoCorte = true;
    private bool previousShowBooleanParts = false;
    private bool previousDoBooleanOperations = true;
    private bool previousShowProblemsBoolean = true;

    public FrmConfigViewAdvanced(TkViewPort vp)
    {
      System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(cLanguage.Cultura);

      InitializeComponent();

      this.vp = vp;
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // When TkPeca.BooleanOperationsLigada is false, the global TkObject.DoBooleanOperations is
      // forced to false as soon as the form loads, even if the dialog is then cancelled.
      if (TkPeca.BooleanOperationsLigada)
      {
        checkBooleanOperations.Checked = TkObject.DoBooleanOperations;
        previousDoBooleanOperations = TkObject.DoBooleanOperations;
      }
      else
      {
        checkBooleanOperations.Checked = false;
        checkBooleanOperations.Enabled = false;

        previousDoBooleanOperations = false;
        TkObject.DoBooleanOperations = false;
      }

      checkShowBooleanProblems.Checked = vp.View.ConfigView.ShowProblemsBooleans;
      checkPlanosCorte.Checked = vp.View.ConfigView.consideraPlanoCorte;
      checkEixoLocais.Checked = vp.View.ConfigView.showLocalAxis;
      checkPlanoParafusos.Checked = vp.View.ConfigView.showPlanoParafusos;
      checkShowCutFit.Checked = vp.View.ConfigView.showPlanosCorteAtPick;
      checkShowBooleanWhenClick.Checked = vp.View.ConfigView.showBooleansAtPick;
      checkShowBoolean.Checked = vp.View.ConfigView.showBooleanParts;
      checkPlanoContourPlate.Checked = vp.View.ConfigView.showPlanoContourPlateAtPick;

      previousConsideraPlanoCorte = vp.View.ConfigView.consideraPlanoCorte;
      previousShowBooleanParts = vp.View.ConfigView.showBooleanParts;
      previousShowProblemsBoolean = vp.View.ConfigView.ShowProblemsBooleans;
    }

    /// <summary>
    /// Writes static ConfigView members rather than the viewport, and leaves
    /// TkObject.DoBooleanOperations untouched.
    /// </summary>
    private void BtApply_Click(object sender, EventArgs e)
    {
      ConfigView.ShowProblemsBooleans = checkShowBooleanProblems.Checked;
      ConfigView.ConsideraPlanoCorte = checkPlanosCorte.Checked;
      ConfigView.ShowLocalAxis = checkEixoLocais.Checked;
      ConfigView.ShowPlanoParafusos = checkPlanoParafusos.Checked;
      ConfigView.ShowPlanosCorteAtPick = checkShowCutFit.Checked;
      ConfigView.ShowBooleanAtPick = checkShowBooleanWhenClick.Checked;
      ConfigView.ShowBooleanParts = checkShowBoolean.Checked;
      ConfigView.ShowPlanoContouPlateAtPick = checkPlanoContourPlate.Checked;
    }

    private void BtCancela_Click(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Runs before the form closes, because btOK's DialogResult of OK ends a modal showing once
    /// this handler returns.
    /// </summary>
    private void BtOK_Click(object sender, EventArgs e)
    {
      vp.View.ConfigView.ShowProblemsBooleans = checkShowBooleanProblems.Checked;
      vp.View.ConfigView.consideraPlanoCorte = checkPlanosCorte.Checked;
      vp.View.ConfigView.showLocalAxis = checkEixoLocais.Checked;
      vp.View.ConfigView.showPlanoParafusos = checkPlanoParafusos.Checked;
      vp.View.ConfigView.showPlanosCorteAtPick = checkShowCutFit.Checked;
      vp.View.ConfigView.showBooleansAtPick = checkShowBooleanWhenClick.Checked;
      vp.View.ConfigView.showBooleanParts = checkShowBoolean.Checked;
      // This flag is global on TkObject rather than per viewport, so it affects every view.
      TkObject.DoBooleanOperations = checkBooleanOperations.Checked;
      vp.View.ConfigView.showPlanoContourPlateAtPick = checkPlanoContourPlate.Checked;

      // Only these four settings trigger a regeneration. For example, toggling only the local-axis
      // box writes the flag, but this handler neither regenerates nor redraws.
      if ((vp.View.ConfigView.showBooleanParts != previousShowBooleanParts) ||
        (TkObject.DoBooleanOperations != previousDoBooleanOperations) ||
        (vp.View.ConfigView.consideraPlanoCorte != previousConsideraPlanoCorte)
        || vp.View.ConfigView.ShowProblemsBooleans != previousShowProblemsBoolean)
      {
        TkModel model = TkModel.Current;
        // With no current model, the new flags are stored and nothing is regenerated.
        if (model != null)
          TsDraw.RegenAllViews(model);
      }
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
    /// Texts and layout come from the resource file. AcceptButton makes Enter run the OK handler.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmConfigViewAdvanced));
      this.checkPlanosCorte = new System.Windows.Forms.CheckBox();
      this.checkEixoLocais = new System.Windows.Forms.CheckBox();
      this.btOK = new System.Windows.Forms.Button();
      this.btCancela = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.checkBooleanOperations = new System.Windows.Forms.CheckBox();
      this.checkShowBoolean = new System.Windows.Forms.CheckBox();
      this.checkPlanoContourPlate = new System.Windows.Forms.CheckBox();
      this.checkShowCutFit = new System.Windows.Forms.CheckBox();
      this.checkPlanoParafusos = new System.Windows.Forms.CheckBox();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.checkShowBooleanWhenClick = new System.Windows.Forms.CheckBox();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.checkShowBooleanProblems = new System.Windows.Forms.CheckBox();
      this.btApply = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.SuspendLayout();
      // 
      // checkPlanosCorte
      // 
      resources.ApplyResources(this.checkPlanosCorte, "checkPlanosCorte");
      this.checkPlanosCorte.Name = "checkPlanosCorte";
      this.checkPlanosCorte.UseVisualStyleBackColor = true;
      // 
      // checkEixoLocais
      // 
      resources.ApplyResources(this.checkEixoLocais, "checkEixoLocais");
      this.checkEixoLocais.Name = "checkEixoLocais";
      this.checkEixoLocais.UseVisualStyleBackColor = true;
      // 
      // btOK
      // 
      resources.ApplyResources(this.btOK, "btOK");
      this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btOK.Name = "btOK";
      this.btOK.UseVisualStyleBackColor = true;
      this.btOK.Click += new System.EventHandler(this.BtOK_Click);
      // 
      // btCancela
      // 
      resources.ApplyResources(this.btCancela, "btCancela");
      this.btCancela.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btCancela.Name = "btCancela";
      this.btCancela.UseVisualStyleBackColor = true;
      this.btCancela.Click += new System.EventHandler(this.BtCancela_Click);
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.checkBooleanOperations);
      this.groupBox1.Controls.Add(this.checkShowBoolean);
      this.groupBox1.Controls.Add(this.checkPlanosCorte);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // checkBooleanOperations
      // 
      resources.ApplyResources(this.checkBooleanOperations, "checkBooleanOperations");
      this.checkBooleanOperations.Name = "checkBooleanOperations";
      this.checkBooleanOperations.UseVisualStyleBackColor = true;
      // 
      // checkShowBoolean
      // 
      resources.ApplyResources(this.checkShowBoolean, "checkShowBoolean");
      this.checkShowBoolean.Name = "checkShowBoolean";
      this.checkShowBoolean.UseVisualStyleBackColor = true;
      // 
      // checkPlanoContourPlate
      // 
      resources.ApplyResources(this.checkPlanoContourPlate, "checkPlanoContourPlate");
      this.checkPlanoContourPlate.Name = "checkPlanoContourPlate";
      this.checkPlanoContourPlate.UseVisualStyleBackColor = true;
      // 
      // checkShowCutFit
      // 
      resources.ApplyResources(this.checkShowCutFit, "checkShowCutFit");
      this.checkShowCutFit.Name = "checkShowCutFit";
      this.checkShowCutFit.UseVisualStyleBackColor = true;
      // 
      // checkPlanoParafusos
      // 
      resources.ApplyResources(this.checkPlanoParafusos, "checkPlanoParafusos");
      this.checkPlanoParafusos.Name = "checkPlanoParafusos";
      this.checkPlanoParafusos.UseVisualStyleBackColor = true;
      // 
      // groupBox2
      // 
      resources.ApplyResources(this.groupBox2, "groupBox2");
      this.groupBox2.Controls.Add(this.checkShowBooleanWhenClick);
      this.groupBox2.Controls.Add(this.checkPlanoContourPlate);
      this.groupBox2.Controls.Add(this.checkEixoLocais);
      this.groupBox2.Controls.Add(this.checkPlanoParafusos);
      this.groupBox2.Controls.Add(this.checkShowCutFit);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.TabStop = false;
      // 
      // checkShowBooleanWhenClick
      // 
      resources.ApplyResources(this.checkShowBooleanWhenClick, "checkShowBooleanWhenClick");
      this.checkShowBooleanWhenClick.Name = "checkShowBooleanWhenClick";
      this.checkShowBooleanWhenClick.UseVisualStyleBackColor = true;
      // 
      // groupBox3
      // 
      resources.ApplyResources(this.groupBox3, "groupBox3");
      this.groupBox3.Controls.Add(this.checkShowBooleanProblems);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.TabStop = false;
      // 
      // checkShowBooleanProblems
      // 
      resources.ApplyResources(this.checkShowBooleanProblems, "checkShowBooleanProblems");
      this.checkShowBooleanProblems.Name = "checkShowBooleanProblems";
      this.checkShowBooleanProblems.UseVisualStyleBackColor = true;
      // 
      // btApply
      // 
      resources.ApplyResources(this.btApply, "btApply");
      this.btApply.Name = "btApply";
      this.btApply.UseVisualStyleBackColor = true;
      this.btApply.Click += new System.EventHandler(this.BtApply_Click);
      // 
      // FrmConfigViewAdvanced
      // 
      this.AcceptButton = this.btOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btApply);
      this.Controls.Add(this.groupBox3);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.btCancela);
      this.Controls.Add(this.btOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmConfigViewAdvanced";
      this.TopMost = true;
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      this.ResumeLayout(false);

    }
  }
}
