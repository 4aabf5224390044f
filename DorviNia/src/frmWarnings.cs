/*
 * Shows a list of cWarning objects as a tree. Each warning's Message array is a path: the leading
 * entries become group nodes, shared by warnings that have the same text at the same level, and
 * the last entry becomes a leaf tagged with the warning. Leaves of warnings not yet displayed are
 * drawn red and then marked as shown. Selecting a leaf that has an action description enables a
 * button labelled with it, which runs the warning's Action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace DorviNia
{
    public class frmWarnings : System.Windows.Forms.Form
    {
        /// <summary>
        /// This reference is read only on load, by Atualiza.
        /// </summary>
        List<cWarning> list;
        private System.Windows.Forms.Button btLimpa;
        private System.Windows.Forms.Button btSelecPeca;
        private System.Windows.Forms.TreeView treeView1;

        /// <summary>
        /// The last node selected; btSelecPeca_Click acts on it.
        /// </summary>
        TreeNode actualNode = null;
        private System.ComponentModel.IContainer components = null;

        public frmWarnings(List<cWarning> list)
        {
            InitializeComponent();
            this.list = list;
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Atualiza();
            // The button stays disabled until a leaf with an action is selected.
            btSelecPeca.Enabled = false;
        }

        /// <summary>
        /// This is a find-or-create: the first root with exactly matching text is reused. For
        /// example, {"A","x"} and {"A","y"} share one root "A".
        /// </summary>
        TreeNode FindRootNode(TreeView view, string nomeNode)
        {
            for (int i = 0; i < view.Nodes.Count; i++)
            {
                TreeNode nod = view.Nodes[i];
                if (nod.Text == nomeNode) return nod;
            }
            TreeNode n1 = new TreeNode(nomeNode);
            view.Nodes.Add(n1);
            return n1;
        }
        /// <summary>
        /// Same find-or-create rule as FindRootNode, applied among the children of nodeFather.
        /// </summary>
        TreeNode FindNode(TreeNode nodeFather, string nomeNode)
        {
            for (int i = 0; i < nodeFather.Nodes.Count; i++)
            {
                TreeNode nod = nodeFather.Nodes[i];
                if (nod.Text == nomeNode) return nod;
            }
            TreeNode n1 = new TreeNode(nomeNode);
            nodeFather.Nodes.Add(n1);
            return n1;
        }

        void Atualiza()
        {
            // Clearing first keeps a rebuilt tree from duplicating groups.
            treeView1.Nodes.Clear();
            foreach (cWarning war in list)
            {
                string[] texto = war.Message;
                TreeNode node = null;
                // For {"Part 1","Hole"}, i=0 finds or creates root "Part 1", and i=1 adds the leaf
                // under it. A one-entry message becomes a root leaf, and an empty array adds
                // nothing. Leaves are never merged, so two equal warnings give two leaves.
                for (int i = 0; i < texto.Length; i++)
                {
                    if (i == texto.Length - 1)
                    {
                        TreeNode nfilho;
                        if (cWarnings.ShowDebugInformation) nfilho = new TreeNode(texto[i] + "(" + war.FileName + " " + war.LineNumber.ToString() + ")");
                        else nfilho = new TreeNode(texto[i]);
                        nfilho.Tag = war;
                        // The flag lives on the warning itself, so red marks it only the first
                        // time any frmWarnings shows it.
                        if (!war.AlreadyShowed)
                        {
                            nfilho.ForeColor = System.Drawing.Color.Red;
                            war.AlreadyShowed = true;
                        }
                        if (i == 0) treeView1.Nodes.Add(nfilho);
                        else node.Nodes.Add(nfilho);

                    }
                    else
                    {
                        if (node != null) node = FindNode(node, texto[i]);
                        else node = FindRootNode(treeView1, texto[i]);
                    }
                }
            }
        }

        private void btSelecPeca_Click(object sender, EventArgs e)
        {
            // Group nodes have no Tag, so clicking with one selected does nothing.
            if (actualNode != null)
                if (actualNode.Tag is cWarning)
                {
                    cWarning war = actualNode.Tag as cWarning;
                    war.Action();
                }
        }

        private void btLimpa_Click(object sender, EventArgs e)
        {
            // This empties the shared cWarnings collection, not this form's list field.
            cWarnings.Clear();
            Close();
        }

        private void TreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            actualNode = e.Node;
            // A group node, or no node, resets the button.
            if (actualNode != null && actualNode.Tag is cWarning)
            {
                cWarning war = actualNode.Tag as cWarning;
                // A null description means the warning has no action to offer.
                if (war.ActionDescr() != null)
                {
                    btSelecPeca.Text = war.ActionDescr();
                    btSelecPeca.Enabled = true;
                }
                else
                {
                    btSelecPeca.Text = "";
                    btSelecPeca.Enabled = false;
                }
            }
            else
            {
                btSelecPeca.Text = "";
                btSelecPeca.Enabled = false;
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWarnings));
            btLimpa = new System.Windows.Forms.Button();
            btSelecPeca = new System.Windows.Forms.Button();
            treeView1 = new System.Windows.Forms.TreeView();
            SuspendLayout();
            // 
            // btLimpa
            // 
            resources.ApplyResources(btLimpa, "btLimpa");
            btLimpa.Name = "btLimpa";
            btLimpa.UseVisualStyleBackColor = true;
            btLimpa.Click += new System.EventHandler(btLimpa_Click);
            // 
            // btSelecPeca
            // 
            resources.ApplyResources(btSelecPeca, "btSelecPeca");
            btSelecPeca.Name = "btSelecPeca";
            btSelecPeca.UseVisualStyleBackColor = true;
            btSelecPeca.Click += new System.EventHandler(btSelecPeca_Click);
            // 
            // treeView1
            // 
            resources.ApplyResources(treeView1, "treeView1");
            treeView1.Name = "treeView1";
            treeView1.AfterSelect += new TreeViewEventHandler(TreeView1_AfterSelect);
            // 
            // frmWarnings
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(treeView1);
            Controls.Add(btSelecPeca);
            Controls.Add(btLimpa);
            Name = "frmWarnings";
            ResumeLayout(false);
        }
    }
}
