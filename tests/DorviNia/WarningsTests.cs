using System.Linq;
using System.Windows.Forms;
using DorviNia;
using Xunit;

namespace Tests.DorviNia
{
    public class WarningsTests
    {
        [Fact]
        public void WarningsWindowGroupsByPathAndDropsRepeats()
        {
            cWarnings.Clear();
            cWarnings.ShowDebugInformation = false;
            cWarnings.Add(new cWarning("S2K import", "Frame 12", "Section not found"));
            cWarnings.Add(new cWarning("S2K import", "Frame 12", "Section not found"));
            cWarnings.Add(new cWarning("S2K import", "Frame 13", "Zero length"));
            cWarnings.Add(new cWarning("Lone warning"));
            cWarnings.ShowWarnings();

            Form frm = Application.OpenForms.Cast<Form>().OfType<frmWarnings>().Single();
            try
            {
                Assert.Equal("Warnings", frm.Text);
                TreeView tree = frm.Controls.OfType<TreeView>().Single();
                Assert.Equal(new[] { "S2K import", "Lone warning" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                TreeNode group = tree.Nodes[0];
                Assert.Equal(new[] { "Frame 12", "Frame 13" }, group.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Section not found" }, group.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

                // Cleared in the window, then as many new warnings: they show
                frm.Controls.OfType<Button>().Single(b => b.Name == "btLimpa").PerformClick();
                cWarnings.Add(new cWarning("New 1"));
                cWarnings.Add(new cWarning("New 2"));
                cWarnings.Add(new cWarning("New 3"));
                cWarnings.ShowWarnings();
                frm = Application.OpenForms.Cast<Form>().OfType<frmWarnings>().Single();
                Assert.Equal(3, frm.Controls.OfType<TreeView>().Single().Nodes.Count);
            }
            finally
            {
                frm.Close();
                cWarnings.Clear();
                cWarnings.ShowDebugInformation = true;
            }
        }
    }
}
