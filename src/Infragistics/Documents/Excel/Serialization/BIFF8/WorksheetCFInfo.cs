/*
 * Collects the conditional-format wrappers read for one worksheet. Each wrapper is stored by its
 * nonzero Id, and wrappers with Id zero go into a separate list. AddCondFmt routes each wrapper
 * and records it as CurrentCondFmt, so callers can reach the most recently added one. GetCondFmt
 * finds keyed wrappers only, while GetAllCondFmts returns both groups.
 */
using System;
using System.Collections;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization;
using System.Collections.Generic;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
    internal class WorksheetCFInfo
    {
        #region Private members
        /// <summary>
        /// Maps a nonzero Id to its wrapper; when an Id repeats, the first wrapper added with it is
        /// the one kept.
        /// </summary>
        Dictionary<int, CondFmtWrapper> _condFmts;                      // key is ID
        /// <summary>
        /// Wrappers whose Id is 0, kept in the order added because they cannot be looked up.
        /// </summary>
        List<CondFmtWrapper> _anonymousCondFmts;
        #endregion  // Private members

        #region Constructor
        public WorksheetCFInfo(Worksheet ws)
        {
            this.Worksheet = ws;
            _condFmts = new Dictionary<int, CondFmtWrapper>();
            _anonymousCondFmts = new List<CondFmtWrapper>();
        }
        #endregion //Constructor

        #region Methods
        /// <summary>
        /// An Id of 0 goes to the anonymous list, a new Id goes to the dictionary, and a repeated
        /// Id is not stored. In all three cases the argument becomes CurrentCondFmt, even when it
        /// was not stored.
        /// </summary>
        public void AddCondFmt(CondFmtWrapper condFmt)
        {
            CondFmtWrapper other = null;

            if (condFmt.Id == 0)
            {
                _anonymousCondFmts.Add(condFmt);
            }
            else if (_condFmts.TryGetValue(condFmt.Id, out other))
            {
                // The ID doesn't appear to be unique 
            }
            else
            {
                _condFmts.Add(condFmt.Id, condFmt);
            }

            CurrentCondFmt = condFmt;
        }

        /// <summary>
        /// Only Id-keyed wrappers can be found; an id of 0 or an unknown id returns null.
        /// </summary>
        public CondFmtWrapper GetCondFmt(int id)
        {
            CondFmtWrapper condFmt = null;
            if (_condFmts.TryGetValue(id, out condFmt))
                return condFmt;
            return null;
        }

        /// <summary>
        /// Builds a new list with the anonymous wrappers first, in the order added, then the keyed
        /// wrappers in dictionary enumeration order. For example, adding Ids 0, 5, 0 gives [first
        /// 0, second 0, 5]. A wrapper skipped for a repeated Id is not included.
        /// </summary>
        public IList<CondFmtWrapper> GetAllCondFmts()
        {
            List<CondFmtWrapper> returnList = new List<CondFmtWrapper>(_condFmts.Count);
            if (_anonymousCondFmts != null)
                foreach (CondFmtWrapper cf in _anonymousCondFmts)
                {
                    returnList.Add(cf);
                }
            foreach (CondFmtWrapper cf in _condFmts.Values)
            {
                returnList.Add(cf);
            }

            return returnList;
        }
        #endregion  // Methods

        #region Public properties
        public CondFmtWrapper CurrentCondFmt { get; set; }
        public Worksheet Worksheet { get; private set; }
        /// <summary>
        /// Settable slot for an extension wrapper; this class neither reads it nor clears it.
        /// </summary>
        public CfExWrapper PendingCfEx { get; set; }
        #endregion  // Public properties
    }
}
