/*
 * A square washer. It reuses the round washer's fields, validation and binary layout, treating
 * DiamExt as the side of the square. It replaces the area formula, the outline and the tag (73),
 * and relabels the first dimension in the property list.
 */
using System;
using System.Collections.Generic;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using DorviNia;

using TkLanguages;

namespace WeldeTia
{
    public class TkBitolaArruelaQuadrada : TkBitolaArruela
    {

        public TkBitolaArruelaQuadrada(string bitola, double diamExt, double diamInt, double espArr) : 
            base (bitola,diamExt,diamInt,espArr) { }

        public TkBitolaArruelaQuadrada() { }
        //****************************************
        public override void GetListProperties(out List<string> nomes, out List<object> props, out List<string> unidades)
        {
            base.GetListProperties(out nomes, out props, out unidades);
            // The parent's three washer entries give way to the square washer's own.
            nomes.RemoveRange(nomes.Count - 3, 3);
            props.RemoveRange(props.Count - 3, 3);
            unidades.RemoveRange(unidades.Count - 3, 3);
            // DiamExt is listed under "Height" because here it is the side of the square.
            nomes.Add("Height");
            nomes.Add("Diam Int.");
            nomes.Add("Thickness");

            props.Add(this.DiamExt);
            props.Add(this.DiamInt);
            props.Add(this.EspArr);

            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
        }
        //****************************************
        public override void SetDefaultArea()
        {
            // Square minus the round hole, converted from mm² to cm². For example, side 40 and
            // hole 22 give 1600 − 380.1 = 1219.9 mm², stored as 12.2.
            double Area1 = (DiamExt * DiamExt);
            double Area2 = (Math.PI * DiamInt * DiamInt) / 4;

            area = ((Area1 - Area2) / 100);
        }
        //****************************************
        public override Region GetSecaoTransversal()
        {

            // A square of side DiamExt centred on the origin, closed by repeating its first
            // corner.
            double rd2 = this.DiamExt / 2;
            Point3D[] pts = new Point3D[5]{ 
                new Point3D( 0,-rd2,-rd2), new Point3D(0,rd2,-rd2),
                new Point3D(0,rd2,rd2), new Point3D( 0,-rd2,rd2),
                new Point3D( 0,-rd2,-rd2) };

            LinearPath w1 = new LinearPath(pts);
            LinearPath L2;

            L2 = Poligono(12, DiamInt / 2);

            Region secPlate1 = new Region(new ICurve[] { w1, L2 }, Plane.XY, false);

            return secPlate1;
        }



        /// <summary>
        /// The inherited SaveToFile and ReadFromFile use this value, so square washers are written
        /// and checked with tag 73.
        /// </summary>
        public override int GetLoadSaveID()
        {
            return 73;
        }
    }

}
