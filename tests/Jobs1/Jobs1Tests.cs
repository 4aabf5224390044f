using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using DorviNia;
using TkClasses;
using Xunit;
using F = System.Windows.Forms;

namespace Tests.Jobs1
{
    /// <summary>Model-file, creation and editing jobs, from their entry points, with a user's picks.</summary>
    [Collection("Forms7")]
    public class Jobs1Tests
    {
        static TkViewPort NovoModelo()
        {
            new TkModel();
            return new TkViewPort();
        }

        static Point3D P(double x, double y, double z) => new Point3D(x, y, z);

        static List<TkContourPoint> Contorno(TkContourPlate c) => c.PlateGeometry.PlateContour.PointCollection.Points;

        static List<T> Objetos<T>(TkViewPort vp) => vp.Model.TkObjects.GetListTkObject.OfType<T>().ToList();

        static Entity Ent(TkViewPort vp, object dado) => vp.Entities.First(e => e.EntityData == dado);

        static void RunWork(TkViewPort vp)
        {
            while (vp.ListDoWork.Count > 0)
            {
                var w = vp.ListDoWork[0];
                vp.ListDoWork.RemoveAt(0);
                w();
            }
        }

        static void Pick(TkViewPort vp, object dado)
        {
            vp.SelectSingleEntity(Ent(vp, dado));
            RunWork(vp);
        }

        static void Fim(TkViewPort vp)
        {
            vp.ClearAllPreviousCommandData(true);
            vp.ListDoWork.Clear();
        }

        static TkBarraViga Viga(TkViewPort vp, Point3D p1, Point3D p2)
        {
            TkCommand_InsereViga.Do(false, vp);
            vp.GetLineFunc(p1, p2, out bool _);
            Fim(vp);
            return Objetos<TkBarraViga>(vp).Last();
        }

        static TkBarraViga Viga(TkViewPort vp, double y, double x2 = 6000) => Viga(vp, P(0, y, 0), P(x2, y, 0));

        static TkContourPlate Chapa(TkViewPort vp)
        {
            TkCommand_InserePlate.Do(false, vp);
            vp.GetPolylineFunc(new LinearPath(new[] { P(0, 0, 0), P(1000, 0, 0), P(1000, 600, 0), P(0, 600, 0) }));
            Fim(vp);
            return Objetos<TkContourPlate>(vp).Last();
        }

        static double Comprimento(TkViewPort vp, TkObject tk)
        {
            Mesh m = vp.Entities.OfType<Mesh>().Single(e => e.EntityData == tk);
            return m.BoxMax.X - m.BoxMin.X;
        }

        static T C<T>(F.Control f, string name) where T : F.Control => (T)f.Controls.Find(name, true)[0];

        static string Temp(string ext) => Path.Combine(Path.GetTempPath(), "jobs1-" + Guid.NewGuid().ToString("N") + ext);

        // A file in an empty folder of its own: the file dialogs list the folder they open.
        static string Arquivo(string nome) => Path.Combine(Directory.CreateDirectory(Temp("")).FullName, nome);

        static void ApagaArquivo(string file) => Directory.Delete(Path.GetDirectoryName(file), true);


        // Two levels deep: the model folder is made inside the chosen one.
        static string Pasta() => Directory.CreateDirectory(Path.Combine(Temp(""), "a", "b")).FullName;

        static void Apaga(string pasta)
        {
            TkModelPath.FileName = null;
            Directory.Delete(Path.GetDirectoryName(Path.GetDirectoryName(pasta)), true);
        }

        [Fact]
        public void SaveModelAs_WritesTheModelFolderAndItOpensAgain()
        {
            TkViewPort vp = NovoModelo();
            Viga(vp, 0, 5000);
            vp.Model.Modify.UpdateTkBitolaInModel(new WeldeTia.TkBitolaIW("W250X17.9", 251, 101, 5.3, 4.8, 0, 30.0));
            string pasta = Pasta();
            try
            {
                Parts.FileDialogs.Answer(Path.Combine(pasta, "obra.mod"), vp.Model.SaveModelAs);
                string saved = TkModelPath.FileName;
                Assert.EndsWith("obra.mod", saved);
                Assert.True(File.Exists(TkModelPath.TabelaPerfisFileName));

                // Opened as the start opens a model: the catalogue saved beside it, then the model.
                TkModel lido = new TkModel();
                Assert.True(lido.Tabelas.LoadTabelaPerfis(TkModelPath.TabelaPerfisFileName));
                Assert.True(LoadSave.Load(lido, saved));
                lido.TkObjects.LinkPerfisMateriais();
                TkBarraViga v = lido.TkObjects.GetListTkObject.OfType<TkBarraViga>().Single();
                Assert.Equal(5000, v.Geometry.EndPoint.X, 6);
                Assert.Equal(5 * 30.0 * 0.785, v.Peso, 6);
            }
            finally { Apaga(pasta); }
        }

        [Fact]
        public void AutoSave_APickAfterTheIntervalWritesAnAutosaveFile()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = Viga(vp, 0, 5000);
            string pasta = Pasta();
            // The model's folder as Save As makes it, with its AutoSave subfolder.
            Assert.True(TkModelPath.CreateModelDirectory(pasta, "m"));
            try
            {
                vp.Model.AutoSave.TempoMin = -1;
                vp.SelectByPick(Ent(vp, viga), true, TsDraft.TipoSelecaoEnum.Pick);
                string[] auto = Directory.GetFiles(Path.GetDirectoryName(Path.GetDirectoryName(pasta)), "*AutoSave*", SearchOption.AllDirectories);
                Assert.Single(auto);
                TkModel lido = new TkModel();
                Assert.True(LoadSave.Load(lido, auto[0]));
                Assert.Single(lido.TkObjects.GetListTkObject);
            }
            finally { Apaga(pasta); }
        }

        [Fact]
        public void S2K_ExportedBeamsImportIntoANewModel()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = Viga(vp, P(0, 0, 3000), P(6000, 0, 3000));
            viga.Geometry.AngRotacao = 30;
            viga.Redraw();
            TkCommand_InsereColuna.Do(false, vp);
            vp.GetPointFunc(P(0, 0, 0), out bool _);
            vp.ListDoWork.Clear();
            string file = Arquivo("m.s2k");
            try
            {
                Parts.FileDialogs.Answer(file, () => new S2KWrite(vp.Model));
                TkViewPort vp2 = NovoModelo();
                Parts.FileDialogs.Answer(file, () => new S2KRead(vp2.Model));
                var barras = Objetos<TkBarraViga>(vp2).OrderBy(b => b.Geometry.StartPoint.Z).ToList();
                Assert.Equal(2, barras.Count);
                Assert.Equal(6000, barras[1].Geometry.StartPoint.DistanceTo(barras[1].Geometry.EndPoint), 3);
                Assert.Equal("W250X17.9", barras[1].Bitola);
                Assert.Equal("2", barras[0].Classe);
                Assert.Equal("3", barras[1].Classe);
                Assert.Equal(30, barras[1].Geometry.AngRotacao, 6);
            }
            finally { ApagaArquivo(file); }
        }

        [Fact]
        public void MeshFile_WrittenMeshesReadBack()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = Viga(vp, 0, 5000);
            Mesh mesh = vp.Entities.OfType<Mesh>().Single(e => e.EntityData == viga);
            string file = Arquivo("m.Mesh");
            try
            {
                Parts.FileDialogs.Answer(file, () => Assert.True(MeshWrite.WriteMeshToFile(new[] { mesh })));
                Mesh[] lidas = null;
                Parts.FileDialogs.Answer(file, () => lidas = MeshRead.ReadMeshFromFile());
                Assert.Equal(mesh.Vertices.Length, lidas.Single().Vertices.Length);
            }
            finally { ApagaArquivo(file); }
        }

        [Fact]
        public void Baseline_SavedFileComparedWithTheChangedModel()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga fica = Viga(vp, 0, 4000);
            TkBarraViga muda = Viga(vp, 1000, 4000);
            TkBarraViga sai = Viga(vp, 2000, 4000);
            string file = Temp(".bas");
            try
            {
                Assert.True(BaselineModel.CreateFormViewport(vp, false).SaveToFile(file));
                muda.Geometry.EndPoint = P(5000, 1000, 0);
                muda.Redraw();
                vp.SelectTkObject(sai);
                ActionDeleteEntities.Do(vp);
                BaselineModel.CompareBaselines(BaselineModel.LoadFromFile(file), vp);
                var frm = F.Application.OpenForms.OfType<FrmCompareBaseline>().Single();
                object[] Itens(string lb) => C<F.ListBox>(frm, lb).Items.Cast<object>().ToArray();
                Assert.Empty(Itens("lbNovas"));
                Assert.Equal(new object[] { sai.Identificador.ID }, Itens("lbRemovidas"));
                Assert.Equal(new object[] { muda.Identificador.ID }, Itens("lbAlteradas"));
            }
            finally
            {
                foreach (var f in F.Application.OpenForms.OfType<FrmCompareBaseline>().ToList()) f.Close();
                File.Delete(file);
            }
        }


        [Fact]
        public void Polybeam_FollowsThePickedPolylineWithUndo()
        {
            TkViewPort vp = NovoModelo();
            TkCommand_InserePoliviga.Do(false, vp);
            vp.GetPolylineFunc(new LinearPath(new[] { P(0, 0, 0), P(3000, 0, 0), P(3000, 2000, 0) }));
            TkBarraPoly poly = Objetos<TkBarraPoly>(vp).Single();
            Assert.Equal(3, poly.Contour.PointCollection.Points.Count);
            UndoManager.Undo();
            Assert.Empty(Objetos<TkBarraPoly>(vp));
            UndoManager.ReDo();
            Assert.Single(Objetos<TkBarraPoly>(vp));
        }

        [Fact]
        public void InsertBeam_WarnsOnlyOnOverlap_AndRefusesTooShortABeam()
        {
            TkViewPort vp = NovoModelo();
            List<string> Insere(double x1, double x2) => Helpers.Dialogs.AutoClose(() =>
            {
                TkCommand_InsereViga.Do(false, vp);
                vp.GetLineFunc(P(x1, 0, 0), P(x2, 0, 0), out bool _);
            });
            Assert.Empty(Insere(0, 3000));
            Assert.Empty(Insere(3000, 6000));          // end to end: no overlap
            Assert.Single(Insere(2000, 4000));         // overlap: warned, but kept
            Assert.Equal(3, Objetos<TkBarraViga>(vp).Count);
            Assert.Single(Insere(7000, 7005));         // too short: refused
            Assert.Equal(3, Objetos<TkBarraViga>(vp).Count);
        }

        [Fact]
        public void NutsAndWashers_StacksOfOneRunAreUndoneAndRedoneTogether()
        {
            TkViewPort vp = NovoModelo();
            UndoManager.ClearAll();
            TkCommand_InsereNutWashes.Do(false, vp);
            vp.GetLineFunc(P(0, 0, 0), P(100, 0, 0), out bool _);
            RunWork(vp);
            vp.GetLineFunc(P(0, 500, 0), P(100, 500, 0), out bool _);
            int n = Objetos<TkBarraViga>(vp).Count;
            UndoManager.Undo();
            UndoManager.Undo();
            Assert.Empty(Objetos<TkBarraViga>(vp));
            UndoManager.ReDo();
            UndoManager.ReDo();
            Assert.Equal(n, Objetos<TkBarraViga>(vp).Count);
        }

        [Fact]
        public void ConstructionPoints_FromThePointWindow_AndCircle()
        {
            TkViewPort vp = NovoModelo();
            FrmTkPonto frm = new FrmTkPonto(vp);
            frm.Show();
            try
            {
                void Linha(string botao, double x1, double y1, double x2, double y2)
                {
                    if (botao != null) C<F.Button>(frm, botao).PerformClick();
                    vp.GetLineFunc(P(x1, y1, 0), P(x2, y2, 0), out bool _);
                }
                double[] Xs() => Objetos<TkPonto>(vp).Select(p => Math.Round(p.Position.X, 6)).OrderBy(x => x).ToArray();

                C<TextBoxInt>(frm, "tbDivisoes").Number = 3;
                Linha("btDivisao", 0, 0, 900, 0);
                Assert.Equal(new[] { 300.0, 600 }, Xs());
                UndoManager.Undo();
                Assert.Empty(Objetos<TkPonto>(vp));

                C<TextBoxLength>(frm, "tbExtensao").Number = 250;
                Linha("btExtensao", 0, 0, 1000, 0);
                Assert.Equal(new[] { 1250.0 }, Xs());
                UndoManager.Undo();

                C<TextBoxLength>(frm, "tbParalelo").Number = 100;
                Linha("btParalelo", 0, 0, 1000, 0);
                Assert.Equal(new[] { 0.0, 1000 }, Xs());
                Assert.All(Objetos<TkPonto>(vp), p => Assert.Equal(100, Math.Abs(p.Position.Y), 6));
                UndoManager.Undo();

                Linha("btIntersecao", 0, 0, 1000, 1000);
                Linha(null, 0, 600, 1000, 600);
                Point3D i = Objetos<TkPonto>(vp).Single().Position;
                Assert.Equal(new[] { 600.0, 600, 0 }, new[] { Math.Round(i.X, 6), Math.Round(i.Y, 6), Math.Round(i.Z, 6) });
            }
            finally { frm.Close(); }

            TkCommand_InsereCircle.Do(vp);
            vp.GetLineFunc(P(100, 100, 0), P(100, 350, 0), out bool _);
            Assert.Equal(250, Objetos<TkCircle>(vp).Single().Raio, 6);
        }

        [Fact]
        public void Grid_CoordinatesAreCumulativeAndDrawn()
        {
            TkViewPort vp = NovoModelo();
            TkGrid grid = new TkGrid();
            grid.CreateCoordenadas("0 2*6000", "A B", Grid.eTipoGrid.X);
            grid.CreateCoordenadas("0 5000", "1 2", Grid.eTipoGrid.Y);
            grid.CreateCoordenadas("0 3000", "T0 T1", Grid.eTipoGrid.Z);
            grid.InsertAndDraw();
            Assert.Equal("A B ?", grid.Grid.StringNome(Grid.eTipoGrid.X).Trim());
            Assert.Contains(vp.Entities.OfType<Line>(), l => l.EntityData == grid && l.StartPoint.X == 12000 && l.EndPoint.X == 12000);
        }


        [Fact]
        public void CutByPlane_DrawnLineShortensThePart_AndUndoRemovesTheCut()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = Viga(vp, 0);
            vp.SetPlanoView3D(new Plane(P(0, 0, 0), Vector3D.AxisX, Vector3D.AxisZ));
            TkCommand_CutPerfil.Do(vp);
            Pick(vp, viga);
            vp.GetLineFunc(P(4000, 0, -500), P(4000, 0, 500), out bool _);
            Assert.Single(viga.ListasCorte);
            double l = Comprimento(vp, viga);
            Assert.Contains(Math.Round(l), new[] { 2000.0, 4000 });
            UndoManager.Undo();
            Assert.Empty(viga.ListasCorte);
            Assert.Equal(6000, Comprimento(vp, viga), 3);
            UndoManager.ReDo();
            Assert.Equal(l, Comprimento(vp, viga), 3);
        }

        [Fact]
        public void FitByPlane_DrawnLineSetsTheEnd_AndUndoRemovesIt()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = Viga(vp, 0);
            vp.SetPlanoView3D(new Plane(P(0, 0, 0), Vector3D.AxisX, Vector3D.AxisZ));
            TkCommand_FitPerfil.Do(vp);
            Pick(vp, viga);
            vp.GetLineFunc(P(6500, 0, -500), P(6500, 0, 500), out bool _);
            Assert.Equal(6500, Comprimento(vp, viga), 1);
            UndoManager.Undo();
            Assert.Equal(6000, Comprimento(vp, viga), 1);
            UndoManager.ReDo();
            Assert.Equal(6500, Comprimento(vp, viga), 1);
        }

        [Fact]
        public void PolygonalCutOut_AddsABooleanPlateToThePlate()
        {
            TkViewPort vp = NovoModelo();
            TkContourPlate chapa = Chapa(vp);
            vp.SetPlanoView3D(Plane.XY);
            TkCommand_RecortePoligonal.Do(vp);
            Pick(vp, chapa);
            vp.GetPolylineFunc(new LinearPath(new[] { P(200, 200, 0), P(400, 200, 0), P(300, 400, 0) }));
            TkContourPlate furo = (TkContourPlate)chapa.ListBooleans.Single();
            Assert.Equal(chapa.Espessura + 10, furo.Espessura, 6);
            // The cut-out goes through the whole plate: both are centred on the plate's plane.
            Mesh m = furo.EntitiesToDraw(vp.View).OfType<Mesh>().Single();
            Assert.Equal(new[] { -furo.Espessura / 2, furo.Espessura / 2 }, new[] { m.BoxMin.Z, m.BoxMax.Z }.Select(z => Math.Round(z, 6)));
            UndoManager.Undo();
            Assert.Empty(chapa.ListBooleans);
            UndoManager.ReDo();
            Assert.Single(chapa.ListBooleans);
        }

        [Fact]
        public void BooleanOperation_SecondPickCutsTheFirst()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = Viga(vp, 300);
            TkContourPlate chapa = Chapa(vp);
            TkCommand_BooleanOper.Do(vp);
            Pick(vp, chapa);
            Pick(vp, viga);
            Assert.Single(chapa.ListBooleans);
            UndoManager.Undo();
            Assert.Empty(chapa.ListBooleans);
            UndoManager.ReDo();
            Assert.Single(chapa.ListBooleans);
        }

        [Fact]
        public void CopyBoolean_CopiedByTheLineToTheTargetPart()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga v1 = Viga(vp, 0);
            TkBarraViga v2 = Viga(vp, 2000);
            TkContourPlate chapa = new TkContourPlate(new LinearPath(new[] { P(1000, -100, -50), P(1200, -100, -50), P(1200, 100, -50), P(1000, 100, -50) }), 100, TkMaterial.MatDefault(), "PL", "99");
            v1.AddBoolean(chapa);
            vp.View.ConfigView.showBooleanParts = true;
            v1.Redraw();
            TkObject furo = v1.ListBooleans.Single();

            TkComandos.ButtonCopyBoolean(vp);
            Pick(vp, furo);
            vp.GetLineFunc(P(0, 0, 0), P(500, 2000, 0), out bool _);
            RunWork(vp);
            Pick(vp, v2);
            TkContourPlate copia = (TkContourPlate)v2.ListBooleans.Single();
            Assert.Equal(1500, Contorno(copia).Min(p => p.X), 6);
            Assert.Equal(1900, Contorno(copia).Min(p => p.Y), 6);
        }

        [Fact]
        public void ContextMenu_DeleteAllCutPlanesAndBooleans_WithUndo()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = Viga(vp, 0);
            viga.CutByPlane(new TkPlanoCorte(new Plane(P(4000, 0, 0), Vector3D.AxisY, Vector3D.AxisZ), TkPlanoCorte.eTkTipoPlanoCorte.cutPlane, viga));
            viga.Redraw();
            void Clica(string chave)
            {
                using (var menu = TkClasses.ContextMenu.CriaMenu(viga, vp))
                {
                    var avancado = menu.Items.OfType<F.ToolStripMenuItem>().Single(i => i.Text == TkLanguages.cLanguage.GetString("MenuAdvanced"));
                    avancado.DropDownItems.Cast<F.ToolStripItem>().Single(i => i.Text == TkLanguages.cLanguage.GetString(chave)).PerformClick();
                }
            }

            // A part that never had a boolean still loses its cut planes.
            Clica("DelAllCutFit");
            Assert.Empty(viga.ListasCorte);
            UndoManager.Undo();
            Assert.Single(viga.ListasCorte);
            UndoManager.ReDo();
            Assert.Empty(viga.ListasCorte);

            viga.AddBoolean(new TkContourPlate(new LinearPath(new[] { P(1000, -100, 0), P(1200, -100, 0), P(1200, 100, 0) }), 50, TkMaterial.MatDefault(), "PL", "99"));
            Clica("DellAllBooleans");
            Assert.Empty(viga.ListBooleans);
            UndoManager.Undo();
            Assert.Single(viga.ListBooleans);
        }

        [Fact]
        public void ContourPoint_FormRoundsTheSelectedCorners_AndUndoPutsThemBack()
        {
            TkViewPort vp = TkViewPort.CurrentTkViewPort = NovoModelo();
            TkContourPlate chapa = Chapa(vp);
            vp.SelectByPick(Ent(vp, chapa), true, default);
            var cantos = vp.Entities.OfType<TsDraft.cSpecialPoint>().Where(sp => sp.ObjectData == chapa && sp.Position.X == 1000).ToList();
            foreach (var sp in cantos) sp.Selected = true;
            var frm = new FrmContourPoint(cantos[0]);
            frm.Show();
            C<F.ComboBox>(frm, "cbTipos").SelectedIndex = 2;
            C<F.TextBox>(frm, "tbRaio").Text = "50";
            C<F.Button>(frm, "btAplicar").PerformClick();
            frm.Close();
            Assert.All(Contorno(chapa).Where(p => p.X == 1000), p => Assert.Equal((TkContourPoint.eTipoChamfer.ROUNDING, 50.0), (p.Tipo, p.Raio)));
            UndoManager.Undo();
            Assert.All(Contorno(chapa), p => Assert.Equal(TkContourPoint.eTipoChamfer.NONE, p.Tipo));
            UndoManager.ReDo();
            Assert.Equal(2, Contorno(chapa).Count(p => p.Tipo == TkContourPoint.eTipoChamfer.ROUNDING));
        }

        [Fact]
        public void SplitAndJoin_BeamInTwoAndBackWithUndo()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = Viga(vp, 0);
            viga.CutByPlane(new TkPlanoCorte(new Plane(P(5000, 0, 0), Vector3D.AxisY, Vector3D.AxisZ), TkPlanoCorte.eTkTipoPlanoCorte.cutPlane, viga));
            TkCommand_SplitPerfil.Do(vp);
            Pick(vp, viga);
            vp.GetPointFunc(P(2500, 0, 0), out bool _);
            var vigas = Objetos<TkBarraViga>(vp);
            // The cut plane goes with the half it cuts.
            Assert.Empty(viga.ListasCorte);
            Assert.Single(vigas[1].ListasCorte);
            Assert.Equal(new[] { 0.0, 2500, 2500, 6000 }, vigas.SelectMany(b => new[] { b.Geometry.StartPoint.X, b.Geometry.EndPoint.X }).Select(x => Math.Round(x, 6)));
            Fim(vp);

            TkCommand_JoinPerfil.Do(vp);
            Pick(vp, vigas[1]);
            Pick(vp, viga);
            TkBarraViga unida = Objetos<TkBarraViga>(vp).Single();
            Assert.Equal(6000, unida.Geometry.StartPoint.DistanceTo(unida.Geometry.EndPoint), 6);
            UndoManager.Undo();
            Assert.Equal(2, Objetos<TkBarraViga>(vp).Count);
            UndoManager.Undo();
            Assert.Equal(6000, Objetos<TkBarraViga>(vp).Single().Geometry.EndPoint.X, 6);
            UndoManager.ReDo();
            Assert.Equal(new[] { 2500.0, 6000 }, Objetos<TkBarraViga>(vp).Select(b => Math.Round(b.Geometry.EndPoint.X, 6)));
            UndoManager.ReDo();
            Assert.Single(Objetos<TkBarraViga>(vp));
        }

        [Fact]
        public void SplitAndJoin_RefusedPicksChangeNothing()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = Viga(vp, 0);
            TkBarraViga torta = Viga(vp, P(6000, 0, 0), P(9000, 2000, 0));
            List<string> msgs = Helpers.Dialogs.AutoClose(() =>
            {
                TkCommand_SplitPerfil.Do(vp);
                Pick(vp, viga);
                vp.GetPointFunc(P(5999.5, 0, 0), out bool _);  // too near the end
                vp.GetPointFunc(P(7000, 0, 0), out bool _);    // beyond the beam
                Fim(vp);

                TkCommand_JoinPerfil.Do(vp);
                Pick(vp, viga);
                Pick(vp, viga);                 // the same beam twice
                Pick(vp, torta);                // not collinear: answered No
            }, F.DialogResult.No);
            Assert.Equal(4, msgs.Count);
            Assert.Equal(2, Objetos<TkBarraViga>(vp).Count);
            Assert.Equal(6000, viga.Geometry.EndPoint.X, 6);
            Assert.Equal(9000, torta.Geometry.EndPoint.X, 6);
        }


        [Fact]
        public void Delete_MainPartTakesItsBoltsAndExplodesItsAssembly_UndoRestoresAll()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga v1 = Viga(vp, 0);
            TkBarraViga v2 = Viga(vp, 2000);
            new TkAssembly("", v1, new TkObject[] { v2 }).Insert();
            TkBoltGroup bolt = new TkBoltGroup(P(1000, 0, -100), P(1000, 0, 100), new TkObject[] { v1 });
            bolt.InsertAndDraw();
            vp.SelectTkObject(v1);

            ActionDeleteEntities.Do(vp);

            Assert.Equal(new TkObject[] { v2 }, vp.Model.TkObjects.GetListTkObject.Where(t => !(t is TkAssembly)));
            Assert.Equal(0, v2.Assembly.AssemblyID);
            Assert.DoesNotContain(vp.Entities, e => e.EntityData == bolt);
            UndoManager.Undo();
            Assert.Equal(4, vp.Model.TkObjects.GetListTkObject.Count);
            Assert.NotEqual(0, v2.Assembly.AssemblyID);
            Assert.Equal(v1.Assembly.AssemblyID, v2.Assembly.AssemblyID);
            UndoManager.ReDo();
            Assert.DoesNotContain(bolt, vp.Model.TkObjects.GetListTkObject);

            // A secondary part leaves its assembly, and comes back into it on undo.
            UndoManager.Undo();
            int id = v1.Assembly.AssemblyID;
            vp.ClearAllPreviousCommandData(true);
            vp.SelectTkObject(v2);
            ActionDeleteEntities.Do(vp);
            Assert.Equal(id, v1.Assembly.AssemblyID);
            Assert.Empty(Objetos<TkAssembly>(vp).Single().PartsCollection.GetSecondaryParts());
            UndoManager.Undo();
            Assert.Equal(new TkObject[] { v2 }, Objetos<TkAssembly>(vp).Single().PartsCollection.GetSecondaryParts());
        }

        [Fact]
        public void AddContourPoint_NewVertexBetweenTheTwoSelectedPoints()
        {
            TkViewPort vp = NovoModelo();
            TkContourPlate chapa = Chapa(vp);
            vp.SelectByPick(Ent(vp, chapa), true, default);
            var pts = vp.Entities.OfType<TsDraft.cSpecialPoint>().Where(sp => sp.ObjectData == chapa && sp.Position.Y == 0).ToList();
            Assert.Equal(2, pts.Count);
            foreach (var sp in pts) sp.Selected = true;
            TkCommand_AddPointPoligono.Do(vp);
            vp.GetPointFunc(P(500, -100, 0), out bool _);
            var contorno = Contorno(chapa);
            Assert.Equal(5, contorno.Count);
            Assert.Contains(contorno, p => Math.Abs(p.X - 500) < 1e-6 && Math.Abs(p.Y + 100) < 1e-6);
            UndoManager.Undo();
            Assert.Equal(4, Contorno(chapa).Count);
            UndoManager.ReDo();
            Assert.Equal(5, Contorno(chapa).Count);
        }

        [Fact]
        public void Boolean_ACutThatWouldTakeTheWholePartIsRefused_AndTheEarlierCutStays()
        {
            TkViewPort vp = NovoModelo();
            TkContourPlate chapa = Chapa(vp);
            double e = chapa.Espessura;
            double Volume() { Mesh m = chapa.GetMesh(true, true); return new VolumeProperties(m.Vertices, m.Triangles).Volume; }
            chapa.AddBoolean(new TkContourPlate(new LinearPath(new[] { P(-50, -50, 0), P(100, -50, 0), P(100, 100, 0), P(-50, 100, 0) }), e + 20, TkMaterial.MatDefault(), "PL", "99"));
            double notched = Volume();
            Assert.Equal(1000 * 600 * e - 100 * 100 * e, notched, 0);
            chapa.AddBoolean(new TkContourPlate(new LinearPath(new[] { P(-100, -100, 0), P(1100, -100, 0), P(1100, 700, 0), P(-100, 700, 0) }), e + 200, TkMaterial.MatDefault(), "PL", "99"));
            Assert.Equal(notched, Volume(), 0);
        }

        [Fact]
        public void BooleanOperation_CutPlaneMarkerAsSecondPick_PartStillDraws()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = Viga(vp, 0);
            TkBarraViga outra = Viga(vp, 2000);
            TkPlanoCorte plano = new TkPlanoCorte(new Plane(P(4000, 0, 0), Vector3D.AxisY, Vector3D.AxisZ), TkPlanoCorte.eTkTipoPlanoCorte.cutPlane, viga);
            viga.CutByPlane(plano);
            vp.View.ConfigView.showPlanosCorte = true;
            viga.Redraw();
            TkCommand_BooleanOper.Do(vp);
            Pick(vp, outra);
            Pick(vp, plano);
            Assert.Single(outra.ListBooleans);
            Assert.Contains(vp.Entities, e => e.EntityData == outra);
        }

        [Fact]
        public void S2K_SingleAngleSection_IsOneAngleOfFullWidthAndArea()
        {
            TkViewPort vp = NovoModelo();
            string file = Arquivo("l.s2k");
            File.WriteAllLines(file, new[] {
                "TABLE:  \"PROGRAM CONTROL\"",
                "   ProgramName=SAP2000   Version=14.2.2   CurrUnits=\"Kgf, cm, C\"",
                "TABLE:  \"JOINT COORDINATES\"",
                "   Joint=1   XorR=0   Y=0   Z=0",
                "   Joint=2   XorR=600   Y=0   Z=0",
                "TABLE:  \"FRAME SECTION PROPERTIES 01 - GENERAL\"",
                "   SectionName=LTEST   Material=" + TkBarraViga.default_viga.NomeMaterial + "   Shape=Angle   t3=10 t2=8 tf=0.8 tw=0.8 Area=13.6",
                "TABLE:  \"CONNECTIVITY - FRAME\"",
                "   Frame=1   JointI=1   JointJ=2",
                "TABLE:  \"FRAME SECTION ASSIGNMENTS\"",
                "   Frame=1   AnalSect=LTEST",
            });
            try
            {
                Parts.FileDialogs.Answer(file, () => new S2KRead(vp.Model));
                TkBarraViga b = Objetos<TkBarraViga>(vp).Single();
                Assert.Equal("LTEST", b.Bitola);
                var l = Assert.IsType<WeldeTia.TkBitolaL>(vp.Model.Tabelas.FindBitola("LTEST"));
                Assert.Equal((100.0, 80.0, 13.6), (l.Alt, l.Larg, l.Area));
            }
            finally { ApagaArquivo(file); }
        }

        [Fact]
        public void S2K_UnitsNotInTheTables_ImportNoCollapsedBars()
        {
            TkViewPort vp = NovoModelo();
            string file = Arquivo("us.s2k");
            File.WriteAllLines(file, new[] {
                "TABLE:  \"PROGRAM CONTROL\"",
                "   ProgramName=SAP2000   Version=14.2.2   CurrUnits=\"Kip, in, F\"",
                "TABLE:  \"JOINT COORDINATES\"",
                "   Joint=1   XorR=0   Y=0   Z=0",
                "   Joint=2   XorR=240   Y=0   Z=0",
                "TABLE:  \"CONNECTIVITY - FRAME\"",
                "   Frame=1   JointI=1   JointJ=2",
            });
            try
            {
                Parts.FileDialogs.Answer(file, () => new S2KRead(vp.Model));
                Assert.Empty(Objetos<TkBarraViga>(vp));
            }
            finally { ApagaArquivo(file); }
        }

        [Fact]
        public void Grid_RotatedGridIsDrawnOnceRotatedInThePlanView()
        {
            new TkModel();
            Grids g = new Grids { AngRotacao = 30 };
            g.AddGrid(Grid.eTipoGrid.X, "A", 0);
            g.AddGrid(Grid.eTipoGrid.Y, "1", 0);
            LineGrid a = g.GeraGrids(new Plane(P(0, 0, 0), Vector3D.AxisX, Vector3D.AxisY)).OfType<LineGrid>().Single(l => l.nomeEixo == "A");
            double ang = Math.Atan2(a.EndPoint.Y - a.StartPoint.Y, a.EndPoint.X - a.StartPoint.X) * 180 / Math.PI;
            Assert.Equal(120, (ang + 360) % 180, 6);
        }

        [Fact]
        public void Contour_LineArcCornerWithShortDx_IsOneConnectedChain()
        {
            new TkModel();
            TkContour c = new TkContour(new LinearPath(new[] { P(0, 0, 0), P(1000, 0, 0), P(1000, 600, 0), P(0, 600, 0) }));
            TkContourPoint canto = c.PointCollection.Points[1];
            canto.Tipo = TkContourPoint.eTipoChamfer.LINE_ARC;
            canto.dx = 20;
            canto.dy = 30;
            List<ICurve> pecas = c.GetContourEixo(true).CurveList;
            Point3D Ini(ICurve k) => k is Arc r ? r.StartPoint : ((Line)k).StartPoint;
            Point3D Ate(ICurve k) => k is Arc r ? r.EndPoint : ((Line)k).EndPoint;
            for (int i = 1; i < pecas.Count; i++)
                Assert.True(Ate(pecas[i - 1]).DistanceTo(Ini(pecas[i])) < 1e-6, "gap before piece " + i);
        }

        [Fact]
        public void Split_ACutPlaneAlongTheBeamStaysOnBothHalves()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = Viga(vp, 0);
            // A cut along the beam (parallel to its axis), trimming the flange.
            viga.CutByPlane(new TkPlanoCorte(new Plane(P(0, 0, -50), Vector3D.AxisX, Vector3D.AxisY), TkPlanoCorte.eTkTipoPlanoCorte.cutPlane, viga));
            TkCommand_SplitPerfil.Do(vp);
            Pick(vp, viga);
            vp.GetPointFunc(P(2500, 0, 0), out bool _);
            var vigas = Objetos<TkBarraViga>(vp);
            Assert.Equal(2, vigas.Count);
            Assert.All(vigas, b => Assert.Single(b.ListasCorte));
        }

        [Fact]
        public void PolygonalCutOut_WithAPointOnAnEdgeIsFixedAndCutAtOnce()
        {
            TkViewPort vp = NovoModelo();
            TkContourPlate chapa = Chapa(vp);
            vp.SetPlanoView3D(Plane.XY);
            TkCommand_RecortePoligonal.Do(vp);
            Pick(vp, chapa);
            // The last point lies on the first edge.
            vp.GetPolylineFunc(new LinearPath(new[] { P(200, 200, 0), P(400, 200, 0), P(300, 400, 0), P(300, 200, 0) }));
            Assert.Single(chapa.ListBooleans);
            Assert.Null(chapa.BooleanCutProblems);
        }
    }
}
