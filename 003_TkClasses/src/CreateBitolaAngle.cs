/*
 * Builds a single-angle section from one frame-section text line. It reads the t3, t2, tf and dis
 * parameters, each scaled by CmFactor, halves both the remaining width and the area, and records
 * the new angle in the shared dictionary under the caller's key.
 */
namespace TkClasses
{
    using System;
    using System.Collections.Generic;
    using WeldeTia;
    using DorviNia;


    internal class CreateBitolaAngle : ICreateBitola
    {
        private Dictionary<string, TkBitolaL> listBitCantDupla;
        public CreateBitolaAngle(Dictionary<string, TkBitolaL> listBitCantDupla)
        {
            this.listBitCantDupla = listBitCantDupla;
        }

        public bool IsTheShape(string shape)
        {
            return (shape == "Angle");
        }

        public TkBitola CreateTkBitola(string bit, string line, double CmFactor, double area)
        {
            double a = StringUtil.GetParamNumber("t3=", line) * CmFactor;
            double b = StringUtil.GetParamNumber("t2=", line) * CmFactor;
            double t = StringUtil.GetParamNumber("tf=", line) * CmFactor;
            //precisa de alterar a área para cada cantoneira
            double distCantDupla = StringUtil.GetParamNumber("dis=", line) * CmFactor;
            // The width left after removing the gap dis is split between the two legs and rounded
            // to one decimal: t2=10 and dis=1 give (10-1)/2 = 4.5.
            b = Math.Round((b - distCantDupla) / 2, 1);
            string cName = "L" + a.ToString() + "X" + b.ToString() + "X" + t.ToString();
            TkBitolaL ookLF = new TkBitolaL(cName, a, b, t, area / 2, default(TkBitola.eTipoBitola));
            // Dictionary.Add throws if bit is already a key.
            this.listBitCantDupla.Add(bit, ookLF); // Adição da chave - que é diferente do nome da seção, pois a singela tem o mesmo nome
            return ookLF;
        }
    }
}
