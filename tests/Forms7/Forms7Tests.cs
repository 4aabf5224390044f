using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using DorviNia;
using TkClasses;
using Xunit;

namespace Tests.Forms7
{
    /// <summary>
    /// The settings forms that the insert commands open with the right button, and the edit forms
    /// of existing objects: what is typed in them must reach the object the command creates next,
    /// or the object edited, and an edit must come back with one undo.
    /// </summary>
    public class Forms7Tests
    {
        static T C<T>(Control f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

        static void Ok(Form f) => C<Button>(f, "btOK").PerformClick();

        static TkViewPort NovoModelo()
        {
            new TkModel();
            return new TkViewPort();
        }

        static List<T> Objetos<T>(TkViewPort vp) => vp.Model.TkObjects.GetListTkObject.OfType<T>().ToList();

        static void Linha(TkViewPort vp, double x1, double x2) => vp.GetLineFunc(new Point3D(x1, 0, 0), new Point3D(x2, 0, 0), out bool _);

        [Fact]
        public void FrmViga_ValuesReachTheNextInsertedBeam()
        {
            TkViewPort vp = NovoModelo();
            TkBarraVigaDefault d = TkBarraViga.default_viga;
            string nome = d.Nome; TkPosition pos = d.Position; double dx1 = d.StartEndOffset.Dx1;
            try
            {
                FrmViga frm = new FrmViga(vp.Model, vp);
                frm.Show();
                C<TextBox>(frm, "tbNome").Text = "B-FORM";
                C<ComboBoxPlane>(frm, "cbPlano").Plano = TkPosition.eTkVigaPlane.Left;
                C<TextBoxLength>(frm, "tbOffset0").Number = 25;
                Ok(frm);
                TkCommand_InsereViga.Do(false, vp);
                Linha(vp, 0, 4000);
                TkBarraViga viga = Objetos<TkBarraViga>(vp).Single();
                Assert.Equal("B-FORM", viga.Nome);
                Assert.Equal(TkPosition.eTkVigaPlane.Left, viga.Geometry.Plano);
                Assert.Equal(25, viga.Geometry.Dx1);
                Assert.False(frm.Visible);
            }
            finally { d.Nome = nome; d.Position = pos; d.StartEndOffset.Dx1 = dx1; }
        }

        [Fact]
        public void FrmViga_EditsTheBeamOnOkAndUndoRestoresIt()
        {
            TkViewPort vp = NovoModelo();
            TkCommand_InsereViga.Do(false, vp);
            Linha(vp, 0, 4000);
            TkBarraViga viga = Objetos<TkBarraViga>(vp).Single();
            string nome = viga.Nome;
            FrmViga frm = new FrmViga(viga);
            frm.Show();
            Assert.Equal(nome, C<TextBox>(frm, "tbNome").Text);
            C<TextBox>(frm, "tbNome").Text = "EDITED";
            C<TextBox>(frm, "tbClasse").Text = "7";
            Ok(frm);
            Assert.Equal("EDITED", viga.Nome);
            Assert.Equal("7", viga.Classe);
            UndoManager.Undo();
            Assert.Equal(nome, viga.Nome);
        }

        [Fact]
        public void FrmViga_CancelLeavesTheDefaults()
        {
            TkViewPort vp = NovoModelo();
            string nome = TkBarraViga.default_viga.Nome;
            FrmViga frm = new FrmViga(vp.Model, vp);
            frm.Show();
            C<TextBox>(frm, "tbNome").Text = "NOT-KEPT";
            C<Button>(frm, "btCancelar").PerformClick();
            Assert.Equal(nome, TkBarraViga.default_viga.Nome);
        }

        [Fact]
        public void FrmColuna_TopAndNameReachTheNextColumn_AndEditAnExistingOne()
        {
            TkViewPort vp = NovoModelo();
            TkBarraVigaDefault d = TkBarraViga.default_coluna;
            string nome = d.Nome; double top = d.Top;
            try
            {
                FrmColuna frm = new FrmColuna(vp.Model, vp);
                frm.Show();
                C<TextBox>(frm, "tbNome").Text = "C-FORM";
                C<TextBoxLength>(frm, "tbTop").Number = 3500;
                Ok(frm);
                TkCommand_InsereColuna.Do(false, vp);
                vp.GetPointFunc(new Point3D(100, 200, 0), out bool _);
                TkBarraViga col = Objetos<TkBarraViga>(vp).Single();
                Assert.Equal("C-FORM", col.Nome);
                Assert.Equal(3500, col.Geometry.EndPoint.Z);

                FrmColuna edit = new FrmColuna(vp.Model, vp);
                edit.BuscaSelecionadas(col);
                edit.Show();
                Assert.Equal(3500, C<TextBoxLength>(edit, "tbTop").Number);
                C<TextBoxLength>(edit, "tbTop").Number = 2800;
                Ok(edit);
                Assert.Equal(2800, col.Geometry.Top);
                Assert.Equal(3500, d.Top);
            }
            finally { d.Nome = nome; d.Top = top; }
        }

        [Fact]
        public void FrmVigaTwin_PairingAndDistanceReachTheNextTwin()
        {
            TkViewPort vp = NovoModelo();
            TkBarraVigaDefault d = TkBarraViga.default_twin;
            TkBarraTwin.eTipo tipo = d.TipoTwin; double dist = d.DistanciaTwin;
            try
            {
                FrmVigaTwin frm = new FrmVigaTwin(vp.Model, vp);
                frm.Show();
                C<ComboBox>(frm, "cbTipo").SelectedIndex = (int)TkBarraTwin.eTipo.U1;
                C<TextBoxLength>(frm, "tbDistancia").Number = 16;
                Ok(frm);
                TkCommand_InsereTwin.Do(false, vp);
                Linha(vp, 0, 3000);
                TkBarraTwin twin = Objetos<TkBarraTwin>(vp).Single();
                Assert.Equal(TkBarraTwin.eTipo.U1, twin.Tipo);
                Assert.Equal(16, twin.Distancia);
            }
            finally { d.TipoTwin = tipo; d.DistanciaTwin = dist; }
        }

        [Fact]
        public void FrmPlate_ProfileReachesTheNextPlate_AndEditChangesThePlate()
        {
            TkViewPort vp = NovoModelo();
            TkContourPlateDefault d = TkContourPlate.Default;
            double esp = d.Espessura; string letras = d.Letras;
            try
            {
                FrmPlate frm = new FrmPlate(vp);
                frm.Show();
                C<TextBox>(frm, "tbBitola").Text = "PL19";
                Ok(frm);
                TkCommand_InserePlate.Do(false, vp);
                vp.GetPolylineFunc(new LinearPath(new Point3D[] { new Point3D(0, 0, 0), new Point3D(500, 0, 0), new Point3D(500, 300, 0), new Point3D(0, 300, 0) }));
                TkContourPlate plate = Objetos<TkContourPlate>(vp).Single();
                Assert.Equal(19, plate.Espessura);

                FrmPlate edit = new FrmPlate(vp) { Plate = plate };
                edit.Show();
                C<TextBox>(edit, "tbBitola").Text = "PL8";
                Ok(edit);
                Assert.Equal(8, plate.Espessura);
                UndoManager.Undo();
                Assert.Equal(19, plate.Espessura);
            }
            finally { d.Espessura = esp; d.Letras = letras; }
        }

        [Fact]
        public void FrmPlate_UnreadableProfileKeepsTheDefaultThickness()
        {
            TkViewPort vp = NovoModelo();
            double esp = TkContourPlate.Default.Espessura;
            FrmPlate frm = new FrmPlate(vp);
            frm.Show();
            C<TextBox>(frm, "tbBitola").Text = "PL";
            Ok(frm);
            Assert.Equal(esp, TkContourPlate.Default.Espessura);
        }

        [Fact]
        public void FrmParafuso_ValuesReachTheNextBoltGroup_AndEditChangesTheGroup()
        {
            TkViewPort vp = NovoModelo();
            TkCommand_InsereViga.Do(false, vp);
            Linha(vp, 0, 4000);
            foreach (Entity ent in vp.Entities) ent.Selected = ent.EntityData is TkBarraViga;
            double diam = TkBoltGroupDiamDefault();
            try
            {
                FrmParafuso frm = new FrmParafuso(vp);
                frm.Show();
                C<TextBoxLength>(frm, "tbDiam").Number = 22.2;
                C<CheckBox>(frm, "ckSegundaPorca").Checked = true;
                Ok(frm);
                TkCommand_InsereParafuso.Do(false, vp);
                vp.GetLineFunc(new Point3D(1000, 0, -100), new Point3D(1000, 0, 100), out bool _);
                TkBoltGroup paraf = Objetos<TkBoltGroup>(vp).Single();
                Assert.Equal(22.2, paraf.Diam);
                Assert.True(paraf.Config.SegundaPorca);

                FrmParafuso edit = new FrmParafuso(vp) { Parafuso = paraf };
                edit.Show();
                C<TextBoxLength>(edit, "tbDiam").Number = 12.7;
                C<CheckBox>(edit, "ckSoFuro").Checked = true;
                Ok(edit);
                Assert.Equal(12.7, paraf.Diam);
                Assert.True(paraf.Config.SoFuro);
                UndoManager.Undo();
                Assert.Equal(22.2, paraf.Diam);
            }
            finally { SetDiam(diam); }
        }

        static double TkBoltGroupDiamDefault() => new TkBoltGroup(new Point3D(0, 0, 0), new Point3D(0, 0, 1), new TkObject[0]).Diam;

        static void SetDiam(double diam)
        {
            FrmParafuso frm = new FrmParafuso(null);
            frm.Show();
            C<TextBoxLength>(frm, "tbDiam").Number = diam;
            C<CheckBox>(frm, "ckSegundaPorca").Checked = false;
            Ok(frm);
        }

        [Fact]
        public void FrmNutsWashes_CountsReachTheNextStack()
        {
            TkViewPort vp = NovoModelo();
            int porcas = DefaultNutWasher.DefaultNut.Quant, arruelas = DefaultNutWasher.DefaultWasher.Quant;
            try
            {
                FrmNutsWashes frm = new FrmNutsWashes(vp);
                frm.Show();
                C<TextBox>(frm, "tbQuantPorca").Text = "2";
                C<TextBox>(frm, "tbQuantArr").Text = "3";
                Ok(frm);
                TkCommand_InsereNutWashes.Do(false, vp);
                Linha(vp, 0, 100);
                Assert.Equal(5, Objetos<TkBarraViga>(vp).Count);
            }
            finally { DefaultNutWasher.DefaultNut.Quant = porcas; DefaultNutWasher.DefaultWasher.Quant = arruelas; }
        }

        [Fact]
        public void FrmLine_ColourAndExtensionReachTheNextLine()
        {
            TkViewPort vp = NovoModelo();
            Color cor = TkLine.default_cor; double ext = TkLine.default_Extension;
            try
            {
                FrmLine frm = new FrmLine();
                frm.Show();
                C<ComboBox>(frm, "cbCor").SelectedIndex = 2;
                C<TextBoxLength>(frm, "tbExtensao").Number = 250;
                Ok(frm);
                TkCommand_InsereLinha.Do(false, vp);
                Linha(vp, 0, 1000);
                TkLine linha = Objetos<TkLine>(vp).Single();
                Assert.Equal(Color.Blue.ToArgb(), linha.Cor.ToArgb());
                Assert.Equal(250, linha.Extension);
            }
            finally { TkLine.default_cor = cor; TkLine.default_Extension = ext; }
        }

        [Fact]
        public void FrmTkPonto_CoordinatesButtonInsertsThePoint()
        {
            TkViewPort vp = NovoModelo();
            FrmTkPonto frm = new FrmTkPonto(vp);
            frm.Show();
            C<TextBoxLength>(frm, "tbX").Number = 10;
            C<TextBoxLength>(frm, "tbY").Number = 20;
            C<TextBoxLength>(frm, "tbZ").Number = 30;
            C<Button>(frm, "btCoord").PerformClick();
            TkPonto p = Objetos<TkPonto>(vp).Single();
            Assert.Equal(new[] { 10.0, 20, 30 }, new[] { p.Position.X, p.Position.Y, p.Position.Z });
            Assert.True(frm.Visible);
        }

        static TkContourPlate Chapa(TkViewPort vp)
        {
            TkCommand_InserePlate.Do(false, vp);
            vp.GetPolylineFunc(new LinearPath(new Point3D[] { new Point3D(0, 0, 0), new Point3D(500.004, 0, 0), new Point3D(500, 300, 0), new Point3D(0, 300, 0) }));
            return Objetos<TkContourPlate>(vp).Single();
        }

        [Fact]
        public void FrmEditContour_ChangedRowMovesThePoint_AndUndoPutsItBack()
        {
            TkViewPort vp = NovoModelo();
            TkContourPlate plate = Chapa(vp);
            TkContour contour = plate.PlateGeometry.PlateContour;
            FrmEditContour frm = new FrmEditContour(contour, plate, vp);
            frm.Show();
            DataGridView dg = C<DataGridView>(frm, "dgPontos");
            dg.Rows[2].Cells[0].Value = UserUnits.LengthString(450);
            dg.Rows[2].Cells[3].Value = "Curved";
            dg.Rows[2].Cells[4].Value = UserUnits.LengthString(40);
            Ok(frm);
            TkContourPoint p = contour.PointCollection.Points[2];
            Assert.Equal(450, p.X, 6);
            Assert.Equal(TkContourPoint.eTipoChamfer.ROUNDING, p.Tipo);
            Assert.Equal(40, p.Raio, 6);
            UndoManager.Undo();
            Assert.Equal(500, plate.PlateGeometry.PlateContour.PointCollection.Points[2].X, 6);
        }

        [Fact]
        public void FrmEditContour_UntouchedRowsKeepTheirExactValues()
        {
            TkViewPort vp = NovoModelo();
            TkContourPlate plate = Chapa(vp);
            TkContour contour = plate.PlateGeometry.PlateContour;
            TkContourPoint antes = contour.PointCollection.Points[1];
            FrmEditContour frm = new FrmEditContour(contour, plate, vp);
            frm.Show();
            C<DataGridView>(frm, "dgPontos").Rows[0].Cells[1].Value = UserUnits.LengthString(10);
            Ok(frm);
            Assert.Same(antes, contour.PointCollection.Points[1]);
            Assert.Equal(500.004, contour.PointCollection.Points[1].X);
            Assert.Equal(10, contour.PointCollection.Points[0].Y, 6);
        }

        [Fact]
        public void FrmNutsWashes_OpensWhenTheTableHasNoNuts()
        {
            TkViewPort vp = NovoModelo();
            foreach (WeldeTia.TkBitola b in vp.Model.Tabelas.TabelaPerfis.ListaPerfis.Where(b => b is WeldeTia.TkBitolaPorca).ToList())
                vp.Model.Tabelas.TabelaPerfis.Remove(b);
            FrmNutsWashes frm = new FrmNutsWashes(vp);
            frm.Show();
            Assert.Empty(C<ComboBox>(frm, "cbPerfilPorca").Items);
            frm.Close();
        }
    }
}
