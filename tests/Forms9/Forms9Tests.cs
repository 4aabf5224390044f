using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using DorviNia;
using Tests.Helpers;
using TkClasses;
using TkWelds;
using Xunit;

namespace Tests.Forms9
{
    /// <summary>
    /// The weld, assembly, bolt, bolt catalogue and material forms, opened as their callers open
    /// them: what they show must be what the model holds, and what is typed in them must reach
    /// the welds, the catalogue or the control that asked.
    /// </summary>
    [Collection("Forms7")]
    public class Forms9Tests
    {
        static T C<T>(Control f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

        static void Ok(Form f) => C<Button>(f, "btOK").PerformClick();

        static F Aberto<F>() where F : Form => Application.OpenForms.OfType<F>().Last();

        static TkViewPort NovoModelo()
        {
            new TkModel();
            return new TkViewPort();
        }

        static TkBarraViga Viga(TkViewPort vp, Point3D p1, Point3D p2)
        {
            var antes = vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().ToList();
            Dialogs.AutoClose(() =>
            {
                TkCommand_InsereViga.Do(false, vp);
                vp.GetLineFunc(p1, p2, out bool _);
            });
            vp.ClearAllPreviousCommandData(true);
            return vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().Except(antes).Single();
        }

        /// <summary>
        /// A 300 x 500 plate standing in the XZ plane at y; its thickness runs along +Y.
        /// </summary>
        static TkContourPlate Chapa(TkViewPort vp, double y)
        {
            var antes = vp.Model.TkObjects.GetListTkObject.OfType<TkContourPlate>().ToList();
            TkCommand_InserePlate.Do(false, vp);
            vp.GetPolylineFunc(new LinearPath(new[] { new Point3D(0, y, 0), new Point3D(500, y, 0), new Point3D(500, y, 300), new Point3D(0, y, 300) }));
            vp.ClearAllPreviousCommandData(true);
            return vp.Model.TkObjects.GetListTkObject.OfType<TkContourPlate>().Except(antes).Single();
        }

        /// <summary>
        /// Two touching plates and a bolt group across them, whose bolts run along Y.
        /// </summary>
        static TkBoltGroup Parafuso(TkViewPort vp, out TkContourPlate a, out TkContourPlate b)
        {
            a = Chapa(vp, 0);
            b = Chapa(vp, a.Espessura);
            TkBoltGroup bg = new TkBoltGroup(new Point3D(0, 0, 150), new Point3D(500, 0, 150), new TkObject[] { b, a });
            bg.Insert();
            return bg;
        }

        static Entity Ent(TkViewPort vp, object dado) => vp.Entities.Single(e => e.EntityData == dado);

        /// <summary>
        /// The weld-part command as the mouse drives it: main part, then the part welded to it.
        /// Returns the lines of the list of welds just created, shown when the command ends.
        /// </summary>
        static List<string> Solda(TkViewPort vp, TkPeca main, TkPeca sec)
        {
            var itens = new List<string>();
            Responde<TkClasses.Forms.FrmWeldJustCreated>(() =>
            {
                TkCommand_SoldaPeca.Do(false, vp);
                vp.SelectSingleEntity(Ent(vp, main));
                RunWork(vp);
                vp.SelectSingleEntity(Ent(vp, sec));
            }, f => itens.AddRange(C<ListBox>(f, "lbSoldas").Items.Cast<string>()));
            vp.ClearAllPreviousCommandData(true);
            return itens;
        }

        static void RunWork(TkViewPort vp)
        {
            while (vp.ListDoWork.Count > 0)
            {
                var w = vp.ListDoWork[0];
                vp.ListDoWork.RemoveAt(0);
                w();
            }
        }

        static TkViewPort Soldadas(out TkBarraViga a, out TkBarraViga b)
        {
            TkViewPort vp = NovoModelo();
            a = Viga(vp, new Point3D(0, 0, 0), new Point3D(3000, 0, 0));
            b = Viga(vp, new Point3D(3000, 0, 0), new Point3D(3000, 0, 3000));
            Solda(vp, a, b);
            return vp;
        }

        /// <summary>
        /// Answers the modal windows opened by the action: a form of type F is first handled by
        /// preencher, then every window is closed with OK. Returns the titles of the windows.
        /// </summary>
        static List<string> Responde<F>(Action action, Action<F> preencher) where F : Form
        {
            var texts = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        texts.Add(f.Text);
                        if (f is F frm) preencher(frm);
                        if (!f.IsDisposed && f.Visible)
                        {
                            f.DialogResult = DialogResult.OK;
                            f.Close();
                        }
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        static void Clique(Form f, string handler) =>
            f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });

        [Fact]
        public void FrmWeld_DefaultsReachTheWeldTheWeldCommandMakes()
        {
            TkViewPort vp = NovoModelo();
            TkBarraViga a = Viga(vp, new Point3D(0, 0, 0), new Point3D(3000, 0, 0));
            TkBarraViga b = Viga(vp, new Point3D(3000, 0, 0), new Point3D(3000, 0, 3000));
            TkCommand_SoldaPeca.Do(true, vp);
            FrmWeld frm = Aberto<FrmWeld>();
            int tipo0 = C<ComboBox>(frm, "cbTypeAbove").SelectedIndex;
            string tam0 = C<TextBox>(frm, "tbSizeAbove").Text;
            try
            {
                C<ComboBox>(frm, "cbTypeAbove").SelectedIndex = Array.IndexOf(WeldComboBox.types, WeldTypes.WeldTypeEnum.WELD_TYPE_SQUARE_GROOVE_SQUARE_BUTT);
                C<TextBox>(frm, "tbSizeAbove").Text = "8";
                Ok(frm);

                List<string> mostradas = Solda(vp, a, b);

                TkSolda solda = vp.Model.Welds.WeldsFromPart(b).Single();
                Assert.Equal(WeldTypes.WeldTypeEnum.WELD_TYPE_SQUARE_GROOVE_SQUARE_BUTT, solda.Above.Type);
                Assert.Equal(8, solda.Above.Size);
                Assert.Equal(new[] { a.Identificador.ID, b.Identificador.ID }, new[] { solda.WeldMainPart, solda.WeldSecnPart });
                Assert.Equal("1  " + solda.ToString(), mostradas.Single());
            }
            finally
            {
                TkCommand_SoldaPeca.Do(true, vp);
                FrmWeld volta = Aberto<FrmWeld>();
                C<ComboBox>(volta, "cbTypeAbove").SelectedIndex = tipo0;
                C<TextBox>(volta, "tbSizeAbove").Text = tam0;
                Ok(volta);
            }
        }

        [Fact]
        public void FrmWeldsPart_ShowsThePartsWeldAndItsEditChangesIt()
        {
            TkViewPort vp = Soldadas(out TkBarraViga a, out TkBarraViga b);
            TkSolda solda = vp.Model.Welds.AllWelds.Single();
            vp.SelectTkObject(b, true);
            TkViewPort_Events.OnKeyDown(vp, new KeyEventArgs(Keys.W));
            FrmWeldsPart frm = Aberto<FrmWeldsPart>();
            ListBox lista = C<ListBox>(frm, "lbSoldas");
            Assert.Single(lista.Items);

            lista.SelectedIndex = 0;
            Assert.True(Ent(vp, solda).Selected);
            C<Button>(frm, "btEditar").PerformClick();
            FrmWeld edit = Aberto<FrmWeld>();
            Assert.Equal(solda.ToString(), edit.Text);
            C<TextBox>(edit, "tbSizeAbove").Text = "12";
            C<TextBox>(edit, "tbRefText").Text = "PT";
            Ok(edit);

            Assert.Equal(12, solda.Above.Size);
            Assert.Equal("PT", solda.ReferenceText);
            // The weld is drawn again, once, with its new size.
            Assert.NotNull(Ent(vp, solda));
            frm.Close();
        }

        [Fact]
        public void FrmWeldErrors_ListsTheErrorsOfTheWeld_UntilTheWeldIsMended()
        {
            TkViewPort vp = Soldadas(out TkBarraViga a, out TkBarraViga b);
            TkSolda solda = vp.Model.Welds.AllWelds.Single();
            solda.Above.Type = WeldTypes.WeldTypeEnum.WELD_TYPE_FILLET;
            solda.Above.Size = 1;
            vp.SelectTkObject(a, true);
            CheckWeld.CheckWeldsOfAllSelectedParts(vp);
            FrmWeldErrors frm = Aberto<FrmWeldErrors>();
            ListBox soldas = C<ListBox>(frm, "lbSoldas");
            ListBox erros = C<ListBox>(frm, "lbErros");
            string pequena = CheckWeld.DescrErro(CheckWeld.ErrosEnum.SizeMtoPequeno);

            soldas.SelectedIndex = 0;
            Assert.Contains(pequena, erros.Items.Cast<string>());

            C<Button>(frm, "btEditar").PerformClick();
            FrmWeld edit = Aberto<FrmWeld>();
            C<TextBox>(edit, "tbSizeAbove").Text = "6";
            Ok(edit);
            soldas.SelectedIndex = -1;
            soldas.SelectedIndex = 0;
            Assert.DoesNotContain(pequena, erros.Items.Cast<string>());
            frm.Close();
        }

        [Fact]
        public void FrmPecasAssembly_ListsThePartsOfTheAssemblyAndItsWeight()
        {
            TkViewPort vp = Soldadas(out TkBarraViga a, out TkBarraViga b);
            TkAssembly assembly = b.Assembly.GetAssembly();
            FrmPecasAssembly frm = new FrmPecasAssembly(assembly);
            frm.Show();
            ListView lista = C<ListView>(frm, "lvPecas");

            Assert.Equal(2, lista.Items.Cast<ListViewItem>().Sum(i => int.Parse(i.SubItems[2].Text)));
            // The main part comes first; an unnumbered part shows its ID as its mark.
            Assert.Equal(a.Identificador.ID.ToString(), lista.Items[0].Text);
            Assert.EndsWith((a.Peso + b.Peso).ToString("N2"), C<Label>(frm, "lbPeso").Text);

            vp.Entities.ClearSelection();
            lista.Items[lista.Items.Count - 1].Selected = true;
            Assert.True(Ent(vp, b).Selected);
            frm.Close();
        }

        [Fact]
        public void FrmParafusoLength_LengthFollowsTheGripOfTheJoinedParts()
        {
            TkViewPort vp = NovoModelo();
            TkBoltGroup bg = Parafuso(vp, out TkContourPlate a, out TkContourPlate b);
            FrmParafusoLength frm = new FrmParafusoLength(bg);

            // Grip 2 x 6.35; + washer 4.76 + nut 19.05 + 6 extra = 42.51, so 1.3/4" (44.45).
            Assert.Equal(UserUnits.LengthString(2 * a.Espessura, 1), C<Label>(frm, "lbGrip").Text);
            Assert.StartsWith("PARAF 3/4X1.3/4", C<Label>(frm, "lbBoltLength").Text);
            Assert.Equal("1", C<Label>(frm, "lbNumWashers").Text);

            // A third plate lengthens the grip, and the bolt, to 2" (50.8).
            TkContourPlate c = Chapa(vp, 2 * a.Espessura);
            bg.AddPart(c);
            frm = new FrmParafusoLength(bg);
            Assert.StartsWith("PARAF 3/4X2 ", C<Label>(frm, "lbBoltLength").Text);
        }

        [Fact]
        public void FrmPecasParafusadas_ListsThePartsInTheirOrderAlongTheBolt()
        {
            TkViewPort vp = NovoModelo();
            TkBoltGroup bg = Parafuso(vp, out TkContourPlate a, out TkContourPlate b);
            FrmPecasParafusadas frm = new FrmPecasParafusadas(bg);
            frm.Show();
            ListView lista = C<ListView>(frm, "lvPecas");

            // The bolt holds b first, but a comes first along the bolt axis.
            Assert.Equal(new[] { a.Identificador.ID.ToString(), b.Identificador.ID.ToString() }, lista.Items.Cast<ListViewItem>().Select(i => i.Text));
            frm.Close();
        }

        [Fact]
        public void FrmItemBoltCatalog_WasherTypedThereIsSavedInTheCatalogue()
        {
            TkModel model = new TkModel();
            model.Tabelas.BoltCatalogo.AddWasherStandard("ARR-T");
            var frm = new FrmCatalogoParafusos();
            frm.Show();
            ListBox arruelas = C<ListBox>(frm, "listArruelas");
            arruelas.SelectedIndex = arruelas.Items.IndexOf("ARR-T");
            string diam = null;

            Responde<FrmItemBoltCatalog>(() => Clique(frm, "btIncluiArruela_Click"), f =>
            {
                ComboBox cb = C<ComboBox>(f, "cbDiam");
                cb.SelectedIndex = cb.Items.Count - 1;
                diam = (string)cb.SelectedItem;
                C<TextBox>(f, "tbAltura").Text = UserUnits.LengthString(5);
                C<TextBox>(f, "tbDiamExterno").Text = UserUnits.LengthString(40);
            });
            frm.Close();

            TkBolts.Washer w = model.Tabelas.BoltCatalogo.FindWasher("ARR-T", diam);
            Assert.Equal(5, w.Altura, 3);
            Assert.Equal(40, w.Diametro, 3);
        }

        [Fact]
        public void FrmAddBoltStandard_NewStandardIsInTheCatalogueWithTheBoltsCopied()
        {
            TkModel model = new TkModel();
            var frm = new FrmCatalogoParafusos();
            frm.Show();

            Responde<FrmAddBoltStandard>(() => Clique(frm, "btIncluiTipoParaf_Click"), f =>
            {
                C<TextBox>(f, "tbNome").Text = "A325-T";
                C<ComboBox>(f, "cbPorca").SelectedItem = "HEAVY";
                C<ComboBox>(f, "cbArruela").SelectedItem = "STANDARD";
                C<ComboBox>(f, "cbCopiar").SelectedItem = "A325";
                Ok(f);
            });

            TkBolts.BoltStandard novo = model.Tabelas.BoltCatalogo.FindBoltStandard("A325-T");
            Assert.Equal("HEAVY", novo.NStandard.Nome);
            Assert.Equal(model.Tabelas.BoltCatalogo.ListDiametrosBoltStandard("A325").Select(d => d.nome),
                         model.Tabelas.BoltCatalogo.ListDiametrosBoltStandard("A325-T").Select(d => d.nome));
            Assert.Contains("A325-T", C<ListBox>(frm, "listBolts").Items.Cast<string>());
            frm.Close();
        }

        [Fact]
        public void FrmAddBoltStandard_RefusesShortAndRepeatedNames()
        {
            TkModel model = new TkModel();
            int antes = model.Tabelas.BoltCatalogo.ListBoltStandards().Length;
            foreach (string nome in new[] { "AB", "A325" })
            {
                var frm = new FrmAddBoltStandard();
                frm.Show();
                C<TextBox>(frm, "tbNome").Text = nome;
                List<string> msgs = Dialogs.AutoClose(() => Ok(frm));

                // One message, and the dialog stays open.
                Assert.Single(msgs);
                Assert.NotEqual(DialogResult.OK, frm.DialogResult);
                frm.Close();
            }
            Assert.Equal(antes, model.Tabelas.BoltCatalogo.ListBoltStandards().Length);
        }

        [Fact]
        public void FrmMateriais_MaterialPickedFillsTheButtonsTextBox()
        {
            TkModel model = new TkModel();
            var tb = new TextBox();
            var bt = new ButtonMaterial { TbMaterial = tb };
            var pai = new Form();
            pai.Controls.Add(tb);
            pai.Controls.Add(bt);
            pai.Show();

            Responde<FrmMateriais>(() => bt.PerformClick(), f =>
            {
                ListView lv = C<ListView>(f, "lvMateriais");
                lv.Items.Cast<ListViewItem>().Single(i => i.Text == "A572-50").Selected = true;
            });

            Assert.Equal("A572-50", tb.Text);
            pai.Close();
        }

        [Fact]
        public void FrmParafusoLength_AStandardWithNoWasherOfThatSizeStillGivesALength()
        {
            TkViewPort vp = NovoModelo();
            TkBoltGroup bg = Parafuso(vp, out TkContourPlate a, out TkContourPlate b);
            var cat = vp.Model.Tabelas.BoltCatalogo;
            var std = cat.FindBoltStandard(bg.Material.MaterialName);
            cat.AddWasherStandard("ARR-NOVA");
            Assert.True(cat.AddBoltStandard("PAR-NOVO", std.NStandard.Nome, "ARR-NOVA", std.Standard));
            bg.Material.MaterialName = "PAR-NOVO";
            bg.Config.ThreadInMaterial = false;
            CalcBoltLength calc = new CalcBoltLength(bg);
            string comprimento = null;
            var t = System.Threading.Tasks.Task.Run(() => calc.Calcula(out comprimento, out int _));
            Assert.True(t.Wait(5000), "Calcula did not return");
            Assert.StartsWith("3/4X", comprimento);
        }
    }
}
