using Infragistics.Shared;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The object encapsulates information about how the resolution order should work.
	/// </summary>
	public struct ResolutionOrderInfo
	{
		/// <summary>
		/// Returned when a caller has no role, so only the control's own value counts.
		/// </summary>
		internal static readonly ResolutionOrderInfo ControlOnly = new ResolutionOrderInfo(ResolutionOrder.ControlOnly);

		private bool useStyleBefore;
		private bool useStyleAfter;
		private bool useControlInfo;

		/// <summary>
		/// Initializes a new ResolutionOrderInfo object
		/// </summary>
		/// <param name="order">The ResolutionOrder used to initialize the object.</param>
		public ResolutionOrderInfo(ResolutionOrder order)
		{
			// Mirrors the switch in ComponentRole.CachePropertyValue: Default and unknown values
			// both mean library before control.
			switch (order)
			{
				case ResolutionOrder.ControlThenApplication:
					this.useStyleBefore = false;
					this.useStyleAfter = this.useControlInfo = true;
					break;
				case ResolutionOrder.Default:
				case ResolutionOrder.ApplicationThenControl:
					this.useStyleBefore = this.useControlInfo = true;
					this.useStyleAfter = false;
					break;
				case ResolutionOrder.ApplicationOnly:
					this.useStyleBefore = true;
					this.useStyleAfter = this.useControlInfo = false;
					break;
				case ResolutionOrder.ControlOnly:
					this.useStyleBefore = this.useStyleAfter = false;
					this.useControlInfo = true;
					break;
				case ResolutionOrder.None:
					// None turns off both sources.
					this.useStyleBefore = this.useStyleAfter = this.useControlInfo = false;
					break;
				default:
					this.useStyleBefore = true;
					this.useStyleAfter = false;
					this.useControlInfo = true;
					break;
			}
		}

		/// <summary>
		/// Indicates that info is taken from the ComponentStyle object before the Control property.
		/// </summary>
		public bool UseStyleBefore
		{
			get 
			{
				return this.useStyleBefore;
			}
			set 
			{ 
				this.useStyleBefore = value;
			}
		}

		/// <summary>
		/// Indicates that info is taken from the ComponentStyle object after the Control property.
		/// </summary>
		public bool UseStyleAfter
		{
			get 
			{ 
				return this.useStyleAfter;
			}
			set 
			{ 
				this.useStyleAfter = value;
			}
		}	

		/// <summary>
		/// Indicates that info is taken from the ComponentStyle object.
		/// </summary>
		public bool UseControlInfo
		{
			get 
			{ 
				return this.useControlInfo;
			}
			set 
			{ 
				this.useControlInfo = value;
			}
		}		
	}
}
