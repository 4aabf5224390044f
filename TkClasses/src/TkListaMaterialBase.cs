/*
 * Builds a bill of materials as a list of rows, each holding one object that stands for all
 * objects with the same mark, plus a count. The constructor stores the warning flag and then calls
 * the virtual CalculaLista, which fills listMat. The base CalculaLista throws, so only subclasses
 * that override it can be constructed. Subclasses merge repeats through FindItem. Each row then
 * gives its column text: for an assembly, Profile and Dimension come from the main part found by
 * ID in the model, while Name and Peso read the assembly itself.
 */
using devDept.Eyeshot.Entities;
using System;
using System.Collections.Generic;
using WeldeTia;
using DorviNia;

namespace TkClasses
{
    public class TkListaMaterialBase
    {
        /// <summary>
        /// Subclasses read this to decide whether to warn about objects that have no mark. It is
        /// assigned before CalculaLista runs, so the override sees the caller's value and not just
        /// the initializer's true.
        /// </summary>
        protected bool AvisaPecaSemMarca = true;
        public List<ItemLista> listMat = new List<ItemLista>();

        public TkListaMaterialBase(List<TkObject> list,bool AvisaPecaSemMarca=true)
        {
            this.AvisaPecaSemMarca = AvisaPecaSemMarca;
            // This is a virtual call from the base constructor, so the override runs before any
            // derived constructor body has executed.
            CalculaLista(list);
        }
        
        protected virtual void CalculaLista(List<TkObject> list)
        {
           //virtual, not to be used
            throw new Exception("Missing implementation");         
        }

        /// <summary>
        /// Linear search with exact string equality that returns the first row whose mark matches,
        /// or null when none does. Because each object added to the list triggers one search,
        /// building the list takes time quadratic in the number of distinct marks.
        /// </summary>
        protected  ItemLista FindItem(string mark)
        {
            foreach (ItemLista item in listMat)
            {
                if (item.Mark == mark)
                    return item;
            }
            //não encontrou
            return null;
        }

        /// <summary>
        /// One output row: tkObj stands for every merged object with the same mark, and quant
        /// counts how many were merged.
        /// </summary>
        public class ItemLista
        {
            public TkObject tkObj;
            public int quant;

            /// <summary>
            /// The count starts at 1 because the object passed in is itself the first occurrence;
            /// later duplicates go through AddQuant.
            /// </summary>
            public ItemLista(TkObject tk)
            {
                tkObj = tk;
                quant = 1;
            }

            public void AddQuant()
            {
                quant++;
            }

            public enum CampoEnum { Mark, Name, Profile, Material, Quantity, Weight, Dimension };

            /// <summary>
            /// Maps a column to its display text. Weight uses format "N2" (two decimals with
            /// culture group separators), so 1234.5 shows as "1,234.50" under en-US. Any value
            /// without a case returns an empty string.
            /// </summary>
            public string GetCampo(CampoEnum campo)
            {
                switch (campo)
                {
                    case CampoEnum.Mark:
                        return this.Mark;
                    case CampoEnum.Material:
                        return this.Material;
                    case CampoEnum.Name:
                        return this.Name;
                    case CampoEnum.Profile:
                        return this.Profile;
                    case CampoEnum.Quantity:
                        return this.quant.ToString();
                    case CampoEnum.Weight:
                        return this.Peso.ToString("N2");
                    case CampoEnum.Dimension:
                        return this.Dimension;                    
                    default:
                        return "";
                }
            }

            #region Propriedades para cada coluna
            /// <summary>
            /// Bars give their real length rounded to a whole number. Contour plates give the two
            /// rounded GrossArea values with the larger first, so x=250.4 and y=1200.6 give
            /// "1201x250". Every other object gives an empty string.
            /// </summary>
            public string Dimension
            {
                get
                {
                    TkPeca peca = null;
                    if (tkObj is TkAssembly)
                    {
                        TkAssembly ttAssembly = tkObj as TkAssembly;
                        // The main part is resolved by ID in the model; if the result is not a
                        // TkPeca, peca stays null and the property falls through to the empty
                        // string.
                        TkObject objPeca = ttAssembly.Model.TkObjects.FindID(ttAssembly.MainPartID);
                        if (objPeca is TkPeca)
                            peca = objPeca as TkPeca;
                    }
                    else
                    {
                        if (tkObj is TkPeca)
                            peca = tkObj as TkPeca;
                    }

                    if (peca != null)
                    {
                        if (peca is TkBarra)
                        {
                            TkBarra barra = peca as TkBarra;
                            return Math.Round(barra.ComprimentoReal, 0).ToString();
                        }
                        else
                        if (peca is TkContourPlate)
                        {
                            TkContourPlate chapa = peca as TkContourPlate;
                            double x, y;
                            chapa.PlateGeometry.GrossArea(out x, out y);
                            double xx = Math.Round(x, 0);
                            double yy = Math.Round(y, 0);
                            // Ordering by size makes the text independent of which output holds
                            // the longer side.
                            if (xx > yy)
                                return xx.ToString() + "x" + yy.ToString();
                            else
                                return yy.ToString() + "x" + xx.ToString();
                        }
                    }
                    return "";
                }
            }

            public string Mark
            {
                get
                {
                    return tkObj.Mark;
                }
            }
            public string Material
            {
                get
                {
                    return tkObj.Material.MaterialName;
                }
            }
            /// <summary>
            /// Resolves the part the same way as Dimension. A profile name found in the current
            /// model's catalog is returned unchanged. Any other name is converted by
            /// BitolaParametrica.ConverteUnidade into the user's length unit. When no part
            /// resolves, the result is "ERRO".
            /// </summary>
            public string Profile
            {
                get
                {
                    TkPeca peca = null;
                    if (tkObj is TkAssembly)
                    {
                        TkAssembly ttAssembly = tkObj as TkAssembly;
                        TkObject objPeca =ttAssembly.Model.TkObjects.FindID( ttAssembly.MainPartID);                        
                        if (objPeca is TkPeca)
                            peca = objPeca as TkPeca;
                    }else
                    {
                        if (tkObj is TkPeca)
                            peca = tkObj as TkPeca;
                    }                                          

                    if (peca != null)
                    {
                        if (TkModel.Current.Tabelas.PertenceCatalogo(peca.Bitola))
                            return peca.Bitola;
                        else
                            return BitolaParametrica.ConverteUnidade(peca.Bitola, UserUnits.LengthUnit);
                    }
                    else
                        return "ERRO";
                }
            }
            public string Name
            {
                get
                {                   
                    if (tkObj is TkAssembly)
                    {
                        TkAssembly myAssembly = tkObj as TkAssembly;
                        return myAssembly.Nome;                       
                    }
                    else
                    {
                        return tkObj.Nome;
                    }                    
                }
            }
            /// <summary>
            /// Returns the row total, not a unit weight: a bar with Peso 12.5 and quant 4 gives 50.
            /// An assembly uses its own Peso, not its main part's. Objects that are none of the
            /// three types give 0.
            /// </summary>
            public double Peso
            {
                get
                {
                    if (tkObj is TkBarra)
                    {
                        TkBarra barra = tkObj as TkBarra;
                        return barra.Peso * quant;
                    }
                    else
                        if (tkObj is TkContourPlate)
                    {
                        TkContourPlate chapa = tkObj as TkContourPlate;
                        return chapa.Peso * quant;
                    }
                    else if (tkObj is TkAssembly)
                    {
                        TkAssembly ttAssembly = tkObj as TkAssembly;
                        return ttAssembly.Peso * quant;
                    }
                    return 0;

                }
            }
                        
            #endregion
        }

      
    }

   

   
}
