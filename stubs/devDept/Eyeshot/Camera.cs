// Stand-in for the 3D CAD library (namespace devDept.Eyeshot), written from the project's calls:
// the viewport's camera. It keeps an orthonormal view frame (screen right, screen up, and "back",
// the direction from the scene towards the viewer), the point shown at the centre of the control
// and the zoom as pixels per model unit. Rotation gives the frame as a quaternion q such that
// q turns Right to Y, Up to Z and Back to X: the identity looks along -X with Y to the right
// (plane YZ), the top view (looking down -Z, X right, Y up) is (0.5, 0.5, 0.5, 0.5).
using System;
using devDept.Geometry;
using devDept.Graphics;

namespace devDept.Eyeshot
{
    public partial class Camera
    {
        public enum perspectiveFitType { BoundingSphere, BoundingSphereWithViewportRatio, Accurate }

        internal readonly double[] right = { 1, 0, 0 };
        internal readonly double[] up = { 0, 1, 0 };
        internal readonly double[] back = { 0, 0, 1 };

        public Camera()
        {
            SetDirection(1, -1, 1);
        }

        /// <summary>
        /// Kept for the code that reads and sets it; the stand-in always draws a parallel
        /// (orthographic) projection.
        /// </summary>
        public projectionType ProjectionMode { get; set; } = projectionType.Perspective;

        /// <summary>The model point shown at the centre of the viewport.</summary>
        internal Point3D Target { get; set; } = new Point3D(0, 0, 0);

        /// <summary>Pixels per model unit.</summary>
        internal double ZoomFactor { get; set; } = 1;

        public Quaternion Rotation
        {
            get
            {
                // Rows of the rotation matrix: Back, Right, Up.
                double[][] m = { back, right, up };
                double x, y, z, w;
                double tr = m[0][0] + m[1][1] + m[2][2];
                if (tr > 0)
                {
                    double s = Math.Sqrt(tr + 1) * 2;
                    w = s / 4;
                    x = (m[2][1] - m[1][2]) / s;
                    y = (m[0][2] - m[2][0]) / s;
                    z = (m[1][0] - m[0][1]) / s;
                }
                else if (m[0][0] > m[1][1] && m[0][0] > m[2][2])
                {
                    double s = Math.Sqrt(1 + m[0][0] - m[1][1] - m[2][2]) * 2;
                    w = (m[2][1] - m[1][2]) / s;
                    x = s / 4;
                    y = (m[0][1] + m[1][0]) / s;
                    z = (m[0][2] + m[2][0]) / s;
                }
                else if (m[1][1] > m[2][2])
                {
                    double s = Math.Sqrt(1 + m[1][1] - m[0][0] - m[2][2]) * 2;
                    w = (m[0][2] - m[2][0]) / s;
                    x = (m[0][1] + m[1][0]) / s;
                    y = s / 4;
                    z = (m[1][2] + m[2][1]) / s;
                }
                else
                {
                    double s = Math.Sqrt(1 + m[2][2] - m[0][0] - m[1][1]) * 2;
                    w = (m[1][0] - m[0][1]) / s;
                    x = (m[0][2] + m[2][0]) / s;
                    y = (m[1][2] + m[2][1]) / s;
                    z = s / 4;
                }
                // q and -q are the same rotation: keep w positive, or for a half turn the
                // largest part positive.
                double sign = 1;
                if (Math.Abs(w) > 1e-9) sign = Math.Sign(w);
                else
                {
                    double big = x;
                    if (Math.Abs(y) > Math.Abs(big)) big = y;
                    if (Math.Abs(z) > Math.Abs(big)) big = z;
                    sign = Math.Sign(big);
                }
                return new Quaternion(x * sign, y * sign, z * sign, w * sign);
            }
        }

        /// <summary>
        /// Turns the camera so that (dx, dy, dz) points from the scene towards the viewer. World Z
        /// stays up on the screen; looking along Z, X goes to the right.
        /// </summary>
        internal void SetDirection(double dx, double dy, double dz)
        {
            double l = Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (l < 1e-12 || double.IsNaN(l)) return;
            back[0] = dx / l; back[1] = dy / l; back[2] = dz / l;
            if (Math.Abs(back[2]) > 0.999999)
            {
                Set(right, 1, 0, 0);
                Cross(back, right, up);
            }
            else
            {
                // up = Z minus its part along back
                Set(up, -back[2] * back[0], -back[2] * back[1], 1 - back[2] * back[2]);
                Normalize(up);
                Cross(up, back, right);
            }
            Normalize(right);
            Normalize(up);
        }

        /// <summary>Turns the view frame by an angle (radians) about an axis through the target.</summary>
        internal void Turn(double angle, double ax, double ay, double az)
        {
            TurnVector(right, angle, ax, ay, az);
            TurnVector(up, angle, ax, ay, az);
            Cross(right, up, back);
            Normalize(back);
            Cross(up, back, right);
            Normalize(right);
            Normalize(up);
        }

        private static void TurnVector(double[] v, double angle, double ax, double ay, double az)
        {
            double l = Math.Sqrt(ax * ax + ay * ay + az * az);
            if (l < 1e-12) return;
            ax /= l; ay /= l; az /= l;
            double c = Math.Cos(angle), s = Math.Sin(angle);
            double dot = v[0] * ax + v[1] * ay + v[2] * az;
            double cx = ay * v[2] - az * v[1], cy = az * v[0] - ax * v[2], cz = ax * v[1] - ay * v[0];
            Set(v, v[0] * c + cx * s + ax * dot * (1 - c),
                   v[1] * c + cy * s + ay * dot * (1 - c),
                   v[2] * c + cz * s + az * dot * (1 - c));
        }

        private static void Set(double[] v, double x, double y, double z) { v[0] = x; v[1] = y; v[2] = z; }

        private static void Cross(double[] a, double[] b, double[] r)
        {
            Set(r, a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0]);
        }

        private static void Normalize(double[] v)
        {
            double l = Math.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]);
            if (l > 1e-12) { v[0] /= l; v[1] /= l; v[2] /= l; }
        }
    }
}
