/*
 * Builds an I/wide-flange profile from t3=, t2=, tf= and tw=, read into h, bf, tf and tw and each
 * scaled by CmFactor. The area is passed through, and a literal 0 fills the argument just before
 * it.
 */
namespace TkClasses
{
    using WeldeTia;
    using DorviNia;


    internal class CreateBitolaIW : ICreateBitola
    {
        public bool IsTheShape(string shape)
        {
            return (shape == "I/Wide Flange");
        }
        public TkBitola CreateTkBitola(string bit, string line, double CmFactor, double area)
        {
            double h = StringUtil.GetParamNumber("t3=", line) * CmFactor;
            double bf = StringUtil.GetParamNumber("t2=", line) * CmFactor;
            double tf = StringUtil.GetParamNumber("tf=", line) * CmFactor;
            double tw = StringUtil.GetParamNumber("tw=", line) * CmFactor;
            TkBitolaIW perfilW = new TkBitolaIW(bit, h, bf, tf, tw, 0, area);
            return perfilW;
        }
    }
}
