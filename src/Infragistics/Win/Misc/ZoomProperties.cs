using System;
using System.ComponentModel;
using Infragistics.Shared;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Contains options for zooming and panning controls.
	/// </summary>
	/// <seealso cref="ZoomPanel.ClientArea"/>
	/// <seealso cref="ZoomPanel.ZoomableControl"/>
	[TypeConverter(typeof(Infragistics.Win.Design.ZoomPropertiesTypeConverter))]
	[Serializable]
	public class ZoomProperties : SubObjectBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ZoomProperties"/> class.
		/// </summary>
		internal ZoomProperties( )
		{
		}

	
		#region ZoomFactor

		/// <summary>
		/// The current zoom factor. 
		/// </summary>
		/// <seealso cref="MinZoomFactor"/>
		/// <seealso cref="MaxZoomFactor"/>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("ZoomProperties_P_ZoomFactor")]
		public float ZoomFactor
		{
			get
			{
				return this.zoomFactor;
			}
			set
			{
				// The incoming value is clamped into [MinZoomFactor, MaxZoomFactor] rather than
				// rejected, so setting 25 with the default max of 10 stores 10.
				float zoomFactorValue = this.ValidateZoomFactor( value );

				// The change notification only fires when the clamped value differs, so assigning
				// an out-of-range value that clamps to the current factor raises nothing.
				if ( this.zoomFactor != zoomFactorValue )
				{
					this.zoomFactor = zoomFactorValue;
					this.NotifyPropChange( ZoomPropertyIds.ZoomFactor );
				}
			}
		}

		/// <summary>
		/// Checks the ZoomFactor property to determine if this instance should be persisted.
		/// </summary>
		protected bool ShouldSerializeZoomFactor( )
		{
			// The default zoom factor is 1; any other value is persisted.
			return 1f != this.zoomFactor;
		}

		/// <summary>
		/// Resets the ZoomFactor property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetZoomFactor( )
		{
			this.ZoomFactor = 1f;
		}

		#endregion ZoomFactor

		#region MinZoomFactor

		/// <summary>
		/// The minimum zoom factor.
		/// </summary>
		/// <seealso cref="ZoomFactor"/>
		/// <seealso cref="MaxZoomFactor"/>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("ZoomProperties_P_MinZoomFactor")]
		public float MinZoomFactor
		{
			get
			{
				return this.minZoomFactor;
			}
			set
			{
				if ( this.minZoomFactor != value )
				{
					// Both limits must be at least 1, and the minimum may never exceed the current
					// maximum.
					if ( value < 1f )
						throw new ArgumentOutOfRangeException( "MinZoomFactor", "ZoomProperties_E_ZoomFactorOutOfRange" );
					else if ( value > this.maxZoomFactor )
						throw new ArgumentException( "ZoomProperties_E_MinZoomFactorAE", "MinZoomFactor" );

					this.minZoomFactor = value;
					this.NotifyPropChange( ZoomPropertyIds.MinZoomFactor );

					// Raising the minimum above the current zoom pulls the zoom factor up to it,
					// which raises a second notification for ZoomFactor after the MinZoomFactor
					// one.
					if ( this.ZoomFactor < this.minZoomFactor )
						this.ZoomFactor = this.minZoomFactor;
				}
			}
		}

		/// <summary>
		/// Checks the MinZoomFactor property to determine if this instance should be persisted.
		/// </summary>
		protected bool ShouldSerializeMinZoomFactor( )
		{
			return 1f != this.minZoomFactor;
		}

		/// <summary>
		/// Resets the MinZoomFactor property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMinZoomFactor( )
		{
			this.MinZoomFactor = 1f;
		}

		#endregion MinZoomFactor

		#region MaxZoomFactor

		/// <summary>
		/// The maximum zoom factor.
		/// </summary>
		/// <seealso cref="ZoomFactor"/>
		/// <seealso cref="MinZoomFactor"/>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("ZoomProperties_P_MaxZoomFactor")]
		public float MaxZoomFactor
		{
			get
			{
				return this.maxZoomFactor;
			}
			set
			{
				if ( this.maxZoomFactor != value )
				{
					// The maximum must be at least 1 and never below the current minimum, so with
					// min 4 a max of 3 throws.
					if ( value < 1f )
						throw new ArgumentOutOfRangeException( "MaxZoomFactor", "ZoomProperties_E_ZoomFactorOutOfRange" );
					else if ( value < this.minZoomFactor )
						throw new ArgumentException( "ZoomProperties_E_MaxZoomFactorAE", "MaxZoomFactor" );

					this.maxZoomFactor = value;
					this.NotifyPropChange( ZoomPropertyIds.MaxZoomFactor );

					// Lowering the maximum below the current zoom pulls the zoom factor down, for
					// example from 8 to 5 when the max becomes 5.
					if ( this.ZoomFactor > this.maxZoomFactor )
						this.ZoomFactor = this.maxZoomFactor;
				}
			}
		}

		/// <summary>
		/// Checks the MaxZoomFactor property to determine if this instance should be persisted.
		/// </summary>
		protected bool ShouldSerializeMaxZoomFactor( )
		{
			return 10f != this.maxZoomFactor;
		}

		/// <summary>
		/// Resets the MaxZoomFactor property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMaxZoomFactor( )
		{
			this.MaxZoomFactor = 10f;
		}

		#endregion MaxZoomFactor

		#region AllowZoomingWithGestures

		/// <summary>
		/// Indicates whether the zoom factor can be adjusted using ZoomIn, ZoomOut gestures. 
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("ZoomProperties_P_AllowZoomingWithGestures")]
		public bool AllowZoomingWithGestures
		{
			get
			{
				return this.allowZoomingWithGestures;
			}
			set
			{
				if ( this.allowZoomingWithGestures != value )
				{
					this.allowZoomingWithGestures = value;
					this.NotifyPropChange( ZoomPropertyIds.AllowZoomingWithGestures );
				}
			}
		}

		/// <summary>
		/// Checks the AllowZoomingWithGestures property to determine if this instance should be persisted.
		/// </summary>
		protected bool ShouldSerializeAllowZoomingWithGestures( )
		{
			// These flags default to true, so only a false value needs to be persisted.
			return false == this.allowZoomingWithGestures;
		}

		/// <summary>
		/// Resets the AllowZoomingWithGestures property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowZoomingWithGestures( )
		{
			this.AllowZoomingWithGestures = true;
		}

		#endregion AllowZoomingWithGestures

		#region AllowPanningWithGestures

		/// <summary>
		/// Indicates whether the panel can be scrolled using gestures. 
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("ZoomProperties_P_AllowPanningWithGestures")]
		public bool AllowPanningWithGestures
		{
			get
			{
				return this.allowPanningWithGestures;
			}
			set
			{
				if ( this.allowPanningWithGestures != value )
				{
					this.allowPanningWithGestures = value;
					this.NotifyPropChange( ZoomPropertyIds.AllowPanningWithGestures );
				}
			}
		}

		/// <summary>
		/// Checks the AllowPanningWithGestures property to determine if this instance should be persisted.
		/// </summary>
		protected bool ShouldSerializeAllowPanningWithGestures( )
		{
			return false == this.allowPanningWithGestures;
		}

		/// <summary>
		/// Resets the AllowPanningWithGestures property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowPanningWithGestures( )
		{
			this.AllowPanningWithGestures = true;
		}

		#endregion AllowPanningWithGestures

		#region AllowZoomingWithMouseWheel

		/// <summary>
		/// Indicates whether the zoom factor can be adjusted using the mouse wheel.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("ZoomProperties_P_AllowZoomingWithMouseWheel")]
		public bool AllowZoomingWithMouseWheel
		{
			get
			{
				return this.allowZoomingWithMouseWheel;
			}
			set
			{
				if ( this.allowZoomingWithMouseWheel != value )
				{
					this.allowZoomingWithMouseWheel = value;
					this.NotifyPropChange( ZoomPropertyIds.AllowZoomingWithMouseWheel );
				}
			}
		}

		/// <summary>
		/// Checks the AllowZoomingWithMouseWheel property to determine if this instance should be persisted.
		/// </summary>
		protected bool ShouldSerializeAllowZoomingWithMouseWheel( )
		{
			return false == this.allowZoomingWithMouseWheel;
		}

		/// <summary>
		/// Resets the AllowZoomingWithMouseWheel property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowZoomingWithMouseWheel( )
		{
			this.AllowZoomingWithMouseWheel = true;
		}

		#endregion AllowZoomingWithMouseWheel

		#region AllowPanningWithMouse

		/// <summary>
		/// Indicates whether the panel can be scrolled using the mouse. 
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("ZoomProperties_P_AllowPanningWithMouse")]
		public bool AllowPanningWithMouse
		{
			get
			{
				return this.allowPanningWithMouse;
			}
			set
			{
				if ( this.allowPanningWithMouse != value )
				{
					this.allowPanningWithMouse = value;
					this.NotifyPropChange( ZoomPropertyIds.AllowPanningWithMouse );
				}
			}
		}

		/// <summary>
		/// Checks the AllowPanningWithMouse property to determine if this instance should be persisted.
		/// </summary>
		protected bool ShouldSerializeAllowPanningWithMouse( )
		{
			return false == this.allowPanningWithMouse;
		}

		/// <summary>
		/// Resets the AllowPanningWithMouse property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowPanningWithMouse( )
		{
			this.AllowPanningWithMouse = true;
		}

		#endregion AllowPanningWithMouse

		#region InterceptedMessages

		/// <summary>
		/// Indicates which Scrollable Area element messages are intercepted by the ClientArea.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("ZoomProperties_P_InterceptedMessages")]
		public ZoomPanelMessages InterceptedMessages
		{
			get
			{
				return this.interceptedMessages;
			}
			set
			{
				if ( this.interceptedMessages != value )
				{
					// The enum is checked before assignment so an undefined value leaves the
					// stored value untouched.
					Utilities.VerifyIsValidEnum( typeof( ZoomPanelMessages ), (int)value );

					this.interceptedMessages = value;

					this.NotifyPropChange( ZoomPropertyIds.InterceptedMessages );
				}
			}
		}

		/// <summary>
		/// Checks the InterceptedMessages property to determine if this instance should be persisted.
		/// </summary>
		protected bool ShouldSerializeInterceptedMessages( )
		{
			return ZoomPanelMessages.All != this.interceptedMessages;
		}

		/// <summary>
		/// Resets the InterceptedMessages property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetInterceptedMessages( )
		{
			this.InterceptedMessages = ZoomPanelMessages.All;
		}

		#endregion InterceptedMessages

		#region Private/Internal Methods

		/// <summary>
		/// Indicates whether any property is currently non-default.
		/// </summary>
		public bool ShouldSerialize( )
		{
			// The serializable set here must stay in step with Reset below; a property added to
			// one belongs in the other.
			return this.ShouldSerializeZoomFactor()
				|| this.ShouldSerializeMinZoomFactor()
				|| this.ShouldSerializeMaxZoomFactor()
				|| this.ShouldSerializeAllowZoomingWithGestures()
				|| this.ShouldSerializeAllowPanningWithGestures()
				|| this.ShouldSerializeAllowZoomingWithMouseWheel()
				|| this.ShouldSerializeAllowPanningWithMouse()
				|| this.ShouldSerializeInterceptedMessages()
				|| this.ShouldSerializeTag();
		}

		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		public void Reset( )
		{
			// The minimum is reset before the maximum, so a minimum above 10 cannot make the
			// maximum's reset throw; both limits are always at least 1.
			this.ResetMinZoomFactor();
			this.ResetMaxZoomFactor();
			// The zoom factor is reset after its limits, so it is not clamped against the old ones.
			this.ResetZoomFactor();
			this.ResetAllowZoomingWithGestures();
			this.ResetAllowPanningWithGestures();
			this.ResetAllowZoomingWithMouseWheel();
			this.ResetAllowPanningWithMouse();
			this.ResetInterceptedMessages();
			this.ResetTag();
		}

		/// <summary>
		/// Validates and returns the appropriate zoom factor.
		/// </summary>
		/// <param name="value">The zoom factor to validate.</param>
		private float ValidateZoomFactor( float value )
		{
			// Max is applied before min, so if the limits ever crossed the minimum would win; the
			// limit setters keep min no greater than max.
			value = Math.Min( this.maxZoomFactor, value );
			value = Math.Max( this.minZoomFactor, value );

			return value;
		}
		
		/// <summary>
		/// Indicates whether a mouse interaction is allowed.
		/// </summary>
		/// <param name="mouseWheel">True if the interaction is allowed by the mouse wheel.</param>
		internal bool MouseInteractionIsAllowed( bool mouseWheel )
		{
			// Panning and zooming with the mouse requires the CTRL key to be pressed
			return ( ( mouseWheel ? this.AllowZoomingWithMouseWheel : this.AllowPanningWithMouse ) 
				  && ( Control.ModifierKeys == Keys.Control ) );
		}

		#endregion Private/Internal Methods

		#region Member Variables

		/// <summary>
		/// These initial values must match the constants used by the ShouldSerialize and Reset
		/// methods above.
		/// </summary>
		private float zoomFactor = 1f;
		private float minZoomFactor = 1f;
		private float maxZoomFactor = 10f;
		private bool allowZoomingWithGestures = true;
		private bool allowPanningWithGestures = true;
		private bool allowZoomingWithMouseWheel = true;
		private bool allowPanningWithMouse = true;
		private ZoomPanelMessages interceptedMessages = ZoomPanelMessages.All;

		#endregion Member Variables
	}
}
