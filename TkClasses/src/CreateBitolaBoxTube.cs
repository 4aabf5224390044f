/*
 * Turns a "Box/Tube" section line into a rectangular tube. Depth comes from t3=, width from t2=
 * and one thickness from tf=, each scaled by CmFactor, and the given area is passed through
 * unchanged.
 */
namespace TkClasses
{
    using WeldeTia;
    using DorviNia;
    internal class CreateBitolaBoxTube : ICreateBitola
    {


        public bool IsTheShape(string shape)
        {
            return (shape == "Box/Tube");
        }
        public TkBitola CreateTkBitola(string bit, string line, double CmFactor, double area)
        {
            double a = StringUtil.GetParamNumber("t3=", line) * CmFactor;
            double b = StringUtil.GetParamNumber("t2=", line) * CmFactor;
            double t = StringUtil.GetParamNumber("tf=", line) * CmFactor;
            // The single tf= value fills both wall-thickness arguments, and the tube is marked
            // Dobrado.
            TkBitolaTuboRetangular perfilTuboRet = new TkBitolaTuboRetangular(bit, a, b, t, t, area, TkBitola.eTipoBitola.Dobrado);
            return perfilTuboRet;
        }
    }

}
