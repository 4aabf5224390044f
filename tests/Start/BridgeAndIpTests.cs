using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorviNia;
using Tests.Helpers;
using TkClasses;
using Xunit;

namespace Tests.Start
{
    /// <summary>
    /// The public-IP look-up against its stand-in (stubs/IpLookup, started by .ci/run), and the main
    /// window's drawing export (Plug-ins > Export drawing) joined to its bridge.
    /// </summary>
    [Collection("Forms7")]
    public class BridgeAndIpTests
    {
        [Fact]
        public void IpLookUpAnswersEveryTime()
        {
            // Two connections are allowed to one host: the third look-up hung while the first two held theirs.
            for (int i = 0; i < 3; i++)
                Assert.Equal("127.0.0.1", LockFileInfo.GetInternetIPAddress());
        }

        [Fact]
        public void ExportDrawingWritesTheModelOnlyWhenTheDrawingProgramIsInstalled()
        {
            const string pasta = "C:\\Zalnovan\\TsDWG\\";
            var status = typeof(DWGInterface).GetField("status", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            object naoVerificado = Enum.ToObject(status.FieldType, 0);   // the folder is looked for again
            File.Delete(DWGInterface.TemporaryFileName);
            using (var janela = new global::Start.MainWindow())
            {
                janela.LigaModelo(new TkModel());
                ToolStripItem item = janela.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == "Plug-ins")
                    .DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Export drawing (DWG)");

                status.SetValue(null, naoVerificado);
                Assert.Contains(Dialogs.AutoClose(item.PerformClick), t => t.Contains("No drawing was made."));
                Assert.False(File.Exists(DWGInterface.TemporaryFileName));

                Directory.CreateDirectory(pasta);
                try
                {
                    status.SetValue(null, naoVerificado);
                    // The model is written for the drawing program; then WindowMessage needs user32, missing here.
                    Assert.Throws<TypeInitializationException>(() => Dialogs.AutoClose(item.PerformClick));
                    Assert.True(LoadSave.Load(new TkModel(), DWGInterface.TemporaryFileName));
                }
                finally
                {
                    Directory.Delete(pasta);
                    File.Delete(DWGInterface.TemporaryFileName);
                    status.SetValue(null, naoVerificado);
                }
            }
        }
    }
}
