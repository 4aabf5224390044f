// Stand-in for the 3D CAD library (namespace devDept.Eyeshot), written from the project's calls.
// Environment/Model is a WinForms control that holds the scene (entities, layers, line types,
// text styles, blocks, materials, clipping planes, camera and settings). It is not a renderer:
// it paints the visible entities as a plain GDI+ wireframe from Entity.GetWire(), with a parallel
// projection along the camera's view direction. WorldToScreen, ScreenToPlane and the picking
// members use that same projection. Screen coordinates are pixels of the control, origin at the
// top left, Y downwards (the same as mouse locations).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;

namespace devDept.Eyeshot
{
    public partial class Environment : UserControl
    {
        /// <summary>What DrawOverlay gets: the surface being painted and its context.</summary>
        public partial class DrawSceneParams
        {
            internal DrawSceneParams(System.Drawing.Graphics graphics, RenderContextBase renderContext)
            {
                Graphics = graphics;
                RenderContext = renderContext;
            }

            internal System.Drawing.Graphics Graphics { get; private set; }
            internal RenderContextBase RenderContext { get; private set; }
        }

        /// <summary>Name of the layer every model starts with (the entities' default LayerName).</summary>
        private const string DefaultLayerName = "Default";

        /// <summary>Pixels around the mouse within which a wire counts as under the cursor.</summary>
        private const int PickBoxSize = 5;

        private static readonly Color SelectionColor = Color.Yellow;

        protected RenderContextBase renderContext = new RenderContextBase();
        /// <summary>Text painted next to the mouse cursor; empty for none.</summary>
        protected string activeOperationLabel = "";
        /// <summary>True while the left button is held down over the viewport.</summary>
        protected bool buttonPressed;

        private Bitmap backBuffer;
        private bool fitted;
        private System.Drawing.Point mouseLocation;
        private System.Drawing.Point dragFrom;
        private actionType dragAction = actionType.None;
        private BackgroundWorker worker;

        public Environment()
        {
            Entities = new EntityList(this);
            Layers = new LayerKeyedCollection();
            Layers.Add(new Layer(DefaultLayerName, Color.White, "Continuous", 1f, true, false));
            LineTypes = new LineTypeKeyedCollection();
            TextStyles = new TextStyleKeyedCollection();
            Blocks = new BlockKeyedCollection();
            Materials = new MaterialKeyedCollection();
            Camera = new Camera();
            ClippingPlane1 = new ClippingPlane();
            ClippingPlane2 = new ClippingPlane();
            ClippingPlane3 = new ClippingPlane();
            ClippingPlane4 = new ClippingPlane();
            ClippingPlane5 = new ClippingPlane();
            ClippingPlane6 = new ClippingPlane();
            Rotate = new RotateSettings(new MouseButton(mouseButtonsZPR.Middle, modifierKeys.Ctrl), 10, true, 1,
                rotationType.Turntable, rotationCenterType.ViewportCenter, new Point3D(0, 0, 0), false);
            Pan = new PanSettings(new MouseButton(mouseButtonsZPR.Middle, modifierKeys.None), 25, true);
            Zoom = new ZoomSettings();
            Flat = new FlatDisplaySettings();
            OriginSymbol = new OriginSymbol();
            ToolBar = new ToolBar();
            WorkPlane = Plane.XY;
            BackColor = Color.FromArgb(33, 40, 48);
            ForeColor = Color.White;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        #region Scene contents and settings

        public EntityList Entities { get; private set; }
        public LayerKeyedCollection Layers { get; private set; }
        public LineTypeKeyedCollection LineTypes { get; private set; }
        public TextStyleKeyedCollection TextStyles { get; private set; }
        public BlockKeyedCollection Blocks { get; private set; }
        public MaterialKeyedCollection Materials { get; private set; }

        public Camera Camera { get; set; }
        public ClippingPlane ClippingPlane1 { get; set; }
        public ClippingPlane ClippingPlane2 { get; set; }
        public ClippingPlane ClippingPlane3 { get; set; }
        public ClippingPlane ClippingPlane4 { get; set; }
        public ClippingPlane ClippingPlane5 { get; set; }
        public ClippingPlane ClippingPlane6 { get; set; }

        /// <summary>
        /// DisplayMode is only stored in this stub. Painting never reads it and always draws the
        /// wireframe, whereas the library's viewport draws the entities in the chosen display mode,
        /// including the shaded and rendered ones.
        /// </summary>
        public displayType DisplayMode { get; set; } = displayType.Wireframe;
        public RotateSettings Rotate { get; set; }
        public PanSettings Pan { get; set; }
        public ZoomSettings Zoom { get; set; }
        public FlatDisplaySettings Flat { get; set; }
        public OriginSymbol OriginSymbol { get; set; }
        public ToolBar ToolBar { get; set; }
        public Camera.perspectiveFitType IsInFrustumMode { get; set; } = Camera.perspectiveFitType.BoundingSphere;
        public actionType ActionMode { get; set; } = actionType.None;
        public Plane WorkPlane { get; set; }

        #endregion

        #region Projection

        private double HalfW { get { return Math.Max(ClientSize.Width, 1) / 2.0; } }
        private double HalfH { get { return Math.Max(ClientSize.Height, 1) / 2.0; } }

        /// <summary>Screen position and depth (larger is nearer the viewer) of a model point.</summary>
        private void Project(double x, double y, double z, out double sx, out double sy, out double depth)
        {
            Point3D t = Camera.Target;
            double dx = x - t.X, dy = y - t.Y, dz = z - t.Z;
            double[] r = Camera.right, u = Camera.up, b = Camera.back;
            double s = Camera.ZoomFactor;
            sx = HalfW + (dx * r[0] + dy * r[1] + dz * r[2]) * s;
            sy = HalfH - (dx * u[0] + dy * u[1] + dz * u[2]) * s;
            depth = dx * b[0] + dy * b[1] + dz * b[2];
        }

        public Point2D WorldToScreen(Point3D p)
        {
            double sx, sy, d;
            Project(p.X, p.Y, p.Z, out sx, out sy, out d);
            return new Point2D(sx, sy);
        }

        /// <summary>
        /// The point of the plane seen under a screen location: the line of sight through the
        /// pixel cut with the plane. False (and null) when the plane is seen edge-on.
        /// </summary>
        public bool ScreenToPlane(System.Drawing.Point location, Plane plane, out Point3D point)
        {
            point = null;
            if (plane == null) return false;
            Point3D t = Camera.Target;
            double[] r = Camera.right, u = Camera.up, b = Camera.back;
            double s = Camera.ZoomFactor;
            double h = (location.X - HalfW) / s, v = (HalfH - location.Y) / s;
            double px = t.X + r[0] * h + u[0] * v, py = t.Y + r[1] * h + u[1] * v, pz = t.Z + r[2] * h + u[2] * v;
            Vector3D n = plane.AxisZ;
            Point3D o = plane.Origin;
            double den = b[0] * n.X + b[1] * n.Y + b[2] * n.Z;
            if (Math.Abs(den) < 1e-12) return false;
            double k = ((o.X - px) * n.X + (o.Y - py) * n.Y + (o.Z - pz) * n.Z) / den;
            point = new Point3D(px + b[0] * k, py + b[1] * k, pz + b[2] * k);
            return true;
        }

        /// <summary>
        /// Turns the camera so that the given direction points from the scene towards the viewer
        /// (a plane's AxisZ shows the plane face-on, its X axis to the right).
        /// </summary>
        public void SetView(Vector3D direction, bool animate)
        {
            // This stub ignores the animate argument, so the camera jumps straight to the new
            // direction; the library animates the turn to the new view when animate is true.
            Camera.SetDirection(direction.X, direction.Y, direction.Z);
            Invalidate();
        }

        public void ZoomFit()
        {
            if (FitTo(Entities.FindAll(IsShown))) Invalidate();
        }

        /// <summary>Fits the selected entities in the view.</summary>
        public void ZoomFitSelectedLeaves()
        {
            if (FitTo(Entities.FindAll(e => e.Selected && IsShown(e)))) Invalidate();
        }

        /// <summary>Centres the entities' wires in the control with a margin, keeping the view direction.</summary>
        private bool FitTo(List<Entity> list)
        {
            double[] r = Camera.right, u = Camera.up;
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            bool any = false;
            foreach (Entity ent in list)
                foreach (Point3D p in ShownPoints(ent))
                {
                    double a = p.X * r[0] + p.Y * r[1] + p.Z * r[2];
                    double c = p.X * u[0] + p.Y * u[1] + p.Z * u[2];
                    if (double.IsNaN(a) || double.IsNaN(c) || double.IsInfinity(a) || double.IsInfinity(c)) continue;
                    minX = Math.Min(minX, a); maxX = Math.Max(maxX, a);
                    minY = Math.Min(minY, c); maxY = Math.Max(maxY, c);
                    any = true;
                }
            if (!any) return false;
            double cx = (minX + maxX) / 2, cy = (minY + maxY) / 2;
            Point3D t = Camera.Target;
            double[] b = Camera.back;
            double depth = t.X * b[0] + t.Y * b[1] + t.Z * b[2];
            Camera.Target = new Point3D(r[0] * cx + u[0] * cy + b[0] * depth, r[1] * cx + u[1] * cy + b[1] * depth, r[2] * cx + u[2] * cy + b[2] * depth);
            double w = maxX - minX, h = maxY - minY;
            if (w > 1e-9 || h > 1e-9)
            {
                double sx = w > 1e-9 ? HalfW * 2 * 0.8 / w : double.MaxValue;
                double sy = h > 1e-9 ? HalfH * 2 * 0.8 / h : double.MaxValue;
                Camera.ZoomFactor = Math.Min(sx, sy);
            }
            fitted = true;
            return true;
        }

        private IEnumerable<Point3D> ShownPoints(Entity ent)
        {
            List<Point3D[]> wire = ent.GetWire();
            if (wire != null)
                foreach (Point3D[] poly in wire)
                    if (poly != null)
                        foreach (Point3D p in poly) if (p != null) yield return p;
            if (ent is devDept.Eyeshot.Entities.Point pt && pt.Position != null) yield return pt.Position;
        }

        #endregion

        #region Visibility and colour

        /// <summary>Visible entity on a visible (or unknown) layer.</summary>
        protected bool IsShown(Entity ent)
        {
            if (ent == null || !ent.Visible) return false;
            Layer layer;
            return !Layers.TryGetValue(ent.LayerName, out layer) || layer.Visible;
        }

        private Color ColorOf(Entity ent)
        {
            if (ent.Selected) return SelectionColor;
            Color c = ent.Color;
            Layer layer;
            if (ent.ColorMethod == colorMethodType.byLayer && Layers.TryGetValue(ent.LayerName, out layer)) c = layer.Color;
            if (c.A == 0) c = ForeColor;
            return Color.FromArgb(255, c);
        }

        private ClippingPlane[] ActiveClippingPlanes()
        {
            List<ClippingPlane> list = new List<ClippingPlane>();
            foreach (ClippingPlane c in new[] { ClippingPlane1, ClippingPlane2, ClippingPlane3, ClippingPlane4, ClippingPlane5, ClippingPlane6 })
                if (c != null && c.Active && c.Plane != null) list.Add(c);
            return list.ToArray();
        }

        /// <summary>
        /// Cuts a segment by the active clipping planes (their positive side is hidden). False
        /// when nothing of it is left.
        /// </summary>
        private static bool Clip(ClippingPlane[] clips, ref double ax, ref double ay, ref double az, ref double bx, ref double by, ref double bz)
        {
            foreach (ClippingPlane c in clips)
            {
                Vector3D n = c.Plane.AxisZ;
                Point3D o = c.Plane.Origin;
                double da = (ax - o.X) * n.X + (ay - o.Y) * n.Y + (az - o.Z) * n.Z;
                double db = (bx - o.X) * n.X + (by - o.Y) * n.Y + (bz - o.Z) * n.Z;
                if (da > 0 && db > 0) return false;
                if (da > 0 || db > 0)
                {
                    double k = da / (da - db);
                    double cx = ax + (bx - ax) * k, cy = ay + (by - ay) * k, cz = az + (bz - az) * k;
                    if (da > 0) { ax = cx; ay = cy; az = cz; }
                    else { bx = cx; by = cy; bz = cz; }
                }
            }
            return true;
        }

        /// <summary>Visits every visible screen segment of an entity: (x1, y1, depth1, x2, y2, depth2).</summary>
        private void ForEachScreenSegment(Entity ent, ClippingPlane[] clips, Action<double, double, double, double, double, double> visit)
        {
            List<Point3D[]> wire = ent.GetWire();
            if (wire == null) return;
            foreach (Point3D[] poly in wire)
            {
                if (poly == null) continue;
                for (int i = 0; i + 1 < poly.Length; i++)
                {
                    Point3D a = poly[i], b = poly[i + 1];
                    if (a == null || b == null) continue;
                    double ax = a.X, ay = a.Y, az = a.Z, bx = b.X, by = b.Y, bz = b.Z;
                    if (!Clip(clips, ref ax, ref ay, ref az, ref bx, ref by, ref bz)) continue;
                    double x1, y1, d1, x2, y2, d2;
                    Project(ax, ay, az, out x1, out y1, out d1);
                    Project(bx, by, bz, out x2, out y2, out d2);
                    visit(x1, y1, d1, x2, y2, d2);
                }
                if (poly.Length == 1 && poly[0] != null)
                {
                    double x1, y1, d1;
                    Project(poly[0].X, poly[0].Y, poly[0].Z, out x1, out y1, out d1);
                    visit(x1, y1, d1, x1, y1, d1);
                }
            }
        }

        #endregion

        #region Painting

        /// <summary>Paints the scene into the back buffer, sized as the control.</summary>
        public void PaintBackBuffer()
        {
            int w = Math.Max(ClientSize.Width, 1), h = Math.Max(ClientSize.Height, 1);
            if (backBuffer == null || backBuffer.Width != w || backBuffer.Height != h)
            {
                if (backBuffer != null) backBuffer.Dispose();
                backBuffer = new Bitmap(w, h);
            }
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(backBuffer))
                PaintScene(g);
        }

        /// <summary>Shows the back buffer on the screen.</summary>
        public void SwapBuffers()
        {
            if (backBuffer == null || !IsHandleCreated) return;
            using (System.Drawing.Graphics g = CreateGraphics())
                g.DrawImageUnscaled(backBuffer, 0, 0);
        }

        protected override void OnPaintBackground(PaintEventArgs e) { }

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintBackBuffer();
            e.Graphics.DrawImageUnscaled(backBuffer, 0, 0);
            base.OnPaint(e);
        }

        private void PaintScene(System.Drawing.Graphics g)
        {
            if (!fitted) FitTo(Entities.FindAll(IsShown));
            g.Clear(BackColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            ClippingPlane[] clips = ActiveClippingPlanes();
            foreach (Entity ent in Entities.ToArray())
            {
                if (!IsShown(ent)) continue;
                Color color = ColorOf(ent);
                using (Pen pen = new Pen(color, ent.Selected ? 2f : 1f))
                using (Brush dot = new SolidBrush(color))
                {
                    if (ent is Text txt)
                    {
                        if (!string.IsNullOrEmpty(txt.TextString) && (clips.Length == 0 || VisibleAfterClip(clips, txt.InsertionPoint)) && PaintText(g, txt, color))
                            continue;
                    }
                    else
                        SetDashes(pen, ent);
                    ForEachScreenSegment(ent, clips, (x1, y1, d1, x2, y2, d2) =>
                    {
                        if (x1 == x2 && y1 == y2) g.FillRectangle(dot, (float)x1 - 1, (float)y1 - 1, 2, 2);
                        else g.DrawLine(pen, (float)x1, (float)y1, (float)x2, (float)y2);
                    });
                    if (ent is devDept.Eyeshot.Entities.Point pt && pt.Position != null && (clips.Length == 0 || VisibleAfterClip(clips, pt.Position)))
                    {
                        Point2D s = WorldToScreen(pt.Position);
                        g.DrawLine(pen, (float)s.X - 3, (float)s.Y, (float)s.X + 3, (float)s.Y);
                        g.DrawLine(pen, (float)s.X, (float)s.Y - 3, (float)s.X, (float)s.Y + 3);
                    }
                }
            }
            if (OriginSymbol != null && OriginSymbol.Visible) PaintOriginSymbol(g);

            renderContext.Target = g;
            renderContext.BackgroundColor = BackColor;
            try { DrawOverlay(new DrawSceneParams(g, renderContext)); }
            finally { renderContext.Target = null; }
        }

        /// <summary>
        /// Draws a text's string along its box (the wire of the text): baseline on the box's
        /// lower edge, as tall as the box on the screen. False when it would be under 4 pixels
        /// tall; the box is then drawn instead.
        /// </summary>
        private bool PaintText(System.Drawing.Graphics g, Text txt, Color color)
        {
            List<Point3D[]> wire = txt.GetWire();
            if (wire == null || wire.Count == 0 || wire[0] == null || wire[0].Length < 4) return false;
            Point2D p0 = WorldToScreen(wire[0][0]), p1 = WorldToScreen(wire[0][1]), p3 = WorldToScreen(wire[0][3]);
            double hpx = Math.Sqrt((p3.X - p0.X) * (p3.X - p0.X) + (p3.Y - p0.Y) * (p3.Y - p0.Y));
            if (hpx < 4 || hpx > 4000) return false;
            double angle = Math.Atan2(p1.Y - p0.Y, p1.X - p0.X) * 180 / Math.PI;
            GraphicsState state = g.Save();
            try
            {
                g.TranslateTransform((float)p0.X, (float)p0.Y);
                if (Math.Abs(p1.X - p0.X) + Math.Abs(p1.Y - p0.Y) > 1e-6) g.RotateTransform((float)angle);
                using (Font font = new Font(FontFamily.GenericSansSerif, (float)hpx, GraphicsUnit.Pixel))
                using (Brush brush = new SolidBrush(color))
                    g.DrawString(txt.TextString, font, brush, 0f, (float)(-0.95 * hpx));
            }
            finally { g.Restore(state); }
            return true;
        }

        /// <summary>
        /// Dashes of the entity's line type (its own, or its layer's when taken by layer):
        /// lengths in model units scaled by LineTypeScale, positive dashes and negative gaps.
        /// </summary>
        private void SetDashes(Pen pen, Entity ent)
        {
            string name = ent.LineTypeName;
            Layer layer;
            if (ent.LineTypeMethod == colorMethodType.byLayer && Layers.TryGetValue(ent.LayerName, out layer)) name = layer.LineTypeName;
            LinePattern lp;
            if (!LineTypes.TryGetValue(name, out lp) || lp.Pattern == null || lp.Pattern.Length < 2) return;
            float[] dashes = new float[lp.Pattern.Length % 2 == 0 ? lp.Pattern.Length : lp.Pattern.Length * 2];
            double total = 0;
            for (int i = 0; i < dashes.Length; i++)
            {
                double px = Math.Abs(lp.Pattern[i % lp.Pattern.Length]) * ent.LineTypeScale * Camera.ZoomFactor;
                total += px;
                dashes[i] = (float)Math.Max(1, px) / pen.Width;
            }
            if (total >= 4) pen.DashPattern = dashes;
        }

        private static bool VisibleAfterClip(ClippingPlane[] clips, Point3D p)
        {
            foreach (ClippingPlane c in clips) if (c.Hides(p)) return false;
            return true;
        }

        private void PaintOriginSymbol(System.Drawing.Graphics g)
        {
            int size = OriginSymbol.Size;
            float ox = size * 0.8f, oy = ClientSize.Height - size * 0.8f;
            string[] names = { "X", "Y", "Z" };
            Color[] colors = { Color.Red, Color.LimeGreen, Color.DodgerBlue };
            using (Font font = new Font(FontFamily.GenericSansSerif, 9f, GraphicsUnit.Pixel))
                for (int i = 0; i < 3; i++)
                {
                    float ex = ox + (float)(Camera.right[i] * size * 0.6), ey = oy - (float)(Camera.up[i] * size * 0.6);
                    using (Pen pen = new Pen(colors[i], 2f))
                        g.DrawLine(pen, ox, oy, ex, ey);
                    using (Brush brush = new SolidBrush(colors[i]))
                        g.DrawString(names[i], font, brush, ex, ey - 5);
                }
        }

        /// <summary>
        /// Painted over the scene, after the entities. The base draws the active operation label
        /// next to the mouse cursor.
        /// </summary>
        protected virtual void DrawOverlay(DrawSceneParams data)
        {
            if (string.IsNullOrEmpty(activeOperationLabel) || data == null || data.Graphics == null) return;
            using (Font font = new Font(Font.FontFamily, 9f))
            using (Brush brush = new SolidBrush(ForeColor))
                data.Graphics.DrawString(activeOperationLabel, font, brush, mouseLocation.X + 12, mouseLocation.Y + 12);
        }

        #endregion

        #region Picking

        /// <summary>
        /// Index in Entities of the entity under the screen location, or -1: the nearest to the
        /// viewer among the shown entities whose wire passes within PickBoxSize pixels, or, for
        /// meshes, one of whose triangles covers the location. With selectableOnly, entities
        /// that are not Selectable are skipped.
        /// </summary>
        public int GetEntityUnderMouseCursor(System.Drawing.Point location, bool selectableOnly = true)
        {
            ClippingPlane[] clips = ActiveClippingPlanes();
            int best = -1;
            double bestDepth = double.MinValue, bestDist = double.MaxValue;
            double mx = location.X, my = location.Y, tol = PickBoxSize;
            for (int i = 0; i < Entities.Count; i++)
            {
                Entity ent = Entities[i];
                if (!IsShown(ent) || (selectableOnly && !ent.Selectable)) continue;
                double dist = double.MaxValue, depth = double.MinValue;
                ForEachScreenSegment(ent, clips, (x1, y1, d1, x2, y2, d2) =>
                {
                    double ex = x2 - x1, ey = y2 - y1, l2 = ex * ex + ey * ey;
                    double k = l2 > 0 ? ((mx - x1) * ex + (my - y1) * ey) / l2 : 0;
                    k = Math.Max(0, Math.Min(1, k));
                    double qx = x1 + ex * k - mx, qy = y1 + ey * k - my;
                    double d = Math.Sqrt(qx * qx + qy * qy);
                    if (d <= tol && (d < dist - 1e-9 || (Math.Abs(d - dist) <= 1e-9 && d1 + (d2 - d1) * k > depth)))
                    {
                        dist = d;
                        depth = d1 + (d2 - d1) * k;
                    }
                });
                if (ent is devDept.Eyeshot.Entities.Point pt && pt.Position != null)
                {
                    double sx, sy, d1;
                    Project(pt.Position.X, pt.Position.Y, pt.Position.Z, out sx, out sy, out d1);
                    double d = Math.Sqrt((sx - mx) * (sx - mx) + (sy - my) * (sy - my));
                    if (d <= tol && d < dist && VisibleAfterClip(clips, pt.Position)) { dist = d; depth = d1; }
                }
                if (ent is Text txt && txt.InsertionPoint != null && VisibleAfterClip(clips, txt.InsertionPoint) && InsideScreenPolygon(txt.GetWire(), mx, my))
                {
                    double sx, sy, d1;
                    Project(txt.InsertionPoint.X, txt.InsertionPoint.Y, txt.InsertionPoint.Z, out sx, out sy, out d1);
                    dist = 0;
                    depth = d1;
                }
                if (ent is Mesh mesh)
                {
                    double fd = FaceDepthUnder(mesh, clips, mx, my);
                    if (fd > double.MinValue && (dist > tol || fd > depth)) { dist = Math.Min(dist, tol); depth = Math.Max(depth, fd); }
                }
                if (dist > tol) continue;
                if (best < 0 || depth > bestDepth + 1e-9 || (Math.Abs(depth - bestDepth) <= 1e-9 && dist < bestDist))
                {
                    best = i;
                    bestDepth = depth;
                    bestDist = dist;
                }
            }
            return best;
        }

        /// <summary>True when the screen point is inside the projection of the wire's first (closed) polyline.</summary>
        private bool InsideScreenPolygon(List<Point3D[]> wire, double mx, double my)
        {
            if (wire == null || wire.Count == 0 || wire[0] == null || wire[0].Length < 3) return false;
            Point3D[] poly = wire[0];
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            {
                Point2D a = WorldToScreen(poly[i]), b = WorldToScreen(poly[j]);
                if ((a.Y > my) != (b.Y > my) && mx < (b.X - a.X) * (my - a.Y) / (b.Y - a.Y) + a.X)
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>Depth of the nearest mesh triangle covering the screen point, or MinValue.</summary>
        private double FaceDepthUnder(Mesh mesh, ClippingPlane[] clips, double mx, double my)
        {
            Point3D[] v = mesh.Vertices;
            IndexTriangle[] tris = mesh.Triangles;
            if (v == null || tris == null) return double.MinValue;
            double best = double.MinValue;
            double[] sx = new double[v.Length], sy = new double[v.Length], sd = new double[v.Length];
            bool[] done = new bool[v.Length];
            foreach (IndexTriangle t in tris)
            {
                int[] idx = { t.V1, t.V2, t.V3 };
                bool ok = true;
                foreach (int k in idx)
                {
                    if (k < 0 || k >= v.Length || v[k] == null) { ok = false; break; }
                    if (!done[k]) { Project(v[k].X, v[k].Y, v[k].Z, out sx[k], out sy[k], out sd[k]); done[k] = true; }
                }
                if (!ok) continue;
                int a = idx[0], b = idx[1], c = idx[2];
                double den = (sy[b] - sy[c]) * (sx[a] - sx[c]) + (sx[c] - sx[b]) * (sy[a] - sy[c]);
                if (Math.Abs(den) < 1e-12) continue;
                double l1 = ((sy[b] - sy[c]) * (mx - sx[c]) + (sx[c] - sx[b]) * (my - sy[c])) / den;
                double l2 = ((sy[c] - sy[a]) * (mx - sx[c]) + (sx[a] - sx[c]) * (my - sy[c])) / den;
                double l3 = 1 - l1 - l2;
                if (l1 < 0 || l2 < 0 || l3 < 0) continue;
                double d = l1 * sd[a] + l2 * sd[b] + l3 * sd[c];
                if (clips.Length > 0)
                {
                    Point3D p = new Point3D(l1 * v[a].X + l2 * v[b].X + l3 * v[c].X, l1 * v[a].Y + l2 * v[b].Y + l3 * v[c].Y, l1 * v[a].Z + l2 * v[b].Z + l3 * v[c].Z);
                    if (!VisibleAfterClip(clips, p)) continue;
                }
                if (d > best) best = d;
            }
            return best;
        }

        #endregion

        #region Mouse: pan, rotate and zoom

        protected override void OnMouseDown(MouseEventArgs e)
        {
            mouseLocation = e.Location;
            dragFrom = e.Location;
            if (Pan != null && Pan.Enabled && Pan.MouseButton != null && Pan.MouseButton.Matches(e.Button, ModifierKeys))
                dragAction = actionType.Pan;
            else if (Rotate != null && Rotate.Enabled && Rotate.MouseButton != null && Rotate.MouseButton.Matches(e.Button, ModifierKeys))
                dragAction = actionType.Rotate;
            else
                dragAction = actionType.None;
            if (e.Button == MouseButtons.Left) buttonPressed = true;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            mouseLocation = e.Location;
            int dx = e.X - dragFrom.X, dy = e.Y - dragFrom.Y;
            if (dragAction == actionType.Pan && (dx != 0 || dy != 0))
            {
                double s = Camera.ZoomFactor;
                double[] r = Camera.right, u = Camera.up;
                Point3D t = Camera.Target;
                Camera.Target = new Point3D(t.X - (r[0] * dx - u[0] * dy) / s, t.Y - (r[1] * dx - u[1] * dy) / s, t.Z - (r[2] * dx - u[2] * dy) / s);
                dragFrom = e.Location;
                Invalidate();
            }
            else if (dragAction == actionType.Rotate && (dx != 0 || dy != 0))
            {
                double step = Math.PI / 360 * Math.Max(1, Rotate.Sensitivity);
                if (Rotate.RotationMode == rotationType.Turntable)
                    Camera.Turn(-dx * step, 0, 0, 1);
                else
                    Camera.Turn(-dx * step, Camera.up[0], Camera.up[1], Camera.up[2]);
                Camera.Turn(-dy * step, Camera.right[0], Camera.right[1], Camera.right[2]);
                dragFrom = e.Location;
                Invalidate();
            }
            else if (!string.IsNullOrEmpty(activeOperationLabel))
                Invalidate();
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            dragAction = actionType.None;
            if (e.Button == MouseButtons.Left) buttonPressed = false;
            base.OnMouseUp(e);
        }

        /// <summary>Zooms by 1.25 per wheel notch, keeping the point under the cursor in place
        /// unless the zoom style is ViewportCenter.</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (Zoom != null && Zoom.Enabled && e.Delta != 0)
            {
                double f = Math.Pow(1.25, e.Delta / 120.0);
                double s = Camera.ZoomFactor;
                if (Zoom.ZoomStyle != zoomStyleType.ViewportCenter)
                {
                    double h = (e.X - HalfW) / s * (1 - 1 / f), v = (HalfH - e.Y) / s * (1 - 1 / f);
                    double[] r = Camera.right, u = Camera.up;
                    Point3D t = Camera.Target;
                    Camera.Target = new Point3D(t.X + r[0] * h + u[0] * v, t.Y + r[1] * h + u[1] * v, t.Z + r[2] * h + u[2] * v);
                }
                Camera.ZoomFactor = s * f;
                Invalidate();
            }
            base.OnMouseWheel(e);
        }

        #endregion

        #region Background work

        /// <summary>Raised on the viewport's thread when a work unit has finished.</summary>
        public event EventHandler<WorkCompletedEventArgs> WorkCompleted;
        /// <summary>Raised when a work unit stopped after CancelWork.</summary>
        public event EventHandler WorkCancelled;

        /// <summary>
        /// Runs the work unit's DoWork on a background worker and raises WorkCompleted (or
        /// WorkCancelled) on this control's thread. A viewport that has no window yet has no
        /// message loop to come back to, so there the work runs at once on the calling thread.
        /// </summary>
        public void StartWork(WorkUnit workUnit)
        {
            BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker = bw;
            if (!IsHandleCreated)
            {
                DoWorkEventArgs args = new DoWorkEventArgs(null);
                workUnit.RunDoWork(bw, args);
                Finish(workUnit, args.Cancel);
                return;
            }
            bw.DoWork += (s, e) => workUnit.RunDoWork(bw, e);
            bw.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null) throw new System.Reflection.TargetInvocationException(e.Error);
                Finish(workUnit, e.Cancelled);
            };
            bw.RunWorkerAsync();
        }

        private void Finish(WorkUnit workUnit, bool cancelled)
        {
            if (cancelled)
                WorkCancelled?.Invoke(this, EventArgs.Empty);
            else
                WorkCompleted?.Invoke(this, new WorkCompletedEventArgs(workUnit));
            Invalidate();
        }

        /// <summary>Asks the running work unit to stop (it checks with Cancelled).</summary>
        public void CancelWork()
        {
            if (worker != null && worker.IsBusy) worker.CancelAsync();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && backBuffer != null) { backBuffer.Dispose(); backBuffer = null; }
            base.Dispose(disposing);
        }
    }

    /// <summary>The model viewport: an Environment with a parameterless constructor.</summary>
    public partial class Model : Environment
    {
        public Model() : base() { }
    }
}
