using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

using System.ComponentModel;



using Infragistics.Shared;
using SerializationUtils = Infragistics.Shared.Serialization.Utils;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Base class which contains toolbar specific settings.
	/// </summary>
	public abstract class ToolbarSettingsBase : SettingsBase
	{
		/// <summary>
		/// -1 marks a setting as not set; it is what ShouldSerialize tests and what the reset
		/// methods restore.
		/// </summary>
		private int paddingTop = -1;
		private int paddingBottom = -1;
		private int paddingLeft = -1;
		private int paddingRight = -1;
		private int toolSpacing = -1;

		internal ToolbarSettingsBase( object owner ) : base( owner )
		{
		}

		/// <summary>
		/// Initializes a new instance from serialized data.
		/// </summary>
		protected ToolbarSettingsBase(SerializationInfo info, StreamingContext context) : base(info,context)
		{
			// Unknown entry names are skipped, and missing ones keep the -1 default.
			SerializationInfoEnumerator osEnum = info.GetEnumerator();
			while(osEnum.MoveNext())
			{
				SerializationEntry entry = osEnum.Current;

				switch(entry.Name)
				{
					case "PaddingTop":
						this.paddingTop =
							(int)SerializationUtils.DeserializeProperty(entry, typeof(int), this.paddingTop);
						break;
					case "PaddingBottom":
						this.paddingBottom =
							(int)SerializationUtils.DeserializeProperty(entry, typeof(int), this.paddingBottom);
						break;
					case "PaddingLeft":
						this.paddingLeft =
							(int)SerializationUtils.DeserializeProperty(entry, typeof(int), this.paddingLeft);
						break;
					case "PaddingRight":
						this.paddingRight =
							(int)SerializationUtils.DeserializeProperty(entry, typeof(int), this.paddingRight);
						break;
					case "ToolSpacing":
						this.toolSpacing =
							(int)SerializationUtils.DeserializeProperty(entry, typeof(int), this.toolSpacing);
						break;
				}
			}
		}

		/// <summary>
		/// Only values other than -1 are written, so a reset setting is absent from the saved data.
		/// </summary>
		[SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		/// <include file='.\ObjectModel.xml' path='Comments/GetObjectData/*' />
		protected override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			base.GetObjectData (info, context);
			if ( this.ShouldSerializePaddingTop( ) )
			{
				SerializationUtils.SerializeProperty(info, "PaddingTop", this.paddingTop);
			}

			if ( this.ShouldSerializePaddingBottom( ) )
			{
				SerializationUtils.SerializeProperty(info, "PaddingBottom", this.paddingBottom);
			}

			if ( this.ShouldSerializePaddingLeft( ) )
			{
				SerializationUtils.SerializeProperty(info, "PaddingLeft", this.paddingLeft);
			}

			if ( this.ShouldSerializePaddingRight( ) )
			{
				SerializationUtils.SerializeProperty(info, "PaddingRight", this.paddingRight);
			}

			if ( this.ShouldSerializeToolSpacing( ) )
			{
				SerializationUtils.SerializeProperty(info, "ToolSpacing", this.toolSpacing);
			}
		}

		#region Properties

		#region PaddingTop

		/// <summary>
		/// The padding, in pixels, at the top of the toolbar's area.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_PaddingTop")]
		[LocalizedCategory("LC_Appearance")]
		public int PaddingTop
		{
			get 
			{
				return this.paddingTop; 
			}
			set 
			{ 
				// Setting the same value does nothing, so VerifyCanBeModified and change
				// notification run only on a real change.
				if ( value != this.paddingTop )
				{
					this.VerifyCanBeModified( );

					this.paddingTop = value;
					this.NotifyPropChange( PropertyIds.PaddingTop );
				}
			}
		}
		
		/// <summary>
		/// Indicates if the property value has changed from its default.
		/// </summary>
		protected internal bool ShouldSerializePaddingTop( )
		{
			return -1 != this.paddingTop;
		}

		/// <summary>
		/// Resets the padding to its default value.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void ResetPaddingTop( )
		{
			this.PaddingTop = -1;
		}

		#endregion PaddingTop

		#region PaddingBottom

		/// <summary>
		/// The padding, in pixels, at the bottom of the toolbar's area.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_PaddingBottom")]
		[LocalizedCategory("LC_Appearance")]
		public int PaddingBottom
		{
			get 
			{
				return this.paddingBottom; 
			}
			set 
			{ 
				if ( value != this.paddingBottom )
				{
					this.VerifyCanBeModified( );

					this.paddingBottom = value;
					this.NotifyPropChange( PropertyIds.PaddingBottom );
				}
			}
		}

		/// <summary>
		/// Indicates if the property value has changed from its default.
		/// </summary>
		protected internal bool ShouldSerializePaddingBottom( )
		{
			return -1 != this.paddingBottom;
		}

		/// <summary>
		/// Resets the padding to its default value.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void ResetPaddingBottom( )
		{
			this.PaddingBottom = -1;
		}

		#endregion PaddingBottom

		#region PaddingLeft

		/// <summary>
		/// The padding, in pixels, at the left of the toolbar's area.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_PaddingLeft")]
		[LocalizedCategory("LC_Appearance")]
		public int PaddingLeft
		{
			get 
			{
				return this.paddingLeft; 
			}
			set 
			{ 
				if ( value != this.paddingLeft )
				{
					this.VerifyCanBeModified( );

					this.paddingLeft = value;
					this.NotifyPropChange( PropertyIds.PaddingLeft );
				}
			}
		}

		/// <summary>
		/// Indicates if the property value has changed from its default.
		/// </summary>
		protected internal bool ShouldSerializePaddingLeft( )
		{
			return -1 != this.paddingLeft;
		}

		/// <summary>
		/// Resets the padding to its default value.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void ResetPaddingLeft( )
		{
			this.PaddingLeft = -1;
		}

		#endregion PaddingLeft

		#region PaddingRight

		/// <summary>
		/// The padding, in pixels, at the right of the toolbar's area.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_PaddingRight")]
		[LocalizedCategory("LC_Appearance")]
		public int PaddingRight
		{
			get 
			{
				return this.paddingRight; 
			}
			set 
			{ 
				if ( value != this.paddingRight )
				{
					this.VerifyCanBeModified( );

					this.paddingRight = value;
					this.NotifyPropChange( PropertyIds.PaddingRight );
				}
			}
		}

		/// <summary>
		/// Indicates if the property value has changed from its default.
		/// </summary>
		protected internal bool ShouldSerializePaddingRight( )
		{
			return -1 != this.paddingRight;
		}

		/// <summary>
		/// Resets the padding to its default value.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void ResetPaddingRight( )
		{
			this.PaddingRight = -1;
		}

		#endregion PaddingRight

		#region ToolSpacing

		/// <summary>
		/// The separation between commands contained in the toolbar.
		/// </summary>
		/// <seealso cref="UltraToolbar.ToolSpacing"/>
		[LocalizedDescription("LD_ToolbarSettings_P_ToolSpacing")]
		[LocalizedCategory("LC_Appearance")]
		public int ToolSpacing
		{
			get { return this.toolSpacing; }
			set 
			{ 
				if ( value != this.toolSpacing )
				{
					this.VerifyCanBeModified( );

					this.toolSpacing = value;
					this.NotifyPropChange( PropertyIds.ToolSpacing );
				}
			}
		}

		/// <summary>
		/// Indicates if the property value has changed from its default.
		/// </summary>
		protected internal bool ShouldSerializeToolSpacing( )
		{
			return -1 != this.toolSpacing;
		}

		/// <summary>
		/// Resets the property value to its default.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void ResetToolSpacing( )
		{
			this.ToolSpacing = -1;
		}

		#endregion ToolSpacing

		#endregion Properties

		/// <summary>
		/// Resets the property to its default.
		/// </summary>
		public override void Reset()
		{
			// Each reset goes through its property setter, so a value that changes raises its own
			// notification and must pass VerifyCanBeModified.
			base.Reset();
			this.ResetPaddingBottom();
			this.ResetPaddingLeft();
			this.ResetPaddingRight();
			this.ResetPaddingTop();
			this.ResetToolSpacing();
		}

		/// <summary>
		/// Indicates if any property needs to be serialized.
		/// </summary>
		protected internal override bool ShouldSerialize()
		{
			return 
				 base.ShouldSerialize() ||
				 this.ShouldSerializePaddingBottom() ||
				 this.ShouldSerializePaddingLeft() ||
				 this.ShouldSerializePaddingRight() ||
				 this.ShouldSerializePaddingTop() ||
				 this.ShouldSerializeToolSpacing();
		}
	}
}
