using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The settings of gallery items: their appearances in each state, the size of their image
	/// area, the padding around the image, where the text stands and how a selected item shows.
	/// A gallery, each of its groups and each item have such settings; an item's value comes from
	/// the item, else its group, else the gallery.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class GalleryToolItemSettings : SubObjectBaseWithAppearanceManager
	{
		#region Appearance ids

		internal enum AppearanceIds
		{
			Appearance,
			HotTrack,
			HotTrackSelected,
			Pressed,
			Selected,
			ImageHighlight,
		}

		protected override Enum[] AppearanceManagerPropIds
		{
			get
			{
				return new Enum[]
				{
					PropertyIds.Appearance,
					PropertyIds.HotTrackAppearance,
					PropertyIds.HotTrackSelectedAppearance,
					PropertyIds.PressedAppearance,
					PropertyIds.SelectedAppearance,
					PropertyIds.ImageHighlightAppearance,
				};
			}
		}

		#endregion // Appearance ids

		#region Member Variables

		private object owner;
		private Size imageAreaSize = Size.Empty;
		private Margins imagePadding;
		private SelectionDisplayStyle selectionDisplayStyle = SelectionDisplayStyle.Default;
		private TextPlacement textPlacement = TextPlacement.Default;

		#endregion // Member Variables

		#region Constructors

		internal GalleryToolItemSettings(object owner) : base(null)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Creates the settings from their serialized values.
		/// </summary>
		protected GalleryToolItemSettings(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "ImageAreaSize":
						this.imageAreaSize = (Size)Utils.DeserializeProperty(entry, typeof(Size), this.imageAreaSize);
						break;
					case "ImagePadding":
						this.imagePadding = (Margins)Utils.DeserializeProperty(entry, typeof(Margins), null);

						if (this.imagePadding != null)
							this.imagePadding.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						break;
					case "SelectionDisplayStyle":
						this.selectionDisplayStyle = (SelectionDisplayStyle)Utils.DeserializeProperty(entry, typeof(SelectionDisplayStyle), this.selectionDisplayStyle);
						break;
					case "TextPlacement":
						this.textPlacement = (TextPlacement)Utils.DeserializeProperty(entry, typeof(TextPlacement), this.textPlacement);
						break;
				}
			}
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			if (this.ShouldSerializeImageAreaSize())
				Utils.SerializeProperty(info, "ImageAreaSize", this.imageAreaSize);

			if (this.ShouldSerializeImagePadding())
				Utils.SerializeProperty(info, "ImagePadding", this.imagePadding);

			if (this.ShouldSerializeSelectionDisplayStyle())
				Utils.SerializeProperty(info, "SelectionDisplayStyle", this.selectionDisplayStyle);

			if (this.ShouldSerializeTextPlacement())
				Utils.SerializeProperty(info, "TextPlacement", this.textPlacement);
		}

		#endregion // Constructors

		#region Owner

		/// <summary>
		/// The toolbars manager of the gallery that <paramref name="owner"/> (a gallery, one of its groups or
		/// items) belongs to.
		/// </summary>
		internal static UltraToolbarsManager GetToolbarsManager(object owner)
		{
			PopupGalleryTool gallery = owner as PopupGalleryTool;

			if (gallery == null && owner is GalleryToolItemGroup)
				gallery = ((GalleryToolItemGroup)owner).GalleryTool;

			if (gallery == null && owner is GalleryToolItem)
				gallery = ((GalleryToolItem)owner).GalleryTool;

			return gallery != null ? gallery.ToolbarsManager : null;
		}

		/// <summary>
		/// The appearances of the toolbars manager that <paramref name="owner"/> belongs to; without one,
		/// <paramref name="appearances"/>.
		/// </summary>
		internal static AppearancesCollection GetAppearances(object owner, AppearancesCollection appearances)
		{
			UltraToolbarsManager toolbarsManager = GetToolbarsManager(owner);
			return toolbarsManager != null ? toolbarsManager.Appearances : appearances;
		}

		/// <summary>
		/// Hands the settings to their owner after deserialization.
		/// </summary>
		internal void Initialize(object owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// A copy of the settings for another owner.
		/// </summary>
		internal GalleryToolItemSettings Clone(object newOwner)
		{
			GalleryToolItemSettings clone = new GalleryToolItemSettings(newOwner);

			for (int i = 0; i <= (int)AppearanceIds.ImageHighlight; i++)
			{
				if (this.AppearanceManager.HasAppearance(i))
					clone.OwnerAppearances.SetAppearance(i, (AppearanceBase)this.AppearanceManager.GetAppearance(i).Clone());
			}

			clone.imageAreaSize = this.imageAreaSize;
			clone.selectionDisplayStyle = this.selectionDisplayStyle;
			clone.textPlacement = this.textPlacement;

			if (this.imagePadding != null)
			{
				clone.imagePadding = (Margins)this.imagePadding.Clone();
				clone.imagePadding.SubObjectPropChanged += clone.SubObjectPropChangeHandler;
			}

			clone.Tag = this.Tag;
			return clone;
		}

		#endregion // Owner

		#region Appearances

		/// <summary>
		/// The appearances, on the appearances of the toolbars manager that the owner belongs to.
		/// </summary>
		private AppearancesManager OwnerAppearances
		{
			get
			{
				this.appearances = GetAppearances(this.owner, this.appearances);
				return this.AppearanceManager;
			}
		}

		private bool HasAppearanceOf(AppearanceIds id)
		{
			return this.AppearanceManager.HasAppearance((int)id);
		}

		/// <summary>The appearance of the items.</summary>
		[LocalizedDescription("LD_GalleryToolItemSettings_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get { return this.OwnerAppearances.GetAppearance((int)AppearanceIds.Appearance); }
			set { this.OwnerAppearances.SetAppearance((int)AppearanceIds.Appearance, value); }
		}

		/// <summary>Whether an appearance of the items is set.</summary>
		[Browsable(false)]
		public bool HasAppearance
		{
			get { return this.HasAppearanceOf(AppearanceIds.Appearance); }
		}

		/// <summary>The appearance of an item under the mouse.</summary>
		[LocalizedDescription("LD_GalleryToolItemSettings_P_HotTrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase HotTrackAppearance
		{
			get { return this.OwnerAppearances.GetAppearance((int)AppearanceIds.HotTrack); }
			set { this.OwnerAppearances.SetAppearance((int)AppearanceIds.HotTrack, value); }
		}

		/// <summary>Whether a hot-track appearance is set.</summary>
		[Browsable(false)]
		public bool HasHotTrackAppearance
		{
			get { return this.HasAppearanceOf(AppearanceIds.HotTrack); }
		}

		/// <summary>The appearance of a selected item under the mouse.</summary>
		[LocalizedDescription("LD_GalleryToolItemSettings_P_HotTrackSelectedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase HotTrackSelectedAppearance
		{
			get { return this.OwnerAppearances.GetAppearance((int)AppearanceIds.HotTrackSelected); }
			set { this.OwnerAppearances.SetAppearance((int)AppearanceIds.HotTrackSelected, value); }
		}

		/// <summary>Whether a hot-track appearance of selected items is set.</summary>
		[Browsable(false)]
		public bool HasHotTrackSelectedAppearance
		{
			get { return this.HasAppearanceOf(AppearanceIds.HotTrackSelected); }
		}

		/// <summary>The appearance of an item while it is pressed.</summary>
		[LocalizedDescription("LD_GalleryToolItemSettings_P_PressedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase PressedAppearance
		{
			get { return this.OwnerAppearances.GetAppearance((int)AppearanceIds.Pressed); }
			set { this.OwnerAppearances.SetAppearance((int)AppearanceIds.Pressed, value); }
		}

		/// <summary>Whether a pressed appearance is set.</summary>
		[Browsable(false)]
		public bool HasPressedAppearance
		{
			get { return this.HasAppearanceOf(AppearanceIds.Pressed); }
		}

		/// <summary>The appearance of the selected item.</summary>
		[LocalizedDescription("LD_GalleryToolItemSettings_P_SelectedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase SelectedAppearance
		{
			get { return this.OwnerAppearances.GetAppearance((int)AppearanceIds.Selected); }
			set { this.OwnerAppearances.SetAppearance((int)AppearanceIds.Selected, value); }
		}

		/// <summary>Whether a selected appearance is set.</summary>
		[Browsable(false)]
		public bool HasSelectedAppearance
		{
			get { return this.HasAppearanceOf(AppearanceIds.Selected); }
		}

		/// <summary>The appearance of the highlight behind the image of a selected item.</summary>
		[LocalizedDescription("LD_GalleryToolItemSettings_P_ImageHighlightAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ImageHighlightAppearance
		{
			get { return this.OwnerAppearances.GetAppearance((int)AppearanceIds.ImageHighlight); }
			set { this.OwnerAppearances.SetAppearance((int)AppearanceIds.ImageHighlight, value); }
		}

		/// <summary>Whether an image highlight appearance is set.</summary>
		[Browsable(false)]
		public bool HasImageHighlightAppearance
		{
			get { return this.HasAppearanceOf(AppearanceIds.ImageHighlight); }
		}

		#endregion // Appearances

		#region Layout settings

		/// <summary>
		/// The size of the items' image area; empty to size it from the image.
		/// </summary>
		[LocalizedDescription("LD_GalleryToolItemSettings_P_ImageAreaSize")]
		[LocalizedCategory("LC_Layout")]
		public Size ImageAreaSize
		{
			get { return this.imageAreaSize; }
			set
			{
				if (this.imageAreaSize == value)
					return;

				this.imageAreaSize = value;
				this.NotifyPropChange(PropertyIds.ImageAreaSize);
			}
		}

		internal bool ShouldSerializeImageAreaSize()
		{
			return !this.imageAreaSize.IsEmpty;
		}

		/// <summary>Resets the image area size.</summary>
		public void ResetImageAreaSize()
		{
			this.ImageAreaSize = Size.Empty;
		}

		/// <summary>
		/// The padding around the items' image.
		/// </summary>
		[LocalizedDescription("LD_GalleryToolItemSettings_P_ImagePadding")]
		[LocalizedCategory("LC_Layout")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Margins ImagePadding
		{
			get
			{
				if (this.imagePadding == null)
				{
					this.imagePadding = new Margins();
					this.imagePadding.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.imagePadding;
			}
		}

		internal bool ShouldSerializeImagePadding()
		{
			return this.imagePadding != null && this.imagePadding.ShouldSerialize();
		}

		/// <summary>Resets the image padding.</summary>
		public void ResetImagePadding()
		{
			if (this.imagePadding != null)
				this.imagePadding.Reset();
		}

		/// <summary>
		/// How a selected item shows.
		/// </summary>
		[LocalizedDescription("LD_GalleryToolItemSettings_P_SelectionDisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		public SelectionDisplayStyle SelectionDisplayStyle
		{
			get { return this.selectionDisplayStyle; }
			set { this.SetEnumProperty(ref this.selectionDisplayStyle, value, PropertyIds.SelectionDisplayStyle); }
		}

		internal bool ShouldSerializeSelectionDisplayStyle()
		{
			return this.selectionDisplayStyle != SelectionDisplayStyle.Default;
		}

		/// <summary>Resets the selection display style.</summary>
		public void ResetSelectionDisplayStyle()
		{
			this.SelectionDisplayStyle = SelectionDisplayStyle.Default;
		}

		/// <summary>
		/// Where the items' text stands relative to their image.
		/// </summary>
		[LocalizedDescription("LD_GalleryToolItemSettings_P_TextPlacement")]
		[LocalizedCategory("LC_Layout")]
		public TextPlacement TextPlacement
		{
			get { return this.textPlacement; }
			set { this.SetEnumProperty(ref this.textPlacement, value, PropertyIds.TextPlacement); }
		}

		internal bool ShouldSerializeTextPlacement()
		{
			return this.textPlacement != TextPlacement.Default;
		}

		/// <summary>Resets the text placement.</summary>
		public void ResetTextPlacement()
		{
			this.TextPlacement = TextPlacement.Default;
		}

		#endregion // Layout settings

		#region Resolution

		/// <summary>
		/// The settings that apply to an item, the item's own first, then its group's, then the
		/// gallery's.
		/// </summary>
		private static GalleryToolItemSettings[] GetSettingsChain(PopupGalleryTool gallery, GalleryToolItemGroup group, GalleryToolItem item)
		{
			return new GalleryToolItemSettings[]
			{
				item != null ? item.Settings : null,
				group != null ? group.ItemSettings : null,
				gallery != null ? gallery.ItemSettings : null,
			};
		}

		internal static Size ResolveImageAreaSize(PopupGalleryTool gallery, GalleryToolItemGroup group, GalleryToolItem item)
		{
			foreach (GalleryToolItemSettings settings in GetSettingsChain(gallery, group, item))
			{
				if (settings != null && !settings.imageAreaSize.IsEmpty)
					return settings.imageAreaSize;
			}

			return Size.Empty;
		}

		internal static Margins ResolveImagePadding(PopupGalleryTool gallery, GalleryToolItemGroup group, GalleryToolItem item)
		{
			foreach (GalleryToolItemSettings settings in GetSettingsChain(gallery, group, item))
			{
				if (settings != null && settings.ShouldSerializeImagePadding())
					return settings.imagePadding;
			}

			return new Margins();
		}

		internal static SelectionDisplayStyle ResolveSelectionDisplayStyle(PopupGalleryTool gallery, GalleryToolItemGroup group, GalleryToolItem item)
		{
			foreach (GalleryToolItemSettings settings in GetSettingsChain(gallery, group, item))
			{
				if (settings != null && settings.selectionDisplayStyle != SelectionDisplayStyle.Default)
					return settings.selectionDisplayStyle;
			}

			return SelectionDisplayStyle.HighlightEntireItem;
		}

		internal static TextPlacement ResolveTextPlacement(PopupGalleryTool gallery, GalleryToolItemGroup group, GalleryToolItem item)
		{
			foreach (GalleryToolItemSettings settings in GetSettingsChain(gallery, group, item))
			{
				if (settings != null && settings.textPlacement != TextPlacement.Default)
					return settings.textPlacement;
			}

			return TextPlacement.BelowImage;
		}

		#endregion // Resolution

		#region Base Class Overrides

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			if (propChange.Source == this.imagePadding)
			{
				this.NotifyPropChange(PropertyIds.ImagePadding, propChange);
				return;
			}

			base.OnSubObjectPropChanged(propChange);
		}

		public override bool ShouldSerialize()
		{
			return base.ShouldSerialize()
				|| this.ShouldSerializeImageAreaSize()
				|| this.ShouldSerializeImagePadding()
				|| this.ShouldSerializeSelectionDisplayStyle()
				|| this.ShouldSerializeTextPlacement();
		}

		public override void Reset()
		{
			base.Reset();
			this.ResetImageAreaSize();
			this.ResetImagePadding();
			this.ResetSelectionDisplayStyle();
			this.ResetTextPlacement();
		}

		protected override void OnDispose()
		{
			if (this.imagePadding != null)
			{
				this.imagePadding.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.imagePadding.Dispose();
				this.imagePadding = null;
			}

			base.OnDispose();
		}

		#endregion // Base Class Overrides
	}
}
