using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Security;
using System.Text;
using Infragistics.Documents.Excel.CalcEngine;


namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Workbook load options.  Passed to a <see cref="Workbook"/> object when it is created via the Load method.  You can supply a password for reading an encrypted file (such as a password-protected (encrypted) Excel 97-2003 Workbook file).  You can also specify a culture to use for parsing (such as parsing 4,53 as a double).  For more about culture, see <see cref="Workbook.Culture"/>.
	/// </summary>
	/// <remarks>
	/// To learn about passwords and encryption, see the following Microsoft Web sites:
	/// <ul>
	///     <li><A href="http://msdn2.microsoft.com/en-us/library/ms177954.aspx">Microsoft SQL Server 2005 Books Online: Encrypting with Passwords</A></li>
	/// <li><A href="http://support.microsoft.com/kb/325335">How to encrypt a macro sheet or a worksheet and how to set a password in Excel</a></li>
	///     <li><A href="http://msdn2.microsoft.com/en-us/library/aa139499.aspx">MSDN: Understanding Encryption and Ciphers</A></li>
	/// <li><A href="http://support.microsoft.com/kb/307913">How to compare and configure encryption levels in Excel 97 through Excel 2003</A></li>
	/// </ul>
	/// </remarks>
	public class WorkbookLoadOptions : WorkbookOptionsBase
	{
		private bool _autoResumeCalculations = true;
		private string _openPassword;
		private SecureString _openPasswordSecure;
		private bool _isDuplicateFormulaParsingOptimized = true;
		private List <Assembly> _userDefinedFunctionLibraries;
		private List<ExcelCalcFunction> _userDefinedFunctions;

		/// <summary>
		/// Initializes a new instance of the <see cref="WorkbookLoadOptions"/> class and sets the <see cref="OpenPassword"/>.
		/// </summary>
		/// <param name="openPassword">Password used when loading encrypted workbooks.</param>
		/// <param name="packageFactory">An optional <see cref="IPackageFactory"/> that will control how parts of the workbook package are created, Usually, this is used to customize how reading is done from the workbook document package. Can be null.</param>
		/// <exception cref="ArgumentException"><paramref name="packageFactory"/> is not a valid <see cref="PackageFactory"/>.</exception>
		/// <seealso cref="WorkbookLoadOptions.WorkbookLoadOptions()"/>
		/// <seealso cref="OpenPassword"/>
		public WorkbookLoadOptions( string openPassword, Core.Packaging.IPackageFactory packageFactory = null )
			: this( packageFactory )
		{
			this.OpenPassword = openPassword;
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="WorkbookLoadOptions"/> class and sets the <see cref="OpenPasswordSecure"/>.
		/// </summary>
		/// <param name="openPasswordSecure">Password used when loading encrypted workbooks.</param>
		/// <param name="packageFactory">An optional <see cref="IPackageFactory"/> that will control how parts of the workbook package are created, Usually, this is used to customize how reading is done from the workbook document package. Can be null.</param>
		/// <param name="verifyExcel2007Xml">Not used.</param>
		/// <exception cref="ArgumentException"><paramref name="packageFactory"/> is not a valid <see cref="PackageFactory"/>.</exception>
		/// <seealso cref="WorkbookLoadOptions.WorkbookLoadOptions()"/>
		/// <seealso cref="OpenPassword"/>
		public WorkbookLoadOptions( SecureString openPasswordSecure, Core.Packaging.IPackageFactory packageFactory = null, bool verifyExcel2007Xml = true )
			: this( packageFactory )
		{
			this.OpenPasswordSecure = openPasswordSecure;
		}

		/// <summary>
		/// Returns the password as UTF-16 little-endian bytes. When neither password form is set,
		/// the fixed literal below is encoded instead, so callers always get a non-null byte array.
		/// </summary>
		internal byte[] GetOpenPasswordUnicode()
		{
			// HasOpenPassword checks both backing fields, so either the plain or the secure form
			// counts as a password.
			if ( this.HasOpenPassword == true )
				return Utilities.GetPasswordUnicode( this.OpenPassword, this.OpenPasswordSecure );
			else
				return UnicodeEncoding.Unicode.GetBytes( "VelvetSweatshop" );
		}

		internal void SetOpenPasswordOnWorkbook(Workbook workbook)
		{
			// The two setters clear each other, so at most one of these branches runs. If both
			// were somehow null, the workbook is left untouched.
			if (this.OpenPassword != null)
				workbook.SetOpenPassword(this.OpenPassword);
			
			if (this.OpenPasswordSecure != null)
				workbook.SetOpenPassword(this.OpenPasswordSecure);
		}

		internal bool HasOpenPassword
		{
			get
			{
				// Reads the fields directly. An empty string still counts as a password here,
				// because only null means "not set".
				return this._openPassword != null || this._openPasswordSecure != null;
			}
		}

		/// <summary>
		/// Gets or sets the open password.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is used when reading an encrypted file.  Note that if this property is not set when reading an encrypted file, an exception will be thrown.</p>
		/// <p class="body">Note that setting this property will set the corresponding <see cref="OpenPasswordSecure"/> to null.</p>
		/// <p class="note"><b>Note:</b> When this property is not set, the password will default to an empty String ("").</p>
		/// </remarks>
		/// <seealso cref="OpenPasswordSecure"/>
		/// <seealso cref="WorkbookSaveOptions.SavePassword"/>
		/// <seealso cref="Workbook.IsEncrypted"/>
		public string OpenPassword
		{
			get
			{
				return _openPassword;
			}
			set
			{
				// Setting the plain form discards any secure form, so only one password source is
				// ever active. Assigning null clears both.
				_openPassword = value;
				_openPasswordSecure = null;
			}
		}

		/// <summary>
		/// Gets or sets the open password as a <see cref="SecureString"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is used when reading an encrypted file.  Note that if this property is not set when reading an encrypted file, an exception will be thrown.</p>
		/// <p class="body">Note that setting this property will set the corresponding <see cref="OpenPassword"/> to null.</p>
		/// <p class="note"><b>Note:</b>  When this property is not set, the password will default to an empty String ("").</p>
		/// </remarks>
		/// <seealso cref="OpenPassword"/>
		/// <seealso cref="WorkbookSaveOptions.SavePasswordSecure"/>
		/// <seealso cref="Workbook.IsEncrypted"/>
		public SecureString OpenPasswordSecure
		{
			get
			{
				return _openPasswordSecure;
			}
			set
			{
				// Mirrors the OpenPassword setter: the plain form is cleared first, so the last
				// assignment made always wins.
				_openPassword = null;
				_openPasswordSecure = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WorkbookLoadOptions"/> class.
		/// </summary>
		/// <param name="packageFactory">An optional <see cref="IPackageFactory"/> that will control how parts of the workbook package are created, Usually, this is used to customize how reading is done from the workbook document package. Can be null.</param>
		/// <exception cref="ArgumentException"><paramref name="packageFactory"/> is not a valid <see cref="PackageFactory"/>.</exception>
		/// <seealso cref="WorkbookSaveOptions.WorkbookSaveOptions()"/>
		public WorkbookLoadOptions(Core.Packaging.IPackageFactory packageFactory = null)
			: base(packageFactory)
		{
		}

		/// <summary>
		/// Gets or sets a values that indicates if the workbook should automatically resume calculations after loading.
		/// </summary>
		/// <remarks>
		/// <p class="body">Read the following <see cref="Workbook.CalculationIsDirty"/> in order to understand the purpose of this load option. If <see cref="AutoResumeCalculations"/> is false and the workbook contains formulas that are marked as dirty after loading, the settings in <see cref="Workbook.Calculation"/> will not be considered for the formulas marked as dirty as they will not be recalculated. Only when <see cref="Workbook.DirtyCalculations"/> is called or a formula calculates by its <see cref="IFormulaCell.DependencyList"/> will those formulas also recalcualte.</p>
		/// <p class="body">If <see cref="AutoResumeCalculations"/> is true the <see cref="Workbook.CalculationActive"/> will be true after loading the workbook, and all the workbook recalculation settings in <see cref="Workbook.Calculation"/> will be available after loading the workbook.</p>
		/// <p class="note"><b>Note:</b> Setting <see cref="AutoResumeCalculations"/> to false could improve loading performance in certain scenarios if set to false, so recalculations can be controlled by the developer.</p>
		/// </remarks>
		/// <seealso cref="Workbook.CalculationIsDirty"/>
		public bool AutoResumeCalculations
		{
			get
			{
				return _autoResumeCalculations;
			}
			set
			{
				_autoResumeCalculations = value;
			}
		}

		/// <summary>
		/// Gets or sets the current culture.  Used when parsing data, such as a double.
		/// </summary>
		/// <remarks>
		/// <p class="body">For example, when parsing the following: <b>4,53</b>, this culture will determine the resulting double data type.  In Germany 4,53 is a valid format for a double using German culture.  Under American English, 4,53 is not valid since 4 and 53 would be correct, but not 4,53 - instead, that would be 4.53.</p>
		/// </remarks>
		/// <seealso cref="Workbook.Culture"/>
		/// <seealso cref="WorkbookOptions.LanguageSettings"/>
		/// <seealso cref="Workbook.Language"/>
		public CultureInfo Culture
		{
			get;
			set;
		}

		internal bool HasUserDefinedFunctions
		{
			// True only when at least one list was created and holds items. Reading either public
			// property creates an empty list, which still gives false here.
			get { return _userDefinedFunctionLibraries != null && _userDefinedFunctionLibraries.Count > 0 || _userDefinedFunctions != null && _userDefinedFunctions.Count > 0; }
		}

		/// <summary>
		/// Gets or sets a value that indicates if duplicate numeric formulas should be parsed once when loading a workbook
		/// </summary>
		/// <remarks>
		/// <p class="body">Use this option to improve performance when some workbooks are known to contain a number of duplicate numeric formulas, for example formulas found out by recording a macro.</p>
		/// <p class="body">The setting only affects numeric formulas, formulas with any non-numeric operands will not use the optimization.</p>
		/// <p class="note"><b>Note:</b> Only set this to false if you know the duplicate formula optimization is slower for your specific workbooks.</p>
		/// </remarks>
		/// <seealso cref="Workbook.CalculationIsDirty"/>
		public bool IsDuplicateFormulaParsingOptimized
		{
			get
			{
				return _isDuplicateFormulaParsingOptimized;
			}
			set
			{
				_isDuplicateFormulaParsingOptimized = value;
			}
		}

		/// <summary>
		/// Provides the ability to add assemblies that contain user defined excel functions to be loaded into every workbook loaded using this <see cref="WorkbookLoadOptions"/> object.
		/// </summary>
		/// <remarks>
		/// <para class="body">For a given optional parameter list in a user defined function, the import function would return an auto defined function signature with same number of optional parameters, so if a user defined function has defined 4 optional parameters, the import function would return 4 WorkbookFunction definitions with the 1st , 1st-2nd, 1st-3rd , and 1st-4th optional parameters, all defined as parameters of type WorkbookFunctionParameter, WorkbookFunctionParameter[1], WorkbookFunctionParameter[2], and WorkbookFunctionParameter[3] respectively and each of type WorkbookFunctionParameterType.Reference, only the first WorkbookFunctionParameter is defined as mandatory, the rest are all optional.</para>
		/// <para class="body">The user function must return valid values for <see cref="IExcelFunctionProvider.GetDescription"/>, <see cref="IExcelFunctionProvider.GetReturnType"/> and <see cref="IExcelFunctionProvider.GetParameterList"/> methods for an overload to be properly recognized.</para>
		/// <para class="note"><b>Note:</b> Duplicate user defined function implementations, those with same alias, will be overriden by the last implementation that defines such alias and all formulas bound to the original implementation will be re-bound, so they use the new implementation.</para>
		/// </remarks>
		/// <seealso cref="Workbook.UserDefinedFunctions"/>
		/// <seealso cref="Workbook.UserDefinedFunctionLibraries"/>
		/// <seealso cref="UserDefinedFunctionLibraries"/>
		/// <seealso cref="UserDefinedFunctions"/>
		public IList<Assembly> UserDefinedFunctionLibraries
		{
			get
			{
				// Created lazily, so options that never touch user-defined functions keep a null
				// list. Callers get the live list, and anything they add is used for later loads.
				if (this._userDefinedFunctionLibraries == null)
					this._userDefinedFunctionLibraries = new List<Assembly>();
				return this._userDefinedFunctionLibraries;
			}
		}

		/// <summary>
		/// Provides the ability to add individual user defined excel functions to be loaded into every workbook loaded using this <see cref="WorkbookLoadOptions"/> object.
		/// </summary>
		/// <remarks>
		/// <para class="body">For a given optional parameter list in a user defined function, the import function would return an auto defined function signature with same number of optional parameters, so if a user defined function has defined 4 optional parameters, the import function would return 4 WorkbookFunction definitions with the 1st , 1st-2nd, 1st-3rd , and 1st-4th optional parameters, all defined as parameters of type WorkbookFunctionParameter, WorkbookFunctionParameter[1], WorkbookFunctionParameter[2], and WorkbookFunctionParameter[3] respectively and each of type WorkbookFunctionParameterType.Reference, only the first WorkbookFunctionParameter is defined as mandatory, the rest are all optional.</para>
		/// <para class="body">The user function must return valid values for <see cref="IExcelFunctionProvider.GetDescription"/>, <see cref="IExcelFunctionProvider.GetReturnType"/> and <see cref="IExcelFunctionProvider.GetParameterList"/> methods for an overload to be properly recognized.</para>
		/// <para class="note"><b>Note:</b> Duplicate user defined function implementations, those with same alias, will be overriden by the last implementation that defines such alias and all formulas bound to the original implementation will be re-bound, so they use the new implementation.</para>
		/// </remarks>
		/// <seealso cref="Workbook.UserDefinedFunctions"/>
		/// <seealso cref="Workbook.UserDefinedFunctionLibraries"/>
		/// <seealso cref="UserDefinedFunctionLibraries"/>
		/// <seealso cref="UserDefinedFunctions"/>
		public IList<ExcelCalcFunction> UserDefinedFunctions
		{
			get
			{
				// Lazily created for the same reason as UserDefinedFunctionLibraries, and
				// HasUserDefinedFunctions depends on this staying null until first read.
				if (this._userDefinedFunctions == null)
					this._userDefinedFunctions = new List<ExcelCalcFunction>();
				return this._userDefinedFunctions;
			}
		}

	}
}
