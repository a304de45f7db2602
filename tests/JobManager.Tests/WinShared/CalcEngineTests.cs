/*
 * Checks calc engine references, value comparison, and the calculator's memory under a
 * comma-decimal culture. RefParser splits a slash-separated path into tuples, lower-casing names
 * and recording a bracketed index as the tuple's scope. BuildReference resolves one reference
 * against another, and it fails when the base reference is relative.
 */
using System.Globalization;
using System.Threading;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.UltraWinEditors.UltraWinCalc;
using Xunit;

namespace JobManager.Tests.WinShared
{
    public class CalcEngineTests
    {
        [Fact]
        public void AReferencePathParsesIntoItsTuples()
        {
            RefParser rp = new RefParser("//ultraGrid1/Customers/Orders(3)/Amount");

            Assert.True(rp.IsFullyQualified);
            Assert.Equal(4, rp.TupleCount);
            // The four tuples are ultraGrid1, Customers, Orders(3) and Amount, and their names
            // come back lower-cased.
            Assert.Equal("orders", rp[2].Name);
            Assert.Equal(RefTuple.RefScope.Index, rp[2].Scope);
            Assert.Equal(3, rp[2].ScopeIndex);
            Assert.Equal("amount", rp.LastTuple.Name);
        }

        [Fact]
        public void ARelativeReferenceIsResolvedAgainstTheFormulasPlace()
        {
            RefParser formulaPlace = new RefParser("//ultraGrid1/Customers/Orders/Total");
            RefParser relative = new RefParser("../Amount");

            RefParser resolved = new RefParser();
            // '..' steps up from the formula's place, Total inside Orders, so Amount lands beside
            // Orders under Customers.
            resolved.BuildReference(formulaPlace, relative);

            // The expected text goes through a fresh RefParser so both sides share the same
            // ToString formatting.
            Assert.Equal(new RefParser("//ultraGrid1/Customers/Amount").ToString(), resolved.ToString());
        }

        [Fact]
        public void ARelativeIndexOfNoneStaysRelativeWhenItsTextIsParsedAgain()
        {
            RefParser rp = new RefParser("//ultraGrid1/Orders(+0)/Amount");

            // Printing Orders(+0) and parsing the text again must keep a relative index scope.
            Assert.Equal(RefTuple.RefScope.RelativeIndex, new RefParser(rp.ToString())[1].Scope);
        }

        [Fact]
        public void MergingIntoARelativeBaseFailsWithItsMessage()
        {
            RefParser resolved = new RefParser();

            UltraCalcException e = Assert.Throws<UltraCalcException>(
                () => resolved.BuildReference(new RefParser("Orders/Total"), new RefParser("Amount")));
            Assert.Equal("A reference cannot be merged into a relative base reference.", e.Message);
        }

        [Fact]
        public void NumbersEqualToTheDisplayedDigitsCompareEqual()
        {
            // In doubles 0.1 + 0.2 is not exactly 0.3, yet the comparison reports them equal.
            Assert.Equal(0, UltraCalcValue.CompareTo(new UltraCalcValue(0.1 + 0.2), new UltraCalcValue(0.3)));
            // "10" is compared as the number 10, so 2.5 is smaller, whereas as text "2.5" would
            // sort after "10".
            Assert.True(UltraCalcValue.CompareTo(new UltraCalcValue(2.5), new UltraCalcValue("10")) < 0);
        }

        [Fact]
        public void TheCalculatorsMemoryAddsAFractionUnderACommaDecimalCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The thread's culture is switched to de-DE and restored in finally, so later tests on
            // this thread see the original culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                CalculatorEngine engine = new CalculatorEngine();
                engine.MemoryStore(1.5m);
                engine.MemoryAdd(1m);

                // 1.5 + 1 gives 2.5, and the memory's key is written with a dot even under de-DE.
                Assert.Equal("2.5", engine.MemoryValue.Key);
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }
    }
}
