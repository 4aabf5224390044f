using System.Collections.Generic;
using DorviNia;
using Xunit;

namespace Tests.DorviNia
{
    public class UtilRulesTests
    {
        class Step : cCommand
        {
            readonly List<string> log;
            readonly string name;
            public Step(List<string> log, string name) { this.log = log; this.name = name; }
            public void Undo() { log.Add("undo " + name); }
            public void ReDo() { log.Add("redo " + name); }
        }

        [Fact]
        public void UndoGoesBackwardsAndRedoReplaysTheLastUndone()
        {
            var log = new List<string>();
            UndoManager.ClearAll();
            UndoManager.AddUndoComm(new Step(log, "a"));
            UndoManager.AddUndoComm(new Step(log, "b"));
            UndoManager.AddUndoComm(new Step(log, "c"));

            UndoManager.Undo();
            UndoManager.Undo();
            UndoManager.ReDo();
            UndoManager.Undo();
            UndoManager.Undo();
            UndoManager.Undo();   // nothing left: no effect
            UndoManager.ReDo();

            Assert.Equal(new[] { "undo c", "undo b", "redo b", "undo b", "undo a", "redo a" }, log);
            UndoManager.ClearAll();
        }

        [Fact]
        public void WeightAndFeetInchUnits_ReadBackWhatTheyShow()
        {
            UserUnits.WeightUnitsEnum peso = UserUnits.WeightUnit;
            UserUnits.LenghtUnitsEnum comprimento = UserUnits.LengthUnit;
            try
            {
                foreach (UserUnits.WeightUnitsEnum u in System.Enum.GetValues(typeof(UserUnits.WeightUnitsEnum)))
                {
                    UserUnits.WeightUnit = u;
                    Assert.Equal(12.5, UserUnits.WeightToKg(UserUnits.WeightString(12.5, 8)), 4);
                }
                UserUnits.LengthUnit = UserUnits.LenghtUnitsEnum.ft_in;
                foreach (double mm in new[] { -76.2, -88.9, -685.8 })   // -3", -3"1/2, -2'-3"
                    Assert.Equal(mm, UserUnits.LengthToMillimeters(UserUnits.LengthString(mm)), 4);
            }
            finally
            {
                UserUnits.WeightUnit = peso;
                UserUnits.LengthUnit = comprimento;
            }
        }

        [Theory]
        [InlineData("1.234,5 x", 1234.5, true)]   // comma last: comma is the decimal point
        [InlineData("1,234.5 x", 1234.5, true)]   // dot last: dot is the decimal point
        [InlineData("2.5 x", 2.5, true)]
        [InlineData("-2,5 x", -2.5, true)]
        [InlineData("1E3 x", 1000, true)]
        [InlineData("E3 x", 0, false)]
        [InlineData("1-2 x", 0, false)]
        public void GetNumberReadsEitherDecimalSeparatorAndConsumesTheNumber(string text, double value, bool ok)
        {
            string s = text;
            double n = StringUtil.GetNumber(ref s, out bool numberOk);
            Assert.Equal(value, n, 9);
            Assert.Equal(ok, numberOk);
            if (ok) Assert.Equal(" x", s);
        }
    }
}
