using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using DorviNia;
using Tests.Helpers;
using TkClasses;
using TkLanguages;
using Xunit;

namespace Tests.Jobs2
{
    /// <summary>
    /// Assemblies, bolts, welds, macros, views, inquiry, lists and settings, each run from the
    /// entry point the program gives it, on a new model with its main viewport.
    /// </summary>
    [Collection("Forms7")]
    public class Jobs2Tests
    {
        static TkViewPort NovoModelo()
        {
            new TkModel();
            UndoManager.ClearAll();
            return new TkViewPort { Size = new System.Drawing.Size(400, 300) };
        }

        static TkBarraViga Viga(TkViewPort vp, Point3D p1, Point3D p2)
        {
            var antes = vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().ToList();
            Dialogs.AutoClose(() =>
            {
                TkCommand_InsereViga.Do(false, vp);
                vp.GetLineFunc(p1, p2, out bool _);
            });
            vp.ClearAllPreviousCommandData(true);
            vp.ListDoWork.Clear();
            return vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().Except(antes).Single();
        }

        static TkBarraViga Viga(TkViewPort vp, double y) => Viga(vp, new Point3D(0, y, 0), new Point3D(6000, y, 0));

        /// <summary>A 500 x 300 plate in the XZ plane at y; its thickness runs along +Y.</summary>
        static TkContourPlate Chapa(TkViewPort vp, double y)
        {
            var antes = vp.Model.TkObjects.GetListTkObject.OfType<TkContourPlate>().ToList();
            TkCommand_InserePlate.Do(false, vp);
            vp.GetPolylineFunc(new LinearPath(new[] { new Point3D(0, y, 0), new Point3D(500, y, 0), new Point3D(500, y, 300), new Point3D(0, y, 300) }));
            vp.ClearAllPreviousCommandData(true);
            return vp.Model.TkObjects.GetListTkObject.OfType<TkContourPlate>().Except(antes).Single();
        }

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

        /// <summary>Right-click menu of the object, as the viewport builds it; clicks the item with this text.</summary>
        static List<string> Menu(TkViewPort vp, TkObject tk, string texto)
        {
            ContextMenuStrip cm = TkClasses.ContextMenu.CriaMenu(tk, vp);
            IEnumerable<ToolStripMenuItem> Todos(ToolStripItemCollection c) =>
                c.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(Todos(i.DropDownItems)));
            ToolStripMenuItem item = Todos(cm.Items).FirstOrDefault(i => i.Text == texto);
            Assert.True(item != null, "no menu item " + texto + " in " + string.Join(", ", Todos(cm.Items).Select(i => i.Text)));
            return Dialogs.AutoClose(() => item.PerformClick());
        }

        static void Seleciona(TkViewPort vp, params TkObject[] objs)
        {
            vp.Model.ViewPorts.ClearSelecao();
            foreach (TkObject o in objs) vp.SelectTkObject(o, true);
        }

        // ---------------------------------------------------------------- 24 assemblies

        [Fact]
        public void Job24_AssemblyMenu_IncludeRemoveChangeMainAndExplode_WithUndo()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga v1 = Viga(vp, 0), v2 = Viga(vp, 2000), v3 = Viga(vp, 4000);

            Seleciona(vp, v2, v3);
            Menu(vp, v1, cLanguage.GetString("IncludeAssembly"));
            vp.SelectSingleEntity(Ent(vp, v1));
            TkAssembly ass = v1.Assembly.GetAssembly();
            Assert.NotNull(ass);
            Assert.Same(v1, ass.GetMainPart());
            Assert.Equal(new TkObject[] { v2, v3 }, ass.PartsCollection.GetSecondaryParts());

            Seleciona(vp, v3);
            Menu(vp, v3, cLanguage.GetString("ExcluirDoAssembly"));
            Assert.Null(v3.Assembly.GetAssembly());
            Menu(vp, v2, cLanguage.GetString("MainPartAssembly"));
            Assert.Same(v2, ass.GetMainPart());
            Menu(vp, v2, cLanguage.GetString("ExplodeAssembly"));
            Assert.Null(v1.Assembly.GetAssembly());
            Assert.DoesNotContain(ass, vp.Model.TkObjects.GetListTkObject);

            UndoManager.Undo();
            Assert.Same(v2, ass.GetMainPart());
            UndoManager.Undo();
            Assert.Same(v1, ass.GetMainPart());
            UndoManager.Undo();
            Assert.Same(ass, v3.Assembly.GetAssembly());
            UndoManager.Undo();
            Assert.Null(v1.Assembly.GetAssembly());
        }

        [Fact]
        public void Job24_CheckUp_DeletesEmptyAssemblies_AndPromotesAPartWhereTheMainIsGone()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga v1 = Viga(vp, 0), v2 = Viga(vp, 2000), v3 = Viga(vp, 4000);
            TkAssembly semPrincipal = new TkAssembly("", v1, new TkObject[] { v2 });
            semPrincipal.Insert();
            TkAssembly vazio = new TkAssembly("", v3, new TkObject[0]);
            vazio.Insert();
            v1.Assembly.AssemblyID = 0;
            v3.Assembly.AssemblyID = 0;

            AssembliesChecker.CompleteCheckUp();

            Assert.DoesNotContain(vazio, vp.Model.TkObjects.GetListTkObject);
            Assert.Same(v2, semPrincipal.GetMainPart());
        }

        // ---------------------------------------------------------------- 25 bolts

        [Fact]
        public void Job25_AddRemoveBoltedParts_ClickFlipsAPart_ButNotTheLastOrAFarOne()
        {
            TkViewPort vp = NovoModelo();
            TkContourPlate a = Chapa(vp, 0);
            TkContourPlate b = Chapa(vp, a.Espessura);
            TkContourPlate c = Chapa(vp, 2 * a.Espessura);
            TkContourPlate longe = Chapa(vp, 5000);
            TkBoltGroup bg = new TkBoltGroup(new Point3D(0, 0, 150), new Point3D(500, 0, 150), new TkObject[] { b, a });
            bg.Insert();

            Menu(vp, bg, "Add/Remove boletd parts (CTRL+B)");
            vp.SelectSingleEntity(Ent(vp, c));
            RunWork(vp);
            Assert.Equal(new TkObject[] { b, a, c }, bg.Parts);
            vp.SelectSingleEntity(Ent(vp, b));
            RunWork(vp);
            vp.SelectSingleEntity(Ent(vp, a));
            RunWork(vp);
            Assert.Equal(new TkObject[] { c }, bg.Parts);

            List<string> msgs = Dialogs.AutoClose(() => { vp.SelectSingleEntity(Ent(vp, c)); RunWork(vp); });
            Assert.Contains(msgs, m => m.Contains("You can't remove the last bolted part"));
            msgs = Dialogs.AutoClose(() => { vp.SelectSingleEntity(Ent(vp, longe)); RunWork(vp); });
            Assert.Contains(msgs, m => m.Contains("This part can't be bolted"));
            Assert.Equal(new TkObject[] { c }, bg.Parts);
            vp.ClearAllPreviousCommandData(true);
        }
            // ---------------------------------------------------------------- 26-28 welds

        static TkSolda Solda(TkViewPort vp, TkPeca main, TkPeca sec)
        {
            Dialogs.AutoClose(() =>
            {
                TkCommand_SoldaPeca.Do(false, vp);
                vp.SelectSingleEntity(Ent(vp, main));
                RunWork(vp);
                vp.SelectSingleEntity(Ent(vp, sec));
            });
            vp.ClearAllPreviousCommandData(true);
            return vp.Model.Welds.WeldsFromPart(sec).Single();
        }

        [Fact]
        public void Job26_DrawAndSelectWelds_SelectsOnlyTheWeldsOfTheSelectedPart()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga a = Viga(vp, new Point3D(0, 0, 0), new Point3D(3000, 0, 0));
            TkBarraViga b = Viga(vp, new Point3D(3000, 0, 0), new Point3D(3000, 0, 3000));
            TkSolda solda = Solda(vp, a, b);
            Assert.Same(b.Assembly.GetAssembly(), a.Assembly.GetAssembly());

            Seleciona(vp, b);
            Menu(vp, b, "Draw and select welds");

            Assert.Equal(new object[] { solda }, vp.Entities.Where(e => e.Selected).Select(e => e.EntityData).Distinct());
        }

        [Fact]
        public void Job27_MissingWelds_ListsTheUnweldedJoint_UntilItIsWelded()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga a = Viga(vp, new Point3D(0, 0, 0), new Point3D(3000, 0, 0));
            TkBarraViga b = Viga(vp, new Point3D(3000, 0, 0), new Point3D(3000, 0, 3000));
            Seleciona(vp, a);
            List<string> msgs = Dialogs.AutoClose(() => FrmMissingWelds.FromSelectedParts(vp));
            FrmMissingWelds frm = Application.OpenForms.OfType<FrmMissingWelds>().Last();
            // By default only parts of the same assembly count, and a has none yet.
            Assert.Contains(msgs, m => m.Contains("No missing welds found"));
            ListBox lista = (ListBox)frm.Controls.Find("listBoxWelds", true)[0];
            Button procura = (Button)frm.Controls.Find("btFind", true)[0];
            try
            {
                ((CheckBox)frm.Controls.Find("checkSameAssembly", true)[0]).Checked = false;
                Dialogs.AutoClose(procura.PerformClick);
                Assert.NotEmpty(lista.Items);
                Assert.All(lista.Items.Cast<string>(), t => Assert.Equal("Weld " + a.Identificador.ID + "-" + b.Identificador.ID, t));

                Solda(vp, a, b);
                msgs = Dialogs.AutoClose(procura.PerformClick);
                Assert.Contains(msgs, m => m.Contains("No missing welds found"));
            }
            finally
            {
                frm.Close();
                WeldMissing.AtTheSameAssemblyOnly = true;
            }
        }

        [Fact]
        public void Job28_WeldPreview_ListsAndHighlightsTheCandidateLines()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga a = Viga(vp, new Point3D(0, 0, 0), new Point3D(3000, 0, 0));
            TkBarraViga b = Viga(vp, new Point3D(3000, 0, 0), new Point3D(3000, 0, 3000));
            int antes = vp.Entities.Count;
            var frm = new TkWelds.FrmShowWeldsCreated(a.GetMesh(true, false), b.GetMesh(true, false), vp);
            frm.Show();
            ListBox lista = (ListBox)frm.Controls.Find("listBoxWelds", true)[0];
            Assert.NotEmpty(lista.Items);
            Assert.Equal(antes + lista.Items.Count, vp.Entities.Count);

            lista.SelectedIndex = lista.Items.Count - 1;
            Assert.Equal(new[] { vp.Entities.Last() }, vp.Entities.Where(e => e.Selected));
            frm.Close();
        }

        [Fact]
        public void Job28_WeldPreset_SavedUnderItsName_FillsTheWeldFormAgain()
        {
            TkViewPort vp = NovoModelo();
            FrmWeld frm = new FrmWeld(vp, null);
            frm.Show();
            ComboBox cb = (ComboBox)frm.Controls.Find("cbConfig", true)[0];
            TextBox tam = (TextBox)frm.Controls.Find("tbSizeAbove", true)[0];
            TextBox refText = (TextBox)frm.Controls.Find("tbRefText", true)[0];
            try
            {
                cb.Text = "audit2 preset";
                tam.Text = "9";
                refText.Text = "R9";
                ((Button)frm.Controls.Find("btSalvarConfig", true)[0]).PerformClick();
                frm.Close();

                frm = new FrmWeld(vp, null);
                frm.Show();
                cb = (ComboBox)frm.Controls.Find("cbConfig", true)[0];
                cb.SelectedIndex = cb.Items.IndexOf("audit2 preset");
                Assert.Equal("9.0", ((TextBox)frm.Controls.Find("tbSizeAbove", true)[0]).Text);
                Assert.Equal("R9", ((TextBox)frm.Controls.Find("tbRefText", true)[0]).Text);
            }
            finally
            {
                frm.Close();
                frm = new FrmWeld(vp, null);
                frm.Show();
                ((ComboBox)frm.Controls.Find("cbConfig", true)[0]).Text = "audit2 preset";
                ((Button)frm.Controls.Find("btExcluirConfig", true)[0]).PerformClick();
                frm.Close();
            }
        }

        // ---------------------------------------------------------------- 29 macros, components, twins

        class Macro : TkMacro
        {
            public int atualizada;
            public Macro(Point3D p) { insertPoint = p; }
            public override void Atualiza() { atualizada++; }
        }

        [Fact]
        public void Job29_ExplodeMacro_FromAMemberPart_FreesItsParts_AndUndoBringsItBack()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga v = Viga(vp, 0);
            Macro m = new Macro(new Point3D(0, 0, 0));
            m.InsertAndDraw();
            v.Status.Componente = m.Identificador.ID;

            Seleciona(vp, v);
            Menu(vp, v, cLanguage.GetString("ConnExplode"));
            Assert.Equal(0, v.Status.Componente);
            Assert.DoesNotContain(m, vp.Model.TkObjects.GetListTkObject);

            UndoManager.Undo();
            Assert.Contains(m, vp.Model.TkObjects.GetListTkObject);
            Assert.Equal(1, m.atualizada);
        }

        class Ligacao : IGalmerenPluginComponente10
        {
            public string GetNome() => "Test";
            public string GetID() => "audit2.Test";
            public string GetDescricao() => "Test";
            public void Executa(TkPlugin tkPlugin) { }
            public void CallForm() { }
            public void CallFormPadrao() { }
            public bool Inicializa(TkComponent tkcomponent, TkPlugin tkPlugin) => true;
            public void RegistraVariaveis() { }
            public void Atualiza() { }
            public Point3D InsertPoint() => new Point3D(0, 0, 0);
            public void UndoConnection() { }
            public void RedoConnection() { }
            public object GetBackupVariaveis() => null;
            public void RestauraBackupVariaveis(object backup) { }
        }

        [Fact]
        public void Job29_ConnExplode_OnAComponentPart_ExplodesTheComponentAndKeepsThePart()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga v = Viga(vp, 0);
            TkComponent comp = new TkComponent(new Ligacao());
            comp.InsertAndDraw();
            comp.AddTkObject("viga", v);
            Assert.Equal(comp.Identificador.ID, v.Status.Componente);

            Seleciona(vp, v);
            Menu(vp, v, cLanguage.GetString("ConnExplode"));

            Assert.Equal(0, v.Status.Componente);
            Assert.DoesNotContain(comp, vp.Model.TkObjects.GetListTkObject);
            Assert.Contains(v, vp.Model.TkObjects.GetListTkObject);
        }

        [Fact]
        public void Job29_TwinExplode_DeletesTheTwinButKeepsItsBeams()
        {
            TkViewPort vp = NovoModelo();
            Dialogs.AutoClose(() =>
            {
                TkCommand_InsereTwin.Do(false, vp);
                vp.GetLineFunc(new Point3D(0, 0, 0), new Point3D(3000, 0, 0), out bool _);
            });
            vp.ClearAllPreviousCommandData(true);
            TkBarraViga[] vigas = vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().ToArray();
            Assert.Equal(2, vigas.Length);
            Assert.NotNull(vigas[0].TwinBarra);

            Seleciona(vp, vigas[0]);
            Menu(vp, vigas[0], cLanguage.GetString("TwinExplode"));

            Assert.Empty(vp.Model.TkObjects.GetListTkObject.OfType<TkBarraTwin>());
            Assert.Equal(vigas, vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>());
            Assert.Null(vigas[1].TwinBarra);
        }
            // ---------------------------------------------------------------- 31-34 views

        static Entity[] Desenho(TkViewPort vp, TkObject tk) => vp.Entities.Where(e => e.EntityData == tk).ToArray();

        [Fact]
        public void Job31_ShowOnly_Hide_ShowAll_AndSwitchingOffTheOthers()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga v1 = Viga(vp, 0), v2 = Viga(vp, 2000), v3 = Viga(vp, 4000);

            Seleciona(vp, v1);
            TkComandos.ShowSelectedOnly(vp);
            Assert.True(Ent(vp, v1).Visible);
            Assert.False(Ent(vp, v2).Visible);
            TkComandos.ShowAll(vp);
            Seleciona(vp, v2);
            Menu(vp, v2, "Hide");
            Assert.Equal(new[] { true, false, true }, new[] { v1, v2, v3 }.Select(v => Ent(vp, v).Visible));
            TkComandos.ShowAll(vp);

            Seleciona(vp, v3);
            TkComandos.DesligaNaoSelecionadas(vp);
            Assert.Empty(Desenho(vp, v1));
            Assert.NotEmpty(Desenho(vp, v3));
            TkComandos.LigaTodaEstrutura(vp);
            Assert.NotEmpty(Desenho(vp, v1));
            Assert.NotEmpty(Desenho(vp, v2));
        }

        [Fact]
        public void Job32_ViewSettings_ModifyRedrawsThisViewWithoutSolids()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga v = Viga(vp, 0);
            Assert.Contains(Desenho(vp, v), e => e is Mesh);
            FrmConfigView frm = new FrmConfigView(vp);
            frm.Show();
            ((CheckBox)frm.Controls.Find("checkSolido", true)[0]).Checked = false;
            ((TextBox)frm.Controls.Find("tbAcima", true)[0]).Text = "750";
            ((Button)frm.Controls.Find("btModifica", true)[0]).PerformClick();
            frm.Close();

            Assert.False(vp.View.ConfigView.showMesh);
            Assert.Equal(750, vp.View.DepthUp, 6);
            Assert.DoesNotContain(Desenho(vp, v), e => e is Mesh);
        }

        class Vp : TkViewPort
        {
            /// <summary>A left-button drag, left to right, round the box from a to b as it is seen on the screen.</summary>
            public void Janela(Point3D a, Point3D b)
            {
                var s = (from x in new[] { a.X, b.X } from y in new[] { a.Y, b.Y } from z in new[] { a.Z, b.Z } select WorldToScreen(new Point3D(x, y, z))).ToList();
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, (int)s.Min(p => p.X) - 5, (int)s.Min(p => p.Y) - 5, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, (int)s.Max(p => p.X) + 5, (int)s.Max(p => p.Y) + 5, 0));
            }
        }

        [Fact]
        public void Job33_ClipPlane_LeavesClippedPartsOutOfAWindowSelection_UntilCleared()
        {
            new TkModel();
            Vp vp = new Vp { Size = new System.Drawing.Size(400, 300) };
            TkBarraViga v1 = Viga(vp, 0), v2 = Viga(vp, 2000);
            vp.ZoomFit();
            vp.Janela(new Point3D(-300, -300, -300), new Point3D(6300, 2300, 300));
            Assert.Equal(2, vp.Selection.GetSelecionados().Count);
            vp.ClearAllPreviousCommandData(true);
            vp.Janela(new Point3D(-300, -300, -300), new Point3D(6300, 2300, 300));
            Assert.Equal(2, vp.Selection.GetSelecionados().Count);

            vp.InsertNewClipPlane();
            // Three picks on the plane y = 1000 give it the normal -Y, which clips y < 1000.
            vp.GetPlaneFunc(new Vector3D(0, -1, 0), new Point3D(0, 1000, 0));
            Assert.Contains(vp.Entities, e => e.EntityData is devDept.Eyeshot.ClippingPlane);

            vp.Janela(new Point3D(-300, -300, -300), new Point3D(6300, 2300, 300));
            Assert.True(vp.Selection.GetSelecionados().Count == 1, string.Join(";", vp.Entities.Select(e => e.GetType().Name + e.Selected + e.EntityData)) + vp.ClippingPlane1.Active + vp.ClippingPlane1.Plane.Origin + vp.ClippingPlane1.Plane.AxisZ + vp.ClippingPlane2.Active);
            Assert.Equal(new TkObject[] { v2 }, vp.Selection.GetSelecionados());

            vp.ClearClipPlanes();
            Assert.DoesNotContain(vp.Entities, e => e.EntityData is devDept.Eyeshot.ClippingPlane);
            vp.Janela(new Point3D(-300, -300, -300), new Point3D(6300, 2300, 300));
            Assert.Equal(2, vp.Selection.GetSelecionados().Count);
        }

        [Fact]
        public void Job34_PlaneView_ShowsOnlyItsSlab_IsSavedByName_AndTheWorkPlaneFollowsThreePoints()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga v1 = Viga(vp, 0), v2 = Viga(vp, 2000);
            Plane xz = new Plane(new Point3D(0, 2000, 0), Vector3D.AxisX, Vector3D.AxisZ);

            vp.SetPlanoView3D(xz);
            TsDraw.ReDrawAll(vp);
            Assert.Empty(Desenho(vp, v1));
            Assert.NotEmpty(Desenho(vp, v2));

            vp.Model.ViewPorts.AddSavedView(vp, "Eixo B");
            vp.View.TipoView = TkView.eTipoView.AllModel3D;
            TsDraw.ReDrawAll(vp);
            Assert.NotEmpty(Desenho(vp, v1));
            TkView salva = vp.Model.ViewPorts.GetSavedView("Eixo B");
            Assert.Equal(TkView.eTipoView.Plano3D, salva.TipoView);
            Assert.Equal(2000, salva.PlanoView.Origin.Y, 6);
            vp.Model.ViewPorts.DelSavedView("Eixo B");
            Assert.Null(vp.Model.ViewPorts.GetSavedView("Eixo B"));

            vp.View.PlanoTrabalho.ChangePlano3Pontos(new Point3D(0, 0, 500), new Point3D(100, 0, 500), new Point3D(0, 100, 500), vp);
            Assert.Equal(500, vp.WorkPlane.Origin.Z, 6);
            Assert.Equal(0, new Point3D(10, 20, 530).DistanceTo(vp.View.PlanoTrabalho.FromPlaneToWorld(new Point3D(10, 20, 30))), 6);
        }
    }
}
