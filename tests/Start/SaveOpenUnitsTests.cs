using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devDept.Geometry;
using DorviNia;
using TkClasses;
using TkLanguages;
using Tests.Helpers;
using Xunit;

namespace Tests.Start
{
    /// <summary>Saving and opening from the main window's menu, redo, area units, the language menu and autosave.</summary>
    [Collection("Forms7")]
    public class SaveOpenUnitsTests
    {
        static void Clica(Form janela, params string[] caminho)
        {
            ToolStripMenuItem m = janela.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == caminho[0]);
            foreach (string texto in caminho.Skip(1))
                m = m.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == texto);
            m.PerformClick();
        }

        static TkBarraViga Coluna(TkViewPort vp, double x)
        {
            TkCommand_InsereColuna.Do(false, vp);
            vp.GetPointFunc(new Point3D(x, 0, 0), out bool _);
            vp.ClearAllPreviousCommandData(true);
            vp.ListDoWork.Clear();
            return vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().Last();
        }

        static void Pick(TkViewPort vp, TkObject tk) =>
            vp.SelectByPick(vp.Entities.First(e => e.EntityData == tk), true, TsDraft.TipoSelecaoEnum.Pick);

        static string Pasta() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "i15-" + Guid.NewGuid().ToString("N"))).FullName;

        [Fact]
        public void SaveAs_ThenSave_KeepsOneModelInItsFolder_AndItOpensWithItsAutosaveBeside()
        {
            string pasta = Pasta();
            try
            {
                using (var janela = new global::Start.MainWindow())
                {
                    janela.LigaModelo(new TkModel());
                    Coluna(TkViewPort.CurrentTkViewPort, 0);
                    Parts.FileDialogs.Answer(Path.Combine(pasta, "m1.mod"), () => Clica(janela, "&File", "Save &as..."));
                    for (int i = 0; i < 3; i++)
                        Assert.Empty(Dialogs.AutoClose(() => Clica(janela, "&File", "&Save")));
                    Clica(janela, "&File", "&New");
                    string modelo = Path.Combine(pasta, "m1", "m1.mod");
                    Parts.FileDialogs.Answer(modelo, () => Clica(janela, "&File", "&Open..."));

                    Assert.Equal("Steel 3D - m1", janela.Text);
                    Assert.Equal(new[] { modelo }, Directory.GetFiles(pasta, "*mod", SearchOption.AllDirectories));
                    Assert.Equal(new[] { "Attributes", "AutoSave", "Drawings" }, Directory.GetDirectories(Path.Combine(pasta, "m1")).Select(Path.GetFileName).OrderBy(n => n));
                    Assert.True(File.Exists(Path.Combine(pasta, "m1", "TabPerfis.tab")));
                    TkViewPort vp = TkViewPort.CurrentTkViewPort;
                    TkBarraViga coluna = vp.Model.TkObjects.GetListTkObject.OfType<TkBarraViga>().Single();

                    vp.Model.AutoSave.TempoMin = -1;
                    Pick(vp, coluna);
                    Assert.Single(Directory.GetFiles(Path.Combine(pasta, "m1", "AutoSave"), "m1_AutoSave_*.mod"));
                }
            }
            finally
            {
                TkModelPath.FileName = null;
                Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void OpenOfAFileThatIsNoModel_LeavesANewUnnamedModel()
        {
            string pasta = Pasta();
            string arquivo = Path.Combine(pasta, "notamodel.mod");
            File.WriteAllText(arquivo, "not a model");
            try
            {
                using (var janela = new global::Start.MainWindow())
                {
                    janela.LigaModelo(new TkModel());
                    Parts.FileDialogs.Answer(arquivo, () => Clica(janela, "&File", "&Open..."));
                    Assert.Equal("Steel 3D - " + cLanguage.GetString("FileNoName"), janela.Text);
                    var shown = Dialogs.AutoClose(() => Clica(janela, "&File", "&Save"), DialogResult.Cancel);
                    Assert.StartsWith("Save File|", shown.Single());
                    Assert.Equal("not a model", File.ReadAllText(arquivo));
                }
            }
            finally
            {
                TkModelPath.FileName = null;
                Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void RedoAfterANewCommand_DoesNothing_WhileUndoAndRedoOfMoveAndDeleteWork()
        {
            using (var janela = new global::Start.MainWindow())
            {
                janela.LigaModelo(new TkModel());
                TkViewPort vp = TkViewPort.CurrentTkViewPort;
                UndoManager.ClearAll();
                TkBarraViga coluna = Coluna(vp, 0);
                vp.SelectTkObject(coluna);
                Clica(janela, "&Edit", "Move", "Quick");
                vp.GetLineFunc(new Point3D(0, 0, 0), new Point3D(1000, 0, 0), out bool _);
                Assert.Equal(1000, coluna.Geometry.StartPoint.X, 6);
                Clica(janela, "&Edit", "Undo");
                Assert.Equal(0, coluna.Geometry.StartPoint.X, 6);

                vp.ClearAllPreviousCommandData(true);
                vp.SelectTkObject(coluna);
                Clica(janela, "&Edit", "Delete");
                Clica(janela, "&Edit", "Redo");
                Assert.Empty(vp.Model.TkObjects.GetListTkObject);
                Assert.DoesNotContain(vp.Entities, e => e.EntityData == coluna);
                Assert.Equal(0, coluna.Geometry.StartPoint.X, 6);

                Clica(janela, "&Edit", "Undo");
                Assert.Single(vp.Model.TkObjects.GetListTkObject);
                Clica(janela, "&Edit", "Redo");
                Assert.Empty(vp.Model.TkObjects.GetListTkObject);
            }
        }

        [Fact]
        public void ProfileArea_ShowsAndReadsEveryAreaUnit()
        {
            UserUnits.AreaUnitsEnum antes = UserUnits.AreaUnit;
            try
            {
                UserUnits.AreaUnit = UserUnits.AreaUnitsEnum.mm2;
                using (var frm = new FrmTabPerfis(new TkModel()) { SelecBitola = "W150X13" })
                {
                    frm.Show();
                    Assert.Equal("1660.00", frm.Controls.Find("tbArea", true)[0].Text);
                }
                UserUnits.AreaUnit = UserUnits.AreaUnitsEnum.m2;
                Assert.Equal("0.00166", UserUnits.AreaString(16.6, 5));
                UserUnits.AreaUnit = UserUnits.AreaUnitsEnum.ft2;
                Assert.Equal("0.0179", UserUnits.AreaString(16.6, 4));
                foreach (UserUnits.AreaUnitsEnum u in Enum.GetValues(typeof(UserUnits.AreaUnitsEnum)))
                {
                    UserUnits.AreaUnit = u;
                    Assert.Equal(16.6, UserUnits.AreaToCm2(UserUnits.AreaString(16.6, 8)), 4);
                }
            }
            finally { UserUnits.AreaUnit = antes; }
        }

        [Fact]
        public void ProfileFlangeAngle_KeepsItsRadians_WhenLengthsAreInInches()
        {
            UserUnits.LenghtUnitsEnum antes = UserUnits.LengthUnit;
            try
            {
                UserUnits.LengthUnit = UserUnits.LenghtUnitsEnum.in_dec;
                TkModel model = new TkModel();
                using (var frm = new FrmTabPerfis(model) { SelecBitola = "I4''x11,45" })
                {
                    frm.Show();
                    Assert.Equal("rad", frm.Controls.Find("lbLenght5", true)[0].Text);
                    ((Button)frm.Controls.Find("btAlterar", true)[0]).PerformClick();
                }
                Assert.Equal(0.1, ((WeldeTia.TkBitolaIW)model.Tabelas.TabelaPerfis.FindBitola("I4''x11,45")).AngMesaRad, 6);
            }
            finally { UserUnits.LengthUnit = antes; }
        }

        [Fact]
        public void LanguageItems_SaveTheChoiceForTheNextStart()
        {
            PropertyInfo cultura = typeof(cLanguage).GetProperty("cultura_nome", BindingFlags.NonPublic | BindingFlags.Static);
            var settings = (ApplicationSettingsBase)typeof(cLanguage).Assembly.GetType("TkLanguages.Properties.Settings").GetProperty("Default").GetValue(null);
            string antes = cLanguage.Cultura;
            try
            {
                using (var janela = new global::Start.MainWindow())
                {
                    janela.LigaModelo(new TkModel());
                    cultura.SetValue(null, "en-US");
                    Assert.Single(Dialogs.AutoClose(() => Clica(janela, "&Catalogues", "Português")));
                    settings.Reload();
                    Assert.Equal("pt-BR", settings["NomeCultura"]);

                    // After the next start the language is Portuguese, and English brings it back.
                    cultura.SetValue(null, "pt-BR");
                    Assert.Single(Dialogs.AutoClose(() => Clica(janela, "&Catalogues", "English")));
                    settings.Reload();
                    Assert.Equal("en-US", settings["NomeCultura"]);
                }
            }
            finally
            {
                cultura.SetValue(null, antes);
                settings["NomeCultura"] = antes;
                settings.Save();
            }
        }

        [Fact]
        public void AutoSave_OnANeverSavedModel_WritesNothingAndAsksNothing()
        {
            new TkModel();
            TkViewPort vp = new TkViewPort();
            TkBarraViga coluna = Coluna(vp, 0);
            TkModelPath.FileName = null;
            vp.Model.AutoSave.TempoMin = -1;
            Assert.Empty(Dialogs.AutoClose(() => Pick(vp, coluna), DialogResult.Cancel));
            Assert.True(TkModelPath.IsFileNameNull);
        }
    }
}
