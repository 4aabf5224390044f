/*
 * Maps plate thicknesses to template welds and applies those templates to existing welds. Add
 * stores one template per thickness, and FindSoldaThickness picks the template whose thickness
 * lies within the static Tolerance of a given value. ChangeWelds takes each weld's thickness from
 * its parts through TryGetWeldThickness and copies the main parameters of the matching template
 * onto the weld. Save and Load write and read the name and each thickness/template pair after a
 * signature string and a version byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeldeTia;

namespace TkClasses
{
    public class WeldConfigAuto
    {
        /// <summary>
        /// Static, so one value is shared by every configuration; it is the half-width of the
        /// window used when matching thicknesses.
        /// </summary>
        public static double Tolerance { get; set; } = 0.5;
        static readonly string assinatura = "yhp*";

        public string NameConfig;
        /// <summary>
        /// The keys stay sorted in ascending order, so scans go from the thinnest key to the
        /// thickest.
        /// </summary>
        SortedDictionary<double, TkSolda> listThicknessConfig;

        public WeldConfigAuto(string name)
        {
            NameConfig = name;
            listThicknessConfig = new SortedDictionary<double, TkSolda>();
        }

        // Altera todos os parâmetros de solda da lista
        public void ChangeWelds(List<TkSolda> soldas)
        {
            // A weld is left unchanged when no thickness can be found from its parts or when no
            // template matches that thickness.
            for (int i = 0; i < soldas.Count; i++)
            {
                TkSolda weld = soldas[i];
                if (TryGetWeldThickness(weld, out double espessura))
                {
                    TkSolda weldFromConfig = FindSoldaThickness(espessura);
                    if (weldFromConfig != null)
                        weld.CopyMainParametrosFrom(weldFromConfig);
                }
            }
        }

        public int Count { get { return listThicknessConfig.Count; } }

        public void Add(double thickness, TkSolda soldaConfig)
        {
            // A zero or negative thickness is ignored. An existing key is removed first because
            // SortedDictionary.Add throws on a duplicate key, so the latest template wins.
            if (thickness > 0)
            {
                if (listThicknessConfig.ContainsKey(thickness))
                    listThicknessConfig.Remove(thickness);

                listThicknessConfig.Add(thickness, soldaConfig);
            }
        }

        public void Remove(double thickness)
        {
            // Keys are compared exactly, so the thickness must equal the stored double.
            if (listThicknessConfig.ContainsKey(thickness))
                listThicknessConfig.Remove(thickness);
        }

        public double[] GetListThickness()
        {
            double [] result = new double[listThicknessConfig.Count];

            int i = 0;
            foreach (KeyValuePair<double, TkSolda> kvp in listThicknessConfig)
            {
                result[i++] = kvp.Key;
            }
            return result;
        }

        /// <summary>
        /// Both ends of the window are inclusive. With key 8 and Tolerance 0.5, thicknesses 7.5 and
        /// 8.5 match and 8.6 does not. If several keys match, the smallest wins: with keys 6.3 and
        /// 6.5 and thickness 6.4, the template for 6.3 is returned.
        /// </summary>
        public TkSolda FindSoldaThickness(double thickness)
        {
            double[] keys = GetListThickness();
            foreach (double key in keys)
            {
                if (thickness >= key - Tolerance &&
                            thickness <= key + Tolerance)
                {
                    TkSolda solda;
                    if (listThicknessConfig.TryGetValue(key, out solda))
                        return solda;
                }
            }
            return null;
        }

        public bool Save(System.IO.BinaryWriter writer)
        {
            try
            {
                // Assinatura e Versão
                writer.Write(assinatura); // string
                // Load reads this version byte but does not use it.
                writer.Write((byte)0); // byte (versão)
                // Dados
                writer.Write(NameConfig);    // string

                // The count comes first, then each key followed by its template. A failed template
                // write returns false after part of the data is already written.
                writer.Write(listThicknessConfig.Count);    // int
                foreach (KeyValuePair<double, TkSolda> kvp in listThicknessConfig)
                {
                    writer.Write(kvp.Key); // double 
                    TkSolda solda = kvp.Value;
                    if (!solda.SaveToFile(writer))
                        return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Load(System.IO.BinaryReader reader)
        {
            try
            {
                // Assinatura
                string ass = reader.ReadString();
                if (ass != assinatura)
                    return false;
                // Versao
                byte ver = reader.ReadByte();
                // Ler dados
                NameConfig = reader.ReadString();    // string

                // Entries are added to those already present. A key that is already present makes
                // Add throw, and the catch turns that into false.
                int nSoldas = reader.ReadInt32();   // int
                for (int i = 0; i < nSoldas; i++)
                {
                    double key = reader.ReadDouble();   // double
                    // Parts 0 and a null plane are placeholders until ReadFromFile fills the weld.
                    TkSolda solda = new TkSolda(0, 0, (devDept.Geometry.Plane)null);
                    if (!solda.ReadFromFile(reader))
                        return false;   // TkSolda
                    listThicknessConfig.Add(key, solda);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Both parts must be found. The secondary part's thickness is tried first, and the main
        /// part is tried only if the secondary has none.
        /// </summary>
        internal static bool TryGetWeldThickness(TkSolda weld, out double espessura)
        {
            TkPeca peca = (TkPeca)TkModel.Current.TkObjects.FindID(weld.WeldMainPart);
            TkPeca peca2 = (TkPeca)TkModel.Current.TkObjects.FindID(weld.WeldSecnPart);
            if (peca != null && peca2 != null)
            {
                if (TryGetPartThickness(peca2, out espessura))
                    return true;
                if (TryGetPartThickness(peca, out espessura))
                    return true;
            }

            espessura = 0;
            return false;
        }

        /// <summary>
        /// Only contour plates and flat bars give a thickness. A flat bar of 50 by 8 yields 8, the
        /// smaller side. Any other part yields false and 0.
        /// </summary>
        internal static bool TryGetPartThickness(TkPeca peca, out double espessura)
        {
            // Chapa corte
            TkContourPlate contour;
            if ((contour = peca as TkContourPlate) != null)
            {
                espessura = contour.Espessura;
                return true;
            }
            // Barra chata
            TkBarra barra;
            TkBitolaBarraChata bc;
            if ((barra = peca as TkBarra) != null && (bc = barra.TkBitola as TkBitolaBarraChata) != null)
            {
                // Espessura é a menor
                espessura = Math.Min(bc.Alt, bc.Larg);
                return true;
            }

            espessura = 0;
            return false;
        }
    }
}
