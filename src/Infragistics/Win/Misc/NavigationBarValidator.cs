namespace Infragistics.Win.Misc
{
	#region Infragistics Source Cleaner Generated Code (Region)

	#region Using directives

	using System;
	using System.ComponentModel;

    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.Misc.UltraWinNavigationBar;
    using Infragistics.Shared;

	#endregion // Using directives

	#endregion // Infragistics Source Cleaner Generated Code

	/// <summary>
	/// Provides events related to validation errors.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// These events can be used for any desired pre- or post-trigger behavior. We use these events internally to implement the 
    /// NotifyWithMessageBox and NotifyWithDialogBox functionality.
	/// </para>
	/// <seealso cref="UltraValidator.ValidationError"/>
	/// </remarks>
	public class ValidationErrorEventArgs : EventArgs
	{
		#region Private Vars

		private Validation validation;
		private NotificationSettings notificationSettings;
		private object entity;

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="validation"></param>
		/// <param name="entity"></param>
		/// <param name="notificationSettings"></param>
		public ValidationErrorEventArgs(Validation validation, object entity, NotificationSettings notificationSettings)
		{
			// Only the validation is required. A null entity marks a validation that does not
			// target a single entity.
			if (validation == null)
				throw new ArgumentNullException("validation");

			this.entity = entity;
            this.validation = validation;
			this.notificationSettings = notificationSettings;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="validation"></param>
		public ValidationErrorEventArgs(Validation validation)
			: this(validation, null, null)
		{
		}

		#endregion // Constructor

		#region Properties

		#region Public Properties

		/// <summary>
		/// Indicates whether the validation was performed for a single entity.
		/// </summary>
		public bool IsSingleEntityValidation { get { return null != this.entity; } }

		/// <summary>
		/// Returns the <see cref="Validation"/>.
		/// </summary>
		public Validation Validation { get { return this.validation; } }

		/// <summary>
		/// Returns the <see cref="NotificationSettings"/> or null.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The NotificationSettings will be non-null when the event is raised due to the validation 
		/// of a single entity.
		/// </para>
		/// <seealso cref="IsSingleEntityValidation"/>
		/// </remarks>
		public NotificationSettings NotificationSettings
		{
			get
			{
				// Never returns null. When no settings were given, NotificationSettings.Empty
				// stands in.
				if (this.notificationSettings == null)
					return NotificationSettings.Empty;

				return this.notificationSettings;
			}
		}

		#endregion // Public Properties

		#region Internal Properties

		internal object Entity { get { return this.entity; } }

		#endregion // Internal Properties

		#region Protected

		/// <summary>
		/// Returns the associated <see cref="Control"/> when the <see cref="ValidationErrorEventArgs.IsSingleEntityValidation"/>  
		/// is true and when the <see cref="ValidationSettings"/> <see cref="ValidationSettings.NotificationSettings"/> requests a 
		/// <see cref="NotificationSettings.ErrorIcon"/>.
		/// </summary>
		public System.Windows.Forms.Control Control
		{
			get { return this.entity as System.Windows.Forms.Control;}
		}

		/// <summary>
		/// Returns the associated <see cref="EmbeddableEditorBase"/> when the <see cref="ValidationErrorEventArgs.IsSingleEntityValidation"/>  
		/// is true and when the <see cref="ValidationSettings"/> <see cref="ValidationSettings.NotificationSettings"/> requests a 
		/// <see cref="NotificationSettings.ErrorIcon"/>.
		/// </summary>
		public EmbeddableEditorBase Editor
		{
			get { return this.entity as EmbeddableEditorBase; }
		}

		#endregion

		#endregion // Properties
	}

	public class UltraValidatorEventManager : EventManagerBase
	{
		#region Private Vars

		private UltraValidator validator;

		internal static readonly object Validating_Event = new object();
		internal static readonly object ValidationError_Event = new object();
		
		#endregion // Private Vars

        #region Constructor

        internal UltraValidatorEventManager(UltraValidator validator)
			: base(3)
        {
			this.validator = validator;
		}

		#endregion // Constructor

		#region Internal Methods

		internal void FireEvent(ValidatorEventIds eventId, EventArgs e)
		{
			// Unknown ids are ignored. A mismatched args type reaches the handler as null because
			// of the as cast.
			switch (eventId)
			{
				case ValidatorEventIds.Validating:
					this.validator.OnValidating(e as ValidatingEventArgs);
					break;
				case ValidatorEventIds.ValidationError:
					this.validator.OnValidationError(e as ValidationErrorEventArgs);
					break;
			}
		}

        #endregion // Internal Methods
	}


}
