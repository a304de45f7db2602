using System;
using System.Collections.Generic;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Represents a range in a <see cref="Worksheet"/> that has been protected.
	/// </summary>
	public class WorksheetProtectedRange
	{
		#region Private Members

		/// <summary>
		/// Held as the generic base type so that both the SDDL text and the binary form read from a
		/// saved file can produce it; null means no descriptor is set.
		/// </summary>
		private System.Security.AccessControl.GenericSecurityDescriptor _securityDescriptor;
		private Worksheet _worksheet;
		private bool _isProtected;
		private string _title;
		private WorksheetProtectedRangeRegionCollection _ranges;
		/// <summary>
		/// Readonly and assigned only in the title constructor, which every public constructor
		/// chains to, so it is never null.
		/// </summary>
		internal readonly WorkbookPasswordInfo PasswordInfo;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="WorksheetProtectedRange"/> class.
		/// </summary>
		/// <param name="name">The name for the protected range.</param>
		/// <param name="password">The password of the protected range.</param>
		public WorksheetProtectedRange(string name, string password)
			: this(name)
		{
			// Runs after the chained constructor has created PasswordInfo; a null or empty string
			// leaves the range with no password.
			this.SetPassword(password);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WorksheetProtectedRange"/> class.
		/// </summary>
		/// <param name="name">The name for the protected range.</param>
		/// <param name="password">The password of the protected range.</param>
		public WorksheetProtectedRange(string name, SecureString password)
			: this(name)
		{
			this.SetPassword(password);
		}

		#endregion // Constructor

		#region Properties

		#region SecurityDescriptor

		/// <summary>
		/// Gets or sets the security descriptor that defines the permissions for the protected ranges.
		/// </summary>
		/// <value>
		/// A string containing textual (SDDL) description of the security descriptor, or <b>null</b> if none is set.
		/// Setting a blank or <b>null</b> value clears the security descriptor.
		/// </value>
		public string SecurityDescriptor
		{
			get
			{
				return null != _securityDescriptor ? _securityDescriptor.GetSddlForm( AccessControlSections.All ) : null;
			}
			set
			{
				// Null and empty both clear the descriptor, so the getter returns null rather than
				// an empty string afterwards.
				if ( string.IsNullOrEmpty( value ) )
					_securityDescriptor = null;
				else
					_securityDescriptor = new RawSecurityDescriptor( value );
			}
		}

		#endregion // SecurityDescriptor

		#endregion // Properties

		#region Methods

		#region Public Methods

		#region GetPermissions

		/// <summary>
		/// Gets and array of <see cref="WorksheetProtectedRangeUserPermission"/> that represent all the user permissions defined for this range.
		/// </summary>
		/// <returns>An array of user permissions defined for this range.</returns>
		internal WorksheetProtectedRangeUserPermission[] GetPermissions()
		{
			// With no descriptor the result is an empty array, never null.
			if (string.IsNullOrEmpty(this.SecurityDescriptor))
				return new WorksheetProtectedRangeUserPermission[0];

			// Parses a new descriptor from the SDDL text, so changes to the returned data never
			// touch the stored descriptor.
			RawSecurityDescriptor sd = new RawSecurityDescriptor(this.SecurityDescriptor);

			// The array is sized to the whole DACL, so a skipped entry stays as a default struct
			// with a null account name and DenyEdit false.
			WorksheetProtectedRangeUserPermission[] permissions = new WorksheetProtectedRangeUserPermission[sd.DiscretionaryAcl.Count];

			for (int i = 0; i < permissions.Length; i++)
			{
				GenericAce ace = sd.DiscretionaryAcl[i];
				SecurityIdentifier ownerSid = null;
				// Only CommonAce exposes a SecurityIdentifier directly; any other ACE type falls
				// back to reading the SID from its binary form below.
				if (ace is CommonAce)
					ownerSid = ((CommonAce)ace).SecurityIdentifier;

				if (ownerSid == null)
				{
					try
					{
						byte[] binaryValue = new byte[ace.BinaryLength];
						ace.GetBinaryForm(binaryValue, 0);
						ownerSid = new SecurityIdentifier(binaryValue, 0);
					}
					catch
					{
						// An ACE whose bytes cannot be read as a SID is skipped, and its slot is
						// left at the default value.
						continue;
					}
				}

				// Translation needs the SID to resolve to an account; if it cannot, Translate
				// throws and the whole call fails.
				IdentityReference translatedIdentity = ownerSid.Translate(typeof(NTAccount));

				// Every ACE type except AccessAllowed counts as deny-edit, including audit and
				// object ACE types.
				bool bDenyEdit = ace.AceType == AceType.AccessAllowed ? false : true;

				permissions[i] = new WorksheetProtectedRangeUserPermission(translatedIdentity.Value, bDenyEdit);
			}

			return permissions;
		}

		#endregion // GetPermissions

		#region GetSecurityDescriptorAsBinaryForm

		/// <summary>
		/// Returns the security descriptor of the range in binary form as a byte array
		/// </summary>
		/// <returns>The binary form of the security descriptor, or <b>null</b> if none is set.</returns>
		internal byte[] GetSecurityDescriptorAsBinaryForm()
		{
			byte[] bytes = null;

			if ( _securityDescriptor != null )
			{
				// Returns null rather than an empty array when no descriptor is set.
				bytes = new byte[_securityDescriptor.BinaryLength];
				_securityDescriptor.GetBinaryForm( bytes, 0 );
			}

			return bytes;
		}

		#endregion // GetSecurityDescriptorAsBinaryForm

		#region GetSecurityDescriptorAsSddlForm

		internal string GetSecurityDescriptorAsSddlForm()
		{
			string strSd = null;

			if ( null != _securityDescriptor )
			{
				strSd = _securityDescriptor.GetSddlForm( AccessControlSections.All );
			}

			return strSd;
		}

		#endregion // GetSecurityDescriptorAsSddlForm

		#region InitializeSecurityDescriptor

		/// <summary>
		/// Used when loading a workbook to directly set the security descriptor from the save file.
		/// </summary>
		/// <param name="binaryForm">The descriptor to set. This object is created with the bytes in the document</param>
		internal void InitializeSecurityDescriptor(byte[] binaryForm)
		{
			// Parses from offset 0, so the array has to start with the descriptor itself;
			// malformed bytes throw.
			this._securityDescriptor = new RawSecurityDescriptor( binaryForm, 0 );
		}

		internal void InitializeSecurityDescriptor( string sddlForm )
		{
			this._securityDescriptor = new RawSecurityDescriptor( sddlForm );
		}

		#endregion // InitializeSecurityDescriptor

		#region SetSecurityDescriptor

		/// <summary>
		/// Sets the security descriptor using an array of user permissions to define the Security Descriptor.
		/// </summary>
		/// <param name="permissions">An array of user permissions to use in defining the security descriptor.</param>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="permissions"/> is <b>null</b>.
		/// </exception>
		public void SetSecurityDescriptor( params WorksheetProtectedRangeUserPermission[] permissions )
		{
			if ( permissions == null )
				throw new ArgumentNullException( "permissions" );

			// The ACL uses the standard revision and the capacity equals the permission count, with each ACE
			// inserted at its array index so the order is kept.
			RawAcl dacl = new RawAcl( GenericAcl.AclRevision, permissions.Length );

			for ( int i = 0; i < permissions.Length; i++ )
			{
				WorksheetProtectedRangeUserPermission permission = permissions[i];

				// An account name that cannot be resolved makes Translate throw, and the existing
				// descriptor is left unchanged.
				NTAccount account = new NTAccount( permission.AccountName );
				SecurityIdentifier sid = (SecurityIdentifier)account.Translate( typeof( SecurityIdentifier ) );
				AceQualifier qualifier = permission.DenyEdit ? AceQualifier.AccessDenied : AceQualifier.AccessAllowed;
				// The ACE access mask is the numeric value of SecurityInfos.Owner.
				CommonAce ace = new CommonAce( AceFlags.None, qualifier, (int)SecurityInfos.Owner, sid, false, null );

				dacl.InsertAce( i, ace );
			}

			// S-1-1-0 is the well-known Everyone SID, and it is used here as both owner and group.
			SecurityIdentifier everyone = new SecurityIdentifier( "S-1-1-0" );
			ControlFlags controlFlags = ControlFlags.SelfRelative | ControlFlags.DiscretionaryAclPresent;

			// The descriptor is replaced only after every ACE has been built, so any failure
			// earlier leaves the old one in place.
			this._securityDescriptor = new RawSecurityDescriptor( controlFlags, everyone, everyone, null, dacl );
		}
		#endregion // SetSecurityDescriptor

		#region SetPassword

		/// <summary>
		/// Sets the password for the WorksheetProtectedRange.
		/// </summary>
		/// <param name="password">The plain text password to set on the protected range.
		/// If <b>null</b>, the existing password will be cleared.</param>
		public void SetPassword(string password)
		{
			this.PasswordInfo.SetPassword(password);
		}

		/// <summary>
		/// Sets the password for the WorksheetProtectedRange.
		/// </summary>
		/// <param name="password">The plain text password to set on the protected range.
		/// If <b>null</b>, the existing password will be cleared.</param>
		public void SetPassword(SecureString password)
		{
			this.PasswordInfo.SetPassword(password);
		}

		#endregion // SetPassword

		#region Unprotect

		/// <summary>
		/// Removes the protection from the range. If the range has a password, the password
		/// must be provided in order to unprotect it.
		/// </summary>
		/// <param name="password">The plain text password</param>
		public void Unprotect(string password)
		{
			// With no password this always unprotects; a wrong password returns silently and
			// leaves IsProtected unchanged.
			if (!this.PasswordInfo.HasPassword ||
				this.PasswordInfo.ValidatePassword(password))
			{
				this.IsProtected = false;
			}
		}

		/// <summary>
		/// Removes the protection from the range. If the range has a password, the password
		/// must be provided in order to unprotect it.
		/// </summary>
		/// <param name="password">The plain text password</param>
		public void Unprotect(SecureString password)
		{
			if (!this.PasswordInfo.HasPassword ||
				this.PasswordInfo.ValidatePassword(password))
			{
				this.IsProtected = false;
			}
		}

		#endregion // Unprotect
		#endregion // Public Methods
		#endregion // Methods

		#region Internal Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="WorksheetProtectedRange"/> class.
		/// </summary>
		/// <param name="title">The title of the protected range.</param>
		public WorksheetProtectedRange(string title)
		{
			// Title is set before _worksheet exists, so the uniqueness check against the worksheet
			// is skipped here.
			this.Title = title;
			this._ranges = new WorksheetProtectedRangeRegionCollection(this);

			this.PasswordInfo = new WorkbookPasswordInfo();
		}

		#endregion // Constructor

		#region Properties

		#region IsProtected

		/// <summary>
		/// Returns true if the range is protected.
		/// </summary>
		public bool IsProtected
		{
			get { return this._isProtected; }
			internal set { this._isProtected = value; }
		}

		#endregion // IsProtected

		#region HasPassword

		/// <summary>
		/// Returns true if the range has a password.
		/// </summary>
		public bool HasPassword
		{
			get { return this.PasswordInfo.HasPassword; }
		}

		#endregion // HasPassword

		#endregion // Properties

		#endregion // Internal Members

		#region Public Members

		#region Properties

		#region Ranges

		/// <summary>
		/// Returns the collection of regions that make up the protected range.
		/// </summary>
		/// <seealso cref="Infragistics.Documents.Excel.WorksheetProtectedRangeRegionCollection"/>
		public ICollection<WorksheetRegion> Ranges { get { return this._ranges; } }

		#endregion // Ranges

		#region Title

		/// <summary>
		/// Gets or sets the name that represents the protected regions title.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This name has a limit of 255 characters and must be unique among the protected ranges of the worksheet.
		/// </para>
		/// </remarks>
		public string Title
		{
			get
			{
				return this._title;
			}

			set
			{
				// Null and empty titles are rejected before any other check runs.
				if (string.IsNullOrEmpty(value))
					throw new ArgumentException(Utilities.GetString("LE_ArgumentNullException_WorksheetProtectedRangeTitleCantBeNull"));

				// Assigning the current title again skips the length and uniqueness checks.
				if (value != this._title)
				{
					// A title of 255 characters is accepted; one of 256 is rejected.
					if (value.Length > 255)
						throw new ArgumentException(Utilities.GetString("LE_ArgumentException_WorksheetProtectedRangeTitleTooLong"));

					if (this._worksheet != null)
					{
						WorksheetProtectedRange existing = this._worksheet.Protection.AllowedEditRanges.Find(value);
						// A match that is this same range is allowed, so only titles used by other
						// ranges are refused.
						if (existing != null && existing != this)
							throw new ArgumentException(Utilities.GetString("LE_ArgumentException_DuplicateWorksheetProtectedRangeTitle", value));
					}

					this._title = value;
				}
			}
		}

		#endregion // Title

		#region Worksheet

		/// <summary>
		/// Returns the <see cref="Worksheet"/> that this protected range applies to.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this._worksheet; }
			internal set { this._worksheet = value; }
		}

		#endregion // Worksheet

		#endregion // Properties

		#region Methods

		#region Public Methods

		#region Unprotect

		/// <summary>
		/// Removes the protection from a selective editable range. 
		/// This is the overload to use for protected ranges without a password specified.
		/// </summary>
		public void Unprotect()
		{
			// Ranges that have a password are left protected without any error; use the overloads
			// that take a password for those.
			if (!this.PasswordInfo.HasPassword)
			{
				this.PasswordInfo.Unprotect();
				this.IsProtected = false;
			}
		}

		#endregion // Unprotect

		#endregion // Public Methods

		#endregion // Methods

		#endregion // Public Members
	}
}
