/*
 * Event data that holds one IUltraCalcReference. It is set in the constructor, exposed read-only,
 * and stored exactly as given, null included.
 */
namespace Infragistics.Win.CalcEngine
{
    using System;

    public class UltraCalcReferenceEventArgs : EventArgs
    {
        private IUltraCalcReference reference;

        public UltraCalcReferenceEventArgs(IUltraCalcReference reference)
        {
            this.reference = reference;
        }

        public IUltraCalcReference Reference
        {
            get { return this.reference; }
        }
    }
}
