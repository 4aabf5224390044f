// Stand-in for the 3D CAD library (namespace devDept.Eyeshot), written from the project's calls:
// the viewport's enums and its settings objects (mouse buttons, rotate, pan, zoom, flat display,
// origin symbol, toolbar).
using System.Drawing;
using devDept.Geometry;

namespace devDept.Eyeshot
{
    public enum actionType { None, SelectByPick, SelectByBox, SelectVisibleByPick, Zoom, Pan, Rotate, ZoomWindow, CustomCursor }

    public enum displayType { Wireframe, Shaded, Rendered, Flat, HiddenLines }

    public enum mouseButtonsZPR { None, Left, Middle, Right }

    public enum modifierKeys { None, Shift, Ctrl, Alt }

    public enum rotationType { Trackball, Turntable }

    public enum rotationCenterType { ViewportCenter, MouseDown, Point, CursorLocation }

    public enum zoomStyleType { AtCursorLocation, MouseCentered, ViewportCenter }

    public enum silhouettesDrawingType { Never, Always, Black, LastFrame }

    /// <summary>A mouse button together with the modifier key that must be held with it.</summary>
    public partial class MouseButton
    {
        public MouseButton(mouseButtonsZPR button, modifierKeys modifier)
        {
            Button = button;
            ModifierKey = modifier;
        }

        internal mouseButtonsZPR Button { get; private set; }
        internal modifierKeys ModifierKey { get; private set; }

        /// <summary>True when the pressed button and the held keys are this button and modifier.</summary>
        internal bool Matches(System.Windows.Forms.MouseButtons pressed, System.Windows.Forms.Keys modifiers)
        {
            mouseButtonsZPR b = pressed == System.Windows.Forms.MouseButtons.Left ? mouseButtonsZPR.Left
                : pressed == System.Windows.Forms.MouseButtons.Middle ? mouseButtonsZPR.Middle
                : pressed == System.Windows.Forms.MouseButtons.Right ? mouseButtonsZPR.Right : mouseButtonsZPR.None;
            modifierKeys m = (modifiers & System.Windows.Forms.Keys.Control) != 0 ? modifierKeys.Ctrl
                : (modifiers & System.Windows.Forms.Keys.Shift) != 0 ? modifierKeys.Shift
                : (modifiers & System.Windows.Forms.Keys.Alt) != 0 ? modifierKeys.Alt : modifierKeys.None;
            return b != mouseButtonsZPR.None && b == Button && m == ModifierKey;
        }
    }

    public partial class RotateSettings
    {
        public RotateSettings(MouseButton mouseButton, int stepAngle, bool enabled, int rotationSensitivity,
            rotationType rotationMode, rotationCenterType rotationCenter, Point3D center, bool showCenter)
        {
            MouseButton = mouseButton;
            StepAngle = stepAngle;
            Enabled = enabled;
            Sensitivity = rotationSensitivity;
            RotationMode = rotationMode;
            RotationCenter = rotationCenter;
            Center = center;
            ShowCenter = showCenter;
        }

        internal MouseButton MouseButton { get; private set; }
        internal int StepAngle { get; private set; }
        internal bool Enabled { get; private set; }
        internal int Sensitivity { get; private set; }
        public rotationType RotationMode { get; set; }
        public rotationCenterType RotationCenter { get; set; }
        internal Point3D Center { get; private set; }
        public bool ShowCenter { get; set; }
    }

    public partial class PanSettings
    {
        public PanSettings(MouseButton mouseButton, int stepSize, bool enabled)
        {
            MouseButton = mouseButton;
            StepSize = stepSize;
            Enabled = enabled;
        }

        internal MouseButton MouseButton { get; private set; }
        internal int StepSize { get; private set; }
        internal bool Enabled { get; private set; }
    }

    public partial class ZoomSettings
    {
        public zoomStyleType ZoomStyle { get; set; } = zoomStyleType.AtCursorLocation;
        internal bool Enabled { get; set; } = true;
    }

    public partial class FlatDisplaySettings
    {
        public float EdgeThickness { get; set; } = 1f;
        public silhouettesDrawingType SilhouettesDrawingMode { get; set; } = silhouettesDrawingType.Never;
    }

    /// <summary>The small XYZ axes triad painted in the lower left corner when visible.</summary>
    public partial class OriginSymbol
    {
        public bool Visible { get; set; } = true;
        internal int Size { get; set; } = 40;
    }

    /// <summary>
    /// Button strip over the viewport. Contains tells whether a screen point falls on it, so
    /// clicks there are not taken as picks. This stand-in paints no buttons, so its bounds stay
    /// empty unless set.
    /// </summary>
    public partial class ToolBar
    {
        internal bool Visible { get; set; } = true;
        internal Rectangle Bounds { get; set; } = Rectangle.Empty;

        public bool Contains(System.Drawing.Point location)
        {
            return Visible && Bounds.Contains(location);
        }
    }
}
