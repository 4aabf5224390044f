/*
 * Builds a round tube from t3= and tw=, or a solid round bar when the wall is half the diameter.
 */
namespace TkClasses
{
    using System;
    using WeldeTia;

    internal class CreateBitolaPipe : ICreateBitola
    {
        public bool IsTheShape(string shape)
        {
            return (shape == "Pipe");
        }
        public TkBitola CreateTkBitola(string bit, string line, double CmFactor, double area)
        {
            TkBitola perfilTubo = null;

            double d = DorviNia.StringUtil.GetParamNumber("t3=", line) * CmFactor;
            double t = DorviNia.StringUtil.GetParamNumber("tw=", line) * CmFactor;

            // Both values are rounded to two places before comparing: d=10 with t=5 gives 10 == 10
            // and a TkBitolaBarraRedonda, while t=1 gives a TkBitolaTuboRedondo.
            if((Math.Round(d,2) == Math.Round(t,2)*2))
                perfilTubo = new TkBitolaBarraRedonda(bit, d, area);
            else
                perfilTubo = new TkBitolaTuboRedondo(bit, d, t, area);

            return perfilTubo;
        }
    }
}
