using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Hooks events of a control and of every control it contains, at any depth: controls added
	/// later are hooked and removed ones unhooked; disposing unhooks them all. A subclass says which
	/// events it hooks.
	/// </summary>
	internal abstract class ChildControlEventManager : DisposableObject
	{
		private Control rootControl;
		private readonly List<Control> hookedControls = new List<Control>();

		protected ChildControlEventManager(Control rootControl)
		{
			if (rootControl == null)
				throw new ArgumentNullException("rootControl");
			this.rootControl = rootControl;
			this.Hook(rootControl);
		}

		/// <summary>The control whose children are hooked.</summary>
		protected Control RootControl
		{
			get { return this.rootControl; }
		}

		/// <summary>Hooks the events of one control.</summary>
		protected abstract void HookControl(Control control);

		/// <summary>Unhooks the events of one control.</summary>
		protected abstract void UnhookControl(Control control);

		private void Hook(Control control)
		{
			if (this.hookedControls.Contains(control))
				return;
			this.hookedControls.Add(control);
			control.ControlAdded += this.OnControlAdded;
			control.ControlRemoved += this.OnControlRemoved;
			this.HookControl(control);
			foreach (Control child in control.Controls)
				this.Hook(child);
		}

		private void Unhook(Control control)
		{
			if (!this.hookedControls.Remove(control))
				return;
			control.ControlAdded -= this.OnControlAdded;
			control.ControlRemoved -= this.OnControlRemoved;
			this.UnhookControl(control);
			foreach (Control child in control.Controls)
				this.Unhook(child);
		}

		private void OnControlAdded(object sender, ControlEventArgs e)
		{
			if (e.Control != null)
				this.Hook(e.Control);
		}

		private void OnControlRemoved(object sender, ControlEventArgs e)
		{
			if (e.Control != null)
				this.Unhook(e.Control);
		}

		/// <summary>Unhooks every control.</summary>
		protected override void OnDispose()
		{
			Control[] controls = this.hookedControls.ToArray();
			foreach (Control control in controls)
				this.Unhook(control);
		}
	}
}
