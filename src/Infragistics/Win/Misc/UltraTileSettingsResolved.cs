/*
 * Works out a tile's effective appearance and layout values by layering the tile's own settings
 * over the TileSettings of its owning panel, with application-style roles applied before or after
 * those settings as the control's resolution order says. Each resolver runs the same sequence:
 * optional role, tile settings, owner settings, optional role, and then hard-coded defaults for
 * flags that are still requested. The tile's root UI element reads these resolved values for its
 * border, appearance, role and header layout. The navigation bar classes group three button
 * appearances (normal, hot-tracked, pressed), each stored at a fixed index in the base class, with
 * the usual designer Has/ShouldSerialize/Reset members and ISerializable support.
 */
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Resources;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Xml.Serialization;
using System.Xml.Xsl;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Wraps one tile and answers each query in a fixed order: the tile's own settings, then its
	/// owner panel's TileSettings when an owner exists, then a built-in default. Only BorderStyle
	/// and ShowTileShadow go through the style property cache.
	/// </summary>
	public sealed class UltraTileSettingsResolved
	{
		/// <summary>
		/// The tile is stored without a null check, and every member dereferences it.
		/// </summary>
		internal UltraTileSettingsResolved(UltraTile tile)
		{
			this.tile = tile;
		}

		/// <summary>
		/// Public entry point that always applies the trailing defaults.
		/// </summary>
		public void ResolveAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
		{
			this.ResolveAppearance(ref appearanceData, ref requestedProps, true);
		}

		/// <summary>
		/// Merge order is style role (if UseStyleBefore), tile Appearance, owner Appearance, style
		/// role (if UseStyleAfter). Passing resolveDefaults false stops before the BackColor and
		/// ImageBackground fallbacks, so those flags stay set in requestedProps for the caller to
		/// handle.
		/// </summary>
		internal void ResolveAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps, bool resolveDefaults)
		{
			// Style lookups use the owner panel when there is one, so tiles inside a panel resolve
			// against the panel's style; a standalone tile resolves against itself.
			UltraControlBase control = this.tile.Owner;
			if (control == null)
			{
				control = this.tile;
			}
			ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(control);
			UIRole role = StyleUtils.GetRole(control, StyleUtils.Role.UltraTile);
			// A null role skips both style steps, so only the settings layers and the defaults
			// apply.
			if (order.UseStyleBefore && role != null)
			{
				role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.Normal);
			}
			UltraTileSettings tileSettings = this.tile.Settings;
			UltraTileSettings ownerSettings = null;
			if (this.tile.Owner != null)
			{
				ownerSettings = this.tile.Owner.TileSettings;
			}
			if (tileSettings.HasAppearance)
			{
				tileSettings.Appearance.MergeData(ref appearanceData, ref requestedProps);
			}
			if (ownerSettings != null && ownerSettings.HasAppearance)
			{
				ownerSettings.Appearance.MergeData(ref appearanceData, ref requestedProps);
			}
			if (order.UseStyleAfter && role != null)
			{
				role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.Normal);
			}
			if (!resolveDefaults)
			{
				return;
			}
			// This fallback runs only if no earlier layer cleared the flag. It takes the colour
			// from the tile control itself, and clearing the flag tells the caller that the
			// property has been supplied.
			if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
			{
				appearanceData.BackColor = this.tile.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ((requestedProps & AppearancePropFlags.ImageBackground) == AppearancePropFlags.ImageBackground)
			{
				appearanceData.ImageBackground = this.tile.BackgroundImage;
				requestedProps &= ~AppearancePropFlags.ImageBackground;
			}
		}

		/// <summary>
		/// When hotTrack is true, the hot-tracked layers (role in HotTracked state, tile hot-track
		/// appearance, owner hot-track appearance, role again) are merged before the normal layers,
		/// so hot-track values come first. If ThemedElementAlpha is still requested after all
		/// layers, it is set to Transparent.
		/// </summary>
		public void ResolveCloseButtonAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps, bool hotTrack)
		{
			UltraControlBase control = this.tile.Owner;
			if (control == null)
			{
				control = this.tile;
			}
			ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(control);
			// The role depends on the tile's current State, so the close button can be styled
			// differently for each tile state.
			UIRole role = StyleUtils.GetRole(control, UltraTilePanel.GetTileHeaderButtonRole(TileHeaderButtonType.Close, this.tile.State));
			UltraTileSettings tileSettings = this.tile.Settings;
			UltraTileSettings ownerSettings = null;
			if (this.tile.Owner != null)
			{
				ownerSettings = this.tile.Owner.TileSettings;
			}
			if (hotTrack)
			{
				if (order.UseStyleBefore && role != null)
				{
					role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.HotTracked);
				}
				if (tileSettings.HasCloseButtonHotTrackAppearance)
				{
					tileSettings.CloseButtonHotTrackAppearance.MergeData(ref appearanceData, ref requestedProps);
				}
				if (ownerSettings != null && ownerSettings.HasCloseButtonHotTrackAppearance)
				{
					ownerSettings.CloseButtonHotTrackAppearance.MergeData(ref appearanceData, ref requestedProps);
				}
				if (order.UseStyleAfter && role != null)
				{
					role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.HotTracked);
				}
			}
			if (order.UseStyleBefore && role != null)
			{
				role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.Normal);
			}
			if (tileSettings.HasCloseButtonAppearance)
			{
				tileSettings.CloseButtonAppearance.MergeData(ref appearanceData, ref requestedProps);
			}
			if (ownerSettings != null && ownerSettings.HasCloseButtonAppearance)
			{
				ownerSettings.CloseButtonAppearance.MergeData(ref appearanceData, ref requestedProps);
			}
			if (order.UseStyleAfter && role != null)
			{
				role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.Normal);
			}
			if ((requestedProps & AppearancePropFlags.ThemedElementAlpha) == AppearancePropFlags.ThemedElementAlpha)
			{
				appearanceData.ThemedElementAlpha = Alpha.Transparent;
				requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
			}
		}

		/// <summary>
		/// Uses the TileHeader role with the same layering as the tile body, then fills any
		/// still-requested BackColor, ForeColor and TextTrimming with SystemColors.Window,
		/// SystemColors.WindowText and EllipsisCharacter. HeaderExtent calls this to get the font
		/// and image it measures.
		/// </summary>
		public void ResolveHeaderAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
		{
			UltraControlBase control = this.tile.Owner;
			if (control == null)
			{
				control = this.tile;
			}
			ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(control);
			UIRole role = StyleUtils.GetRole(control, StyleUtils.Role.TileHeader);
			if (order.UseStyleBefore && role != null)
			{
				role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.Normal);
			}
			UltraTileSettings tileSettings = this.tile.Settings;
			UltraTileSettings ownerSettings = null;
			if (this.tile.Owner != null)
			{
				ownerSettings = this.tile.Owner.TileSettings;
			}
			if (tileSettings.HasHeaderAppearance)
			{
				tileSettings.HeaderAppearance.MergeData(ref appearanceData, ref requestedProps);
			}
			if (ownerSettings != null && ownerSettings.HasHeaderAppearance)
			{
				ownerSettings.HeaderAppearance.MergeData(ref appearanceData, ref requestedProps);
			}
			if (order.UseStyleAfter && role != null)
			{
				role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.Normal);
			}
			if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
			{
				appearanceData.BackColor = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor)
			{
				appearanceData.ForeColor = SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
			if ((requestedProps & AppearancePropFlags.TextTrimming) == AppearancePropFlags.TextTrimming)
			{
				appearanceData.TextTrimming = TextTrimming.EllipsisCharacter;
				requestedProps &= ~AppearancePropFlags.TextTrimming;
			}
		}

		/// <summary>
		/// Same layering as the close button, but the role is always the one for TileState.Large,
		/// whatever state the tile is currently in. Unclaimed ThemedElementAlpha defaults to
		/// Transparent.
		/// </summary>
		public void ResolveStateChangeButtonLargeAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps, bool hotTrack)
		{
			UltraControlBase control = this.tile.Owner;
			if (control == null)
			{
				control = this.tile;
			}
			ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(control);
			UIRole role = StyleUtils.GetRole(control, UltraTilePanel.GetTileHeaderButtonRole(TileHeaderButtonType.StateChange, TileState.Large));
			UltraTileSettings tileSettings = this.tile.Settings;
			UltraTileSettings ownerSettings = null;
			if (this.tile.Owner != null)
			{
				ownerSettings = this.tile.Owner.TileSettings;
			}
			if (hotTrack)
			{
				if (order.UseStyleBefore && role != null)
				{
					role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.HotTracked);
				}
				if (tileSettings.HasStateChangeButtonLargeHotTrackAppearance)
				{
					tileSettings.StateChangeButtonLargeHotTrackAppearance.MergeData(ref appearanceData, ref requestedProps);
				}
				if (ownerSettings != null && ownerSettings.HasStateChangeButtonLargeHotTrackAppearance)
				{
					ownerSettings.StateChangeButtonLargeHotTrackAppearance.MergeData(ref appearanceData, ref requestedProps);
				}
				if (order.UseStyleAfter && role != null)
				{
					role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.HotTracked);
				}
			}
			if (order.UseStyleBefore && role != null)
			{
				role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.Normal);
			}
			if (tileSettings.HasStateChangeButtonLargeAppearance)
			{
				tileSettings.StateChangeButtonLargeAppearance.MergeData(ref appearanceData, ref requestedProps);
			}
			if (ownerSettings != null && ownerSettings.HasStateChangeButtonLargeAppearance)
			{
				ownerSettings.StateChangeButtonLargeAppearance.MergeData(ref appearanceData, ref requestedProps);
			}
			if (order.UseStyleAfter && role != null)
			{
				role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.Normal);
			}
			if ((requestedProps & AppearancePropFlags.ThemedElementAlpha) == AppearancePropFlags.ThemedElementAlpha)
			{
				appearanceData.ThemedElementAlpha = Alpha.Transparent;
				requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
			}
		}

		/// <summary>
		/// Counterpart of the large state-change resolver. The role is always the one for
		/// TileState.Normal, and the appearances come from the StateChangeButtonNormal properties.
		/// </summary>
		public void ResolveStateChangeButtonNormalAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps, bool hotTrack)
		{
			UltraControlBase control = this.tile.Owner;
			if (control == null)
			{
				control = this.tile;
			}
			ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(control);
			UIRole role = StyleUtils.GetRole(control, UltraTilePanel.GetTileHeaderButtonRole(TileHeaderButtonType.StateChange, TileState.Normal));
			UltraTileSettings tileSettings = this.tile.Settings;
			UltraTileSettings ownerSettings = null;
			if (this.tile.Owner != null)
			{
				ownerSettings = this.tile.Owner.TileSettings;
			}
			if (hotTrack)
			{
				if (order.UseStyleBefore && role != null)
				{
					role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.HotTracked);
				}
				if (tileSettings.HasStateChangeButtonNormalHotTrackAppearance)
				{
					tileSettings.StateChangeButtonNormalHotTrackAppearance.MergeData(ref appearanceData, ref requestedProps);
				}
				if (ownerSettings != null && ownerSettings.HasStateChangeButtonNormalHotTrackAppearance)
				{
					ownerSettings.StateChangeButtonNormalHotTrackAppearance.MergeData(ref appearanceData, ref requestedProps);
				}
				if (order.UseStyleAfter && role != null)
				{
					role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.HotTracked);
				}
			}
			if (order.UseStyleBefore && role != null)
			{
				role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.Normal);
			}
			if (tileSettings.HasStateChangeButtonNormalAppearance)
			{
				tileSettings.StateChangeButtonNormalAppearance.MergeData(ref appearanceData, ref requestedProps);
			}
			if (ownerSettings != null && ownerSettings.HasStateChangeButtonNormalAppearance)
			{
				ownerSettings.StateChangeButtonNormalAppearance.MergeData(ref appearanceData, ref requestedProps);
			}
			if (order.UseStyleAfter && role != null)
			{
				role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.Normal);
			}
			if ((requestedProps & AppearancePropFlags.ThemedElementAlpha) == AppearancePropFlags.ThemedElementAlpha)
			{
				appearanceData.ThemedElementAlpha = Alpha.Transparent;
				requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
			}
		}

		/// <summary>
		/// The style cache is checked first, so a value already cached is returned without looking
		/// at either settings object. On a cache miss, an explicit tile or owner BorderStyle is
		/// returned directly without being cached. Only when both are Default is the style-based
		/// value computed from the UltraTile role and stored in the tile's cache.
		/// </summary>
		public UIElementBorderStyle BorderStyle
		{
			get
			{
				object cachedValue;
				if (!StyleUtils.GetCachedPropertyVal(this.tile, StyleUtils.CachedProperty.BorderStyle, out cachedValue))
				{
					UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;
					UltraTileSettings settings = this.tile.Settings;
					if (settings.BorderStyle != UIElementBorderStyle.Default)
					{
						return settings.BorderStyle;
					}
					UltraTilePanel owner = this.tile.Owner;
					if (owner != null)
					{
						settings = owner.TileSettings;
						if (settings.BorderStyle != UIElementBorderStyle.Default)
						{
							return settings.BorderStyle;
						}
					}
					cachedValue = StyleUtils.CacheBorderStylePropertyValue(this.tile, StyleUtils.CachedProperty.BorderStyle, StyleUtils.GetRole(this.tile, StyleUtils.Role.UltraTile), borderStyle, UIElementBorderStyle.None);
				}
				return (UIElementBorderStyle)cachedValue;
			}
		}

		/// <summary>
		/// A non-zero explicit extent wins, tile first and then owner, and is adjusted for touch
		/// mode. Otherwise the extent is the largest of: 18 when either header button is shown, the
		/// header image height, and the formatted caption height. This result then goes through the
		/// owner's touch adjustment. Example: with buttons shown, a 16-pixel image and a 14-pixel
		/// caption, the extent is 18; with a 24-pixel image it is 24.
		/// </summary>
		public int HeaderExtent
		{
			get
			{
				UltraTileSettings settings = this.tile.Settings;
				if (settings.HeaderExtent != 0)
				{
					// The tile-level value is adjusted using only the tile settings'
					// TouchMetricsEnabled.
					return TouchUtilities.AdjustForTouchMode(this.tile.Control, settings.TouchMetricsEnabled, settings.HeaderExtent, true, 0);
				}
				UltraTilePanel owner = this.tile.Owner;
				if (owner != null)
				{
					settings = owner.TileSettings;
					if (settings.HeaderExtent != 0)
					{
						// The owner-level value counts as touch-enabled if either the owner's
						// TileSettings or the panel itself enables touch metrics.
						return TouchUtilities.AdjustForTouchMode(this.tile.Control, settings.TouchMetricsEnabled | owner.AreTouchMetricsEnabled, settings.HeaderExtent, true, 0);
					}
				}
				int extent = 0;
				if (this.ShowStateChangeButton || this.ShowCloseButton)
				{
					if (owner != null && owner.AreTouchMetricsEnabled)
					{
						extent = Math.Max(extent, TouchUtilities.AdjustForTouchMode(this.tile.Control, true, 18, true, 0));
					}
					else
					{
						extent = Math.Max(extent, 18);
					}
				}
				AppearanceData appearanceData = default(AppearanceData);
				// Only the font, image and trimming properties are requested, because colours do
				// not affect the measured height.
				AppearancePropFlags requestedProps = AppearancePropFlags.FontName | AppearancePropFlags.Image | AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize | AppearancePropFlags.TextTrimming;
				this.ResolveHeaderAppearance(ref appearanceData, ref requestedProps);
				// The image may come from the tile's ImageList. Its height sets a lower bound for
				// the header.
				Image image = appearanceData.GetImage(this.tile.ImageList);
				if (image != null)
				{
					extent = Math.Max(extent, image.Height);
				}
				if (this.tile.CaptionFormatted != null)
				{
					Size captionSize = this.tile.CaptionFormatted.CalcSize(this.tile, ref appearanceData, 0, DefaultableBoolean.False);
					extent = Math.Max(extent, captionSize.Height);
				}
				if (owner != null)
				{
					extent = owner.AdjustForTouchMode(extent);
				}
				return extent;
			}
		}

		/// <summary>
		/// Falls back to Top when neither the tile nor the owner sets a non-Default position.
		/// </summary>
		public TileHeaderPosition HeaderPosition
		{
			get
			{
				UltraTileSettings settings = this.tile.Settings;
				if (settings.HeaderPosition != TileHeaderPosition.Default)
				{
					return settings.HeaderPosition;
				}
				UltraTilePanel owner = this.tile.Owner;
				if (owner != null)
				{
					settings = owner.TileSettings;
					if (settings.HeaderPosition != TileHeaderPosition.Default)
					{
						return settings.HeaderPosition;
					}
				}
				return TileHeaderPosition.Top;
			}
		}

		/// <summary>
		/// Combines the settings-derived maximum with the tile's own MaximumSize one dimension at a
		/// time. Zero means no limit, and when both sides are non-zero the smaller wins. Example:
		/// settings (200, 0) and tile (150, 300) give (150, 300); width is min(200, 150) = 150, and
		/// height comes from the tile because the settings height is 0.
		/// </summary>
		public Size MaximumSize
		{
			get
			{
				Size settingsSize = this.MaximumSizeHelper;
				Size tileSize = this.tile.MaximumSize;
				Size result = Size.Empty;
				if (tileSize.Width == 0)
				{
					result.Width = settingsSize.Width;
				}
				else if (settingsSize.Width == 0)
				{
					result.Width = tileSize.Width;
				}
				else
				{
					result.Width = Math.Min(settingsSize.Width, tileSize.Width);
				}
				if (tileSize.Height == 0)
				{
					result.Height = settingsSize.Height;
				}
				else if (settingsSize.Height == 0)
				{
					result.Height = tileSize.Height;
				}
				else
				{
					result.Height = Math.Min(settingsSize.Height, tileSize.Height);
				}
				return result;
			}
		}

		/// <summary>
		/// A size counts as set unless it is fully Empty. So a tile size of (200, 0) wins outright
		/// and hides the owner's height, even though its own height is 0.
		/// </summary>
		private Size MaximumSizeHelper
		{
			get
			{
				UltraTileSettings settings = this.tile.Settings;
				if (!settings.MaximumSize.IsEmpty)
				{
					return settings.MaximumSize;
				}
				UltraTilePanel owner = this.tile.Owner;
				if (owner != null)
				{
					settings = owner.TileSettings;
					if (!settings.MaximumSize.IsEmpty)
					{
						return settings.MaximumSize;
					}
				}
				return Size.Empty;
			}
		}

		/// <summary>
		/// Resolves tile, then owner; with no explicit True or False anywhere, the close button is
		/// hidden.
		/// </summary>
		public bool ShowCloseButton
		{
			get
			{
				UltraTileSettings settings = this.tile.Settings;
				if (settings.ShowCloseButton != DefaultableBoolean.Default)
				{
					return settings.ShowCloseButton == DefaultableBoolean.True;
				}
				UltraTilePanel owner = this.tile.Owner;
				if (owner != null)
				{
					settings = owner.TileSettings;
					if (settings.ShowCloseButton != DefaultableBoolean.Default)
					{
						return settings.ShowCloseButton == DefaultableBoolean.True;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Unlike ShowCloseButton, this defaults to true when neither the tile nor the owner sets a
		/// value.
		/// </summary>
		public bool ShowStateChangeButton
		{
			get
			{
				UltraTileSettings settings = this.tile.Settings;
				if (settings.ShowStateChangeButton != DefaultableBoolean.Default)
				{
					return settings.ShowStateChangeButton == DefaultableBoolean.True;
				}
				UltraTilePanel owner = this.tile.Owner;
				if (owner != null)
				{
					settings = owner.TileSettings;
					if (settings.ShowStateChangeButton != DefaultableBoolean.Default)
					{
						return settings.ShowStateChangeButton == DefaultableBoolean.True;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// An explicit tile value wins. Otherwise the owner's value is read through the owner's
		/// ShowShadows cache entry, which resolves Default to True; once cached, later reads do not
		/// re-read the owner's settings. A tile without an owner shows a shadow.
		/// </summary>
		public bool ShowTileShadow
		{
			get
			{
				UltraTileSettings settings = this.tile.Settings;
				if (settings.ShowTileShadow != DefaultableBoolean.Default)
				{
					return settings.ShowTileShadow == DefaultableBoolean.True;
				}
				UltraTilePanel owner = this.tile.Owner;
				if (owner != null)
				{
					settings = owner.TileSettings;
					object cachedValue;
					if (!StyleUtils.GetCachedPropertyVal(owner, StyleUtils.CachedProperty.ShowShadows, out cachedValue))
					{
						cachedValue = StyleUtils.CachePropertyValue(owner, StyleUtils.CachedProperty.ShowShadows, settings.ShowTileShadow, DefaultableBoolean.Default, DefaultableBoolean.True);
					}
					return DefaultableBoolean.True == (DefaultableBoolean)cachedValue;
				}
				return true;
			}
		}

		private UltraTile tile;
	}
	/// <summary>
	/// Root element for a tile. Border style, appearance and UI role all come from the tile's
	/// resolved settings or MainRole rather than from state stored on the element.
	/// </summary>
	public class UltraTileControlUIElement : ControlUIElementBase
	{
		/// <summary>
		/// Initializes the root element of the given tile.
		/// </summary>
		public UltraTileControlUIElement( UltraTile tile ) : base( tile, tile )
		{
			this.tile = tile;
		}

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.tile.SettingsResolved.BorderStyle;
			}
		}

		/// <summary>
		/// Tile, owner and style layers are merged first; the base implementation then sees only
		/// the flags those layers left requested.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.tile.SettingsResolved.ResolveAppearance(ref appearance, ref requestedProps);
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Detaches the previous child collection so ChildElements starts empty. An existing
		/// TileHeaderUIElement is pulled out of the old collection and reused; otherwise a new one
		/// is created. Any other old child is not added back. When the position is Hidden, no
		/// header is added.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection childElementsCollection = this.childElementsCollection;
			this.childElementsCollection = null;
			Rectangle rectInsideBorders = this.RectInsideBorders;
			TileHeaderPosition headerPosition = this.tile.SettingsResolved.HeaderPosition;
			if (headerPosition != TileHeaderPosition.Hidden)
			{
				TileHeaderUIElement tileHeaderUIElement = (TileHeaderUIElement)UIElement.ExtractExistingElement(childElementsCollection, typeof(TileHeaderUIElement), true);
				if (tileHeaderUIElement == null)
				{
					tileHeaderUIElement = new TileHeaderUIElement(this);
				}
				int headerExtent = this.tile.SettingsResolved.HeaderExtent;
				Rectangle rect = rectInsideBorders;
				// Example with an inside-border area of Y=2 and Height=100, and an extent of 20:
				// Top gives a header at Y=2 with Height=20; Bottom gives a header at Y=82 with
				// Height=20. Any other position leaves the header rectangle equal to the whole
				// inside-border area.
				switch (headerPosition)
				{
				case TileHeaderPosition.Top:
					rect.Height = headerExtent;
					rectInsideBorders.Y = rectInsideBorders.Y + headerExtent;
					rectInsideBorders.Height = rectInsideBorders.Height - headerExtent;
					break;
				case TileHeaderPosition.Bottom:
					rect.Y = rect.Bottom - headerExtent;
					rect.Height = headerExtent;
					rectInsideBorders.Height = rectInsideBorders.Height - headerExtent;
					break;
				}
				tileHeaderUIElement.Rect = rect;
				this.ChildElements.Add(tileHeaderUIElement);
			}
		}

		public override UIRole UIRole
		{
			get
			{
				return this.tile.MainRole;
			}
		}

		private UltraTile tile;
	}
	/// <summary>
	/// Serializable concrete form of the navigation bar button appearances. Serialization goes
	/// through the base class's GetObjectDataHelper, and deserialization goes through the base
	/// class's SerializationInfo constructor.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[LocalizedDescription("UltraNavigationBarActionButtonSettings_ClassDescription")]
	public class UltraNavigationBarActionButtonSettings : UltraNavigationBarButtonAppearances, ISerializable
	{
		internal UltraNavigationBarActionButtonSettings(UltraWinNavigationBar.ISubObjectOwner owner) : base(owner)
		{
		}

		protected override void OnDispose()
		{
			base.OnDispose();
		}

		/// <summary>
		/// Serializing requires the SerializationFormatter permission. The work is delegated to the
		/// shared helper so that both classes write the same data.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectDataHelper(info, context);
		}

		/// <summary>
		/// Deserialization constructor; all restoring is done by the base constructor.
		/// </summary>
		protected UltraNavigationBarActionButtonSettings(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
	/// <summary>
	/// Exposes three appearances kept by ButtonAppearancesBase at fixed indices: normal,
	/// hot-tracked and pressed. For each one there is a property, a Has check, and designer
	/// ShouldSerialize and Reset methods, all addressing the same index.
	/// </summary>
	public abstract class UltraNavigationBarButtonAppearances : ButtonAppearancesBase, ISerializable
	{
		internal UltraNavigationBarButtonAppearances(UltraWinNavigationBar.ISubObjectOwner owner) : base(owner)
		{
		}

		[LocalizedDescription("UltraNavigationBarButtonAppearances_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get
			{
				return this.GetAppearance(ButtonAppearancesBase.BUTTON_APPEARANCE_INDEX);
			}
			set
			{
				// A property-change notification with the matching NavigationBarPropertyIds value
				// is raised only when SetAppearance returns true.
				if (this.SetAppearance(ButtonAppearancesBase.BUTTON_APPEARANCE_INDEX, value))
				{
					this.NotifyPropChange(NavigationBarPropertyIds.Appearance);
				}
			}
		}

		/// <summary>
		/// Hidden from the property grid and from designer code serialization. It is a runtime
		/// query for whether this slot holds an appearance.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			get
			{
				int buttonAppearanceIndex = ButtonAppearancesBase.BUTTON_APPEARANCE_INDEX;
				return this.GetHasAppearance(buttonAppearanceIndex);
			}
		}

		/// <summary>
		/// Named by the .NET designer convention ShouldSerializeX, so property descriptors find it
		/// by reflection and use it to decide whether Appearance is written out.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAppearance()
		{
			int buttonAppearanceIndex = ButtonAppearancesBase.BUTTON_APPEARANCE_INDEX;
			return this.GetShouldSerializeAppearance(buttonAppearanceIndex);
		}

		/// <summary>
		/// Named by the designer ResetX convention, which property grids use for their Reset
		/// command; it clears the normal-appearance slot by index.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			int buttonAppearanceIndex = ButtonAppearancesBase.BUTTON_APPEARANCE_INDEX;
			this.ResetAppearance(buttonAppearanceIndex);
		}

		[LocalizedDescription("UltraNavigationBarButtonAppearances_P_HotTrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase HotTrackAppearance
		{
			get
			{
				return this.GetAppearance(ButtonAppearancesBase.BUTTON_HOTTRACK_APPEARANCE_INDEX);
			}
			set
			{
				// Same notify-on-true rule as Appearance, using the HotTrackAppearance property
				// id.
				if (this.SetAppearance(ButtonAppearancesBase.BUTTON_HOTTRACK_APPEARANCE_INDEX, value))
				{
					this.NotifyPropChange(NavigationBarPropertyIds.HotTrackAppearance);
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHotTrackAppearance
		{
			get
			{
				int buttonHotTrackAppearanceIndex = ButtonAppearancesBase.BUTTON_HOTTRACK_APPEARANCE_INDEX;
				return this.GetHasAppearance(buttonHotTrackAppearanceIndex);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeHotTrackAppearance()
		{
			int buttonHotTrackAppearanceIndex = ButtonAppearancesBase.BUTTON_HOTTRACK_APPEARANCE_INDEX;
			return this.GetShouldSerializeAppearance(buttonHotTrackAppearanceIndex);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHotTrackAppearance()
		{
			int buttonHotTrackAppearanceIndex = ButtonAppearancesBase.BUTTON_HOTTRACK_APPEARANCE_INDEX;
			this.ResetAppearance(buttonHotTrackAppearanceIndex);
		}

		[LocalizedDescription("UltraNavigationBarButtonAppearances_P_PressedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase PressedAppearance
		{
			get
			{
				return this.GetAppearance(ButtonAppearancesBase.BUTTON_PRESSED_APPEARANCE_INDEX);
			}
			set
			{
				// Same notify-on-true rule, using the PressedAppearance property id.
				if (this.SetAppearance(ButtonAppearancesBase.BUTTON_PRESSED_APPEARANCE_INDEX, value))
				{
					this.NotifyPropChange(NavigationBarPropertyIds.PressedAppearance);
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasPressedAppearance
		{
			get
			{
				int buttonPressedAppearanceIndex = ButtonAppearancesBase.BUTTON_PRESSED_APPEARANCE_INDEX;
				return this.GetHasAppearance(buttonPressedAppearanceIndex);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializePressedAppearance()
		{
			int buttonPressedAppearanceIndex = ButtonAppearancesBase.BUTTON_PRESSED_APPEARANCE_INDEX;
			return this.GetShouldSerializeAppearance(buttonPressedAppearanceIndex);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetPressedAppearance()
		{
			int buttonPressedAppearanceIndex = ButtonAppearancesBase.BUTTON_PRESSED_APPEARANCE_INDEX;
			this.ResetAppearance(buttonPressedAppearanceIndex);
		}

		/// <summary>
		/// Releases the appearances held by the base class through DisposeAppearances.
		/// </summary>
		protected override void OnDispose()
		{
			base.DisposeAppearances();
		}

		[SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectDataHelper(info, context);
		}

		/// <summary>
		/// Deserialization constructor for derived classes; the appearance slots are restored by
		/// ButtonAppearancesBase.
		/// </summary>
		protected UltraNavigationBarButtonAppearances(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
