/*
 * Drives a TsDraft viewport with simulated clicks and key presses to check point picking. It
 * covers line input that snaps to end and mid points, an object-snap dialog that limits which
 * kinds snap, and a polyline that closes when its first point is clicked. The nested Vp subclass
 * turns a world point plus a pixel offset into a left mouse down and up at that screen spot, and
 * it forwards keys to OnKeyDown. Each test sets an input flag and a callback, clicks, and then
 * checks what the callback received and which flags changed.
 */
using System.Drawing;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Xunit;

namespace Tests.Parts
{
    public class TsDraftTests
    {
        class Vp : TsDraft.TsDraft
        {
            /// <summary>
            /// Projects near to screen pixels with WorldToScreen and adds dx and dy, so a click can
            /// land a few pixels off the exact point; the down and up events share the same
            /// arguments.
            /// </summary>
            public void Click(Point3D near, int dx, int dy)
            {
                Point2D s = WorldToScreen(near);
                var e = new MouseEventArgs(MouseButtons.Left, 1, (int)s.X + dx, (int)s.Y + dy, 0);
                OnMouseDown(e);
                OnMouseUp(e);
            }

            public void Key(Keys k) => OnKeyDown(new KeyEventArgs(k));
        }

        [Fact]
        public void LineInput_PicksSnapToEndAndMidPoints()
        {
            // With AccepFreePoint false, a click that finds no snap gives no point.
            using (var vp = new Vp { Size = new Size(400, 300), AccepFreePoint = false })
            {
                vp.Entities.Add(new Line(new Point3D(0, 0, 0), new Point3D(100, 0, 0)));
                vp.Entities.Add(new Line(new Point3D(0, 60, 0), new Point3D(100, 60, 0)));
                // ZoomFit runs before any click, so WorldToScreen maps both lines inside the
                // 400×300 control.
                vp.ZoomFit();
                Point3D p1 = null, p2 = null;
                vp.gettingLine = true;
                // The callback keeps both points and sets clear to true; the test later expects
                // gettingLine to be false.
                vp.GetLineFunc = (Point3D a, Point3D b, out bool clear) => { p1 = a; p2 = b; clear = true; };

                vp.Click(new Point3D(50, 30, 0), 0, 0);     // nothing to snap to, no free points
                vp.Click(new Point3D(100, 0, 0), 3, -2);    // near the end point
                // Only one point has been picked so far, because the first click produced none, so
                // the callback has not run yet.
                Assert.Null(p1);
                vp.Click(new Point3D(50, 60, 0), -2, 3);    // near the mid point of the other line
                // The first point is the end point (100,0,0); the second is the mid point of
                // (0,60)–(100,60), which is (50,60,0).
                Assert.Equal(new[] { 100.0, 0, 0 }, new[] { p1.X, p1.Y, p1.Z });
                Assert.Equal(new[] { 50.0, 60, 0 }, new[] { p2.X, p2.Y, p2.Z });
                Assert.False(vp.gettingLine);
            }
        }
        [Fact]
        public void OsnapDialog_OnlyTheCheckedKindsSnap()
        {
            using (var vp = new Vp { Size = new Size(400, 300) })
            {
                vp.Entities.Add(new Line(new Point3D(0, 0, 0), new Point3D(100, 0, 0)));
                vp.ZoomFit();
                using (var frm = new TsDraft.frmOsnap(vp))
                {
                    // btNenhum is pressed before checkMid is ticked and checkFreePoints is
                    // unticked, and btOK then applies the dialog to vp.
                    frm.Show();
                    ((Button)frm.Controls.Find("btNenhum", true)[0]).PerformClick();
                    ((CheckBox)frm.Controls.Find("checkMid", true)[0]).Checked = true;
                    ((CheckBox)frm.Controls.Find("checkFreePoints", true)[0]).Checked = false;
                    ((Button)frm.Controls.Find("btOK", true)[0]).PerformClick();
                }
                Point3D got = null;
                vp.gettingPoint = true;
                vp.GetPointFunc = (Point3D p, out bool clear) => { got = p; clear = true; };
                vp.Click(new Point3D(100, 0, 0), 2, 2);     // end snaps are off now
                Assert.Null(got);
                // The mid point of (0,0)–(100,0) is (50,0,0); a click 2 px off still snaps to it.
                vp.Click(new Point3D(50, 0, 0), 2, 2);
                Assert.Equal(new[] { 50.0, 0, 0 }, new[] { got.X, got.Y, got.Z });
            }
        }
        [Fact]
        public void Polyline_ClosedOnItsFirstPoint_ThenTheQueuedNextStepRuns_AndEscapeCancelsIt()
        {
            using (var vp = new Vp { Size = new Size(400, 300) })
            {
                // The diagonal line gives ZoomFit an extent from (0,0) to (100,100), so the
                // clicked points fall on screen.
                vp.Entities.Add(new Line(new Point3D(0, 0, 0), new Point3D(100, 100, 0)));
                vp.ZoomFit();
                LinearPath lp = null;
                bool canceled = false;
                vp.drawingPolyLine = true;
                // The callback keeps the finished LinearPath and only queues the next prompt in
                // ListDoWork; gettingPoint being true after the closing click shows the queued
                // step has run by then.
                vp.GetPolylineFunc = p =>
                {
                    lp = p;
                    // as TkCommand does: the next prompt is queued, not asked from the callback
                    vp.ListDoWork.Add(() =>
                    {
                        vp.gettingPoint = true;
                        vp.GetSelectCanceledFunc = () => canceled = true;
                    });
                };
                vp.Click(new Point3D(10, 20, 0), 0, 0);     // free points on the XY work plane
                vp.Click(new Point3D(80, 20, 0), 0, 0);
                vp.Click(new Point3D(80, 70, 0), 0, 0);
                // The fourth click lands within snap distance of the first vertex, so the polyline
                // closes instead of adding a vertex, and three vertices remain.
                vp.Click(new Point3D(10, 20, 0), 2, 1);     // back on the first point closes it
                Assert.Equal(3, lp.Vertices.Length);
                // The third vertex is (80,70), checked to 0 decimal places.
                Assert.Equal(80, lp.Vertices[2].X, 0);
                Assert.Equal(70, lp.Vertices[2].Y, 0);
                Assert.False(vp.drawingPolyLine);
                Assert.True(vp.gettingPoint);

                // Escape during point input must call GetSelectCanceledFunc, which the queued step
                // set, and must end point input.
                vp.Key(Keys.Escape);
                Assert.True(canceled);
                Assert.False(vp.gettingPoint);
            }
        }
    }
}
