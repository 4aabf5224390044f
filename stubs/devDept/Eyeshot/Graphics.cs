// Stand-in for the 3D CAD library (namespace devDept.Graphics), written from the project's calls.
// There is no GPU here: the render context draws with GDI+ on the Graphics the viewport lends it
// while it paints, and keeps the states the code sets.
using System.Collections.Generic;
using System.Drawing;
using devDept.Geometry;

namespace devDept.Graphics
{
    public enum projectionType { Perspective, Orthographic }

    public enum rasterizerStateType
    {
        CCW_PolygonFill_CullFaceBack_NoPolygonOffset,
        CCW_PolygonFill_NoCullFace_NoPolygonOffset,
        CCW_PolygonLine_NoCullFace_NoPolygonOffset
    }

    public enum depthStencilStateType { Normal, DepthTestOff, DepthTestOff_StencilOff }

    /// <summary>Named material; the viewport keeps them in Model.Materials.</summary>
    public partial class Material
    {
        public Material(string name) { Name = name; Diffuse = Color.Gray; }

        internal string Name { get; private set; }
        public Color Diffuse { get; set; }
    }

    /// <summary>Holder of the current colour set through Color3fv.</summary>
    public partial class OpenGL
    {
        public static OpenGL gl = new OpenGL();

        internal Color CurrentColor { get; private set; } = Color.White;

        public void Color3fv(float[] rgb)
        {
            if (rgb == null || rgb.Length < 3) return;
            CurrentColor = Color.FromArgb(ToByte(rgb[0]), ToByte(rgb[1]), ToByte(rgb[2]));
        }

        private static int ToByte(float f)
        {
            int v = (int)System.Math.Round(f * 255f);
            return v < 0 ? 0 : (v > 255 ? 255 : v);
        }
    }

    /// <summary>
    /// Drawing context of a viewport. Points given to DrawLine are screen coordinates in pixels
    /// (the ones Model.WorldToScreen returns, origin at the top left of the control).
    /// </summary>
    public partial class RenderContextBase
    {
        private readonly Stack<rasterizerStateType> rasterizerStates = new Stack<rasterizerStateType>();

        internal System.Drawing.Graphics Target { get; set; }
        internal Color BackgroundColor { get; set; } = Color.Black;
        internal Color WireframeColor { get; private set; } = Color.White;
        internal float LineSize { get; private set; } = 1f;
        internal bool XOR { get; private set; }
        internal rasterizerStateType RasterizerState { get; private set; }
        internal depthStencilStateType DepthStencilState { get; private set; }

        public void SetColorWireframe(Color color, bool blend) { WireframeColor = color; }

        public void EnableXOR(bool enable) { XOR = enable; }

        public void SetLineSize(float size, bool a, bool b) { LineSize = size; }

        public void SetState(rasterizerStateType state) { RasterizerState = state; }

        public void SetState(depthStencilStateType state) { DepthStencilState = state; }

        public void PushRasterizerState() { rasterizerStates.Push(RasterizerState); }

        public void PopRasterizerState()
        {
            if (rasterizerStates.Count > 0) RasterizerState = rasterizerStates.Pop();
        }

        /// <summary>
        /// With XOR on, GDI+ cannot invert the pixels, so the line takes the inverse of the
        /// background colour, which stays visible on it.
        /// </summary>
        public void DrawLine(Point2D p1, Point2D p2)
        {
            if (Target == null || p1 == null || p2 == null) return;
            Color c = XOR ? Color.FromArgb(255 - BackgroundColor.R, 255 - BackgroundColor.G, 255 - BackgroundColor.B) : WireframeColor;
            using (Pen pen = new Pen(c, LineSize))
                Target.DrawLine(pen, (float)p1.X, (float)p1.Y, (float)p2.X, (float)p2.Y);
        }
    }
}
