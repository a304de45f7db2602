using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Enables custom text to be used for the strings displayed in the UI and in the exception messages issued by the Excel library when reading or writing files.
    /// </summary>
    /// <example>
    /// <para style="text-decoration:underline">Set the Name of the <see cref="TableComponentName.Total"/> row to "Totalen" when creating tables: </para>
    /// <code>
    /// //Create a new ExcelResourceCustomizer object.
    /// ExcelResourceCustomizer resourceCustomizer = new ExcelResourceCustomizer();
    /// 
    /// //Set the Name of the rows in <see cref="TableComponentName.Total"/> to "Totalen".
    /// resourceCustomizer.SetCustomizedString(<see cref="DefaultExcelStringID.TableSummaryRowName"/>, "Totalen");
    /// 
    /// // Create a new workbook that will use the resourceCustomizer.
    /// <see cref="Workbook"/> workbook = new Workbook(<see cref="WorkbookFormat.Excel2007"/>, resourceCustomizer);
    /// 
    /// // Create a new <see cref="Worksheet"/> object.
    /// <see cref="Worksheet"/> worksheet = workbook.<see cref="Workbook.Worksheets">Worksheets</see>.<see cref="WorksheetCollection.Add">Add</see>("Sheet1");
    /// 
    /// //Create a table with <see cref="TableComponentName.HeaderRow"/> and <see cref="TableComponentName.Total"/> rows.
    /// <see cref="Microsoft.Documents.Excel.Table">Table</see> headerTable = worksheet.<see cref="Worksheet.Tables">Tables</see>.<see cref="TableCollection.Add(int, int, int, int)">Add</see>();
    /// <see cref="TableComponent.On">headerTable.SetHeaderRowVisibility(<see cref="TableComponent.On"/>);</see> 
    /// <see cref="TableComponent.On">headerTable.SetTotalRowVisibility(<see cref="TableComponent.On"/>);</see> 
    /// worksheet.Save("TableResourceCustomizer.xlsx");
    /// </code>
    /// </example>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class ExcelResourceCustomizer
    {
        Dictionary<string, string> customizedStrings;
        /// <summary>
        /// Created on first use. ResetAllCustomizedStrings reads the field directly so it never
        /// creates an empty dictionary.
        /// </summary>
        private Dictionary<string, string> CustomizedStrings
        {
            get
            {
                if (this.customizedStrings == null)
                {
                    this.customizedStrings = new Dictionary<string, string>();
                }
                return this.customizedStrings;
            }
        }       

        /// <summary>
        /// Returns the localized string with the specified ID.
        /// </summary>
        /// <param name="name">
        /// Gets the specific string identifier. Name identifier should be a <see cref="DefaultExcelStringID"/> or
        /// a string in the form: <c>"Calc_FormattingOption_{name}"</c>.
        /// </param>
        /// <returns>The Customized string.</returns>
        /// <seealso cref="SetCustomizedString"/>
        public string GetCustomizedString(string name)
        {
            // Returns null when the name has no customization, so callers fall back to the default
            // text. A null name throws, because the dictionary doesn't accept null keys.
            if (CustomizedStrings.ContainsKey(name))
                return this.CustomizedStrings[name];

            return null;
        }

        /// <summary>
        /// This method will clear all the customized strings for this instance of <see cref="ExcelResourceCustomizer"/>.
        /// </summary>
        public void ResetAllCustomizedStrings()
        { 
            if (this.customizedStrings != null)
                this.customizedStrings.Clear();
        }

        /// <summary>
        /// This method resets the customized string with the specified name.
        /// </summary>
        /// <param name="name">
        /// Gets the specific string identifier. Name identifier should be a <see cref="DefaultExcelStringID"/> or
        /// a string in the form: <c>"Calc_FormattingOption_{name}"</c>.
        /// </param>
        public void ResetCustomizedString(string name)
        {
            // Passing null removes the entry, which is how reset works.
            this.SetCustomizedString(name, null);
        }

        /// <summary>
        /// This method sets the customized string displayed.
        /// </summary>
        /// <param name="name">
        /// Sets the specific string identifier. Name identifier should be a <see cref="DefaultExcelStringID"/> or
        /// a string in the form: <c>"Calc_FormattingOption_{name}"</c>.
        /// </param>
        /// <param name="customizedText">The customized string to set.</param>
        public void SetCustomizedString(string name, string customizedText)
        {
            // Removing first lets an existing name be replaced instead of throwing on a duplicate
            // key. Names are compared case-sensitively.
            if (this.CustomizedStrings.ContainsKey(name))
                this.CustomizedStrings.Remove(name);

            // A null text leaves the name removed. An empty string is stored as a real
            // customization.
            if (null != customizedText)
                this.CustomizedStrings.Add(name, customizedText);
        }
    }
}
