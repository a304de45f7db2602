using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ToolPropsBase
	/// <summary>
	/// An object that contains additional properties for a specific instance of a <see cref="ToolBase"/> within an <see cref="UltraToolbarsManager"/>.
	/// </summary>
	/// <remarks>
	/// The class represents the set of properties that can not be shared among multiple <see cref="ToolBase"/> instances.
	/// </remarks>
	public abstract class ToolPropsBase : SubObjectBase
	{
		#region Members

		/// <summary>
		/// -1 means the width is unset: ShouldSerializeWidth only writes values of 0 or more, and
		/// the Reset methods set -1 back. For example, Width = 80 is saved, while Width = -1 is
		/// left out of the stream.
		/// </summary>
		int width = -1;

		/// <summary>
		/// Both bounds use -1 for unset, and the Reset methods restore -1. No ordering between
		/// MinWidth and MaxWidth is enforced here, so MinWidth can be set above MaxWidth.
		/// </summary>
		int minWidth = -1;
		int maxWidth = -1;

		/// <summary>
		/// These are created lazily by their getters. Once one exists, this object holds its change
		/// handler and disposes it in OnDispose.
		/// </summary>
		ToolAppearances appearancesSmall = null;
		ToolAppearances appearancesLarge = null;

		ToolDisplayStyle displayStyle;

		// The caption.
		string caption = String.Empty;

		// When this is null, we want to go up the chain of the object model until we find one
		// so our tools don't need to generate a value for every Ribbon/Popup/Tab/Group/Tool.
		//
		string keyTip = null;

		/// <summary>
		/// This field is lazily created by its getter or assigned through the setter. Its change
		/// handler is hooked on every path that stores a non-null value, so OnDispose can always
		/// unhook it.
		/// </summary>
		ToolNotificationBadgeSettings notificationBadgeSettings;
		string notificationBadgeText;

		#endregion Members

		#region Constructor

		// Put this constructor in for derivation.
		internal ToolPropsBase()
		{
		}

		#endregion Constructor

		#region Serialization

		#region Constructor

		/// <summary>
		/// Initialize a new ToolPropsBase instance.
		/// </summary>
		/// <param name="info">The SerializationInfo that contains all of the serialized data.</param>
		/// <param name="context">Describes the source and destination of the serialized stream specified by info. Not currently used as there is a single scenario for serialization.</param>
		protected ToolPropsBase(SerializationInfo info, StreamingContext context)
		{
			// process all entries
			foreach (SerializationEntry entry in info)
			{
				// Entries are matched by name, and unknown names fall through the switch
				// untouched. A stream written with extra keys therefore still loads, and missing
				// keys keep the field initializers.
				string serEntry = entry.Name;

				switch(serEntry)
				{
					// Passing null as the default leaves the field null when the entry cannot be
					// read. No handler is attached here; Initialize hooks it up after the tool is
					// known.
					case "AppearancesSmall":
						this.appearancesSmall = (ToolAppearances)Utils.DeserializeProperty(entry, typeof(ToolAppearances), null);
						break;
					case "AppearancesLarge":
						this.appearancesLarge = (ToolAppearances)Utils.DeserializeProperty(entry, typeof(ToolAppearances), null);
						break;
					case "Caption":
						this.caption = (string)Utils.DeserializeProperty(entry, typeof(string), this.caption);
						break;
					case "DisplayStyle":
						this.displayStyle = (ToolDisplayStyle) Utils.DeserializeProperty(entry, typeof(ToolDisplayStyle), this.displayStyle);
						break;
					case "MaxWidth":
						this.maxWidth = (int) Utils.DeserializeProperty(entry, typeof(int), this.maxWidth);
						break;
					case "MinWidth":
						this.minWidth = (int) Utils.DeserializeProperty(entry, typeof(int), this.minWidth);
						break;
					case ToolPropsBase.TagSerializationName:
						this.DeserializeTag(entry);
						break;
					case "Width":
						this.width = (int) Utils.DeserializeProperty(entry, typeof(int), this.width);
						break;
					case "KeyTip":
						this.keyTip = (string)Utils.DeserializeProperty(entry, typeof(string), this.keyTip);
						break;
					case "NotificationBadgeText":
						notificationBadgeText = (String)Utils.DeserializeProperty(entry, typeof(String), notificationBadgeText);
						break;
					// Like the appearances, the badge settings get no handler here. Initialize
					// subscribes to them once the object is attached to a tool.
					case "NotificationBadgeSettings":
						notificationBadgeSettings = (ToolNotificationBadgeSettings)Utils.DeserializeProperty(entry, typeof(ToolNotificationBadgeSettings), null);
						break;
				}
			}
		}

		#endregion Constructor

		#region GetObjectData

		/// <summary>
		/// Retrieves the data that represents the object.
		/// (Overrides GetObjectData(SerializationInfo, StreamingContext))
		/// </summary>
		/// <param name="info">The SerializationInfo that contains the data.</param>
		/// <param name="context">Describes the source and destination of the serialized stream specified by info. Not currently used as there is a single scenario for serialization.</param>
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serialize the Properties
			// do not serialize the values that would resolve to the default.
			//
			if (this.ShouldSerializeAppearancesSmall())
				Utils.SerializeProperty(info, "AppearancesSmall", this.appearancesSmall);

			// Each ShouldSerialize check matches one case name in the deserializing constructor. A
			// key renamed on one side only would silently lose that value when it is loaded.
			if (this.ShouldSerializeAppearancesLarge())
				Utils.SerializeProperty(info, "AppearancesLarge", this.appearancesLarge);

			if (this.ShouldSerializeCaption())
				Utils.SerializeProperty(info, "Caption", this.caption);

			if (this.ShouldSerializeDisplayStyle())
				Utils.SerializeProperty(info, "DisplayStyle", this.displayStyle);

			// The width checks return false when there is no tool, or when the tool does not
			// serialize width properties. In either case no width keys are written at all.
			if (this.ShouldSerializeMaxWidth())
				Utils.SerializeProperty(info, "MaxWidth", this.maxWidth);

			if (this.ShouldSerializeMinWidth())
				Utils.SerializeProperty(info, "MinWidth", this.minWidth);

			if (this.ShouldSerializeWidth())
				Utils.SerializeProperty(info, "Width", this.width);

			// Tag is written unconditionally here. Any skipping of the tag happens inside
			// SerializeTag.
			this.SerializeTag(info);

			if (this.ShouldSerializeKeyTip())
				Utils.SerializeProperty(info, "KeyTip", this.keyTip);

			if (ShouldSerializeNotificationBadgeText())
				Utils.SerializeProperty(info, "NotificationBadgeText", notificationBadgeText);

			if (ShouldSerializeNotificationBadgeSettings())
				Utils.SerializeProperty(info, "NotificationBadgeSettings", notificationBadgeSettings);
		}

		#endregion GetObjectData
		#endregion Serialization

		#region SubObject Management

		#region OnDispose

		/// <summary>
		/// Removes references to events. (Overrides OnDispose())
		/// </summary>
		protected override void OnDispose()
		{
			// Each handler is unhooked before the sub-object is disposed, so that nothing it
			// raises while disposing reaches this object.
			if (this.appearancesSmall != null)
			{
				this.appearancesSmall.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearancesSmall.Dispose();
			}

			if (this.appearancesLarge != null)
			{
				this.appearancesLarge.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearancesLarge.Dispose();
			}

			if (this.notificationBadgeSettings != null)
			{
				this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.notificationBadgeSettings.Dispose();
			}

			// The base cleanup runs last, after the sub-objects owned here are released.
			base.OnDispose();
		}

		#endregion OnDispose

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a sub object has raised a SubObjectPropChanged notification
		/// </summary>
		/// <param name="propChange">Stores info on what has changed and sub objects that have sent notifications.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// The checks compare by reference against the current instances. A notification from a
			// sub-object that has since been replaced matches none of them and is ignored.
			if (this.appearancesSmall == propChange.Source)
			{
				// The metrics are dirtied before listeners are told of the change, so any listener
				// that re-measures sees the bumped version.
				this.DirtyMetricsIfNeeded(propChange);
				this.NotifyPropChange(PropertyIds.AppearancesSmall, propChange);
			}
			else if (this.appearancesLarge == propChange.Source)
			{
				this.DirtyMetricsIfNeeded(propChange);
				this.NotifyPropChange(PropertyIds.AppearancesLarge, propChange);
			}
			else if (this.notificationBadgeSettings == propChange.Source)
			{
				this.DirtyMetricsIfNeeded(propChange);
				this.NotifyPropChange(PropertyIds.NotificationBadgeSettings, propChange);
			}
		}
		#endregion OnSubObjectPropChanged

		#endregion SubObject Management

		#region Overrides

		#region ToString
		/// <summary>
		/// Returns the string representation of this object.
		/// </summary>
		public override string ToString()
		{
			// This returns an empty string so that a property grid shows no text for this object.
			return String.Empty;
		}
		#endregion ToString 
		#endregion Overrides
		#region Public Properties

		#region AppearancesSmall
		/// <summary>
		/// Gets the object that contains <see cref="Appearance"/> properties for this tool.
		/// Note: This property affects small images only
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// As an alternative to the Appearance object, you can set the <see cref="ToolBase.SharedProps"/> 
		/// Object to a 'SharedProps' object, for single line settings of Appearance properties.
		/// If you have tools where the SharedProps differ, you will need to set the appearances at the Tool level.
		/// To do this, set the <see cref="ToolBase.InstanceProps"/> which will serialize the appearance in the code.
		/// </p>
		/// </remarks>
		/// <seealso cref="InstanceProps"/>
		/// <seealso cref="SharedProps"/>
		[LocalizedDescription("LD_ToolPropsBase_P_AppearancesSmall")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ToolAppearances AppearancesSmall
		{
			get
			{
				// Simply reading this property allocates an instance. Code that only needs to test
				// for one should use HasAppearancesSmall, which avoids the allocation.
				if (this.appearancesSmall == null)
				{
					this.appearancesSmall = new ToolAppearances(this);
					this.appearancesSmall.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearancesSmall;
			}
		}

		/// <summary>
		/// Returns true if the AppearancesSmall property is not null.
		/// </summary>
		/// 
		/// <seealso cref="AppearancesSmall"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool HasAppearancesSmall
		{
			get { return this.appearancesSmall != null; }
		}

		/// <summary>
		/// Determines whether the AppearancesSmall should be serialized
		/// </summary>
		///<returns>Returns a boolean value indicating whether the AppearancesSmall should be serialized.</returns>
		///
		protected bool ShouldSerializeAppearancesSmall()
		{
			// When no instance has been created there is nothing to save, and checking this way
			// avoids creating one just to ask.
			if (this.appearancesSmall == null)
				return false;
			else
				return this.appearancesSmall.ShouldSerialize();
		}

		/// <summary>
		/// Resets the AppearancesSmall by calling its .Reset().
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearancesSmall()
		{
			// The instance is reset but not released. HasAppearancesSmall stays true after a
			// reset, and nothing is raised when no instance exists.
			if (this.appearancesSmall != null)
			{
				this.appearancesSmall.Reset();
				this.NotifyPropChange(PropertyIds.AppearancesSmall);
			}
		}
		#endregion AppearancesSmall

		#region AppearancesLarge

		/// <summary>
		/// Gets the object that contains <see cref="Appearance"/> properties for this tool.
		/// Note: This property affects large images only
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// As an alternative to the Appearance object, you can set the <see cref="ToolBase.SharedProps"/> 
		/// Object to a 'SharedProps' object, for single line settings of Appearance properties.
		/// If you have tools where the SharedProps differ, you will need to set the appearances at the Tool level.
		/// To do this, set the <see cref="ToolBase.InstanceProps"/> which will serialize the appearance in the code.
		/// </p>
		/// </remarks>
		/// <seealso cref="InstanceProps"/>
		/// <seealso cref="SharedProps"/>
		[LocalizedDescription("LD_ToolPropsBase_P_AppearancesLarge")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ToolAppearances AppearancesLarge
		{
			get
			{
				// Reading this property creates the object, the same as for AppearancesSmall. Use
				// HasAppearancesLarge to test for it without allocating.
				if (this.appearancesLarge == null)
				{
					this.appearancesLarge = new ToolAppearances(this);
					this.appearancesLarge.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearancesLarge;
			}
		}

		/// <summary>
		/// Returns true if the AppearancesLarge property is not null.
		/// </summary>
		/// 
		/// <seealso cref="AppearancesLarge"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool HasAppearancesLarge
		{
			get { return this.appearancesLarge != null; }
		}

		/// <summary>
		/// Determines whether the AppearancesLarge should be serialized
		/// </summary>
		///<returns>Returns a boolean value indicating whether the AppearancesLarge should be serialized.</returns>
		///
		protected bool ShouldSerializeAppearancesLarge()
		{
			if (this.appearancesLarge == null)
				return false;
			else
				return this.appearancesLarge.ShouldSerialize();
		}

		/// <summary>
		/// Resets the AppearancesLarge by calling its .Reset().
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearancesLarge()
		{
			if (this.appearancesLarge != null)
			{
				this.appearancesLarge.Reset();
				this.NotifyPropChange(PropertyIds.AppearancesLarge);
			}
		}
		#endregion AppearancesLarge

		#region Caption
		/// <summary>
		/// Used To Access The Caption Property
		/// </summary>
		[LocalizedDescription("LD_ToolPropsBase_P_Caption")]
		[LocalizedCategory("LC_Data")]
		[Localizable(true)]
		public string Caption
		{
			get { return this.caption; }
			set 
			{ 
				// The modify check runs only when the value actually changes, so assigning an
				// equal caption never throws and raises no notification.
				if (this.caption != value)
				{
					this.VerifyCanBeModified();
					this.caption = value;
					this.NotifyPropChange(PropertyIds.Caption);
				}
			}
		}

		/// <summary>
		/// Determines whether the Caption should be Serialized
		/// </summary>
		///<returns>Returns a value indicating whether the Caption should Be serialized.</returns>
		///
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected internal bool ShouldSerializeCaption()
		{
		   // Both null and empty captions count as unset, so assigning null is not saved and loads
		   // back as an empty string.
		   return !ToolbarsManagerUtilities.IsNullOrEmpty(this.caption);
		}

		/// <summary>
		/// Resets the caption to an empty string.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCaption()
		{
		   this.Caption = string.Empty;
		}

		#endregion Caption

		#region DisplayStyle
		/// <summary>
		/// Gets/Sets the display style.
		/// </summary>
		[LocalizedDescription("LD_ToolPropsBase_P_DisplayStyle")]
		[LocalizedCategory("LC_Appearance")]		
		public ToolDisplayStyle DisplayStyle
		{
			get
			{
				return this.displayStyle;
			}

			set
			{
				if (value != this.displayStyle)
				{
					// The tool's modify check runs before the enum is validated. A blocked tool
					// therefore throws that error even when the value is out of range.
					this.VerifyCanBeModified();

					if (!Enum.IsDefined(typeof(ToolDisplayStyle), value))
						throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_45"));
					
					this.displayStyle = value;
					this.NotifyPropChange(PropertyIds.DisplayStyle);
				}
			}	
		}

		/// <summary>
		/// Determines whether the DisplayStyle should be serialized.
		/// </summary>
		/// <returns>True or false depending on whether this property should be serialized.</returns>
		protected internal bool ShouldSerializeDisplayStyle()
		{
			// This reads the property, not the field. The property returns the field directly, so
			// the two are equivalent.
			return this.DisplayStyle != ToolDisplayStyle.Default;
		}

		/// <summary>
		/// Resets the DisplayStyle to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDisplayStyle()
		{
			this.DisplayStyle = ToolDisplayStyle.Default;
		}
		#endregion DisplayStyle        

		#region KeyTip

		/// <summary>
		/// The text to display within the key tip. Setting this to a null value will cause the value to inherit from a parent.
		/// </summary>
		[LocalizedDescription("LD_ToolPropsBase_P_KeyTip")]
		[LocalizedCategory("LC_Data")]
		[Localizable(true)]
		public string KeyTip
		{
			get
			{
				return this.keyTip;
			}
			set
			{
				// The value may be changed by reference here before it is compared, so the stored
				// key tip can differ from the value that was assigned.
				ToolbarsManagerUtilities.ValidateKeyTip(ref value);

				if (value != this.keyTip)
				{
					this.VerifyCanBeModified();
					this.keyTip = value;
					this.NotifyPropChange(PropertyIds.KeyTip);
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="KeyTip"/> should be serialized.
		/// </summary>
		/// <returns>True or false depending on whether this property should be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeKeyTip()
		{
			// Null means the key tip is inherited from a parent, so only an explicit value, even
			// an empty one that passes validation, is saved.
			return this.keyTip != null;
		}

		/// <summary>
		/// Resets the KeyTip to null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetKeyTip()
		{
			this.KeyTip = null;
		}
		#endregion //KeyTip

		#region MaxWidth
		/// <summary>
		/// Represents the maximum width property.
		/// </summary>
		[LocalizedDescription("LD_ToolPropsBase_P_MaxWidth")]
		[LocalizedCategory("LC_Appearance")]
		public int MaxWidth
		{
			get 
			{
				// When the tool does not take width settings, all three width getters report the
				// tool's resolved width instead of the stored field.
				if (this.Tool != null && !this.Tool.ShouldSerializeWidthProperties)
					return this.Tool.WidthResolved;

				return this.maxWidth; 
			}
			set 
			{ 
				// Setting a width on such a tool throws rather than storing a value that the
				// getter would never return.
				if (this.Tool != null && !this.Tool.ShouldSerializeWidthProperties)
					throw new InvalidOperationException(SR.GetString("LER_Exception_7", this.Tool.GetType().ToString()));

				if (value != this.maxWidth)
				{
					this.VerifyCanBeModified();
					this.maxWidth = value; 
					this.NotifyPropChange(PropertyIds.MaxWidth);
				}
			}
		}

		/// <summary>
		/// Determines whether the MaxWidth should be serialized
		/// </summary>
		/// <returns>Returns a boolean value indicating whether the MaxWidth should be serialized.</returns>
		protected internal bool ShouldSerializeMaxWidth()
		{
			// With no tool attached, there is no way to know whether widths apply, so MaxWidth is
			// not saved.
			if (this.Tool != null)
			{
				if (!this.Tool.ShouldSerializeWidthProperties)
					return false;

				return this.maxWidth != -1;
			}

			return false;
		}

		/// <summary>
		/// Resets the MaxWidth.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMaxWidth()
		{
			// This dereferences Tool without a null check, so it requires an attached tool. Reset
			// calls it too, which means Reset throws when Tool is null.
			if (this.Tool.ShouldSerializeWidthProperties)
				this.MaxWidth = -1;
		}
		#endregion MaxWidth

		#region MinWidth
		/// <summary>
		/// Used For Tool's MinWidth property
		/// </summary>
		[LocalizedDescription("LD_ToolPropsBase_P_MinWidth")]
		[LocalizedCategory("LC_Appearance")]
		public int MinWidth
		{
			get 
			{ 
				if (this.Tool != null && !this.Tool.ShouldSerializeWidthProperties)
					return this.Tool.WidthResolved;

				return this.minWidth; 
			}
			set 
			{ 
				if (this.Tool != null && !this.Tool.ShouldSerializeWidthProperties)
					throw new InvalidOperationException(SR.GetString("LER_Exception_8", this.Tool.GetType().ToString()));
				
				if (value != this.minWidth)
				{
					this.VerifyCanBeModified();
					this.minWidth = value; 
					this.NotifyPropChange(PropertyIds.MinWidth);
				}
			}
		}

		/// <summary>
		/// Determines whether the MinWidth should be serialized
		/// </summary>
		/// <returns>Returns a boolean value indicating whether the MinWidth should be serialized.</returns>
		///
		protected internal bool ShouldSerializeMinWidth()
		{
			// Unlike MaxWidth and Width, this does not check ShouldSerializeWidthProperties.
			// GetObjectData can therefore write MinWidth for a tool whose width setters throw.
			if (this.Tool == null)
				return false;
		
			return this.minWidth != -1;
		}

		/// <summary>
		/// Resets the MinWidth
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMinWidth()
		{
			// Tool must be attached here, exactly as ResetMaxWidth requires.
			if (this.Tool.ShouldSerializeWidthProperties)
				this.MinWidth = -1;
		}
		#endregion MinWidth

		#region Width
		/// <summary>
		/// Used for Width property of a tool.
		/// </summary>
		[LocalizedDescription("LD_ToolPropsBase_P_Width")]
		[LocalizedCategory("LC_Appearance")]
		public int Width
		{
			get 
			{ 
				if (this.Tool != null && !this.Tool.ShouldSerializeWidthProperties)
					return this.Tool.WidthResolved;

				return this.width; 
			}
			set 
			{ 
				if (this.Tool != null && !this.Tool.ShouldSerializeWidthProperties)
					throw new InvalidOperationException(SR.GetString("LER_Exception_9", this.Tool.GetType().ToString()));

				if (value != this.width)
				{
					this.VerifyCanBeModified();
					this.width = value; 					
					this.NotifyPropChange(PropertyIds.Width);
				}
			}
		}
		
		/// <summary>
		/// Determines whether the Width should be serialized
		/// </summary>
		/// <returns>Returns a boolean value indicating whether the Width should be serialized.</returns>
		protected internal bool ShouldSerializeWidth()
		{
			// This tests for 0 or more rather than != -1, so any negative width is treated as
			// unset and is not saved.
			if (this.Tool != null && this.Tool.ShouldSerializeWidthProperties)
				return this.width >= 0;

			return false;
		}

		/// <summary>
		/// Resets the Width
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetWidth()
		{
			// Tool must be attached here, as with the other width resets.
			if (this.Tool.ShouldSerializeWidthProperties)
				this.Width = -1;
		}
		#endregion Width

		#region NotificationBadgeSettings

		/// <summary>
		/// Returns or sets the settings to appear when <see cref="NotificationBadgeText"/> is not null or empty.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_ToolPropsBase_P_NotificationBadgeSettings")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ToolNotificationBadgeSettings NotificationBadgeSettings
		{
			get
			{
				if (notificationBadgeSettings == null)
				{
					notificationBadgeSettings = new ToolNotificationBadgeSettings();
					notificationBadgeSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
				}

				return notificationBadgeSettings;
			}
			set
			{
				// The old instance is unhooked before it is replaced, so it cannot keep raising
				// changes into this object after the swap. The replaced instance is not disposed
				// here.
				if (notificationBadgeSettings != value)
				{
					if (notificationBadgeSettings != null)
						notificationBadgeSettings.SubObjectPropChanged -= SubObjectPropChangeHandler;

					notificationBadgeSettings = value;

					if (notificationBadgeSettings != null)
						notificationBadgeSettings.SubObjectPropChanged += SubObjectPropChangeHandler;

					NotifyPropChange(PropertyIds.NotificationBadgeSettings);
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="NotificationBadgeSettings"/> property is not null. (Read-only)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool HasNotificationBadgeSettings
		{
			get { return notificationBadgeSettings != null; }
		}

		/// <summary>
		/// Determines if the <see cref="NotificationBadgeSettings"/> need to be serialized.
		/// </summary>
		/// <returns>Returns true if the property has changed</returns>
		public bool ShouldSerializeNotificationBadgeSettings()
		{
			if (notificationBadgeSettings == null)
				return false;

			return notificationBadgeSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="NotificationBadgeSettings"/> property.
		/// </summary>
		public void ResetNotificationBadgeSettings()
		{
			// Setting the property to null drops the instance entirely rather than resetting it.
			// The next read of the getter then creates a fresh default one.
			this.NotificationBadgeSettings = null;
		}

		#endregion NotificationBadgeSettings

		#region NotificationBadgeText

		/// <summary>
		/// Returns or sets the text to display on this tool when it displays a notification badge.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_ToolPropsBase_P_NotificationBadgeText")]
		[Localizable(true)]
		public string NotificationBadgeText
		{
			get { return notificationBadgeText; }
			set
			{
				// The comparison goes through the getter, which returns the field directly, so
				// this has the same effect as comparing the field.
				if (NotificationBadgeText != value)
				{
					VerifyCanBeModified();
					notificationBadgeText = value;
					NotifyPropChange(PropertyIds.NotificationBadgeText);
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="NotificationBadgeText"/> should be serialized.
		/// </summary>
		/// <returns>True or false depending on whether this property should be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected internal bool ShouldSerializeNotificationBadgeText()
		{
			// Null and empty text both count as unset, so an empty badge text is not written.
			return ToolbarsManagerUtilities.IsNullOrEmpty(NotificationBadgeText) == false;
		}

		/// <summary>
		/// Resets the <see cref="NotificationBadgeText"/> property to null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNotificationBadgeText()
		{
			this.NotificationBadgeText = null;
		}

		#endregion NotificationBadgeText

		#endregion Public Properties

		#region Public Methods

		#region Reset
		/// <summary>
		/// Resets all serializable properties.
		/// </summary>
		public virtual void Reset()
		{
			// The width resets here dereference Tool, so Reset requires an attached tool.
			this.ResetAppearancesSmall();
			this.ResetAppearancesLarge();
			this.ResetCaption();

			this.ResetDisplayStyle();
			this.ResetMaxWidth();
			this.ResetMinWidth();
			this.ResetTag();
			this.ResetWidth();
			this.ResetKeyTip();
			this.ResetNotificationBadgeText();
			this.ResetNotificationBadgeSettings();
		}
		#endregion Reset

		#region ShouldSerialize
		/// <summary>
		/// Determines whether any of the serialized properties have changed.
		/// </summary>
		/// <returns>true if any serialized property has changed; otherwise false</returns>
		protected internal virtual bool ShouldSerialize()
		{
			// The checks are combined with ||, so evaluation stops at the first property that is
			// set and later checks are not evaluated.
			return this.ShouldSerializeAppearancesSmall() ||
				this.ShouldSerializeAppearancesLarge() ||
				this.ShouldSerializeCaption() ||
				this.ShouldSerializeDisplayStyle() ||
				this.ShouldSerializeMaxWidth() ||
				this.ShouldSerializeMinWidth() ||
				this.ShouldSerializeTag() ||
				this.ShouldSerializeKeyTip() ||
				this.ShouldSerializeWidth() ||
				this.ShouldSerializeNotificationBadgeText() ||
				this.ShouldSerializeNotificationBadgeSettings();
		}
		#endregion ShouldSerialize

		#endregion Public Methods

		#region Internal Methods

		#region BumpToolMetricsVersion
		/// <summary>
		/// The version always lands on the shared props, so every instance of a tool sees the
		/// metrics change. Instance props with no tool bump nothing.
		/// </summary>
		internal void BumpToolMetricsVersion()
		{
			// SharedProps derives from this class so if this is a shared props bump the version on
			// this instance. If this is instance props, bump the version via it's main tool
			SharedProps shared = this as SharedProps;
			if (null != shared)
				shared.BumpMetricsVersion();
			else if (null != this.Tool)
				this.Tool.SharedProps.BumpMetricsVersion();
		}
		#endregion BumpToolMetricsVersion

        #region Initialize
        /// <summary>
        /// This is called after deserialization to attach the sub-objects that the serialization
        /// constructor created without handlers. Calling it twice on the same objects subscribes
        /// each handler twice.
        /// </summary>
        internal virtual void Initialize(ToolBase tool)
		{
			// Initialize re-parents the deserialized appearances to this object, and the handler
			// is hooked only afterwards.
			if (this.appearancesSmall != null)
			{
				this.appearancesSmall.Initialize(this);
				this.appearancesSmall.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			if (this.appearancesLarge != null)
			{
				this.appearancesLarge.Initialize(this);
				this.appearancesLarge.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			if (notificationBadgeSettings != null)
				notificationBadgeSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
		}
		#endregion //Initialize
		
		#region InitializeFrom
		/// <summary>
		/// The appearances are merged into this object's own instances, created if needed, so the
		/// existing handlers stay in place. Appearances that are absent in the source are left
		/// unchanged here.
		/// </summary>
		internal void InitializeFrom( ToolPropsBase sourceProps )
		{
			if ( sourceProps.HasAppearancesSmall )
				this.AppearancesSmall.InitializeFrom( sourceProps.AppearancesSmall );

			if (sourceProps.HasAppearancesLarge)
				this.AppearancesLarge.InitializeFrom(sourceProps.AppearancesLarge);

			// These fields are assigned directly, skipping VerifyCanBeModified and change
			// notification. That lets a copy be made even into a tool that cannot be modified.
			this.displayStyle = sourceProps.DisplayStyle;

			// Copy the width settings only when the source has no tool
			// or its tool serializes the width properties
			if (sourceProps.Tool == null || sourceProps.Tool.ShouldSerializeWidthProperties)
			{
				// The source getters are read instead of its fields. The guard above ensures they
				// return the stored values rather than a resolved width.
				this.maxWidth = sourceProps.MaxWidth;
				this.minWidth = sourceProps.MinWidth;
				this.width = sourceProps.Width;
			}
			this.caption = sourceProps.Caption;
			this.InitializeTag( sourceProps.Tag );

			// When the source has no badge settings, any existing settings here are kept. An
			// existing instance that gets replaced is not unhooked first.
			this.notificationBadgeText = sourceProps.notificationBadgeText;
			if (sourceProps.HasNotificationBadgeSettings)
			{
				// The settings are cloned so that the two props objects never share one instance
				// or one set of handlers.
				this.notificationBadgeSettings = (ToolNotificationBadgeSettings)sourceProps.notificationBadgeSettings.Clone();
				this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}
		#endregion InitializeFrom

		#region MergeAppearance
		internal void MergeAppearance(ToolBase.AppearanceResolutionPhase phase, ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			bool largeImages, bool onMenu, bool onToolbar, bool onRibbonGroup, bool drawAsPressed)
		{
			// Only appearances that already exist are used, so resolving an appearance never
			// creates empty sub-objects as a side effect.
			ToolAppearances appearances = null;
			if (largeImages)
				appearances = this.HasAppearancesLarge ? this.AppearancesLarge : null;
			else
				appearances = this.HasAppearancesSmall ? this.AppearancesSmall : null;

			// Inside each phase, the context flags are tested in a fixed order: menu first, then
			// toolbar, then ribbon group, and the general appearance only when none of them
			// applies. The first flag that is true wins, even when no appearance is set for it; it
			// does not fall back to the general one.
			switch (phase)
			{
				case ToolBase.AppearanceResolutionPhase.HotTrack:
				{
					if (drawAsPressed)
					{
						if (onMenu)
						{
							if (null != appearances && appearances.HasHotTrackPressedAppearanceOnMenu)
								appearances.HotTrackPressedAppearanceOnMenu.MergeData(ref appearance, ref requestedProps);
						}
						else if (onToolbar)
						{
							if (null != appearances && appearances.HasHotTrackPressedAppearanceOnToolbar)
								appearances.HotTrackPressedAppearanceOnToolbar.MergeData(ref appearance, ref requestedProps);
						}
						else if (onRibbonGroup)
						{
							if (null != appearances && appearances.HasHotTrackPressedAppearanceOnRibbonGroup)
								appearances.HotTrackPressedAppearanceOnRibbonGroup.MergeData(ref appearance, ref requestedProps);
						}
						// For tools that are meant to be displayed are "pressed" (such as when in the Ribbon popup)
						// use the pressed appearances for HotTrack.
						else if (null != appearances && appearances.HasHotTrackPressedAppearance)
							appearances.HotTrackPressedAppearance.MergeData(ref appearance, ref requestedProps);
					}
					else
					{
						if (onMenu)
						{
							if (null != appearances && appearances.HasHotTrackAppearanceOnMenu)
								appearances.HotTrackAppearanceOnMenu.MergeData(ref appearance, ref requestedProps);
						}
						else if (onToolbar)
						{
							if (null != appearances && appearances.HasHotTrackAppearanceOnToolbar)
								appearances.HotTrackAppearanceOnToolbar.MergeData(ref appearance, ref requestedProps);
						}
						else if (onRibbonGroup)
						{
							if (null != appearances && appearances.HasHotTrackAppearanceOnRibbonGroup)
								appearances.HotTrackAppearanceOnRibbonGroup.MergeData(ref appearance, ref requestedProps);
						}
						else if (null != appearances && appearances.HasHotTrackAppearance)
							appearances.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);

						break;
					}
					break;
				}
				case ToolBase.AppearanceResolutionPhase.Pressed:
				{
					if (onMenu)
					{
						if (null != appearances && appearances.HasPressedAppearanceOnMenu)
							appearances.PressedAppearanceOnMenu.MergeData(ref appearance, ref requestedProps);
					}
					else if (onToolbar)
					{
						if (null != appearances && appearances.HasPressedAppearanceOnToolbar)
							appearances.PressedAppearanceOnToolbar.MergeData( ref appearance, ref requestedProps );
					}
					else if (onRibbonGroup)
					{
						if (null != appearances && appearances.HasPressedAppearanceOnRibbonGroup)
							appearances.PressedAppearanceOnRibbonGroup.MergeData(ref appearance, ref requestedProps);
					}

					else if ( null != appearances && appearances.HasPressedAppearance )
						appearances.PressedAppearance.MergeData( ref appearance, ref requestedProps );

					break;
				}
				case ToolBase.AppearanceResolutionPhase.Tool:
				{
					if (onMenu)
					{
						if (null != appearances && appearances.HasAppearanceOnMenu)
							appearances.AppearanceOnMenu.MergeData(ref appearance, ref requestedProps);
					}
					else if (onToolbar)
					{
						if (null != appearances && appearances.HasAppearanceOnToolbar)
							appearances.AppearanceOnToolbar.MergeData(ref appearance, ref requestedProps);
					}
					else if (onRibbonGroup)
					{
						if (null != appearances && appearances.HasAppearanceOnRibbonGroup)
							appearances.AppearanceOnRibbonGroup.MergeData(ref appearance, ref requestedProps);
					}
					else if (null != appearances && appearances.HasAppearance)
						appearances.Appearance.MergeData(ref appearance, ref requestedProps);

					break;
				}
			}
		}
		#endregion MergeAppearance		

		#region VerifyCanBeModified
		internal void VerifyCanBeModified()
		{
			// Props that are not attached to a tool are always modifiable.
			ToolBase tool = this.Tool;
			if (tool != null)
				tool.VerifyCanBeModified();
		}
		#endregion VerifyCanBeModified
		#endregion Internal Methods

		#region Private Methods
		#region DirtyMetricsIfNeeded
		private void DirtyMetricsIfNeeded( PropChangeInfo change )
		{
			// The change is traced back to the change that originally triggered it. Only an Image
			// or Appearance change at that source affects metrics; other appearance properties do
			// not bump the version.
			PropChangeInfo changeTrigger = change.FindTrigger( null );
			if ( changeTrigger.PropId is AppearancePropIds )
			{
				AppearancePropIds appearancePropId = (AppearancePropIds)changeTrigger.PropId;
				if ( appearancePropId == AppearancePropIds.Image ||
					appearancePropId == AppearancePropIds.Appearance )
				{
					this.BumpToolMetricsVersion();
				}
			}
		}
		#endregion DirtyMetricsIfNeeded
		#endregion Private Methods

        #region Abstract

        /// <summary>
        /// Returns the tool that these properties belong to.
        /// </summary>
        protected internal abstract ToolBase Tool
        {
            get;
        }
        /// <summary>
        /// Returns the toolbars manager that these properties belong to.
        /// </summary>
        protected internal abstract UltraToolbarsManager ToolbarsManager
        {
            get;
        } 
        #endregion //Abstract
    }
	#endregion ToolPropsBase
}
