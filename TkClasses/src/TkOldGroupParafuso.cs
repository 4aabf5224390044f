/*
 * Reads an old bolt-group record with ID 24 and turns it into a TkBoltGroup held in BoltGroup.
 * ReadFromFile consumes the stored fields in their fixed order and rotates the stored axis plane
 * by the saved rotation choice. It converts that plane into a total angle through PlanoTrabalho,
 * then reads the fields that depend on the record's version byte. Finally it reads the base object
 * data and copies names, classification, material, assembly, mark and status onto the bolt group;
 * writing is refused.
 */
using System;
using DorviNia;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.IO;
using TkBolts;
using System.Diagnostics.CodeAnalysis;

namespace TkClasses
{
    /*
     * Somente necessario para compatibilidade com versoes que leem TkGrupoParafuso, numa versao antiga */
    class TkOldGroupParafuso : TkObject
    {
        /// <summary>
        /// BoltGroup stays null until ReadFromFile gets far enough to create it.
        /// </summary>
        public TkBoltGroup BoltGroup = null;

        /// <summary>
        /// These enums are cast from stored bytes, so the order of their members fixes the values
        /// read.
        /// </summary>
        enum eTkFormaParafuso { array, xyList };
        enum eTkParafusoRotacao { Front, Top, Back, Below};


        internal TkOldGroupParafuso(): base("", "")
        {
        }


        public override int GetLoadSaveID()
        {
            return 24;
        }
        public override bool SaveToFile(BinaryWriter writer)
        {
            /*
             * Esta classe nao deve mais salvar, foi criada apenas
             * para compatibilidade com versoes de arquivos onde TkGrupoParafuso era reconhecida
             * */
            return false;
        }

        [SuppressMessage("NDepend", "ND1003:AvoidMethodsTooBigTooComplex", Justification = "...")]
        public override bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                if (reader.ReadInt32() != 24)
                    return false;
                int version = reader.ReadByte();

                // Each read advances the stream, so every field must be consumed in the stored
                // order even when its value is not used later.
                double diam = reader.ReadDouble();
                eTkFormaParafuso Forma = (eTkFormaParafuso)reader.ReadByte();
                string CoordX = reader.ReadString();
                string CoordY = reader.ReadString();
                Point3D pRef = new Point3D(), pInitial = new Point3D();
                if (!DorviNia.LoadSave.ReadPoint3D(reader, out pRef))
                    return false;

                if (!DorviNia.LoadSave.ReadPoint3D(reader, out pInitial))
                    return false;

                Plane Eixo = new Plane();
                if (!DorviNia.LoadSave.ReadPlane(reader, out Eixo))
                    return false;
                eTkParafusoRotacao ParafusoRotacao = (eTkParafusoRotacao)reader.ReadByte();

                double CoordX0 = reader.ReadDouble();
                double CoordY0 = reader.ReadDouble();
                double ExtraX0 = reader.ReadDouble();
                double ExtraY0 = reader.ReadDouble();
                double ExtraX = reader.ReadDouble();
                double ExtraY = reader.ReadDouble();

                double angRot = reader.ReadDouble();

                int numParafs = reader.ReadInt32();
                // The count comes from the file; a negative value makes the array creation throw,
                // which the catch turns into false.
                int[] state = new int[numParafs];
                for (int i = 0; i < numParafs; i++)
                {
                    state[i] = reader.ReadInt32();
                }

                double tol = reader.ReadDouble();
                double deslocPlane = reader.ReadDouble();
                double deslocDepth = reader.ReadDouble();
                double angRotAcertaArela = 0;

                // Top leaves the angle at 0; Back, Below and Front turn the plane by 90, 180 and
                // 270 degrees about its own X axis through its origin.
                switch (ParafusoRotacao)
                {
                    case eTkParafusoRotacao.Back:
                        angRotAcertaArela = Math.PI / 2.0;
                        break;
                    case eTkParafusoRotacao.Below:
                        angRotAcertaArela = Math.PI;
                        break;
                    case eTkParafusoRotacao.Front:
                        angRotAcertaArela = Math.PI*1.5;
                        break;
                }

                Eixo.Rotate(angRotAcertaArela, Eixo.AxisX, Eixo.Origin);

                BoltGroup = new TkBoltGroup(pRef, pInitial, state);
                BoltGroup.Diam = diam;
                if (Forma == eTkFormaParafuso.array)
                    BoltGroup.Forma = TkBoltGroup.BoltFormEnum.Array;
                else
                    BoltGroup.Forma = TkBoltGroup.BoltFormEnum.XYList;
                BoltGroup.CoordX = CoordX;
                BoltGroup.CoordY = CoordY;

                PlanoTrabalho pw = new PlanoTrabalho();


                // The adjusted plane is reduced to one total rotation angle, which is then given
                // to the group's geometry together with pw.
                double angRotTotal = pw.GetAnguloRotacao(Eixo);

                BoltGroup.Geometry.SetAngRotacaoTotal(angRotTotal, pw);
                BoltGroup.Geometry.SetOffsets(CoordX0, CoordY0, ExtraX0, ExtraY0, ExtraX, ExtraY);

                BoltGroup.Config.Tolerancia = tol;
                BoltGroup.Geometry.DeslocPlane = deslocPlane;
                BoltGroup.Geometry.DeslocDepth = deslocDepth;

                // This flag is read for every version, and later fields depend on the version
                // byte; for example, version 2 reads the hole points and DltDevido but not the
                // washer, nut or hole settings.
                BoltGroup.Config.SoFuro = reader.ReadBoolean();
                if (version >= 4)
                {
                    BoltGroup.Config.ArruelaAnterior = reader.ReadBoolean();
                    BoltGroup.Config.ArruelaPosterior = reader.ReadBoolean();
                    BoltGroup.Config.SegundaPorca = reader.ReadBoolean();
                }
                if (version >= 1)
                {
                    // Hole point pairs are read only to move past them and are not kept.
                    int numFuros = reader.ReadInt32();
                    Point3D pRefFuro = new Point3D(), pOut = new Point3D();
                    
                    for (int i = 0; i < numFuros; i++)
                    {
                        if (!DorviNia.LoadSave.ReadPoint3D(reader, out pRefFuro))
                            return false;
                        if (!DorviNia.LoadSave.ReadPoint3D(reader, out pOut))
                            return false;
                    }
                }
                double DltDevido = 0;
                if (version >= 2)
                {
                    DltDevido = reader.ReadDouble();
                }
                if (version >= 3)
                {
                    BoltGroup.Config.BoltSiteType = (ParafusoConfig.BoltTypeEnum) reader.ReadByte();
                    BoltGroup.Config.CutLength = reader.ReadDouble();
                    BoltGroup.Config.ExtraLength = reader.ReadDouble();
                    // Exactly five hole flags are stored in this layout.
                    for (int j = 0; j < 5; j++)
                        BoltGroup.Config.Hole[j] = reader.ReadBoolean();
                    BoltGroup.Config.HoleType = (ParafusoConfig.BoltHoleTypeEnum)reader.ReadByte();
                    BoltGroup.Config.RotateSlots = (ParafusoConfig.BoltRotateSlotEnm) reader.ReadByte();
                    BoltGroup.Config.SlottedHoleX = reader.ReadDouble();
                    BoltGroup.Config.SlottedHoleY = reader.ReadDouble();
                    BoltGroup.Config.ThreadInMaterial = reader.ReadBoolean();
                }
               
                // The base data follows the version-dependent fields, so it can only be read after
                // them.
                if (!base.ReadFromFile(reader))
                    return false;


                // The base fields just read are copied so that the bolt group carries the identity
                // read for this object.
                BoltGroup.Nome = this.nome;
                BoltGroup.Classe = this.classe;
                BoltGroup.Identificador = this.Identificador;
                BoltGroup.Fase = this.Fase;
                BoltGroup.Material.MaterialName = this.Material.MaterialName;
                BoltGroup.Prefixo = this.Prefixo;
                BoltGroup.Assembly.AssemblyID = this.Assembly.AssemblyID;
                BoltGroup.Mark = this.Mark;

                BoltGroup.Status.Componente = this.Status.Componente;
                BoltGroup.Status.Father = this.Status.Father;


                return true;
            }
            catch
            {
                // Any read error, including a short stream, returns false, and BoltGroup may
                // already be set by then.
                return false;
            }
        }
    }
}
