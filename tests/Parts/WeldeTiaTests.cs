using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using WeldeTia;
using Xunit;

namespace Tests.Parts
{
    public class WeldeTiaTests
    {
        [Fact]
        public void ParametricProfile_SectionAreaFromItsDimensions()
        {
            var tabela = new TabelaBitolas(false);
            var ps = Assert.IsType<TkBitolaIW>(tabela.FindBitola("PS200X100X10X6"));
            Assert.Equal(200, ps.H);
            Assert.Equal(6, ps.Tw);
            // web 200x6 plus two flange outstands 2x47x10 each: 12 + 18.8 cm2
            Assert.Equal(30.8, ps.Area, 6);
            // T: web 100x8 plus flange outstands (200-8)x10: 8 + 19.2 cm2
            Assert.Equal(27.2, Assert.IsType<TkBitolaT>(tabela.FindBitola("T100X200X10X8")).Area, 6);
            // nut 20 across flats: hexagon sqrt(3)/2*20^2 less the 10 mm hole
            Assert.Equal((Math.Sqrt(3) / 2 * 400 - Math.PI * 25) / 100, new TkBitolaPorca("NUT20", 20, 10, 10).Area, 6);
            // a zero dimension gives no profile
            Assert.Null(tabela.FindBitola("PS200X0X10X6"));
        }

        [Fact]
        public void SquareWasher_ListsItsSideHoleAndThicknessOnce()
        {
            new TkBitolaArruelaQuadrada("ARQ22", 50, 22, 5).GetListProperties(out var nomes, out var props, out var unidades);
            Assert.Equal(new[] { "Height", "Diam Int.", "Thickness" }, nomes.Skip(3));
            Assert.Equal(new object[] { 50.0, 22.0, 5.0 }, props.Skip(3));
            Assert.Equal(6, unidades.Count);
        }

        [Fact]
        public void ProfileCatalog_SavedAndLoaded_KeepsEveryProfile()
        {
            var tabela = new TabelaBitolas(true);
            string file = Path.Combine(Path.GetTempPath(), "low_perfis_" + Guid.NewGuid() + ".tab");
            var loaded = new TabelaBitolas(false);
            bool ok = false;
            var msgs = Tests.Helpers.Dialogs.AutoClose(() =>
            {
                tabela.SalvaTabela(file);
                ok = global::DorviNia.LoadSave.Load(loaded, file);
            });
            File.Delete(file);
            Assert.Empty(msgs);
            Assert.True(ok);
            Assert.True(tabela.ListaPerfis.Count > 10);
            Assert.Equal(tabela.ListaPerfis.Count, loaded.ListaPerfis.Count);
            foreach (TkBitola b in tabela.ListaPerfis)
            {
                TkBitola c = loaded.FindBitola(b.Bitola);
                Assert.Equal(b.GetType(), c.GetType());
                b.GetListProperties(out var n1, out var p1, out var u1);
                c.GetListProperties(out var n2, out var p2, out var u2);
                Assert.Equal(p1, p2);
            }
        }

        const string Lis =
            "PROFILE DATABASE EXPORT VERSION = 3\n\n" +
            "PROFILE_NAME = \"W200X100\";\n{\n    TYPE = 1; SUB_TYPE = 1001; COORDINATE = 0.000;\n    {\n" +
            "        \"HEIGHT\"        200\n        \"WIDTH\"        100\n        \"WEB_THICKNESS\"        6\n" +
            "        \"FLANGE_THICKNESS\"        10\n        \"FLANGE_SLOPE_RATIO\"        0.1\n" +
            "        \"CROSS_SECTION_AREA\"        3080\n    }\n}\n\n" +
            "PROFILE_NAME = \"L50X5\";\n{\n    TYPE = 2; SUB_TYPE = 2001; COORDINATE = 0.000;\n    {\n" +
            "        \"HEIGHT\"        50\n        \"WIDTH\"        50\n        \"FLANGE_THICKNESS_1\"        5\n" +
            "        \"CROSS_SECTION_AREA\"        480\n    }\n}\n";

        [Fact]
        public void TeklaTable_ImportExportImport_KeepsTheProfiles()
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            string dir = Path.Combine(Path.GetTempPath(), "low_lis_" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            try
            {
                string src = Path.Combine(dir, "in.LIS"), dst = Path.Combine(dir, "out.LIS");
                File.WriteAllText(src, Lis);

                var imp = new cImportaTabelaTekla();
                FileDialogs.Answer(src, imp.Importa);
                Assert.Equal(2, imp.Tabela.Count);
                var w = Assert.IsType<TkBitolaIW>(imp.Tabela[0]);
                Assert.Equal(new double[] { 200, 100, 10, 6 }, new[] { w.H, w.Bf, w.Tf, w.Tw });
                Assert.Equal(Math.Atan(0.1), w.AngMesaRad, 9);
                Assert.Equal(30.8, w.Area, 9);
                var l = Assert.IsType<TkBitolaL>(imp.Tabela[1]);
                Assert.Equal(new double[] { 50, 50, 5 }, new[] { l.Alt, l.Larg, l.Esp });

                FileDialogs.Answer(dst, () => new cExportaTabelaTekla().Exporta(imp.Tabela));
                var again = new cImportaTabelaTekla();
                FileDialogs.Answer(dst, again.Importa);
                Assert.Equal(new[] { "W200X100", "L50X5" }, again.Tabela.Select(b => b.Bitola).ToArray());
                var w2 = (TkBitolaIW)again.Tabela[0];
                Assert.Equal(new[] { w.H, w.Bf, w.Tf, w.Tw }, new[] { w2.H, w2.Bf, w2.Tf, w2.Tw });
                Assert.Equal(w.AngMesaRad, w2.AngMesaRad, 9);
                var l2 = (TkBitolaL)again.Tabela[1];
                Assert.Equal(new[] { l.Alt, l.Larg, l.Esp }, new[] { l2.Alt, l2.Larg, l2.Esp });
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
                Directory.Delete(dir, true);
            }
        }
    }
}
