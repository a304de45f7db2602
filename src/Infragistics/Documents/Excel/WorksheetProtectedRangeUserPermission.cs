namespace Infragistics.Documents.Excel
{
	#region WorksheetProtectedRangeUserPermission
	/// <summary>
	/// Provides a strongly typed structure to hold user permissions for protected ranges.
	/// </summary>
	/// <seealso cref="WorksheetProtectedRange.SetSecurityDescriptor(WorksheetProtectedRangeUserPermission[])"/>
	public struct WorksheetProtectedRangeUserPermission
	{
		private readonly bool _denyEdit;
		private readonly string _accountName;

		/// <summary>
		/// Creates a new instance of <see cref="WorksheetProtectedRangeUserPermission"/> used in defining the security descriptor.
		/// </summary>
		/// <param name="accountName">The name of the account in Windows NT 4.0 account name format, for example "DOMAIN_NAME\\accountName".</param>
		/// <param name="denyEdit">When <b>true</b>, then this user is denied edit status of the cells in the selective editable range.</param>
		public WorksheetProtectedRangeUserPermission(string accountName, bool denyEdit)
		{
			// The name is not checked here; it is resolved only when SetSecurityDescriptor
			// translates it to a SID.
			this._accountName = accountName;
			this._denyEdit = denyEdit;
		}

		/// <summary>
		/// Returns true if this user is denied edit rights to the current protected range in the worksheet.
		/// </summary>
		public bool DenyEdit
		{
			get { return this._denyEdit; }
		}

		/// <summary>
		/// Returns the NT account name for the user.
		/// </summary>
		public string AccountName
		{
			get { return this._accountName; }
		}
	}
	#endregion // WorksheetProtectedRangeUserPermission
}
