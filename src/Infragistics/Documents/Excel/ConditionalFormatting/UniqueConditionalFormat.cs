/*
 * Matches cells whose non-null value occurs only once across all of the condition's regions. On
 * first evaluation, MeetsCriteria builds a DuplicateValueHolder from every cell value and keeps it
 * until a cell in a region changes or the condition is removed, so the next evaluation rebuilds it
 * from current contents. Strings are compared ignoring case under the current culture, while other
 * values use their own equality, so "Abc" and "ABC" count as duplicates of each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    // Description: Definition of a conditional format that renders uniqe cell values (has no sub-type)
    public sealed class UniqueConditionalFormat : ConditionalFormatBase
    {
        internal const string UniquePropertyName = "Unique";

        private DuplicateValueHolder _duplicateValues;

        #region Base class overrides

        #region CreateInstance
        internal override ConditionBase CreateInstance()
        {
            return new UniqueConditionalFormat();
        } 
        #endregion //CreateInstance

        #region InitializeFrom
        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            base.InitializeFrom(source, keepSourceFormatting);
        } 
        #endregion //InitializeFrom

        #region MeetsCriteria

        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RefBase cellRef)
        {
            // Empty cells have a null value and are never treated as unique.
            if (cellValue == null)
            {
                return ConditionMatchResult.NoMatch;
            }

            // Built lazily because the construction scans every cell in all regions. The result is
            // reused for each cell evaluated until it is cleared.
            if (this._duplicateValues == null)
                this._duplicateValues = new DuplicateValueHolder(this.Regions);

            if (this._duplicateValues.IsDuplicate(cellValue))
            {
                return ConditionMatchResult.NoMatch;
            }

            return ConditionMatchResult.Match;

        }
        #endregion //MeetsCriteria

        #region NotificationType
        internal override FormatConditionNotificationType NotificationType
        {
            get { return FormatConditionNotificationType.WhenCellInRegionChanges; }
        }
        #endregion //NotificationType 
        #region OnCellInRegionChanged
        internal override void OnCellInRegionChanged()
        {
            base.OnCellInRegionChanged();

            // Any edit in the regions can change which values repeat, so the cached holder is
            // dropped and rebuilt on the next evaluation.
            this._duplicateValues = null;
        }
        #endregion //OnCellInRegionChanged
        #region OnRemoved
        internal override void OnRemoved()
        {
            base.OnRemoved();

            this._duplicateValues = null;
        }
        #endregion
        #endregion //Base class overrides

        #region Properties
        internal override bool TestsNumbers
        {
            get { return false; }
        }

        internal override bool TestsStrings
        {
            get { return true; }
        }
        #endregion //Properties

        #region CTOR

        private UniqueConditionalFormat()
        {

        }

        internal UniqueConditionalFormat(IList<WorksheetRegion> regions)
            : base(regions, FormatConditionType.UniqueValues)
        {

        }
        #endregion //CTor

        #region Nested Types
        internal class DuplicateValueHolder
        {
            #region Member Variables
            /// <summary>
            /// For each kind of value (string or non-string), only one set is kept: either the
            /// values that repeat or the values that occur once, whichever is smaller. The matching
            /// flag records which of the two sets was kept.
            /// </summary>
            private HashSet<string> _stringHash;
            private HashSet<object> _nonStringHash;
            private bool _stringHashContainsDuplicates;
            private bool _nonStringHashContainsDuplicates;
            #endregion //Member Variables

            internal DuplicateValueHolder(IEnumerable<WorksheetRegion> regions)
            {
                HashSet<string> stringDuplicateHash = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
                HashSet<object> nonStringDuplicateHash = new HashSet<object>();
                HashSet<string> stringOnlyHash = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
                HashSet<object> nonStringOnlyHash = new HashSet<object>();

                // Empty strings are included, so two empty-string cells count as duplicates. The
                // first sighting of a value goes into an "only" set, and each repeat goes into a
                // "duplicate" set.
                foreach (object cellValue in Utilities.GetCellValues(regions, includeEmptyStrings: true))
                {
                    if (cellValue != null)
                    {
                        string stringCellValue = cellValue as string;
                        if (stringCellValue != null)
                        {
                            if (stringOnlyHash.Contains(stringCellValue))
                            {
                                stringDuplicateHash.Add(stringCellValue);
                            }
                            else
                            {
                                stringOnlyHash.Add(stringCellValue);
                            }
                        }
                        else
                        {
                            if (nonStringOnlyHash.Contains(cellValue))
                            {
                                nonStringDuplicateHash.Add(cellValue);
                            }
                            else
                            {
                                nonStringOnlyHash.Add(cellValue);
                            }
                        }
                    }
                }

                // Removing every repeated value from the "only" sets leaves just the values that
                // occur exactly once.
                foreach (string existingValue in stringDuplicateHash)
                {
                    stringOnlyHash.Remove(existingValue);
                }

                foreach (object o in nonStringDuplicateHash)
                {
                    nonStringOnlyHash.Remove(o);
                }

                // The smaller set is kept, and a tie goes to the duplicates. Example: strings a,
                // A, b, c give duplicates {a} and uniques {b, c}, so the duplicate set is kept and
                // the flag is true. Non-strings 1, 1 give duplicates {1} and no uniques, so the
                // empty unique set is kept and the flag is false.
                _stringHashContainsDuplicates = stringDuplicateHash.Count <= stringOnlyHash.Count;
                _nonStringHashContainsDuplicates = nonStringDuplicateHash.Count <= nonStringOnlyHash.Count;

                if (_stringHashContainsDuplicates)
                {
                    _stringHash = stringDuplicateHash;
                }
                else
                {
                    _stringHash = stringOnlyHash;
                }

                if (_nonStringHashContainsDuplicates)
                {
                    _nonStringHash = nonStringDuplicateHash;
                }
                else
                {
                    _nonStringHash = nonStringOnlyHash;
                }

                // The chosen set stays cached until it is invalidated, so any spare capacity is
                // released.
                _stringHash.TrimExcess();
                _nonStringHash.TrimExcess();
            }

            #region IsDuplicate
            /// <summary>
            /// Looks the value up in the set kept for its kind. If that set holds duplicates,
            /// membership means duplicate. If it holds uniques, absence means duplicate. Example:
            /// "A" is found in {a} with the flag true, so it is a duplicate. 1 is absent from the
            /// empty unique set with the flag false, so it is also a duplicate.
            /// </summary>
            internal bool IsDuplicate(object cellValue)
            {
                string stringCellValue = cellValue as string;
                bool setContains = stringCellValue == null ? _nonStringHash.Contains(cellValue) : _stringHash.Contains(stringCellValue);
                return stringCellValue == null ? _nonStringHashContainsDuplicates == setContains : _stringHashContainsDuplicates == setContains;
            } 
            #endregion //IsDuplicate
        }
        #endregion
    }
}
