/*
 * Holds the default values for a new contour plate: its name, material, class, prefix letters,
 * thickness, depth position, numbering series, finishing and weight option.
 */
using TkLanguages;
using DorviNia;

namespace TkClasses
{
    public class TkContourPlateDefault
    {
        public string Nome { get; set; } = cLanguage.GetString("Chapa");
        public string Material { get; set; } = "A36";
        public string Classe { get; set; } = "99";
        public string Letras { get; set; } = "CH";
        public double Espessura { get; set; } = 6.35;
        public TkContourPlate.eTkPlatePos Depth { get; set; } = TkContourPlate.eTkPlatePos.Middle;
        public double Profundidade { get; set; } = 0;
        /// <summary>
        /// Each instance creates its own part and assembly numbering series.
        /// </summary>
        public TkNumberingSeries PartNumber { get; set; } = new TkNumberingSeries("", 1);
        public TkNumberingSeries AssemblyNumber { get; set; } = new TkNumberingSeries("", 1);
        public string Finishing { get; set; } = "";
        public bool UsarPesoGross { get; set; } = true;
    }

}
