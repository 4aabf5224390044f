/*
 * Holds the settings for one bolt and its hole, and lets them be duplicated or stored. The
 * settings are the site type, cut and extra lengths, five Hole flags, hole type, slot rotation,
 * slot sizes, ThreadInMaterial and the private flags soFuro, arruelaAnterior, arruelaPosterior,
 * segundaPorca and tolerancia. GetCopy builds a new instance field by field. SaveFile and ReadFile
 * write and read the same fields in the same fixed order behind a signature string and a version
 * byte. A field added to the class must therefore go into both methods at the same position.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;


namespace TkClasses
{
    public class ParafusoConfig
    {
        #region Enums

        /// <summary>
        /// SaveFile stores this as a byte, so the member order is the stored value (Oversized 0,
        /// Slotted 1), and reordering it changes what old files mean.
        /// </summary>
        public enum BoltHoleTypeEnum
        {
            Oversized,
            Slotted
        }

        /// <summary>
        /// Stored as a byte by position: Odd 0, Even 1, Parallel 2.
        /// </summary>
        public enum BoltRotateSlotEnm
        {
            Odd,
            Even,
            Parallel
        }

        /// <summary>
        /// Stored as a byte by position: Obra 0, Fabrica 1.
        /// </summary>
        public enum BoltTypeEnum
        {
            Obra,
            Fabrica
        }

        #endregion

        #region Variáveis locais
        /// <summary>
        /// Of these private flags, only arruelaPosterior starts as true.
        /// </summary>
        private bool soFuro = false;
        private bool arruelaAnterior = false;
        private bool arruelaPosterior = true;
        private bool segundaPorca = false;
        private double tolerancia = 0;
        #endregion

        #region Propriedades

        public BoltTypeEnum BoltSiteType = BoltTypeEnum.Obra;
        public double CutLength = 100;
        public double ExtraLength = 0;
        /// <summary>
        /// GetCopy, SaveFile and ReadFile each loop over exactly indices 0 to 4, so this array
        /// needs at least five entries.
        /// </summary>
        public bool[] Hole = new bool[5];
        public BoltHoleTypeEnum HoleType = BoltHoleTypeEnum.Slotted;
        public BoltRotateSlotEnm RotateSlots = BoltRotateSlotEnm.Parallel;
        public double SlottedHoleX = 0;
        public double SlottedHoleY = 0;
        public bool ThreadInMaterial = true;

        #endregion

        #region Construtores

        public ParafusoConfig() { }

        #endregion

        #region Métodos
        
        /// <summary>
        /// Returns an independent instance carrying every private and public setting of this one.
        /// </summary>
        public ParafusoConfig GetCopy()
        {
            ParafusoConfig pc = new ParafusoConfig();
            pc.soFuro = soFuro;
            pc.arruelaAnterior = arruelaAnterior;
            pc.arruelaPosterior = arruelaPosterior;
            pc.segundaPorca = segundaPorca;
            pc.tolerancia = tolerancia;
            pc.BoltSiteType = BoltSiteType;
            pc.CutLength = CutLength;
            pc.ExtraLength = ExtraLength;
            // Copies element by element into the new instance's own five-entry array, so changing
            // Hole on the copy leaves this one untouched.
            for (int c = 0; c < 5;c++)
                pc.Hole[c] = Hole[c];
            pc.HoleType = HoleType;
            pc.RotateSlots = RotateSlots;
            pc.SlottedHoleX = SlottedHoleX;
            pc.SlottedHoleY = SlottedHoleY;
            pc.ThreadInMaterial = ThreadInMaterial;

            return pc;

        }

        #endregion

        #region Propriedades

        public double Tolerancia
        {
            get { return tolerancia; }
            set { tolerancia = value; }
        }

        public bool SoFuro
        {
            get { return soFuro; }
            set { soFuro = value; }
        }

        public bool ArruelaAnterior
        {
            get { return arruelaAnterior; }
            set { arruelaAnterior = value; }
        }

        public bool ArruelaPosterior
        {
            get { return arruelaPosterior; }
            set { arruelaPosterior = value; }
        }

        public bool SegundaPorca
        {
            get { return segundaPorca; }
            set { segundaPorca = value; }
        }

        #endregion

        #region Arquivos

        /// <summary>
        /// Grava o mapa de furação de um parafuso
        /// </summary>
        /// <param name="writer"></param>
        /// <returns></returns>
        public bool SaveFile(System.IO.BinaryWriter writer)
        {
            try
            {
                // BinaryWriter writes the string with a length prefix, which ReadString in
                // ReadFile reads back for the comparison.
                writer.Write(assinatura);

                // Version byte, always 0 here.
                writer.Write((byte)0);

                writer.Write(soFuro);
                writer.Write(arruelaAnterior);
                writer.Write(arruelaPosterior);
                writer.Write(segundaPorca);
                writer.Write(tolerancia);
                // Each enum goes out as a single byte.
                writer.Write((byte)BoltSiteType);
                writer.Write(CutLength);
                writer.Write(ExtraLength);
                for (int c = 0; c < 5; c++)
                    writer.Write(Hole[c]);
                writer.Write((byte)HoleType);
                writer.Write((byte)RotateSlots);
                writer.Write(SlottedHoleX);
                writer.Write(SlottedHoleY);
                writer.Write(ThreadInMaterial);
                return true;
            }
            catch
            {
                // Any exception during writing is swallowed and reported only as false, and part
                // of the record may already be in the stream.
                return false;
            }
        }

        /// <summary>
        /// Le o mapa de furação de um parafuso
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public bool ReadFile(System.IO.BinaryReader reader)
        {


            try
            {
                // A wrong signature returns false before any field of this object is changed.
                if (reader.ReadString() != assinatura) return false;

                // The version byte is consumed so the following reads line up with the layout
                // SaveFile wrote.
                byte versao = reader.ReadByte();

                this.soFuro = reader.ReadBoolean();
                arruelaAnterior = reader.ReadBoolean();
                arruelaPosterior = reader.ReadBoolean();
                segundaPorca = reader.ReadBoolean();
                tolerancia = reader.ReadDouble();
                // Casting a byte to an enum does not check it, so a value outside the declared
                // members is kept as is.
                BoltSiteType = (BoltTypeEnum)reader.ReadByte();
                CutLength = reader.ReadDouble();
                ExtraLength = reader.ReadDouble();
                for (int c = 0; c < 5; c++)
                    this.Hole[c] = reader.ReadBoolean();

                HoleType = (BoltHoleTypeEnum)reader.ReadByte();
                RotateSlots = (BoltRotateSlotEnm)reader.ReadByte();
                SlottedHoleX = reader.ReadDouble();
                SlottedHoleY = reader.ReadDouble();
                ThreadInMaterial = reader.ReadBoolean();
                return true;
            }
            catch
            {
                // An exception such as the end of the stream returns false, but fields already
                // read keep their new values.
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Readonly instance value written first by SaveFile and required first by ReadFile.
        /// </summary>
        readonly string assinatura = "pfconfig";

    }
}
