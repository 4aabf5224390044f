using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using DorviNia;
using TkClasses;
using WeldeTia;

namespace Start
{
    /// <summary>
    /// The main window: one 3D viewport of the current model, a main menu whose items call the
    /// jobs' own entry points, and a status line with the running command's prompt.
    /// </summary>
    public partial class MainWindow : MainForm
    {
        TkModel model;
        TkViewPort vp;

        readonly MenuStrip menu = new MenuStrip();
        readonly StatusStrip status = new StatusStrip();
        readonly ToolStripStatusLabel statusText = new ToolStripStatusLabel();

        /// <summary>The licence items are added by MainWindow.Licence.cs.</summary>
        public ToolStripMenuItem menuLicence = new ToolStripMenuItem("Licence") { Name = "menuLicence" };

        public MainWindow()
        {
            Size = new Size(1100, 750);
            StartPosition = FormStartPosition.CenterScreen;
            Executa = ExecutaTrabalhos;

            status.Items.Add(statusText);
            Controls.Add(status);
            Controls.Add(menu);
            MainMenuStrip = menu;

            CriaMenu();
            CriaMenuLicenca();
        }

        /// <summary>
        /// Joins the window to a model: the title follows the model, and a new viewport of it
        /// (the model's main one) fills the window in place of the old one.
        /// </summary>
        public void LigaModelo(TkModel model)
        {
            this.model = model;
            model.FuncAtualizaTitulo = AtualizaTitulo;

            if (vp != null)
            {
                Controls.Remove(vp);
                vp.Dispose();
            }
            vp = new TkViewPort();
            vp.Dock = DockStyle.Fill;
            vp.AtualizaStatusFunc = () => statusText.Text = vp.HelpToUser;
            vp.AtualizaStatus();
            Controls.Add(vp);
            vp.BringToFront();
            TkViewPort.CurrentTkViewPort = vp;
            TkViewPortUtil.ConfigViewport3D(vp);

            AtualizaTitulo();
        }

        void AtualizaTitulo()
        {
            Text = "Steel 3D - " + TkModelPath.NomeModelo;
        }

        /// <summary>
        /// Runs the work queued for the whole model (plug-ins, work left after a model is read),
        /// in order, as a mouse move over the viewport does one item at a time.
        /// </summary>
        void ExecutaTrabalhos()
        {
            while (model.ListGlobalDoWork.Count > 0)
            {
                TsDraft.DelegateDoWork work = model.ListGlobalDoWork[0];
                model.ListGlobalDoWork.RemoveAt(0);
                work();
            }
        }

        /// <summary>
        /// The drawing export (Plug-ins > Export drawing): when the outside drawing program is
        /// installed, the model is written to its temporary file, whose name it is handed, and it is
        /// asked for the drawing and waited for.
        /// </summary>
        public override bool GerarDwg(devDept.Eyeshot.Model vp)
        {
            // Mono runs WindowMessage's type initializer (user32) when it compiles a method that reads
            // its fields, so the message is read in a lambda of its own, compiled only when it runs.
            Func<bool> pedeDesenho = () => WindowMessage.SendMyMessageAndWaitProcesso(WindowMessage.DestinatarioEnum.TsDWG, WindowMessage.MsgExportToDWG);
            return DWGInterface.UsarTsDWG && LoadSave.Save(model, DWGInterface.TemporaryFileName)
                && WindowMessage.InformParametros(DWGInterface.TemporaryFileName) && pedeDesenho();
        }

        #region Menu

        ToolStripMenuItem Menu(string text)
        {
            var m = new ToolStripMenuItem(text);
            menu.Items.Add(m);
            return m;
        }

        static ToolStripMenuItem Sub(ToolStripMenuItem pai, string text)
        {
            var m = new ToolStripMenuItem(text);
            pai.DropDownItems.Add(m);
            return m;
        }

        ToolStripMenuItem Item(ToolStripMenuItem pai, string text, Action acao, Keys atalho = Keys.None)
        {
            var m = new ToolStripMenuItem(text);
            if (atalho != Keys.None) m.ShortcutKeys = atalho;
            m.Click += (s, e) =>
            {
                vp.Focus();
                acao();
                Executa?.Invoke();
            };
            pai.DropDownItems.Add(m);
            return m;
        }

        /// <summary>An insert command with its settings form on the right button.</summary>
        void Insere(ToolStripMenuItem pai, string text, Action<bool, TkViewPort> comando)
        {
            Item(pai, text, () => comando(false, vp));
            Item(pai, text + " settings...", () => comando(true, vp));
        }

        void CriaMenu()
        {
            var arquivo = Menu("&File");
            Item(arquivo, "&New", Novo, Keys.Control | Keys.N);
            Item(arquivo, "&Open...", Abre, Keys.Control | Keys.O);
            Item(arquivo, "&Save", () => model.SaveModel(), Keys.Control | Keys.S);
            Item(arquivo, "Save &as...", () => model.SaveModelAs());
            arquivo.DropDownItems.Add(new ToolStripSeparator());
            Item(arquivo, "Import SAP2000 .s2k...", () => new S2KRead(model));
            Item(arquivo, "Export SAP2000 .s2k...", () => new S2KWrite(model));
            Item(arquivo, "Read mesh file...", LeMesh);
            Item(arquivo, "Write mesh file...", () => MeshWrite.WriteMeshToFile(MeshesSelecionadas()));
            arquivo.DropDownItems.Add(new ToolStripSeparator());
            Item(arquivo, "E&xit", Close);

            var catalogos = Menu("&Catalogues");
            Item(catalogos, "Profiles...", () => TsShowDialog.ShowDialog(new FrmTabPerfis(model)));
            Item(catalogos, "Import Tekla profile table...", ImportaTekla);
            Item(catalogos, "Export Tekla profile table...", () => new cExportaTabelaTekla().Exporta(model.Tabelas.TabelaPerfis.ListaPerfis));
            Item(catalogos, "Bolts...", () => TsShowDialog.ShowDialog(new FrmCatalogoParafusos()));
            Item(catalogos, "Preferences...", () => TsShowDialog.ShowDialog(new FrmPreferencias(model)));
            Item(catalogos, "English", () => TkLanguages.cLanguage.ChangeIdioma(TkLanguages.cLanguage.eIdioma.Ingles));
            Item(catalogos, "Português", () => TkLanguages.cLanguage.ChangeIdioma(TkLanguages.cLanguage.eIdioma.Portugues));

            var insere = Menu("&Insert");
            Insere(insere, "Beam", TkCommand_InsereViga.Do);
            Insere(insere, "Column", TkCommand_InsereColuna.Do);
            Insere(insere, "Polybeam", TkCommand_InserePoliviga.Do);
            Insere(insere, "Twin profile", TkCommand_InsereTwin.Do);
            Insere(insere, "Plate", TkCommand_InserePlate.Do);
            Insere(insere, "Bolts", TkCommand_InsereParafuso.Do);
            Insere(insere, "Nuts and washers", TkCommand_InsereNutWashes.Do);
            // The point commands and their values (coordinates, divisions, distances) are in the
            // project's own point window.
            Item(insere, "Points...", () => TkComandos.ButtonPonto(vp));
            Insere(insere, "Line", TkCommand_InsereLinha.Do);
            Item(insere, "Circle", () => TkCommand_InsereCircle.Do(vp));
            Item(insere, "Grids...", InsereGrids);

            var edita = Menu("&Edit");
            Item(edita, "Undo", () => UndoManager.Undo(), Keys.Control | Keys.Z);
            Item(edita, "Redo", () => UndoManager.ReDo(), Keys.Control | Keys.Y);
            edita.DropDownItems.Add(new ToolStripSeparator());
            Item(edita, "Cut by plane", () => TkCommand_CutPerfil.Do(vp));
            Item(edita, "Fit by plane", () => TkCommand_FitPerfil.Do(vp));
            Item(edita, "Polygonal cut-out", () => TkCommand_RecortePoligonal.Do(vp));
            Item(edita, "Boolean part", () => TkCommand_BooleanOper.Do(vp));
            Item(edita, "Copy boolean / cut planes", () => TkComandos.ButtonCopyBoolean(vp));
            Item(edita, "Split", () => TkCommand_SplitPerfil.Do(vp));
            Item(edita, "Join", () => TkCommand_JoinPerfil.Do(vp));
            Insere(edita, "Weld parts", TkCommand_SoldaPeca.Do);
            Item(edita, "Add/remove bolted parts", () => TkCommand_AddRemoveBoltParts.Do(vp));
            var copia = Sub(edita, "Copy");
            Item(copia, "Linear...", () => vp.DoTkCopy());
            Item(copia, "Rotate...", () => TkComandos.ButtonCopyRotate(vp));
            Item(copia, "Mirror...", () => TkComandos.ButtonCopyMirror(vp));
            Item(copia, "Quick", () => vp.DoTkQuickCopy());
            var move = Sub(edita, "Move");
            Item(move, "Linear...", () => vp.DoTkMove());
            Item(move, "Rotate...", () => TkComandos.ButtonMoveRotate(vp));
            Item(move, "Mirror...", () => TkComandos.ButtonMoveMirror(vp));
            Item(move, "Quick", () => vp.DoTkQuickMove());
            Item(edita, "Delete", () => ActionDeleteEntities.Do(vp));

            var vista = Menu("&View");
            Item(vista, "View settings...", () => TsShowDialog.ShowDialog(new FrmConfigView(vp)));
            Item(vista, "View filter...", () => vp.View.Filtro.ShowFiltro(vp));
            Item(vista, "Selection filter...", () => TsShowDialog.ShowDialog(new FrmFiltroSelecao()));
            vista.DropDownItems.Add(new ToolStripSeparator());
            Item(vista, "Show selected only", () => TkComandos.ShowSelectedOnly(vp));
            Item(vista, "Hide selected", () => TkComandos.HideSelected(vp));
            Item(vista, "Show all", () => TkComandos.ShowAll(vp));
            Item(vista, "Switch off the others", () => TkComandos.DesligaNaoSelecionadas(vp));
            Item(vista, "Switch all on", () => TkComandos.LigaTodaEstrutura(vp));
            vista.DropDownItems.Add(new ToolStripSeparator());
            Item(vista, "Insert clip plane", () => vp.InsertNewClipPlane());
            Item(vista, "Clear clip planes", () => vp.ClearClipPlanes());
            Item(vista, "Plane view 3D (pick a plane)", () => VistaPlano(true));
            Item(vista, "Plane view 2D (pick a plane)", () => VistaPlano(false));
            Item(vista, "Whole model 3D", VistaModelo3D);
            Item(vista, "Save view...", SalvaVista);
            Item(vista, "Saved views...", AbreVista);
            var plano = Sub(vista, "Work plane");
            Item(plano, "By 1 point", () => new CmdPlanoTrabalho(vp, 1).Inicia());
            Item(plano, "By 2 points", () => new CmdPlanoTrabalho(vp, 2).Inicia());
            Item(plano, "By 3 points", () => new CmdPlanoTrabalho(vp, 3).Inicia());
            Item(vista, "Snap settings...", () => TsShowDialog.ShowDialog(new TsDraft.frmOsnap(vp)));
            Item(vista, "Phases...", () => new FrmPhaseManager(vp).Show());
            Item(vista, "Zoom all", () => { vp.ZoomFit(); vp.Invalidate(); });

            var ferramentas = Menu("&Tools");
            Item(ferramentas, "Inquiry", () => TkCommand_ShowProperties.Do(vp));
            Item(ferramentas, "Distance", () => TkCommand_CalcDistance.Do(vp));
            Item(ferramentas, "Angle", () => TkCommand_CalcAngle.Do(vp));
            ferramentas.DropDownItems.Add(new ToolStripSeparator());
            Item(ferramentas, "Check welds", () => CheckWeld.CheckWeldsOfAllSelectedParts(vp));
            Item(ferramentas, "Missing welds", () => FrmMissingWelds.FromSelectedParts(vp));
            Item(ferramentas, "Weld types...", () => TsShowDialog.ShowDialog(new TkWelds.FrmWeldTypeConfig()));
            Item(ferramentas, "Check assemblies", AssembliesChecker.CompleteCheckUp);
            Item(ferramentas, "Numbering", () => MarkManager.Numera(model));
            Item(ferramentas, "Debug window", () => new DebugWindow().Show());
            Item(ferramentas, "Overlapping beams", () => model.TkObjects.CheckOutSobreposicao(vp));
            ferramentas.DropDownItems.Add(new ToolStripSeparator());
            var lista = Sub(ferramentas, "Bill of materials");
            Item(lista, "By profile and material", ListaPorPerfil);
            Item(lista, "By part", () => MostraLista("Bill of materials - parts", new TkListaMaterialPecas(ObjetosDaLista())));
            Item(lista, "By assembly", () => MostraLista("Bill of materials - assemblies", new TkListaMaterialConjuntos(ObjetosDaLista())));
            Item(lista, "Bolts, nuts and washers", ListaParafusos);
            Item(ferramentas, "Total weight", () => TsShowDialog.Message(Peso(CalcPesoTotalModelo.PesoTotal), "Total weight"));
            ferramentas.DropDownItems.Add(new ToolStripSeparator());
            Item(ferramentas, "Save baseline...", SalvaBaseline);
            Item(ferramentas, "Compare with baseline...", ComparaBaseline);
            ferramentas.DropDownItems.Add(new ToolStripSeparator());
            Item(ferramentas, "Lock model...", () => model.LockModel());
            Item(ferramentas, "Unlock model...", () => model.UnlockModel());

            menu.Items.Add(menuLicence);
        }

        #endregion

        #region File

        void Novo()
        {
            TkModelPath.FileName = null;
            UndoManager.ClearAll();
            LigaModelo(new TkModel());
        }

        void Abre()
        {
            string fileName = LoadSaveUtil.AskLoadFileName("Open model", "mod");
            if (fileName == null) return;
            AbreModelo(fileName);
        }

        /// <summary>
        /// A model is read into a new TkModel: first the tables and class colours saved beside
        /// it, then the .mod itself; its components get their plug-ins back, and it is drawn.
        /// </summary>
        public void AbreModelo(string fileName)
        {
            TkModelPath.FileName = fileName;
            UndoManager.ClearAll();
            LigaModelo(new TkModel());

            model.Tabelas.LoadTabelaPerfis(TkModelPath.TabelaPerfisFileName);
            model.Tabelas.LoadTabelaMateriais(TkModelPath.TabelaMateriaisFileName);
            model.Tabelas.LoadTabelaParafusos(TkModelPath.TabelaBoltsFileName);
            PartClasses.Load(TkModelPath.ClassesFileName);

            if (!LoadSave.Load(model, fileName))
            {
                TsShowDialog.Message(TkLanguages.cLanguage.GetString("ErroLerArq") + ": " + fileName);
                Novo();
                return;
            }
            // The objects read name their profile and material; they are found in the tables.
            model.TkObjects.LinkPerfisMateriais();

            foreach (TkComponent comp in model.TkObjects.GetListTkObject.OfType<TkComponent>())
                comp.InicializaPlugin(new TkPlugin(model));

            TsDraw.RegenAll(vp);
            vp.ZoomFit();
            AtualizaTitulo();
        }

        void LeMesh()
        {
            Mesh[] meshes = MeshRead.ReadMeshFromFile();
            if (meshes == null) return;
            vp.Entities.AddRange(meshes);
            vp.ZoomFit();
            vp.Invalidate();
        }

        /// <summary>The selected meshes, or every part's mesh when nothing is selected.</summary>
        Mesh[] MeshesSelecionadas()
        {
            var meshes = vp.Entities.OfType<Mesh>().Where(m => m.EntityData is TkObject).ToList();
            var selecionadas = meshes.Where(m => m.Selected).ToList();
            return (selecionadas.Count > 0 ? selecionadas : meshes).ToArray();
        }

        #endregion

        #region Catalogues

        /// <summary>The profiles read from the Tekla table join the model's profile catalogue.</summary>
        void ImportaTekla()
        {
            var importa = new cImportaTabelaTekla();
            importa.Importa();
            cWarnings.ShowWarnings(false);
            if (importa.Tabela == null) return;
            foreach (TkBitola bitola in importa.Tabela)
                model.Tabelas.TabelaPerfis.Add(bitola);
            TsShowDialog.Message(importa.Tabela.Count + " profiles read", "Tekla profile table");
        }

        #endregion

        #region Insert

        /// <summary>
        /// Grid lines as the grid's own coordinate strings: X and Y as spacings ("0 3*6000"),
        /// Z as levels, each with its labels.
        /// </summary>
        void InsereGrids()
        {
            TextBox[] tb = Pergunta("Grids", "X spacings", "X labels", "Y spacings", "Y labels", "Z levels", "Z labels");
            if (tb == null) return;
            TkGrid grid = new TkGrid();
            grid.CreateCoordenadas(tb[0].Text, tb[1].Text, Grid.eTipoGrid.X);
            grid.CreateCoordenadas(tb[2].Text, tb[3].Text, Grid.eTipoGrid.Y);
            grid.CreateCoordenadas(tb[4].Text, tb[5].Text, Grid.eTipoGrid.Z);
            grid.InsertAndDraw();
            UndoManager.AddUndoComm(new UndoAddTkObj(model, grid));
            vp.ZoomFit();
            vp.Invalidate();
        }

        #endregion

        #region View

        void VistaPlano(bool vista3D)
        {
            vp.ClearAllPreviousCommandData(true);
            vp.gettingPlane = true;
            vp.GetPlaneFunc = (normal, pto) =>
            {
                Plane plano = new Plane(normal);
                plano.Origin = pto;
                if (vista3D) vp.SetPlanoView3D(plano); else vp.SetPlanoView2D(plano);
                TsDraw.ReDrawAll(vp);
            };
        }

        void VistaModelo3D()
        {
            vp.View.TipoView = TkView.eTipoView.AllModel3D;
            vp.View.PlanoTrabalho.ChangePlaneTo(Plane.XY, vp);
            TsDraw.ReDrawAll(vp);
        }

        void SalvaVista()
        {
            TextBox[] tb = Pergunta("Save view", "Name");
            if (tb == null || tb[0].Text == "") return;
            model.ViewPorts.AddSavedView(vp, tb[0].Text);
        }

        void AbreVista()
        {
            string[] nomes = model.ViewPorts.GetSavedViewNames();
            TextBox[] tb = Pergunta("Saved views: " + string.Join(", ", nomes), "Name", "Delete it (y/n)");
            if (tb == null) return;
            if (tb[1].Text.StartsWith("y", StringComparison.OrdinalIgnoreCase))
            {
                model.ViewPorts.DelSavedView(tb[0].Text);
                return;
            }
            TkView vista = model.ViewPorts.GetSavedView(tb[0].Text);
            if (vista == null) return;
            if (vista.TipoView == TkView.eTipoView.Plano2D)
                vp.SetPlanoView2D(vista.PlanoView);
            else if (vista.TipoView == TkView.eTipoView.Plano3D)
                vp.SetPlanoView3D(vista.PlanoView);
            else
                vp.View.TipoView = TkView.eTipoView.AllModel3D;
            vp.View.Filtro = vista.Filtro.GetCopy();
            TsDraw.ReDrawAll(vp);
        }

        /// <summary>The work plane through 1, 2 or 3 picked points.</summary>
        class CmdPlanoTrabalho : TkCommand
        {
            readonly int n;
            readonly List<Point3D> pontos = new List<Point3D>();

            public CmdPlanoTrabalho(TkViewPortBase vp, int n) : base(vp) { this.n = n; }

            public void Inicia()
            {
                AskForPoint("Work plane: point " + (pontos.Count + 1) + " of " + n);
            }

            protected override void PointDefined(Point3D pto, out bool ClearCommand)
            {
                ClearCommand = true;
                pontos.Add(pto);
                if (pontos.Count < n)
                {
                    vp.ListDoWork.Add(Inicia);
                    return;
                }
                TkViewPort tvp = (TkViewPort)vp;
                PlanoTrabalho plano = tvp.View.PlanoTrabalho;
                if (n == 1) plano.ChangePlano1Ponto(pontos[0], tvp);
                else if (n == 2) plano.ChangePlano2Pontos(pontos[0], pontos[1], tvp);
                else plano.ChangePlano3Pontos(pontos[0], pontos[1], pontos[2], tvp);
                vp.HelpToUser = "";
                vp.Invalidate();
            }
        }

        #endregion

        #region Tools

        /// <summary>The selected objects, or the whole model when nothing is selected.</summary>
        List<TkObject> ObjetosDaLista()
        {
            List<TkObject> sel = vp.Selection.GetSelecionados(null);
            return sel.Count > 0 ? sel : model.TkObjects.GetListTkObject;
        }

        void ListaPorPerfil()
        {
            var lm = new TkListaMaterial(model, ObjetosDaLista());
            var linhas = new List<string> { "Profile\tMaterial\tm or m2\tkg per unit\tkg" };
            foreach (TkListaMaterial.cLMItem item in lm.GetList)
                linhas.Add(string.Format("{0}\t{1}\t{2:N3}\t{3:N2}\t{4:N2}", item.bitola, item.material, item.dim, item.pesoUnit, item.pesoTotal));
            linhas.Add("");
            linhas.Add("Total: " + Peso(lm.PesoTotal));
            Mostra("Bill of materials - profiles", linhas);
        }

        void MostraLista(string titulo, TkListaMaterialBase lm)
        {
            var campos = (TkListaMaterialBase.ItemLista.CampoEnum[])Enum.GetValues(typeof(TkListaMaterialBase.ItemLista.CampoEnum));
            var linhas = new List<string> { string.Join("\t", campos) };
            foreach (TkListaMaterialBase.ItemLista item in lm.listMat)
                linhas.Add(string.Join("\t", campos.Select(c => item.GetCampo(c))));
            Mostra(titulo, linhas);
        }

        void ListaParafusos()
        {
            var lm = new TkListaMaterialParafusos(ObjetosDaLista());
            var linhas = new List<string> { "Quantity\tItem\tMaterial" };
            foreach (TkListaMaterialParafusos.ItemList item in lm.listItems)
                linhas.Add(item.Quant + "\t" + item.ItemName + "\t" + item.ItemMaterial);
            Mostra("Bill of materials - bolts", linhas);
        }

        static string Peso(double kg)
        {
            return UserUnits.WeightString(kg) + " " + UserUnits.WeightUnit;
        }

        static void Mostra(string titulo, List<string> linhas)
        {
            FrmProperty frm = new FrmProperty(linhas);
            frm.Text = titulo;
            frm.Show();
        }

        void SalvaBaseline()
        {
            string fileName = LoadSaveUtil.AskSaveFileName("Save baseline", "baseline");
            if (fileName == null) return;
            if (!BaselineModel.CreateFormViewport(vp, false).SaveToFile(fileName))
                TsShowDialog.Message(TkLanguages.cLanguage.GetString("ConCantCreateFile") + ": " + fileName);
        }

        void ComparaBaseline()
        {
            string fileName = LoadSaveUtil.AskLoadFileName("Compare with baseline", "baseline");
            if (fileName == null) return;
            BaselineModel salvo = BaselineModel.LoadFromFile(fileName);
            if (salvo == null)
                TsShowDialog.Message(TkLanguages.cLanguage.GetString("ErroLerArq") + ": " + fileName);
            else
                BaselineModel.CompareBaselines(salvo, vp);
        }

        #endregion

        /// <summary>
        /// A small modal prompt, one text box a field; null when cancelled.
        /// </summary>
        static TextBox[] Pergunta(string titulo, params string[] campos)
        {
            Form frm = new Form
            {
                Text = titulo,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterParent,
                MinimizeBox = false,
                MaximizeBox = false,
                ClientSize = new Size(360, 46 + 28 * campos.Length),
            };
            TextBox[] tbs = new TextBox[campos.Length];
            for (int i = 0; i < campos.Length; i++)
            {
                frm.Controls.Add(new Label { Text = campos[i], Location = new System.Drawing.Point(10, 13 + 28 * i), Size = new Size(120, 20) });
                tbs[i] = new TextBox { Name = "tb" + i, Location = new System.Drawing.Point(135, 10 + 28 * i), Size = new Size(215, 20) };
                frm.Controls.Add(tbs[i]);
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(190, 14 + 28 * campos.Length) };
            Button cancela = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(275, 14 + 28 * campos.Length) };
            frm.Controls.Add(ok);
            frm.Controls.Add(cancela);
            frm.AcceptButton = ok;
            frm.CancelButton = cancela;
            return TsShowDialog.ShowDialog(frm) == DialogResult.OK ? tbs : null;
        }
    }
}
