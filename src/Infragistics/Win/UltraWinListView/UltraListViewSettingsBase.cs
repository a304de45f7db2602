using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;


namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Summary description for ListViewSettingsBase.
	/// </summary>
	[ Serializable() ]
	[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
	public abstract class UltraListViewSettingsBase : SubObjectBase
	{
		#region Private Members

		private ImageList imageList = null;
		private System.Drawing.Size imageSize = defaultImageSize;

		private UltraListView control = null;

		/// <summary>
		/// (-1, -1) marks an unset image size. Only other values are serialized.
		/// </summary>
		internal static readonly System.Drawing.Size defaultImageSize = new System.Drawing.Size(-1, -1);
		#endregion // Private Members

		#region Constructor
        public UltraListViewSettingsBase()
			: base()
		{
			
		}
    
		internal UltraListViewSettingsBase( UltraListView control )
		{
			this.control = control;
		}

		#endregion //Constructor

		
		#region Control
		internal UltraListView Control
		{
			get { return this.control; }
		}

		#endregion //Control
		
		#region ImageList

		/// <summary>
		/// An imagelist to use for icons.
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("UltraListViewSettingsBase_P_ImageList")]
		[Infragistics.Shared.LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible)]
		public ImageList ImageList 
		{
			get
			{
				return this.imageList;
			}
			set
			{
				if ( value != this.imageList )
				{
					this.imageList = value;

					this.NotifyPropChange( PropertyIds.ImageList );
				}
			}
		}


		/// <summary>
		/// Returns true if the ImageList property should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeImageList()
		{
			return this.imageList != null;
		}

		/// <summary>
		/// Resets the ImageList property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetImageList()
		{
			this.ImageList = null;
		}

		#endregion // ImageList

		#region ImageSize

		/// <summary>
		/// Specifies the width and height of the image in pixels.
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("UltraListViewSettingsBase_P_ImageSize")]
		[Infragistics.Shared.LocalizedCategory("LC_Behavior")]
		public System.Drawing.Size ImageSize
		{
			get
			{
				return this.imageSize;
			}

			set
			{
				if ( value != this.imageSize )
				{
					this.imageSize = value;

					this.NotifyPropChange( PropertyIds.ImageSize );
				}
			}
		}

		/// <summary>
		/// Returns true if the ImageSize property should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeImageSize()
		{
			return this.imageSize != defaultImageSize;
		}
        
		/// <summary>
		/// Resets the ImageSize property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetImageSize()
		{
			this.ImageSize = defaultImageSize;
		}

		#endregion // ImageSize
				
		#region SetControl

		internal void InitControl( UltraListView control )
		{
			this.control = control;
		}

		#endregion // SetControl 		

		#region Reset
        
		/// <summary>
		/// Resets all the properties to their default value.
		/// </summary>
		public virtual void Reset()
		{
			this.ResetHelper();
		}

		internal void ResetHelper()
		{
			this.ResetImageList();
			this.ResetImageSize();
		}

		#endregion // Reset
		
		#region ShouldSerialize
		
		/// <summary>
		/// Returns true if properties need to be serialized, false otherwise.
		/// </summary>
		public virtual bool ShouldSerialize()
		{
			return this.ShouldSerializeImageList( ) 
				|| this.ShouldSerializeImageSize( );
		}		

		#endregion
		
		#region OnSubObjectPropChanged

		/// <summary>
		/// Invoked when a property of a subobject has been changed.
		/// </summary>
		/// <param name="propChange">Change information.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Map to our NotifyPropChange message
			PropertyIds propId = PropertyIds.Unused;
			
			if ( propChange.PropId is PropertyIds )
				propId = (PropertyIds)propChange.PropId;

			if ( PropertyIds.Unused != propId )
				this.NotifyPropChange( propId, propChange );
			
			// Send the notification for the base object
			base.OnSubObjectPropChanged(propChange);
		}		

		#endregion //OnSubObjectPropChanged

		#region Serialization
		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// Only ImageSize is streamed. ImageList is not written here, so it is lost on a round
			// trip through this path.
			if ( this.ShouldSerializeImageSize() )
				Utils.SerializeProperty( info, "ImageSize", this.ImageSize ); 
		}

		// Call std. constructor so that defaults are initialized.
		//
		protected UltraListViewSettingsBase(SerializationInfo info, StreamingContext context) : this()
		{			
			// Reset runs before the entries are read, so anything absent from the stream ends up
			// at its default.
			this.Reset();

			SerializationInfoEnumerator e = info.GetEnumerator();
			while(e.MoveNext()){
				SerializationEntry entry = e.Current;

				string name = entry.Name;
				switch ( name )
				{
					case "ImageSize":
					{
						// The field is assigned directly, so no property change notification is
						// raised during deserialization.
						this.imageSize = (System.Drawing.Size)Utils.DeserializeProperty( entry, typeof( System.Drawing.Size ), this.imageSize );
						break;
					}
					default:
					{
						break;
					}
				}
			}
		}

		
		/// <summary>
		/// Called when is deserialization has been completed.
		/// </summary>
		/// <param name="sender"></param>
		protected virtual void OnDeserialization(object sender)
		{
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Called when this object is disposed of. Releases all member references.
		/// </summary>
		protected override void OnDispose( )
		{
			base.OnDispose( );
		}

		#endregion // Dispose
		#region ToString
		/// <summary>
		/// Return an empty string becase there is no need to sample
		/// the values of each setting within the ListViewSettings object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Returns an empty string so the property grid shows no summary text for the settings
			// object.
			return string.Empty;

		}

		#endregion  // ToString
	}
}
