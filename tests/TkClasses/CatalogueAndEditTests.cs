using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using DorviNia;
using Tests.Helpers;
using Tests.Parts;
using TkClasses;
using WeldeTia;
using Xunit;

namespace Tests.Core
{
    /// <summary>
    /// The contour table, the join command, SAP2000 box sections, Tekla tubes, the bolt catalogue
    /// and the catalogue windows of the main menu, as a user reaches them.
    /// </summary>
    [Collection("Forms7")]
    public class CatalogueAndEditTests
    {
        class Vp : TkViewPort
        {
            public void Clique(Point3D p)
            {
                Point2D s = WorldToScreen(p);
                var e = new MouseEventArgs(MouseButtons.Left, 1, (int)s.X, (int)s.Y, 0);
                OnMouseDown(e);
                OnMouseUp(e);
            }
        }

        static T C<T>(Control f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

        static void Clique(Form f, string handler) =>
            f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });

        static List<T> Objetos<T>(TkViewPort vp) => vp.Model.TkObjects.GetListTkObject.OfType<T>().ToList();

        static string Temp(string nome) => Path.Combine(Path.GetTempPath(), "i17-" + Guid.NewGuid().ToString("N") + nome);

        /// <summary>
        /// Answers each modal window once it is open, then closes it with OK if it is still open;
        /// returns the types of the windows, marked "open" where the answer left them open.
        /// </summary>
        static List<string> Responde(Action action, Action<Form> resposta)
        {
            var vistas = new List<string>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        resposta(f);
                        bool aberta = !f.IsDisposed && f.Visible && f.DialogResult == DialogResult.None;
                        vistas.Add(f.GetType().Name + (aberta ? " open" : ""));
                        if (aberta) { f.DialogResult = DialogResult.OK; f.Close(); }
                    }
                };
                timer.Start();
                action();
            }
            return vistas;
        }

        [Fact]
        public void EditContour_CornerTypeChosenInTheTableIsKept_AndAnUnlistedOneKeepsThePoints()
        {
            new TkModel();
            TkViewPort vp = new TkViewPort();
            TkCommand_InserePlate.Do(false, vp);
            vp.GetPolylineFunc(new LinearPath(new[] { new Point3D(0, 0, 0), new Point3D(500, 0, 0), new Point3D(500, 300, 0), new Point3D(0, 300, 0) }));
            vp.ClearAllPreviousCommandData(true);
            TkContourPlate plate = Objetos<TkContourPlate>(vp).Single();
            TkContour contour = plate.PlateGeometry.PlateContour;
            int vertices = vp.Entities.OfType<Mesh>().Single(m => m.EntityData == plate).Vertices.Length;

            var frm = new FrmEditContour(contour, plate, vp);
            frm.Show();
            DataGridView dg = C<DataGridView>(frm, "dgPontos");
            // Point 2's type chosen from the cell's list, as a user does.
            dg.CurrentCell = dg.Rows[1].Cells[3];
            dg.BeginEdit(true);
            ((ComboBox)dg.EditingControl).SelectedItem = "Linear";
            dg.EndEdit();
            dg.Rows[1].Cells[5].Value = UserUnits.LengthString(20);
            dg.Rows[1].Cells[6].Value = UserUnits.LengthString(20);
            dg.Rows[3].Cells[3].Value = null;
            C<Button>(frm, "btOK").PerformClick();

            List<TkContourPoint> pontos = contour.PointCollection.Points;
            Assert.Equal((TkContourPoint.eTipoChamfer.LINE, 20.0, 20.0), (pontos[1].Tipo, pontos[1].dx, pontos[1].dy));
            Assert.Equal(TkContourPoint.eTipoChamfer.NONE, pontos[3].Tipo);
            Assert.True(vp.Entities.OfType<Mesh>().Single(m => m.EntityData == plate).Vertices.Length > vertices);
            var again = new FrmEditContour(contour, plate, vp);
            Assert.Equal("Linear", C<DataGridView>(again, "dgPontos").Rows[1].Cells[3].Value);
            again.Close();
        }

        [Fact]
        public void Join_AfterTheSameBeamIsPickedTwice_TheNextPickJoins()
        {
            new TkModel();
            var vp = new Vp { Size = new Size(400, 300) };
            foreach (double x in new[] { 0.0, 3000 })
            {
                TkCommand_InsereViga.Do(false, vp);
                vp.GetLineFunc(new Point3D(x, 0, 0), new Point3D(x + 3000, 0, 0), out bool _);
                vp.ClearAllPreviousCommandData(true);
                vp.ListDoWork.Clear();
            }
            vp.ZoomFit();

            List<string> msgs = Dialogs.AutoClose(() =>
            {
                TkCommand_JoinPerfil.Do(vp);
                vp.Clique(new Point3D(1500, 0, 0));
                vp.Clique(new Point3D(1500, 0, 0));     // refused
                vp.Clique(new Point3D(4500, 0, 0));
            });

            Assert.Single(msgs);
            TkBarraViga viga = Objetos<TkBarraViga>(vp).Single();
            Assert.Equal(6000, viga.Geometry.StartPoint.DistanceTo(viga.Geometry.EndPoint), 6);
        }

        [Fact]
        public void S2K_BoxSectionExportedAndImported_KeepsHeightAndWidth()
        {
            new TkModel();
            TkViewPort vp = new TkViewPort();
            TkCommand_InsereViga.Do(false, vp);
            vp.GetLineFunc(new Point3D(0, 0, 0), new Point3D(6000, 0, 0), out bool _);
            vp.ClearAllPreviousCommandData(true);
            var box = new TkBitolaTuboRetangular("BOX150X100", 150, 100, 6, 6, 0, TkBitola.eTipoBitola.Dobrado);
            vp.Model.Tabelas.TabelaPerfis.Add(box);
            Objetos<TkBarraViga>(vp).Single().SetBitola(box);
            string file = Temp(".s2k");
            try
            {
                FileDialogs.Answer(file, () => new S2KWrite(vp.Model));
                string linha = File.ReadAllLines(file).Single(l => l.Contains("Box/Tube"));
                Assert.Contains("t3=15 ", linha);
                Assert.Contains("t2=10 ", linha);

                TkModel lido = new TkModel();
                FileDialogs.Answer(file, () => new S2KRead(lido));
                var b = Assert.IsType<TkBitolaTuboRetangular>(lido.Tabelas.FindBitola("BOX150X100"));
                Assert.Equal((150.0, 100.0), (b.Alt, b.Larg));
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void TeklaTable_RectangularTubeExportedAndReadBack_StaysATube()
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            string file = Temp(".LIS");
            try
            {
                var rhs = new TkBitolaTuboRetangular("RHS200X120X6", 200, 120, 6, 6, 0, TkBitola.eTipoBitola.Dobrado);
                FileDialogs.Answer(file, () => new cExportaTabelaTekla().Exporta(new List<TkBitola> { rhs }));
                var imp = new cImportaTabelaTekla();
                FileDialogs.Answer(file, imp.Importa);
                var t = Assert.IsType<TkBitolaTuboRetangular>(imp.Tabela.Single());
                Assert.Equal(("RHS200X120X6", 200.0, 120.0, 6.0, 6.0), (t.Bitola, t.Alt, t.Larg, t.EspAlma, t.EspMesa));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
                File.Delete(file);
            }
        }

        [Fact]
        public void BoltCatalogue_NutSizesAsTyped_AndANewStandardsBoltsAreListedWithItsGrade()
        {
            TkModel model = new TkModel();
            TkViewPort vp = new TkViewPort();
            model.Tabelas.BoltCatalogo.AddNutStandard("NUTX");
            var frm = new FrmCatalogoParafusos();
            frm.Show();
            ListBox porcas = C<ListBox>(frm, "listPorcas");
            porcas.SelectedIndex = porcas.Items.IndexOf("NUTX");
            string diam = null;
            Responde(() => Clique(frm, "btPorcaIncluiDiam_Click"), f =>
            {
                diam = (string)C<ComboBox>(f, "cbDiam").SelectedItem;
                C<TextBox>(f, "tbAltura").Text = UserUnits.LengthString(12);
                C<TextBox>(f, "tbDiamExterno").Text = UserUnits.LengthString(22);
            });
            TkBolts.Nut nut = model.Tabelas.BoltCatalogo.FindNut("NUTX", diam);
            Assert.Equal((12.0, 22.0), (nut.Altura, nut.Diametro));

            Responde(() => Clique(frm, "btIncluiTipoParaf_Click"), f =>
            {
                C<TextBox>(f, "tbNome").Text = "GR109";
                C<ComboBox>(f, "cbCopiar").SelectedItem = "A325";
                C<Button>(f, "btOK").PerformClick();
            });
            frm.Close();

            // Two touching plates bolted together, the bolts given the new grade in their form.
            var chapas = new List<TkObject>();
            foreach (double y in new[] { 0.0, 6.35 })
            {
                TkCommand_InserePlate.Do(false, vp);
                vp.GetPolylineFunc(new LinearPath(new[] { new Point3D(0, y, 0), new Point3D(500, y, 0), new Point3D(500, y, 300), new Point3D(0, y, 300) }));
                vp.ClearAllPreviousCommandData(true);
                chapas.Add(Objetos<TkContourPlate>(vp).Last());
            }
            var bg = new TkBoltGroup(new Point3D(0, 0, 150), new Point3D(500, 0, 150), chapas.ToArray());
            bg.Insert();
            var frmParaf = new FrmParafuso(vp) { Parafuso = bg };
            frmParaf.Show();
            C<TextBox>(frmParaf, "tbQualidade").Text = "GR109";
            C<Button>(frmParaf, "btOK").PerformClick();

            var itens = new TkListaMaterialParafusos(model.TkObjects.GetListTkObject).listItems;
            Assert.Contains(itens, i => i.ItemName.StartsWith("PARAF 3/4X") && !i.ItemName.Contains("?") && i.ItemMaterial == "GR109");
            Assert.Equal(3, itens.Count);
            Assert.DoesNotContain(itens, i => i.ItemMaterial == "??" || i.ItemName.Contains("?"));
        }

        [Fact]
        public void MainMenu_CatalogueWindowsCloseWithEscape_AndTeklaImportShowsItsWarnings()
        {
            string file = Temp(".LIS");
            File.WriteAllText(file, "PROFILE_NAME = \"ODD1\";\n{\n    TYPE = 99; SUB_TYPE = 99001; COORDINATE = 0.000;\n    {\n        \"HEIGHT\"        100\n    }\n}\n");
            cWarnings.Clear();
            try
            {
                using (var janela = new global::Start.MainWindow())
                {
                    janela.LigaModelo(new TkModel());
                    var catalogos = (ToolStripMenuItem)janela.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "&Catalogues");
                    ToolStripItem Item(string texto) => catalogos.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == texto);

                    // Escape pressed in each window, on the control that has the focus.
                    var abertas = Responde(() => { Item("Profiles...").PerformClick(); Item("Bolts...").PerformClick(); }, f =>
                    {
                        Control c = f.ActiveControl ?? f;
                        Message m = Message.Create(c.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
                        c.PreProcessMessage(ref m);
                    });
                    Assert.Equal(new[] { "FrmTabPerfis", "FrmCatalogoParafusos" }, abertas);

                    FileDialogs.Answer(file, () => Item("Import Tekla profile table...").PerformClick());
                    Assert.Single(Application.OpenForms.OfType<frmWarnings>());
                }
            }
            finally
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is frmWarnings || f is FrmTabPerfis || f is FrmCatalogoParafusos).ToList())
                    f.Close();
                cWarnings.Clear();
                File.Delete(file);
            }
        }
    }
}
