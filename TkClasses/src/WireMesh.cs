/*
 * A Mesh that draws as unlit wireframe. Most drawing overrides wrap the base call between Pre and
 * Post. Pre pushes the rasterizer state and switches to counter-clockwise polygons drawn as lines,
 * with no face culling and no polygon offset. Post pops that state, so the two calls must stay
 * paired.
 */
using devDept.Eyeshot.Entities;
using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Graphics;
using System.Drawing;

namespace TkClasses
{
    public class WireMesh : Mesh
    {
        public WireMesh(Mesh another) : base(another)
        {
            EntityData = another.EntityData;
            Color = Color.White;
            ColorMethod = colorMethodType.byLayer;
        }

        protected override void Draw(DrawParams data)
        {
            this.Pre(data.RenderContext);

            OpenGL.gl.Color3fv(Utility.ColorToFloatArray(Color));

            base.Draw(data);

            Post(data.RenderContext);
        }

        /// <summary>
        /// This calls base.Draw rather than base.DrawFlat, so flat display takes the same path as
        /// Draw.
        /// </summary>
        protected override void DrawFlat(DrawParams data)
        {
            this.Pre(data.RenderContext);

            OpenGL.gl.Color3fv(Utility.ColorToFloatArray(Color));

            base.Draw(data);

            Post(data.RenderContext);
        }

        protected override void DrawEdges(DrawParams data)
        {
            // Edges are drawn only in wireframe display mode; in other modes the triangles drawn
            // as lines show the wire.
            if (data.Viewport.DisplayMode == displayType.Wireframe)
                base.DrawEdges(data);
        }

        protected override void DrawSilhouettes(DrawSilhouettesParams data)
        {
            base.DrawSilhouettes(data);
        }

        protected override void SetShader(DrawParams data)
        {
            // Lighting is turned off only around the base SetShader call and then restored, so the
            // shared shader parameters are left as they were. When ShaderParams is null, no shader
            // is set.
            if (data.ShaderParams != null)
            {
                var oldPars = data.ShaderParams.Lighting;
                data.ShaderParams.Lighting = false;

                base.SetShader(data);

                data.ShaderParams.Lighting = oldPars;
            }
        }

        protected override void DrawForShadow(RenderParams data)
        {
            this.Pre(data.RenderContext);

            base.DrawForShadow(data);

            Post(data.RenderContext);
        }


        protected override void Render(RenderParams data)
        {
            this.Pre(data.RenderContext);

            data.RenderContext.SetColorWireframe(Color, false);

            base.Render(data);

            Post(data.RenderContext);
        }

        protected override void DrawSelected(DrawParams data)
        {
            this.Pre(data.RenderContext);

            // Selected meshes are drawn in yellow instead of their own Color.
            data.RenderContext.SetColorWireframe(Color.Yellow, false);

            base.DrawSelected(data);

            Post(data.RenderContext);
        }

        protected override void DrawForSelection(GfxDrawForSelectionParams data)
        {
            this.Pre(data.RenderContext);

            base.DrawForSelection(data);

            Post(data.RenderContext);
        }


        private static void Post(RenderContextBase context)
        {
            context.PopRasterizerState();
        }

        private void Pre(RenderContextBase context)
        {
            context.PushRasterizerState();
            context.SetState(rasterizerStateType.CCW_PolygonLine_NoCullFace_NoPolygonOffset);
        }

    }
}
