/*
 * Collects debug lines, each paired with an optional object, in a singleton tool window and shows
 * the paired object in the 3D model when its line is picked. Static Add* methods format a value
 * into a text line and route it through AddItem, which opens the window on first use. The lists
 * linhas and objetos are kept parallel, so the caret's line number in textBox1 indexes the object
 * for that line. CheckLinha draws a temporary preview or selects the model object for that line,
 * and a double-click appends a detailed breakdown. The check button scans every model object for
 * missing profiles, materials, meshes, boolean cuts and bolt standards.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using TkBolts;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// Top-most form whose text box lines and objetos entries correspond by position; a line with
    /// no object has a null entry.
    /// </summary>
    public class DebugWindow : Form
    {
        /// <summary>
        /// Text shown in textBox1, one entry per displayed line.
        /// </summary>
        List<string> linhas = new List<string>();
        /// <summary>
        /// Object behind each entry of linhas at the same index, or null; must grow in step with
        /// linhas.
        /// </summary>
        List<Object> objetos = new List<Object>();
        /// <summary>
        /// Preview entities currently drawn in the model by DrawEntidade; they are removed before
        /// the next preview is drawn.
        /// </summary>
        List<Entity> entidade = new List<Entity>();
        /// <summary>
        /// Model object highlighted by SelectTkObject; it is deselected before another one is
        /// selected or when an empty line is picked.
        /// </summary>
        TkObject tkSelecionado = null;
        /// <summary>
        /// Set by CheckLinha when a TkObject line is picked; only gates btDelete_Click and is
        /// cleared after use.
        /// </summary>
        TkObject tkToDelete = null;
        TkObject tkToEdit = null;

        /// <summary>
        /// Taken from TkModel.Current at construction; several preview paths check it for null
        /// before drawing.
        /// </summary>
        TkModel model;
        private TextBox textBox1;
        private Button btSeleciona;
        private Button btLimpa;
        private TextBox tbID;
        private Button btID;
        private Button btTeklaID;
        private Button btPoint;
        private Button btDelete;
        private Button btEdit;
        private Button btCheck;

        public DebugWindow()
        {
            // Set before InitializeComponent so ApplyResources loads the resources for the chosen
            // language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(TkLanguages.cLanguage.Cultura);

            InitializeComponent();
            model = TkModel.Current;
            TopMost = true;
        }


        /// <summary>
        /// Returns the first open DebugWindow, or null, so every static Add call writes to the same
        /// window.
        /// </summary>
        private static DebugWindow DebugForm
        {
            get
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is DebugWindow)
                        return f as DebugWindow;
                }
                return null;
            }
        }

        /// <summary>
        /// Shared path for every Add method: creates and shows the window if none is open, appends
        /// the line and its object together to keep the lists aligned, then rebuilds the text.
        /// </summary>
        private static void AddItem(string linha, Object obj)
        {
            DebugWindow frm = DebugForm;

            if (frm == null)
            {
                frm = new DebugWindow();
                frm.Show();
            }

            frm.linhas.Add(linha);
            frm.objetos.Add(obj);
            frm.Atualiza();
        }

        public static void Add(string linha)
        {
            AddItem(linha, null);
        }

        /// <summary>
        /// Formats each coordinate with "N2"; under a culture with '.' decimals, (1, 2.5, 3) gives
        /// "label x:1.00  y:2.50 z:3.00".
        /// </summary>
        public static void AddPoint(string linha, Point3D pto)
        {
            string s = linha + " x:" + pto.X.ToString("N2") +
                               "  y:" + pto.Y.ToString("N2") +
                               " z:" + pto.Z.ToString("N2");
            AddItem(s, pto);
        }

        public static void AddLine(string linha, Line line)
        {
            linha += " x:" + line.StartPoint.X.ToString("N2") +
                     "  y:" + line.StartPoint.Y.ToString("N2") +
                     " z:" + line.StartPoint.Z.ToString() +
                     "   x:" + line.EndPoint.X.ToString("N2") +
                     "  y:" + line.EndPoint.Y.ToString("N2") +
                     " z:" + line.EndPoint.Z.ToString();
            AddItem(linha, line);
        }

        /// <summary>
        /// Appends the object's ID to the label; a null object still adds a line, paired with null,
        /// so picking it shows nothing.
        /// </summary>
        public static void AddTkObject(string linha, TkObject obj)
        {
            if (obj != null)
            {
                string ls = linha + " ID:" + obj.Identificador.ID.ToString();
                AddItem(ls, obj);
            }
            else
                AddItem(linha + " [NULL OBJECT]", null);
        }

        /// <summary>
        /// Shows the origin and the AxisZ components; stores a clone rather than the caller's
        /// instance.
        /// </summary>
        public static void AddPlane(string linha, Plane plano)
        {
            if (plano == null)
            {
                AddItem(linha + " Null plane", null);
            }
            else
            {
                string s = linha + " Or.(" + plano.Origin.X.ToString("N2") +
                                    "," + plano.Origin.Y.ToString("N2") +
                                    "," + plano.Origin.Z.ToString("N2") +
                                    ") X:" + plano.AxisZ.X.ToString("N2") +
                                    " Y:" + plano.AxisZ.Y.ToString("N2") +
                                    " Z:" + plano.AxisZ.Z.ToString("N2");
                AddItem(s, (Plane)plano.Clone());
            }
        }

        /// <summary>
        /// Wraps the vector and its base point in a cVetor so CheckLinha can tell it apart and draw
        /// an arrow at pRef.
        /// </summary>
        public static void AddVector(string linha, Vector3D v, Point3D pto)
        {
            AddItem(linha, new cVetor(v, pto));
        }

        public static void AddEntity(string linha, Entity ent)
        {
            AddItem(linha, ent);
        }

        /// <summary>
        /// Replaces all text from linhas, which also resets the caret position in the box.
        /// </summary>
        void Atualiza()
        {
            textBox1.Lines = linhas.ToArray();
        }

        /// <summary>
        /// Pairs a direction with its start point so a vector entry can be drawn at a position.
        /// </summary>
        private class cVetor
        {
            public Vector3D v;
            public Point3D pRef;

            public cVetor(Vector3D v, Point3D pRef)
            {
                this.v = v;
                this.pRef = pRef;
            }
        }

        /// <summary>
        /// Line holding the caret; it matches an objetos index only while no entry in linhas
        /// contains a line break.
        /// </summary>
        private int index { get { return textBox1.GetLineFromCharIndex(textBox1.SelectionStart); } }

        /// <summary>
        /// Buttons are disabled first so Delete and Edit are enabled only when the picked line
        /// holds a TkObject; other objects get a temporary preview, and a null entry clears preview
        /// and selection.
        /// </summary>
        private void CheckLinha()
        {
            btDelete.Enabled = false;
            btEdit.Enabled = false;

            // Guards against the caret sitting on a line past the last stored entry, such as a
            // trailing empty line.
            if (index > -1 && index < objetos.Count)
            {
                if (objetos[index] == null)
                    ShowNothing();
                else if (objetos[index] is Point3D)
                    ShowPoint(objetos[index] as Point3D);
                else if (objetos[index] is TkObject)
                {
                    TkObject obj = objetos[index] as TkObject;
                    SelectTkObject(obj);
                    tkToDelete = obj;
                    tkToEdit = obj;
                    btDelete.Enabled = true;
                    btEdit.Enabled = true;
                }
                else if (objetos[index] is Plane)
                    ShowPlane(objetos[index] as Plane);
                else if (objetos[index] is Line)
                    ShowLine(objetos[index] as Line);
                else if (objetos[index] is cVetor)
                    ShowVector(objetos[index] as cVetor);
                else if (objetos[index] is Entity)
                    ShowEntity(objetos[index] as Entity);
            }
        }

        /// <summary>
        /// Deselects the previous object before selecting the new one so only one is highlighted;
        /// with no model nothing is selected and tkSelecionado is left as it was.
        /// </summary>
        private void SelectTkObject(TkObject obj)
        {
            if (model != null)
            {
                if (tkSelecionado != null)
                    model.ViewPorts.SelectTkObject(tkSelecionado, false);
                tkSelecionado = obj;
                model.ViewPorts.SelectTkObject(tkSelecionado, true);
            }
        }

        private void ShowEntity(Entity ent)
        {
            DrawEntidade(ent);
        }

        /// <summary>
        /// Builds a new yellow, thick point entity for the preview; the stored Point3D is not
        /// changed.
        /// </summary>
        private void ShowPoint(Point3D pto)
        {
            Entity ent = new devDept.Eyeshot.Entities.Point(pto);
            ent.Color = Color.Yellow;
            ent.ColorMethod = colorMethodType.byEntity;
            ent.LineWeight = 12;
            ent.LineWeightMethod = colorMethodType.byEntity;
            DrawEntidade(ent);
        }

        /// <summary>
        /// Recolors the stored Line itself, so it stays yellow in objetos after the preview is
        /// removed.
        /// </summary>
        private void ShowLine(Line line)
        {
            line.Color = Color.Yellow;
            line.ColorMethod = colorMethodType.byEntity;
            DrawEntidade(line);
        }

        private void ShowPlane(Plane plano)
        {
            if (model != null)
            {
                List<Entity> entList = model.DrawAuxiliar.DrawPlaneEntities(plano, Color.Yellow, null);
                DrawEntidade(entList);
            }
        }

        private void ShowVector(cVetor v)
        {
            if (model != null)
            {
                // Arrow starts at pRef and points along v.
                Mesh arrow = Mesh.CreateArrow(v.pRef, v.v, 20, 1000, 50, 100);
                DrawEntidade(arrow);
            }
        }

        /// <summary>
        /// Replaces the whole preview with the given list: all old entities leave the 3D view and
        /// every new one is drawn.
        /// </summary>
        private void DrawEntidade(List<Entity> list)
        {
            foreach (Entity ent in entidade)
                model.DrawAuxiliar.RemoveFrom3D(ent);

            entidade = list;

            foreach (Entity ent in entidade)
                model.DrawAuxiliar.Draw3D(ent);
        }

        /// <summary>
        /// Walks backwards so Remove does not skip items; a selected entity is dropped from the
        /// list but left in the view.
        /// </summary>
        private void RemoveEntities()
        {
            for (int i = entidade.Count - 1; i > -1; i--)
            {
                Entity ent = entidade[i];
                if (!ent.Selected)
                    model.DrawAuxiliar.RemoveFrom3D(ent);
                entidade.Remove(ent);
            }
        }

        /// <summary>
        /// Single-entity preview: clears the previous preview first, then draws and records the new
        /// entity.
        /// </summary>
        private void DrawEntidade(Entity ent)
        {
            RemoveEntities();

            entidade.Add(ent);
            model.DrawAuxiliar.Draw3D(ent);
        }

        /// <summary>
        /// Clears the preview and deselects the highlighted object when an empty line is picked.
        /// </summary>
        private void ShowNothing()
        {
            RemoveEntities();

            if (tkSelecionado != null)
                if (model != null)
                    model.ViewPorts.SelectTkObject(tkSelecionado, false);
            tkSelecionado = null;

            entidade.Clear();
        }

        /// <summary>
        /// KeyDown fires before the text box moves the caret, so the check is queued to run after
        /// the key is handled and reads the new line.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            BeginInvoke(new MethodInvoker(CheckLinha));
        }

        /// <summary>
        /// MouseDown runs the check directly with the caret position at that moment.
        /// </summary>
        private void textBox1_MouseDown(object sender, MouseEventArgs e)
        {
            CheckLinha();
        }

        /// <summary>
        /// Appends details for the object on the caret's line; lines without an object do nothing.
        /// </summary>
        private void textBox1_DoubleClick(object sender, EventArgs e)
        {
            if (index > -1 && index < objetos.Count)
            {
                DetalhaObjeto(objetos[index]);
            }
        }

        /// <summary>
        /// Only TkBarra, TkBoltGroup and TkContourPlate get detailed listings; any other non-null
        /// object gets a single line naming its type.
        /// </summary>
        private void DetalhaObjeto(object obj)
        {
            if (obj is TkBarra)
                AddTkBarra(obj as TkBarra);
            else if (obj is TkBoltGroup)
                AddTkParaf(obj as TkBoltGroup);
            else if (obj is TkContourPlate)
                AddTkContourPlate(obj as TkContourPlate);
            else if (obj != null)
                AddItem(TkLanguages.cLanguage.GetString("ObjTypeNotImpl")+" : " + obj.GetType().ToString(), null);
        }

        /// <summary>
        /// Each detail block starts with a blank line and a separator, then adds entries that can
        /// each be picked and previewed.
        /// </summary>
        private void AddTkContourPlate(TkContourPlate tkPlate)
        {
            AddItem("", null);
            AddItem("------------", null);
            AddTkObject("Contour plate", tkPlate);
            AddPlane(TkLanguages.cLanguage.GetString("PartPlane")+" ", tkPlate.PlanoDaPeca());
            AddPlane(TkLanguages.cLanguage.GetString("PartNormalPlane")+" ", tkPlate.PlanoNormalDaPeca());
            Point3D[] pontos = tkPlate.PlateGeometry.Pontos;
            foreach (Point3D pto in pontos)
                AddPoint(TkLanguages.cLanguage.GetString("Ponto")+" ", pto);
            ShowCortesEBolleans(tkPlate);
        }

        /// <summary>
        /// Lists each cut or fit plane with its plane as the object, then each boolean object, so
        /// all can be previewed from their lines.
        /// </summary>
        private void ShowCortesEBolleans(TkPeca tkPeca)
        {
            if (tkPeca.ListasCorte != null)
            {
                foreach (TkPlanoCorte pCorte in tkPeca.ListasCorte)
                {
                    string s = "";
                    if (pCorte.Tipo == TkPlanoCorte.eTkTipoPlanoCorte.cutPlane)
                        s = "CutPlane ";
                    else
                        s = "FitPlane ";

                    AddItem(s, pCorte.Plano);
                }
            }

            if (tkPeca.ListBooleans != null)
            {
                foreach (TkObject v in tkPeca.ListBooleans)
                {
                    AddTkObject("Boolean :", v);
                }
            }
        }

        /// <summary>
        /// Lists axis and real start, end and mid points, then the part, normal and section planes,
        /// then cuts and booleans.
        /// </summary>
        private void AddTkBarra(TkBarra barra)
        {
            AddItem("", null);
            AddItem("------------", null);
            AddTkObject("Barra", barra);
            AddPoint("Axis StartPoint", barra.Geometry.StartPoint);
            AddPoint("Axis EndPoint  ", barra.Geometry.EndPoint);
            AddPoint("Axis MidPoint  ", barra.MidPoint);
            AddPoint("Real StartPoint", barra.Geometry.RealStartPoint);
            AddPoint("Real EndPoint  ", barra.Geometry.RealEndPoint);
            AddPoint("Real MidPoint  ", barra.Geometry.RealMidPoint);
            AddPlane(TkLanguages.cLanguage.GetString("PartPlane")+" ", barra.PlanoDaPeca());
            AddPlane(TkLanguages.cLanguage.GetString("PartNormalPlane")+" ", barra.PlanoNormalDaPeca());
            AddPlane(TkLanguages.cLanguage.GetString("PartSectionPlane")+" ", barra.PlanoSecaoTransversal());
            ShowCortesEBolleans(barra);
        }

        /// <summary>
        /// Lists the bolt group's axis points and plane, then one pickable line per part in
        /// paraf.Parts.
        /// </summary>
        private void AddTkParaf(TkBoltGroup paraf)
        {
            AddItem("", null);
            AddItem("------------", null);
            AddTkObject( TkLanguages.cLanguage.GetString("Parafusos")+" ", paraf);
            AddPoint("Axis StartPoint", paraf.Geometry.StartPoint);
            AddPoint("Axis EndPoint  ", paraf.Geometry.EndPoint);
            AddPlane(TkLanguages.cLanguage.GetString("Plano")+" ", paraf.PlanoDaPeca());
            foreach (TkObject pcb in paraf.Parts)
                AddTkObject(TkLanguages.cLanguage.GetString("Peça")+" ", pcb);
        }

        /// <summary>
        /// Registers SelecEntity as the main viewport's single-selection callback and focuses it;
        /// nothing happens when there is no main viewport.
        /// </summary>
        private void btSeleciona_Click(object sender, EventArgs e)
        {
            TkViewPort viewp = model.ViewPorts.GetMainTkViewPort();
            if (viewp != null)
            {
                viewp.SelectSingleEntity = new TsDraft.DelegateSelectSingleEntity(SelecEntity);
                viewp.HelpToUser = TkLanguages.cLanguage.GetString("SelectObj");
                viewp.Focus();
            }
        }

        /// <summary>
        /// Details the model object attached to the picked entity when there is one, otherwise the
        /// entity itself.
        /// </summary>
        public void SelecEntity(Entity ent)
        {
            if (ent.EntityData is TkObject)
                DetalhaObjeto(ent.EntityData);
            else
                DetalhaObjeto(ent);
        }

        /// <summary>
        /// Starts new lists instead of clearing the old ones and removes the preview; a highlighted
        /// object stays selected.
        /// </summary>
        private void btLimpa_Click(object sender, EventArgs e)
        {
            linhas = new System.Collections.Generic.List<string>();
            objetos = new System.Collections.Generic.List<object>();
            RemoveEntities();
            Atualiza();
        }

        /// <summary>
        /// Only positive IDs are looked up; an ID with no matching object shows a message instead
        /// of adding lines.
        /// </summary>
        private void btID_Click(object sender, EventArgs e)
        {
            int tkID = TsDlg.GetTextBox(tbID, 0);
            if (tkID > 0)
            {
                TkObject tk = model.TkObjects.FindID(tkID);
                if (tk != null)
                    DetalhaObjeto(tk);
                else
                    TsShowDialog.Message(TkLanguages.cLanguage.GetString("PartNFoundID")+" " + tkID.ToString());
            }
        }

        /// <summary>
        /// Same as btID_Click but searches with FindTeklaID, with its own not-found message.
        /// </summary>
        private void btTeklaID_Click(object sender, EventArgs e)
        {
            int tkID = TsDlg.GetTextBox(tbID, 0);
            if (tkID > 0)
            {
                TkObject tk = model.TkObjects.FindTeklaID(tkID);
                if (tk != null)
                    DetalhaObjeto(tk);
                else
                    TsShowDialog.Message(TkLanguages.cLanguage.GetString("PartNFoundTkID")+" " + tkID.ToString());
            }
        }

        /// <summary>
        /// Puts the main viewport in point-picking mode with GetPoint as the callback.
        /// </summary>
        private void btPoint_Click(object sender, EventArgs e)
        {
            TkViewPort viewp = model.ViewPorts.GetMainTkViewPort();
            if (viewp != null)
            {
                viewp.gettingPoint = true;
                viewp.GetPointFunc = new TsDraft.DelegateGetPoint(GetPoint);
                viewp.HelpToUser = "Pick a point";
                viewp.Focus();
            }
        }

        /// <summary>
        /// Sets ClearCommands to true so one pick ends the mode, then logs the point as a pickable
        /// line.
        /// </summary>
        private void GetPoint(Point3D pto, out bool ClearCommands)
        {
            ClearCommands = true;
            AddPoint("Picked point :", pto);
        }

        /// <summary>
        /// The deletion is handed to ActionDeleteEntities on the current viewport; tkToDelete only
        /// decides whether it runs.
        /// </summary>
        private void btDelete_Click(object sender, EventArgs e)
        {
            if (tkToDelete != null)
            {
                ActionDeleteEntities.Do(TkViewPort.CurrentTkViewPort);
                tkToDelete = null;
            }
            btDelete.Enabled = false;
        }

        /// <summary>
        /// Opens the editor once, then clears tkToEdit and disables the button until another
        /// TkObject line is picked.
        /// </summary>
        private void btEdit_Click(object sender, EventArgs e)
        {
            if (tkToEdit != null)
            {
                OpenEditForm(tkToEdit);
                tkToEdit = null;
            }
            btEdit.Enabled = false;
        }

        /// <summary>
        /// Selects the object, then opens the editor matching its type; TkBarraViga picks FrmColuna
        /// or FrmViga from IsColuna, and other types open nothing.
        /// </summary>
        private void OpenEditForm(TkObject tk)
        {
            switch (tk)
            {
                case TkBarraViga barra:
                    barra.Select();
                    if (barra.IsColuna())
                    {
                        FrmColuna frm = new FrmColuna(TkModel.Current, TkViewPort.CurrentTkViewPort);
                        frm.BuscaSelecionadas(barra);
                        frm.Show();
                    }
                    else
                    {
                        FrmViga frm = new FrmViga(barra);
                        frm.Show();
                    }
                    break;

                case 
                    TkContourPlate plate:
                    plate.Select();
                    FrmPlate frm1 = new FrmPlate(TkViewPort.CurrentTkViewPort);
                    frm1.Plate = plate;
                    frm1.Show();
                    break;

                case TkBoltGroup parafuso:
                    parafuso.Select();
                    FrmParafuso frm2 = new FrmParafuso(TkViewPort.CurrentTkViewPort);
                    frm2.Parafuso = parafuso;
                    frm2.Show();
                    break;
            }
        }

        /// <summary>
        /// For each missing profile name, prints a heading and every beam using it, then a blank
        /// line; with n names and m beams the scan costs n·m comparisons.
        /// </summary>
        private void ListInvalidProfiles(List<string> listBitolas, List<TkBarraViga> listVigas)
        {
            if (listBitolas.Count > 0)
            {
                foreach (string s in listBitolas)
                {
                    Add("Profile "+s);
                    foreach (TkBarraViga b in listVigas)
                    {
                        if (b.Bitola == s)
                            AddTkObject("", b);
                    }
                    Add("");
                }
            }
        }

        /// <summary>
        /// Collects each TkBarraViga whose Bitola fails BitolaValida, with each failing name added
        /// once.
        /// </summary>
        private void FindProfileProblems(out List<string> listBitolas, out List<TkBarraViga> listVigas)
        {
            List<TkObject> misc = TkModel.Current.TkObjects.GetListTkObject;
            listVigas = new List<TkBarraViga>();
            listBitolas = new List<string>();
            foreach(TkObject tk in misc)
            {
                if (tk is TkBarraViga vig)
                {
                    if (!TkModel.Current.Tabelas.BitolaValida(vig.Bitola))
                    {
                        if (!listBitolas.Contains(vig.Bitola))
                            listBitolas.Add(vig.Bitola);
                        listVigas.Add(vig);
                    }
                }
            }
        }

        /// <summary>
        /// Holds the distinct bad material names and the affected parts; passed by ref to
        /// CheckMaterial.
        /// </summary>
        private struct MaterialCheck
        { public List<string> listMaterials; public List<TkObject> listObjects; }

        /// <summary>
        /// A null material name is recorded under "NULO", replaced with the default material and
        /// the part recorded; a name not found in the tables is recorded as it is, each name added
        /// once.
        /// </summary>
        static void CheckMaterial(TkPeca tkp, ref MaterialCheck check)
        {
            string m = tkp.Material.MaterialName;
            if ((object)m == null)
            {
                if (!check.listMaterials.Contains("NULO"))
                    check.listMaterials.Add("NULO");
                tkp.Material.SetMaterial(TkMaterial.MatDefault());
                check.listObjects.Add(tkp as TkObject);
            }
            else
            {
                TkMaterial mat = TkModel.Current.Tabelas.FindMaterial(m);
                if (mat == null)
                {
                    if (!check.listMaterials.Contains(m))
                        check.listMaterials.Add(m);
                    check.listObjects.Add(tkp as TkObject);
                }
            }
        }

        /// <summary>
        /// Parts whose null material was replaced now carry the default's name and are printed as
        /// corrected under "NULO"; other parts are printed under their material name.
        /// </summary>
        private void ListInvalidMaterial(List<string> listMaterials, List<TkObject> listObjects)
        {
            if (listMaterials.Count > 0)
            {
                foreach (string s in listMaterials)
                {
                    Add("Material :" + s);
                    foreach (TkObject tk in listObjects)
                    {
                        if(tk.Material.MaterialName == TkMaterial.MatDefault().Material && s=="NULO")
                            AddTkObject("Material corrected", tk);
                        else if (tk.Material.MaterialName == s)
                            AddTkObject("", tk);
                    }
                }
            }
        }

        /// <summary>
        /// Checks every TkPeca and any TkPeca among its booleans; this also replaces null materials
        /// with the default.
        /// </summary>
        private void FindMaterialProblems(out List<string> listMaterialsResult, out List<TkObject> listObjectsResult)
        {
            MaterialCheck check;
            check.listObjects = new List<TkObject>();
            check.listMaterials = new List<string>();

            List<TkObject> misc = TkModel.Current.TkObjects.GetListTkObject;
            foreach (TkObject tk in misc)
            {
                if (tk is TkPeca peca)
                {
                    CheckMaterial(peca, ref check);
                    if (peca.ListBooleans != null)
                    {
                        foreach (TkObject x in peca.ListBooleans)
                        {
                            if (x is TkPeca tkp)
                                CheckMaterial(tkp, ref check);
                        }
                    }
                }
            }

            listMaterialsResult = check.listMaterials;
            listObjectsResult = check.listObjects;
        }

        /// <summary>
        /// A part is listed whenever booleanCutProblems is non-null.
        /// </summary>
        private void FindBooleanproblems(out List<TkPeca> listPecas)
        {
            List<TkObject> misc = TkModel.Current.TkObjects.GetListTkObject;
            listPecas = new List<TkPeca>();
            foreach (TkObject tk in misc)
            {
                if (tk is TkPeca peca)
                {
                    if (peca.booleanCutProblems != null)
                        listPecas.Add(peca);
                }
            }
        }

        /// <summary>
        /// Prints a blank line and the heading only when the list is not empty.
        /// </summary>
        private void ListPecas(List<TkPeca> listPecas, string help)
        {
            if (listPecas.Count > 0)
            {
                Add("");
                Add(help);
                foreach (TkPeca p in listPecas)
                {
                    AddTkObject("", p);
                }
            }
        }

        private void FindMeshProblems(out List<TkPeca> listPecas)
        {
            List<TkObject> misc = TkModel.Current.TkObjects.GetListTkObject;
            listPecas = new List<TkPeca>();
            foreach (TkObject tk in misc)
            {
                if (tk is TkPeca peca)
                {
                    if (peca.MeshIsNull)
                        listPecas.Add(peca);
                }
            }
        }

        /// <summary>
        /// The name checked against the bolt catalogue is taken from the group's material name;
        /// each missing name is added once.
        /// </summary>
        private void FindBoltProblems(out List<string> listBoltMissingStandards)
        {
            List<TkObject> misc = TkModel.Current.TkObjects.GetListTkObject;
            listBoltMissingStandards = new List<string>();
            foreach (TkObject tk in misc)
            {
                if (tk is TkBoltGroup peca)
                {
                    string stdName = peca.Material.MaterialName;
                    if (!TkModel.Current.Tabelas.BoltCatalogo.ExisteBoltStandard(stdName))
                    {
                        if (!listBoltMissingStandards.Contains(stdName))
                            listBoltMissingStandards.Add(stdName);
                    }
                }
            }
        }

        private void ListBoltproblems(List<string> listMissingStandards)
        {
            if (listMissingStandards.Count > 0)
            {
                Add("");
                Add("Missing bolt standards:");
                foreach (string s in listMissingStandards)
                    Add(s);
            }
        }

        /// <summary>
        /// All five scans run before any output so the summary counts come first; the material scan
        /// must run before ListInvalidMaterial, which relies on the replaced defaults to print
        /// corrected parts.
        /// </summary>
        private void btProfiles_Click(object sender, EventArgs e)
        {
            FindProfileProblems(out List<string> listBitolas,
                                out List<TkBarraViga> listVigas);

            FindMaterialProblems(out List<string> listMaterials,
                                 out List<TkObject> listObjects);

            FindBooleanproblems(out List<TkPeca> lPecas);

            FindMeshProblems(out List<TkPeca> listPecas);

            FindBoltProblems(out List<string> listBoltMissingStandards);

            // Counts are of distinct names for profiles, materials and bolt standards, and of
            // parts for boolean and mesh problems.
            Add("Profiles not found          : " + listBitolas.Count.ToString());
            Add("Materials not found         : " + listMaterials.Count.ToString());
            Add("Parts with boolean problem  : " + lPecas.Count.ToString());
            Add("Parts without mesh          : " + listPecas.Count.ToString());
            Add("Bolts standards missing     : " + listBoltMissingStandards.Count.ToString());
            Add("");

            ListInvalidProfiles(listBitolas, listVigas);
            ListInvalidMaterial(listMaterials, listObjects);
            ListPecas(lPecas, "Parts with boolean problems");
            ListPecas(listPecas, "Parts without a mesh");
            ListBoltproblems(listBoltMissingStandards);
        }


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only when called from Dispose(); the base class then
            // releases the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DebugWindow));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.btSeleciona = new System.Windows.Forms.Button();
            this.btLimpa = new System.Windows.Forms.Button();
            this.tbID = new System.Windows.Forms.TextBox();
            this.btID = new System.Windows.Forms.Button();
            this.btTeklaID = new System.Windows.Forms.Button();
            this.btPoint = new System.Windows.Forms.Button();
            this.btDelete = new System.Windows.Forms.Button();
            this.btEdit = new System.Windows.Forms.Button();
            this.btCheck = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.BackColor = System.Drawing.SystemColors.Desktop;
            this.textBox1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.textBox1.Name = "textBox1";
            this.textBox1.DoubleClick += new System.EventHandler(this.textBox1_DoubleClick);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBox1_MouseDown);
            // 
            // btSeleciona
            // 
            resources.ApplyResources(this.btSeleciona, "btSeleciona");
            this.btSeleciona.Name = "btSeleciona";
            this.btSeleciona.UseVisualStyleBackColor = true;
            this.btSeleciona.Click += new System.EventHandler(this.btSeleciona_Click);
            // 
            // btLimpa
            // 
            resources.ApplyResources(this.btLimpa, "btLimpa");
            this.btLimpa.Name = "btLimpa";
            this.btLimpa.UseVisualStyleBackColor = true;
            this.btLimpa.Click += new System.EventHandler(this.btLimpa_Click);
            // 
            // tbID
            // 
            resources.ApplyResources(this.tbID, "tbID");
            this.tbID.Name = "tbID";
            // 
            // btID
            // 
            resources.ApplyResources(this.btID, "btID");
            this.btID.Name = "btID";
            this.btID.UseVisualStyleBackColor = true;
            this.btID.Click += new System.EventHandler(this.btID_Click);
            // 
            // btTeklaID
            // 
            resources.ApplyResources(this.btTeklaID, "btTeklaID");
            this.btTeklaID.Name = "btTeklaID";
            this.btTeklaID.UseVisualStyleBackColor = true;
            this.btTeklaID.Click += new System.EventHandler(this.btTeklaID_Click);
            // 
            // btPoint
            // 
            resources.ApplyResources(this.btPoint, "btPoint");
            this.btPoint.Name = "btPoint";
            this.btPoint.UseVisualStyleBackColor = true;
            this.btPoint.Click += new System.EventHandler(this.btPoint_Click);
            // 
            // btDelete
            // 
            resources.ApplyResources(this.btDelete, "btDelete");
            this.btDelete.Name = "btDelete";
            this.btDelete.UseVisualStyleBackColor = true;
            this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
            // 
            // btEdit
            // 
            resources.ApplyResources(this.btEdit, "btEdit");
            this.btEdit.Name = "btEdit";
            this.btEdit.UseVisualStyleBackColor = true;
            this.btEdit.Click += new System.EventHandler(this.btEdit_Click);
            // 
            // btCheck
            // 
            resources.ApplyResources(this.btCheck, "btCheck");
            this.btCheck.Name = "btCheck";
            this.btCheck.UseVisualStyleBackColor = true;
            this.btCheck.Click += new System.EventHandler(this.btProfiles_Click);
            // 
            // DebugWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btCheck);
            this.Controls.Add(this.btEdit);
            this.Controls.Add(this.btDelete);
            this.Controls.Add(this.btPoint);
            this.Controls.Add(this.btTeklaID);
            this.Controls.Add(this.btID);
            this.Controls.Add(this.tbID);
            this.Controls.Add(this.btLimpa);
            this.Controls.Add(this.btSeleciona);
            this.Controls.Add(this.textBox1);
            this.Name = "DebugWindow";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
