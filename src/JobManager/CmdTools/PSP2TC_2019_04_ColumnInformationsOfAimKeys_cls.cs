using System.Collections.Generic;

namespace JobManager.CmdTools
{
    /// <summary>
    /// Cross references the values with an AimKey and a column name
    /// </summary>
	public class PSP2TC_2019_04_ColumnInformationsOfAimKeys_cls
    {
		/// <summary>
		/// Outer key is the aim key, inner key is the column name; each aim key owns its own column
		/// map.
		/// </summary>
		Dictionary<string, IDictionary<string, string>> values;

		/// <summary>
		/// Initializes a new instance of the PSP2TC_2019_04_ColumnInformationsOfAimKeys_cls class
		/// </summary>
		public PSP2TC_2019_04_ColumnInformationsOfAimKeys_cls()
		{
			this.values = new Dictionary<string, IDictionary<string, string>>();
		}

        /// <summary>
        /// Adds a value to an defined aimkey and columnname
        /// </summary>
        /// <param name="aimKey">unique identifier</param>
        /// <param name="columnName">columnname of the value of the aimKey</param>
        /// <param name="value">some value</param>
		public void AddValue(string aimKey, string columnName, string value) {

			// Creating the inner map on first use lets callers add columns in any order without
			// registering the aim key first.
			if (!this.values.ContainsKey(aimKey))
			{
				// If the aimKey is unknown yet, then add it, otherwise add new columnName and value
				this.values.Add(aimKey, new Dictionary<string, string>());
			}

			IDictionary<string, string> columnValues = this.values[aimKey];
			// A repeated aim key and column pair replaces the earlier value instead of throwing,
			// so the last write wins.
			if (columnValues.ContainsKey(columnName))
			{
				// If the columnName was used before, then overwrite it with the new value
				columnValues[columnName] = value;
				return;
			}

			// If the value is new, then just add it.
			columnValues.Add(columnName, value);

		}

        /// <summary>
        /// Get value by aimKey and columnName
        /// </summary>
        /// <param name="aimKey">unique identifier</param>
        /// <param name="columnName">columnname of the value of the aimKey</param>
        /// <returns>Some value of the aimkey>columnName</returns>
		public string GetValue(string aimKey, string columnName) {
			// Returns null both for an unknown aim key and for an unknown column, so callers
			// cannot tell a missing entry from a stored null value.
			IDictionary<string, string> aimCells = null;
			if (!this.values.TryGetValue(aimKey, out aimCells)) {
				return null;
			}

			string value = null;
			if (!aimCells.TryGetValue(columnName, out value)) {
				return null;
			}

			return value;

		}

	}
}
