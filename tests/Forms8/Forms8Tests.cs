using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using DorviNia;
using Tests.Helpers;
using TkClasses;
using Xunit;

namespace Tests.Forms8
{
    /// <summary>
    /// The copy, move, filter, baseline and password forms: what is typed in them must reach the
    /// selection, the view or the model as the command that opens them expects.
    /// </summary>
    [Collection("Forms7")]
    public class Forms8Tests
    {
        static T C<T>(Control f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

        static void Ok(Form f) => C<Button>(f, "btOK").PerformClick();

        static TkViewPort NovoModelo()
        {
            new TkModel();
            return new TkViewPort();
        }

        /// <summary>
        /// A beam inserted by the beam command, with the selection then holding only it.
        /// </summary>
        static TkBarraViga Viga(TkViewPort vp, double x1, double y1, double z1, double x2, double y2, double z2)
        {
            List<TkBarraViga> antes = Vigas(vp);
            Dialogs.AutoClose(() =>
            {
                TkCommand_InsereViga.Do(false, vp);
                vp.GetLineFunc(new Point3D(x1, y1, z1), new Point3D(x2, y2, z2), out bool _);
            });
            vp.ClearAllPreviousCommandData(true);
            TkBarraViga viga = Vigas(vp).Except(antes).Single();
            vp.SelectTkObject(viga, true);
            return viga;
        }

        static List<TkBarraViga> Vigas(TkViewPort vp) => vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().ToList();

        static List<double[]> Inicios(TkViewPort vp) =>
            Vigas(vp).Select(v => new[] { Math.Round(v.Geometry.StartPoint.X), Math.Round(v.Geometry.StartPoint.Y), Math.Round(v.Geometry.StartPoint.Z) })
                     .OrderBy(p => p[0]).ThenBy(p => p[1]).ToList();

        static void Igual(double[] esperado, double[] real) => Assert.Equal(string.Join(";", esperado), string.Join(";", real));

        /// <summary>
        /// Answers the modal windows opened by the action: the form of type F is first set up by
        /// preencher, then every window is closed with OK. Returns the texts of the windows.
        /// </summary>
        static List<string> Responde<F>(Action action, Action<F> preencher) where F : Form
        {
            var texts = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (f is F frm) preencher(frm);
                        texts.Add(f.Text);
                        f.DialogResult = DialogResult.OK;
                        f.Close();
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        [Fact]
        public void FrmCopy_TwoCopiesAtTheDisplacement()
        {
            TkViewPort vp = NovoModelo();
            Viga(vp, 0, 0, 0, 4000, 0, 0);
            FrmCopy frm = new FrmCopy(vp);
            frm.Show();
            C<TextBoxLength>(frm, "tbDy").Number = 1000;
            C<TextBoxInt>(frm, "tbQuant").Number = 2;
            Dialogs.AutoClose(() => Ok(frm));
            List<double[]> inicios = Inicios(vp);
            Assert.Equal(3, inicios.Count);
            Igual(new double[] { 0, 0, 0 }, inicios[0]);
            Igual(new double[] { 0, 1000, 0 }, inicios[1]);
            Igual(new double[] { 0, 2000, 0 }, inicios[2]);
            Assert.False(frm.Visible);
        }

        [Fact]
        public void FrmCopy_PickedPointsGiveTheDisplacement_AndNoDisplacementCopiesNothing()
        {
            TkViewPort vp = NovoModelo();
            Viga(vp, 0, 0, 0, 4000, 0, 0);
            FrmCopy frm = new FrmCopy(vp);
            frm.Show();
            C<Button>(frm, "btPick").PerformClick();
            vp.GetLineFunc(new Point3D(100, 100, 0), new Point3D(100, 100, 500), out bool _);
            Assert.Equal(500, C<TextBoxLength>(frm, "tbDz").Number);
            Assert.Equal(0, C<TextBoxLength>(frm, "tbDx").Number);

            C<TextBoxLength>(frm, "tbDz").Number = 0;
            List<string> msgs = Dialogs.AutoClose(() => Ok(frm));
            Assert.Single(msgs);
            Assert.Single(Vigas(vp));
            Assert.True(frm.Visible);
            frm.Close();
        }

        [Fact]
        public void FrmCopy_DisplacementIsAlongTheWorkPlaneAxes()
        {
            TkViewPort vp = NovoModelo();
            Viga(vp, 0, 0, 0, 4000, 0, 0);
            // work plane with X along world Y
            vp.View.PlanoTrabalho.ChangePlaneTo(new Plane(new Point3D(0, 0, 0), new Vector3D(0, 1, 0), new Vector3D(-1, 0, 0)));
            FrmCopy frm = new FrmCopy(vp);
            frm.Show();
            C<TextBoxLength>(frm, "tbDx").Number = 700;
            Dialogs.AutoClose(() => Ok(frm));
            Igual(new double[] { 0, 700, 0 }, Inicios(vp)[1]);
        }

        [Fact]
        public void FrmMove_MovesTheSelection_AndUndoBringsItBack()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = Viga(vp, 0, 0, 0, 4000, 0, 0);
            FrmMove frm = new FrmMove(vp);
            frm.Show();
            C<TextBoxLength>(frm, "tbDx").Number = 300;
            C<TextBoxLength>(frm, "tbDz").Number = 50;
            Dialogs.AutoClose(() => Ok(frm));
            Assert.Single(Vigas(vp));
            Assert.Equal(300, viga.Geometry.StartPoint.X, 6);
            Assert.Equal(50, viga.Geometry.StartPoint.Z, 6);
            UndoManager.Undo();
            Assert.Equal(0, viga.Geometry.StartPoint.X, 6);
        }

        [Fact]
        public void FrmCopyMoveRotate_EachCopyTurnsOnceMoreAboutTheAxis()
        {
            TkViewPort vp = NovoModelo();
            Viga(vp, 1000, 0, 0, 2000, 0, 0);
            var frm = new FrmCopyMoveRotate(vp, FrmCopyMoveRotate.ActionEnum.copy);
            frm.Show();
            Assert.True(C<TextBoxInt>(frm, "tbQuant").Visible);
            C<TextBoxDouble>(frm, "tbAngulo").Number = 90;
            C<TextBoxInt>(frm, "tbQuant").Number = 2;
            Dialogs.AutoClose(() => Ok(frm));
            List<double[]> inicios = Inicios(vp);
            Assert.Equal(3, inicios.Count);
            Igual(new double[] { -1000, 0, 0 }, inicios[0]);
            Igual(new double[] { 0, 1000, 0 }, inicios[1]);
            Igual(new double[] { 1000, 0, 0 }, inicios[2]);
        }

        [Fact]
        public void FrmCopyMoveRotate_MoveTurnsAboutThePickedOrigin_AndANullAxisIsRefused()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = Viga(vp, 1000, 0, 0, 2000, 0, 0);
            var frm = new FrmCopyMoveRotate(vp, FrmCopyMoveRotate.ActionEnum.move);
            frm.Show();
            Assert.False(C<TextBoxInt>(frm, "tbQuant").Visible);
            C<Button>(frm, "btPick").PerformClick();
            vp.GetPointFunc(new Point3D(500, 0, 0), out bool _);
            Assert.Equal(500, C<TextBoxLength>(frm, "tbOx").Number);
            C<TextBoxDouble>(frm, "tbAngulo").Number = 180;

            C<TextBoxDouble>(frm, "tbVz").Number = 0;
            List<string> msgs = Dialogs.AutoClose(() => Ok(frm));
            Assert.Single(msgs);
            Assert.Equal(1000, viga.Geometry.StartPoint.X, 6);

            C<TextBoxDouble>(frm, "tbVz").Number = 1;
            Dialogs.AutoClose(() => Ok(frm));
            Assert.Single(Vigas(vp));
            Assert.Equal(0, viga.Geometry.StartPoint.X, 6);
            Assert.Equal(-1000, viga.Geometry.EndPoint.X, 6);
        }

        [Fact]
        public void FrmCopyMoveMirror_CopiesAndMovesAcrossTheLine_AndTwoEqualPointsAreRefused()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = Viga(vp, 1000, 0, 0, 2000, 0, 0);
            var frm = new FrmCopyMoveMirror(vp, FrmCopyMoveMirror.ActionEnum.copy);
            frm.Show();
            C<TextBoxLength>(frm, "tbX1").Number = 3000;
            C<TextBoxLength>(frm, "tbX2").Number = 3000;
            List<string> msgs = Dialogs.AutoClose(() => Ok(frm));
            Assert.Single(msgs);
            Assert.Single(Vigas(vp));

            C<TextBoxLength>(frm, "tbY2").Number = 1000;
            Dialogs.AutoClose(() => Ok(frm));
            TkBarraViga copia = Vigas(vp).Single(v => v != viga);
            Assert.Equal(5000, copia.Geometry.StartPoint.X, 6);
            Assert.Equal(4000, copia.Geometry.EndPoint.X, 6);

            vp.ClearAllPreviousCommandData(true);
            vp.SelectTkObject(viga, true);
            var mv = new FrmCopyMoveMirror(vp, FrmCopyMoveMirror.ActionEnum.move);
            mv.Show();
            C<Button>(mv, "btPick").PerformClick();
            vp.GetLineFunc(new Point3D(0, 500, 0), new Point3D(100, 500, 0), out bool _);
            Dialogs.AutoClose(() => Ok(mv));
            Assert.Equal(2, Vigas(vp).Count);
            Assert.Equal(1000, viga.Geometry.StartPoint.Y, 6);
            Assert.Equal(1000, viga.Geometry.StartPoint.X, 6);
        }

        static List<TkObject> Desenhados(TkViewPort vp) =>
            vp.Entities.Select(e => e.EntityData).OfType<TkObject>().Distinct().ToList();

        [Fact]
        public void FrmTkFiltro2_ViewFilterHidesWhatItShould_AndIsSavedAndLoadedByName()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga b1 = Viga(vp, 0, 0, 0, 4000, 0, 0);
            TkBarraViga b2 = Viga(vp, 0, 1000, 0, 4000, 1000, 0);
            b1.Nome = "B1";
            b2.Nome = "B2";
            try
            {
                var frm = new FrmTkFiltro2(vp, vp.View.Filtro, true);
                frm.Show();
                C<CheckBox>(frm, "ckLinha0").Checked = true;
                C<ComboBox>(frm, "cbVar0").SelectedIndex = (int)TkFiltroItem.eTipoItem.nome;
                C<ComboBox>(frm, "cbCrit0").SelectedIndex = (int)TkFiltroItem.eTipoCriterio.igual;
                C<TextBox>(frm, "tbDados0").Text = "B1";
                C<ComboBox>(frm, "cbNome").Text = "so B1";
                C<Button>(frm, "btSalvar").PerformClick();
                C<TextBox>(frm, "tbDados0").Text = "B2";
                C<Button>(frm, "btCarregar").PerformClick();
                Assert.Equal("B1", C<TextBox>(frm, "tbDados0").Text);
                Dialogs.AutoClose(() => Ok(frm));
                Assert.Single(vp.View.Filtro.Filtros);
                Assert.Contains(b1, Desenhados(vp));
                Assert.DoesNotContain(b2, Desenhados(vp));

                // as a selection filter, OK selects what passes and leaves the view as it is
                var sel = new FrmTkFiltro2(vp, new TkFiltro2(), false);
                sel.Show();
                C<ComboBox>(sel, "cbNome").Text = "so B1";
                C<Button>(sel, "btCarregar").PerformClick();
                C<TextBox>(sel, "tbDados0").Text = "B2";
                vp.ClearAllPreviousCommandData(true);
                Dialogs.AutoClose(() => Ok(sel));
                Assert.True(vp.Entities.Where(e => e.EntityData == b2).All(e => e.Selected));
                Assert.DoesNotContain(vp.Entities, e => e.Selected && e.EntityData != b2);
                Assert.Equal("B1", vp.View.Filtro.Filtros[0].dados);
            }
            finally { TkFiltro2.listFiltrosSalvos = null; }
        }

        [Fact]
        public void FrmFiltroSelecao_OnlyTheCheckedTypesCanBeSelected()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = Viga(vp, 0, 0, 0, 4000, 0, 0);
            Entity ent = vp.Entities.First(e => e.EntityData == viga);
            try
            {
                var frm = new FrmFiltroSelecao();
                C<CheckBox>(frm, "cbTodos").Checked = false;
                CheckedListBox tipos = C<CheckedListBox>(frm, "clbTipos");
                Assert.True(tipos.Enabled);
                tipos.SetItemChecked(2, true); // plates
                Dialogs.AutoClose(() => TsShowDialog.ShowDialog(frm), DialogResult.None);
                Assert.True(FiltroSelecao.SelectAll); // closed without OK: nothing changes
                frm = new FrmFiltroSelecao();
                frm.Show();
                C<CheckBox>(frm, "cbTodos").Checked = false;
                C<CheckedListBox>(frm, "clbTipos").SetItemChecked(2, true);
                Ok(frm);
                Assert.False(FiltroSelecao.FiltroOk(ent));
                Assert.Equal(new[] { typeof(TkContourPlate) }, FiltroSelecao.Filtro);
                frm.Close();

                frm = new FrmFiltroSelecao();
                frm.Show();
                Assert.True(C<CheckedListBox>(frm, "clbTipos").GetItemChecked(2));
                C<CheckedListBox>(frm, "clbTipos").SetItemChecked(0, true); // beams
                Ok(frm);
                frm.Close();
                Assert.True(FiltroSelecao.FiltroOk(ent));
            }
            finally { FiltroSelecao.SelectAll = true; FiltroSelecao.Filtro = null; }
        }

        [Fact]
        public void FrmCompareBaseline_ListsTheAddedPart_AndSelectsIt()
        {
            TkViewPort vp = NovoModelo();
            Viga(vp, 0, 0, 0, 4000, 0, 0);
            BaselineModel baseline = BaselineModel.CreateFormViewport(vp, false);
            TkBarraViga nova = Viga(vp, 0, 1000, 0, 4000, 1000, 0);
            vp.ClearAllPreviousCommandData(true);
            BaselineModel.CompareBaselines(baseline, vp);
            FrmCompareBaseline frm = Application.OpenForms.OfType<FrmCompareBaseline>().Single();
            try
            {
                ListBox novas = C<ListBox>(frm, "lbNovas");
                Assert.Equal(new object[] { nova.Identificador.ID }, novas.Items.Cast<object>().ToArray());
                Assert.Empty(C<ListBox>(frm, "lbRemovidas").Items);
                novas.SelectedIndex = 0;
                Assert.True(vp.Entities.Where(e => e.EntityData == nova).All(e => e.Selected));
                Assert.DoesNotContain(vp.Entities, e => e.Selected && e.EntityData != nova);
            }
            finally { frm.Close(); }
        }

        [Fact]
        public void FrmPassword_LockedModelRefusesTheWrongPassword()
        {
            TkViewPort vp = NovoModelo();
            TkModel model = vp.Model;
            Responde<FrmPassword>(model.LockModel, f => C<TextBox>(f, "tbSenha").Text = "abc");
            Assert.True(model.ModelLocked);
            List<string> janelas = Responde<FrmPassword>(model.UnlockModel, f => C<TextBox>(f, "tbSenha").Text = "xyz");
            Assert.Equal(2, janelas.Count); // the password, then the refusal
            Assert.True(model.ModelLocked);
            Responde<FrmPassword>(model.UnlockModel, f => C<TextBox>(f, "tbSenha").Text = "abc");
            Assert.False(model.ModelLocked);
        }

        [Fact]
        public void FrmPickPartToCopyBoolean_TheChosenPartGetsTheCopiedBoolean()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga a = Viga(vp, 0, 0, 0, 4000, 0, 0);
            TkBarraViga corte = Viga(vp, 2000, -200, 0, 2000, 200, 0);
            TkBarraViga b = Viga(vp, 0, 1000, 0, 4000, 1000, 0);
            TkBarraViga c = Viga(vp, 2000, 800, 0, 2000, 1200, 0);
            a.AddBoolean(corte, out TkObject boleano);
            a.Redraw();
            vp.ClearAllPreviousCommandData(true);
            vp.Entities.First(e => e.EntityData == boleano).Selected = true;

            // the copy lands on b and c: the picker lists both and the user takes c
            int listadas = 0;
            List<string> janelas = Responde<FrmPickPartToCopyBoolean>(() => ActionCopyEntities.Do(vp, new TkCopy(1, 0, 1000, 0)), f =>
            {
                ListBox lista = C<ListBox>(f, "lbPecas");
                listadas = lista.Items.Count;
                lista.SelectedIndex = lista.Items.Cast<string>().ToList().FindIndex(t => t.StartsWith(c.Identificador.ID + " "));
            });
            Assert.Single(janelas);
            Assert.Equal(2, listadas);
            Assert.Single(c.ListBooleans);
            Assert.True(b.ListBooleans == null || b.ListBooleans.Count == 0);
        }

        [Fact]
        public void TkMove_TurnsAPointByDegrees_AsItTurnsTheObjects()
        {
            // selected contour and end points move through MovePoint when the selection is rotated
            Point3D p = new TkMove(90, new Vector3D(0, 0, 1), new Point3D(0, 0, 0)).MovePoint(new Point3D(1000, 0, 0));
            Assert.Equal(0, p.X, 6);
            Assert.Equal(1000, p.Y, 6);
        }

        [Fact]
        public void RotateCopy_ASelectedCutPlaneGoesToTheNextPartEachCopy()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga v0 = Viga(vp, 1000, 0, 0, 3000, 0, 0);
            TkBarraViga v90 = Viga(vp, 0, 1000, 0, 0, 3000, 0);
            TkBarraViga v180 = Viga(vp, -1000, 0, 0, -3000, 0, 0);
            v0.CutByPlane(new TkPlanoCorte(new Plane(new Point3D(2500, 0, 0), Vector3D.AxisY, Vector3D.AxisZ), TkPlanoCorte.eTkTipoPlanoCorte.cutPlane, v0));
            v0.Redraw();
            vp.Entities.ClearSelection();
            // Picking the beam shows its cut plane; then only the cut plane is selected.
            vp.View.ConfigView.showPlanosCorteAtPick = true;
            vp.SelectByPick(vp.Entities.First(e => e.EntityData == v0), true, TsDraft.TipoSelecaoEnum.Pick);
            vp.SelectTkObject(v0, false);
            vp.Entities.First(e => e.EntityData is TkPlanoCorte).Selected = true;
            ActionCopyEntities.Do(vp, new TkCopy(2, 90, Vector3D.AxisZ, Point3D.Origin));
            Assert.Single(v90.ListasCorte);
            Assert.Single(v180.ListasCorte);
        }
    }
}
