namespace Infragistics.Win.Misc
{
    #region Infragistics Source Cleaner Generated Code (Region)

    #region Using directives

    using System;
    using System.Windows.Forms;

    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.Misc.UltraWinNavigationBar;
    using Infragistics.Shared;

    #endregion // Using directives

    #endregion // Infragistics Source Cleaner Generated Code

	/// <summary>
	/// Provides data for the <see cref="UltraValidator.Validating"/> event.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The Validating event of the <see cref="UltraValidator"/> occurs when the validator is ready to notify its associated 
	/// <see cref="NotificationType"/> of the outcome of the last valuation.
	/// </para>
	/// <seealso cref="UltraValidator.Validating"/>
	/// </remarks>
	public class ValidatingEventArgs : EventArgs
	{
		#region Private Vars

		/// <summary>
		/// Defaults to true, but the constructor always overwrites it.
		/// </summary>
		private bool isValid = true;

		private ValidationTrigger validationTrigger;

		private ValidationSettings validationSettings;

		private object value;

		private object entity;

		private ValidationStatus status;
		
		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="validationSettings"></param>
		/// <param name="value"></param>
		/// <param name="isValid"></param>
		/// <param name="validationTrigger"></param>
		/// <param name="status"></param>
		public ValidatingEventArgs(object entity, ValidationSettings validationSettings, object value, bool isValid, ValidationTrigger validationTrigger, ValidationStatus status)
		{
			// Settings and entity are both required. The value may be null.
			if (validationSettings == null)
				throw new ArgumentNullException("validationSettings");

			if (entity == null)
				throw new ArgumentNullException("entity");

			this.entity = entity;
			this.validationSettings = validationSettings;
			this.value = value;
			this.isValid = isValid;
			this.validationTrigger = validationTrigger;
			this.status = status;
		}

		#endregion // Constructor

		#region Properties

		#region Public Properties

		/// <summary>
		/// Returns the associated <see cref="Control"/> when the entity's validation failed and when the <see cref="ValidationSettings"/> <see cref="ValidationSettings.NotificationSettings"/> requests a <see cref="ValidationSettings.NotificationSettings.ErrorIcon"/>.
		/// </summary>
		public System.Windows.Forms.Control Control
		{
			// Returns null when the entity is not a Control, for example when it is an editor.
			get { return this.entity as System.Windows.Forms.Control;}
		}

		/// <summary>
		/// Returns the associated <see cref="EmbeddableEditorBase"/> when the entity's validation failed and when the <see cref="ValidationSettings"/> <see cref="ValidationSettings.NotificationSettings"/> requests a <see cref="ValidationSettings.NotificationSettings.ErrorIcon"/>.
		/// </summary>
		public EmbeddableEditorBase Editor
		{
			get { return this.entity as EmbeddableEditorBase; }
		}

		/// <summary>
		/// Gets/sets whether the  <see cref="ValidatingEventArgs.Entity"/> validation succeeded.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The IsValid property indicates whether the validation finished successfully. To fail a 
		/// validation, set IsValid to false.
		/// </para>
		/// <seealso cref="Control"/>
		/// <seealso cref="Editor"/>
		/// </remarks>
		public bool IsValid
		{
			get { return this.isValid; }
			// Handlers may change this to pass or fail the validation.
			set { this.isValid = value; }
		}

		/// <summary>
		/// Returns the associated <see cref="ValidationSettings"/>.
		/// </summary>
		public ValidationSettings ValidationSettings { get { return this.validationSettings; } }

		/// <summary>
		/// Returns the associated <see cref="Infragistics.Win.Misc.ValidationTrigger"/>.
		/// </summary>
		public ValidationTrigger ValidationTrigger { get { return this.validationTrigger; } }

		/// <summary>
		/// Returns the value. The valie will be null if the Trigger is an exclusive trigger and the 
		/// entity was not successfully valiated.
		/// </summary>
		public object Value { get { return this.value; } }

		/// <summary>
		/// Returns the associated <see cref="ValidationStatus"/>.
		/// </summary>
		public ValidationStatus Status { get { return this.status; } }
		
		#endregion // Public Properties

		#region Internal Properties

		internal object Entity { get { return this.entity; } }

		#endregion // Internal Properties

		#endregion // Properties
	}
}
