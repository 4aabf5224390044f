/*
 * Searches the given parts for missing weld lines on the model's background worker and lets the
 * user inspect each result in the 3D view. The form builds a MissingWeldsWorkUnit and hands it to
 * the shared model. The unit asks WeldMissing for each part's missing lines, drops geometric
 * duplicates and stops past a count limit. The model's completion event then copies the unit's
 * list into the form and fills the list box. Picking an entry draws a cylinder over that line and
 * zooms to it. The Find button writes the text-box values into static search settings before
 * starting a new unit.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TkWelds;
using DorviNia;
using devDept.Graphics;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot;

namespace TkClasses
{
	/// <summary>
	/// A top-most window tied to one model and one fixed set of parts for its whole life.
	/// </summary>
	public class FrmMissingWelds : Form
	{
		#region Fields

		TkPeca[] ListPecas;
		/// <summary>
		/// The shared model. It runs the work unit, raises the completion and cancel events, and
		/// holds the highlight mesh.
		/// </summary>
		devDept.Eyeshot.Model vp;

        /// <summary>
        /// One missing weld line, with the ID of the part it was found on and the ID of the other
        /// part. ToString gives the list text, for example "Weld 5-7".
        /// </summary>
        private class WeldData
        {
            public Line weldLine;
            public int Peca1ID;
            public int Peca2ID;
            public override string ToString()
            {
                return "Weld " +
                    Peca1ID.ToString() + "-" +
                    Peca2ID.ToString();
            }
        }

        /// <summary>
        /// Null until the first search completes, then replaced as a whole by each completed unit's
        /// list. The list box and the selection handler both index into it.
        /// </summary>
        List<WeldData> listWeldData;

        /// <summary>
        /// Built in OnLoad around the text boxes and seeded from the current static settings, so
        /// they are null before the form loads.
        /// </summary>
        TsTextBoxDouble MinWeldLength;
        TsTextBoxDouble MaxEdgeFaceDist;
        TsTextBoxDouble MaxParallelDist;
        #endregion

        #region WorkUnit MissingWeldsWorkUnit class



        /// <summary>
        /// Background search over the given parts; results are read from listWeldData and ErroMsg
        /// once the model reports completion.
        /// </summary>
        private class MissingWeldsWorkUnit : devDept.Eyeshot.WorkUnit
        {
            TkPeca[] ListPecas;
            public List<WeldData> listWeldData;
            /// <summary>
            /// Count above which the search stops early.
            /// </summary>
            int Limite;
            /// <summary>
            /// Set only when the limit is exceeded; the form shows it in place of the "none found"
            /// message.
            /// </summary>
            public string ErroMsg = null;

            /// <summary>
            /// Only stores its inputs. The result list is created in DoWork, so it stays null until
            /// the work starts.
            /// </summary>
            public MissingWeldsWorkUnit(TkPeca[] ListPecas, int Limite)
            {
                this.ListPecas = ListPecas;
                this.Limite = Limite;
            }

            /// <summary>
            /// Runs on the model's BackgroundWorker. Each part is searched on its own, so a line
            /// between two selected parts can be reported from both sides; IsAlreadyListed removes
            /// the second report.
            /// </summary>
            protected override void DoWork(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs)
            {
                listWeldData = new List<WeldData>();

                // Counts finished parts for the progress report.
                int n = 0;
                foreach(TkPeca peca in ListPecas)
                {
                    WeldMissing.WeldLineMissing[] missingLines =
                        WeldMissing.FindMissingWeldLines(peca);
                    foreach(WeldMissing.WeldLineMissing wlm in missingLines)
                    {
                        WeldData wd = new WeldData
                        {
                            weldLine = wlm.WeldLine,
                            Peca1ID = peca.Identificador.ID,
                            Peca2ID = wlm.OtherPartID
                        };

                        if (!IsAlreadyListed(wd))
                        {
                            listWeldData.Add(wd);
                            // Checked after the add, so a stopped run keeps Limite + 1 entries (31
                            // with the default limit of 30), and all of them are shown.
                            if (listWeldData.Count > Limite)
                            {
                                ErroMsg = "Too many missing welds. Not all items will be shown";
                                return;
                            }
                        }
                        // Checked after every line, duplicates included. On cancel it returns with
                        // the entries gathered so far.
                        if (Cancelled(worker, doWorkEventArgs)) return;
                    }
                    // Progress advances once per part, not once per line.
                    UpdateProgress(++n, ListPecas.Length, "Looking for missing welds...", worker, false);
                }

               
            }

            /// <summary>
            /// A linear scan over the entries kept so far. The limit keeps the list at no more than
            /// Limite + 1 entries.
            /// </summary>
            private bool IsAlreadyListed(WeldData wd)
            {
                foreach (WeldData listed in listWeldData)
                {
                    // Duplicates are judged by line geometry within 0.1, not by part IDs, so the
                    // same line reported as 5-7 and again as 7-5 is kept once.
                    if (LineCollection.IsTheSame(wd.weldLine, listed.weldLine, 0.1))
                        return true;
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// The highlight cylinder currently in the model, or null when none is shown.
        /// </summary>
        devDept.Eyeshot.Entities.Mesh lastWeldMesh = null;
        /// <summary>
        /// Passed to each new work unit as its stop limit.
        /// </summary>
        int MissingWeldsLimit = 30;
        private ListBox listBoxWelds;
        private GroupBox groupBox1;
        private System.ComponentModel.IContainer components = null;
        Button btFind;
        TextBox tbMaxParallelDist;
        TextBox tbMaxEdgeFaceDist;
        TextBox tbMinWeldLength;
        private Label label4;
        private Label label1;
        private Label label5;
        private Button btStop;
        CheckBox checkSameAssembly;

        #region Constructors
        /// <summary>
        /// The model events subscribed here are removed again in OnClosing.
        /// </summary>
        public FrmMissingWelds(TkPeca[] ListPecas, devDept.Eyeshot.Model vp)
        {
            InitializeComponent();
            this.ListPecas = ListPecas;
            this.vp = vp;
            TsTopMostForms.RegisterForm(this);

            vp.WorkCompleted += Vp_WorkCompleted;
            vp.WorkCancelled += Vp_WorkCancelled;
        }

        /// <summary>
        /// Only asks the model to stop; the work unit notices through Cancelled between lines.
        /// </summary>
        private void btStop_Click(object sender, EventArgs e)
        {
            vp.CancelWork();
        }

        /// <summary>
        /// The list box keeps whatever it showed before the cancelled run.
        /// </summary>
        private void Vp_WorkCancelled(object sender, EventArgs e)
        {
            btStop.Enabled = false;
        }

        private void Vp_WorkCompleted(object sender, WorkCompletedEventArgs e)
        {
            btStop.Enabled = false;
            // The model raises this for every work unit it runs, so only results from this search
            // are taken.
            if (e.WorkUnit is MissingWeldsWorkUnit wu2)
            {
                listWeldData = wu2.listWeldData;
                // The two messages cannot both apply, because the limit message needs more than 30
                // entries.
                if (wu2.ErroMsg != null)
                    TsShowDialog.Message(wu2.ErroMsg, null);
                else
                    if (listWeldData.Count == 0)
                    TsShowDialog.Message("No missing welds found!.", null);

                AtualizaLista();
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Opens the window for the selected entities that carry a TkPeca and starts the search at
        /// once.
        /// </summary>
        public static void FromSelectedParts(devDept.Eyeshot.Model vp)
        {
            List<TkPeca> Listapecas = new List<TkPeca>();
            foreach (var item in vp.Entities)
            {
                if ((item.Selected) && (item.EntityData is TkPeca peca))
                    Listapecas.Add(peca);
            }
            // No window opens unless at least one selected entity carries a TkPeca.
            if (Listapecas.Count > 0)
            {
                FrmMissingWelds fmw = new FrmMissingWelds(Listapecas.ToArray(), vp);
                fmw.Show();
                // The first search runs with the static settings as they stand, before the user
                // can edit the text boxes.
                fmw.MontaListaSoldasFaltantes();
            }
            else
                TsShowDialog.Message("You need to select parts first", "Ops");
        }

        #endregion

        /// <summary>
        /// Runs on the first Show, which creates the number wrappers that btRecalc_Click later
        /// reads.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            MinWeldLength = new TsTextBoxDouble(ref tbMinWeldLength, 0, CreateWelds.MinimumLength, 3, 1000);
            MaxEdgeFaceDist = new TsTextBoxDouble(ref tbMaxEdgeFaceDist, 0, CreateWelds.Tolerance, 0, 20);
            MaxParallelDist = new TsTextBoxDouble(ref tbMaxParallelDist, 0, WeldMissing.MinDistanceBetweenLines, 3, 300);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // The model is passed in from outside, so these handlers are detached to stop it
            // calling back into this closed form.
            vp.WorkCompleted -= Vp_WorkCompleted;
            vp.WorkCancelled -= Vp_WorkCancelled;
            // The highlight mesh is added to the shared model, so it has to be removed when the
            // window closes.
            if (lastWeldMesh != null)
            {
                vp.Entities.Remove(lastWeldMesh);
                vp.Invalidate();
            }
            // Stops any search still running. The handlers are already detached, so its result
            // never reaches this form.
            vp.CancelWork();
        }

        /// <summary>
        /// Creates a new work unit on each call. Stop stays enabled until the model reports
        /// completion or cancellation.
        /// </summary>
        internal void MontaListaSoldasFaltantes()
        {
            MissingWeldsWorkUnit mwwu = new MissingWeldsWorkUnit(ListPecas, MissingWeldsLimit);
            vp.StartWork(mwwu);
            btStop.Enabled = true;
        }

        /// <summary>
        /// Fills the box in the same order as listWeldData, which the selection handler relies on.
        /// </summary>
        private void AtualizaLista()
        {
            listBoxWelds.Items.Clear();
            foreach (WeldData wd in listWeldData)
            {
                listBoxWelds.Items.Add(wd.ToString());
            }
        }

        private void ListBoxWelds_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only one highlight mesh is kept in the model; the previous one is removed before the
            // next is added.
            if (lastWeldMesh != null)
                vp.Entities.Remove(lastWeldMesh);

            // Is -1 when the selection is cleared. In that case the old mesh is removed and the
            // view is only redrawn.
            int index = listBoxWelds.SelectedIndex;
            if (index > -1)
            {
                // The list box is filled from listWeldData in the same order, so the selected
                // index maps directly to an entry.
                WeldData wd = listWeldData[index];
                lastWeldMesh = CreateMeshLine(wd.weldLine);
                
                vp.Entities.Add(lastWeldMesh);
                // Leaves only the new mesh selected, so the zoom below frames just that weld.
                vp.Entities.ClearSelection();
                lastWeldMesh.Selected = true;
                vp.ZoomFitSelectedLeaves();
                vp.Focus();

            }
            vp.Invalidate();
        }

        /// <summary>
        /// Builds a cylinder of radius 4 with 8 slices from the line's start point to its end
        /// point, so even a thin line is easy to see.
        /// </summary>
        private Mesh CreateMeshLine(Line weldLine)
        {
            Mesh mesh = Mesh.CreateCylinder(4, weldLine.StartPoint, weldLine.EndPoint, 8);
            mesh.Color = Color.LightGray;
            mesh.ColorMethod = colorMethodType.byLayer;

            return mesh;
        }

        /// <summary>
        /// Starts a new search with the values currently in the text boxes and the checkbox.
        /// </summary>
        private void btRecalc_Click(object sender, EventArgs e)
        {
            // These are static settings, so the new values also hold outside this window and for
            // later searches.
            CreateWelds.MinimumLength = MinWeldLength.Number;
            CreateWelds.Tolerance = MaxEdgeFaceDist.Number;
            WeldMissing.MinDistanceBetweenLines = MaxParallelDist.Number;
            WeldMissing.AtTheSameAssemblyOnly = checkSameAssembly.Checked;

            // Only the visible list is cleared here; listWeldData keeps the old results until the
            // new search completes.
            listBoxWelds.Items.Clear();
            MontaListaSoldasFaltantes();
        }

        #region IDisposable Support

        /// <summary>
        /// Releases the designer component container before the base form disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. It wires Find to btRecalc_Click, Stop to btStop_Click and the list
        /// box to the selection handler. Stop starts disabled, and same-assembly-only starts
        /// checked.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMissingWelds));
			this.listBoxWelds = new System.Windows.Forms.ListBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbMinWeldLength = new System.Windows.Forms.TextBox();
			this.tbMaxEdgeFaceDist = new System.Windows.Forms.TextBox();
			this.tbMaxParallelDist = new System.Windows.Forms.TextBox();
			this.btFind = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btStop = new System.Windows.Forms.Button();
			this.checkSameAssembly = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listBoxWelds
			// 
			this.listBoxWelds.FormattingEnabled = true;
			this.listBoxWelds.Location = new System.Drawing.Point(13, 13);
			this.listBoxWelds.Name = "listBoxWelds";
			this.listBoxWelds.Size = new System.Drawing.Size(168, 277);
			this.listBoxWelds.TabIndex = 0;
			this.listBoxWelds.SelectedIndexChanged += new System.EventHandler(this.ListBoxWelds_SelectedIndexChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkSameAssembly);
			this.groupBox1.Controls.Add(this.btStop);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.btFind);
			this.groupBox1.Controls.Add(this.tbMaxParallelDist);
			this.groupBox1.Controls.Add(this.tbMaxEdgeFaceDist);
			this.groupBox1.Controls.Add(this.tbMinWeldLength);
			this.groupBox1.Location = new System.Drawing.Point(188, 13);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(214, 164);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Parameters";
			// 
			// tbMinWeldLength
			// 
			this.tbMinWeldLength.Location = new System.Drawing.Point(119, 20);
			this.tbMinWeldLength.Name = "tbMinWeldLength";
			this.tbMinWeldLength.Size = new System.Drawing.Size(80, 20);
			this.tbMinWeldLength.TabIndex = 0;
			// 
			// tbMaxEdgeFaceDist
			// 
			this.tbMaxEdgeFaceDist.Location = new System.Drawing.Point(119, 47);
			this.tbMaxEdgeFaceDist.Name = "tbMaxEdgeFaceDist";
			this.tbMaxEdgeFaceDist.Size = new System.Drawing.Size(80, 20);
			this.tbMaxEdgeFaceDist.TabIndex = 1;
			// 
			// tbMaxParallelDist
			// 
			this.tbMaxParallelDist.Location = new System.Drawing.Point(119, 74);
			this.tbMaxParallelDist.Name = "tbMaxParallelDist";
			this.tbMaxParallelDist.Size = new System.Drawing.Size(80, 20);
			this.tbMaxParallelDist.TabIndex = 2;
			// 
			// btFind
			// 
			this.btFind.Location = new System.Drawing.Point(123, 132);
			this.btFind.Name = "btFind";
			this.btFind.Size = new System.Drawing.Size(75, 23);
			this.btFind.TabIndex = 3;
			this.btFind.Text = "Find";
			this.btFind.UseVisualStyleBackColor = true;
			this.btFind.Click += new System.EventHandler(this.btRecalc_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 13);
			this.label4.TabIndex = 4;
			this.label4.Text = "Min. weld length";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 51);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(103, 13);
			this.label5.TabIndex = 5;
			this.label5.Text = "Max. edge-face dist.";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 78);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(87, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Parallel lines dist.";
			// 
			// btStop
			// 
			this.btStop.Enabled = false;
			this.btStop.Location = new System.Drawing.Point(42, 132);
			this.btStop.Name = "btStop";
			this.btStop.Size = new System.Drawing.Size(75, 23);
			this.btStop.TabIndex = 7;
			this.btStop.Text = "Stop";
			this.btStop.UseVisualStyleBackColor = true;
			this.btStop.Click += new System.EventHandler(this.btStop_Click);
			// 
			// checkSameAssembly
			// 
			this.checkSameAssembly.AutoSize = true;
			this.checkSameAssembly.Checked = true;
			this.checkSameAssembly.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkSameAssembly.Location = new System.Drawing.Point(6, 101);
			this.checkSameAssembly.Name = "checkSameAssembly";
			this.checkSameAssembly.Size = new System.Drawing.Size(177, 17);
			this.checkSameAssembly.TabIndex = 8;
			this.checkSameAssembly.Text = "Parts at the same Assembly only";
			this.checkSameAssembly.UseVisualStyleBackColor = true;
			// 
			// FrmMissingWelds
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(413, 303);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.listBoxWelds);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmMissingWelds";
			this.Text = "Missing Welds";
			this.TopMost = true;
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
