using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using devDept.Graphics;
using DorviNia;
using TkWelds;

namespace TkClasses
{
    /// <summary>
    /// LadoDaSolda guarda todos os parâmetros das soldas que não são da geometria.
    /// Eles podem ser alterados pelo usuário.
    /// </summary>
    public class LadoDaSolda
    {
        /// <summary>
        /// Valor para reconhecimento do arquivo
        /// </summary>
        static readonly string assinatura = "lo23";

        /// <summary>
        /// Ângulo da solda.
        /// </summary>
        public double Angle { get; set; } = 0;
        /// <summary>
        /// Prefixo da linha de solda
        /// </summary>
        public string PrefixLine { get; set; } = "";
        /// <summary>
        /// Tamanho da solda (tamanho do catetos).
        /// Observação: Se a solda for divergente, o lado acima tem um cateto maior que o lado abaixo.
        /// </summary>
        public double Size { get; set; } = 5;
        /// <summary>
        /// Tipo da Solda
        /// </summary>
        public WeldTypes.WeldTypeEnum Type { get; set; } = WeldTypes.WeldTypeEnum.Fillet;

        /// <summary>
        /// Copia os parâmetros de outra solda.
        /// </summary>
        /// <param name="otherWeld">A outra solda</param>
        public void CopyParametrosFrom(LadoDaSolda otherWeld)
        {
            Angle = otherWeld.Angle;
            PrefixLine = otherWeld.PrefixLine;
            Size = otherWeld.Size;
            Type = otherWeld.Type;
        }

        // Construtor
        public LadoDaSolda()
        {

        }

        #region Save/Load

        /// <summary>
        /// The field order here is the file format. Load reads in the same order, so any change
        /// must be made in both methods together.
        /// </summary>
        public bool Save(BinaryWriter writer)
        {
            try
            {
                // Assinatura e Versão
                writer.Write(assinatura);   // string
                // Always writes version 0. Load reads this byte but does not branch on it, so a
                // new layout needs a new version and a matching branch in Load.
                writer.Write((byte)0);      // byte (versão)
                // Dados
                writer.Write(Angle); // double
                writer.Write(PrefixLine);   // string
                writer.Write(Size); // double
                writer.Write((byte)this.Type); // byte

                return true;
            }
            catch
            {
                // Any write error returns false. Bytes already written stay in the stream.
                return false;
            }
        }

        /// <summary>
        /// Fields are assigned as they are read. If the read fails midway, the earlier fields keep
        /// the new values and the later ones keep the old values.
        /// </summary>
        public bool Load(BinaryReader reader)
        {
            try
            {
                // Assinatura
                string ass = reader.ReadString();
                // A wrong signature returns false after only the string has been consumed, so the
                // reader is no longer at the start of this block.
                if (ass != assinatura)
                    return false;
                // Versao
                byte ver = reader.ReadByte();
                // Ler dados
                Angle = reader.ReadDouble();
                PrefixLine = reader.ReadString();
                Size = reader.ReadDouble();
                // The byte is cast without a range check. An unknown value gives an enum value
                // with no named member.
                Type = (WeldTypes.WeldTypeEnum)reader.ReadByte();

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }

    /// <summary>
    /// Readers for the older weld file layout. Each fills part of an existing TkSolda, and the
    /// order in which they are called must match the order in the file.
    /// </summary>
    internal static class OldSoldaFormatFile
    {
        #region ReadOldFormatIdentificador()

        internal static bool ReadOldFormatIdentificador(BinaryReader reader, byte versao, out TkIdentificador Identificador)
        {
            // Files before version 2 have no identifier in the stream, so nothing is read and a
            // fresh default identifier is used.
            if (versao >= 2)
            {
                Identificador = TkIdentificador.Load(reader);
                // A version 2 or later file whose identifier cannot be loaded returns false.
                return Identificador != null;
            }
            else
            {
                Identificador = new TkIdentificador();
                return true;
            }
        }

        #endregion
        #region LoadAngles()

        /// <summary>
        /// Reads two doubles, the above side first and then the below side.
        /// </summary>
        internal static bool LoadAngles(BinaryReader reader, TkSolda solda)
        {
            try
            {
                solda.Above.Angle = reader.ReadDouble();  // double
                solda.Below.Angle = reader.ReadDouble();  // double

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
        #region LoadPolygon()

        /// <summary>
        /// The out parameter is set to an empty polygon before reading, so a caller that ignores a
        /// false result still gets a non-null polygon.
        /// </summary>
        internal static bool LoadPolygon(BinaryReader reader, out WeldPolygon Polygon)
        {
            Polygon = new WeldPolygon();
            try
            {
                // The count is read without a check. A negative count skips the loop and gives an
                // empty polygon; a corrupt large count fails on a read and returns false.
                int count = reader.ReadInt32();  // int
                List<devDept.Geometry.Point3D> pPolyg = new List<devDept.Geometry.Point3D>();
                for (int i = 0; i < count; i++)
                {
                    devDept.Geometry.Point3D p = new devDept.Geometry.Point3D();
                    // A point that fails to read stops the load. The points read so far are
                    // discarded.
                    if (!LoadSave.ReadPoint3D(reader, out p))
                        return false;   // devDept.Geometry.Point3D
                    pPolyg.Add(p);
                }
                Polygon = new WeldPolygon(pPolyg);

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
        #region LoadTeklaData1()

        /// <summary>
        /// The older layout splits the imported data across two readers. This one stops after
        /// Above.Length, and LoadTeklaData2 must follow directly, starting at Below.Length.
        /// </summary>
        internal static bool LoadTeklaData1(BinaryReader reader, TkSolda solda)
        {
            try
            {
                solda.TeklaData.AroundWeld = reader.ReadBoolean();  // bool
                solda.TeklaData.ConnectAssemblies = reader.ReadBoolean();    // bool
                solda.TeklaData.Above.Contour = (TeklaWeldData.TeklaWeldSide.WeldContourEnum)reader.ReadByte(); // byte
                solda.TeklaData.Below.Contour = (TeklaWeldData.TeklaWeldSide.WeldContourEnum)reader.ReadByte(); // byte
                solda.TeklaData.Above.EffectiveThroat = reader.ReadDouble();    // double
                solda.TeklaData.Below.EffectiveThroat = reader.ReadDouble();    // double
                solda.TeklaData.ElectrodeClassification = (TeklaWeldData.WeldElectrodeClassificationEnum)reader.ReadByte();    // byte
                solda.TeklaData.ElectrodeCoefficient = reader.ReadDouble();    // double
                solda.TeklaData.ElectrodeStrength = reader.ReadDouble();    // double
                solda.TeklaData.Above.Finish = (TeklaWeldData.TeklaWeldSide.WeldFinishEnum)reader.ReadByte();    // byte
                solda.TeklaData.Below.Finish = (TeklaWeldData.TeklaWeldSide.WeldFinishEnum)reader.ReadByte();    // byte
                solda.TeklaData.Above.Length = reader.ReadDouble();    // double

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
        #region LoadTeklaData2()

        /// <summary>
        /// Continues right after LoadTeklaData1. This block mixes imported data with the weld's own
        /// side settings (prefix, size, type) and ReferenceText, all in this exact order.
        /// </summary>
        internal static bool LoadTeklaData2(BinaryReader reader, TkSolda solda)
        {
            try
            {
                solda.TeklaData.Below.Length = reader.ReadDouble();    // double
                solda.TeklaData.NDTInspection = (TeklaWeldData.WeldNDTInspectionEnum)reader.ReadByte();    // byte
                solda.TeklaData.Above.Pitch = reader.ReadDouble();    // double
                solda.TeklaData.Below.Pitch = reader.ReadDouble();    // double
                solda.Above.PrefixLine = reader.ReadString();  // String
                solda.Below.PrefixLine = reader.ReadString();  // String
                solda.TeklaData.ProcessType = (TeklaWeldData.WeldProcessTypeEnum)reader.ReadByte();    // byte
                solda.ReferenceText = reader.ReadString();  // String
                solda.TeklaData.Above.RootFace = reader.ReadDouble();    // double
                solda.TeklaData.Below.RootFace = reader.ReadDouble();    // double
                solda.TeklaData.Above.RootOpening = reader.ReadDouble();    // double
                solda.TeklaData.Below.RootOpening = reader.ReadDouble();    // double
                solda.TeklaData.ShopWeld = reader.ReadBoolean();     // bool
                solda.Above.Size = reader.ReadDouble();    // double
                solda.Below.Size = reader.ReadDouble();    // double
                solda.TeklaData.StitchWeld = reader.ReadBoolean();    // bool
                solda.Above.Type = (WeldTypes.WeldTypeEnum)reader.ReadByte();    // byte
                solda.Below.Type = (WeldTypes.WeldTypeEnum)reader.ReadByte();    // byte
                solda.TeklaData.WeldNumberPrefix = reader.ReadString();  // String

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }

    /// <summary>
    /// TeklaWeldData guarda todos os parâmetros das soldas que vem do Tekla.
    /// Ele pode ser alterado quando um lado da solda é alterado.
    /// </summary>
    public class TeklaWeldData
    {
        static readonly string assinatura = "lksr";
        /// <summary>
        /// Above and Below are copied through their own GetCopy, so the copy does not share the
        /// side objects with this instance.
        /// </summary>
        public TeklaWeldData GetCopy()
        {
            TeklaWeldData td = new TeklaWeldData()
            {
                Above = Above.GetCopy(),
                Below = Below.GetCopy(),
                Position = Position,
                AroundWeld = AroundWeld,
                ConnectAssemblies = ConnectAssemblies,
                ElectrodeClassification = ElectrodeClassification,
                ElectrodeCoefficient = ElectrodeCoefficient,
                ElectrodeStrength = ElectrodeStrength,
                NDTInspection = NDTInspection,
                ProcessType = ProcessType,
                ShopWeld = ShopWeld,
                StitchWeld = StitchWeld,
                WeldNumberPrefix = WeldNumberPrefix
            };
            return td;
        }

        /// <summary>
        /// Each side is written as a nested block with its own signature and version, placed
        /// between this header and the scalar fields.
        /// </summary>
        public bool Save(BinaryWriter writer)
        {
            try
            {
                // Assinatura e Versão
                writer.Write(assinatura); // string
                // Always writes version 0. Load ignores the value it reads back.
                writer.Write((byte)0); // byte (versão)
                // Dados
                if (!Above.Save(writer))
                    return false;
                // A failed side write returns false and leaves a partial block in the stream.
                if (!Below.Save(writer))
                    return false;
                writer.Write((byte)Position);   // byte
                writer.Write(AroundWeld);   // bool
                writer.Write(ConnectAssemblies);    // bool
                writer.Write((byte)ElectrodeClassification);  // byte
                writer.Write(ElectrodeCoefficient);  // double
                writer.Write(ElectrodeStrength);  // double
                writer.Write((byte)NDTInspection);   // byte
                writer.Write((byte)ProcessType);   // byte
                writer.Write(ShopWeld); // bool
                writer.Write(StitchWeld);   // bool
                writer.Write(WeldNumberPrefix); // string

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Must read in exactly the order Save writes. Fields read before a failure keep their new
        /// values.
        /// </summary>
        public bool Load(BinaryReader reader)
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
                if (!Above.Load(reader))
                    return false;
                if (!Below.Load(reader))
                    return false;
                // Enum bytes are cast without validation, here and below.
                Position = (WeldPositionEnum)reader.ReadByte();
                AroundWeld = reader.ReadBoolean();   // bool
                ConnectAssemblies = reader.ReadBoolean();    //bool
                ElectrodeClassification = (WeldElectrodeClassificationEnum)reader.ReadByte();  // byte
                ElectrodeCoefficient = reader.ReadDouble();  // double
                ElectrodeStrength = reader.ReadDouble();  // double
                NDTInspection = (WeldNDTInspectionEnum)reader.ReadByte();   // byte
                ProcessType = (WeldProcessTypeEnum)reader.ReadByte();   // byte
                ShopWeld = reader.ReadBoolean(); // bool
                StitchWeld = reader.ReadBoolean();   // bool
                WeldNumberPrefix = reader.ReadString(); // string

                return true;
            }
            catch
            {
                return false;
            }
        }

        // Lado Acima
        public TeklaWeldSide Above { get; set; } = new TeklaWeldSide();
        // Lado Abaixo
        public TeklaWeldSide Below { get; set; } = new TeklaWeldSide();

        /// <summary>
        /// Stored as a single byte, so member values must stay within 0 to 255 for Save and Load to
        /// round-trip.
        /// </summary>
        public enum WeldPositionEnum
        {
            WELD_UNKNOW = 0,
            WELD_POSITION_PLUS_X,
            WELD_POSITION_MINUS_X,
            WELD_POSITION_PLUS_Y,
            WELD_POSITION_MINUS_Y,
            WELD_POSITION_PLUS_Z, // Plana
            WELD_POSITION_MINUS_Z
        }

        // Posição da solda
        public WeldPositionEnum Position { get; set; } = WeldPositionEnum.WELD_POSITION_PLUS_Z;
        // Solda contorna
        public bool AroundWeld { get; set; } = false;
        // Conectar montagens
        public bool ConnectAssemblies { get; set; } = false;

        public enum WeldElectrodeClassificationEnum
        {
            WELD_ELECTRODE_CLASSIFICATION_NONE = 0,
            WELD_ELECTRODE_CLASSIFICATION_35,
            WELD_ELECTRODE_CLASSIFICATION_42,
            WELD_ELECTRODE_CLASSIFICATION_50,
            WELD_ELECTRODE_CLASSIFICATION_E60XX,
            WELD_ELECTRODE_CLASSIFICATION_E70XX,
            WELD_ELECTRODE_CLASSIFICATION_E80XX,
            WELD_ELECTRODE_CLASSIFICATION_E90XX
        }

        // Classificação do eletrodo
        public WeldElectrodeClassificationEnum ElectrodeClassification { get; set; } = WeldElectrodeClassificationEnum.WELD_ELECTRODE_CLASSIFICATION_NONE;
        // Coeficiente do eletrodo
        public double ElectrodeCoefficient { get; set; } = 0;
        // Força do eletrodo
        public double ElectrodeStrength { get; set; } = 0;

        public enum WeldNDTInspectionEnum
        {
            WELD_NDT_INSPECTION_NONE = 0,
            WELD_NDT_INSPECTION_A,
            WELD_NDT_INSPECTION_B,
            WELD_NDT_INSPECTION_C,
            WELD_NDT_INSPECTION_D,
            WELD_NDT_INSPECTION_E
        }

        // Inspeção NDT
        public WeldNDTInspectionEnum NDTInspection { get; set; } = WeldNDTInspectionEnum.WELD_NDT_INSPECTION_NONE;

        public enum WeldProcessTypeEnum
        {
            WELD_PROCESS_NONE = 0,
            WELD_PROCESS_SMAW,
            WELD_PROCESS_SAW,
            WELD_PROCESS_GMAW,
            WELD_PROCESS_FCAW,
            WELD_PROCESS_ESW,
            WELD_PROCESS_EGW
        }

        // Processo de solda
        public WeldProcessTypeEnum ProcessType { get; set; } = WeldProcessTypeEnum.WELD_PROCESS_NONE;
        // Solda de fábrica
        public bool ShopWeld { get; set; } = true;
        // Solda intermitente
        public bool StitchWeld { get; set; } = false;
        // Prefixo do numero de identificação da solda
        public string WeldNumberPrefix { get; set; } = "";

        /// <summary>
        /// Per-side data imported with the weld. It has its own signature, so it can be validated
        /// on its own when nested in TeklaWeldData.
        /// </summary>
        public class TeklaWeldSide
        {
            static readonly string assinatura = "154s";
            public TeklaWeldSide GetCopy()
            {
                TeklaWeldSide tws = new TeklaWeldSide()
                {
                    Contour = Contour,
                    EffectiveThroat = EffectiveThroat,
                    Finish = Finish,
                    Length = Length,
                    Pitch = Pitch,
                    RootFace = RootFace,
                    RootOpening = RootOpening
                };
                return tws;
            }

            public bool Save(BinaryWriter writer)
            {
                try
                {
                    // Assinatura e Versão
                    writer.Write(assinatura);   // string
                    // Always writes version 0, and Load does not use the value.
                    writer.Write((byte)0);      // byte (versão)
                    // Dados
                    writer.Write((byte)Contour);   // byte
                    writer.Write(EffectiveThroat);  // double
                    writer.Write((byte)Finish);   // byte
                    writer.Write(Length);  // double
                    writer.Write(Pitch);  // double
                    writer.Write(RootFace);  // double
                    writer.Write(RootOpening);  // double

                    return true;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Must read in the same order Save writes. Both enums are stored as one byte each.
            /// </summary>
            public bool Load(BinaryReader reader)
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
                    Contour = (WeldContourEnum)reader.ReadByte();   // byte
                    EffectiveThroat = reader.ReadDouble();  // double
                    Finish = (WeldFinishEnum)reader.ReadByte();   // byte
                    Length = reader.ReadDouble();  // double
                    Pitch = reader.ReadDouble();  // double
                    RootFace = reader.ReadDouble();  // double
                    RootOpening = reader.ReadDouble();  // double

                    return true;
                }
                catch
                {
                    return false;
                }
            }

            public enum WeldContourEnum
            {
                WELD_CONTOUR_NONE = 0,
                WELD_CONTOUR_FLUSH,
                WELD_CONTOUR_CONVEX,
                WELD_CONTOUR_CONCAVE
            }

            // Tipo de contorno
            public WeldContourEnum Contour { get; set; } = WeldContourEnum.WELD_CONTOUR_NONE;
            // Garganta efetiva
            public double EffectiveThroat { get; set; } = 0;

            public enum WeldFinishEnum
            {
                WELD_FINISH_NONE = 0,
                WELD_FINISH_GRIND,
                WELD_FINISH_MACHINE,
                WELD_FINISH_CHIP,
                WELD_FINISH_FINISHED_WELD,
                WELS_FINISH_SMOOTH_TRANSITION
            }

            // Tipo de acabamento
            public WeldFinishEnum Finish { get; set; } = WeldFinishEnum.WELD_FINISH_NONE;
            // Tamanço do cordão
            public double Length { get; set; } = 0;
            // Filete inclinado x/Pitch
            public double Pitch { get; set; } = 0;
            // Nariz
            public double RootFace { get; set; } = 0;
            // Abertura entre as peças
            public double RootOpening { get; set; } = 0;
        }
    }

    /// <summary>
    /// Configuracao padrão para Soldas
    /// </summary>
    internal static class TkSoldaDefault
    {
        /// <summary>
        /// The new weld runs along the two end points of the line. Each side gets its own new
        /// LadoDaSolda built from the current static defaults, so later changes to the defaults do
        /// not touch welds already created.
        /// </summary>
        public static TkSolda CreateSoldaDefault(int mainPart, int secPart, devDept.Eyeshot.Entities.Line line)
        {
            TkSolda solda = new TkSolda(mainPart, secPart, new devDept.Geometry.Point3D[] { line.StartPoint, line.EndPoint });
            solda.Above = new LadoDaSolda() { Type = TkSoldaDefault.TypeAbove, Size = TkSoldaDefault.SizeAbove, Angle = TkSoldaDefault.AngleAbove, PrefixLine = TkSoldaDefault.PrefixAbove };
            solda.Below = new LadoDaSolda() { Type = TkSoldaDefault.TypeBelow, Size = TkSoldaDefault.SizeBelow, Angle = TkSoldaDefault.AngleBelow, PrefixLine = TkSoldaDefault.PrefixBelow };
            solda.ReferenceText = ReferenceText;
            return solda;
        }

        /// <summary>
        /// EscolherLadoAutomaticamente is not read by the code in this class.
        /// </summary>
        public static bool EscolherLadoAutomaticamente { get; set; } = true;
        public static double SizeAbove { get; set; } = 5;
        public static double SizeBelow { get; set; } = 5;
        public static string PrefixAbove { get; set; } = "";
        public static string PrefixBelow { get; set; } = "";
        public static WeldTypes.WeldTypeEnum TypeAbove { get; set; } = WeldTypes.WeldTypeEnum.Fillet;
        public static WeldTypes.WeldTypeEnum TypeBelow { get; set; } = WeldTypes.WeldTypeEnum.Fillet;
        public static string ReferenceText { get; set; } = "";
        public static double AngleAbove { get; set; } = 0;
        public static double AngleBelow { get; set; } = 0;
    }

    /// <summary>
    /// Holds every weld of one model. It also holds the imported weld IDs that were removed, so the
    /// exported data can report them.
    /// </summary>
    public class WeldCollection
    {
        #region Variáveis da classe

        // Assinatura
        static readonly string assinatura = "hj6";

        // Conjunto de Soldas
        List<TkSolda> listSoldas = new List<TkSolda>();
        // lista de Tekla.WeldID que foram apagadas
        List<int> ListTeklaWeldsRemoved = new List<int>();

        // Modelo
        TkModel model = null;

        #endregion
        #region Construtor

        // Construtor
        public WeldCollection(TkModel model)
        {
            this.model = model;
        }

        #endregion

        #region Métodos Públicos

        public TkSolda[] AllWelds
        {
            // Returns a copy. Changing the array does not change the collection, but the welds in
            // it are the same objects.
            get { return listSoldas.ToArray(); }
        }

        /// <summary>
        /// Id das soldas removidas no último carregamento do Tekla
        /// Usado para passar o ListTeklaWeldsRemoved para o xml.
        /// Não salvar/carregar a information no binario.
        /// </summary>
        public int[] TeklaWeldsRemoved
        {
            // Returned as a copy. This list is written to and read from the binary file by Save
            // and Load.
            get { return ListTeklaWeldsRemoved.ToArray(); }
        }

        /// <summary>
        /// Adiciona as soldas a lista (caso não exista ainda) e as desenha.
        /// </summary>
        /// <param name="listSoldasToAdd">Soldas a serem desenhadas</param>
        public void Add(List<TkSolda> listSoldasToAdd)
        {
            // Only updates the list; call Draw afterwards to show the welds. A weld that matches
            // an existing one replaces it, and the new weld goes to the end of the list.
            foreach (TkSolda weld in listSoldasToAdd)
            {
                // Verifica se já existe a solda na lista. Se já existe, tira da lista e desenha de novo (ela será adicionado novamente a lista, mas existirá somente 1)
                TkSolda SoldaDaLista = WeldAlreadyExists(weld);
                if (SoldaDaLista != null)
                    listSoldas.Remove(SoldaDaLista); // Remove a que está na lista, tem que adicionar a nova no final da lista

                // Verifica se veio do TEKLA, caso tiver, remove do ListTeklaWeldsRemoved
                int weldID = weld.Identificador.TeklaID;
                // Adding a weld back with a positive imported ID removes that ID from the removed
                // list, so it is no longer reported as removed.
                if (weldID > 0 && ListTeklaWeldsRemoved.Contains(weldID))
                    ListTeklaWeldsRemoved.Remove(weldID);
            }

            listSoldas.AddRange(listSoldasToAdd);
            
        }

        /// <summary>
        /// Desenha as soldas (usado depois de chamar a void Add()
        /// </summary>
        /// <param name="listSoldasToDraw"></param>
        public void Draw(List<TkSolda> listSoldasToDraw)
        {
            // Each viewport gets its own mesh for each weld, because an entity is added to one
            // viewport's Entities.
            foreach (TkViewPort tkvp in model.ViewPorts)
            {
                List<devDept.Eyeshot.Entities.Entity> listEntities = new List<devDept.Eyeshot.Entities.Entity>();

                foreach (TkSolda weld in listSoldasToDraw)
                {
                    // Cria a entity e desenha
                    devDept.Eyeshot.Entities.Mesh meshWeld = WeldMesh.GetMeshWelds(weld, true);

                    // A weld with no mesh is kept in the collection but shows nothing on screen.
                    if (meshWeld != null)
                        listEntities.Add(meshWeld);
                }

                tkvp.Entities.AddRange(listEntities);

                tkvp.Invalidate();
            }
        }

        /// <summary>
        /// Apaga as soldas da tela.
        /// </summary>
        public void Erase(List<TkSolda> listSoldasToErase)
        {
            foreach (TkViewPort tkvp in model.ViewPorts)
            {
                // The loop runs backwards so that RemoveAt does not shift the entries still to be
                // checked.
                for (int i = tkvp.Entities.Count - 1; i > -1; i--)
                {
                    devDept.Eyeshot.Entities.Entity enSolda = tkvp.Entities[i];
                    TkSolda tkSolda;
                    // A weld entity is recognised by the weld object stored in EntityData and
                    // matched by reference, so every mesh drawn from that weld is removed.
                    if ((tkSolda = enSolda.EntityData as TkSolda) != null)
                    {
                        if (listSoldasToErase.Contains(tkSolda))
                            tkvp.Entities.RemoveAt(i);
                    }
                }

                tkvp.Invalidate();
            }
        }

        /// <summary>
        /// Atualiza soldas (deleta e redesenha)
        /// Para soldas somente.
        /// </summary>
        /// <param name="listSoldasToRedraw">A lista de soldas para atualizar</param>
        public void Redraw(List<TkSolda> listSoldasToRedraw)
        {
            // Erase must run before Draw, or the old and new meshes would both stay in the
            // viewport.
            Erase(listSoldasToRedraw);
            Draw(listSoldasToRedraw);
        }

        /// <summary>
        /// Procura a solda na lista.
        /// Se ela tiver TeklaID, procura pelo Tekla ID senão procura pela solda com o msm plano (com proximidade).
        /// </summary>
        /// <param name="solda">Solda a ser procurada</param>
        /// <returns>A solda que já existe na lista</returns>
        private TkSolda WeldAlreadyExists(TkSolda solda)
        {
            // With an imported ID, only the ID is compared and geometry is ignored.
            if (solda.Identificador.TeklaID != 0)
            {
                // Verifica somente se o TeklaID existir para todas
                return FindWeld(solda.Identificador.TeklaID);
            }
            else
            {
                // Verifica se algum plano está com a mesma origem, plano e IDPart1 (com uma tolerância de 0,1 no Ponto)
                foreach (TkSolda weld in listSoldas)
                {
                    // Main and secondary parts must match in the same order. A weld with its parts
                    // swapped is not treated as the same weld.
                    if (weld.WeldMainPart == solda.WeldMainPart &&
                        weld.WeldSecnPart == solda.WeldSecnPart)
                    {
                        // A weld with no plane never matches. The origins must be closer than 0.1,
                        // for example 0.05 apart matches and 0.1 apart does not.
                        if (solda.WeldPlane != null)
                        {
                            if (weld.WeldPlane != null &&
                            weld.WeldPlane.Origin.DistanceTo(solda.WeldPlane.Origin) < 0.1)
                                return weld;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Procura a Solda pelo ID
        /// </summary>
        /// <param name="id">ID da solda</param>
        /// <returns>Retorna a solda</returns>
        public TkSolda FindID(int id)
        {
            // Returns the first weld with the ID, or null if none matches.
            foreach (TkSolda weld in listSoldas)
            {
                if (weld.Identificador.ID == id)
                    return weld;
            }
            return null;
        }

        /// <summary>
        /// Procura pelo ID do Tekla.
        /// </summary>
        /// <param name="TeklaID">ID do tekla da solda</param>
        /// <returns>Solda com o msm ID</returns>
        public TkSolda FindWeld(int TeklaID)
        {
            // Passing 0 matches the first weld that has no imported ID.
            foreach (TkSolda weld in listSoldas)
            {
                if (weld.Identificador.TeklaID == TeklaID)
                    return weld;
            }
            return null;
        }

        /// <summary>
        /// Procura as soldas a partir de duas peças.
        /// </summary>
        /// <param name="PartID1">ID da peça 1</param>
        /// <param name="PartID2">ID da Peça 2</param>
        /// <returns></returns>
        public TkSolda[] FindWelds(int PartID1, int PartID2)
        {
            // The parts can be in either order. A weld whose two parts are both PartID1 also
            // matches.
            int[] idPeca = new int[] { PartID1, PartID2 };

            List<TkSolda> list = new List<TkSolda>();
            foreach (TkSolda weld in listSoldas)
            {
                if (idPeca.Contains(weld.WeldMainPart) && idPeca.Contains(weld.WeldSecnPart))
                    list.Add(weld);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Remove as soldas da coleção e remove a peça por completa tirando os desenhos da tela.
        /// </summary>
        /// <param name="listSoldasToRemove">Soldas a serem removidas.</param>
        public void Remove(List<TkSolda> listSoldasToRemove)
        {
            // Remove da lista
            foreach (TkSolda weld in listSoldasToRemove)
            {
                // Caso tiver teklaID, acrescentar em ListTeklaWeldsRemoved
                if (weld.Identificador.TeklaID > 0)
                {
                    // Each imported ID is recorded once, even if it is removed more than once.
                    if (!ListTeklaWeldsRemoved.Contains(weld.Identificador.TeklaID))
                        ListTeklaWeldsRemoved.Add(weld.Identificador.TeklaID);
                }
                listSoldas.Remove(weld);
            }
        }

        /// <summary>
        /// Remove as soldas da coleção a a partir da solda de duas peças PartID1 e PartID2.
        /// </summary>
        /// <param name="PartID1">Id da peça 1</param>
        /// <param name="PartID2">Id da peça 2</param>
        public void Remove(int PartID1, int PartID2)
        {
            int[] idPeca = new int[] { PartID1, PartID2 };
            // The loop runs from the end so that the unvisited indexes stay valid if weld.Remove()
            // takes the weld out of this list.
            for (int i = listSoldas.Count - 1; i > -1; i--)
            {
                TkSolda weld = listSoldas[i];
                if (idPeca.Contains(weld.WeldMainPart) && idPeca.Contains(weld.WeldSecnPart))
                    weld.Remove();
            }
        }

        /// <summary>
        /// Remove as soldas da coleção a a partir PartID.
        /// </summary>
        /// <param name="PartID">Id da peça</param>
        public void Remove(int PartID)
        {
            for (int i = listSoldas.Count - 1; i > -1; i--)
            {
                TkSolda weld = listSoldas[i];
                int[] idPeca = new int[] { weld.WeldMainPart, weld.WeldSecnPart };
                if (idPeca.Contains(PartID))
                    weld.Remove();
            }
        }

        /// <summary>
        /// Remove as soldas da coleção a partir da montagem.
        /// </summary>
        /// <param name="tka">Montagem</param>
        public void Remove(TkAssembly tka)
        {
            for (int i = listSoldas.Count - 1; i > -1; i--)
            {
                TkSolda weld = listSoldas[i];
                // Welds whose parts are not found, or are not TkPeca, give null here and never
                // match a non-null assembly.
                if (tka == FindAssembly(weld.WeldMainPart) || tka == FindAssembly(weld.WeldSecnPart))
                    weld.Remove();
            }
        }

        /// <summary>
        /// Returns null when there is no model or the ID is not a TkPeca.
        /// </summary>
        private TkAssembly FindAssembly(int PartID)
        {
            if (model == null)
                return null;

            TkObject tk = model.TkObjects.FindID(PartID);
            TkPeca tkp;
            if ((tkp = tk as TkPeca) != null)
                return tkp.Assembly.GetAssembly();
            else
                return null;
        }

        /// <summary>
        /// Retorna as soldas a partir da peça
        /// </summary>
        /// <param name="tkp">Peça selecionada</param>
        /// <returns>As Soldas da peça</returns>
        public TkSolda[] WeldsFromPart(TkPeca tkp)
        {
            List<TkSolda> listResult = new List<TkSolda>();

            if (tkp != null)
            {
                int id = tkp.Identificador.ID;

                foreach (TkSolda weld in listSoldas)
                {
                    // A weld is included if the part is either its main part or its secondary
                    // part.
                    if (weld.WeldMainPart == id || weld.WeldSecnPart == id)
                        listResult.Add(weld);
                }
            }

            return listResult.ToArray();
        }

        /// <summary>
        /// Retorna as soldas a partir da montagem
        /// </summary>
        /// <param name="tka">Montagem selecionada</param>
        /// <returns>As Soldas da montagem</returns>
        public TkSolda[] WeldsFromAssembly(TkAssembly tka)
        {
            List<TkSolda> listResult = new List<TkSolda>();
            // The list is walked from the end, so the result is in reverse list order.
            for (int i = listSoldas.Count - 1; i > -1; i--)
            {
                TkSolda weld = listSoldas[i];
                if (tka == FindAssembly(weld.WeldMainPart) || tka == FindAssembly(weld.WeldSecnPart))
                    listResult.Add(weld);
            }

            return listResult.ToArray();
        }
        
        /// <summary>
        /// Partes soldadas com a peça parâmetro.
        /// </summary>
        /// <param name="part">Peça a ser verificada.</param>
        /// <returns>Peças soldadas com a peça parâmetro.</returns>
        public TkPeca[] PartsWeldedWith(TkPeca part)
        {
            // Returns null, not an empty array, when the part or the model is missing.
            if (part == null || model == null)
                return null;

            List<TkPeca> listResult = new List<TkPeca>();

            // Id da peça parâmetro
            int idPart = part.Identificador.ID;

            // Percorrer as soldas
            foreach (TkSolda weld in listSoldas)
            {
                // IDs of 0 or below are skipped, so a weld with a non-positive other-part ID adds
                // nothing. A part welded to the same neighbour twice appears twice in the result.
                int idOtherPart = 0;
                // A peça parâmetro é a peça principal da solda
                if (weld.WeldMainPart == idPart)
                    idOtherPart = weld.WeldSecnPart;
                // A peça parâmetro é a secundária da solda
                else if (weld.WeldSecnPart == idPart)
                    idOtherPart = weld.WeldMainPart;

                // Encontrou a peça soldada com a peça Parâmetro (idPart)
                if (idOtherPart > 0)
                {
                    // Buscar a peça
                    TkObject tk = model.TkObjects.FindID(idOtherPart);
                    TkPeca tkpOther;

                    // A peça foi encontrada.
                    if (tk != null && (tkpOther = tk as TkPeca) != null)
                        listResult.Add(tkpOther);
                }
            }

            return listResult.ToArray();
        }

        #endregion
        #region Métodos Públicos para Arquivo

        /// <summary>
        /// Salvar lista no Arquivo
        /// </summary>
        /// <param name="writer">Arquivo</param>
        /// <returns>Arquivo salvo com sucesso</returns>
        public bool Save(BinaryWriter writer)
        {
            try
            {
                // Assinatura e Versão
                writer.Write(assinatura);   // string
                // Version 1 adds the removed imported-ID list after the welds. Load reads that
                // list only when the version is 1 or above.
                writer.Write((byte)1);   // byte (versão) 1 --> TeklaID (versão)
                // Soldas
                writer.Write(listSoldas.Count); // int
                foreach (TkSolda weld in listSoldas)
                {
                    // A weld that fails to save stops the write, and the removed-ID list is not
                    // written.
                    if (!weld.SaveToFile(writer))
                        return false;
                }

                // Informações para Súcata automática fiquem corretas (TeklaID)
                writer.Write(ListTeklaWeldsRemoved.Count); // int
                foreach (int id in ListTeklaWeldsRemoved)
                    writer.Write(id);   // int

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Carregar lista no Arquivo
        /// </summary>
        /// <param name="reader">Arquivo</param>
        /// <returns>Arquivo foi carregado com sucesso</returns>
        public bool Load(BinaryReader reader)
        {
            try
            {
                // Assinatura
                string ass = reader.ReadString();
                // A wrong signature returns false before the list is cleared, so the current welds
                // stay.
                if (ass != assinatura)
                    return false;
                // Versao
                byte ver = reader.ReadByte();
                // Ler soldas
                listSoldas.Clear();
                int nWelds = reader.ReadInt32();   // int
                for (int i = 0; i < nWelds; i++)
                {
                    // Placeholder weld; ReadFromFile fills in all its data.
                    TkSolda weld = new TkSolda(0, 0, (devDept.Geometry.Plane)null);
                    if (!weld.ReadFromFile(reader))
                        return false;
                         
                    listSoldas.Add(weld);
                }

                // Carregar os ID do tekla
                if (ver >= 1)
                {
                    ListTeklaWeldsRemoved.Clear();
                    nWelds = reader.ReadInt32();   // int
                    for (int i = 0; i < nWelds; i++)
                        ListTeklaWeldsRemoved.Add(reader.ReadInt32());

                }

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
