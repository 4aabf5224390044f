/*
 * Orders the parts fastened by a bolt group along the bolt's axis and reads slotted-hole sizes by
 * position in that order. ListPartsEmOrdem intersects the bolt segment with each part's mesh,
 * keeps parts crossed at two or more points, and sorts them by their nearest crossing to the
 * segment start P1. GetSlotDimensionOfPart uses the position in that order to index Config.Hole.
 */
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace TkClasses
{
    public class PartesParafusadas
    {
        class PartParafusada
        {
            public TkObject part;
            public double dist;
        }
        TkBoltGroup bolt;
        public PartesParafusadas(TkBoltGroup bolt)
        {
            this.bolt = bolt;
        }
        public void GetSlotDimensionOfPart(TkObject part, out double slotX, out double slotY)
        {
            int i = GetPartIndex(part);

            slotX = 0;
            slotY = 0;

            // Parts not found (-1) or at position 5 or beyond get a slot size of 0 by 0.
            if (i > -1 && i < 5)
            {
                if (bolt.Config.Hole[i])
                {
                    slotX = bolt.Config.SlottedHoleX;
                    slotY = bolt.Config.SlottedHoleY;
                }
            }
        }


        private int GetPartIndex(TkObject part)
        {
            // Each access to ListPartsEmOrdem recomputes all mesh intersections and the sort.
            TkObject[] arr = ListPartsEmOrdem;
            for (int i = 0; i < arr.Length; i++)
            {
                // Parts are matched by Identificador.ID, not by object reference.
                if (arr[i].Identificador.ID == part.Identificador.ID)
                    return i;
            }
            return -1;
        }

        public TkObject[] ListPartsEmOrdem
        {
            get
            {
                Segment3D segm;
                if (bolt.TryCalcBoltSegment3D(200, out segm))
                {
                    List<PartParafusada> lista = new List<PartParafusada>();

                    foreach (int partID in bolt.PartsID)
                    {
                        TkObject obj = TkModel.Current.TkObjects.FindID(partID);
                        if (obj != null)
                        {
                            devDept.Eyeshot.Entities.Mesh me = obj.GetMesh(true, false);
                            if (me != null)
                            {
                                List<Point3D> lpInterc;
                                List<IndexTriangle> listtri;
                                BoltMesh.SegmentMeshIntersection(me, segm, 0.1, 
                                    out lpInterc, out listtri);
                                // A part crossed at fewer than two points is left out of the
                                // ordering, so GetPartIndex returns -1 for it.
                                if (lpInterc.Count > 1)
                                {
                                    // For crossings at 30 and 45 from P1, the part's sort key is
                                    // 30.
                                    double dist = DistanciaMinima(lpInterc, segm.P1);
                                    lista.Add(new PartParafusada { part = obj, dist = dist });
                                }
                            }
                        }
                    }

                    lista.Sort(delegate (PartParafusada x, PartParafusada y) { return x.dist.CompareTo(y.dist); });

                    TkObject[] arr = new TkObject[lista.Count];
                    for (int i = 0; i < lista.Count; i++)
                        arr[i] = lista[i].part;

                    return arr;
                }
                else
                    return bolt.Parts;

            }
        }

        private double DistanciaMinima(List<Point3D> listPtos, Point3D pto)
        {
            // An empty list yields double.MaxValue; callers here always pass two or more points.
            double dist = double.MaxValue;
            for (int i = 0; i < listPtos.Count; i++)
            {
                double d = listPtos[i].DistanceTo(pto);
                if (d < dist)
                    dist = d;
            }
            return dist;
        }
    }
}
