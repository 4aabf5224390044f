/*
 * Imports a structural model from an .s2k text file into a TkModel. The constructor asks for the
 * file, then LeS2K reads every line and routes it, by the most recent "TABLE:" header, to one
 * block handler. The handlers share state through the instance: the unit factors set by the
 * program control row scale every later coordinate and area, joints fill listJoints, frames look
 * up their end joints there and fill listBarras, and section and local-axis rows then change those
 * bars. Rows are handled in file order, so a table that refers to another must come after it; rows
 * that refer to something not yet read are skipped, some with a warning. Untested versions and
 * missing headers are queued in cWarnings and shown at the end.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections.Generic;

using System.Windows.Forms;

using DorviNia;
using TkLanguages;

using devDept.Geometry;
using TsDraft;
using WeldeTia;

namespace TkClasses
{
    public class S2KRead
    {
        /// <summary>
        /// Target model: new materials and sections are added to its tables, and the default
        /// section and material are looked up there.
        /// </summary>
        TkModel model;
        /// <summary>
        /// Joint name to coordinates already multiplied by CmFactor; filled by the joint table and
        /// read when frames are built. Unlike the other maps it stays filled after the import.
        /// </summary>
        public Dictionary<string, Point3D> listJoints = null;
        /// <summary>
        /// Frame name to the bar created for it; section and local-axis rows find their bar here.
        /// Cleared when LeS2K finishes, so FindBarra only finds bars during the import.
        /// </summary>
        public Dictionary<string, TkBarraViga> listBarras = null;
        /// <summary>
        /// Section name to double-angle section, filled by CreateBitolaDoubleAngle while sections
        /// are read; a frame assigned one of these names is rebuilt as a twin bar. Cleared after
        /// the import.
        /// </summary>
        Dictionary<string, TkBitolaL> listBitCantDupla = null;
        /// <summary>
        /// Section and material given to every new bar; both must already exist in the model tables
        /// or the import stops before any line is handled.
        /// </summary>
        TkBitola defaultBit = null;
        TkMaterial defaultMat = null;

        string fname = null;
        /// <summary>
        /// Set when the dialog is cancelled or the units are not recognized; once set, no further
        /// data rows are handled.
        /// </summary>
        bool erro = false;
        /// <summary>
        /// The Version= token is compared exactly against these; any other value only adds a
        /// warning and the import goes on.
        /// </summary>
        string[] VersoesTestadas = { "14.2.2", "19.2.0", "19.2.1" };
        /// <summary>
        /// Both factors stay 1 until the program control row is read. KgfFactor converts the file's
        /// force unit to kgf, and CmFactor ends up as millimetres per file length unit (see
        /// ControlBloco).
        /// </summary>
        double KgfFactor = 1;
        double CmFactor = 1;

        /// <summary>
        /// Which table the current line belongs to; Nenhum means rows are ignored, either before
        /// the first header or under an unrecognized one.
        /// </summary>
        enum tipoBloco { Nenhum, ProgControl, JointCoord, Materiais, Perfis, FrameJoints, FramePerfis, FrameEixos}
        /// <summary>
        /// Pairs a header text with its table type; lido records that the header was seen, so the
        /// missing ones can be warned about at the end.
        /// </summary>
        class cBloco
        {
            public string blocoString;
            public tipoBloco tipo;
            public bool lido = false;

            public cBloco(string blocoString, tipoBloco tipo)
            {
                this.blocoString = blocoString;
                this.tipo = tipo;
            }
        }
        List<cBloco> listBlocos = new List<cBloco>();

        /// <summary>
        /// All the work happens on construction: if the user picks a file it is imported and every
        /// view is redrawn; on cancel only Erro is set and the model is untouched.
        /// </summary>
        public S2KRead(TkModel model)
        {
            this.model = model;
            DefineBlocos();

            var openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Title = "S2K File";
            openFileDialog1.Filter = "s2k files (*.s2k)|*.s2k";
            openFileDialog1.FilterIndex = 2;
            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                fname = openFileDialog1.FileName;
                LeS2K(fname);
                TsDraw.RedrawAllViews(model);
            }
            else { erro = true; }
        }

        public bool Erro
        {
            get { return erro; }
        }

        /// <summary>
        /// Each TABLE: line is matched with Contains against these texts in this list order, and
        /// the first hit wins.
        /// </summary>
        private void DefineBlocos()
        {
            listBlocos.Add(new cBloco("PROGRAM CONTROL", tipoBloco.ProgControl));
            listBlocos.Add(new cBloco("JOINT COORDINATES", tipoBloco.JointCoord));
            listBlocos.Add(new cBloco("MATERIAL PROPERTIES 01 - GENERAL", tipoBloco.Materiais));
            listBlocos.Add(new cBloco("FRAME SECTION PROPERTIES 01 - GENERAL", tipoBloco.Perfis));
            listBlocos.Add(new cBloco("CONNECTIVITY - FRAME", tipoBloco.FrameJoints));
            listBlocos.Add(new cBloco("FRAME LOCAL AXES ASSIGNMENTS 1 - TYPICAL", tipoBloco.FrameEixos));
            listBlocos.Add(new cBloco("FRAME SECTION ASSIGNMENTS", tipoBloco.FramePerfis));
        }

        /// <summary>
        /// Returns null for an unknown joint name instead of throwing.
        /// </summary>
        private Point3D GetCoordjoint(string joint)
        {
            Point3D p3d;

            if (listJoints.TryGetValue(joint, out p3d))
                return p3d;
            else
                return null;
        }
        /// <summary>
        /// Returns null when no bar exists for that frame name, for example because its joints were
        /// missing when the frame row was read.
        /// </summary>
        public TkBarraViga FindBarra(string barra)
        {
            TkBarraViga barraResult = null;

            if (listBarras.TryGetValue(barra, out barraResult))
                return barraResult;
            else
                return null;
        }

        /// <summary>
        /// With CmFactor in mm per file unit, these give area in cm² (CmFactor²/100), inertia in
        /// mm⁴, moment in kgf·mm and stress in kgf/mm². Example with metres: CmFactor = 1000, so
        /// 0.01 m² × 1000² / 100 = 100 cm².
        /// </summary>
        private double AreaFactor { get { return CmFactor * CmFactor / 100.0; } }
        private double InerciaFactor { get { return CmFactor * CmFactor * CmFactor * CmFactor; } }
        private double MomentFactor { get { return KgfFactor * CmFactor; } }
        private double TensaoFactor { get { return KgfFactor / CmFactor / CmFactor; } }

        /// <summary>
        /// Loads the whole file into lines and resolves the default section and material named by
        /// TkBarraViga.default_viga. On either failure it shows a message and returns false, and
        /// the caller reads nothing.
        /// </summary>
        private bool IsEverythingOK(out string[] lines, out TkBitola defaultBit, out TkMaterial defaultMat)
        {
            defaultBit = null;
            defaultMat = null;

            // Abre arquivo e joga os dados em 'lines'
            if (!S2KFileUtil.ReadS2kFile(fname, out lines))
            {
                TsShowDialog.Message(cLanguage.GetString("s2kErrFileOpen") + fname);
                return false;
            }

            // Checa se a bitola e material padrão necessários estão disponíveis, se não, aborta.
            defaultBit = model.Tabelas.FindBitola(TkBarraViga.default_viga.Bitola);
            defaultMat = model.Tabelas.FindMaterial(TkBarraViga.default_viga.NomeMaterial);

            if (defaultBit == null || defaultMat == null)
            {
                TsShowDialog.Message(cLanguage.GetString("s2kErrorBitMat"));
                return false;
            }

            return true;
        }
        /// <summary>
        /// Single pass over the lines: a TABLE: line switches the current block and is not handled
        /// itself, and every other line goes to the current block's handler unless erro is set. The
        /// header check, the warnings and the progress bar are still finished afterwards when erro
        /// stopped the rows.
        /// </summary>
        private void LeS2K(string fname)
        {
            string[] lines;
            if (!IsEverythingOK(out lines, out defaultBit, out defaultMat))
                return; // aborta se algo for inválido...

            listJoints = new Dictionary<string, Point3D>();
            listBarras = new Dictionary<string, TkBarraViga>();
            listBitCantDupla = new Dictionary<string, TkBitolaL>();

            tipoBloco Bloco = tipoBloco.Nenhum;

            // agora vasculha as linhas atrás do que importar:
            DorviNia.TkProgressBar.Start(cLanguage.GetString("s2kReading"), false);
            foreach (var line in lines)
            {
                if (!LineContainsNewBloco(line, ref Bloco) && !erro)
                    ProcessLine(Bloco, line);
            }
            CheckAllBlocosEncontrados();
            cWarnings.ShowWarnings(false);
            TkProgressBar.Close();

            // Only the frame and double-angle maps are emptied; listJoints stays available to
            // callers.
            listBarras.Clear();
            listBitCantDupla.Clear();
        }

        /// <summary>
        /// Nenhum falls to default, so rows of unrecognized tables are dropped.
        /// </summary>
        private void ProcessLine(tipoBloco Bloco, string line)
        {
            switch (Bloco)
            {
                case tipoBloco.ProgControl:
                    ControlBloco(line);
                    break;
                case tipoBloco.Materiais:
                    MaterialBloco(line);
                    break;
                case tipoBloco.Perfis:
                    PerfisBloco(line, listBitCantDupla);
                    break;
                case tipoBloco.JointCoord:
                    JointBloco(line);
                    break;
                case tipoBloco.FrameJoints:
                    FrameJointsBloco(line, defaultBit, defaultMat);
                    break;
                case tipoBloco.FramePerfis:
                    FramePerfisBloco(line, listBitCantDupla);
                    break;
                case tipoBloco.FrameEixos:
                    FrameLocalEixos(line);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Every line containing TABLE: resets the block, so an unknown table switches off the
        /// previous handler rather than letting its rows run under it.
        /// </summary>
        private bool LineContainsNewBloco(string line, ref tipoBloco Bloco)
        {
            if (line.Contains("TABLE:")) // Pesquisa ínicio de bloco:
            {
                Bloco = PesquisaInicioBloco(line);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Marks the matched header as seen. Returns Nenhum when the line contains no known header
        /// text.
        /// </summary>
        private tipoBloco PesquisaInicioBloco(string linha)
        {
            foreach (cBloco b in listBlocos)
            {
                if (linha.Contains(b.blocoString))
                {
                    b.lido = true;
                    return b.tipo;
                }
            }
            return tipoBloco.Nenhum;
        }

        /// <summary>
        /// Only the row containing CurrUnits is used. After the lookups CmFactor is cm per unit;
        /// multiplying it by 10 turns it into mm per unit, so m gives 100 × 10 = 1000 and mm gives
        /// 0.1 × 10 = 1.
        /// </summary>
        private void ControlBloco(string line)
        {
            if (line.Contains("CurrUnits"))
            {
                CheckS2kVersion(line);
                string unidForca, unidCompr;
                GetUnidades(line, out unidForca, out unidCompr);
                CalcFatorConversaoForca(unidForca);
                CalcFatorConversaoCompr(unidCompr);
                // Zero means the unit name matched nothing in the tables. Erro is set after the
                // message and no further data rows are processed.
                if (KgfFactor == 0 || CmFactor == 0)
                {
                    TsShowDialog.Message("Unidades " + unidForca + " e/ou " + unidCompr + " são inválidas!");
                    TkProgressBar.Close();
                    erro = true;
                }
                else
                    CmFactor = CmFactor * 10.0;
            }
        }
        private void CheckS2kVersion(string line)
        {
            string version = StringUtil.GetParamToken("Version=", line);

            if (!VersoesTestadas.Contains(version))
            {
                cWarnings.Add(new cWarning(cLanguage.GetString("s2kErrorNotTested") + version));
            }
        }
        /// <summary>
        /// Commas in the CurrUnits value become spaces, and the first two tokens are taken as force
        /// and length unit; a value of KN,m gives KN and m.
        /// </summary>
        private void GetUnidades(string line, out string unidForca, out string unidCompr)
        {
            string j = StringUtil.GetParamToken("CurrUnits=", line);
            j = j.Replace(',', ' ');
            unidForca = StringUtil.GetToken(ref j);
            unidCompr = StringUtil.GetToken(ref j);
        }
        /// <summary>
        /// The match is exact and case-sensitive; an unknown name leaves KgfFactor at 0, which
        /// ControlBloco treats as an error. Values are kgf per unit, so 1 N = 0.101972 kgf and 1 KN
        /// = 101.972 kgf.
        /// </summary>
        private void CalcFatorConversaoForca(string unidForca)
        {
            string[] nomes = new string[] { "Kgf", "Tonf", "N", "KN" };
            double[] conv = new double[] { 1, 1000.0, 0.101972, 101.972 };

            KgfFactor = 0;
            for (int i = 0; i < nomes.Length; i++)
            {
                if (nomes[i] == unidForca)
                    KgfFactor = conv[i];
            }
        }
        /// <summary>
        /// Same scheme for length, in cm per unit; 0 means the name was not found.
        /// </summary>
        private void CalcFatorConversaoCompr(string unidCompr)
        {
            string[] nomes = new string[] { "cm", "m", "mm" };
            double[] conv = new double[] { 1, 100.0, 0.1 };

            CmFactor = 0;
            for (int i = 0; i < conv.Length; i++)
            {
                if (nomes[i] == unidCompr)
                    CmFactor = conv[i];
            }
        }

        /// <summary>
        /// Only materials not yet in the table are created; an existing material with the same name
        /// is kept as it is, whatever type the file gives.
        /// </summary>
        private void MaterialBloco(string line)
        {
            if (line.Contains("Material="))
            {
                string mat, tipo;
                ExtractMaterialNomeETipo(line, out mat, out tipo);

                if (model.Tabelas.FindMaterial(mat) == null)
                    CriaNovoMat(mat, tipo); // cria um novo material cfe o tipo:
            }
        }

        private void ExtractMaterialNomeETipo(string line, out string mat, out string tipo)
        {
            mat = StringUtil.GetParamToken("Material=", line);
            tipo = StringUtil.GetParamToken("Type=", line);
        }

        /// <summary>
        /// Density, used for self weight, follows the type: 7850 for Steel, 2500 for Concrete and 0
        /// for anything else. The type maps the same way to Aco, Concreto or Outros.
        /// </summary>
        private void CriaNovoMat(string mat, string tipo)
        {
            TkMaterial.eTipoMaterial tipoAco = QualTipo(tipo);
            double densidade = QualDensidade(tipo); // para peso próprio!

            TkMaterial material = new TkMaterial(mat, densidade, tipoAco);
            model.Tabelas.TabelaMateriais.Add(material);
        }

        private TkMaterial.eTipoMaterial QualTipo(string tipo)
        {
            TkMaterial.eTipoMaterial material;
            if (tipo == "Steel") material = TkMaterial.eTipoMaterial.Aco;
            else if (tipo == "Concrete") material = TkMaterial.eTipoMaterial.Concreto;
            else material = TkMaterial.eTipoMaterial.Outros;
            return material;
        }
        private double QualDensidade(string tipo)
        {
            double densidade;
            if (tipo == "Steel") densidade = 7850;
            else if (tipo == "Concrete") densidade = 2500;
            else densidade = 0;
            return densidade;
        }

        /// <summary>
        /// A section is created only if its material is already in the table, so the material table
        /// must come first in the file. Auto Select rows and names already in the section table are
        /// skipped without a warning.
        /// </summary>
        private void PerfisBloco(string line, Dictionary<string, TkBitolaL> listBitCantDupla)
        {
            if (line.Contains("SectionName"))
            {
                string bit;
                string shape;
                string mat;
                double area;
                ExtractPerfisInfo(line, out bit, out shape, out mat, out area);

                if (shape == "Auto Select")
                    return;

                if (MaterialExiste(mat) && IsANewBitola(bit))
                    CreateBitola(line, shape, bit, area);
            }
        }
        private void ExtractPerfisInfo(string line, out string bit, out string shape, out string mat, out double area)
        {
            bit = StringUtil.GetParamToken("SectionName=", line);
            shape = StringUtil.GetParamToken("Shape=", line);
            mat = StringUtil.GetParamToken("Material=", line);
            // Area is converted to cm² here; the other dimensions are left to the creator, which
            // receives CmFactor.
            area = StringUtil.GetParamNumber("Area=", line) * AreaFactor;
        }

        private bool MaterialExiste(string mat)
        {
            TkMaterial m = model.Tabelas.FindMaterial(mat);
            return m != null;
        }
        private bool IsANewBitola(string bit)
        {
            TkBitola b = model.Tabelas.FindBitola(bit);
            return b == null;
        }
        private void CreateBitola(string line, string shape, string bit, double area)
        {
            TkBitola novaBit = null;

            // The first creator whose IsTheShape accepts the shape builds the section, so the
            // order of this array decides which one is used. The double-angle creator fills
            // listBitCantDupla, which later drives the twin bar replacement.
            ICreateBitola[] ArrBit = { new CreateBitolaDoubleAngle(listBitCantDupla),
                                       new CreateBitolaIW(),
                                       new CreateBitolaBoxTube(),
                                       new CreateBitolaAngle(),
                                       new CreateBitolaCircle(),
                                       new CreateBitolaPipe(),
                                       new CreateBitolaPerfilU()};

            foreach (var item in ArrBit)
            {
                if (item.IsTheShape(shape))
                {
                    novaBit = item.CreateTkBitola(bit, line, CmFactor, area);
                    break;
                }
            }

            // A shape that no creator accepts is reported as a warning and no section is added.
            if (novaBit != null)
                model.Tabelas.TabelaPerfis.Add(novaBit);
            else
                cWarnings.Add(new cWarning("Importação s2K", "Perfil não implementado", "Shape :" + shape, bit));
        }

        /// <summary>
        /// Coordinates are scaled to mm with CmFactor, and XorR is read as X. A repeated joint name
        /// makes Dictionary.Add throw.
        /// </summary>
        private void JointBloco(string line)
        {
            if(line.Contains("Joint="))
            { 
                // StringUtil.ParametrosNaoEncontrados is set to zero before this row's reads.
                StringUtil.ParametrosNaoEncontrados = 0;
                string j = StringUtil.GetParamToken("Joint=", line);
                double x = StringUtil.GetParamNumber("XorR=", line) * CmFactor;
                double y = StringUtil.GetParamNumber("Y=", line) * CmFactor;
                double z = StringUtil.GetParamNumber("Z=", line) * CmFactor;

                listJoints.Add(j, new Point3D(x, y, z));
            }
        }
        /// <summary>
        /// A bar is built only when both end joints are already known. It starts with the default
        /// section and material and class 3, which becomes 2 when IsColuna reports a column. It is
        /// inserted before being indexed, so a repeated frame name throws at Add after the insert.
        /// </summary>
        private void FrameJointsBloco(string line, TkBitola defaultBit, TkMaterial defaultMat)
        {
            if(line.Contains("Frame="))
            {
                string numBarra;
                Point3D coord_i, coord_j;
                if (ExtractDadosBarra(line, out numBarra, out coord_i, out coord_j))
                {
                    TkBarraViga b = new TkBarraViga(numBarra, coord_i, coord_j, defaultBit, defaultMat, "3");
                    // Caso seja uma coluna:
                    if (b.IsColuna()) b.Classe = "2";
                    // Salva na lista
                    b.Insert();
                    listBarras.Add(numBarra, b);
                }
            }
        }

        /// <summary>
        /// Both joint lookups must succeed; otherwise a warning naming the frame and both joints is
        /// queued and the caller skips the row.
        /// </summary>
        private bool ExtractDadosBarra(string line, out string NumBr, out Point3D coord_i, out Point3D coord_j)
        {
            coord_i = null;
            coord_j = null;
            NumBr = StringUtil.GetParamToken("Frame=", line);
            string joint_i = StringUtil.GetParamToken("JointI=", line);
            string joint_j = StringUtil.GetParamToken("JointJ=", line);

            if (listJoints.TryGetValue(joint_i, out coord_i) && listJoints.TryGetValue(joint_j, out coord_j))
                return true;
            else
            {
                cWarnings.Add(new cWarning(cLanguage.GetString("s2kImporting"), cLanguage.GetString("s2kErrorImpBarra") + " " + NumBr, 
                                         cLanguage.GetString("s2kJointsNotFound") + joint_i + " " + joint_j), 404);
                return false;
            }
        }
        /// <summary>
        /// A section name found in listBitCantDupla replaces the bar: the original is removed and
        /// erased, and a twin bar with the default twin settings is inserted between the same two
        /// points. Any other name is only assigned to the bar. A row whose frame has no bar gives a
        /// warning.
        /// </summary>
        private void FramePerfisBloco(string line, Dictionary<string, TkBitolaL> listBitCantDupla)
        {
            if(line.Contains("Frame="))
            {
                string numBarra = StringUtil.GetParamToken("Frame=", line);
                string nomeBit = StringUtil.GetParamToken("AnalSect=", line);
                TkBarraViga bb = FindBarra(numBarra);
                if (bb != null)
                {
                    TkBitolaL bitCantDupla = null;

                    if (listBitCantDupla.TryGetValue(nomeBit, out bitCantDupla))
                    {
                        bb.RemoveAndErase();// remove barra orig
                        // Coloca uma barra twin, mesmas coords
                        TkBarraTwin bb2 = new TkBarraTwin(TkBarraViga.default_twin.TipoTwin,
                                                    bitCantDupla.Bitola,
                                                    bb.Geometry.StartPoint,
                                                    bb.Geometry.EndPoint,
                                                    TkBarraViga.default_twin.DistanciaTwin,
                                                    TkBarraViga.default_twin.Position);
                        bb2.Insert();
                    }
                    else bb.Bitola = nomeBit;
                }
                else
                    cWarnings.Add(new cWarning(cLanguage.GetString("s2kImporting"), cLanguage.GetString("s2kBitSemBarra"), "Num. " + numBarra));
            }
        }
        /// <summary>
        /// Angle= is stored as read, with no unit scaling; rows for unknown frames are ignored
        /// without a warning.
        /// </summary>
        private void FrameLocalEixos(string line)
        {
            if(line.Contains("Frame="))
            {
                StringUtil.ParametrosNaoEncontrados = 0;
                string numBarra = StringUtil.GetParamToken("Frame=", line);
                TkBarraViga Barra = FindBarra(numBarra);
                if (Barra != null)
                    Barra.Geometry.AngRotacao = StringUtil.GetParamNumber("Angle=", line);
            }
        }

        /// <summary>
        /// Each known header never seen in the file adds one warning; this does not undo or stop
        /// the import.
        /// </summary>
        private void CheckAllBlocosEncontrados()
        {
            foreach (var bloco in listBlocos)
            {
                if (!bloco.lido)
                {
                    cWarnings.Add(new cWarning(cLanguage.GetString("s2kBlockNotFound"), 
                                               cLanguage.GetString("s2kBlock") + bloco.blocoString));
                }
            }

        }
    }

}
