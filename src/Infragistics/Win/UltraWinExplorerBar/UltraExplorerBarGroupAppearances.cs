using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Drawing2D;
using Infragistics.Win;
using Infragistics.Win.CalcEngine;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
namespace Infragistics.Win.UltraWinExplorerBar
{
	#region UltraExplorerBarGroupAppearances

	/// <summary>
	/// Collection of appearances applied by an <see cref="UltraExplorerBarGroup"/>.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraExplorerBarGroupAppearances : SubObjectBase, ISerializable
	{
		#region Private Variables

		private UltraExplorerBarGroupSettings groupSettings;
		private AppearanceHolder						activeAppearanceHolder;
		private AppearanceHolder						activeHeaderAppearanceHolder;
		private AppearanceHolder						appearanceHolder;
		private AppearanceHolder						editAppearanceHolder;
		private	AppearanceHolder						headerAppearanceHolder;
		private	AppearanceHolder						headerHotTrackAppearanceHolder;
		private	AppearanceHolder						hotTrackAppearanceHolder;
		private AppearanceHolder						selectedAppearanceHolder;
		private	AppearanceHolder						selectedHeaderAppearanceHolder;
		private	AppearanceHolder						scrollButtonAppearanceHolder;
		private	AppearanceHolder						scrollButtonHotTrackAppearanceHolder;
		private	AppearanceHolder						itemAreaAppearanceHolder;
		private bool									isInitializing;
		private AppearanceHolder						navigationPaneHeaderAppearanceHolder;
		private AppearanceHolder						navigationOverflowButtonAppearanceHolder;
		private AppearanceHolder						navigationOverflowButtonHotTrackAppearanceHolder;
		private AppearanceHolder						navigationOverflowButtonSelectedAppearanceHolder;
		private AppearanceHolder						navigationPaneExpansionButtonAppearanceHolder;
		private AppearanceHolder						navigationPaneExpansionButtonHotTrackAppearanceHolder;
		private AppearanceHolder						navigationPaneCollapsedGroupAreaAppearanceHolder;
		private AppearanceHolder						navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder;

		#endregion // Private Variables

		#region Constructor/Destructor

		internal UltraExplorerBarGroupAppearances( )
		{
		}

		internal UltraExplorerBarGroupAppearances(UltraExplorerBarGroupSettings groupSettings)
		{
			this.groupSettings = groupSettings;
		}

		#endregion // Constructor/Destructor

		#region Serialization

		/// <summary>
		/// Deserialization constructor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected UltraExplorerBarGroupAppearances(SerializationInfo info, StreamingContext context)
		{
			// Entries are matched by name rather than read in a fixed order. Names that are not
			// known are skipped, and appearances missing from the stream stay null and are created
			// on demand.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;

				switch ( entry.Name )
				{
					case "ActiveAppearance":
						this.activeAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "ActiveHeaderAppearance":
						this.activeHeaderAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "Appearance":
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "EditAppearance":
						this.editAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "HeaderAppearance":
						this.headerAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "HeaderHotTrackAppearance":
						this.headerHotTrackAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "HotTrackAppearance":
						this.hotTrackAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "NavigationOverflowButtonAppearance":
						this.navigationOverflowButtonAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "NavigationOverflowButtonHotTrackAppearance":
						this.navigationOverflowButtonHotTrackAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "NavigationOverflowButtonSelectedAppearance":
						this.navigationOverflowButtonSelectedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "NavigationPaneHeaderAppearance":
						this.navigationPaneHeaderAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "NavigationPaneExpansionButtonAppearance":
						this.navigationPaneExpansionButtonAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "NavigationPaneExpansionButtonHotTrackAppearance":
						this.navigationPaneExpansionButtonHotTrackAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "NavigationPaneCollapsedGroupAreaAppearance":
						this.navigationPaneCollapsedGroupAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "NavigationPaneCollapsedGroupAreaHotTrackAppearance":
						this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "SelectedAppearance":
						this.selectedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "SelectedHeaderAppearance":
						this.selectedHeaderAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "ScrollButtonAppearance":
						this.scrollButtonAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "ScrollButtonHotTrackAppearance":
						this.scrollButtonHotTrackAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					case "ItemAreaAppearance":
						this.itemAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );												
						break;
					// The Tag is read through the base class helper, so its stored name comes from
					// TagSerializationName.
					case TagSerializationName:
						this.DeserializeTag( entry );
						break;
				}
			}
		}

		/// <summary>
		/// Serializing members for serialization.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, SerializationFormatter=true)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Each appearance is written only when its holder reports something worth persisting.
			// On load, an appearance that was left out is the same as an unset one.
			if ( this.ShouldSerializeActiveAppearance() )
				Utils.SerializeProperty( info, "ActiveAppearance", this.activeAppearanceHolder );
			if ( this.ShouldSerializeActiveHeaderAppearance() )
				Utils.SerializeProperty( info, "ActiveHeaderAppearance", this.activeHeaderAppearanceHolder );
			if ( this.ShouldSerializeAppearance() )
				Utils.SerializeProperty( info, "Appearance", this.appearanceHolder );
			if ( this.ShouldSerializeEditAppearance() )
				Utils.SerializeProperty( info, "EditAppearance", this.editAppearanceHolder );
			if ( this.ShouldSerializeHeaderAppearance() )
				Utils.SerializeProperty( info, "HeaderAppearance", this.headerAppearanceHolder );
			if ( this.ShouldSerializeHeaderHotTrackAppearance() )
				Utils.SerializeProperty( info, "HeaderHotTrackAppearance", this.headerHotTrackAppearanceHolder );
			if ( this.ShouldSerializeHotTrackAppearance() )
				Utils.SerializeProperty( info, "HotTrackAppearance", this.hotTrackAppearanceHolder );
			if ( this.ShouldSerializeNavigationOverflowButtonAppearance())
				Utils.SerializeProperty( info, "NavigationOverflowButtonAppearance", this.navigationOverflowButtonAppearanceHolder );	
			if ( this.ShouldSerializeNavigationOverflowButtonSelectedAppearance())
				Utils.SerializeProperty( info, "NavigationOverflowButtonSelectedAppearance", this.navigationOverflowButtonSelectedAppearanceHolder );	
			if ( this.ShouldSerializeNavigationOverflowButtonHotTrackAppearance())
				Utils.SerializeProperty( info, "NavigationOverflowButtonHotTrackAppearance", this.navigationOverflowButtonHotTrackAppearanceHolder );	
			if ( this.ShouldSerializeNavigationPaneHeaderAppearance() )
				Utils.SerializeProperty( info, "NavigationPaneHeaderAppearance", this.navigationPaneHeaderAppearanceHolder );
			if ( this.ShouldSerializeSelectedAppearance() )
				Utils.SerializeProperty( info, "SelectedAppearance", this.selectedAppearanceHolder );
			if ( this.ShouldSerializeSelectedHeaderAppearance() )
				Utils.SerializeProperty( info, "SelectedHeaderAppearance", this.selectedHeaderAppearanceHolder );
			if ( this.ShouldSerializeScrollButtonAppearance() )
				Utils.SerializeProperty( info, "ScrollButtonAppearance", this.scrollButtonAppearanceHolder );
			if ( this.ShouldSerializeScrollButtonHotTrackAppearance() )
				Utils.SerializeProperty( info, "ScrollButtonHotTrackAppearance", this.scrollButtonHotTrackAppearanceHolder );
			if ( this.ShouldSerializeNavigationPaneExpansionButtonAppearance())
				Utils.SerializeProperty( info, "NavigationPaneExpansionButtonAppearance", this.navigationPaneExpansionButtonAppearanceHolder );	
			if ( this.ShouldSerializeNavigationPaneExpansionButtonHotTrackAppearance())
				Utils.SerializeProperty( info, "NavigationPaneExpansionButtonHotTrackAppearance", this.navigationPaneExpansionButtonHotTrackAppearanceHolder );	
			if ( this.ShouldSerializeNavigationPaneCollapsedGroupAreaAppearance())
				Utils.SerializeProperty( info, "NavigationPaneCollapsedGroupAreaAppearance", this.navigationPaneCollapsedGroupAreaAppearanceHolder );	
			if ( this.ShouldSerializeNavigationPaneCollapsedGroupAreaHotTrackAppearance())
				Utils.SerializeProperty( info, "NavigationPaneCollapsedGroupAreaHotTrackAppearance", this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder );	
			if ( this.ShouldSerializeItemAreaAppearance() )
				Utils.SerializeProperty( info, "ItemAreaAppearance", this.itemAreaAppearanceHolder );
			        
			// The Tag is always passed to the base helper, which decides for itself whether
			// anything is written.
			this.SerializeTag( info );
		}

		#endregion // Serialization

		#region Overrides 

		/// <summary>
		/// Invoked whenver the <see cref="SubObjectBase.SubObjectPropChanged"/> event is fired. Forwards the notification
		/// through the PropertyChanged notification if the associated Appearance was changed.
		/// </summary>
		/// <param name="propChange">Information about the property change.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Works out which holder raised the change by comparing its root appearance with the
			// change source, then forwards the change under that property's id. The first match
			// wins. A holder that was never set is skipped by its HasX check, so no holder is
			// created just to be compared.
			if (this.HasAppearance && this.appearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.Appearance, propChange);
				return;
			}
			if (this.HasActiveAppearance && this.activeAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.ActiveAppearance, propChange);
				return;
			}
			if (this.HasActiveHeaderAppearance && this.activeHeaderAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.ActiveHeaderAppearance, propChange);
				return;
			}
			if (this.HasEditAppearance && this.editAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.EditAppearance, propChange);
				return;
			}
			if (this.HasHeaderAppearance && this.headerAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.HeaderAppearance, propChange);
				return;
			}
			if (this.HasHeaderHotTrackAppearance && this.headerHotTrackAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.HeaderHotTrackAppearance, propChange);
				return;
			}
			if (this.HasHotTrackAppearance && this.hotTrackAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.HotTrackAppearance, propChange);
				return;
			}
			if (this.HasNavigationPaneHeaderAppearance && this.navigationPaneHeaderAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.NavigationPaneHeaderAppearance, propChange);
				return;
			}
			if (this.HasNavigationOverflowButtonAppearance && this.navigationOverflowButtonAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.NavigationOverflowButtonAppearance, propChange);
				return;
			}
			if (this.HasNavigationOverflowButtonHotTrackAppearance && this.navigationOverflowButtonHotTrackAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.NavigationOverflowButtonHotTrackAppearance, propChange);
				return;
			}
			if (this.HasNavigationOverflowButtonSelectedAppearance && this.navigationOverflowButtonSelectedAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.NavigationOverflowButtonSelectedAppearance, propChange);
				return;
			}
			if (this.HasNavigationPaneExpansionButtonAppearance && this.navigationPaneExpansionButtonAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.NavigationPaneExpansionButtonAppearance, propChange);
				return;
			}
			if (this.HasNavigationPaneExpansionButtonHotTrackAppearance && this.navigationPaneExpansionButtonHotTrackAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.NavigationPaneExpansionButtonHotTrackAppearance, propChange);
				return;
			}
			if (this.HasNavigationPaneCollapsedGroupAreaAppearance && this.navigationPaneCollapsedGroupAreaAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.NavigationPaneCollapsedGroupAreaAppearance, propChange);
				return;
			}
			if (this.HasNavigationPaneCollapsedGroupAreaHotTrackAppearance && this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.NavigationPaneCollapsedGroupAreaHotTrackAppearance, propChange);
				return;
			}
			if (this.HasSelectedAppearance && this.selectedAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.SelectedAppearance, propChange);
				return;
			}
			if (this.HasSelectedHeaderAppearance && this.selectedHeaderAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.SelectedHeaderAppearance, propChange);
				return;
			}
			if (this.HasScrollButtonAppearance && this.scrollButtonAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.ScrollButtonAppearance, propChange);
				return;
			}
			if (this.HasScrollButtonHotTrackAppearance && this.scrollButtonHotTrackAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.ScrollButtonHotTrackAppearance, propChange);
				return;
			}
			if (this.HasItemAreaAppearance && this.itemAreaAppearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.ItemAreaAppearance, propChange);
				return;
			}
			
		}

		/// <summary>
		/// Returns the string representation of the object.
		/// </summary>
		/// <returns>A string representation of the current object.</returns>
		public override string ToString()
		{
			// An empty string keeps the expandable property grid row from showing a type name next
			// to this object.
			return string.Empty;
		}
		#endregion // Overrides

		#region Appearance

		/// <summary>
		/// Determines the formatting attributes that affect the entire group, including the background
		/// color and the foreground color.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Set the properties of this object to non-default values in order to specify display attributes such as
		/// colors, images, borders, transparency, alignment, etc. for the associated group. When the value of any of these 
		/// attributes for a group is not explicitly set, the properties are resolved from ancestor objects (e.g. 
		/// <see cref="UltraExplorerBar.Appearance"/>), parent style set if applicable (<see cref="UltraExplorerBar.ViewStyle"/>), or finally 
		/// the defaults of this control.
		/// </p>
		/// </remarks>
		/// <returns>An <see cref="AppearanceBase"/> instance.</returns>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase Appearance
		{
			get
			{
				// The holder is created on first read and subscribed at once, so later edits to
				// the returned appearance raise this object's change notification.
				if (null == this.appearanceHolder) 
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				// The collection is re-bound on every read because the owning explorer bar may be
				// attached after the holder was created. Without an owner, the holder keeps
				// whatever collection it had.
				if (null != this.ExplorerBar)
					this.appearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.appearanceHolder.Appearance;
			}		
			set
			{
				// The assignment is skipped only when the holder already holds exactly this
				// appearance. Assigning to an empty holder always goes through, even if the values
				// are equal.
				if (null == this.appearanceHolder ||
					false == this.appearanceHolder.HasAppearance ||
					value != this.appearanceHolder.Appearance)
				{
					if (null == this.appearanceHolder) 
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.appearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.appearanceHolder.Appearance = value;

					// While InitializeFrom is copying, notifications are held back so that a bulk
					// copy does not raise one event per property.
					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.Appearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="Appearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasAppearance
		{
			get
			{
				// This is false both when the holder was never created and when it exists but
				// holds no appearance. A getter read alone therefore does not count as set.
				return null != this.appearanceHolder && this.appearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the Appearance object need to be persisted.</returns>
		protected bool ShouldSerializeAppearance() 
		{
			// A set appearance whose values are all defaults still returns false here, so it is
			// not persisted.
			if (this.HasAppearance)
				return this.appearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeAppearance

		/// <summary>
		/// Resets the Appearance property to its default state by clearing the HasAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance() 
		{
			// The reset notifies only when something was set, so resetting an unset appearance is
			// a silent no-op.
			if (this.HasAppearance)
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.Appearance);
			}

		}
		#endregion // Appearance

		#region ActiveAppearance

		/// <summary>
		/// The formatting attributes used to draw the group when the group's state includes StateIsActive.
		/// In addition multiple states may be resolved, such as Selected, HotTrack, and Expanded.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Set the properties of this object to non-default values in order to specify display attributes such as
		/// colors, images, borders, transparency, alignment, etc. for the associated group when its state includes StateIsActive.
		/// When the value of any of these 
		/// attributes for a group is not explicitly set, the properties are resolved from ancestor objects 
		/// (e.g. <see cref="UltraExplorerBarGroup.Appearance"/>, <see cref="UltraExplorerBar.Appearance"/>), parent style set if applicable 
		/// (<see cref="UltraExplorerBar.ViewStyle"/>), or finally the defaults of this control.
		/// </p>
		/// </remarks>
		/// <returns>An <see cref="AppearanceBase"/> instance.</returns>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasActiveAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_ActiveAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase ActiveAppearance
		{
			get
			{
				// The getter creates and subscribes the holder on first access, the same as the
				// other appearance getters.
				if (null == this.activeAppearanceHolder) 
				{
					this.activeAppearanceHolder = new AppearanceHolder();
					this.activeAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.activeAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.activeAppearanceHolder.Appearance;
			}		
			set
			{
				// The setter assigns only when the holder is missing, empty, or holds a different
				// appearance, then notifies unless a copy is in progress.
				if (null == this.activeAppearanceHolder ||
					false == this.activeAppearanceHolder.HasAppearance ||
					value != this.activeAppearanceHolder.Appearance)
				{
					if (null == this.activeAppearanceHolder) 
					{
						this.activeAppearanceHolder = new AppearanceHolder();
						this.activeAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.activeAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.activeAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.ActiveAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="ActiveAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasActiveAppearance
		{
			get
			{
				return null != this.activeAppearanceHolder && this.activeAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeActiveAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the ActiveAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeActiveAppearance() 
		{
			// This reports whether the appearance is set and holds any non-default value.
			if (this.HasActiveAppearance)
				return this.activeAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeActiveAppearance

		/// <summary>
		/// Resets the ActiveAppearance property to its default state by clearing the HasActiveAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetActiveAppearance() 
		{
			// The reset clears the holder and notifies only if it was set.
			if (this.HasActiveAppearance)
			{
				this.activeAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.ActiveAppearance);
			}

		}
		#endregion // ActiveAppearance

		#region ActiveHeaderAppearance

		/// <summary>
		/// The formatting attributes used to draw the group's header when the group's state includes StateIsActive.
		/// In addition multiple states may be resolved, such as Selected, HotTrack, and Expanded.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Set the properties of this object to non-default values in order to specify display attributes such as colors, images, 
		/// borders, transparency, alignment, etc. when the group's state includes StateIsActive. When the value of any of these 
		/// attributes for the header of a group is not explicitly set, the properties are resolved from ancestor 
		/// objects (e.g. <see cref="UltraExplorerBarGroup.HeaderAppearance"/>, <see cref="UltraExplorerBar.Appearance"/>), parent style set if 
		/// applicable (<see cref="UltraExplorerBar.ViewStyle"/>), or finally the defaults of this control.
		/// </p>
		/// </remarks>
		/// <returns>An <see cref="AppearanceBase"/> instance.</returns>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasActiveHeaderAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_ActiveHeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase ActiveHeaderAppearance
		{
			get
			{
				if (null == this.activeHeaderAppearanceHolder) 
				{
					this.activeHeaderAppearanceHolder = new AppearanceHolder();
					this.activeHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.activeHeaderAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.activeHeaderAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.activeHeaderAppearanceHolder ||
					false == this.activeHeaderAppearanceHolder.HasAppearance ||
					value != this.activeHeaderAppearanceHolder.Appearance)
				{
					if (null == this.activeHeaderAppearanceHolder) 
					{
						this.activeHeaderAppearanceHolder = new AppearanceHolder();
						this.activeHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.activeHeaderAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.activeHeaderAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.ActiveHeaderAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="ActiveHeaderAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasActiveHeaderAppearance
		{
			get
			{
				return null != this.activeHeaderAppearanceHolder && this.activeHeaderAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeActiveHeaderAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the ActiveHeaderAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeActiveHeaderAppearance() 
		{
			if (this.HasActiveHeaderAppearance)
				return this.activeHeaderAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeActiveHeaderAppearance

		/// <summary>
		/// Resets the ActiveHeaderAppearance property to its default state by clearing the HasActiveHeaderAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetActiveHeaderAppearance() 
		{
			if (this.HasActiveHeaderAppearance)
			{
				this.activeHeaderAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.ActiveHeaderAppearance);
			}

		}
		#endregion // ActiveHeaderAppearance

		#region EditAppearance

		/// <summary>
		/// Determines the formatting attributes that affect the client area of the group which contains the <see cref="UltraExplorerBarGroup.Items"/>
		/// only while it is in edit mode (e.g. <see cref="UltraExplorerBarGroup.Editor"/>).
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Set the properties of this object to non-default values in order to specify display attributes such as
		/// colors, images, borders, transparency, alignment, etc. for the associated group while it is in edit mode.
		/// When the value of any of these attributes for a group is not explicitly set, the properties are resolved 
		/// from ancestor objects (e.g. <see cref="UltraExplorerBar.EditAppearance"/>), parent style set if applicable 
		/// (<see cref="UltraExplorerBar.ViewStyle"/>), or finally the defaults of this control.
		/// </p>
		/// </remarks>
		/// <returns>An <see cref="AppearanceBase"/> instance.</returns>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasEditAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_EditAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase EditAppearance
		{
			get
			{
				if (null == this.editAppearanceHolder) 
				{
					this.editAppearanceHolder = new AppearanceHolder();
					this.editAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.editAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.editAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.editAppearanceHolder ||
					false == this.editAppearanceHolder.HasAppearance ||
					value != this.editAppearanceHolder.Appearance)
				{
					if (null == this.editAppearanceHolder) 
					{
						this.editAppearanceHolder = new AppearanceHolder();
						this.editAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.editAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.editAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.EditAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="EditAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasEditAppearance
		{
			get
			{
				return null != this.editAppearanceHolder && this.editAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeEditAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the EditAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeEditAppearance() 
		{
			if (this.HasEditAppearance)
				return this.editAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeEditAppearance

		/// <summary>
		/// Resets the EditAppearance property to its default state by clearing the HasEditAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEditAppearance() 
		{
			if (this.HasEditAppearance)
			{
				this.editAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.EditAppearance);
			}

		}
		#endregion // EditAppearance

		#region HeaderAppearance

		/// <summary>
		/// Determines the formatting attributes that affect the header of the group, including the background
		/// color, foreground color and bounds.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Set the properties of this object to non-default values in order to specify display attributes such as
		/// colors, images, borders, transparency, alignment, etc.specifically applicable to the header of an <see cref="UltraExplorerBarGroup"/>.
		/// When the value of any of these attributes for the header of a group is not explicitly set, the properties are 
		/// resolved from ancestor objects (e.g. <see cref="UltraExplorerBar.Appearance"/>, <see cref="UltraExplorerBarGroup.Appearances"/>, 
		/// <see cref="UltraExplorerBar.Appearances"/>), parent style set if applicable (<see cref="UltraExplorerBar.ViewStyle"/>), or 
		/// finally the defaults of this control.
		/// </p>
		/// </remarks>
		/// <returns>An <see cref="AppearanceBase"/> instance.</returns>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasHeaderAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_HeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase HeaderAppearance
		{
			get
			{
				if (null == this.headerAppearanceHolder) 
				{
					this.headerAppearanceHolder = new AppearanceHolder();
					this.headerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.headerAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.headerAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.headerAppearanceHolder ||
					false == this.headerAppearanceHolder.HasAppearance ||
					value != this.headerAppearanceHolder.Appearance)
				{
					if (null == this.headerAppearanceHolder) 
					{
						this.headerAppearanceHolder = new AppearanceHolder();
						this.headerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.headerAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.headerAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.HeaderAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="HeaderAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasHeaderAppearance
		{
			get
			{
				return null != this.headerAppearanceHolder && this.headerAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeHeaderAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the HeaderAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeHeaderAppearance() 
		{
			if (this.HasHeaderAppearance)
				return this.headerAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeHeaderAppearance

		/// <summary>
		/// Resets the HeaderAppearance property to its default state by clearing the HasHeaderAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHeaderAppearance() 
		{
			if (this.HasHeaderAppearance)
			{
				this.headerAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.HeaderAppearance);
			}

		}
		#endregion // HeaderAppearance

		#region HeaderHotTrackAppearance

		/// <summary>
		/// Determines the formatting attributes that affect the header of the group only when it 
		/// 'hot tracked' (i.e. The mouse is over the group's header area and  <see cref="UltraExplorerBarGroup.HotTrack"/> is true).
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Set the properties of this object to non-default values in order to specify display attributes such as
		/// colors, images, borders, transparency, alignment, etc. specifically applicable to the header of an <see cref="UltraExplorerBarGroup"/>
		/// when it is hot tracked.
		/// When the value of any of these attributes for the header of a group is not explicitly set, the properties 
		/// are resolved from ancestor objects (e.g. <see cref="UltraExplorerBar.Appearance"/>, <see cref="UltraExplorerBarGroup.HeaderHotTrackAppearance"/>, 
		/// <see cref="UltraExplorerBar.Appearances"/>), parent style set if applicable (<see cref="UltraExplorerBar.ViewStyle"/>), 
		/// or finally the defaults of this control.
		/// </p>
		/// </remarks>
		/// <returns>An <see cref="AppearanceBase"/> instance.</returns>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasHeaderHotTrackAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_HeaderHotTrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase HeaderHotTrackAppearance
		{
			get
			{
				if (null == this.headerHotTrackAppearanceHolder) 
				{
					this.headerHotTrackAppearanceHolder = new AppearanceHolder();
					this.headerHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.headerHotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.headerHotTrackAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.headerHotTrackAppearanceHolder ||
					false == this.headerHotTrackAppearanceHolder.HasAppearance ||
					value != this.headerHotTrackAppearanceHolder.Appearance)
				{
					if (null == this.headerHotTrackAppearanceHolder) 
					{
						this.headerHotTrackAppearanceHolder = new AppearanceHolder();
						this.headerHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.headerHotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.headerHotTrackAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.HeaderHotTrackAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="HeaderHotTrackAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasHeaderHotTrackAppearance
		{
			get
			{
				return null != this.headerHotTrackAppearanceHolder && this.headerHotTrackAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeHeaderHotTrackAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the HeaderHotTrackAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeHeaderHotTrackAppearance() 
		{
			if (this.HasHeaderHotTrackAppearance)
				return this.headerHotTrackAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeHeaderHotTrackAppearance

		/// <summary>
		/// Resets the HeaderHotTrackAppearance property to its default state by clearing the HasHeaderHotTrackAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHeaderHotTrackAppearance() 
		{
			if (this.HasHeaderHotTrackAppearance)
			{
				this.headerHotTrackAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.HeaderHotTrackAppearance);
			}

		}
		#endregion // HeaderHotTrackAppearance

		#region HotTrackAppearance

		/// <summary>
		/// The formatting attributes used to draw the as the mouse moves over it.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Set the properties of this object to non-default values in order to specify display attributes such as
		/// colors, images, borders, transparency, alignment, etc. while the associated group is hot tracked.
		/// When the value of any of these attributes for a group is not explicitly set, the properties are resolved 
		/// from ancestor objects (e.g. <see cref="UltraExplorerBar.HotTrackAppearance"/>),  parent style set if applicable 
		/// (<see cref="UltraExplorerBar.ViewStyle"/>), or finally the defaults of this control.
		/// </p>
		/// </remarks>
		/// <returns>An <see cref="AppearanceBase"/> instance.</returns>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasHotTrackAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_HotTrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase HotTrackAppearance
		{
			get
			{
				if (null == this.hotTrackAppearanceHolder) 
				{
					this.hotTrackAppearanceHolder = new AppearanceHolder();
					this.hotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.hotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.hotTrackAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.hotTrackAppearanceHolder ||
					false == this.hotTrackAppearanceHolder.HasAppearance ||
					value != this.hotTrackAppearanceHolder.Appearance)
				{
					if (null == this.hotTrackAppearanceHolder) 
					{
						this.hotTrackAppearanceHolder = new AppearanceHolder();
						this.hotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.hotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.hotTrackAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.HotTrackAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="HotTrackAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasHotTrackAppearance
		{
			get
			{
				return null != this.hotTrackAppearanceHolder && this.hotTrackAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeHotTrackAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the HotTrackAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeHotTrackAppearance() 
		{
			if (this.HasHotTrackAppearance)
				return this.hotTrackAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeHotTrackAppearance

		/// <summary>
		/// Resets the HotTrackAppearance property to its default state by clearing the HasHotTrackAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHotTrackAppearance() 
		{
			if (this.HasHotTrackAppearance)
			{
				this.hotTrackAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.HotTrackAppearance);
			}

		}
		#endregion // HotTrackAppearance

		#region NavigationOverflowButtonAppearance
		/// <summary>
		/// Determines the formatting attributes that affect 
		/// the button used to invoke a popup displaying the children of those groups 
		/// whose <see cref="UltraExplorerBarGroup.Animation"/> property is not set to 
		/// <see cref="UltraExplorerBarGroup.GroupAnimation.None"/> and which are only displayed in the <see cref="UltraExplorerBarViewStyle"/> 
		/// of <see cref="UltraExplorerBarViewStyle.NavigationPane"/>. When the mouse is not over the button or the button is not 'selected.'
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Set the properties of this object to non-default values in order to specify display attributes such as colors, 
		/// images, borders, transparency, alignment, etc. for the <see cref="UltraExplorerBarGroup"/>. When the value of any of these attributes for a group is 
		/// not explicitly set, the properties are resolved from one of the following objects: 
		/// <see cref="UltraExplorerBarGroup.Appearances"/> or <see cref="UltraExplorerBar.Appearances"/>, whichever is closest
		/// to the object you are customizing, <see cref="UltraExplorerBar.ViewSettings"/>, or finally the defaults of this control.
		/// </p>
		/// </remarks>
		/// <returns>An <see cref="AppearanceBase"/> instance.</returns>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasNavigationOverflowButtonAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_NavigationOverflowButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase NavigationOverflowButtonAppearance
		{
			get
			{
				// The holder is created lazily and bound to the explorer bar's Appearances
				// collection when an owner exists.
				if (null == this.navigationOverflowButtonAppearanceHolder) 
				{
					this.navigationOverflowButtonAppearanceHolder = new AppearanceHolder();
					this.navigationOverflowButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.navigationOverflowButtonAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.navigationOverflowButtonAppearanceHolder.Appearance;
			}		
			set
			{
				// The assignment is skipped when the same instance is already held. Otherwise it
				// assigns and notifies unless InitializeFrom is running.
				if (null == this.navigationOverflowButtonAppearanceHolder ||
					false == this.navigationOverflowButtonAppearanceHolder.HasAppearance ||
					value != this.navigationOverflowButtonAppearanceHolder.Appearance)
				{
					if (null == this.navigationOverflowButtonAppearanceHolder) 
					{
						this.navigationOverflowButtonAppearanceHolder = new AppearanceHolder();
						this.navigationOverflowButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.navigationOverflowButtonAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.navigationOverflowButtonAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.NavigationOverflowButtonAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="NavigationOverflowButtonAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasNavigationOverflowButtonAppearance
		{
			get
			{
				return null != this.navigationOverflowButtonAppearanceHolder && this.navigationOverflowButtonAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeNavigationOverflowButtonAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the NavigationOverflowButtonAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeNavigationOverflowButtonAppearance() 
		{
			if (this.HasNavigationOverflowButtonAppearance)
				return this.navigationOverflowButtonAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeNavigationOverflowButtonAppearance

		/// <summary>
		/// Resets the NavigationOverflowButtonAppearance property to its default state by clearing the HasNavigationOverflowButtonAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNavigationOverflowButtonAppearance() 
		{
			if (this.HasNavigationOverflowButtonAppearance)
			{
				this.navigationOverflowButtonAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.NavigationOverflowButtonAppearance);
			}
		}
		#endregion // NavigationOverflowButtonAppearance
		        
		#region NavigationOverflowButtonHotTrackAppearance
		/// <summary>
		/// Determines the formatting attributes that affect 
		/// the button used to invoke a popup displaying the children of those groups 
		/// whose <see cref="UltraExplorerBarGroup.Animation"/> property is not set to 
		/// <see cref="UltraExplorerBarGroup.GroupAnimation.None"/> and which are only displayed in the <see cref="UltraExplorerBarViewStyle"/> 
		/// of <see cref="UltraExplorerBarViewStyle.NavigationPane"/>. When the mouse is over the button.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Set the properties of this object to non-default values in order to specify display attributes such as colors, 
		/// images, borders, transparency, alignment, etc. for the <see cref="UltraExplorerBarGroup"/>. When the value of any of these attributes for a group is 
		/// not explicitly set, the properties are resolved from one of the following objects: 
		/// <see cref="UltraExplorerBarGroup.Appearances"/> or <see cref="UltraExplorerBar.Appearances"/>, whichever is closest
		/// to the object you are customizing, <see cref="UltraExplorerBar.ViewSettings"/>, or finally the defaults of this control.
		/// </p>
		/// </remarks>
		/// <returns>An <see cref="AppearanceBase"/> instance.</returns>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasNavigationOverflowButtonHotTrackAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_NavigationOverflowButtonHotTrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase NavigationOverflowButtonHotTrackAppearance
		{
			get
			{
				if (null == this.navigationOverflowButtonHotTrackAppearanceHolder) 
				{
					this.navigationOverflowButtonHotTrackAppearanceHolder = new AppearanceHolder();
					this.navigationOverflowButtonHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.navigationOverflowButtonHotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.navigationOverflowButtonHotTrackAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.navigationOverflowButtonHotTrackAppearanceHolder ||
					false == this.navigationOverflowButtonHotTrackAppearanceHolder.HasAppearance ||
					value != this.navigationOverflowButtonHotTrackAppearanceHolder.Appearance)
				{
					if (null == this.navigationOverflowButtonHotTrackAppearanceHolder) 
					{
						this.navigationOverflowButtonHotTrackAppearanceHolder = new AppearanceHolder();
						this.navigationOverflowButtonHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.navigationOverflowButtonHotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.navigationOverflowButtonHotTrackAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.NavigationOverflowButtonHotTrackAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="NavigationOverflowButtonHotTrackAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasNavigationOverflowButtonHotTrackAppearance
		{
			get
			{
				return null != this.navigationOverflowButtonHotTrackAppearanceHolder && this.navigationOverflowButtonHotTrackAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeNavigationOverflowButtonHotTrackAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the NavigationOverflowButtonHotTrackAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeNavigationOverflowButtonHotTrackAppearance() 
		{
			if (this.HasNavigationOverflowButtonHotTrackAppearance)
				return this.navigationOverflowButtonHotTrackAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeNavigationOverflowButtonHotTrackAppearance

		/// <summary>
		/// Resets the NavigationOverflowButtonHotTrackAppearance property to its default state by clearing the HasNavigationOverflowButtonHotTrackAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNavigationOverflowButtonHotTrackAppearance() 
		{
			if (this.HasNavigationOverflowButtonHotTrackAppearance)
			{
				this.navigationOverflowButtonHotTrackAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.NavigationOverflowButtonHotTrackAppearance);
			}
		}
		#endregion // NavigationOverflowButtonHotTrackAppearance
		        
		#region NavigationOverflowButtonSelectedAppearance
		/// <summary>
		/// Determines the formatting attributes that affect 
		/// the button used to invoke a popup displaying the children of those groups 
		/// whose <see cref="UltraExplorerBarGroup.Animation"/> property is not set to 
		/// <see cref="UltraExplorerBarGroup.GroupAnimation.None"/> and which are only displayed in the <see cref="UltraExplorerBarViewStyle"/> 
		/// of <see cref="UltraExplorerBarViewStyle.NavigationPane"/>. When the button is 'selected.'
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Set the properties of this object to non-default values in order to specify display attributes such as colors, 
		/// images, borders, transparency, alignment, etc. for the <see cref="UltraExplorerBarGroup"/>. When the value of any of these attributes for a group is 
		/// not explicitly set, the properties are resolved from one of the following objects: 
		/// <see cref="UltraExplorerBarGroup.Appearances"/> or <see cref="UltraExplorerBar.Appearances"/>, whichever is closest
		/// to the object you are customizing, <see cref="UltraExplorerBar.ViewSettings"/>, or finally the defaults of this control.
		/// </p>
		/// </remarks>
		/// <returns>An <see cref="AppearanceBase"/> instance.</returns>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasNavigationOverflowButtonSelectedAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_NavigationOverflowButtonSelectedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase NavigationOverflowButtonSelectedAppearance
		{
			get
			{
				if (null == this.navigationOverflowButtonSelectedAppearanceHolder) 
				{
					this.navigationOverflowButtonSelectedAppearanceHolder = new AppearanceHolder();
					this.navigationOverflowButtonSelectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.navigationOverflowButtonSelectedAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.navigationOverflowButtonSelectedAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.navigationOverflowButtonSelectedAppearanceHolder ||
					false == this.navigationOverflowButtonSelectedAppearanceHolder.HasAppearance ||
					value != this.navigationOverflowButtonSelectedAppearanceHolder.Appearance)
				{
					if (null == this.navigationOverflowButtonSelectedAppearanceHolder) 
					{
						this.navigationOverflowButtonSelectedAppearanceHolder = new AppearanceHolder();
						this.navigationOverflowButtonSelectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.navigationOverflowButtonSelectedAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.navigationOverflowButtonSelectedAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.NavigationOverflowButtonSelectedAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="NavigationOverflowButtonSelectedAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasNavigationOverflowButtonSelectedAppearance
		{
			get
			{
				return null != this.navigationOverflowButtonSelectedAppearanceHolder && this.navigationOverflowButtonSelectedAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeNavigationOverflowButtonSelectedAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the NavigationOverflowButtonSelectedAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeNavigationOverflowButtonSelectedAppearance() 
		{
			if (this.HasNavigationOverflowButtonSelectedAppearance)
				return this.navigationOverflowButtonSelectedAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeNavigationOverflowButtonSelectedAppearance

		/// <summary>
		/// Resets the NavigationOverflowButtonSelectedAppearance property to its default state by clearing the HasNavigationOverflowButtonSelectedAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNavigationOverflowButtonSelectedAppearance() 
		{
			if (this.HasNavigationOverflowButtonSelectedAppearance)
			{
				this.navigationOverflowButtonSelectedAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.NavigationOverflowButtonSelectedAppearance);
			}
		}
		#endregion // NavigationOverflowButtonSelectedAppearance

		#region NavigationPaneHeaderAppearance

		/// <summary>
		/// Returns or sets an <see cref="AppearanceBase"/> object that will be set to the color and style of the <see cref="UltraExplorerBarGroup"/> 
		/// if its <see cref="UltraExplorerBarGroup.Expanded"/> property is true and its <see cref="UltraExplorerBarGroup.View"/>
		/// is set to <see cref="UltraExplorerBarViewStyle.NavigationPane"/> and the group is not hot tracked.
		/// </summary>
		/// <returns>An <see cref="AppearanceBase"/> instance.</returns>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasNavigationPaneHeaderAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_NavigationPaneHeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase NavigationPaneHeaderAppearance
		{
			get
			{
				// The holder is created lazily, and its SubObjectPropChanged is wired to this
				// object's handler on creation.
				if (null == this.navigationPaneHeaderAppearanceHolder) 
				{
					this.navigationPaneHeaderAppearanceHolder = new AppearanceHolder();
					this.navigationPaneHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.navigationPaneHeaderAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.navigationPaneHeaderAppearanceHolder.Appearance;
			}		
			set
			{
				// The setter follows the same rule as the others: no work when the same appearance
				// is already held, and no notification during a copy.
				if (null == this.navigationPaneHeaderAppearanceHolder ||
					false == this.navigationPaneHeaderAppearanceHolder.HasAppearance ||
					value != this.navigationPaneHeaderAppearanceHolder.Appearance)
				{
					if (null == this.navigationPaneHeaderAppearanceHolder) 
					{
						this.navigationPaneHeaderAppearanceHolder = new AppearanceHolder();
						this.navigationPaneHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.navigationPaneHeaderAppearanceHolder.Collection = this.ExplorerBar.Appearances;

					this.navigationPaneHeaderAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.NavigationPaneHeaderAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="NavigationPaneHeaderAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasNavigationPaneHeaderAppearance
		{
			get
			{
				return null != this.navigationPaneHeaderAppearanceHolder && this.navigationPaneHeaderAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeNavigationPaneHeaderAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the NavigationPaneHeaderAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeNavigationPaneHeaderAppearance() 
		{
			if (this.HasNavigationPaneHeaderAppearance)
				return this.navigationPaneHeaderAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeNavigationPaneHeaderAppearance

		/// <summary>
		/// Resets the NavigationPaneHeaderAppearance property to its default state by clearing the HasNavigationPaneHeaderAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNavigationPaneHeaderAppearance() 
		{
			if (this.HasNavigationPaneHeaderAppearance)
			{
				this.navigationPaneHeaderAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.NavigationPaneHeaderAppearance);
			}
		}
		#endregion // NavigationPaneHeaderAppearance
 
        #region NavigationPaneExpansionButtonAppearance

        /// <summary>
        /// Determines the formatting attributes that affect the expansion button on the navigation 
        /// pane of the <see cref="UltraExplorerBar"/>. When the mouse is not over the button or the button is 'selected.'
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Set the properties of this object to non-default values in order to specify display attributes such as
        /// colors, images, borders, transparency, alignment, etc. specifically applicable to the expansion button.
        /// When the value of any of these attributes for a group is not explicitly set, the properties are resolved 
        /// from ancestor objects (e.g. <see cref="UltraExplorerBar.Appearance"/>, <see cref="UltraExplorerBarViewSettings.Overflow"/>, 
        /// <see cref="UltraExplorerBarGroup.Appearances"/> or <see cref="UltraExplorerBar.Appearances"/>, whichever is closest
        /// to the object you are customizing), parent style set if applicable (<see cref="UltraExplorerBar.ViewStyle"/>), or finally 
        /// the defaults of this control.
        /// </p>
        /// </remarks>
        /// <returns>An <see cref="AppearanceBase"/> instance.</returns>
        /// <seealso cref="UltraExplorerBar.Appearance"/>
        /// <seealso cref="HasNavigationPaneExpansionButtonAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_NavigationPaneExpansionButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase NavigationPaneExpansionButtonAppearance
		{
			get
			{
				// The holder is created lazily and its collection is rebound on each read.
				if (null == this.navigationPaneExpansionButtonAppearanceHolder) 
				{
					this.navigationPaneExpansionButtonAppearanceHolder = new AppearanceHolder();
					this.navigationPaneExpansionButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.navigationPaneExpansionButtonAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.navigationPaneExpansionButtonAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.navigationPaneExpansionButtonAppearanceHolder ||
					false == this.navigationPaneExpansionButtonAppearanceHolder.HasAppearance ||
					value != this.navigationPaneExpansionButtonAppearanceHolder.Appearance)
				{
					if (null == this.navigationPaneExpansionButtonAppearanceHolder) 
					{
						this.navigationPaneExpansionButtonAppearanceHolder = new AppearanceHolder();
						this.navigationPaneExpansionButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.navigationPaneExpansionButtonAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.navigationPaneExpansionButtonAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.NavigationPaneExpansionButtonAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="NavigationPaneExpansionButtonAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasNavigationPaneExpansionButtonAppearance
		{
			get
			{
				return null != this.navigationPaneExpansionButtonAppearanceHolder && this.navigationPaneExpansionButtonAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeNavigationPaneExpansionButtonAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the NavigationPaneExpansionButtonAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeNavigationPaneExpansionButtonAppearance() 
		{
			if (this.HasNavigationPaneExpansionButtonAppearance)
				return this.navigationPaneExpansionButtonAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeNavigationPaneExpansionButtonAppearance

		/// <summary>
		/// Resets the NavigationPaneExpansionButtonAppearance property to its default state by clearing the HasNavigationPaneExpansionButtonAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNavigationPaneExpansionButtonAppearance() 
		{
			if (this.HasNavigationPaneExpansionButtonAppearance)
			{
				this.navigationPaneExpansionButtonAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.NavigationPaneExpansionButtonAppearance);
			}
		}
		#endregion // NavigationPaneExpansionButtonAppearance

        #region NavigationPaneExpansionButtonHotTrackAppearance
        /// <summary>
        /// Determines the formatting attributes that affect the expansion button on the navigation
        /// pane of the <see cref="UltraExplorerBar"/> when the mouse is over the button.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Set the properties of this object to non-default values in order to specify display attributes such as
        /// colors, images, borders, transparency, alignment, etc. specifically applicable to the expansion button.
        /// When the value of any of these attributes for a group is not explicitly set, the properties are resolved 
        /// from ancestor objects (e.g. <see cref="UltraExplorerBar.Appearance"/>, <see cref="UltraExplorerBarViewSettings.Overflow"/>, 
        /// <see cref="UltraExplorerBarGroup.Appearances"/> or <see cref="UltraExplorerBar.Appearances"/>, whichever is closest
        /// to the object you are customizing), parent style set if applicable (<see cref="UltraExplorerBar.ViewStyle"/>), or finally 
        /// the defaults of this control.
        /// </p>
        /// </remarks>
        /// <returns>An <see cref="AppearanceBase"/> instance.</returns>
        /// <seealso cref="UltraExplorerBar.Appearance"/>
        /// <seealso cref="HasNavigationPaneExpansionButtonHotTrackAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_NavigationPaneExpansionButtonHotTrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase NavigationPaneExpansionButtonHotTrackAppearance
		{
			get
			{
				if (null == this.navigationPaneExpansionButtonHotTrackAppearanceHolder) 
				{
					this.navigationPaneExpansionButtonHotTrackAppearanceHolder = new AppearanceHolder();
					this.navigationPaneExpansionButtonHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.navigationPaneExpansionButtonHotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.navigationPaneExpansionButtonHotTrackAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.navigationPaneExpansionButtonHotTrackAppearanceHolder ||
					false == this.navigationPaneExpansionButtonHotTrackAppearanceHolder.HasAppearance ||
					value != this.navigationPaneExpansionButtonHotTrackAppearanceHolder.Appearance)
				{
					if (null == this.navigationPaneExpansionButtonHotTrackAppearanceHolder) 
					{
						this.navigationPaneExpansionButtonHotTrackAppearanceHolder = new AppearanceHolder();
						this.navigationPaneExpansionButtonHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.navigationPaneExpansionButtonHotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.navigationPaneExpansionButtonHotTrackAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.NavigationPaneExpansionButtonHotTrackAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="NavigationPaneExpansionButtonHotTrackAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasNavigationPaneExpansionButtonHotTrackAppearance
		{
			get
			{
				return null != this.navigationPaneExpansionButtonHotTrackAppearanceHolder && this.navigationPaneExpansionButtonHotTrackAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeNavigationPaneExpansionButtonHotTrackAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the NavigationPaneExpansionButtonHotTrackAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeNavigationPaneExpansionButtonHotTrackAppearance() 
		{
			if (this.HasNavigationPaneExpansionButtonHotTrackAppearance)
				return this.navigationPaneExpansionButtonHotTrackAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeNavigationPaneExpansionButtonHotTrackAppearance

		/// <summary>
		/// Resets the NavigationPaneExpansionButtonHotTrackAppearance property to its default state by clearing the HasNavigationPaneExpansionButtonHotTrackAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNavigationPaneExpansionButtonHotTrackAppearance() 
		{
			if (this.HasNavigationPaneExpansionButtonHotTrackAppearance)
			{
				this.navigationPaneExpansionButtonHotTrackAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.NavigationPaneExpansionButtonHotTrackAppearance);
			}
		}
		#endregion // NavigationPaneExpansionButtonHotTrackAppearance

        #region NavigationPaneCollapsedGroupAreaAppearance

        /// <summary>
        /// Determines the formatting attributes that affect the area displaying the bar when <see cref="UltraExplorerBar.NavigationPaneCollapsed"/> is true.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Set the properties of this object to non-default values in order to specify display attributes such as
        /// colors, images, borders, transparency, alignment, etc. specifically applicable to the area.
        /// When the value of any of these attributes for a group is not explicitly set, the properties are resolved 
        /// from ancestor objects (e.g. <see cref="UltraExplorerBar.Appearance"/>, 
        /// <see cref="UltraExplorerBarGroup.Appearances"/> or <see cref="UltraExplorerBar.Appearances"/>, whichever is closest
        /// to the object you are customizing), parent style set if applicable (<see cref="UltraExplorerBar.ViewStyle"/>), or finally 
        /// the defaults of this control.
        /// </p>
        /// </remarks>
        /// <returns>An <see cref="AppearanceBase"/> instance.</returns>
        /// <seealso cref="UltraExplorerBar.Appearance"/>
        /// <seealso cref="HasNavigationPaneCollapsedGroupAreaAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_NavigationPaneCollapsedGroupAreaAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase NavigationPaneCollapsedGroupAreaAppearance
		{
			get
			{
				// The holder is created lazily and its collection is rebound on each read.
				if (null == this.navigationPaneCollapsedGroupAreaAppearanceHolder) 
				{
					this.navigationPaneCollapsedGroupAreaAppearanceHolder = new AppearanceHolder();
					this.navigationPaneCollapsedGroupAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.navigationPaneCollapsedGroupAreaAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.navigationPaneCollapsedGroupAreaAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.navigationPaneCollapsedGroupAreaAppearanceHolder ||
					false == this.navigationPaneCollapsedGroupAreaAppearanceHolder.HasAppearance ||
					value != this.navigationPaneCollapsedGroupAreaAppearanceHolder.Appearance)
				{
					if (null == this.navigationPaneCollapsedGroupAreaAppearanceHolder) 
					{
						this.navigationPaneCollapsedGroupAreaAppearanceHolder = new AppearanceHolder();
						this.navigationPaneCollapsedGroupAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.navigationPaneCollapsedGroupAreaAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.navigationPaneCollapsedGroupAreaAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.NavigationPaneCollapsedGroupAreaAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="NavigationPaneCollapsedGroupAreaAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasNavigationPaneCollapsedGroupAreaAppearance
		{
			get
			{
				return null != this.navigationPaneCollapsedGroupAreaAppearanceHolder && this.navigationPaneCollapsedGroupAreaAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeNavigationPaneCollapsedGroupAreaAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the NavigationPaneCollapsedGroupAreaAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeNavigationPaneCollapsedGroupAreaAppearance() 
		{
			if (this.HasNavigationPaneCollapsedGroupAreaAppearance)
				return this.navigationPaneCollapsedGroupAreaAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeNavigationPaneCollapsedGroupAreaAppearance

		/// <summary>
		/// Resets the NavigationPaneCollapsedGroupAreaAppearance property to its default state by clearing the HasNavigationPaneCollapsedGroupAreaAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNavigationPaneCollapsedGroupAreaAppearance() 
		{
			if (this.HasNavigationPaneCollapsedGroupAreaAppearance)
			{
				this.navigationPaneCollapsedGroupAreaAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.NavigationPaneCollapsedGroupAreaAppearance);
			}
		}
		#endregion // NavigationPaneCollapsedGroupAreaAppearance

        #region NavigationPaneCollapsedGroupAreaHotTrackAppearance

        /// <summary>
        /// Determines the formatting attributes that affect the area displaying the bar when <see cref="UltraExplorerBar.NavigationPaneCollapsed"/> is true when the cursor is over it.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Set the properties of this object to non-default values in order to specify display attributes such as
        /// colors, images, borders, transparency, alignment, etc. specifically applicable to the area when <see cref="UltraExplorerBar.NavigationPaneCollapsed"/> is true and the cursor it is over it.
        /// When the value of any of these attributes for a group is not explicitly set, the properties are resolved 
        /// from ancestor objects (e.g. <see cref="UltraExplorerBar.Appearance"/>, 
        /// <see cref="UltraExplorerBarGroup.Appearances"/> or <see cref="UltraExplorerBar.Appearances"/>, whichever is closest
        /// to the object you are customizing), parent style set if applicable (<see cref="UltraExplorerBar.ViewStyle"/>), or finally 
        /// the defaults of this control.
        /// </p>
        /// </remarks>
        /// <returns>An <see cref="AppearanceBase"/> instance.</returns>
        /// <seealso cref="UltraExplorerBar.Appearance"/>
        /// <seealso cref="HasNavigationPaneCollapsedGroupAreaHotTrackAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_NavigationPaneCollapsedGroupAreaHotTrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase NavigationPaneCollapsedGroupAreaHotTrackAppearance
		{
			get
			{
				if (null == this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder) 
				{
					this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder = new AppearanceHolder();
					this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder ||
					false == this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder.HasAppearance ||
					value != this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder.Appearance)
				{
					if (null == this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder) 
					{
						this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder = new AppearanceHolder();
						this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.NavigationPaneCollapsedGroupAreaHotTrackAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="NavigationPaneCollapsedGroupAreaHotTrackAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasNavigationPaneCollapsedGroupAreaHotTrackAppearance
		{
			get
			{
				return null != this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder && this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeNavigationPaneCollapsedGroupAreaHotTrackAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the NavigationPaneCollapsedGroupAreaHotTrackAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeNavigationPaneCollapsedGroupAreaHotTrackAppearance() 
		{
			if (this.HasNavigationPaneCollapsedGroupAreaHotTrackAppearance)
				return this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeNavigationPaneCollapsedGroupAreaHotTrackAppearance

		/// <summary>
		/// Resets the NavigationPaneCollapsedGroupAreaHotTrackAppearance property to its default state by clearing the HasNavigationPaneCollapsedGroupAreaHotTrackAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNavigationPaneCollapsedGroupAreaHotTrackAppearance() 
		{
			if (this.HasNavigationPaneCollapsedGroupAreaHotTrackAppearance)
			{
				this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.NavigationPaneCollapsedGroupAreaHotTrackAppearance);
			}
		}
		#endregion // NavigationPaneCollapsedGroupAreaHotTrackAppearance

		#region SelectedAppearance

		/// <summary>
		/// The formatting attributes used to draw the group when the group's state includes StateIsSelected.
		/// In addition multiple states may be resolved, such as Active, HotTrack, and Expanded.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Set the properties of this object to non-default values in order to specify display attributes such as
		/// colors, images, borders, transparency, alignment, etc. for the associated group when its state includes StateIsSelected.
		/// When the value of any of these 
		/// attributes for a group is not explicitly set, the properties are resolved from ancestor objects 
		/// (e.g. <see cref="UltraExplorerBarGroup.Appearance"/>, <see cref="UltraExplorerBar.Appearance"/>), parent style set if applicable 
		/// (<see cref="UltraExplorerBar.ViewStyle"/>), or finally the defaults of this control.
		/// </p>
		/// </remarks>
		/// <returns>An <see cref="AppearanceBase"/> instance.</returns>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasSelectedAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_SelectedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase SelectedAppearance
		{
			get
			{
				// The holder is created lazily and its collection is rebound on each read.
				if (null == this.selectedAppearanceHolder) 
				{
					this.selectedAppearanceHolder = new AppearanceHolder();
					this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.selectedAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.selectedAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.selectedAppearanceHolder ||
					false == this.selectedAppearanceHolder.HasAppearance ||
					value != this.selectedAppearanceHolder.Appearance)
				{
					if (null == this.selectedAppearanceHolder) 
					{
						this.selectedAppearanceHolder = new AppearanceHolder();
						this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.selectedAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.selectedAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.SelectedAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="SelectedAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasSelectedAppearance
		{
			get
			{
				return null != this.selectedAppearanceHolder && this.selectedAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeSelectedAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the SelectedAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeSelectedAppearance() 
		{
			if (this.HasSelectedAppearance)
				return this.selectedAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeSelectedAppearance

		/// <summary>
		/// Resets the SelectedAppearance property to its default state by clearing the HasSelectedAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSelectedAppearance() 
		{
			if (this.HasSelectedAppearance)
			{
				this.selectedAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.SelectedAppearance);
			}

		}
		#endregion // SelectedAppearance

		#region SelectedHeaderAppearance

		/// <summary>
		/// The formatting attributes used to draw the group's header when the group's state includes StateIsSelected.
		/// In addition multiple states may be resolved, such as Active, HotTrack, and Expanded.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Set the properties of this object to non-default values in order to specify display attributes such as colors, images, 
		/// borders, transparency, alignment, etc. when the group's state includes StateIsSelected. When the value of any of these 
		/// attributes for the header of a group is not explicitly set, the properties are resolved from ancestor 
		/// objects (e.g. <see cref="UltraExplorerBarGroup.HeaderAppearance"/>, <see cref="UltraExplorerBar.Appearance"/>), parent style set if 
		/// applicable (<see cref="UltraExplorerBar.ViewStyle"/>), or finally the defaults of this control.
		/// </p>
		/// </remarks>
		/// <returns>An <see cref="AppearanceBase"/> instance.</returns>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasSelectedHeaderAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_SelectedHeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase SelectedHeaderAppearance
		{
			get
			{
				if (null == this.selectedHeaderAppearanceHolder) 
				{
					this.selectedHeaderAppearanceHolder = new AppearanceHolder();
					this.selectedHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.selectedHeaderAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.selectedHeaderAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.selectedHeaderAppearanceHolder ||
					false == this.selectedHeaderAppearanceHolder.HasAppearance ||
					value != this.selectedHeaderAppearanceHolder.Appearance)
				{
					if (null == this.selectedHeaderAppearanceHolder) 
					{
						this.selectedHeaderAppearanceHolder = new AppearanceHolder();
						this.selectedHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.selectedHeaderAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.selectedHeaderAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.SelectedHeaderAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="SelectedHeaderAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasSelectedHeaderAppearance
		{
			get
			{
				return null != this.selectedHeaderAppearanceHolder && this.selectedHeaderAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeSelectedHeaderAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the SelectedHeaderAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeSelectedHeaderAppearance() 
		{
			if (this.HasSelectedHeaderAppearance)
				return this.selectedHeaderAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeSelectedHeaderAppearance

		/// <summary>
		/// Resets the SelectedHeaderAppearance property to its default state by clearing the HasSelectedHeaderAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSelectedHeaderAppearance() 
		{
			if (this.HasSelectedHeaderAppearance)
			{
				this.selectedHeaderAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.SelectedHeaderAppearance);
			}

		}
		#endregion // SelectedHeaderAppearance

		#region ScrollButtonAppearance

		/// <summary>
		/// Determines the formatting attributes applied to the scroll arrow buttons when they are 'not hot tracked' and are active (i.e. enabled).
		/// </summary>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasScrollButtonAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_ScrollButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase ScrollButtonAppearance
		{
			get
			{
				// The holder is created lazily and its collection is rebound on each read.
				if (null == this.scrollButtonAppearanceHolder) 
				{
					this.scrollButtonAppearanceHolder = new AppearanceHolder();
					this.scrollButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.scrollButtonAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.scrollButtonAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.scrollButtonAppearanceHolder ||
					false == this.scrollButtonAppearanceHolder.HasAppearance ||
					value != this.scrollButtonAppearanceHolder.Appearance)
				{
					if (null == this.scrollButtonAppearanceHolder) 
					{
						this.scrollButtonAppearanceHolder = new AppearanceHolder();
						this.scrollButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.scrollButtonAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.scrollButtonAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.ScrollButtonAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="ScrollButtonAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasScrollButtonAppearance
		{
			get
			{
				return null != this.scrollButtonAppearanceHolder && this.scrollButtonAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeScrollButtonAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the ScrollButtonAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeScrollButtonAppearance() 
		{
			if (this.HasScrollButtonAppearance)
				return this.scrollButtonAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeScrollButtonAppearance

		/// <summary>
		/// Resets the ScrollButtonAppearance property to its default state by clearing the HasScrollButtonAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetScrollButtonAppearance() 
		{
			if (this.HasScrollButtonAppearance)
			{
				this.scrollButtonAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.ScrollButtonAppearance);
			}

		}
		#endregion // ScrollButtonAppearance

		#region ScrollButtonHotTrackAppearance

		/// <summary>
		/// Determines the formatting attributes applied to the scroll arrow buttons when they are 'hot tracked'.
		/// </summary>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasScrollButtonHotTrackAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_ScrollButtonHotTrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase ScrollButtonHotTrackAppearance
		{
			get
			{
				if (null == this.scrollButtonHotTrackAppearanceHolder) 
				{
					this.scrollButtonHotTrackAppearanceHolder = new AppearanceHolder();
					this.scrollButtonHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.scrollButtonHotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.scrollButtonHotTrackAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.scrollButtonHotTrackAppearanceHolder ||
					false == this.scrollButtonHotTrackAppearanceHolder.HasAppearance ||
					value != this.scrollButtonHotTrackAppearanceHolder.Appearance)
				{
					if (null == this.scrollButtonHotTrackAppearanceHolder) 
					{
						this.scrollButtonHotTrackAppearanceHolder = new AppearanceHolder();
						this.scrollButtonHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.scrollButtonHotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.scrollButtonHotTrackAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.ScrollButtonHotTrackAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="ScrollButtonHotTrackAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasScrollButtonHotTrackAppearance
		{
			get
			{
				return null != this.scrollButtonHotTrackAppearanceHolder && this.scrollButtonHotTrackAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeScrollButtonHotTrackAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the ScrollButtonHotTrackAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeScrollButtonHotTrackAppearance() 
		{
			if (this.HasScrollButtonHotTrackAppearance)
				return this.scrollButtonHotTrackAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeScrollButtonHotTrackAppearance

		/// <summary>
		/// Resets the ScrollButtonHotTrackAppearance property to its default state by clearing the HasScrollButtonHotTrackAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetScrollButtonHotTrackAppearance() 
		{
			if (this.HasScrollButtonHotTrackAppearance)
			{
				this.scrollButtonHotTrackAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.ScrollButtonHotTrackAppearance);
			}

		}
		#endregion // ScrollButtonHotTrackAppearance

		#region ItemAreaAppearance

		/// <summary>
		/// Determines the formatting attributes that affect the client area of the group which contains the <see cref="UltraExplorerBarGroup.Items"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Set the properties of this object to non-default values in order to specify display attributes such as
		/// colors, images, borders, transparency, alignment, etc. for the associated group. When the value of any of these 
		/// attributes for a group is not explicitly set, the properties are resolved from ancestor objects 
		/// (e.g. <see cref="UltraExplorerBar.ItemAreaAppearance"/>), parent style set if applicable 
		/// (<see cref="UltraExplorerBar.ViewStyle"/>), or finally the defaults of this control.
		/// </p>
		/// </remarks>
		/// <returns>An <see cref="AppearanceBase"/> instance.</returns>
		/// <seealso cref="UltraExplorerBar.Appearance"/>
		/// <seealso cref="HasItemAreaAppearance"/>
        [LocalizedDescription("LD_UltraExplorerBarGroupAppearances_P_ItemAreaAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase ItemAreaAppearance
		{
			get
			{
				// The holder is created lazily and its collection is rebound on each read.
				if (null == this.itemAreaAppearanceHolder) 
				{
					this.itemAreaAppearanceHolder = new AppearanceHolder();
					this.itemAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
				}

				if (null != this.ExplorerBar)
					this.itemAreaAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

				return this.itemAreaAppearanceHolder.Appearance;
			}		
			set
			{
				if (null == this.itemAreaAppearanceHolder ||
					false == this.itemAreaAppearanceHolder.HasAppearance ||
					value != this.itemAreaAppearanceHolder.Appearance)
				{
					if (null == this.itemAreaAppearanceHolder) 
					{
						this.itemAreaAppearanceHolder = new AppearanceHolder();
						this.itemAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
					}

					if (null != this.ExplorerBar)
						this.itemAreaAppearanceHolder.Collection = this.ExplorerBar.Appearances ;

					this.itemAreaAppearanceHolder.Appearance = value;

					if (false == this.isInitializing)
					{
						this.NotifyPropChange(PropertyIds.ItemAreaAppearance);
					}
				}
			}
		}
    
		/// <summary>
		/// Returns true if the <see cref="ItemAreaAppearance"/> property has been set.
		/// </summary>
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false),
		]
		public bool HasItemAreaAppearance
		{
			get
			{
				return null != this.itemAreaAppearanceHolder && this.itemAreaAppearanceHolder.HasAppearance;
			}
		}

		#region ShouldSerializeItemAreaAppearance
		/// <summary>
		/// Used by the Visual Studio designer to determine if the
		/// property should be persisted in code gen.
		/// </summary>
		/// <returns>True if one or more of the properties of the ItemAreaAppearance object need to be persisted.</returns>
		protected bool ShouldSerializeItemAreaAppearance() 
		{
			if (this.HasItemAreaAppearance)
				return this.itemAreaAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
		#endregion ShouldSerializeItemAreaAppearance

		/// <summary>
		/// Resets the ItemAreaAppearance property to its default state by clearing the HasItemAreaAppearance flag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetItemAreaAppearance() 
		{
			// The reset notifies only when the item area appearance was set.
			if (this.HasItemAreaAppearance)
			{
				this.itemAreaAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.ItemAreaAppearance);
			}

		}
		#endregion // ItemAreaAppearance

		#region Non-Public Properties
		/// <summary>
		/// This is null for instances built by the parameterless constructor until Initialize is
		/// called.
		/// </summary>
		internal UltraExplorerBarGroupSettings GroupSettings
		{
			get { return this.groupSettings; }
		}

		internal UltraExplorerBarGroup Group
		{
			// This requires group settings to be attached. Unlike ExplorerBar, it does not check
			// for null.
			get { return this.GroupSettings.Group; }
		}

		internal UltraExplorerBar ExplorerBar
		{
			// Returns null when the object is not attached to any group settings. The appearance
			// accessors rely on this to skip collection binding.
			get
			{
				if (this.groupSettings == null)
					return null;

				return this.groupSettings.ExplorerBar;
			}
		}
		#endregion Non-Public Properties

		#region Methods

		#region Reset

		/// <summary>
		/// Resets all properties of this object to their default settings.
		/// </summary>
		public virtual void Reset()
		{
			// Each reset below notifies only for appearances that were actually set, so a full
			// reset on a default object raises no events.
			this.ResetAppearance();

			this.ResetActiveAppearance();

			this.ResetActiveHeaderAppearance();

			this.ResetEditAppearance();

			this.ResetHeaderAppearance();

			this.ResetHeaderHotTrackAppearance();

			this.ResetHotTrackAppearance();

			this.ResetNavigationPaneHeaderAppearance();

			this.ResetNavigationOverflowButtonAppearance();

			this.ResetNavigationOverflowButtonHotTrackAppearance();

			this.ResetNavigationOverflowButtonSelectedAppearance();

			this.ResetSelectedAppearance();

			this.ResetSelectedHeaderAppearance();

			this.ResetScrollButtonAppearance();

			this.ResetScrollButtonHotTrackAppearance();

			this.ResetItemAreaAppearance();

			this.ResetTag();
            this.ResetNavigationPaneExpansionButtonAppearance();

            this.ResetNavigationPaneExpansionButtonHotTrackAppearance();

            this.ResetNavigationPaneCollapsedGroupAreaAppearance();

            this.ResetNavigationPaneCollapsedGroupAreaHotTrackAppearance();
		}
		#endregion Reset
        
		#region ShouldSerialize
		/// <summary>
		/// Used internally to determine if any properties need to be serialized by determining
		/// if the object has any Appearance instances that need to be serialized.
		/// </summary>
		/// <returns>True if any properties of the associated Appearance objects need to be serialized.</returns>
		internal protected virtual bool ShouldSerialize()
		{
			// The checks stop at the first appearance needing persistence. A true result means
			// this object must be written out, while a false result lets the owner omit it
			// entirely.
			return	this.ShouldSerializeAppearance() ||
					this.ShouldSerializeActiveAppearance() ||
					this.ShouldSerializeActiveHeaderAppearance() ||
					this.ShouldSerializeEditAppearance() ||
					this.ShouldSerializeHeaderAppearance() ||
					this.ShouldSerializeHeaderHotTrackAppearance() ||
					this.ShouldSerializeHotTrackAppearance() ||
					this.ShouldSerializeNavigationPaneHeaderAppearance() ||
					this.ShouldSerializeNavigationOverflowButtonAppearance() ||
					this.ShouldSerializeNavigationOverflowButtonHotTrackAppearance() ||
					this.ShouldSerializeNavigationOverflowButtonSelectedAppearance() ||
					this.ShouldSerializeSelectedAppearance() ||
					this.ShouldSerializeSelectedHeaderAppearance() ||
					this.ShouldSerializeScrollButtonAppearance() ||
					this.ShouldSerializeScrollButtonHotTrackAppearance() ||
					this.ShouldSerializeItemAreaAppearance() ||
                this.ShouldSerializeNavigationPaneExpansionButtonAppearance() ||
                this.ShouldSerializeNavigationPaneExpansionButtonHotTrackAppearance() ||
                this.ShouldSerializeNavigationPaneCollapsedGroupAreaAppearance() ||
                this.ShouldSerializeNavigationPaneCollapsedGroupAreaHotTrackAppearance() ||
					this.ShouldSerializeTag();

		}
		#endregion Should Serialize

		#region Clone
		/// <summary>
		/// Builds an instance with no group settings. Its appearances are copies of this one's, and
		/// the caller must call Initialize to attach it to an owner.
		/// </summary>
		internal UltraExplorerBarGroupAppearances Clone()
		{
			UltraExplorerBarGroupAppearances appearance = new UltraExplorerBarGroupAppearances();
			appearance.InitializeFrom( this );
			return appearance;
		}
		#endregion Clone

		#region Initialize
		/// <summary>
		/// Attaches this object to its owning group settings, then binds every holder that already
		/// exists to the explorer bar's shared Appearances collection and hooks its change events.
		/// This is used on instances built without an owner, such as clones and deserialized
		/// copies.
		/// </summary>
		internal void Initialize( UltraExplorerBarGroupSettings groupSettings)
		{
			this.groupSettings = groupSettings;

			// With no explorer bar yet, nothing is bound here. The property getters and setters
			// bind each holder later, the next time it is touched.
			if (null != this.ExplorerBar)
			{
				if (null != this.appearanceHolder)
				{
					this.appearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			
				if (null != this.activeAppearanceHolder)
				{
					this.activeAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.activeAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (null != this.activeHeaderAppearanceHolder)
				{
					this.activeHeaderAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.activeHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (null != this.editAppearanceHolder)
				{
					this.editAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.editAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (null != this.headerAppearanceHolder)
				{
					this.headerAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.headerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			
				if (null != this.headerHotTrackAppearanceHolder)
				{
					this.headerHotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.headerHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (null != this.hotTrackAppearanceHolder)
				{
					this.hotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.hotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (null != this.navigationOverflowButtonAppearanceHolder)
				{
					this.navigationOverflowButtonAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.navigationOverflowButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			
				if (null != this.navigationOverflowButtonHotTrackAppearanceHolder)
				{
					this.navigationOverflowButtonHotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.navigationOverflowButtonHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (null != this.navigationOverflowButtonSelectedAppearanceHolder)
				{
					this.navigationOverflowButtonSelectedAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.navigationOverflowButtonSelectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			
				if (null != this.navigationPaneHeaderAppearanceHolder)
				{
					this.navigationPaneHeaderAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.navigationPaneHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (null != this.navigationPaneExpansionButtonAppearanceHolder)
				{
					this.navigationPaneExpansionButtonAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.navigationPaneExpansionButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (null != this.navigationPaneExpansionButtonHotTrackAppearanceHolder)
				{
					this.navigationPaneExpansionButtonHotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.navigationPaneExpansionButtonHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (null != this.navigationPaneCollapsedGroupAreaAppearanceHolder)
				{
					this.navigationPaneCollapsedGroupAreaAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.navigationPaneCollapsedGroupAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (null != this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder)
				{
					this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.navigationPaneCollapsedGroupAreaHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (null != this.selectedAppearanceHolder)
				{
					this.selectedAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.selectedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (null != this.selectedHeaderAppearanceHolder)
				{
					this.selectedHeaderAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.selectedHeaderAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (null != this.scrollButtonAppearanceHolder)
				{
					this.scrollButtonAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.scrollButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (null != this.scrollButtonHotTrackAppearanceHolder)
				{
					this.scrollButtonHotTrackAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.scrollButtonHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (null != this.itemAreaAppearanceHolder)
				{
					this.itemAreaAppearanceHolder.Collection = this.ExplorerBar.Appearances;
					this.itemAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}
		}
		#endregion Initialize

		#region InitializeFrom
		/// <summary>
		/// Copies every appearance the source has set into this object, cloning each one so the two
		/// objects never share an appearance instance. Appearances the source has not set are left
		/// as they are here, so the target is not cleared first.
		/// </summary>
		internal void InitializeFrom( UltraExplorerBarGroupAppearances source )
		{
			// set a flag indicating that we are initializing so
			// we don't fire notifications on every property change
			//
			this.isInitializing = true;

			// The try/finally puts the flag back even if a Clone or a setter throws. Without it,
			// this object would keep suppressing change notifications for good.
			try
			{
				// Checking HasX before reading source.X matters because reading the getter creates
				// an empty holder on the source as a side effect.
				if ( source.HasAppearance )
					this.Appearance = (AppearanceBase) source.Appearance.Clone();

				if ( source.HasActiveAppearance )
					this.ActiveAppearance = (AppearanceBase) source.ActiveAppearance.Clone();

				if ( source.HasActiveHeaderAppearance )
					this.ActiveHeaderAppearance = (AppearanceBase) source.ActiveHeaderAppearance.Clone();

				if ( source.HasEditAppearance )
					this.EditAppearance = (AppearanceBase) source.EditAppearance.Clone();

				if ( source.HasHeaderAppearance )
					this.HeaderAppearance = (AppearanceBase) source.HeaderAppearance.Clone();

				if ( source.HasHeaderHotTrackAppearance )
					this.HeaderHotTrackAppearance = (AppearanceBase) source.HeaderHotTrackAppearance.Clone();

				if ( source.HasHotTrackAppearance )
					this.HotTrackAppearance = (AppearanceBase) source.HotTrackAppearance.Clone();

				if ( source.HasItemAreaAppearance )
					this.ItemAreaAppearance = (AppearanceBase) source.ItemAreaAppearance.Clone();
				if (source.HasNavigationOverflowButtonAppearance)
					this.NavigationOverflowButtonAppearance = (AppearanceBase)source.NavigationOverflowButtonAppearance.Clone();
				if (source.HasNavigationOverflowButtonHotTrackAppearance)
					this.NavigationOverflowButtonHotTrackAppearance = (AppearanceBase)source.NavigationOverflowButtonHotTrackAppearance.Clone();
				if (source.HasNavigationOverflowButtonSelectedAppearance)
					this.NavigationOverflowButtonSelectedAppearance = (AppearanceBase)source.NavigationOverflowButtonSelectedAppearance.Clone();
				if (source.HasNavigationPaneHeaderAppearance)
					this.NavigationPaneHeaderAppearance = (AppearanceBase)source.NavigationPaneHeaderAppearance.Clone();
				if (source.HasNavigationPaneExpansionButtonAppearance)
					this.NavigationPaneExpansionButtonAppearance = (AppearanceBase)source.NavigationPaneExpansionButtonAppearance.Clone();
				if (source.HasNavigationPaneExpansionButtonHotTrackAppearance)
					this.NavigationPaneExpansionButtonHotTrackAppearance = (AppearanceBase)source.NavigationPaneExpansionButtonHotTrackAppearance.Clone();
				if (source.HasNavigationPaneCollapsedGroupAreaAppearance)
					this.NavigationPaneCollapsedGroupAreaAppearance = (AppearanceBase)source.NavigationPaneCollapsedGroupAreaAppearance.Clone();
				if (source.HasNavigationPaneCollapsedGroupAreaHotTrackAppearance)
					this.NavigationPaneCollapsedGroupAreaHotTrackAppearance = (AppearanceBase)source.NavigationPaneCollapsedGroupAreaHotTrackAppearance.Clone();

				if ( source.HasScrollButtonAppearance )
					this.ScrollButtonAppearance = (AppearanceBase) source.ScrollButtonAppearance.Clone();

				if ( source.HasScrollButtonHotTrackAppearance )
					this.ScrollButtonHotTrackAppearance = (AppearanceBase) source.ScrollButtonHotTrackAppearance.Clone();

				if ( source.HasSelectedAppearance )
					this.SelectedAppearance = (AppearanceBase) source.SelectedAppearance.Clone();

				if ( source.HasSelectedHeaderAppearance )
					this.SelectedHeaderAppearance = (AppearanceBase) source.SelectedHeaderAppearance.Clone();
			}
			finally
			{
				// Notifications resume once the copy is done. The copy itself raises no summary
				// event.
				this.isInitializing = false;
			}
		}
		#endregion InitializeFrom

		#endregion Methods
	}

	#endregion UltraExplorerBarGroupAppearances
}
