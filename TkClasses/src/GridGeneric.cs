/*
 * Tracks the smallest and largest distance passed in along segment seg, and turns them into the
 * end points of a grid line and a text position, with a gap beyond each end.
 */
using devDept.Geometry;

namespace TkClasses
{
    class GridGeneric
    {
        public Segment3D seg = null;
        public string Nome ="";
        bool first = true;
        double dMin, dMax;

        internal void AddPto(double dist)
        {
            if (first)
            {
                dMin = dist;
                dMax = dist;

                first = false;
            }
            else
            {
                if (dist < dMin) 
                    dMin = dist;

                if (dist > dMax) 
                    dMax = dist;
            }
        }

        internal void GetPoints(double folga,double tamTexto, out Point3D Start, out Point3D End, out Point3D pTexto)
        {
            // For example, with dMin 0, dMax 10, folga 1 and tamTexto 5, Start is at 11, End at -1
            // and the text at -4.
            Start = seg.PointAt(dMax + folga);
            End = seg.PointAt(dMin - folga);

            pTexto = seg.PointAt(dMin - folga - 0.6 * tamTexto);
        }
    }
}
