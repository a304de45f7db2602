using System;

namespace Infragistics.Win
{
	/// <summary>
	/// What an editor hands its data filter for one conversion: the value, the direction and the
	/// type wanted, and where the filter says whether it handled the value and whether it is valid.
	/// </summary>
	public class EditorDataFilterConvertArgs
	{
		private EmbeddableEditorBase editor;
		private ConversionDirection direction;
		private object value;
		private Type destinationType;
		private EmbeddableEditorOwnerBase owner;
		private object ownerContext;
		private bool handled;
		private bool isValid = true;

		/// <summary>Creates the arguments of one conversion.</summary>
		public EditorDataFilterConvertArgs(EmbeddableEditorBase editor, ConversionDirection direction, object value, Type destinationType, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			this.editor = editor;
			this.direction = direction;
			this.value = value;
			this.destinationType = destinationType;
			this.owner = owner;
			this.ownerContext = ownerContext;
		}

		/// <summary>The editor converting.</summary>
		public EmbeddableEditorBase Editor { get { return this.editor; } }
		/// <summary>Which way the value goes.</summary>
		public ConversionDirection Direction { get { return this.direction; } }
		/// <summary>The value to convert.</summary>
		public object Value { get { return this.value; } }
		/// <summary>The type the value is converted to, if known.</summary>
		public Type DestinationType { get { return this.destinationType; } }
		/// <summary>The owner of the editor's element.</summary>
		public EmbeddableEditorOwnerBase Owner { get { return this.owner; } }
		/// <summary>The owner's context.</summary>
		public object OwnerContext { get { return this.ownerContext; } }
		/// <summary>True when the filter's result is the converted value.</summary>
		public bool Handled { get { return this.handled; } set { this.handled = value; } }
		/// <summary>False when the filter found the value invalid.</summary>
		public bool IsValid { get { return this.isValid; } set { this.isValid = value; } }
	}
}
