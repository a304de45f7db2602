using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The registry of validators by the controls they validate. Validators register and unregister
	/// their controls (statically); the editors' elements merge the error appearance of the validator
	/// that validates them through <see cref="EmbeddableUIElementBase.ValidatorManager"/>.
	/// </summary>
	public class ValidatorManager
	{
		private static readonly ValidatorManager instance = new ValidatorManager();
		private static readonly Dictionary<Control, IUltraValidator> validators = new Dictionary<Control, IUltraValidator>();
		private static readonly object syncRoot = new object();

		private ValidatorManager()
		{
		}

		/// <summary>The one manager the elements use.</summary>
		public static ValidatorManager Instance
		{
			get { return instance; }
		}

		/// <summary>Registers the validator of a control (replacing an earlier one).</summary>
		public static void RegisterValidator(IUltraValidator validator, Control control)
		{
			if (validator == null || control == null)
				return;
			lock (syncRoot)
			{
				if (!validators.ContainsKey(control))
					control.Disposed += OnControlDisposed;
				validators[control] = validator;
			}
		}

		/// <summary>Removes the validator of a control.</summary>
		public static void UnRegisterValidator(Control control)
		{
			if (control == null)
				return;
			lock (syncRoot)
			{
				if (validators.Remove(control))
					control.Disposed -= OnControlDisposed;
			}
		}

		/// <summary>The validator registered for the control, or null.</summary>
		public static IUltraValidator GetValidator(Control control)
		{
			if (control == null)
				return null;
			lock (syncRoot)
			{
				IUltraValidator validator;
				return validators.TryGetValue(control, out validator) ? validator : null;
			}
		}

		/// <summary>True if any validator is registered.</summary>
		public static bool HasValidators
		{
			get { lock (syncRoot) { return validators.Count > 0; } }
		}

		private static void OnControlDisposed(object sender, EventArgs e)
		{
			UnRegisterValidator(sender as Control);
		}

		private static List<IUltraValidator> GetDistinctValidators()
		{
			List<IUltraValidator> list = new List<IUltraValidator>();
			lock (syncRoot)
			{
				foreach (IUltraValidator validator in validators.Values)
				{
					if (!list.Contains(validator))
						list.Add(validator);
				}
			}
			return list;
		}

		/// <summary>
		/// Merges the error appearance of the validator that validates the element (the first
		/// registered validator that says it validates it) into the appearance. Nothing is merged when
		/// no validator validates the element.
		/// </summary>
		public void MergeErrorAppearance(EmbeddableUIElementBase element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (element == null || requestedProps == 0 || !HasValidators)
				return;
			foreach (IUltraValidator validator in GetDistinctValidators())
			{
				Control extendee;
				bool isProvidedEditor;
				if (validator.ShouldValidate(element, out extendee, out isProvidedEditor) && extendee != null)
				{
					validator.ResolveErrorAppearance(extendee, isProvidedEditor, element, ref appearance, ref requestedProps);
					return;
				}
			}
		}
	}
}
