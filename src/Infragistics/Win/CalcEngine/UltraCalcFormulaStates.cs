/*
 * Packs two recalculation flags into one int bitmask. Bit 1 backs RecalcVisible and bit 2 backs
 * RecalcDeferred. A default struct or Reset clears both.
 */
namespace Infragistics.Win.CalcEngine
{
    public struct UltraCalcFormulaStates
    {
        private int formulaStates;

        public bool RecalcVisible
        {
            get { return (this.formulaStates & 1) != 0; }
            set
            {
                if (value)
                {
                    this.formulaStates |= 1;
                }
                else
                {
                    // -2 is ~1 in two's complement, so this clears bit 1 and leaves the other bits
                    // unchanged.
                    this.formulaStates &= -2;
                }
            }
        }

        public bool RecalcDeferred
        {
            get { return (this.formulaStates & 2) != 0; }
            set
            {
                if (value)
                {
                    this.formulaStates |= 2;
                }
                else
                {
                    // -3 is ~2, so only bit 2 is cleared.
                    this.formulaStates &= -3;
                }
            }
        }

        public void Reset()
        {
            this.formulaStates = 0;
        }
    }
}
