/*
 * Holds the default settings for new bar members: name, profile, material, class, position, twin
 * settings, end offsets, numbering series and bottom/top levels. Three factories fill presets for
 * a beam, a column and a twin member. Field initializers run before each factory body. This is why
 * the factories can write straight into AssemblyNumber and PartNumber, and why the fields a
 * factory skips keep their initial values.
 */
using System;
using DorviNia;

namespace  TkClasses
{
    public class TkBarraVigaDefault
    {
        public string Nome;
        public string Bitola;
        public string NomeMaterial;
        public string Classe;
        public TkPosition Position;
        public TkBarraTwin.eTipo TipoTwin;
        public double DistanciaTwin;

        static public TkBarraVigaDefault GetVigaDefault()
        {
            TkBarraVigaDefault viga = new TkBarraVigaDefault();
            viga.Nome = "BEAM";
            viga.Bitola = "W250X17.9";
            viga.NomeMaterial = "A36";
            viga.Classe = "3";
            // The beam preset uses the plane/depth constructor of TkPosition. The column preset
            // uses one taking horizontal and vertical column enums, with Front rotation instead of
            // Top.
            viga.Position = new TkPosition(TkPosition.eTkVigaPlane.Middle, TkPosition.eTkVigaDepth.Behind, TkPosition.eTkRotation.Top);
            viga.finishing = "";
            viga.AssemblyNumber.Prefix = "";
            viga.AssemblyNumber.StartNumber = 1;
            viga.PartNumber.Prefix = "";
            viga.PartNumber.StartNumber = 1;
            return viga;
        }

        static public TkBarraVigaDefault GetColunaDefault()
        {
            TkBarraVigaDefault coluna = new TkBarraVigaDefault();
            coluna.Nome = "COLUMN";
            coluna.Bitola = "W250X17.9";
            coluna.NomeMaterial = "A36";
            coluna.Classe = "2";
            coluna.Position = new TkPosition(TkPosition.eTkColunaHorizontal.Middle, TkPosition.eTkColunaVertical.Middle, TkPosition.eTkRotation.Front);
            coluna.finishing = "";
            // These repeat the field initial values of 0 and 9000. The beam and twin presets rely
            // on the initializers instead.
            coluna.Bottom = 0;
            coluna.Top = 9000;
            coluna.AssemblyNumber.Prefix = "";
            coluna.AssemblyNumber.StartNumber = 1;
            coluna.PartNumber.Prefix = "";
            coluna.PartNumber.StartNumber = 1;
            return coluna;
        }

        static public TkBarraVigaDefault GetTwinDefault()
        {
            TkBarraVigaDefault twin = new TkBarraVigaDefault();
            // Only the twin preset sets TipoTwin and DistanciaTwin. The beam and column presets
            // leave them at their type defaults.
            twin.TipoTwin = TkBarraTwin.eTipo.T1;
            twin.DistanciaTwin = 10;
            twin.Nome = "BEAM";
            twin.Bitola = "L102x8";
            twin.NomeMaterial = "A36";
            twin.Position = new TkPosition(TkPosition.eTkVigaPlane.Middle, TkPosition.eTkVigaDepth.Middle, TkPosition.eTkRotation.Top);
            twin.finishing = "";
            twin.Classe = "3";
            twin.AssemblyNumber.Prefix = "";
            twin.AssemblyNumber.StartNumber = 1;
            twin.PartNumber.Prefix = "";
            twin.PartNumber.StartNumber = 1;
            return twin;
        }

        /// <summary>
        /// None of the three factories sets StartEndOffset, Prefixo or Modulo, so those stay at
        /// these initial values.
        /// </summary>
        public StartEndOffset StartEndOffset = new StartEndOffset();
        public string Prefixo = "";
        public Int32 Modulo = 0;
        public string finishing = "";
        public double Bottom = 0;
        public double Top = 9000;
        public TkNumberingSeries AssemblyNumber = new TkNumberingSeries();
        public TkNumberingSeries PartNumber = new TkNumberingSeries();
    }
}
