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

namespace Tests.Jobs2;

/// <summary>
/// Jobs 24 to 44 (assemblies, bolts, welds, components, views, inquiry, lists, catalogues), each
/// run from the entry point the program gives it, on a new model with its main viewport.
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

    /// <summary>A beam along X and a column standing on its end.</summary>
    static TkBarraViga[] Canto(TkViewPort vp) => new[] { Viga(vp, new Point3D(0, 0, 0), new Point3D(3000, 0, 0)), Viga(vp, new Point3D(3000, 0, 0), new Point3D(3000, 0, 3000)) };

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

    static T C<T>(Control f, string nome) where T : Control => (T)f.Controls.Find(nome, true)[0];

    static Entity Ent(TkViewPort vp, object dado) => vp.Entities.First(e => e.EntityData == dado);

    static void RunWork(TkViewPort vp, List<TsDraft.DelegateDoWork> l = null)
    {
        for (l = l ?? vp.ListDoWork; l.Count > 0; l.RemoveAt(0)) l[0]();
    }

    /// <summary>Right-click menu of the object, as the viewport builds it; clicks the item with this text.</summary>
    static List<string> Menu(TkViewPort vp, TkObject tk, string texto)
    {
        ContextMenuStrip cm = TkClasses.ContextMenu.CriaMenu(tk, vp);
        IEnumerable<ToolStripMenuItem> Todos(ToolStripItemCollection c) =>
            c.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(Todos(i.DropDownItems)));
        ToolStripMenuItem item = Todos(cm.Items).FirstOrDefault(i => i.Text == texto);
        Assert.True(item != null, texto);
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

    [Fact]
    public void Job24_AssemblyWhoseMainPartIsGone_WeighsAndListsNothing()
    {
        TkViewPort vp = NovoModelo();
        TkBarraViga v1 = Viga(vp, 0), v2 = Viga(vp, 2000);
        TkAssembly ass = new TkAssembly("", v1, new TkObject[] { v2 });
        ass.Insert();
        v1.Remove();

        Assert.Equal(0, ass.Peso);
        Assert.NotEmpty(ass.GetLM());
        new FrmPecasAssembly(ass).Dispose();
        cWarnings.Clear();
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

        List<string> Clica(TkObject tk) => Dialogs.AutoClose(() => { vp.SelectSingleEntity(Ent(vp, tk)); RunWork(vp); });
        Menu(vp, bg, "Add/Remove boletd parts (CTRL+B)");
        Clica(c);
        Assert.Equal(new TkObject[] { b, a, c }, bg.Parts);
        Clica(b);
        Clica(a);
        Assert.Equal(new TkObject[] { c }, bg.Parts);

        Assert.Contains(Clica(c), m => m.Contains("You can't remove the last bolted part"));
        Assert.Contains(Clica(longe), m => m.Contains("This part can't be bolted"));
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
        TkBarraViga[] ab = Canto(vp);
        TkBarraViga a = ab[0], b = ab[1];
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
        TkBarraViga[] ab = Canto(vp);
        TkBarraViga a = ab[0], b = ab[1];
        Seleciona(vp, a);
        List<string> msgs = Dialogs.AutoClose(() => FrmMissingWelds.FromSelectedParts(vp));
        FrmMissingWelds frm = Application.OpenForms.OfType<FrmMissingWelds>().Last();
        // By default only parts of the same assembly count, and a has none yet.
        Assert.Contains(msgs, m => m.Contains("No missing welds found"));
        ListBox lista = C<ListBox>(frm, "listBoxWelds");
        Button procura = C<Button>(frm, "btFind");
        try
        {
            C<CheckBox>(frm, "checkSameAssembly").Checked = false;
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
        TkBarraViga[] ab = Canto(vp);
        TkBarraViga a = ab[0], b = ab[1];
        int antes = vp.Entities.Count;
        var frm = new TkWelds.FrmShowWeldsCreated(a.GetMesh(true, false), b.GetMesh(true, false), vp);
        frm.Show();
        ListBox lista = C<ListBox>(frm, "listBoxWelds");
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
        FrmWeld Abre() { var f = new FrmWeld(vp, null); f.Show(); return f; }
        FrmWeld frm = Abre();
        C<ComboBox>(frm, "cbConfig").Text = "audit2";
        C<TextBox>(frm, "tbSizeAbove").Text = "9";
        C<TextBox>(frm, "tbRefText").Text = "R9";
        C<Button>(frm, "btSalvarConfig").PerformClick();
        frm.Close();
        frm = Abre();
        try
        {
            ComboBox cb = C<ComboBox>(frm, "cbConfig");
            cb.SelectedIndex = cb.Items.IndexOf("audit2");
            Assert.Equal("9.0", C<TextBox>(frm, "tbSizeAbove").Text);
            Assert.Equal("R9", C<TextBox>(frm, "tbRefText").Text);
        }
        finally
        {
            C<ComboBox>(frm, "cbConfig").Text = "audit2";
            C<Button>(frm, "btExcluirConfig").PerformClick();
            frm.Close();
        }
    }

    // ---------------------------------------------------------------- 29 macros, components, twins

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

    // ---------------------------------------------------------------- 30 plug-in side of the model

    [Fact]
    public void Job30_PluginAsksForALineAndThenForAPart_AndGetsWhatThePickGives()
    {
        TkViewPort vp = NovoModelo();
        TkBarraViga v = Viga(vp, 0);
        var plugin = new TkPlugin(vp.Model);
        Point3D[] linha = null;
        TkObject escolhido = null;

        plugin.GetLinha("line", (p1, p2) => linha = new[] { p1, p2 });
        Assert.Equal("line", vp.HelpToUser);
        vp.GetLineFunc(new Point3D(0, 0, 0), new Point3D(10, 0, 0), out bool _);
        Assert.Equal(10, linha[1].X);

        plugin.SelectTkObject("part", tk => escolhido = tk);
        // The main window runs the model's global work, as the mouse moving over the view does.
        RunWork(vp, vp.Model.ListGlobalDoWork);
        vp.SelectSingleEntity(Ent(vp, v));
        Assert.Same(v, escolhido);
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
        C<CheckBox>(frm, "checkSolido").Checked = false;
        C<TextBox>(frm, "tbAcima").Text = "750";
        C<Button>(frm, "btModifica").PerformClick();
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
        vp.InsertNewClipPlane();
        // The plane y = 1000 with the normal -Y clips y < 1000.
        // The third pick hands the plane on, then ends the command.
        vp.GetPlaneFunc(new Vector3D(0, -1, 0), new Point3D(0, 1000, 0));
        vp.ClearAllPreviousCommandData(false);
        Assert.Contains(vp.Entities, e => e.EntityData is devDept.Eyeshot.ClippingPlane);

        vp.Janela(new Point3D(-300, -300, -300), new Point3D(6300, 2300, 300));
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

    // ---------------------------------------------------------------- 35-36 entity properties, phases

    [Fact]
    public void Job35_EntityProperties_LayerAndChangedPointReachTheLine_UntouchedPointKeepsItsZ()
    {
        TkViewPort vp = NovoModelo();
        vp.Layers.Add(new devDept.Eyeshot.Layer("Eixos", System.Drawing.Color.Red, "Continuous", 1, true, false));
        Line linha = new Line(new Point3D(0, 0, 50), new Point3D(100, 0, 50));
        vp.Entities.Add(linha);
        var frm = new TsDraft.frmProperties(new List<Entity> { linha }, vp);
        frm.Show();
        C<ComboBox>(frm, "cbLayer").SelectedItem = "Eixos";
        C<TextBox>(frm, "tbPto2").Text = "500 300";
        C<Button>(frm, "button1").PerformClick();
        frm.Close();

        Assert.Equal("Eixos", linha.LayerName);
        Assert.Equal(new[] { 500.0, 300, 0 }, new[] { linha.EndPoint.X, linha.EndPoint.Y, linha.EndPoint.Z });
        Assert.Equal(50, linha.StartPoint.Z);
    }

    [Fact]
    public void Job36_Phases_NewCurrentPhaseGetsTheNextParts_AndOnlyAnEmptyPhaseIsDeleted()
    {
        TkViewPort vp = NovoModelo();
        TkBarraViga v1 = Viga(vp, 0);
        FrmPhaseManager frm = new FrmPhaseManager(vp);
        frm.Show();
        DataGridView grade = C<DataGridView>(frm, "dataGridView1");
        try
        {
            C<Button>(frm, "btAdicionar").PerformClick();
            Assert.Equal(2, grade.Rows.Count);
            grade.CurrentCell = grade.Rows[1].Cells[2];
            C<Button>(frm, "btSetAtual").PerformClick();
            Assert.Equal("*", grade.Rows[1].Cells[0].Value);
            TkBarraViga v2 = Viga(vp, 2000);
            Assert.Equal(2, v2.Fase);

            grade.CurrentCell = grade.Rows[0].Cells[2];
            List<string> msgs = Dialogs.AutoClose(() => C<Button>(frm, "btExcluir").PerformClick());
            Assert.Contains(msgs, m => m.Contains(cLanguage.GetString("PhaseCantDel")));
            Assert.Equal(2, grade.Rows.Count);

            Seleciona(vp, v1);
            grade.CurrentCell = grade.Rows[1].Cells[2];
            Dialogs.AutoClose(() => C<Button>(frm, "btMudaFase").PerformClick());
            Assert.Equal(2, v1.Fase);
            grade.CurrentCell = grade.Rows[0].Cells[2];
            C<Button>(frm, "btExcluir").PerformClick();
            Assert.Equal(new[] { 2 }, vp.Model.PhaseManager.ListPhases.Select(f => f.PhaseNum));
            Assert.Equal(2, vp.Model.PhaseManager.Atual);
        }
        finally { frm.Close(); }
    }

    // ---------------------------------------------------------------- 37-40 information, lists, checks, numbering

    [Fact]
    public void Job37_Inquiry_Distance_AndAngle()
    {
        TkViewPort vp = NovoModelo();
        TkBarraViga v = Viga(vp, 0);

        TkCommand_ShowProperties.Do(vp);
        vp.SelectSingleEntity(Ent(vp, v));
        FrmProperty frm = Application.OpenForms.OfType<FrmProperty>().Last();
        string[] linhas = C<TextBox>(frm, "textBox1").Lines;
        frm.Close();
        Assert.Contains(linhas, l => l.Contains("W250X17.9"));
        Assert.Contains(linhas, l => l.Contains(v.Peso.ToString("N2")));
        vp.ClearAllPreviousCommandData(true);

        TkCommand_CalcDistance.Do(vp);
        vp.GetLineFunc(new Point3D(0, 0, 0), new Point3D(300, 400, 0), out bool _);
        Assert.Equal("Dist:" + UserUnits.LengthString(500, 1) + " dx:" + UserUnits.LengthString(300, 1) + " dy:" + UserUnits.LengthString(400, 1) + " dz:" + UserUnits.LengthString(0, 1), vp.HelpToUser);
        vp.ClearAllPreviousCommandData(true);

        TkCommand_CalcAngle.Do(vp);
        vp.GetLineFunc(new Point3D(0, 0, 0), new Point3D(1000, 0, 0), out bool _);
        vp.GetLineFunc(new Point3D(0, 0, 0), new Point3D(1000, 1000, 0), out bool _);
        Assert.Equal("Ang.: " + 45.0.ToString("N4"), vp.HelpToUser);
        vp.ClearAllPreviousCommandData(true);
    }

    [Fact]
    public void Job38_BillOfMaterials_ByProfile_ByPart_ByAssembly_AndBolts()
    {
        TkViewPort vp = NovoModelo();
        TkBarraViga v1 = Viga(vp, 0), v2 = Viga(vp, 2000);
        TkContourPlate a = Chapa(vp, 3000), b = Chapa(vp, 3000 + a.Espessura);
        TkBoltGroup bg = new TkBoltGroup(new Point3D(0, 3000, 150), new Point3D(500, 3000, 150), new TkObject[] { b, a });
        bg.Insert();
        v1.Mark = v2.Mark = "B1";
        new TkAssembly("", v1, new TkObject[] { v2 }).Insert();
        v1.Assembly.GetAssembly().Mark = "A1";

        var lista = new TkListaMaterial(vp.Model, vp.Model.TkObjects.GetListTkObject);
        TkListaMaterial.cLMItem perfil = lista.GetList.Single(i => i.bitola == "W250X17.9");
        Assert.Equal(12, perfil.dim, 6);
        Assert.Equal(v1.Peso + v2.Peso + a.Peso + b.Peso, lista.PesoTotal, 3);
        Assert.Equal(lista.PesoTotal, CalcPesoTotalModelo.PesoTotal, 6);

        List<string> avisos = Dialogs.AutoClose(() =>
        {
            Assert.Equal(2, new TkListaMaterialPecas(new List<TkObject> { v1, v2 }).listMat.Single().quant);
            Assert.Equal("A1", new TkListaMaterialConjuntos(new List<TkObject> { v1, v2 }).listMat.Single().Mark);
        });
        Assert.Empty(avisos);

        var parafusos = new TkListaMaterialParafusos(vp.Model.TkObjects.GetListTkObject).listItems;
        int n = bg.OsnapPoints.Length;
        Assert.True(n > 0);
        Assert.Equal(3, parafusos.Count);
        Assert.All(parafusos, i => Assert.True(i.Quant >= n));
    }

    [Fact]
    public void Job39_OverlappingBeams_AreFoundAndSelected_AndEndToEndBeamsAreNot()
    {
        TkViewPort vp = NovoModelo();
        TkBarraViga a = Viga(vp, new Point3D(0, 0, 0), new Point3D(6000, 0, 0));
        TkBarraViga b = Viga(vp, new Point3D(6000, 0, 0), new Point3D(9000, 0, 0));
        Viga(vp, 2000);
        List<string> msgs = Dialogs.AutoClose(() => vp.Model.TkObjects.CheckOutSobreposicao(vp));
        Assert.Contains(msgs, m => m.Contains(cLanguage.GetString("SobrNotFound")));

        TkBarraViga c = Viga(vp, new Point3D(3000, 0, 0), new Point3D(7000, 0, 0));
        vp.Model.ViewPorts.ClearSelecao();
        msgs = Dialogs.AutoClose(() => vp.Model.TkObjects.CheckOutSobreposicao(vp));
        Assert.Contains(msgs, m => m.Contains(cLanguage.GetString("SobrepEncontradas")));
        Assert.Equal(new TkObject[] { a, b, c }, vp.Selection.GetSelecionados().OrderBy(t => t.Identificador.ID));
    }

    [Fact]
    public void Job40_NewPartPrefixInTheBeamForm_ClearsTheMark_AndABoltFlagsItsParts()
    {
        TkViewPort vp = NovoModelo();
        TkBarraViga v = Viga(vp, 0);
        v.Mark = "B1";
        FrmViga frm = new FrmViga(v);
        frm.Show();
        C<TextBox>(frm, "tbPartPrefix").Text = "V";
        C<Button>(frm, "btOK").PerformClick();
        Assert.Equal("", v.Mark);
        Assert.Equal("V", v.PartNumber.Prefix);

        TkContourPlate a = Chapa(vp, 3000), b = Chapa(vp, 3000 + a.Espessura);
        a.PartNumber.NeedToBeChecked = b.PartNumber.NeedToBeChecked = false;
        new TkBoltGroup(new Point3D(0, 3000, 150), new Point3D(500, 3000, 150), new TkObject[] { b, a }).Insert();
        Assert.True(a.PartNumber.NeedToBeChecked);
        Assert.True(b.PartNumber.NeedToBeChecked);
    }

    // ---------------------------------------------------------------- 42 profile catalogue

    [Fact]
    public void Job42_ProfileEditor_NewRolledAngleIsRolled_AndAProfileInUseIsNotDeleted()
    {
        TkViewPort vp = NovoModelo();
        Viga(vp, 0);
        FrmTabPerfis frm = new FrmTabPerfis(vp.Model);
        frm.Show();
        try
        {
            C<ComboBox>(frm, "cbTipoBit").SelectedIndex = Array.FindIndex(WeldeTia.cTipoBitola.TiposBitola, t => t is WeldeTia.cTipoBitolaL);
            C<ComboBox>(frm, "cbTipoLaminado").SelectedIndex = 0;
            string[] campos = { "tbBit", "L 102X102X6.4", "tbMed1", "102", "tbMed2", "102", "tbMed3", "6.4", "tbArea", "12.5" };
            for (int i = 0; i < campos.Length; i += 2) C<TextBox>(frm, campos[i]).Text = campos[i + 1];
            Dialogs.AutoClose(() => C<Button>(frm, "btNovo").PerformClick());
            var nova = (WeldeTia.TkBitolaL)vp.Model.Tabelas.FindBitola("L_102X102X6.4");
            Assert.Equal(WeldeTia.TkBitola.eTipoBitola.Laminado, nova.Tipo);

            C<TextBox>(frm, "tbBit").Text = "W250X17.9";
            List<string> msgs = Dialogs.AutoClose(() => C<Button>(frm, "btExcluir").PerformClick());
            Assert.Contains(msgs, m => m.Contains("1 " + cLanguage.GetString("BarrasUsamBitNPE")));
            Assert.NotNull(vp.Model.Tabelas.FindBitola("W250X17.9"));
            C<TextBox>(frm, "tbBit").Text = "L_102X102X6.4";
            C<Button>(frm, "btExcluir").PerformClick();
            Assert.Null(vp.Model.Tabelas.TabelaPerfis.FindBitola("L_102X102X6.4"));
        }
        finally { frm.Close(); }
    }

    // ---------------------------------------------------------------- 44 language

    [Fact]
    public void Job44_MissingKeyIsToldAndShownAsATranslationError()
    {
        string texto = null;
        List<string> msgs = Dialogs.AutoClose(() => texto = cLanguage.GetString("audit2.NoSuchKey"));
        Assert.Equal("*Translation error*", texto);
        Assert.Contains(msgs, m => m.Contains("Translation error, code 'audit2.NoSuchKey'"));
    }

    [Fact]
    public void Job28b_MovingOnlyOneWeldedPart_UndoBringsTheWeldBackOnce()
    {
        TkViewPort vp = NovoModelo();
        TkBarraViga[] ab = Canto(vp);
        Solda(vp, ab[0], ab[1]);
        Seleciona(vp, ab[0]);
        FrmMove frm = new FrmMove(vp);
        frm.Show();
        C<TextBoxLength>(frm, "tbDy").Number = 500;
        Dialogs.AutoClose(() => C<Button>(frm, "btOK").PerformClick());
        Assert.Empty(vp.Model.Welds.AllWelds);
        UndoManager.Undo();
        Assert.Single(vp.Model.Welds.AllWelds);
        UndoManager.ReDo();
        UndoManager.Undo();
        Assert.Single(vp.Model.Welds.AllWelds);
    }

    [Fact]
    public void Job26_WeldToAnExistingAssembly_UndoTakesThePartOut_RedoPutsItBack()
    {
        TkViewPort vp = NovoModelo();
        TkBarraViga[] ab = Canto(vp);
        TkBarraViga a = ab[0], b = ab[1];
        TkBarraViga c = Viga(vp, new Point3D(0, 0, 0), new Point3D(0, 0, 3000));
        Solda(vp, a, b);
        Dialogs.AutoClose(() =>
        {
            TkCommand_SoldaPeca.Do(false, vp);
            vp.SelectSingleEntity(Ent(vp, a));
            RunWork(vp);
            vp.SelectSingleEntity(Ent(vp, c));
        });
        vp.ClearAllPreviousCommandData(true);
        TkAssembly ass = a.Assembly.GetAssembly();
        Assert.Same(ass, c.Assembly.GetAssembly());
        UndoManager.Undo();
        Assert.Null(c.Assembly.GetAssembly());
        Assert.Empty(vp.Model.Welds.WeldsFromPart(c));
        Assert.Same(ass, b.Assembly.GetAssembly());
        UndoManager.ReDo();
        Assert.Same(ass, c.Assembly.GetAssembly());
    }
}
