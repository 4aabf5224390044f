/*
 * Builds a one-beam model through the insert-beam command and saves it to a temp project folder.
 * It then opens that model with the main window and checks that the beam, its profile, its drawn
 * mesh and the window title all come back. TkModelPath.FileName is static, so it is cleared in
 * finally, and the whole temp tree is deleted.
 */
using System;
using System.IO;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using TkClasses;
using Xunit;

namespace Tests.Start
{
    /// <summary>
    /// The program's own start: a saved model opened through the main window comes back whole.
    /// </summary>
    [Collection("Forms7")]
    public class StartTests
    {
        [Fact]
        public void OpenModel_ReadsTheBeamWithItsProfileAndDrawsIt()
        {
            // The folder and the model file are both named obra, under a unique parent folder; the
            // title check expects "obra".
            string pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"), "obra")).FullName;
            string arquivo = Path.Combine(pasta, "obra.mod");
            try
            {
                new TkModel();
                TkViewPort vp = new TkViewPort();
                TkCommand_InsereViga.Do(false, vp);
                // The command's line callback is called directly, giving a beam 6000 long along X.
                vp.GetLineFunc(new Point3D(0, 0, 0), new Point3D(6000, 0, 0), out bool _);
                vp.ClearAllPreviousCommandData(true);
                TkModelPath.FileName = arquivo;
                vp.Model.SaveModel();

                using (var janela = new global::Start.MainWindow())
                {
                    janela.LigaModelo(new TkModel());
                    janela.AbreModelo(arquivo);

                    TkViewPort aberto = TkViewPort.CurrentTkViewPort;
                    TkBarraViga viga = aberto.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().Single();
                    Assert.Equal("W250X17.9", viga.TkBitola.Bitola);
                    Assert.Contains(aberto.Entities, e => e is Mesh && e.EntityData == viga);
                    Assert.Equal("Steel 3D - obra", janela.Text);
                }
            }
            finally
            {
                TkModelPath.FileName = null;
                // Deleting the unique parent folder removes obra and the model file inside it.
                Directory.Delete(Path.GetDirectoryName(pasta), true);
            }
        }
    }
}
