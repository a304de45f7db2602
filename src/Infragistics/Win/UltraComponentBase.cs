using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Base class for components that report property changes and notify the design environment.
	/// </summary>
	public abstract class UltraComponentBase : System.ComponentModel.Component, Infragistics.Shared.IUltraComponent
	{
		#region Constructor
		
		/// <summary>
		/// Class constructor
		/// </summary>
		protected UltraComponentBase():base()
		{
		}

		#endregion // Constructor

		#region Member Variables

		// Member variables
		//
		private EventHandlerDictionary								    events;
		/// <summary>
		/// A single static key shared by all instances identifies the PropertyChanged handlers in
		/// the per-instance dictionary.
		/// </summary>
		private static readonly object                                  EVENT_PROPERTYCHANGED                       = new object();

		/// <summary>
		/// Flag used for backwards compatibility so the NotifyDesignEnvironmentOfChange method can expose
		/// the ability to enable/disable the use of the designer notifications.
		/// </summary>
		private bool                                                    designerChangeNotificationsEnabled     = true;

		/// <summary>
		/// Flag used to determine if a notification has been attempted and suppressed in the interum 
		/// between it being disabled via DesignerChangeNotificationsEnabled
		/// </summary>
		private bool													designerChangeNotificationSuppressed      = false;

		#endregion // Member Variables

		#region PropertyChanged

		/// <summary>
		/// Event that is fired when a property changes on this object (or when specified objects notify this object
		/// that one of their properties has changed). Used by designers of a containing component to notify that component 
		/// to be dirtied or re-layed out based upon the property change(s). This event should be used instead of directly 
		/// using the IComponentChangeService in order to avoid unnecessary flicker in the designer.
		/// </summary>
		[LocalizedCategory("LD_UltraComponentBase_E_PropertyChanged")]
		[LocalizedDescription("LC_Property Changed")]
		public event PropertyChangedEventHandler PropertyChanged
		{
			add	
			{	
				// Handlers are stored in the lazily created dictionary rather than a field, so
				// instances with no subscribers allocate nothing.
				Events.AddHandler( EVENT_PROPERTYCHANGED, value );
			}
			remove	
			{	
				Events.RemoveHandler( EVENT_PROPERTYCHANGED, value );
			}
		}

		#region NotifyDesignEnvironmentOfChange

		/// <summary>
		/// When in the context of a designer, forces the design environment to be notified of changes to this object's property states
		/// in order to update related states of the design (notify the 'dirty' state, serializers, change history, etc).  This method 
		/// will not call OnPropertyChanged or generate the PropertyChanged event, and will do nothing during non-design runtime.
		/// </summary>
		protected void NotifyDesignEnvironmentOfChange()
		{
			// While notifications are disabled, the request is only recorded so it can be replayed
			// once they are enabled again.
			if ( !((IUltraComponent)this).DesignerChangeNotificationsEnabled )
			{
				this.designerChangeNotificationSuppressed = true;
				return;
			}
			
			if ( DesignMode )
			{
				try 
				{
					// The service only exists when a designer hosts the component; without it
					// nothing is reported.
					IComponentChangeService changeService = GetService( typeof( IComponentChangeService ) ) as IComponentChangeService;
					
					if ( changeService != null )
					{
						// Changing before Changed, with a null member, reports the whole component
						// as modified so the designer marks it dirty and reserializes.
						changeService.OnComponentChanging( this, null );
						changeService.OnComponentChanged( this, null, null, null );
					}
				}
				catch ( Exception )
				{
				}
			}
		}

		#endregion //NotifyDesignEnvironmentOfChange

		#region OnPropertyChanged
		
		/// <summary>
		/// Called when a property of this object has been changed. Fires the PropertyChanged event, as well as notifies the design
		/// environment when in the context of a designer using NotifyDesignEnvironmentOfChange.
		/// </summary>
		/// <param name="e">A PropertyChangedEventArgs instance that contains the relevent property change information.</param>
		/// <remarks>Overriders of this method should call in the base implementation to ensure the PropertyChanged event is fired.</remarks>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			// notify the design environment
			this.NotifyDesignEnvironmentOfChange();

			PropertyChangedEventHandler handler = (PropertyChangedEventHandler)this.Events[ EVENT_PROPERTYCHANGED ];
			
			if ( null != handler )
				handler( this, e );
		}
		
		#endregion // OnPropertyChanged

		#region NotifyPropChange
		/// <summary>
		/// Called by derived classes when they want to notify about a property change, IdentifiableComponent will figure out everything else
		/// and notify via the standard property change pattern
		/// </summary>
		/// <param name="propId">An enumeration that uniquely identifies the property that has been changed</param>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected void NotifyPropChange( Enum propId)
		{
			NotifyPropChange( propId, null );
		}

		/// <summary>
		/// Called by derived classes when they want to notify about a property change, IdentifiableComponent will figure out everything else
		/// and notify via the standard property change pattern
		/// </summary>
		/// <param name="propId">An enumeration that uniquely identifies the property that has been changed</param>
		/// <param name="trigger">An instance "describing" the reason for the property change. This will typically be null unless this is a cascading change which can be described as a subclass of PropChangeInfo, i.e. a PropertyChangedEventArgs. </param>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected void NotifyPropChange( Enum propId, PropChangeInfo trigger)
		{
			// Wraps the property id and any triggering change into one PropChangeInfo, so cascaded
			// changes keep their chain of causes.
			this.OnPropertyChanged( new PropertyChangedEventArgs( new PropChangeInfo( this, propId, trigger ) ) );
		}
		
		#endregion // NotifyPropChange

		#endregion // PropertyChanged

		#region IUltraComponent Members

		/// <summary>
		/// Gets or sets a flag indicating whether changes to the component's properties should automatically notify the design environment, for instance to force a serialization 
		/// of the property and mark the document as dirty.
		/// </summary>
		bool IUltraComponent.DesignerChangeNotificationsEnabled
		{
			get { return this.designerChangeNotificationsEnabled; }
			set
			{
				if ( this.designerChangeNotificationsEnabled != value )
				{
					this.designerChangeNotificationsEnabled = value;

					// Notify the design environment about the changed state, since it had been suppressed earlier if
					// an attempt had been made to notify the designer with the control's design change notfications
					// turned off.
					//
					if ( designerChangeNotificationSuppressed && this.designerChangeNotificationsEnabled )
					{
						this.designerChangeNotificationSuppressed = false;
						this.NotifyDesignEnvironmentOfChange();
					}
				}
			}
		}

		#endregion IUltraComponent Members

		#region Private/Protected vars/properties/methods

		#region Events
		protected EventHandlerDictionary Events
		{
			get
			{
				if ( null == this.events )
					this.events		= new EventHandlerDictionary( 8 );

				return this.events;
			}
		}
		#endregion // Events

		#endregion // Private/Protected vars/properties/methods		
	}
}
