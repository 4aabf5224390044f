/*
 * Builds a channel for "Cold Formed C" or "Channel" sections from t3=, t2= and tw=, scaled by
 * CmFactor. The optional LipDepth= decides between a plain channel and a lipped one.
 */
namespace TkClasses
{
    using System;
    using System.Linq;
    using WeldeTia;
    using DorviNia;


    internal class CreateBitolaPerfilU : ICreateBitola
    {
        public bool IsTheShape(string shape)
        {
            return (shape == "Cold Formed C" || shape == "Channel");
        }
        public TkBitola CreateTkBitola(string bit, string line, double CmFactor, double area)
        {
            double h = StringUtil.GetParamNumber("t3=", line) * CmFactor;
            double b = StringUtil.GetParamNumber("t2=", line) * CmFactor;
            double t = StringUtil.GetParamNumber("tw=", line) * CmFactor;

            double c = 0;
            // With no LipDepth= entry, or a zero one, c stays 0 and a plain TkBitolaU is built
            // with tw= in both thickness slots and marked Dobrado; any other value gives a
            // TkBitolaUE using c.
            if (line.Contains("LipDepth="))
                c = StringUtil.GetParamNumber("LipDepth=", line) * CmFactor;
            TkBitola perfilU;
            if (c == 0)
                perfilU = new TkBitolaU(bit, h, b, t, t, 0, area, TkBitola.eTipoBitola.Dobrado);
            else
                perfilU = new TkBitolaUE(bit, h, b, c, t, area);

            return perfilU;
        }
    }
}
