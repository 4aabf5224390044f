using System;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Tests.Helpers;
using TkClasses;
using TkLanguages;
using Xunit;

namespace Tests.Core;

/// <summary>
/// Saved views, window selection, Escape, new assemblies and numbering, driven from the main
/// window's menus or the viewport as the program joins them.
/// </summary>
[Collection("Forms7")]
public class ViewsSelectionMarksTests
{
    class Vp : TkViewPort
    {
        public void Janela(System.Drawing.Point a, System.Drawing.Point b)
        {
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, a.X, a.Y, 0));
            OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, b.X, b.Y, 0));
        }
    }

    static global::Start.MainWindow Janela()
    {
        var janela = new global::Start.MainWindow();
        janela.LigaModelo(new TkModel());
        return janela;
    }

    static void Clica(Form janela, string menu, string item) =>
        janela.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text.Replace("&", "") == menu)
            .DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == item).PerformClick();

    /// <summary>Fills the fields of the window's question (Pergunta) and presses OK.</summary>
    static void Responde(Action acao, params string[] textos)
    {
        using (var timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    for (int i = 0; i < textos.Length; i++) f.Controls.Find("tb" + i, true)[0].Text = textos[i];
                    f.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            acao();
        }
    }

    static System.Collections.Generic.IEnumerable<Control> Todos(Control c) => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(Todos));

    static void Evento(Control c, string metodo, EventArgs e) =>
        c.GetType().GetMethod(metodo, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(c, new object[] { e });

    static TkBarraViga Viga(TkViewPort vp, Point3D p1, Point3D p2)
    {
        Dialogs.AutoClose(() => { TkCommand_InsereViga.Do(false, vp); vp.GetLineFunc(p1, p2, out bool _); });
        vp.ClearAllPreviousCommandData(true);
        vp.ListDoWork.Clear();
        return vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().Last();
    }

    static TkBarraViga Coluna(TkViewPort vp, Point3D p)
    {
        Dialogs.AutoClose(() => { TkCommand_InsereColuna.Do(false, vp); vp.GetPointFunc(p, out bool _); });
        vp.ClearAllPreviousCommandData(true);
        vp.ListDoWork.Clear();
        return vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().Last();
    }

    [Fact]
    public void SavedView_KeepsItsOwnPlaneAndFilter()
    {
        using (var janela = Janela())
        {
            TkViewPort vp = TkViewPort.CurrentTkViewPort;
            TkBarraViga viga = Viga(vp, new Point3D(0, 0, 0), new Point3D(2000, 0, 0));
            TkBarraViga coluna = Coluna(vp, new Point3D(3000, 0, 0));

            Clica(janela, "View", "Plane view 2D (pick a plane)");
            vp.GetPlaneFunc(Vector3D.AxisX, new Point3D(3000, 0, 0));
            Responde(() => Clica(janela, "View", "Save view..."), "side2d");
            Clica(janela, "View", "Whole model 3D");
            vp.View.Filtro.Filtros.Add(new TkFiltroItem(true, TkFiltroItem.eTipoItem.classe, TkFiltroItem.eTipoCriterio.igual, "2"));
            Responde(() => Clica(janela, "View", "Save view..."), "columns");
            vp.View.Filtro.Filtros.Clear();

            Responde(() => Clica(janela, "View", "Saved views..."), "side2d", "n");
            Assert.Equal(TkView.eTipoView.Plano2D, vp.View.TipoView);
            Assert.Equal(3000, vp.View.PlanoView.Origin.X, 6);
            Assert.Equal(1, Math.Abs(vp.View.PlanoView.AxisZ.X), 6);

            Responde(() => Clica(janela, "View", "Saved views..."), "columns", "n");
            Assert.DoesNotContain(vp.Entities, e => e.EntityData == viga);
            Assert.Contains(vp.Entities, e => e.EntityData == coluna);
        }
    }

    [Fact]
    public void WindowSelection_LeavesHiddenAndUnpickableEntitiesOut()
    {
        new TkModel();
        Vp vp = new Vp { Size = new System.Drawing.Size(400, 300) };
        TkBarraViga a = Viga(vp, new Point3D(0, 0, 0), new Point3D(6000, 0, 0));
        TkBarraViga b = Viga(vp, new Point3D(0, 2000, 0), new Point3D(6000, 2000, 0));
        vp.View.PlanoTrabalho.ChangePlaneTo(Plane.XY, vp);
        vp.ZoomFit();
        vp.SelectTkObject(b);
        TkComandos.HideSelected(vp);
        Assert.Contains(vp.Entities, e => !e.Selectable);

        vp.Janela(new System.Drawing.Point(1, 1), new System.Drawing.Point(399, 299));
        TkComandos.ShowSelectedOnly(vp);

        Assert.Contains(vp.Entities, e => e.EntityData == a && e.Visible);
        Assert.DoesNotContain(vp.Entities, e => e.EntityData == b && (e.Visible || e.Selected));
        Assert.DoesNotContain(vp.Entities, e => !e.Selectable && e.Selected);
    }

    [Fact]
    public void Escape_EndsACommandStartedFromTheMenu_AfterAnotherWindowHadTheFocus()
    {
        using (var janela = Janela())
        {
            janela.Show();
            TkViewPort vp = TkViewPort.CurrentTkViewPort;
            Clica(janela, "Insert", "Line settings...");
            foreach (Form f in Application.OpenForms.OfType<FrmLine>().ToList()) f.Close();
            Application.DoEvents();

            Clica(janela, "Insert", "Line");
            vp.ZoomFit();
            var clique = new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0);
            Evento(vp, "OnMouseDown", clique);
            Evento(vp, "OnMouseUp", clique);

            // The key goes to the focused control, as Windows Forms sends it.
            Control foco = Application.OpenForms.Cast<Control>().SelectMany(Todos).FirstOrDefault(c => c.Focused);
            Assert.Same(vp, foco);
            Evento(foco, "OnKeyDown", new KeyEventArgs(Keys.Escape));

            Assert.False(vp.gettingLine);
            Assert.Equal("", vp.HelpToUser);
        }
    }

    [Fact]
    public void IncludeInNewAssembly_ListsThePickedMainPartOnce()
    {
        new TkModel();
        TkViewPort vp = new TkViewPort { Size = new System.Drawing.Size(400, 300) };
        TkBarraViga a = Viga(vp, new Point3D(0, 0, 0), new Point3D(6000, 0, 0));
        TkBarraViga b = Viga(vp, new Point3D(0, 2000, 0), new Point3D(6000, 2000, 0));
        vp.SelectTkObject(a);
        vp.SelectTkObject(b);

        TkClasses.ContextMenu.CriaMenu(a, vp).Items.OfType<ToolStripMenuItem>()
            .Single(i => i.Text == cLanguage.GetString("IncludeAssembly")).PerformClick();
        vp.SelectSingleEntity(vp.Entities.First(e => e.EntityData == a));

        TkAssembly ass = a.Assembly.GetAssembly();
        Assert.Same(a, ass.GetMainPart());
        Assert.Equal(new TkObject[] { b }, ass.PartsCollection.GetSecondaryParts());
        Assert.Equal(2 * a.Peso, ass.GetListParts().Sum(p => p.Peso), 6);
    }

    [Fact]
    public void Numbering_GivesEachPartAndAssemblyTheNextFreeMarkOfItsSeries()
    {
        using (var janela = Janela())
        {
            TkViewPort vp = TkViewPort.CurrentTkViewPort;
            TkBarraViga v1 = Viga(vp, new Point3D(0, 0, 3000), new Point3D(6000, 0, 3000));
            TkBarraViga v2 = Viga(vp, new Point3D(0, 2000, 3000), new Point3D(6000, 2000, 3000));
            TkBarraViga c = Coluna(vp, new Point3D(0, 0, 0));
            foreach (TkBarraViga p in new[] { v1, v2, c })
            {
                p.PartNumber = p == c ? new TkNumberingSeries("C", 1) : new TkNumberingSeries("B", 10);
                p.AssemblyNumber = new TkNumberingSeries("A", 5);
            }
            TkAssembly pilar = new TkAssembly("", c, new TkObject[] { v1 });
            pilar.Insert();
            TkAssembly solta = new TkAssembly("", v2, new TkObject[0]);
            solta.Insert();

            Clica(janela, "Tools", "Numbering");
            TkBarraViga v3 = Viga(vp, new Point3D(0, 4000, 3000), new Point3D(6000, 4000, 3000));
            v3.PartNumber = new TkNumberingSeries("B", 10);
            v2.Bitola = "W150X13";
            Clica(janela, "Tools", "Numbering");

            Assert.Equal(new[] { "B10", "B11", "C1", "B12" }, new[] { v1.Mark, v2.Mark, c.Mark, v3.Mark });
            Assert.Equal(new[] { "A5", "A6" }, new[] { pilar.Mark, solta.Mark });
            var todos = vp.Model.TkObjects.GetListTkObject;
            Assert.Equal(new[] { "B10", "B11", "B12", "C1" }, new TkListaMaterialPecas(todos).listMat.Select(i => i.Mark));
            Assert.Equal(new[] { "A5", "A6", "B12" }, new TkListaMaterialConjuntos(todos).listMat.Select(i => i.Mark));
        }
    }
}
