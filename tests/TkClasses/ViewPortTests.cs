/*
 * Drives a fresh model's viewport through its input handlers and commands, then checks selection,
 * copying, deletion, edit forms, menus and snapping. Each test builds a new model and a 400 × 300
 * viewport with NovoModelo, adds beams along X with InsereViga, and acts through Vp, which turns
 * world points into mouse events and keys into key events and keeps the context menu it builds.
 * Open forms and the undo manager live outside each test, so several tests close what they open,
 * and the xUnit collection runs these tests serially with others in the same collection.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using TkClasses;
using WeldeTia;
using Xunit;

namespace Tests.Core
{
    /// <summary>
    /// Picking, selection, copy and the profile edit, through the main viewport of a new model.
    /// </summary>
    [Collection("Forms7")]
    public class ViewPortTests
    {
        /// <summary>
        /// Exposes the viewport's protected input handlers so tests can press keys and click
        /// without a real mouse or keyboard.
        /// </summary>
        class Vp : TkViewPort
        {
            public void Tecla(Keys k) => OnKeyDown(new KeyEventArgs(k));
            public ContextMenuStrip Menu;
            /// <summary>
            /// Menu stays null until the base class builds a context menu, which is how the
            /// right-click test tells that no menu appeared.
            /// </summary>
            protected override ContextMenuStrip CreateContextMenu(TkObject tk) => Menu = base.CreateContextMenu(tk);
            public void Clique(Point3D p, MouseButtons b)
            {
                // The conversion uses the current view, so the point must be on screen (the tests
                // call ZoomFit first); the int cast drops the fraction of a pixel.
                Point2D s = WorldToScreen(p);
                var e = new MouseEventArgs(b, 1, (int)s.X, (int)s.Y, 0);
                OnMouseDown(e);
                OnMouseUp(e);
            }
            public void DuploClique(Point3D p)
            {
                Point2D s = WorldToScreen(p);
                // A click count of 2 marks the event as a double click.
                OnMouseDoubleClick(new MouseEventArgs(MouseButtons.Left, 2, (int)s.X, (int)s.Y, 0));
            }
        }

        static TkViewPort NovoModelo()
        {
            // The model object is not stored here; the tests reach it afterwards through vp.Model.
            new TkModel();
            return new Vp { Size = new Size(400, 300) };
        }

        static TkBarraViga InsereViga(TkViewPort vp, double y)
        {
            // Runs the insert-beam command and feeds it one line from (0, y, 0) to (6000, y, 0).
            // It then clears the command's leftover data and pending work so the next call starts
            // idle, and returns the last beam in the list, the one just added.
            TkCommand_InsereViga.Do(false, vp);
            vp.GetLineFunc(new Point3D(0, y, 0), new Point3D(6000, y, 0), out bool _);
            vp.ClearAllPreviousCommandData(false);
            vp.ListDoWork.Clear();
            return vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().Last();
        }

        /// <summary>
        /// Single throws unless exactly one mesh carries the object as EntityData, so it also
        /// checks that the object is drawn once.
        /// </summary>
        static Mesh MeshDe(TkViewPort vp, TkObject tk) => vp.Entities.OfType<Mesh>().Single(m => m.EntityData == tk);

        [Fact]
        public void PickInAssemblyMode_SelectsTheWholeAssembly()
        {
            TkViewPort vp = NovoModelo();
            // solta stays out of the assembly and must not be selected.
            TkBarraViga v1 = InsereViga(vp, 0), v2 = InsereViga(vp, 2000), solta = InsereViga(vp, 4000);
            new TkAssembly("", v1, new TkObject[] { v2 }).Insert();
            vp.Model.SelecAssembly = true;

            // With assembly mode on, picking v2 alone should select every member of its assembly.
            vp.SelectByPick(MeshDe(vp, v2), true, TsDraft.TipoSelecaoEnum.Pick);

            // Ordering by ID makes the check independent of selection order.
            Assert.Equal(new TkObject[] { v1, v2 }, vp.Selection.GetSelecionados().OrderBy(t => t.Identificador.ID));
            Assert.Empty(vp.Selection.GetSelecionados(new[] { typeof(TkContourPlate) }));
            // Filtering by TkBarra counts both beams, so the filter also matches subclasses.
            Assert.Equal(2, vp.Selection.GetSelecionados(new[] { typeof(TkBarra) }).Count);
            // The picked beam shows its two ends as special points.
            Assert.Equal(2, vp.listSpecialPoints.Count(sp => sp.ObjectData == v2));

            vp.Model.SelecAssembly = false;
            // With assembly mode off and false passed, picking v1 removes it from the existing
            // selection and leaves only v2.
            vp.SelectByPick(MeshDe(vp, v1), false, TsDraft.TipoSelecaoEnum.Pick);
            Assert.Equal(new TkObject[] { v2 }, vp.Selection.GetSelecionados());
        }

        [Fact]
        public void QuickCopy_CopiesTheSelectionByThePickedLine()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga viga = InsereViga(vp, 0);
            vp.SelectTkObject(viga);

            // AutoClose dismisses any dialog the copy shows, so the test does not block.
            Helpers.Dialogs.AutoClose(() =>
            {
                vp.DoTkQuickCopy();
                // The line's vector (0, 1500, 200) is the displacement; the original starts at the
                // origin, so the copy starts at (0, 1500, 200).
                vp.GetLineFunc(new Point3D(0, 0, 0), new Point3D(0, 1500, 200), out bool _);
            });

            var vigas = vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().ToList();
            Assert.Equal(2, vigas.Count);
            Assert.Equal(new[] { 0.0, 1500, 200 }, new[] { vigas[1].Geometry.StartPoint.X, vigas[1].Geometry.StartPoint.Y, vigas[1].Geometry.StartPoint.Z });
            Assert.Equal(viga.Bitola, vigas[1].Bitola);
            // The copy command asks for the next displacement.
            Assert.True(vp.gettingLine);
        }

        [Fact]
        public void EditedProfile_ReachesEveryBeamThatUsesIt()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga v1 = InsereViga(vp, 0), v2 = InsereViga(vp, 2000), outra = InsereViga(vp, 4000);
            // Moving outra to another profile leaves two beams on the profile InsereViga gives,
            // W250X17.9.
            outra.Bitola = "W150X13";
            // Kept to show that the edit leaves beams on other profiles untouched.
            double pesoOutra = outra.Peso;

            // The lower-case name still finds both beams, so the lookup ignores case.
            Assert.Equal(2, vp.Model.Modify.ListBarrasUsamBit("w250x17.9").Count);

            vp.Model.Modify.UpdateTkBitolaInModel(new TkBitolaIW("W250X17.9", 251, 101, 5.3, 4.8, 0, 30.0));

            // Each beam is 6000 long, so its expected weight is 6 × 30.0 × 0.785 = 141.3, to six
            // decimals.
            Assert.Equal(6 * 30.0 * 0.785, v1.Peso, 6);
            Assert.Equal(6 * 30.0 * 0.785, v2.Peso, 6);
            Assert.Equal(pesoOutra, outra.Peso, 6);
            // The profile table also holds the new area.
            Assert.Equal(30.0, vp.Model.Tabelas.FindBitola("W250X17.9").Area, 6);
        }
    
        [Fact]
        public void DeleteKey_DeletesTheSelectionWithUndo()
        {
            Vp vp = (Vp)NovoModelo();
            TkBarraViga v1 = InsereViga(vp, 0), v2 = InsereViga(vp, 2000);
            vp.SelectTkObject(v1);

            // Delete acts on the current selection, so only v1 goes.
            vp.Tecla(Keys.Delete);

            Assert.Equal(new TkObject[] { v2 }, vp.Model.TkObjects.GetListTkObject);
            Assert.DoesNotContain(vp.Entities, e => e.EntityData == v1);
            // One undo brings v1 back, making the count 2 again.
            global::DorviNia.UndoManager.Undo();
            Assert.Equal(2, vp.Model.TkObjects.GetListTkObject.Count);
        }

        [Fact]
        public void DoubleClickOnBeam_OpensItsEditForm()
        {
            Vp vp = (Vp)NovoModelo();
            TkBarraViga viga = InsereViga(vp, 0);
            // ZoomFit places the beam's midpoint (3000, 0, 0) inside the view so the screen point
            // is valid.
            vp.ZoomFit();

            vp.DuploClique(new Point3D(3000, 0, 0));

            // Single fails if the form did not open or opened twice; the double click also leaves
            // the beam selected.
            Form frm = Application.OpenForms.OfType<FrmViga>().Single();
            frm.Close();
            Assert.Equal(new TkObject[] { viga }, vp.Selection.GetSelecionados());
        }
    
        [Fact]
        public void RightClick_OpensTheObjectMenuUnlessItCancelsACommand()
        {
            Vp vp = (Vp)NovoModelo();
            TkBarraViga viga = InsereViga(vp, 0);
            vp.ZoomFit();

            TkCommand_InsereViga.Do(false, vp);
            // A right click while the command waits for a line cancels it: no menu is built and
            // gettingLine turns false.
            vp.Clique(new Point3D(3000, 0, 0), MouseButtons.Right);
            Assert.Null(vp.Menu);
            Assert.False(vp.gettingLine);

            // With no command running, the right click selects the beam under the cursor and
            // builds its object menu.
            vp.Clique(new Point3D(3000, 0, 0), MouseButtons.Right);
            Assert.Contains("Copy...", vp.Menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.Equal(new TkObject[] { viga }, vp.Selection.GetSelecionados());
            vp.Menu.Close();
        }

        [Fact]
        public void MenuShortcuts_RunTheirCommandsOnTheSelection()
        {
            Vp vp = (Vp)NovoModelo();
            TkBarraViga viga = InsereViga(vp, 0);
            vp.SelectTkObject(viga);
            try
            {
                Helpers.Dialogs.AutoClose(() =>
                {
                    // W and Shift+W each open a form on the selected beam; AutoClose handles any
                    // dialog shown meanwhile.
                    vp.Tecla(Keys.W);
                    vp.Tecla(Keys.W | Keys.Shift);
                });
                Assert.Single(Application.OpenForms.OfType<FrmWeldsPart>());
                Assert.Single(Application.OpenForms.OfType<FrmMissingWelds>());

                // Ctrl+B leaves SelectSingleEntity non-null.
                vp.Tecla(Keys.B | Keys.Control);
                Assert.NotNull(vp.SelectSingleEntity);
            }
            finally
            {
                // The list is copied first because closing a form removes it from
                // Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            }
        }
    
        [Fact]
        public void BeamPickedOnOtherBeams_SnapsToTheirMidPoints()
        {
            Vp vp = (Vp)NovoModelo();
            InsereViga(vp, 0);
            InsereViga(vp, 2000);
            vp.ZoomFit();
            // With free points refused, each click must land on a snap point of an existing
            // object.
            vp.AccepFreePoint = false;

            TkCommand_InsereViga.Do(false, vp);
            // Clique's pixel rounding shifts each click slightly, so the exact coordinates
            // asserted below come from snapping to the midpoints of the beams at y = 0 and y =
            // 2000.
            vp.Clique(new Point3D(3000, 0, 0), MouseButtons.Left);
            vp.Clique(new Point3D(3000, 2000, 0), MouseButtons.Left);

            TkBarraViga nova = vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().Last();
            Assert.Equal(3, vp.Model.TkObjects.GetListTkObject.Count);
            Assert.Equal(new[] { 3000.0, 0, 0, 3000, 2000, 0 }, new[] { nova.Geometry.StartPoint.X, nova.Geometry.StartPoint.Y, nova.Geometry.StartPoint.Z,
                nova.Geometry.EndPoint.X, nova.Geometry.EndPoint.Y, nova.Geometry.EndPoint.Z });
        }
    }
}
