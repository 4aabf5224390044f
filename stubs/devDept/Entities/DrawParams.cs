// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
// Parameter objects handed to Entity's draw virtuals. The stand-in viewport paints from
// Entity.GetWire(), so these only carry what the project's overrides read.
using devDept.Graphics;

namespace devDept.Eyeshot
{
    /// <summary>Shader switches read and restored by the project's WireMesh.</summary>
    public partial class ShaderParameters
    {
        public bool Lighting { get; set; } = true;
    }

    public partial class DrawParams
    {
        public RenderContextBase RenderContext { get; set; }
        /// <summary>May be null (WireMesh checks it).</summary>
        public ShaderParameters ShaderParams { get; set; }
        /// <summary>The viewport being drawn (its DisplayMode is read).</summary>
        public Model Viewport { get; set; }
    }

    public partial class RenderParams
    {
        public RenderContextBase RenderContext { get; set; }
    }

    public partial class GfxDrawForSelectionParams
    {
        public RenderContextBase RenderContext { get; set; }
    }

    public partial class DrawSilhouettesParams
    {
        public RenderContextBase RenderContext { get; set; }
    }
}
