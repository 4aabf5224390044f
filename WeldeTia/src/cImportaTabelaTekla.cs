/*
 * Reads a .LIS profile table that the user chooses into a list of TkBitola objects, which Tabela
 * exposes. Importa scans the file line by line, and the first token of each line decides its role.
 * PROFILE_NAME starts a profile, TYPE gives its codes, a quoted property name gives one
 * measurement, and a closing brace ends the profile. At that point the type code picks the
 * subclass to build from the measurements read so far. Lines read while name is null are ignored.
 * Any exception discards the whole table and shows a localised error.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Text;

using System.Windows.Forms;
using System.IO;

using DorviNia;
using TkLanguages;

#endregion

namespace WeldeTia
{
    public class cImportaTabelaTekla
    {
        /// <summary>
        /// Lista que contém a tabela decifrada
        /// </summary>
        private List<TkBitola> tabPerfis;

        /// <summary>
        /// Tabela is null until an import succeeds and after one fails; a cancelled dialog leaves
        /// the previous table in place.
        /// </summary>
        public List<TkBitola> Tabela { get { return tabPerfis; } }

        /// <summary>
        /// Pede ao usuário o arquivo .LIS a ser lido
        /// </summary>
        /// <returns></returns>
        protected string GetLoadFileName()
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Title = "Choose File";
            fd.Filter = "Files (*.LIS)|*.LIS";
            fd.FilterIndex = 2;
            fd.RestoreDirectory = true;
            DialogResult dr = fd.ShowDialog();
            // null means the dialog was not confirmed, and Importa then leaves tabPerfis
            // unchanged.
            if (dr != DialogResult.OK)
                return null;   
            return fd.FileName;
        }

        public void Importa()
        {
            // Obtem o arquivo
            string filename=GetLoadFileName();
            if (filename != null) // obtem tabela se tiver algo aberto
            {
                // Obtenção dos dados do arquivo usando parser de string
                try
                {
                    // If the file can't be opened, control goes to the catch, which sets the table
                    // to null.
                    StreamReader file = new StreamReader(filename);
                    tabPerfis = new List<TkBitola>();
                    string line;
                    // Map values
                    string name = null;
                    // type and subtype keep their values until the next TYPE line.
                    int type = 0, subtype=0;
                    // These values are declared once for the whole file and only change when their
                    // property line is read. A profile block that lacks a property uses the value
                    // from an earlier profile, or 0 if none was read yet.
                    double height = 0, width = 0, websection = 0, flangesection = 0, area = 0,
                        AngMesa = 0, EdgeFold_1 = 0, EdgeFold_2 = 0, PlateThickness = 0, Diam=0, 
                        Flange1Width=0, Flange2Width=0;
                    // Reads profiles
                    while ((line = file.ReadLine()) != null)
                    {
                        string token = StringUtil.GetToken(ref line);
                        // ValidaNomeBitola receives the name by ref and may change it before the
                        // profile uses it.
                        if (token == "PROFILE_NAME") // Valida e ajusta nome
                        {
                            name = StringUtil.GetTokenAspas(ref line);
                            TkBitola.ValidaNomeBitola(ref name);
                        }
                        else if (name != null && token == "TYPE")
                        {
                            // Skips one token after TYPE and reads the integer type, then finds
                            // the subtype by its label in the rest of the line, as in the
                            // exporter's line TYPE = 1; SUB_TYPE = 1001; COORDINATE = 0.000;.
                            StringUtil.GetToken(ref line);
                            type = StringUtil.GetNumberInt(ref line);
                            subtype = StringUtil.GetParamNumberInt("SUB_TYPE =", line);
                        }
                        else if (name != null && token == "}")
                        {
                            // In the exporter's layout, the inner brace after the properties ends
                            // the profile; name is then null, so the outer brace is skipped.
                            TkBitola novoPerfil = null;
                            switch (type)
                            {
                                // Type 1 always builds a TkBitolaIW, whatever the subtype.
                                case 1: // Perfil I
                                    novoPerfil = new TkBitolaIW(name, height, width, +flangesection, websection, AngMesa, area);
                                    break;
                                case 2: // Perfil L
                                    // Subtype 2002 gives a formed angle that uses PLATE_THICKNESS;
                                    // any other subtype gives a rolled angle that uses the flange
                                    // thickness.
                                    if (subtype == 2002)
                                        novoPerfil = new TkBitolaL(name, height, width, PlateThickness, area, TkBitola.eTipoBitola.Dobrado);
                                    else
                                        novoPerfil = new TkBitolaL(name, height, width, +flangesection, area, TkBitola.eTipoBitola.Laminado);
                                    break;
                                case 5: // Barra chata
                                    novoPerfil = new TkBitolaBarraChata(name, height, width, area);
                                    break;
                                case 4: // Perfil U
                                case 9: // Perfil U
                                    // Subtypes 9002 and 4002 use PLATE_THICKNESS for both
                                    // thicknesses and a zero angle; others use the web thickness,
                                    // the flange thickness and the slope angle.
                                    if (subtype == 9002 || subtype == 4002) // Perfil conformado
                                        novoPerfil = new TkBitolaU(name, height, width, PlateThickness, PlateThickness, 0, area, TkBitola.eTipoBitola.Dobrado);
                                    else
                                        novoPerfil = new TkBitolaU(name, height, width, websection, +flangesection, AngMesa, area, TkBitola.eTipoBitola.Laminado);
                                    break;
                                case 10: // Perfil T
                                    novoPerfil = new TkBitolaT(name, height, width, +flangesection, websection, AngMesa, area);
                                    break;
                                case 16: // Perfil UE
                                    // Type 16 is built only when both edge folds are equal;
                                    // otherwise nothing is added and no warning is recorded.
                                    if(EdgeFold_1==EdgeFold_2) // Perfil não existe
                                        novoPerfil = new TkBitolaUE(name, height, width, EdgeFold_1, PlateThickness, area);
                                    break;
                                case 6: // Barra redonda
                                    novoPerfil = new TkBitolaBarraRedonda(name, Diam, area);
                                    break;
                                case 7: // Tubo Redondo
                                    novoPerfil = new TkBitolaTuboRedondo(name, Diam, PlateThickness, area);
                                    break;
                                case 8: // Tubo Antigo Tekla XP perfil Tubo Retangular
                                    // The single PLATE_THICKNESS supplies both thicknesses.
                                    novoPerfil = new TkBitolaTuboRetangular(name, height, width, PlateThickness, PlateThickness, area, TkBitola.eTipoBitola.Dobrado);
                                    break;
                                case 15: // Perfil Z og Chs
                                    novoPerfil = new TkBitolaZ(name, height, Flange1Width, Flange2Width, EdgeFold_1, EdgeFold_2, PlateThickness, area);
                                    break;
                                default:
                                    // Unknown type codes record a warning naming the type and the
                                    // profile, and add nothing to the table.
                                    cWarnings.Add(new cWarning(
                                            new string[] { "Unknow profile type", "Profile type " + type.ToString() + " can't be imported", name}));
                                    break;
                            }
                            if(novoPerfil!=null)
                                tabPerfis.Add(novoPerfil);
                            // Clearing name makes later property lines ignored until the next
                            // PROFILE_NAME.
                            name = null;
                        }
                        else if (name != null)
                        {
                            switch(token)
                            {
                                // The cases include the quote characters because property names
                                // are matched with their quotes, as the exporter writes them.
                                case "\"HEIGHT\"":
                                    height = StringUtil.GetNumber(ref line);
                                    break;
                                case "\"WIDTH\"":
                                    width = StringUtil.GetNumber(ref line);
                                    break;
                                case "\"WEB_THICKNESS\"":
                                    websection = StringUtil.GetNumber(ref line);
                                    break;
                                case "\"FLANGE_THICKNESS\"":
                                case "\"FLANGE_THICKNESS_1\"": // perfil U laminado
                                    flangesection = StringUtil.GetNumber(ref line);
                                    break;
                                case "\"FLANGE_SLOPE_RATIO\"":
                                    // The slope ratio becomes an angle in radians. For example,
                                    // 0.1 becomes about 0.0997.
                                    AngMesa = Math.Atan(StringUtil.GetNumber(ref line));
                                    break;
                                case "\"CROSS_SECTION_AREA\"":
                                    // The stored area is the file value divided by 100, so 2500
                                    // becomes 25.
                                    area = StringUtil.GetNumber(ref line) / 100;
                                    break;
                                case "\"EDGE_FOLD_1\"":
                                    EdgeFold_1 = StringUtil.GetNumber(ref line);
                                    break;
                                case "\"EDGE_FOLD_2\"":
                                    EdgeFold_2 = StringUtil.GetNumber(ref line);
                                    break;
                                case "\"PLATE_THICKNESS\"":
                                    PlateThickness = StringUtil.GetNumber(ref line);
                                    break;
                                case "\"DIAMETER\"":
                                    Diam = StringUtil.GetNumber(ref line);
                                    break;
                                case "\"FLANGE_WIDTH_1\"":
                                    Flange1Width = StringUtil.GetNumber(ref line);
                                    break;
                                case "\"FLANGE_WIDTH_2\"":
                                    Flange2Width = StringUtil.GetNumber(ref line);
                                    break;
                            }
                        }
                    }
                    // Fecha o arquivo
                    file.Close();
                }
                catch 
                { 
                    // Any exception while reading drops the partly built table, so Tabela returns
                    // null.
                    tabPerfis = null;
                    MessageBox.Show(cLanguage.GetString("ErrorImportTab"));
                }
            }
        }
    }
}
