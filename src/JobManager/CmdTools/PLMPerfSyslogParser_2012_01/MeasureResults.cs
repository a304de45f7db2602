/*
 * Keeps an ordered list of MeasureResult objects together with one DateTime stamp. It offers
 * count, index access, appending and enumeration. The generic enumerator comes straight from the
 * inner list. Non-generic enumeration goes through the virtual GetEnumerator1, so a subclass that
 * overrides it changes only the non-generic path.
 */
using System.Collections;
using System.Collections.Generic;

namespace JobManager.CmdTools.PLMPerfSyslogParser_2012_01
{
    
    public class MeasureResults : IEnumerable<MeasureResult>
    {
        /// <summary>
        /// Starts at the default DateTime value (DateTime.MinValue) until a caller sets it.
        /// </summary>
        public System.DateTime DateTime = new System.DateTime();
        
        private List<MeasureResult> measureResults;

        public MeasureResults()
        {
            measureResults = new List<MeasureResult>();
        }

        public int Count
        {
            get { return measureResults.Count; }
        }

        /// <summary>
        /// Passes the index to the inner list, which throws ArgumentOutOfRangeException outside 0
        /// to Count-1.
        /// </summary>
        public MeasureResult this[int measureNumber]
        {
            get { return measureResults[measureNumber]; }
        }

        public void Add(MeasureResult measureResult)
        {
            measureResults.Add(measureResult);
        }
        
        #region Enumerating

        public IEnumerator<MeasureResult> GetEnumerator()
        {
            return measureResults.GetEnumerator();
        }

        public virtual IEnumerator GetEnumerator1()
        {
            return GetEnumerator();
        }
        
        /// <summary>
        /// The explicit interface member routes through GetEnumerator1 rather than directly to the
        /// list enumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator1();
        }

        #endregion
    }
}
