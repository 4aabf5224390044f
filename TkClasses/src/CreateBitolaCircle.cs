/*
 * Builds a solid round bar for "Circle" sections: only t3= is read, scaled by CmFactor and used as
 * the diameter, and the area is passed through as given.
 */
namespace TkClasses
{
    using WeldeTia;
    using DorviNia;
    internal class CreateBitolaCircle : ICreateBitola
    {
        
        public bool IsTheShape(string shape)
        {
            return (shape == "Circle");
        }
        public TkBitola CreateTkBitola(string bit, string line, double CmFactor, double area)
        {
            double d = StringUtil.GetParamNumber("t3=", line) * CmFactor;
            TkBitolaBarraRedonda barreta = new TkBitolaBarraRedonda(bit, d, area);
            return barreta;
        }
    }
}
