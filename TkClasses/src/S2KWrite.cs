/*
 * Exports the selected beam bars, or every model object when nothing is selected, as a text file
 * of tables: program control, material, frame sections, joint coordinates, frame connectivity,
 * section assignments and local axes. The constructor asks for a file name and calls WriteS2K,
 * which filters the bars and builds two shared helpers: a deduplicated joint list and a list of
 * paired L bars written as one double-angle frame. Each table block gets these helpers through its
 * constructor and turns the bars into text lines. The lines are written in block order. The
 * frame-related blocks must all number frames the same way: unpaired bars in list order first,
 * then the pairs.
 */
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace TkClasses
{
    /// <summary>
    /// Driven entirely from its constructor; the fields hold state shared between WriteS2K and
    /// DefineBlocos for one export.
    /// </summary>
    public class S2KWrite
    {
        TkModel model;
        string fname = null;
        /// <summary>
        /// Ordered list of table writers; the order of insertion is the order of tables in the
        /// output file.
        /// </summary>
        List<cBloco> listBlocos = null;
        cListJoints listJoints = null;
        cListCantDuplas listCantDuplas = null;
        List<TkBarraViga> listBarras = null;

        /// <summary>
        /// Shows a save dialog and exports only when the user confirms with OK; on cancel nothing
        /// is written and no views are redrawn.
        /// </summary>
        public S2KWrite(TkModel model)
        {
            this.model = model;
            System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog1.Title = "S2K File";
            saveFileDialog1.Filter = "s2k files (*.s2k)|*.s2k";
            saveFileDialog1.FilterIndex = 2;
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Must be created before WriteS2K, because DefineBlocos appends to it rather than
                // creating it.
                listBlocos = new List<cBloco>();
                fname = saveFileDialog1.FileName;

                WriteS2K(fname);
                TsDraw.RedrawAllViews(model);
            }
        }

        /// <summary>
        /// Output table order is fixed here. Several blocks keep references to listJoints and
        /// listCantDuplas, so this must run after both are built, or those blocks would hold null.
        /// </summary>
        void DefineBlocos()
        {
            listBlocos.Add(new cBlocoProgramControl());
            listBlocos.Add(new cBlocoMterialProperties());
            listBlocos.Add(new cBlocoFrameSections(listCantDuplas));
            listBlocos.Add(new cBlocoJoints(listJoints));
            listBlocos.Add(new cBlocoFrameJoints(listJoints, listCantDuplas));
            listBlocos.Add(new cBlocoFrameSectionsAssigments(listCantDuplas));
            listBlocos.Add(new cBlocoFrameLocalAxes(listCantDuplas));
        }
        
        /// <summary>
        /// Collects TkBarraViga objects, builds the joint and pair helpers, then streams every
        /// block's lines to the file. Any exception while opening or writing shows an error message
        /// that includes the file name.
        /// </summary>
        void WriteS2K(string fname)
        {
            TkViewPort mainView = model.ViewPorts.GetMainTkViewPort();
            List<TkObject> listSel = mainView.Selection.GetSelecionados();
            // With an empty selection, the whole model's object list is used instead.
            if(listSel.Count == 0)
                listSel.AddRange(model.TkObjects.GetListTkObject);
            
            // Only TkBarraViga objects are exported; any other selected object type is dropped
            // here.
            listBarras = new List<TkBarraViga>();
            foreach (TkObject obj in listSel)
            {
                if (obj is TkBarraViga)
                    listBarras.Add(obj as TkBarraViga);
            }

            // Both helpers are built from the same filtered bar list, so joint numbers and pair
            // membership refer to the same bars the blocks later iterate.
            listJoints = new cListJoints(listBarras);
            listCantDuplas = new cListCantDuplas(listBarras);
            
            DefineBlocos();
            try 
            {
                System.IO.StreamWriter outf = new System.IO.StreamWriter(fname);
                
                DorviNia.TkProgressBar.Start(TkLanguages.cLanguage.GetString("s2kCreating",530,@"C:\Users\user\Dropbox\TsProjects 12\TkClasses12\TkClasses12\S2K\S2KWrite.cs"),false);
                foreach(cBloco bloco in listBlocos)
                {
                    // Every block returns its full list of lines, each ending in an empty string
                    // that separates tables in the file.
                    List<string> lista = bloco.WriteBlock(model,listBarras);
                    foreach (string s in lista)
                        outf.WriteLine(s);
                }

                outf.Close();
                
                DorviNia.TkProgressBar.Close();
            }
            catch
            {
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("s2kCreateError",542,@"C:\Users\user\Dropbox\TsProjects 12\TkClasses12\TkClasses12\S2K\S2KWrite.cs")+" "+fname,null);
            }
        }

        /// <summary>
        /// Builds the numbered joint table: distinct bar end points, merged when closer than 0.1
        /// model units, numbered from 1 in the order first met.
        /// </summary>
        protected class cListJoints
        {
            List<TkBarraViga> listBarras;
            public List<Point3D> listJoints = null;

            public cListJoints(List<TkBarraViga> listBarras)
            {
                this.listBarras = listBarras;
                CriaListaNos();
            }
                       
            /// <summary>
            /// Linear search returning a 1-based joint number, or -1 when no stored point lies
            /// within 0.1. A point 0.05 from joint 3 returns 3; the first match in list order wins.
            /// </summary>
            public int GetJointNumber(Point3D pto)
            {
                for(int i=0;i< listJoints.Count;i++)
                {
                    Point3D pt = listJoints[i];
                    double dist = pt.DistanceTo(pto);
                    if(dist < 0.1)
                        return i+1;
            
                }
                return -1;
            }
            /// <summary>
            /// Adds the point only when no existing joint is within tolerance, so coincident bar
            /// ends share one joint.
            /// </summary>
            void AddListJoints(Point3D pto)
            {
                int id = GetJointNumber(pto);
                if(id == -1)
                    listJoints.Add(pto);
            }
            /// <summary>
            /// Start point and then end point of each bar in list order, so the first bar's start
            /// becomes joint 1.
            /// </summary>
            void CriaListaNos()
            {
                listJoints = new List<Point3D>();
                foreach(var barra in listBarras)
                {
                    AddListJoints(barra.Geometry.StartPoint);
                    AddListJoints(barra.Geometry.EndPoint);
                }
            }
        }

        /// <summary>
        /// Finds pairs of L-section bars that lie on the same axis and have the same section. Each
        /// pair is exported as one double-angle frame instead of two single frames.
        /// </summary>
        protected class cListCantDuplas
        {
            List<TkBarraViga> listBarras;
            public List<cCantDupla> list;

            /// <summary>
            /// Matches by Identificador.ID against both bars of every pair; the frame blocks use
            /// this to skip paired bars in the first numbering pass.
            /// </summary>
            public bool ContemBarra(int id)
            {
                foreach (cCantDupla c in list)
                {
                    if(c.barra1.Identificador.ID == id || c.barra2.Identificador.ID == id)
                        return true;
                }
                return false;
            }

            public cListCantDuplas(List<TkBarraViga> listBarras)
            {
                this.listBarras = listBarras;
                list = new List<cCantDupla>();
                Processa();
            }

            

            /// <summary>
            /// Distinct TkBitola values of the pairs, taken from barra1, used to emit one
            /// double-angle section row per section.
            /// </summary>
            public List<WeldeTia.TkBitola> ListBitolas2L()
            {
                List<WeldeTia.TkBitola> listBit = new List<WeldeTia.TkBitola>();
                foreach (cCantDupla c in list)
                {
                    if (!listBit.Contains(c.bitola))
                        listBit.Add(c.bitola);
                }

                return listBit;
            }

            /// <summary>
            /// One double-angle frame; its section name is the single-angle name prefixed with "2",
            /// the same prefix the section table uses.
            /// </summary>
            public class cCantDupla
            {
                public TkBarraViga barra1;
                public TkBarraViga barra2;
                public WeldeTia.TkBitola bitola;
                public cCantDupla(TkBarraViga barra1,TkBarraViga barra2)
                {
                    this.barra1 = barra1;
                    this.barra2 = barra2;
                    // barra1's section stands for the pair; FormamPar already requires both bars
                    // to have equal Bitola.
                    bitola = barra1.TkBitola;
                }
                /// <summary>
                /// Name used in section assignments; must match the SectionName built for double
                /// angles in cBlocoFrameSections.
                /// </summary>
                public string Bitola
                {
                    get
                    {
                        return "2" + barra1.Bitola;
                    }
                }
            }

            /// <summary>
            /// True when both bars have the same Bitola and their ends coincide within 0.1, either
            /// start-to-start and end-to-end or crossed when one bar runs the other way.
            /// </summary>
            private bool FormamPar(TkBarraViga barra1, TkBarraViga barra2)
            {
                if (barra1.Bitola == barra2.Bitola)
                {
                    double prec = 0.1;
                    if (barra1.Geometry.StartPoint.DistanceTo(barra2.Geometry.StartPoint) < prec &&
                        barra1.Geometry.EndPoint.DistanceTo(barra2.Geometry.EndPoint) < prec)
                        return true;
                    // Reversed case: bar1's start meets bar2's end and bar1's end meets bar2's
                    // start.
                    if (barra1.Geometry.StartPoint.DistanceTo(barra2.Geometry.EndPoint) < prec &&
                        barra1.Geometry.EndPoint.DistanceTo(barra2.Geometry.StartPoint) < prec)
                        return true;
                }
                return false;
            }
            /// <summary>
            /// Walks from the last bar down. Each L bar is compared only with L bars at lower
            /// indexes, and the first match found, the nearest lower index, is recorded.
            /// </summary>
            private void Processa()
            {
                for (int i = listBarras.Count - 1; i > -1; i--)
                {
                    TkBarraViga barra1 = listBarras[i];
                    if (barra1.TkBitola is WeldeTia.TkBitolaL)
                    {
                        for (int j = i - 1; j > -1; j--)
                        {
                            TkBarraViga barra2 = listBarras[j];
                            if (barra2.TkBitola is WeldeTia.TkBitolaL)
                            {
                                if (FormamPar(barra1, barra2))
                                {
                                    list.Add(new cCantDupla(barra1, barra2));
                                    // Stops after the first partner, so bar i gets at most one
                                    // pair as barra1 in this pass.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Base writer for one table. AddDim builds the space-separated "name=value" pairs used in
        /// every row.
        /// </summary>
        protected class cBloco
        {
            /// <summary>
            /// Each block overrides this to return its lines; the base returns null.
            /// </summary>
            public virtual List<string> WriteBlock(TkModel model, List<TkBarraViga> listBarras)
            {
                return null;
            }
            /// <summary>
            /// Multiplies the value by the factor and appends " param=value" with default ToString,
            /// which uses the current culture's number format. AddDim(ref d,"t3",150,0.1) appends "
            /// t3=15".
            /// </summary>
            protected void AddDim(ref string dim, string param, double valor, double fator)
            {
                valor *= fator;
                dim += " " + param + "=" + valor.ToString();
                
            }
        }

        /// <summary>
        /// Fixed header lines; they do not depend on the model or the bars.
        /// </summary>
        protected class cBlocoProgramControl : cBloco
        {
            public override List<string> WriteBlock(TkModel model, List<TkBarraViga> listBarras)
            {
                List<string> list = new List<string>();
                
                list.Add("File Criado por Galmeren");
                list.Add("");
                list.Add("TABLE:  \"PROGRAM CONTROL\"");
                list.Add("ProgramName=SAP2000   Version=14.2.2 CurrUnits=\"Kgf, cm, C\"");
                list.Add("");
                list.Add("TABLE: \"COORDINATE SYSTEMS\"");
                list.Add("  Name=GLOBAL   Type=Cartesian   X=0   Y=0   Z=0   AboutZ=0   AboutY=0   AboutX=0");
                list.Add("");
                return list;
            }
        }

        /// <summary>
        /// Writes one fixed steel material, A36, which every section row refers to by name.
        /// </summary>
        protected class cBlocoMterialProperties : cBloco
        {
            public override List<string> WriteBlock(TkModel model, List<TkBarraViga> listBarras)
            {
                List<string> list = new List<string>();
                list.Add("TABLE:  \"MATERIAL PROPERTIES 01 - GENERAL\"");
                list.Add("  Material=A36   Type=Steel   SymType=Isotropic   TempDepend=No   Color=Cyan");
                list.Add("");

                list.Add("TABLE:  \"MATERIAL PROPERTIES 02 - BASIC MECHANICAL PROPERTIES\"");
                list.Add("  Material=A36   UnitWeight=7,84904757236607E-03   UnitMass=8,00380070686609E-06   E1=2038901,91580383   G12=784193,044539935   U12=0,3   A1=0,0000117");
                list.Add("");

                list.Add("TABLE:  \"MATERIAL PROPERTIES 03A - STEEL DATA\"");
                list.Add("  Material=A36   Fy=2500   Fu=4569,95256990514   EffFy=3866,88294376589   EffFu=5026,94782689565   SSCurveOpt=Simple   SSHysType=Kinematic   SHard=0,015   SMax=0,11   SRup=0,17   FinalSlope=-0,1");
                list.Add("");
                return list; 
            }
        }

        /// <summary>
        /// Writes one section row per distinct double-angle section, then one per distinct section
        /// of all exported bars. Paired bars' single sections are therefore still listed.
        /// </summary>
        protected class cBlocoFrameSections : cBloco
        {
            cListCantDuplas listCantDuplas = null;
            public cBlocoFrameSections(cListCantDuplas listCantDuplas)
            {
                this.listCantDuplas = listCantDuplas;
            }

            public override List<string> WriteBlock(TkModel model, List<TkBarraViga> listBarras)
            {
                List<string> list = new List<string>();
                list.Add("TABLE:  \"FRAME SECTION PROPERTIES 01 - GENERAL\"");
                
                
                double linearConversion = 0.1; //mm to cm
                double areaCOnversion = 1;


                // Distinct sections across all bars, kept in first-seen order; Contains decides
                // duplicates.
                List<WeldeTia.TkBitola> listBit = new List<WeldeTia.TkBitola>();
                foreach(TkBarraViga barra in listBarras )
                {
                    if (!listBit.Contains(barra.TkBitola))
                        listBit.Add(barra.TkBitola);
                }
                // Double-angle rows come first; each pair section appears once even if several
                // pairs share it.
                List<WeldeTia.TkBitola> listBitolas2L = listCantDuplas.ListBitolas2L();

                // Linear values go through the 0.1 factor and Area is passed with factor 1.
                foreach (WeldeTia.TkBitola tkbit in listBitolas2L)
                {
                    WeldeTia.TkBitolaL bit = tkbit as WeldeTia.TkBitolaL;
                    string shapeName = "\"Double Angle\"";
                    string dims = "";
                    string SectionName = "2" + tkbit.Bitola;
                    // Spacing between the two angles, in model units, before the 0.1 factor.
                    double gap = 10;
                    AddDim(ref dims,"t3",bit.Alt,linearConversion);                     
                    // Overall width is two leg widths plus the gap. With Larg=50 that gives
                    // 50*2+10=110, written as t2=11, and dis=1.
                    AddDim(ref dims,"t2",bit.Larg*2+gap,linearConversion);
                    AddDim(ref dims,"tf",bit.Esp,linearConversion);
                    AddDim(ref dims,"tw",bit.Esp,linearConversion);
                    AddDim(ref dims,"dis",gap,linearConversion);
                    AddDim(ref dims,"Area",tkbit.Area,areaCOnversion);

                    list.Add("SectionName=\"" + SectionName + "\" Material=A36" + "   Shape=" + shapeName+" "+dims);
                }
                // Picks the shape by the section's runtime type. The first matching branch wins,
                // and each branch writes only the dimensions that shape uses.
                foreach(WeldeTia.TkBitola bit in listBit)
                {
                    string shapeName = "";
                    string dims = "";
                    if(bit  is WeldeTia.TkBitolaIW)
                    {
                        shapeName = "\"I/Wide Flange\"";
                        WeldeTia.TkBitolaIW bit2 = bit as WeldeTia.TkBitolaIW;

                        AddDim(ref dims,"t3",bit2.H,linearConversion); 
                        AddDim(ref dims,"t2",bit2.Bf,linearConversion); 
                        AddDim(ref dims,"tf",bit2.Tf,linearConversion); 
                        AddDim(ref dims,"tw",bit2.Tw,linearConversion); 
                        AddDim(ref dims,"t2b",bit2.Bf,linearConversion); 
                        AddDim(ref dims,"tfb",bit2.Tf,linearConversion); 
                        AddDim(ref dims,"Area",bit.Area,areaCOnversion);
                    }
                    else if (bit is WeldeTia.TkBitolaTuboRetangular)
                    {
                        shapeName = "Box/Tube";
                        
                        WeldeTia.TkBitolaTuboRetangular bit2 = bit as WeldeTia.TkBitolaTuboRetangular;

                        AddDim(ref dims, "t3", bit2.Alt, linearConversion); 
                        AddDim(ref dims, "t2", bit2.Larg, linearConversion); 
                        AddDim(ref dims, "tf", bit2.EspMesa, linearConversion); 
                        AddDim(ref dims, "tw", bit2.EspAlma, linearConversion); 
                        AddDim(ref dims,"Area",bit.Area,areaCOnversion);
                    }
                    else if (bit is WeldeTia.TkBitolaL)
                    {
                        shapeName = "Angle";
                        WeldeTia.TkBitolaL bit2 = bit as WeldeTia.TkBitolaL;

                        AddDim(ref dims, "t3", bit2.Alt, linearConversion);
                        AddDim(ref dims, "t2", bit2.Larg, linearConversion);
                        AddDim(ref dims, "tf", bit2.Esp, linearConversion);
                        AddDim(ref dims, "tw", bit2.Esp, linearConversion);
                        AddDim(ref dims,"Area",bit.Area,areaCOnversion);
                    }
                    else if (bit is WeldeTia.TkBitolaBarraRedonda)
                    {
                        shapeName = "Circle";
                        WeldeTia.TkBitolaBarraRedonda bit2 = bit as WeldeTia.TkBitolaBarraRedonda;

                        AddDim(ref dims,"t3",bit2.Diam,linearConversion);
                        AddDim(ref dims,"Area",bit.Area,areaCOnversion);
                    }
                    else if (bit is WeldeTia.TkBitolaTuboRedondo)
                    {
                        shapeName = "Pipe";
                        WeldeTia.TkBitolaTuboRedondo bit2 = bit as WeldeTia.TkBitolaTuboRedondo;

                        AddDim(ref dims,"t3",bit2.Diam,linearConversion);
                        AddDim(ref dims,"tw",bit2.Esp,linearConversion);
                        AddDim(ref dims,"Area",bit.Area,areaCOnversion);
                    }
                    else if (bit is WeldeTia.TkBitolaU)
                    {                        
                        shapeName = "Channel";
                        WeldeTia.TkBitolaU bit2 = bit as WeldeTia.TkBitolaU;

                        AddDim(ref dims, "t3", bit2.H, linearConversion); 
                        AddDim(ref dims, "t2", bit2.Bf, linearConversion); 
                        AddDim(ref dims, "tf", bit2.EspMesa, linearConversion); 
                        AddDim(ref dims, "tw", bit2.EspAlma, linearConversion);
                        AddDim(ref dims,"Area",bit.Area,areaCOnversion);
                    }
                    else if (bit is WeldeTia.TkBitolaUE)
                    {
                        shapeName = "\"Cold Formed C\"";
                        WeldeTia.TkBitolaUE bit2 = bit as WeldeTia.TkBitolaUE;

                        AddDim(ref dims, "t3", bit2.H, linearConversion); 
                        AddDim(ref dims, "t2", bit2.Bf, linearConversion);
                        AddDim(ref dims, "tw", bit2.Esp, linearConversion);
                        AddDim(ref dims, "Radius", bit2.Esp*2, linearConversion); 
                        AddDim(ref dims, "LipDepth", bit2.Aba, linearConversion); 
                        AddDim(ref dims,"Area",bit.Area,areaCOnversion);
                    }
                    // An unmatched type leaves shapeName empty. No row is written for it and a
                    // warning naming the type is added instead.
                    if(shapeName != "")
                    {
                        list.Add("SectionName=\"" + bit.Bitola + "\" Material=A36" + "   Shape=" + shapeName + " " + dims);
                    }
                    else
                        DorviNia.cWarnings.Add(new DorviNia.cWarning(TkLanguages.cLanguage.GetString("s2kExporting",317,@"C:\Users\user\Dropbox\TsProjects 12\TkClasses12\TkClasses12\S2K\S2KWrite.cs"),TkLanguages.cLanguage.GetString("s2kBitNotImplem",317,@"C:\Users\user\Dropbox\TsProjects 12\TkClasses12\TkClasses12\S2K\S2KWrite.cs"),bit.GetType().ToString()),317,@"C:\Users\user\Dropbox\TsProjects 12\TkClasses12\TkClasses12\S2K\S2KWrite.cs");
                }
                list.Add("");
                return list;
            }
        }

        /// <summary>
        /// One row per joint, numbered i+1 so the numbers agree with GetJointNumber.
        /// </summary>
        protected class cBlocoJoints : cBloco
        {
            cListJoints listJoints;
            
            public cBlocoJoints(cListJoints listJoints)
            {
                this.listJoints = listJoints;
            }
            public override List<string> WriteBlock(TkModel model, List<TkBarraViga> listBarras)
            {
                List<string> list = new List<string>();
                list.Add("TABLE: \"JOINT COORDINATES\"");
                // Iterates the helper's point list directly, so its order defines the joint
                // numbers.
                for (int i = 0; i < listJoints.listJoints.Count;i++ )
                {
                    int iJ = i + 1;
                    Point3D pto = listJoints.listJoints[i];
                    
                    string dim = "";
                    // Each coordinate is divided by 10 and rounded to 2 decimals, with factor 1.
                    // X=1234.567 gives 123.46. The same values are repeated as GlobalX/Y/Z.
                    AddDim(ref dim,"XorR",Math.Round(pto.X/10.0,2),1.0);
                    AddDim(ref dim,"Y",Math.Round(pto.Y/10.0,2),1.0);
                    AddDim(ref dim,"Z",Math.Round(pto.Z/10.0,2),1.0);
                    dim += " SpecialJt=No ";
                    AddDim(ref dim, "GlobalX", Math.Round(pto.X / 10.0, 2), 1.0);
                    AddDim(ref dim, "GlobalY", Math.Round(pto.Y / 10.0, 2), 1.0);
                    AddDim(ref dim, "GlobalZ", Math.Round(pto.Z / 10.0, 2), 1.0);

                    list.Add("  Joint="+iJ.ToString()+" CoordSys=GLOBAL   CoordType=Cartesian "+dim);

                }
                list.Add("");
                return list;
            }
        }

        /// <summary>
        /// Connectivity rows giving the start and end joint numbers of every frame.
        /// </summary>
        protected class cBlocoFrameJoints : cBloco
        {
            cListJoints listJoints;
            cListCantDuplas listCantDuplas;

            public cBlocoFrameJoints(cListJoints listJoints, cListCantDuplas listCantDuplas)
            {
                this.listJoints = listJoints;
                this.listCantDuplas = listCantDuplas;
            }

            /// <summary>
            /// Frame numbers start at 1 and follow the same two-pass order as the section
            /// assignment and local axes blocks, so the same frame number means the same bar in
            /// every table.
            /// </summary>
            public override List<string> WriteBlock(TkModel model, List<TkBarraViga> listBarras)
            {
                List<string> list = new List<string>();
                list.Add("TABLE:  \"CONNECTIVITY - FRAME\"");
                int frame = 1;
                // First pass: bars not in any pair, in list order.
                foreach (TkBarraViga barra in listBarras)
                {
                    if (!listCantDuplas.ContemBarra(barra.Identificador.ID))
                    {
                        int j1 = listJoints.GetJointNumber(barra.Geometry.StartPoint);
                        int j2 = listJoints.GetJointNumber(barra.Geometry.EndPoint);

                        list.Add("   Frame="+frame.ToString()+"  JointI="+j1.ToString()+"   JointJ="+j2.ToString());
                        frame ++;
                    }
                }

                // Second pass: one frame per pair, using barra1's end points for JointI and
                // JointJ.
                foreach(cListCantDuplas.cCantDupla cant in listCantDuplas.list)
                {
                    int j1 = listJoints.GetJointNumber(cant.barra1.Geometry.StartPoint);
                    int j2 = listJoints.GetJointNumber(cant.barra1.Geometry.EndPoint);

                    list.Add("   Frame="+frame.ToString()+"  JointI="+j1.ToString()+"   JointJ="+j2.ToString());
                    frame ++;

                }
                list.Add("");
                return list;
            }
        }

        /// <summary>
        /// Assigns one section name to each frame, numbered in the same two passes as the
        /// connectivity block.
        /// </summary>
        protected class cBlocoFrameSectionsAssigments : cBloco
        {
            cListCantDuplas listCantDuplas;

            public cBlocoFrameSectionsAssigments(cListCantDuplas listCantDuplas)
            {
                this.listCantDuplas = listCantDuplas;
            }
            public override List<string> WriteBlock(TkModel model,List<TkBarraViga> listBarras)
            {
                List<string> list = new List<string>();
                list.Add("TABLE:  \"FRAME SECTION ASSIGNMENTS\"");
                int i = 1;
                foreach (TkBarraViga barra in listBarras)
                {
                    if (!listCantDuplas.ContemBarra(barra.Identificador.ID))
                    {
                        list.Add("   Frame="+i.ToString()+"  AnalSect=\"" +barra.Bitola + "\"   DesignSect=\""+barra.Bitola+"\"");
                        i++;
                    }
                }

                // Pairs use the "2"-prefixed name, matching the double-angle rows in the section
                // table.
                foreach(cListCantDuplas.cCantDupla cant in listCantDuplas.list)
                {
                    list.Add("   Frame="+i.ToString()+"  AnalSect=\""+cant.Bitola+"\"   DesignSect=\""+cant.Bitola+"\"");
                    i++;
                }

                list.Add("");
                return list;
            }
        }
        
        /// <summary>
        /// Writes rotation rows only for frames whose angle is not zero. Frame numbers still
        /// advance for every unpaired bar, so they stay aligned with the other tables.
        /// </summary>
        protected class cBlocoFrameLocalAxes : cBloco
        {
            cListCantDuplas listCantDuplas;

            public cBlocoFrameLocalAxes(cListCantDuplas listCantDuplas)
            {
                this.listCantDuplas = listCantDuplas;
            }
            public override List<string> WriteBlock(TkModel model,List<TkBarraViga> listBarras)
            {
                List<string> list = new List<string>();

                int i = 1;
                // Default working plane passed to GetAngRotacaoTotal as the reference for each
                // bar's rotation.
                PlanoTrabalho plPT = new PlanoTrabalho();

                foreach (TkBarraViga barra in listBarras)
                {

                    if (!listCantDuplas.ContemBarra(barra.Identificador.ID))
                    {

                        // Rounded to one decimal before testing, so an angle below 0.05 in size
                        // counts as zero and gets no row.
                        double ang = Math.Round(barra.Geometry.GetAngRotacaoTotal(plPT), 1);
                        if (ang != 0)
                        {
                            // The table header is added only before the first row; when no frame
                            // is rotated, the block is just the trailing empty line.
                            if (list.Count == 0)
                            {
                                list.Add("TABLE: \"FRAME LOCAL AXES ASSIGNMENTS 1 - TYPICAL\"");
                            }
                            list.Add("   Frame="+i.ToString() + "  Angle="+ang.ToString()+" AdvanceAxes=No");
                        }

                        i++;
                    }
                }
                
                list.Add("");
                return list; 
            }
        }
    }
}
