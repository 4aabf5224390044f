namespace TkClasses
{
    using System;
    using WeldeTia;
    using DorviNia;


    /// <summary>
    /// Builds a single "Angle" section under its section name; unlike the double-angle builder it
    /// does not enter the shared map, so its bars keep the section and are not made twins.
    /// </summary>
    internal class CreateBitolaAngle : ICreateBitola
    {
        public bool IsTheShape(string shape)
        {
            return (shape == "Angle");
        }

        public TkBitola CreateTkBitola(string bit, string line, double CmFactor, double area)
        {
            double a = StringUtil.GetParamNumber("t3=", line) * CmFactor;
            double b = StringUtil.GetParamNumber("t2=", line) * CmFactor;
            double t = StringUtil.GetParamNumber("tf=", line) * CmFactor;
            // A single angle keeps the section name, its full leg width t2 and its full area.
            return new TkBitolaL(bit, a, Math.Round(b, 1), t, area, default(TkBitola.eTipoBitola));
        }
    }
}
