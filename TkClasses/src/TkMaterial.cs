/*
 * Describes a material by name, mass density and kind, and writes or reads it as a binary record
 * with an ID and a version byte. Besides the property accessors, it offers a fixed default list
 * and a default steel material.
 */
using System.Collections.Generic;

using DorviNia;
using System.IO;

namespace TkClasses
{
    public class TkMaterial : ITsLoadSave_R1
    {
        /* 
         * Um material e' uma composicao do material (que pode ser redundante), da densidade de
         * massa (medida em kg por m^3) e do tipo de material (aco, concreto etc)
         */

        public enum eTipoMaterial { Aco, Concreto, Outros };

        protected string material;
        protected double densidade;
        protected eTipoMaterial tipoMaterial;

        public TkMaterial(string material, double densidade, eTipoMaterial tipoMaterial)
        {
            this.material = material;
            this.densidade = densidade;
            this.tipoMaterial = tipoMaterial;
        }

        /// <summary>
        /// This gives an empty name, density 7850 and type Aco, the values in place before
        /// ReadFromFile fills the fields.
        /// </summary>
        public TkMaterial()
        {
            material = "";
            densidade = 7850;
            tipoMaterial = eTipoMaterial.Aco;
        }

        public string Material
        {
            get { return material; }
            set { material = value; }
        }


        public double Densidade
        {
            get { return densidade; }
            set { densidade = value; }
        }

        public eTipoMaterial TipoMaterial
        {
            get { return tipoMaterial; }
            set { tipoMaterial = value; }
        }


        /// <summary>
        /// A new list is built on each call, so changes to one returned list do not affect another;
        /// it holds six steel grades at 7850 and one concrete at 2400.
        /// </summary>
        public static List<TkMaterial> GetListDefault()
        {
            List<TkMaterial> lToReturn = new List<TkMaterial>();

            lToReturn.Add(new TkMaterial("A36", 7850, eTipoMaterial.Aco));
            lToReturn.Add(new TkMaterial("A307", 7850, eTipoMaterial.Aco));
            lToReturn.Add(new TkMaterial("A325N", 7850, eTipoMaterial.Aco));
            lToReturn.Add(new TkMaterial("A325", 7850, eTipoMaterial.Aco));
            lToReturn.Add(new TkMaterial("A490", 7850, eTipoMaterial.Aco));
            lToReturn.Add(new TkMaterial("A572-50", 7850, eTipoMaterial.Aco));

            lToReturn.Add(new TkMaterial("Concrete_Undefined", 2400, eTipoMaterial.Concreto));

            return lToReturn;
        }

        public static TkMaterial MatDefault()
        {
            return new TkMaterial("A36", 7850, eTipoMaterial.Aco);
        }


        #region ITkLoadSave

        public int GetLoadSaveID()
        {
            return 26;
        }

        public bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                // The layout is ID 26, a version byte, the name, the density, then the type as one
                // byte; ReadFromFile reads in the same order.
                writer.Write(26);
                writer.Write((byte)0); // version

                writer.Write(this.material);
                writer.Write(this.densidade);
                writer.Write((byte)this.tipoMaterial);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                // A different ID returns false before any field changes.
                if (reader.ReadInt32() != 26)
                    return false;

                int ver = reader.ReadByte();
                this.material = reader.ReadString();
                this.densidade = reader.ReadDouble();
                // The type byte is cast straight back to the enum.
                this.tipoMaterial = (eTipoMaterial)reader.ReadByte();

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

    }

}
