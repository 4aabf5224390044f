/*
 * Shows the phases of the viewport's model in a grid and lets the user add, delete, rename and
 * make phases current, and move selected objects between phases. Every change to phases goes
 * through vp.Model.PhaseManager, and then Atualiza rebuilds the grid from ListPhases. Grid rows
 * are tied to phases only by the number in column 1, which NumFaseCursor and the selection
 * handlers read back. Entities are tied to phases by the Fase of the TkObject in their EntityData:
 * btSelFases reads it, btSelObjetos selects by it and btMudaFase writes it.
 */
using devDept.Graphics;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using DorviNia;
using TkLanguages;
using System.Globalization;
using System.Threading;

namespace TkClasses
 {
    public class FrmPhaseManager : Form
      {
        /// <summary>
        /// Atual shows "*" for the current phase, Num the phase number and Nome the name; the
        /// designer makes only Nome editable.
        /// </summary>
        private DataGridViewTextBoxColumn Atual;
        private DataGridViewTextBoxColumn Num;
        private DataGridViewTextBoxColumn Nome;
        /// <summary>
        /// Set once in the constructor; every handler reaches the phases and entities through it.
        /// </summary>
        private TkViewPort vp;

        private System.ComponentModel.IContainer components = null;
        private DataGridView dataGridView1;
        private GroupBox groupBox1;
        private Button btExcluir;
        private Button btAdicionar;
        private Button btSetAtual;
        private GroupBox groupBox2;
        private Button btSelObjetos;
        private Button btSelFases;
        private GroupBox groupBox3;
        private Button btMudaFase;
        private Button btOK;
       public FrmPhaseManager(TkViewPort vp)
        {
            // Must run before InitializeComponent, because the ComponentResourceManager picks
            // texts for the thread's UI culture; the setting stays on the thread afterwards.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(cLanguage.Cultura);
            InitializeComponent();
            this.vp = vp;
            TsTopMostForms.RegisterForm(this);        
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Filling waits for load, when vp is already set.
            Atualiza();
        }

        /// <summary>
        /// Rebuilds the grid with one row per phase, in ListPhases order. Call this after every
        /// change to the phase list.
        /// </summary>
        private void Atualiza()
        {
           List<Phase> ListPhases = vp.Model.PhaseManager.ListPhases; //todas as fases
           // Filling the rows is no rename; Mono raises CellValueChanged for added rows.
           dataGridView1.CellValueChanged -= dataGridView1_CellValueChanged;
           dataGridView1.Rows.Clear();
            foreach (Phase f in ListPhases)
            {
                string s = "";
                // With Atual 2 and phases 1, 2, 3, the rows become ("",1), ("*",2), ("",3).
                if (f.PhaseNum == vp.Model.PhaseManager.Atual) s = "*";
                dataGridView1.Rows.Add(s, f.PhaseNum, f.Nome);
            }
           // Reattached after filling so that only user edits reach ChangeName.
           dataGridView1.CellValueChanged += dataGridView1_CellValueChanged;
        }

        private void btAdicionar_Click(object sender, EventArgs e)
        {
            vp.Model.PhaseManager.AddPhase();
            Atualiza();
        }

        /// <summary>
        /// Maps the grid row under the cursor to a phase number by looking up, in ListPhases, the
        /// phase whose number is shown in that row, so sorting the grid does not change the result.
        /// </summary>
        private int NumFaseCursor()
        {
            int i = dataGridView1.CurrentCell.RowIndex;
            List<Phase> ListPhases = vp.Model.PhaseManager.ListPhases; //todas as fases
            // Convert.ToInt32 reads the shown number; First throws InvalidOperationException if no
            // phase has that number.
            Phase f = ListPhases.First(p => p.PhaseNum == Convert.ToInt32(dataGridView1.Rows[i].Cells[1].Value));
            return f.PhaseNum;
        }
        private void btSetAtual_Click(object sender, EventArgs e)
        {
            // Atualiza then moves the "*" to the new current row.
            vp.Model.PhaseManager.Atual = NumFaseCursor();
            Atualiza();
        }

        private void btExcluir_Click(object sender, EventArgs e)
        {
            vp.Model.PhaseManager.DelPhase(NumFaseCursor());
            Atualiza();
        }

        private void btSelFases_Click(object sender, EventArgs e)
        {
            
            //pega a lista de fases associadas a todos os objetos selecionados
            List<int> SelFases = new List<int>();
            // Collects the distinct phases of selected entities that carry a TkObject; all other
            // entities are ignored.
            foreach (Entity e1 in vp.Entities)
            {
                if (e1.EntityData is TkObject)
                {
                    if (e1.Selected)
                    {
                        TkObject tko = e1.EntityData as TkObject;
                        if (!(SelFases.Contains(tko.Fase))) SelFases.Add(tko.Fase);
                    }
                }
            }

            // Replaces the grid selection: if selected objects lie in phases 1 and 3, only the
            // rows numbered 1 and 3 end up selected.
            for (int i = 0; i < dataGridView1.Rows.Count; i++)//todas as fases do datagrid
            {
                string x = dataGridView1.Rows[i].Cells[1].Value.ToString();
                int y = Convert.ToInt32(x);
                dataGridView1.Rows[i].Selected = SelFases.Contains(y);
            }
        }

        private void BtOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btSelObjetos_Click(object sender, EventArgs e)
        {
            List<int> Self = new List<int>();
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                if (dataGridView1.Rows[i].Selected)
                {
                    string x = dataGridView1.Rows[i].Cells[1].Value.ToString();
                    int y = Convert.ToInt32(x);
                    Self.Add(y);
                }
            }

            // With no grid rows selected, the phase under the cursor is used instead.
            if (Self.Count == 0) Self.Add(NumFaseCursor());  

            // seleciona apenas os objetos da fase correspondente
            foreach (Entity ent in vp.Entities)
            {
                if (ent.EntityData is TkObject)
                {                    
                    TkObject tko = ent.EntityData as TkObject;
                    ent.Selected = Self.Contains(tko.Fase);
                }
                else 
                { ent.Selected = false; }
            }
            // Redraws the viewport so the new selection shows.
            vp.Invalidate();
        }

        private void btMudaFase_Click(object sender, EventArgs e)
        {
            int fase = NumFaseCursor();
            int cont = 0;
            // Moves every selected TkObject entity to the cursor's phase and counts them; the grid
            // needs no refresh since the phase list is unchanged.
            foreach (Entity ent in vp.Entities) //percorre a lista
            {
                if (ent.EntityData is TkObject)
                {
                    if (ent.Selected)
                    {
                        TkObject tko = ent.EntityData as TkObject;
                        tko.Fase = fase;
                        cont++;
                    }
                }
            }
            // Shows the count, a text from cLanguage and the phase number, e.g. "4 <text> 2" after
            // moving four objects to phase 2.
            TsShowDialog.Message(cont.ToString() + " " + cLanguage.GetString("objInFase", 153) + " " + fase.ToString());            
        }                     

        /// <summary>
        /// Reads the row of CurrentCell rather than e.RowIndex, and sends that row's number and
        /// name to ChangeName; Convert.ToString turns an empty cell into "".
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips the event when the grid has no current cell.
            if (dataGridView1.CurrentCell != null)
            {
                int i = dataGridView1.CurrentCell.RowIndex;
                string x = dataGridView1.Rows[i].Cells[1].Value.ToString();
                int num = Convert.ToInt32(x);
                string nome = Convert.ToString(dataGridView1.Rows[i].Cells[2].Value);
                vp.Model.PhaseManager.ChangeName(num, nome);                
            }            
        }

        private void frmPhaseManager_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form just as btOK does.
            if (e.KeyCode == Keys.Escape)
                Close();            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit dispose, not from a finalizer.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPhaseManager));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btExcluir = new System.Windows.Forms.Button();
            this.btAdicionar = new System.Windows.Forms.Button();
            this.btSetAtual = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btSelObjetos = new System.Windows.Forms.Button();
            this.btSelFases = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btMudaFase = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.Atual = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Nome = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Atual,
            this.Num,
            this.Nome});
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.btExcluir);
            this.groupBox1.Controls.Add(this.btAdicionar);
            this.groupBox1.Controls.Add(this.btSetAtual);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btExcluir
            // 
            resources.ApplyResources(this.btExcluir, "btExcluir");
            this.btExcluir.Name = "btExcluir";
            this.btExcluir.UseVisualStyleBackColor = true;
            this.btExcluir.Click += new System.EventHandler(this.btExcluir_Click);
            // 
            // btAdicionar
            // 
            resources.ApplyResources(this.btAdicionar, "btAdicionar");
            this.btAdicionar.Name = "btAdicionar";
            this.btAdicionar.UseVisualStyleBackColor = true;
            this.btAdicionar.Click += new System.EventHandler(this.btAdicionar_Click);
            // 
            // btSetAtual
            // 
            resources.ApplyResources(this.btSetAtual, "btSetAtual");
            this.btSetAtual.Name = "btSetAtual";
            this.btSetAtual.UseVisualStyleBackColor = true;
            this.btSetAtual.Click += new System.EventHandler(this.btSetAtual_Click);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.btSelObjetos);
            this.groupBox2.Controls.Add(this.btSelFases);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // btSelObjetos
            // 
            resources.ApplyResources(this.btSelObjetos, "btSelObjetos");
            this.btSelObjetos.Name = "btSelObjetos";
            this.btSelObjetos.UseVisualStyleBackColor = true;
            this.btSelObjetos.Click += new System.EventHandler(this.btSelObjetos_Click);
            // 
            // btSelFases
            // 
            resources.ApplyResources(this.btSelFases, "btSelFases");
            this.btSelFases.Name = "btSelFases";
            this.btSelFases.UseVisualStyleBackColor = true;
            this.btSelFases.Click += new System.EventHandler(this.btSelFases_Click);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.btMudaFase);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // btMudaFase
            // 
            resources.ApplyResources(this.btMudaFase, "btMudaFase");
            this.btMudaFase.Name = "btMudaFase";
            this.btMudaFase.UseVisualStyleBackColor = true;
            this.btMudaFase.Click += new System.EventHandler(this.btMudaFase_Click);
            // 
            // btOK
            // 
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.Name = "btOK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.BtOK_Click);
            // 
            // Atual
            // 
            resources.ApplyResources(this.Atual, "Atual");
            this.Atual.Name = "Atual";
            this.Atual.ReadOnly = true;
            // 
            // Num
            // 
            resources.ApplyResources(this.Num, "Num");
            this.Num.Name = "Num";
            this.Num.ReadOnly = true;
            // 
            // Nome
            // 
            resources.ApplyResources(this.Nome, "Nome");
            this.Nome.Name = "Nome";
            // 
            // frmPhaseManager
            // 
            this.AcceptButton = this.btOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.dataGridView1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPhaseManager";
            this.TopMost = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmPhaseManager_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
