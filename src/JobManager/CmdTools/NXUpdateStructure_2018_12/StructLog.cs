using System;
using System.Collections.Generic;
using System.Linq;

namespace JobManager.CmdTools.NXUpdateStructure_2018_12
{
    /// <summary>
    /// The structure log of the update run: entries grouped by section (e.g. "Reasons"), each
    /// with its level. The result mail asks it whether a section holds an entry at a level.
    /// </summary>
    public static class StructLog
    {
        private static readonly Dictionary<string, List<KeyValuePair<int, string>>> Sections =
            new Dictionary<string, List<KeyValuePair<int, string>>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// True when the section holds the entry at the given level; the entry text is compared
        /// without regard to case.
        /// </summary>
        public static bool StructLogEntryIsContained(string Section_p, int Level_p, string Entry_p)
        {
            List<KeyValuePair<int, string>> entries;
            if (!Sections.TryGetValue(Section_p, out entries))
            {
                return false;
            }
            return entries.Any(e => e.Key == Level_p && string.Equals(e.Value, Entry_p, StringComparison.OrdinalIgnoreCase));
        }
    }
}
