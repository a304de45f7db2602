using System.Collections;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinEditors
{
	using TimeZoneInfo = Infragistics.Win.TimeZoneInfo;

	/// <summary>
	/// A combo editor whose list holds the system's time zones: each item's value is a
	/// <see cref="TimeZoneInfo"/>, shown by its display name.
	/// </summary>
	public class TimeZoneEditor : EditorWithCombo, System.ICloneable
	{
		private ValueList internalValueList;

		/// <summary>
		/// Initializes a new <see cref="TimeZoneEditor"/>.
		/// </summary>
		public TimeZoneEditor()
		{
			this.EditorSharedObjectName = "TimeZoneEditor";
		}

		/// <summary>
		/// Initializes a new <see cref="TimeZoneEditor"/> with a default owner.
		/// </summary>
		public TimeZoneEditor(EmbeddableEditorOwnerBase defaultOwner)
			: base(defaultOwner)
		{
			this.EditorSharedObjectName = "TimeZoneEditor";
		}

		/// <summary>
		/// The list of the time zones, filled when first asked for.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override ValueList InternalValueList
		{
			get
			{
				if (null == this.internalValueList)
				{
					this.internalValueList = new ValueList();
					((IValueList)this.internalValueList).Activate(this);
					this.RefreshList();
				}
				return this.internalValueList;
			}
		}

		/// <summary>
		/// The list of the time zones.
		/// </summary>
		public override IValueList ValueList
		{
			get { return this.InternalValueList; }
		}

		/// <summary>
		/// The list of the time zones, whatever the element.
		/// </summary>
		protected internal override IValueList GetValueList(EmbeddableUIElementBase element)
		{
			return this.ValueList;
		}

		/// <summary>
		/// Fills the list again with the system's time zones, from the westernmost.
		/// </summary>
		public void RefreshList()
		{
			ValueList list = this.InternalValueList;
			ArrayList zones = Infragistics.Win.Utilities.GetTimeZones();
			zones.Sort();

			list.ValueListItems.Clear();
			foreach (TimeZoneInfo zone in zones)
				list.ValueListItems.Add(zone, zone.DisplayName);

			list.BumpContentsVersion();
		}

		/// <summary>
		/// The first time zone of the list whose standard name is the one given, or null.
		/// </summary>
		public TimeZoneInfo FindByStandardName(string standardName)
		{
			foreach (ValueListItem item in this.InternalValueList.ValueListItems)
			{
				TimeZoneInfo zone = item.DataValue as TimeZoneInfo;
				if (zone != null && zone.StandardName == standardName)
					return zone;
			}
			return null;
		}

		object System.ICloneable.Clone()
		{
			TimeZoneEditor editor = new TimeZoneEditor();
			editor.InitializeFrom(this);
			return editor;
		}

		/// <summary>
		/// Initializes this editor with the property values of the source editor; a time zone editor's
		/// list is shared.
		/// </summary>
		protected override void InitializeFrom(EmbeddableEditorBase source)
		{
			base.InitializeFrom(source);

			TimeZoneEditor sourceEditor = source as TimeZoneEditor;
			if (null != sourceEditor)
				this.internalValueList = sourceEditor.internalValueList;
		}

		/// <summary>
		/// Returns a copy of the editor with the owner given.
		/// </summary>
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			TimeZoneEditor editor = new TimeZoneEditor(defaultOwner);
			editor.InitializeFrom(this);
			return editor;
		}
	}
}
