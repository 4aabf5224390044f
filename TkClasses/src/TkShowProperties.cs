/*
 * Builds a text listing of a picked model object's properties and shows it in FrmProperty.
 * ShowProperties picks a GetPropOf subclass by object type and mode, and calls its GetProperties.
 * Each subclass starts from the base's empty list and appends heading lines, rows collected in
 * cStringTabelado and then emitted through GetTabela, blank separator lines, and point coordinates
 * formatted by CoordPonto. Objects that match no case get a plain message instead of a form.
 */
using System;
using System.Collections.Generic;
using System.Text;

using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Eyeshot.Entities;

using WeldeTia;

using DorviNia;

namespace TkClasses
{
    public class TkShowProperties
    {
        #region General
        /// <summary>
        /// Each coordinate is a user-unit length with 2 decimals, right-aligned to 12 characters so
        /// rows line up; PadLeft never shortens a longer value.
        /// </summary>
        static private string CoordPonto(Point3D p)
        {
            string x = UserUnits.LengthString(p.X, 2);
            string y = UserUnits.LengthString(p.Y, 2);
            string z = UserUnits.LengthString(p.Z, 2);

            x = x.PadLeft(12);
            y = y.PadLeft(12);
            z = z.PadLeft(12);

            string str = "x = " + x + "  y = " + y + "  z = " + z;

            return str;

        }
        //tenta encontrar o objeto tkObject associado ao Entity.
        static public void ShowProperties(TkModel model, Entity ent)
        {
            // Entities whose EntityData is not a TkObject are ignored without any message.
            if (ent.EntityData is TkObject)
                ShowProperties(model, (TkObject)ent.EntityData);
        }

        static public void ShowProperties(TkModel model, TkObject tk)
        {

            GetPropOf getprop = null;

            // Order matters. A cutting plane always shows its own data, and with SelecAssembly on,
            // every other object shows its assembly instead of its own properties, even if
            // GetAssembly returns null.
            if (tk is TkPlanoCorte)
                getprop = new GetPropPlanoCorte((TkPlanoCorte)tk);
            else if (model.SelecAssembly)
                getprop = new GetPropAssembly(tk.Assembly.GetAssembly());
            else if (tk is TkBarraViga)
                getprop = new GetPropBarra((TkBarraViga)tk);
            else if (tk is TkContourPlate)
                getprop = new GetPropPlate((TkContourPlate)tk);
            else if (tk is TkBoltGroup)
                getprop = new GetPropParaf((TkBoltGroup)tk);
            else if (tk is TkLine)
                getprop = new GetPropLine((TkLine)tk);
            else if (tk is TkPonto)
                getprop = new GetPropPoint((TkPonto)tk);

            // getprop stays null only when no case matched, such as an unlisted type outside
            // assembly mode.
            if (getprop != null)
            {
                List<string> lines = getprop.GetProperties();
                FrmProperty frmProp = new FrmProperty(lines);
                // A new form is created and shown each time; previously opened property forms are
                // not reused.
                frmProp.Show();

            }
            else
                DorviNia.TsShowDialog.Message("There are no properties to show.");

            


        }
        #endregion

        #region Type Definition

        /// <summary>
        /// Base for all property builders; returns a fresh empty list, so each override appends to
        /// its own list.
        /// </summary>
        class GetPropOf
        {
            virtual public List<string> GetProperties()
            {
                List<string> res = new List<string>();

                return res;
            }
        }

        class GetPropPlanoCorte : GetPropOf
        {
            TkPlanoCorte tkpi;
            public GetPropPlanoCorte(TkPlanoCorte tkp)
            {
                tkpi = tkp;
            }

            public override List<string> GetProperties()
            {
                List<string> res = base.GetProperties();

                if (tkpi != null)
                {

                    cStringTabelado tabel = new cStringTabelado();

                    // This first row shows the IDs of the part the plane belongs to (tkpi.peca),
                    // while the next row shows the plane's own ID and TeklaID.
                    tabel.AddLinha(TkLanguages.cLanguage.GetString("InfoPlanCorteID"),
                         tkpi.peca.Identificador.ID.ToString() + "  Tekla ID: " + tkpi.peca.Identificador.TeklaID.ToString());
                    tabel.AddLinha(TkLanguages.cLanguage.GetString("InfoPlanID"),
                        tkpi.Identificador.ID.ToString() + " / " + tkpi.Identificador.TeklaID.ToString());
                    tabel.AddLinha(TkLanguages.cLanguage.GetString("InfoPlanType"),
                        tkpi.Tipo.ToString());

                    res = tabel.GetTabela();

                    // Blank line closes the block, as in the other builders.
                    res.Add("");
                }
                return res;
            }
        }

        class GetPropAssembly : GetPropOf
        {
            TkAssembly assembly;

            public GetPropAssembly(TkAssembly assembly)
            {
                this.assembly = assembly;
            }

            public override List<string> GetProperties()
            {
                List<string> res = base.GetProperties();

                // A null assembly, possible in assembly mode, yields a single notice line instead
                // of a table.
                if (assembly != null)
                {
                    res.Add("Assembly");

                    cStringTabelado tabel = new cStringTabelado();

                    // Hard-coded labels carry trailing spaces so they match the width of the other
                    // labels in this block.
                    tabel.AddLinha("Mark        ", assembly.Mark);
                    tabel.AddLinha("Main part ID", assembly.MainPartID.ToString());
                    // N2 gives two decimals with the current culture's digit grouping.
                    tabel.AddLinha("Total weight", assembly.Peso.ToString("N2"));

                    res.AddRange(tabel.GetTabela());

                    res.Add("");

                    // Lines from GetLM are appended as they come, after the table and a blank
                    // line.
                    List<string> lm = assembly.GetLM();

                    foreach (string s in lm)
                        res.Add(s);

                }
                else
                    res.Add("No assembly found.");

                return res;
            }
        }

        class GetPropBarra : GetPropOf
        {
            TkBarraViga barra;
            TkBitola bit;

            public GetPropBarra(TkBarraViga barra)
            {
                this.barra = barra;
                // The profile is read once at construction, while every other value is read from
                // barra when GetProperties runs.
                bit = barra.TkBitola;
            }

            public override List<string> GetProperties()
            {
                List<string> res = base.GetProperties();

                string typeName = "";
                // Chooses the Type label, column or beam, from IsColuna.
                if (barra.IsColuna())
                    typeName = TkLanguages.cLanguage.GetString("InfoCol");
                else
                    typeName = TkLanguages.cLanguage.GetString("InfoViga");

                cStringTabelado tabel = new cStringTabelado();

                // For a boolean part, the row naming its Father comes first in the table.
                if (barra.Status.IsBooleanPart)
                {
                    tabel.AddLinha(TkLanguages.cLanguage.GetString("InfoBooleanOf"),
                        barra.Status.Father.ToString());
                }

                TkAssembly assemb = barra.Assembly.GetAssembly();
                string assMark = "";
                // No assembly leaves the assembly mark row empty rather than skipping it.
                if (assemb != null)
                    assMark = assemb.Mark;

                tabel.AddLinha("Type", typeName);
                tabel.AddLinha(TkLanguages.cLanguage.GetString("InfoMarca"), barra.Mark);
                tabel.AddLinha(TkLanguages.cLanguage.GetString("InfoAssembMark"), assMark);

                tabel.AddLinha("ID", barra.Identificador.ID.ToString());
                tabel.AddLinha("Tekla ID", barra.Identificador.TeklaID.ToString());

                tabel.AddLinha("Axis Length ", UserUnits.LengthString(barra.ComprimentoEixo, 2).PadLeft(12));
                tabel.AddLinha("Total Length", UserUnits.LengthString(barra.ComprimentoReal, 2).PadLeft(12));
                // Weight gets a literal kg suffix, while the lengths above go through the
                // user-unit formatter.
                tabel.AddLinha("Weight      ", barra.Peso.ToString("N2").PadLeft(12) + " kg");

                tabel.AddLinha("Profile ", UserUnitsProfile.MostrarBitola(barra.Bitola));
                tabel.AddLinha("Material", barra.Material.MaterialName);

                tabel.AddLinha("Comp. ID", barra.Status.Componente.ToString());
                tabel.AddLinha("Asbly ID", barra.Assembly.AssemblyID.ToString());

                tabel.AddLinha("Class   ", barra.Classe);
                tabel.AddLinha(TkLanguages.cLanguage.GetString("InfoFase"), barra.Fase.ToString());

                res.AddRange(tabel.GetTabela());
                res.Add("");

                double top, bottom;

                // Top and bottom rows appear only when CalcTopBottomPoints reports success.
                if (TkObjectUtil.CalcTopBottomPoints(barra, out top, out bottom))
                {
                    res.Add("Top point        : " + UserUnits.LengthString(top, 2).PadLeft(12));
                    res.Add("Bottom point     : " + UserUnits.LengthString(bottom, 2).PadLeft(12));
                    res.Add("");
                }

                // Copies of the start and end points feed the direction vector and the coordinate
                // rows below.
                Point3D p1 = new Point3D(barra.Geometry.StartPoint.X, barra.Geometry.StartPoint.Y, barra.Geometry.StartPoint.Z);
                Point3D p2 = new Point3D(barra.Geometry.EndPoint.X, barra.Geometry.EndPoint.Y, barra.Geometry.EndPoint.Z);
                Vector3D v = new Vector3D(p1, p2);

                // Radians become degrees. For a vector (1,1,0), AngleInXY is π/4 and shows as
                // 45.0000. The sign of AngleFromXY is flipped before display.
                double inXY = (v.AngleInXY * 180) / Math.PI;
                double fromXY = (-v.AngleFromXY * 180) / Math.PI;

                res.Add("StartPoint       : " + CoordPonto(p1));
                res.Add("EndPoint         : " + CoordPonto(p2));
                res.Add("AngInXY (Graus)  : " + inXY.ToString("N4").PadLeft(12));
                res.Add("AngFromXY (Graus): " + fromXY.ToString("N4").PadLeft(12));

                //Bitola:
                if (bit != null)
                {
                    List<string> lstProps;
                    List<object> lstValues;
                    List<string> unitsProp;

                    // Three parallel lists: index i in each describes the same property. The loop
                    // is bounded by lstProps.Count, so the other two lists must be at least that
                    // long.
                    bit.GetListProperties(out lstProps, out lstValues, out unitsProp);

                    tabel = new cStringTabelado();

                    for (int i = 0; i < lstProps.Count; i++)
                    {
                        tabel.AddLinha(lstProps[i], lstValues[i].ToString() + " " + unitsProp[i]);
                    }

                    res.AddRange(tabel.GetTabela());
                    res.Add("");

                }

                //lista de cortes:

                List<TkPlanoCorte> lp = barra.ListasCorte ;

                // A null cut list omits the section; otherwise there is one line per cutting plane
                // with its type and TeklaID.
                if (lp != null)
                {
                    foreach (TkPlanoCorte tpc in lp)
                    {
                        res.Add(TkLanguages.cLanguage.GetString("InfoPlanType") + " : " + tpc.Tipo.ToString() + "  ID(Tekla):" + tpc.Identificador.TeklaID.ToString());
                    }

                }

                return res;
            }
        }

        class GetPropPlate : GetPropOf
        {
            TkContourPlate plt ;

            public GetPropPlate(TkContourPlate plt)
            {
                this.plt = plt;
            }

            public override List<string> GetProperties()
            {
                List<string> res = base.GetProperties();

                // For a plate, the boolean-part line goes straight into res ahead of the title,
                // not into the table.
                if (plt.Status.IsBooleanPart)
                {
                    res.Add(TkLanguages.cLanguage.GetString("InfoBooleanOf") + plt.Status.Father.ToString());
                }

                TkAssembly assemb = plt.Assembly.GetAssembly();
                string assMark = "";
                if (assemb != null)
                    assMark = assemb.Mark;

                cStringTabelado tabel = new cStringTabelado();



                // The title goes into res now, while table rows are added to res only later, so it
                // appears above them.
                res.Add("ContourPlate");
                tabel.AddLinha(TkLanguages.cLanguage.GetString("InfoMarca"), plt.Mark);
                tabel.AddLinha(TkLanguages.cLanguage.GetString("InfoAssembMark"), assMark);
                tabel.AddLinha("ID", plt.Identificador.ID.ToString() + "  Guid:" + plt.Identificador.Guid );
                tabel.AddLinha("Tekla ID", plt.Identificador.TeklaID.ToString());
                tabel.AddLinha("Comp. ID", plt.Status.Componente.ToString());
                tabel.AddLinha("Asbly ID", plt.Assembly.AssemblyID.ToString());
                tabel.AddLinha(TkLanguages.cLanguage.GetString("InfoEspessura"), UserUnits.LengthString(plt.Espessura, 2).PadLeft(12));
                tabel.AddLinha("Material", plt.Material.MaterialName);                
                tabel.AddLinha(TkLanguages.cLanguage.GetString("InfoFase"), plt.Fase.ToString());
                tabel.AddLinha("Class   ", plt.Classe);
                tabel.AddLinha("Net Weight", plt.PesoNet.ToString("N2"));
                tabel.AddLinha("Gross Weight", plt.PesoGross.ToString("N2"));



                double x, y;

                // GrossArea gives two dimensions, rounded to whole model units before formatting;
                // 1234.6 becomes 1235.
                plt.PlateGeometry.GrossArea(out x, out y);

                x = Math.Round(x, 0);
                y = Math.Round(y, 0);

                tabel.AddLinha("Gross dimens.", UserUnits.LengthString(x, 2) + "x" + UserUnits.LengthString(y, 2));

                res.AddRange(tabel.GetTabela());
                res.Add("");

                double top, bottom;
                
                // As with beams, top and bottom rows are added only when the calculation succeeds.
                if (TkObjectUtil.CalcTopBottomPoints(plt, out top, out bottom))
                {
                    res.Add("Top point        : " + UserUnits.LengthString(top, 2).PadLeft(12));
                    res.Add("Bottom point     : " + UserUnits.LengthString(bottom, 2).PadLeft(12));
                }

                // One row per contour vertex, in the order the plate geometry stores them.
                Point3D[] pArray = plt.PlateGeometry.Pontos;

                foreach(Point3D p in pArray)
                    res.Add(TkLanguages.cLanguage.GetString("InfoPtoContorno") + " : " + CoordPonto(p));
                


                return res;
            }
        }

        class GetPropParaf : GetPropOf
        {
            TkBoltGroup tkp;

            public GetPropParaf(TkBoltGroup paraf)
            {
                this.tkp = paraf;
            }

            public override List<string> GetProperties()
            {
                List<string> res = base.GetProperties();

                // Heading line first, then the table of bolt group data.
                res.Add(TkLanguages.cLanguage.GetString("InfoGroupBolt"));

                cStringTabelado tabel = new cStringTabelado();
                
                tabel.AddLinha("ID", tkp.Identificador.ID.ToString());
                tabel.AddLinha("Comp. ID", tkp.Status.Componente.ToString());
                tabel.AddLinha("Asbly ID", tkp.Assembly.AssemblyID.ToString());
                tabel.AddLinha("Material", tkp.Material.MaterialName);

                tabel.AddLinha(TkLanguages.cLanguage.GetString("InfoDiam"), UserUnits.LengthString(tkp.Diam, 2));
                tabel.AddLinha(TkLanguages.cLanguage.GetString("InfoTol"), UserUnits.LengthString(tkp.Config.Tolerancia, 2));
                tabel.AddLinha("StartPoint", CoordPonto(tkp.Geometry.StartPoint));
                tabel.AddLinha("EndPoint", CoordPonto(tkp.Geometry.EndPoint));
                tabel.AddLinha(TkLanguages.cLanguage.GetString("InfoFase"), tkp.Fase.ToString());
                res.AddRange(tabel.GetTabela());

                res.Add("");
                res.Add(TkLanguages.cLanguage.GetString("InfoBoltParts"));

                // Lists the internal ID of each part held in the group's Parts.
                foreach (TkObject tko in tkp.Parts)
                {
                    res.Add( "ID               :" + tko.Identificador.ID.ToString() );
                }

                return res;
            }
        }

        class GetPropLine : GetPropOf
        {
            TkLine line;

            public GetPropLine(TkLine line)
            {
                this.line = line;
            }

            public override List<string> GetProperties()
            {
                List<string> res = base.GetProperties();

                // Line objects show only a heading and their two end coordinates.
                res.Add(TkLanguages.cLanguage.GetString("InfoLinha"));

                Point3D pos1 = line.StartPoint;
                Point3D pos2 = line.EndPoint;
                res.Add("StartPoint   : " + CoordPonto(pos1));
                res.Add("EndPoint     : " + CoordPonto(pos2));
                res.Add("");


                return res;
            }

        }

        class GetPropPoint : GetPropOf
        {
            TkPonto tkp;

            public GetPropPoint (TkPonto tkp)
            {
                this.tkp = tkp;
            }

            public override List<string> GetProperties()
            {
                List<string> res = base.GetProperties();

                // A point shows a single row with its formatted position.
                res.Add("Point :" + CoordPonto( tkp.Position ) );

                return res;
            }
        }

        #endregion


    }
}
