/*
 * Writes a list of TkBitola profiles to a .LIS text file that the user chooses. Exporta asks
 * GetSaveFileName for a path and writes a version header. It then maps each recognised profile
 * class to a type code, a subtype code and named property values, and ExportProfile writes these
 * as one PROFILE_NAME block. A profile whose class matches no branch is skipped silently. Flat
 * bars are also skipped unless exportPlates is true, and so are rectangular tubes whose two
 * thicknesses differ. The import class in this program parses this same block layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.IO;

using DorviNia;

namespace WeldeTia
{
    public class cExportaTabelaTekla
    {
        /// <summary>
        /// Pede ao usuário o arquivo .LIS a ser gravado
        /// </summary>
        /// <returns></returns>
        protected string GetSaveFileName()
        {
            SaveFileDialog fd = new SaveFileDialog();
            fd.Title = "Choose File";
            fd.Filter = "Files (*.LIS)|*.LIS";
            fd.FilterIndex = 2;
            fd.RestoreDirectory = true;
            DialogResult dr = fd.ShowDialog();
            // A cancelled or closed dialog gives null, and Exporta then returns without creating
            // any file.
            if (dr != DialogResult.OK)
                return null;
            return fd.FileName;
        }

        /// <summary>
        /// Writes one block: the quoted name, a brace, a line with TYPE, SUB_TYPE and a fixed
        /// COORDINATE, then one quoted property and value per line inside an inner brace pair, and
        /// a blank line. Properties and values are paired by index. For example, type 6, subtype
        /// 6001, name D20 and DIAMETER 20 give the line TYPE = 6; SUB_TYPE = 6001; COORDINATE =
        /// 0.000; and the line "DIAMETER" 20.
        /// </summary>
        private void ExportProfile(ref StreamWriter file, int Type, int SubType, string profileName, string[] properties, double[] values)
        {
            // Any exception while writing this block is caught and dropped, so Exporta goes on
            // with the next profile.
            try
            {
                file.WriteLine("PROFILE_NAME = \"" + profileName + "\";");
                file.WriteLine("{");
                file.WriteLine("    TYPE = " + Type.ToString() + "; SUB_TYPE = " + SubType.ToString() + "; COORDINATE = 0.000;");
                file.WriteLine("    {");
                for (int i = 0; i < properties.Length; i++)
                {
                    // Values use the invariant culture's ToString, so the decimal separator is
                    // always a point in the file.
                    file.WriteLine("        \"" + properties[i] + "\"        " + values[i].ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                // The inner brace ends the property list and the outer brace ends the profile; the
                // importer builds the profile at the first line whose token is a closing brace.
                file.WriteLine("    }");
                file.WriteLine("}");
                file.WriteLine("");
            }
            catch { }
        }

        /// <summary>
        /// exportPlates defaults to false, which leaves every TkBitolaBarraChata out of the file.
        /// </summary>
        public void Exporta(List<TkBitola> ListBitolas, bool exportPlates = false)
        {
            // Obtem o arquivo
            string filename = GetSaveFileName();
            if (filename == null) return;
            // Abre arquivo
            try
            {
                // Opening the path replaces any existing file there; errors outside ExportProfile
                // reach the final catch, which shows a message box.
                StreamWriter file = new StreamWriter(filename);
                file.WriteLine("PROFILE DATABASE EXPORT VERSION = 3");
                file.WriteLine("");

                // Exporta cada uma das bitolas que puder
                foreach (TkBitola tb in ListBitolas)
                {
                    // The first matching is test wins, so the order of these branches decides the
                    // layout for an object that matches more than one test.
                    if (tb is TkBitolaIW)
                    {
                        TkBitolaIW bit = tb as TkBitolaIW;
                        string[] properties = new string[] { "HEIGHT", "WIDTH", "WEB_THICKNESS", "FLANGE_THICKNESS", "ROUNDING_RADIUS_1", "ROUNDING_RADIUS_2", "FLANGE_SLOPE_RATIO" };
                        // The slope is written as the tangent of the angle in radians, and the
                        // importer applies Atan to get the angle back; both rounding radii are
                        // written as 0.
                        double[] values = new double[] { bit.H, bit.Bf, bit.Tw, bit.Tf, 0, 0, Math.Tan(bit.AngMesaRad)};
                        ExportProfile(ref file, 1, 1001, tb.Bitola, properties, values);
                    }
                    else if (tb is TkBitolaIW2)
                    {
                        TkBitolaIW2 bit = tb as TkBitolaIW2;
                        string[] properties = new string[] {"HEIGHT", "WEB_THICKNESS",  "FLANGE_THICKNESS_1", 
                        "FLANGE_WIDTH_1", "FLANGE_THICKNESS_2", "FLANGE_WIDTH_2", "ROUNDING_RADIUS" };
                        // Top flange values go to the _1 properties and bottom flange values to
                        // the _2 properties; this profile is written with type 1, as TkBitolaIW
                        // is, but with subtype 1003.
                        double[] values = new double[] {bit.H, bit.Tw, +bit.Tfs, +bit.Bfs, +bit.Tfi, bit.Bfi, 0 };
                        ExportProfile(ref file, 1, 1003, tb.Bitola, properties, values);
                    }
                    else if (tb is TkBitolaL)
                    {
                        TkBitolaL bit = tb as TkBitolaL;
                        string[] properties = new string[] { "HEIGHT", "WIDTH", "FLANGE_THICKNESS_1", "FLANGE_THICKNESS_2", "ROUNDING_RADIUS_1", "ROUNDING_RADIUS_2" };
                        // Esp is written for both flange thicknesses. On import, type 2 with any
                        // subtype other than 2002 gives a rolled TkBitolaL built from
                        // FLANGE_THICKNESS_1.
                        double[] values = new double[] { bit.Alt, bit.Larg, bit.Esp, bit.Esp, 0, 0 };
                        ExportProfile(ref file, 2, 2001, tb.Bitola, properties, values);
                    }
                    else if (tb is TkBitolaT)
                    {
                        TkBitolaT bit = tb as TkBitolaT;
                        string[] properties = new string[] { "HEIGHT", "WIDTH", "WEB_THICKNESS", "FLANGE_THICKNESS", "ROUNDING_RADIUS_1", "ROUNDING_RADIUS_2", "FLANGE_SLOPE_RATIO" };
                        double[] values = new double[] { bit.Alt, bit.Bf, bit.EspAlma, bit.EspMesa, 0, 0, Math.Tan(bit.AngMesaRad)};
                        ExportProfile(ref file, 10, 10001, tb.Bitola, properties, values);
                    }
                    else if (tb is TkBitolaU)
                    {
                        TkBitolaU bit = tb as TkBitolaU;
                        string[] properties = new string[] { "HEIGHT", "WIDTH", "WEB_THICKNESS", "FLANGE_THICKNESS", "ROUNDING_RADIUS_1", "ROUNDING_RADIUS_2", "FLANGE_SLOPE_RATIO" };
                        double[] values = new double[] { bit.H, bit.Bf, bit.EspAlma, bit.EspMesa, 0, 0, Math.Tan(bit.AngMesaRad) };
                        // On import, only subtypes 9002 and 4002 count as formed U sections, so
                        // subtype 9001 comes back as a rolled TkBitolaU.
                        ExportProfile(ref file, 9, 9001, tb.Bitola, properties, values);
                    }
                    else if (tb is TkBitolaTuboRedondo)
                    {
                        TkBitolaTuboRedondo bit = tb as TkBitolaTuboRedondo;
                        string[] properties = new string[] { "DIAMETER", "PLATE_THICKNESS" };
                        double[] values = new double[] { bit.Diam, bit.Esp };
                        ExportProfile(ref file, 7, 7001, tb.Bitola, properties, values);
                    }
                    else if (tb is TkBitolaBarraRedonda)
                    {
                        TkBitolaBarraRedonda bit = tb as TkBitolaBarraRedonda;
                        string[] properties = new string[] { "DIAMETER" };
                        double[] values = new double[] { bit.Diam };
                        ExportProfile(ref file, 6, 6001, tb.Bitola, properties, values);
                    }
                    else if (tb is TkBitolaBarraChata)
                    {
                        if (exportPlates)
                        {
                            TkBitolaBarraChata bit = tb as TkBitolaBarraChata;
                            string[] properties = new string[] { "HEIGHT", "WIDTH" };
                            // HEIGHT takes the larger of Alt and Larg and WIDTH the smaller, so
                            // Alt 10 and Larg 200 are written as 200 and 10.
                            double[] values = new double[] { Math.Max(bit.Alt, bit.Larg), Math.Min(bit.Alt, bit.Larg) };
                            ExportProfile(ref file, 5, 5001, tb.Bitola, properties, values);
                        }
                    }
                    else if (tb is TkBitolaUE)
                    {
                        TkBitolaUE bit = tb as TkBitolaUE;
                        string[] properties = new string[] { "HEIGHT", "PLATE_THICKNESS", "EDGE_FOLD", "WIDTH" };
                        double[] values = new double[] { bit.H, bit.Esp, bit.Aba, bit.Bf };
                        ExportProfile(ref file, 16, 16001, tb.Bitola, properties, values);
                    }
                    else if (tb is TkBitolaZ)
                    {
                        TkBitolaZ bit = tb as TkBitolaZ;
                        string[] properties = new string[] { "HEIGHT", "PLATE_THICKNESS", "EDGE_FOLD_1", "FLANGE_WIDTH_1", 
                            "EDGE_FOLD_2", "FLANGE_WIDTH_2" };
                        double[] values = new double[] { bit.Alt, bit.Esp, bit.AbaSup, bit.MesaSup, bit.AbaInf, bit.MesaInf };
                        ExportProfile(ref file, 15, 15002, tb.Bitola, properties, values);
                    }
                    else if (tb is TkBitolaTuboRetangular) // Só exporta se forem iguais
                    {
                        TkBitolaTuboRetangular bit = tb as TkBitolaTuboRetangular;
                        // Rectangular tubes are written only when web and flange thickness are
                        // equal, because the format has a single PLATE_THICKNESS.
                        if (bit.EspAlma==bit.EspMesa)
                        {
                            string[] properties = new string[] { "HEIGHT", "WIDTH", "PLATE_THICKNESS", "ROUNDING_RADIUS" };
                            double[] values = new double[] { bit.Alt, bit.Larg, bit.EspMesa, 0 };
                            ExportProfile(ref file, 8, 8001, tb.Bitola, properties, values);
                        }
                    }
                }
                // Fecha o arquivo
                file.Close();
            }
            catch { System.Windows.Forms.MessageBox.Show("Error creating the .LIS file"); }
        }
    }
}
