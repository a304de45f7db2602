using System;
using System.Security;
using System.Text;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Contains password information for a single object in a workbook
	/// </summary>
	internal class WorkbookPasswordInfo
	{
		#region Member Variables

		private object _password;
		private ProtectionValidationInfo _pendingValidationInfo;
		private bool _isProtected;
		private Action _onIsProtectedChanged;

		#endregion Member Variables

		#region Constructor

		internal WorkbookPasswordInfo(Action onIsProtectedChanged = null)
		{
			this._onIsProtectedChanged = onIsProtectedChanged;
		}

		#endregion // Constructor

		#region Properties

		#region HasPassword

		internal bool HasPassword
		{
			get
			{
				// This could either be a plain text password (string or SecureString) or a pending
				// validation info structure, which only tracks hashed passwords.
				if (this.PendingValidationInfo != null)
					return true;

				return this._password != null;
			}
		}

		#endregion // HasPassword

		#region IsProtected

		public bool IsProtected
		{
			get
			{
				return this._isProtected;
			}
			private set
			{
				// The callback fires only when the value actually changes.
				if (value != this._isProtected)
				{
					this._isProtected = value;

					if (this._onIsProtectedChanged != null)
						this._onIsProtectedChanged();
				}
			}
		}

		#endregion // IsProtected

		#region PendingValidationInfo

		internal ProtectionValidationInfo PendingValidationInfo
		{
			get
			{
				return this._pendingValidationInfo;
			}
			set
			{
				if (object.ReferenceEquals(value, this._pendingValidationInfo))
					return;

				this._pendingValidationInfo = value;
			
				// Setting pending info on an object that is not protected marks it protected; on a
				// protected object, clearing the info unprotects only when no plain password
				// remains.
				if (this._isProtected == false)
				{
					this.IsProtected = true;
				}
				else if (this.HasPassword == false)
				{
					this.IsProtected = false;
				}
			}
		}

		#endregion // PendingValidationInfo

		#endregion // Properties

		#region Methods

		#region GetPasswordUnicode

		internal byte[] GetPasswordUnicode()
		{
			return Utilities.GetPasswordUnicode( _password as string, _password as SecureString );
		}

		#endregion // GetPasswordUnicode

		#region GetStrictPasswordValue

		internal bool GetStrictPasswordValue(out string algorithmName, out byte[] hashValue, out byte[] saltValue, out Nullable<uint> spinCount)
		{
			// A loaded hash verifier takes precedence over any plain text password.
			if (this._pendingValidationInfo != null)
				return this._pendingValidationInfo.GetStrictVerifier(out algorithmName, out hashValue, out saltValue, out spinCount);

			byte[] passwordUnicode = this.GetPasswordUnicode();
			if (passwordUnicode != null)
			{
				uint spinCountValue;
				// The verifier is computed from the plain text password each time this is called.
				hashValue = ProtectionValidationInfo.GetStrictVerifier(passwordUnicode, out algorithmName, out saltValue, out spinCountValue);

				if (hashValue != null)
				{
					spinCount = spinCountValue;
					return true;
				}
			}

			// Every out value is null when there is no password or no hash could be produced.
			algorithmName = null;
			hashValue = saltValue = null;
			spinCount = null;

			return false;
		}

		#endregion // GetStrictPasswordValue

		#region GetXorPasswordValue

		internal Nullable<ushort> GetXorPasswordValue()
		{
			if (this._pendingValidationInfo != null)
				return this._pendingValidationInfo.GetXorObfuscationVerifier();

			byte[] passwordUnicode = this.GetPasswordUnicode();
			if (passwordUnicode != null)
				return InPlaceXorObfuscationTransform.CreateXorPasswordHashUnciode(passwordUnicode);

			return null;
		}

		#endregion // GetXorPasswordValue

		#region InitializeIsProtected

		internal void InitializeIsProtected(bool isProtected)
		{
			// Sets the flag directly, so the change callback is not raised, as suits loading.
			this._isProtected = isProtected;
		}

		#endregion // InitializeIsProtected

		#region Protect

		// This can accept either a string or a SecureString.
		internal void Protect(object password)
		{
			// Protecting an object that is already protected does not replace its password.
			if (this.IsProtected)
				return;

			// SetPassword already clears the pending info, so the line that follows it sets the
			// field to null a second time.
			this.SetPassword(password);

			// Clear any pending validation info
			this.PendingValidationInfo = null;
			this.IsProtected = true;
		}

		#region SetPassword

		private void SetPassword(object password)
		{
			string plainTextPassword = password as string;
			if (plainTextPassword != null)
			{
				this.SetPassword(plainTextPassword);
				return;
			}

			// A value that is neither a string nor a SecureString ends up stored as null, which
			// means no password.
			this.SetPassword(password as SecureString);
		}

		#endregion // SetPassword

		#endregion // Protect

		#region SetPassword

		internal void SetPassword(string password)
		{
			// An empty string is stored as no password, so HasPassword is false afterwards.
			if (string.IsNullOrEmpty(password))
				password = null;

			this.SetPasswordImpl(password);
		}

		internal void SetPassword(SecureString password)
		{
			this.SetPasswordImpl(password);
		}

		// This can accept a string and a SecureString.
		private void SetPasswordImpl(object password)
		{
			// A new plain password always discards any loaded hash verifier. The password is
			// stored first, so clearing the verifier does not see an object with no password.
			this._password = password;
			this.PendingValidationInfo = null;
		}

		#endregion // SetPassword

		#region Unprotect

		// This can accept either a string or a SecureString.
		internal void Unprotect(object password)
		{
			if (this.IsProtected == false)
				return;

			// If the current object has no password, it just remove the protection
			if (!this.HasPassword)
			{
				this.Unprotect();
				return;
			}

			// Otherwise, we have to validate the password and it must match before we allow removing the protection.
			if (password is SecureString)
			{
				if (this.ValidatePassword(password as SecureString))
				{
					this.Unprotect();
					return;
				}
			}
			else
			{
				if (this.ValidatePassword(password as string))
				{
					this.Unprotect();
					return;
				}
			}

			// A wrong password throws here, unlike WorksheetProtectedRange.Unprotect, which
			// returns silently.
			throw new InvalidPasswordException();
		}

		internal void Unprotect()
		{
			this._password = null;
			// Assigns the field directly instead of the property, so the property setter's logic
			// for IsProtected does not run here; the protection is cleared on the following line.
			this._pendingValidationInfo = null;
			this.IsProtected = false;
		}

		#endregion // Unprotect

		#region ValidatePassword

		internal bool ValidatePassword(string password)
		{
			return this.ValidatePasswordImpl(password, null);
		}

		internal bool ValidatePassword(SecureString password)
		{
			string unprotectedPassword = null;
			if (password != null)
				unprotectedPassword = Encoding.Unicode.GetString(Utilities.ExtractSecureStringUnicode(password, true));

			return this.ValidatePasswordImpl(unprotectedPassword, password);
		}

		private bool ValidatePasswordImpl(string password, SecureString sourceSecureString = null)
		{
			// If there is a pending validation info, then it contains a hashed password, not the clear text,
			// so we have to validate against the hashed password.
			if (this._pendingValidationInfo != null)
			{
				// A null password never matches a hash verifier.
				if (password == null || !this._pendingValidationInfo.ValidatePassword(Encoding.Unicode.GetBytes(password)))
					return false;

				// After a successful match the verified plain password replaces the hash,
				// preferring the original SecureString.
				if (sourceSecureString != null)
					this.SetPasswordImpl(sourceSecureString);
				else
					this.SetPasswordImpl(password);

				return true;
			}

			if (!this.HasPassword)
				return false;

			// A null password is never equal to a stored one, since a stored password is never
			// null here.
			return password == Encoding.Unicode.GetString(this.GetPasswordUnicode());
		}

		#endregion // ValidatePassword

		#endregion // Methods
	}
}
