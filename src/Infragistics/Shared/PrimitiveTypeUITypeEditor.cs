using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Shared
{
	/// <summary>
	/// Editor of an object-typed value that holds a primitive: a drop-down lists the supported
	/// types, and picking one gives the value that type's default.
	/// </summary>
	[ComVisible(false)]
	public class PrimitiveTypeUITypeEditor : UITypeEditor
	{
		private static readonly Type[] Types = new Type[]
		{
			typeof(string), typeof(bool), typeof(char), typeof(byte), typeof(sbyte),
			typeof(Int16), typeof(UInt16), typeof(Int32), typeof(UInt32), typeof(Int64), typeof(UInt64),
			typeof(float), typeof(double), typeof(decimal), typeof(DateTime), typeof(DBNull),
			typeof(DateTimeIncrement),
		};

		/// <summary>
		/// True for the types the editor offers.
		/// </summary>
		protected virtual bool IsTypeSupported(Type type)
		{
			return Array.IndexOf(Types, type) >= 0;
		}

		/// <summary>
		/// Returns the value a property of the type starts with.
		/// </summary>
		public static object GetDefaultValueForType(Type type)
		{
			if (type == null)
				return null;

			if (type == typeof(string))
				return string.Empty;

			if (type == typeof(DBNull))
				return DBNull.Value;

			if (type == typeof(DateTime))
				return DateTime.Today;

			if (type.IsValueType)
				return Activator.CreateInstance(type);

			if (type == typeof(DateTimeIncrement))
				return new DateTimeIncrement();

			return null;
		}

		/// <summary>
		/// A drop-down.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Lists the supported types; the chosen one gives the value its default, unless the value
		/// already is of that type.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService service = provider == null ? null
				: (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			if (service == null)
				return value;

			ListBox list = new ListBox();
			list.BorderStyle = BorderStyle.None;

			foreach (Type type in Types)
			{
				if (this.IsTypeSupported(type))
				{
					int index = list.Items.Add(type);

					if (value != null && value.GetType() == type)
						list.SelectedIndex = index;
				}
			}

			list.Click += delegate { service.CloseDropDown(); };
			service.DropDownControl(list);

			Type selected = list.SelectedItem as Type;

			if (selected == null || (value != null && value.GetType() == selected))
				return value;

			return GetDefaultValueForType(selected);
		}
	}
}
