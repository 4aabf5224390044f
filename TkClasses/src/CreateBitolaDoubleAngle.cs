/*
 * Turns a "Double Angle" section into one of its two angles. The leg width is what remains of t2=
 * after the gap dis=, halved, and the area is halved too. Each angle built is also stored in the
 * map given to the constructor, keyed by the section name, while the angle itself gets a generated
 * name.
 */
namespace TkClasses
{
    using System;
    using System.Collections.Generic;
    using WeldeTia;
    using DorviNia;

    internal class CreateBitolaDoubleAngle : ICreateBitola
    {
        /// <summary>
        /// Owned by the caller; Dictionary.Add throws ArgumentException if the same section name is
        /// built a second time.
        /// </summary>
        private Dictionary<string, TkBitolaL> listBitCantDupla;

        public CreateBitolaDoubleAngle( Dictionary<string, TkBitolaL> listBitCantDupla)
        {
            this.listBitCantDupla = listBitCantDupla;
        }

        public bool IsTheShape(string shape)
        {
            return (shape == "Double Angle");
        }

        public TkBitola CreateTkBitola(string bit, string line, double CmFactor, double area)
        {
            double a = StringUtil.GetParamNumber("t3=", line) * CmFactor;
            double b = StringUtil.GetParamNumber("t2=", line) * CmFactor;
            double t = StringUtil.GetParamNumber("tf=", line) * CmFactor;
            //precisa de alterar a área para cada cantoneira
            double distCantDupla = StringUtil.GetParamNumber("dis=", line) * CmFactor;
            // E.g. t2=20 and dis=1 after scaling give (20-1)/2 = 9.5.
            b = Math.Round((b - distCantDupla)/2,1);
            // Built from the scaled values with the current culture's number format.
            string cName = "L" + a.ToString() + "X" + b.ToString() + "X" + t.ToString();
            TkBitolaL ookLF = new TkBitolaL(cName, a, b, t, area / 2, default(TkBitola.eTipoBitola));
            this.listBitCantDupla.Add(bit, ookLF); // Adição da chave - que é diferente do nome da seção, pois a singela tem o mesmo nome
            return ookLF;
        }
    }
}
