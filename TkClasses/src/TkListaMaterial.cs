/*
 * Builds a material list from a set of model objects. Bars and contour plates become entries keyed
 * by section text and material name, each with a quantity and a weight per unit of that quantity.
 * The constructor runs CalculaLM at once, looking up sections and materials in the model's tables,
 * and then sorts the list. PesoTotal sums quantity times unit weight over all entries, and objects
 * of other types are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorviNia;
using TkBolts;
using TkClasses;

namespace TkClasses
{
    public class TkListaMaterial
    {
        private TkModel model;
        private List<TkObject> listTkObject;
        private List<cLMItem> listMaterial;

        public TkListaMaterial(TkModel model, List<TkObject> listTkObject)
        {
            this.model = model;
            this.listTkObject = listTkObject;
            listMaterial = new List<cLMItem>();
            CalculaLM();
        }

        /// <summary>
        /// This is the sum of each entry's pesoTotal, or 0 for an empty list.
        /// </summary>
        public double PesoTotal
        {
            get
            {
                double total = 0;
                foreach (cLMItem item in listMaterial)
                    total += item.pesoTotal;

                return total;
            }            
        }

        /// <summary>
        /// The internal list itself is returned, so callers see and can change the stored entries.
        /// </summary>
        public List<cLMItem> GetList
        {
            get { return listMaterial;  }
        }

       
        /// <summary>
        /// A linear search on the exact pair of section text and material name returns the match,
        /// or null if there is none.
        /// </summary>
        private cLMItem FindItem(string bit, string mat)
        {
            foreach (cLMItem item in listMaterial)
                if (item.bitola == bit && item.material == mat)
                    return item;
            return null;
        }

        /// <summary>
        /// For a repeated pair only the quantity is added; the first entry's unit weight stays, and
        /// later weights for the same pair are not compared.
        /// </summary>
        private void AddBitola(string bit, string mat, double compr, double peso)
        {
            cLMItem item = FindItem(bit, mat);
            if (item != null)    
                item.Soma(compr);
            else
                this.listMaterial.Add(new cLMItem(bit, mat, compr, peso));
        }

        public void CalculaLM()
        {
            List<String> listaNEnc = new List<string>();
            List<String> listaNEncMat = new List<string>();
            List<String> listaNEncMatDens = new List<string>();

            foreach (TkObject tkobj in listTkObject)
            {
                if (tkobj is TkBarra)
                {
                    TkBarra barra = tkobj as TkBarra;
                    WeldeTia.TkBitola bol;
                    bool isParametrica;

                    // A bar whose section or material is not found adds nothing to the list.
                    bol = model.Tabelas.FindBitola(barra.Bitola, out isParametrica);

                    if (bol != null)
                    {
                        TkMaterial mat = model.Tabelas.FindMaterial(barra.Material.MaterialName);

                        if (mat != null)
                        {
                            // Density is divided by 10000, so 7850 becomes 0.785; a zero or
                            // negative result skips the bar.
                            double densid = mat.Densidade / 10000.0;
                            if (densid > 0)
                            {
                                if ((bol is WeldeTia.TkBitolaBarraChata) && isParametrica)
                                {
                                    string bitText = WeldeTia.BitolaParametrica.ConverteUnidade(barra.BitolaOuChapa, DorviNia.UserUnits.LengthUnit);
                                    WeldeTia.TkBitolaBarraChata bit = bol as WeldeTia.TkBitolaBarraChata;
                                    double dimMenor = Math.Min(bit.Alt, bit.Larg);
                                    double dimMaior = Math.Max(bit.Alt, bit.Larg);
                                    // Parametric flat bars are counted by area: unit weight is the
                                    // smaller side times density / 1000, and quantity is the
                                    // larger side / 1000 times length / 1000; for example, a 10 by
                                    // 100 bar with density 7850 and length 6000 gives 78.5 and
                                    // 0.6, a total of 47.1.
                                    densid = dimMenor * mat.Densidade / 1000.0;
                                    double compr = dimMaior / 1000.0 * barra.ComprimentoReal / 1000.0;

                                    AddBitola(bitText, barra.Material.MaterialName, compr, densid);
                                }
                                else
                                {
                                    string bitText = barra.Bitola;
                                    if (isParametrica)
                                        bitText = WeldeTia.BitolaParametrica.ConverteUnidade(bitText, DorviNia.UserUnits.LengthUnit);

                                    // For other sections, unit weight is density / 10000 times the
                                    // section area and quantity is length / 1000; for example,
                                    // area 10 and density 7850 give 7.85, and a length of 6000
                                    // gives 6, a total of 47.1.
                                    densid *= bol.Area;

                                    AddBitola(bitText, barra.Material.MaterialName, barra.ComprimentoReal / 1000.0, densid);
                                }
                            }
                           
                        }
                        else
                        {
                            if (!listaNEncMat.Contains(barra.Material.MaterialName))
                            { 
                                listaNEncMat.Add(barra.Material.MaterialName);
                            }

                        }
                    }
                    else
                    {
                        if (!listaNEnc.Contains(barra.Bitola))
                        {
                            listaNEnc.Add(barra.Bitola);
                        }
                    }


                }
                else if (tkobj is TkContourPlate)
                {
                    TkContourPlate chapa = tkobj as TkContourPlate;
                    // Plate area is divided by 1000000, and unit weight is thickness times density
                    // / 1000; for example, thickness 8, density 7850 and area 2000000 give 62.8
                    // and 2, a total of 125.6.
                    double areaM = chapa.PlateGeometry.Area(true) / 1000.0 / 1000.0;

                    // Plates take their material object from the object itself, not from the model
                    // tables as bars do.
                    TkMaterial mat = tkobj.Material.TKMaterial;
                    if (mat != null)
                    {
                        double difEsp = chapa.Espessura * mat.Densidade / 1000.0;

                        string bitText = WeldeTia.BitolaParametrica.ConverteUnidade("CH" + chapa.Espessura.ToString(), DorviNia.UserUnits.LengthUnit);
                        AddBitola(bitText, tkobj.Material.MaterialName, areaM, difEsp);
                        

                    }
                    else
                    {
                        if (!listaNEncMatDens.Contains(chapa.Material.MaterialName))
                            listaNEncMatDens.Add(chapa.Material.MaterialName);
                    }

                }
            }

            // Entries are sorted by the quoted section text followed by the quoted material, so
            // they group by section first.
            listMaterial.Sort(delegate(cLMItem i1, cLMItem i2)
            {
                string s1 = "\"" + i1.bitola + "\" \"" + i1.material + "\"";
                string s2 = "\"" + i2.bitola + "\" \"" + i2.material + "\"";

                return s1.CompareTo(s2);
            }
            );
        }
     
        /// <summary>
        /// One list entry holds section text, material name, accumulated quantity dim and weight
        /// per unit of dim.
        /// </summary>
        public class cLMItem
        {
            public string bitola;
            public string material;
            public double pesoUnit;
            public double dim;

            /// <summary>
            /// Quantity comes before unit weight in the parameter list, matching the order
            /// AddBitola passes them.
            /// </summary>
            public cLMItem(string bitola, string material, double dim, double pesoUnit)
            {

                this.bitola = bitola;
                this.material = material;
                this.dim = dim;
                this.pesoUnit = pesoUnit;
            }

            public cLMItem GetCopy()
            {
                cLMItem copia = new cLMItem(bitola, material, dim, pesoUnit);
                return copia;
            }

            public void Soma(double dimensaoAdic)
            {
                dim += dimensaoAdic;
            }

            
            /// <summary>
            /// This is the entry's weight; for example, pesoUnit 7.85 and dim 6 give 47.1.
            /// </summary>
            public double pesoTotal
            {
                get { return pesoUnit * dim; }
            }
        }
 
    }
}
