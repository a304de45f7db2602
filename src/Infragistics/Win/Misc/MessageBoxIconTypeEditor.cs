/*
 * Supplies a drop-down editor for choosing a MessageBoxIcon value in a property grid. EditValue
 * gets the editor service from the provider, keeps or rebuilds one cached list box, preselects the
 * entry that matches the incoming value, shows the list through DropDownControl and returns the
 * value of the chosen entry. The list box fills itself once, when it is built, with one wrapper
 * per distinct enum value, so enum names that share a value appear together in a single entry.
 * Clicking an item or pressing Enter closes the drop-down through the editor service the list box
 * was built with.
 */
namespace Infragistics.Win.Misc
{
	#region Infragistics Source Cleaner Generated Code (Region)

	#region Using directives
	
	using System;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel;
	using System.Security.Permissions;
    using System.Collections.Generic;

    using Infragistics.Shared;

	#endregion // Using directives

	#endregion // Infragistics Source Cleaner Generated Code

	#region MessageBoxIconTypeEditor

	/// <summary>
	/// A design-time type converter class for providing UI editing support the user to visually select <see cref="MessageBoxIcon"/> style  table.
    /// </summary>
	[PermissionSet(SecurityAction.LinkDemand, Name="FullTrust")]
	[PermissionSet(SecurityAction.InheritanceDemand, Name="FullTrust")]
	public class MessageBoxIconTypeEditor : UITypeEditor
	{
		#region Private Vars

		/// <summary>
		/// Editor service from the latest EditValue call. It is kept so the cached list box can be
		/// thrown away when a different service arrives, because that list box closes drop-downs
		/// through the service it was built with.
		/// </summary>
		private IWindowsFormsEditorService edSvc = null;
		private MessageBoxIconListBox lstValues = null;

		#endregion // Private Vars

		#region Base Class Overrides

		#region GetEditStyle

		/// <summary>
		/// Overidden. Returns the editor style.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		#endregion // GetEditStyle

		#region EditValue

		/// <summary>
		/// Displays the UI for value selection.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="provider"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			// When the service changes, the old list box is disposed and cleared, so Control
			// builds a new one tied to the new service.
			if (svc != this.edSvc && this.lstValues != null)
			{
				this.lstValues.Dispose();
				this.lstValues = null;
			}
			// Must be assigned before Control is read, because Control passes this.edSvc to any
			// list box it builds.
			this.edSvc = svc;

			IFormatProvider fp = value as IFormatProvider;

			// The same list box is reused while the editor service stays the same. Its selection
			// is reset to the current value before each edit.
			ListBox ctrl = this.Control;
			// Clearing the selection first means a value that matches no entry, such as null or a
			// non-MessageBoxIcon value, leaves nothing selected instead of the previous choice.
			ctrl.SelectedIndex = -1;
			foreach (MessageBoxIconWrapper item in ctrl.Items)
			{
				// Each wrapper holds a distinct value, so at most one item can match.
				if (value is MessageBoxIcon && item.value == (MessageBoxIcon)value)
					ctrl.SelectedItem = item;
			}

			// Blocks until the drop-down closes, for example through the list box's click or Enter
			// handling.
			edSvc.DropDownControl(ctrl);

			MessageBoxIconWrapper wrapper = ctrl.SelectedItem as MessageBoxIconWrapper;
			// If nothing is selected, the original value is returned.
			value = wrapper != null ? wrapper.value : value;

			return value;
		}
		#endregion // EditValue

		#endregion // Base Class Overrides

		#region Control

		/// <summary>
		/// Builds the list box on first use, or after EditValue disposed it, and keeps the same
		/// instance across edits while the service is unchanged.
		/// </summary>
		private MessageBoxIconListBox Control
		{
			get
			{
				if (this.lstValues == null)
				{
					this.lstValues = new MessageBoxIconListBox(this.edSvc);
					this.lstValues.BorderStyle = BorderStyle.None;
					this.lstValues.Size = new Size(200, 100);
				}

				return this.lstValues;
			}
		}

		#endregion // Control

		#region MessageBoxIconListBox

		internal class MessageBoxIconListBox : ListBox
		{
			private IWindowsFormsEditorService edSvc = null;

			/// <summary>
			/// True while Populate runs, so that clicks raised during item changes do not close the
			/// drop-down.
			/// </summary>
			private bool isPopulating = false;

			#region Constructor

			public MessageBoxIconListBox(IWindowsFormsEditorService edSvc)
			{
				this.edSvc = edSvc;
				this.Populate();
			}

			#endregion // Constructor

			#region Overrides

			protected override void OnClick(EventArgs e)
			{
				base.OnClick (e);

				// Only work if we are not in process populating the items.
				if (!this.isPopulating)
					this.edSvc.CloseDropDown();
			}

			/// <summary>
			/// Only Return closes the drop-down; arrow keys and other keys are handled by the base
			/// ListBox and move the selection without closing.
			/// </summary>
			protected override void OnKeyDown(KeyEventArgs e)
			{
				base.OnKeyDown (e);

				if (e.KeyCode == Keys.Return)
					this.edSvc.CloseDropDown();
			}

			#endregion // Overrides

			#region Private Methods

			private bool Populate()
			{
				try
				{
					this.isPopulating = true;

					Items.Clear();

					Type enumType = typeof(MessageBoxIcon);

					string[] names = Enum.GetNames(enumType);
                    List<MessageBoxIconWrapper> wrappers = new List<MessageBoxIconWrapper>(5);

                    for (int i = 0; i < names.Length; i++)
                    {
                        string name = names[i];

                        try
                        {
                            // Parsing each name back gives its value, and names that share a value
                            // are gathered into the same wrapper. A name that fails to parse is
                            // skipped by the empty catch.
                            MessageBoxIcon val = (MessageBoxIcon)Enum.Parse(enumType, name);
                            int intVal = (int)val;

                            MessageBoxIconWrapper wrapper = null;
                            // Linear search over the wrappers built so far, matching on value.
                            for (int j = 0; j < wrappers.Count; j++)
                            {
                                if (wrappers[j].value == val)
                                {
                                    wrapper = wrappers[j];
                                    break;
                                }
                            }

                            if (null == wrapper)
                            {
                                wrapper = new MessageBoxIconWrapper(val);
                                wrappers.Add(wrapper);
                            }

                            // For example, three names with the same value produce one entry whose
                            // text is "A/B/C", in the order the names are visited.
                            wrapper.AppendName(name);
                        }
                        catch { }
                    }

                    // Items are added only after all names have been grouped, so each entry
                    // already shows its complete text.
                    for (int i = 0; i < wrappers.Count; i++)
                        Items.Add(wrappers[i]);
				}
				finally
				{
					this.isPopulating = false;
				}

				return true;
			}

			#endregion // Private Methods
		}

		#endregion // MessageBoxIconListBox

        #region MessageBoxIconWrapper Class

        /// <summary>
        /// Pairs a MessageBoxIcon value with the slash-joined names that share it; the list box
        /// displays the ToString result.
        /// </summary>
        internal class MessageBoxIconWrapper
        {
            internal MessageBoxIcon value;

            string displayName = string.Empty;

            internal MessageBoxIconWrapper(MessageBoxIcon value)
            {
                this.value = value;
            }

            internal void AppendName(string name)
            {
                // The slash goes only between names: the first call gives "A", the second "A/B".
                string slash = !string.IsNullOrEmpty(this.displayName) ? "/" : string.Empty;
                this.displayName = string.Format("{0}{1}{2}", this.displayName, slash, name);

            }

            public override string ToString()
            {
                return this.displayName;
            }
        }

        #endregion // MessageBoxIconWrapper Class
	}

	#endregion // MessageBoxIconTypeEditor
}
