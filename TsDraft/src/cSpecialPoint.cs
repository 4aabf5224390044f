/*
 * A point entity that carries an arbitrary object next to its position, which callers can read
 * back through ObjectData.
 */
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Graphics;
using devDept.Eyeshot.Entities;
using System.Drawing;
using DorviNia;

namespace TsDraft
{
    public class cSpecialPoint : devDept.Eyeshot.Entities.Point
    {
        object obj;
        public cSpecialPoint(Point3D pto, Color cor, object obj)
            : base(pto)
        {
            this.obj = obj;
            this.Color = cor;
            // With byLayer, the drawn colour and line weight come from the entity's layer rather
            // than the values set here.
            this.ColorMethod = colorMethodType.byLayer;
            this.LineWeight = 8;
            this.LineWeightMethod = colorMethodType.byLayer;

        }
        public object ObjectData
        {
            get { return obj; }
        }
    }

}
