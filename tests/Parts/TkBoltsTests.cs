/*
 * Checks that a bolt catalog written with SalvaTabela and read back through LoadSave.Load into a
 * second catalog keeps its bolt, nut and washer standards. It also checks the dimensions of every
 * size in each standard, and the combined bolt dimensions for the first diameter of the default
 * standard.
 */
using System.IO;
using DorviNia;
using TkBolts;
using Tests.Helpers;
using Xunit;

namespace Tests.Parts
{
    public class TkBoltsTests
    {
        [Fact]
        public void BoltCatalog_SavedAndLoaded_KeepsEveryStandardAndItsSizes()
        {
            // The source catalog is built with the parameterless constructor; the target is built
            // with false and then filled from the file.
            var cat = new TkBoltCatalog();
            // A GUID in the name keeps repeated or parallel runs from sharing a file; the file is
            // deleted right after loading.
            string file = Path.Combine(Path.GetTempPath(), "low_bolts_" + System.Guid.NewGuid() + ".tab");
            var loaded = new TkBoltCatalog(false);
            bool ok = false;
            // Save and load both run inside Dialogs.AutoClose, and the list it returns must be
            // empty.
            var msgs = Dialogs.AutoClose(() =>
            {
                cat.SalvaTabela(file);
                ok = LoadSave.Load(loaded, file);
            });
            File.Delete(file);
            Assert.Empty(msgs);
            Assert.True(ok);

            // Assert.Equal compares these lists in order, so the load must keep the saved order.
            Assert.Equal(cat.ListBoltStandards(), loaded.ListBoltStandards());
            Assert.Equal(cat.ListNutStandards(), loaded.ListNutStandards());
            Assert.Equal(cat.ListWasherStandards(), loaded.ListWasherStandards());
            // Every size is looked up by its name d.nome in both catalogs, and the stored
            // dimensions are compared.
            foreach (string std in cat.ListWasherStandards())
                foreach (Diametro d in cat.ListDiametrosWasherStandard(std))
                {
                    Washer a = cat.FindWasher(std, d.nome), b = loaded.FindWasher(std, d.nome);
                    Assert.Equal(a.Diametro, b.Diametro);
                    Assert.Equal(a.Altura, b.Altura);
                }
            foreach (string std in cat.ListNutStandards())
                foreach (Diametro d in cat.ListDiametrosNutStandard(std))
                {
                    Nut a = cat.FindNut(std, d.nome), b = loaded.FindNut(std, d.nome);
                    Assert.Equal(a.Diametro, b.Diametro);
                    Assert.Equal(a.Altura, b.Altura);
                }
            foreach (string std in cat.ListBoltStandards())
                foreach (Diametro d in cat.ListDiametrosBoltStandard(std))
                {
                    Bolt a = cat.FindBolt(std, d.nome), b = loaded.FindBolt(std, d.nome);
                    Assert.Equal(a.HeadDiam, b.HeadDiam);
                    Assert.Equal(a.HeadAlt, b.HeadAlt);
                    Assert.Equal(a.Thread, b.Thread);
                }
            // the loaded bolt standard still finds its nut and washer by name
            string bstd = cat.DefaultBoltStandard;
            // [0] takes the first listed diameter, so the default standard must have at least one.
            double diam = cat.ListDiametrosBoltStandard(bstd)[0].diam;
            double[] x = new double[6], y = new double[6];
            // The six out values from each catalog are gathered into arrays so that a single
            // Assert.Equal compares them all.
            Assert.True(cat.GetBoltDimensions(bstd, diam, out x[0], out x[1], out x[2], out x[3], out x[4], out x[5]));
            Assert.True(loaded.GetBoltDimensions(bstd, diam, out y[0], out y[1], out y[2], out y[3], out y[4], out y[5]));
            Assert.Equal(x, y);
        }
    }
}
