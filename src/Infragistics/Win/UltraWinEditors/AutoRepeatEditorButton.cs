#region Using directives

using System;
using System.ComponentModel;
using Infragistics.Shared;
using System.Diagnostics.CodeAnalysis;


#endregion // Using directives

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// Specialized <see cref="EditorButton"/> which supports auto repeat behavior such as when the button is clicked-and-held. 
    /// </summary>
    /// <seealso cref="InitialDelay"/>
    /// <seealso cref="Interval"/>
    /// <seealso cref="AccelerationEnabled"/>
    /// <seealso cref="AccelerationThreshold"/>
    /// <seealso cref="AcceleratedInterval"/>
    /// <seealso cref="ISpinButtonSettings"/>
    /// <seealso cref="EditorButton"/>
    /// <seealso cref="EditorButtonsCollection"/>
    public class AutoRepeatEditorButton : EditorButton
    {
		#region Constants


		/// <summary>
		/// Milliseconds before the first repeat; must match the DefaultValue attribute so the
		/// designer skips serializing it when unchanged.
		/// </summary>
		private const int InitialDelayDefault = 250;
		/// <summary>
		/// Milliseconds between repeats when not accelerated.
		/// </summary>
		private const int IntervalDefault = 100;

        #endregion //Constants

        #region Member Variables

		private bool accelerationEnabled;
		private int initialDelay = AutoRepeatEditorButton.InitialDelayDefault;
		private int interval = AutoRepeatEditorButton.IntervalDefault;
		/// <summary>
		/// Repeats before acceleration starts; 0 is allowed.
		/// </summary>
		private int accelerationThreshold = 5;
		/// <summary>
		/// Interval once accelerated; must stay at least 1.
		/// </summary>
		private int acceleratedInterval = 1;

		#endregion // Member Variables

		#region Constructors
		
        
		/// <summary>
		/// Creates an instance of the <see cref="AutoRepeatEditorButton"/>.
		/// </summary>
		public AutoRepeatEditorButton()
		{
		}

		/// <summary>
		/// Creates an instance of the <see cref="AutoRepeatEditorButton"/> class associated with the specified key.
		/// </summary>
		/// <param name="key">An arbitrary string which identifies this <see cref="AutoRepeatEditorButton"/>.</param>
		public AutoRepeatEditorButton( string key ) : base( key )
		{
		}
		#endregion Constructors

		#region Public Properties

		#region ISpinButtonSettings Members

        /// <summary>
        /// Returns or sets the amount of time (in milliseconds) that must pass before an AutoSpinButton is repeated.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <i>value</i> is less than zero.
        /// </exception>
        /// <seealso cref="AccelerationEnabled"/>
        /// <seealso cref="AccelerationThreshold"/>
        [DefaultValue(AutoRepeatEditorButton.InitialDelayDefault)]
		[LocalizedDescription("LD_AutoRepeatEditorButton_P_InitialDelay")]
		[LocalizedCategory("LC_Behavior")]
		public int InitialDelay
		{
			get
			{
				return this.initialDelay;
			}

			set
			{
				// An unchanged value returns early, so no property change is raised and the range
				// check is skipped for it.
				if ( this.initialDelay == value )
					return;

				// Zero is allowed and means repeating starts at once.
				if ( value < 0 )
				{
					throw new ArgumentOutOfRangeException( "InitialDelay", SR.GetString( "LE_ArgumentOutOfRangeException_SpinButtonIntervalSettings_InitialDelay" ) );
				}

                this.initialDelay = value;

                this.NotifyPropChange( EditorButtonPropertyId.InitialDelay );
            }

		}

        /// <summary>
        /// Returns or sets the amount of time (in milliseconds) between repeats while the button is held down.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <i>value</i> is less than -1.
        /// </exception>
        /// <seealso cref="AccelerationEnabled"/>
        /// <seealso cref="AccelerationThreshold"/>
        [DefaultValue(AutoRepeatEditorButton.IntervalDefault)]
		[LocalizedDescription("LD_AutoRepeatEditorButton_P_Interval")]
		[LocalizedCategory("LC_Behavior")]
		public int Interval
		{
			get
			{
				return this.interval;
			}

			set
			{
				if ( this.interval == value )
					return;

				// Unlike InitialDelay, -1 is accepted here.
				if ( value < -1)
				{
					throw new ArgumentOutOfRangeException( "Interval", SR.GetString( "LE_ArgumentOutOfRangeException_SpinButtonIntervalSettings_Interval" ) );
				}

				this.interval = value;

                this.NotifyPropChange( EditorButtonPropertyId.Interval );
            }
		}
		#endregion // ISpinButtonSettings Members

		/// <summary>
		/// Returns string identifying the context of usage for functional coloring/look (i.e. "AutoRepeatEditorButton").
		/// </summary>
		protected internal override string UIRoleName
		{
			get
			{ 
				// Role name used to look up the appearance for this button type.
				return "AutoRepeatEditorButton"; 
			}
		}

        #region AccelerationEnabled

        /// <summary>
        /// Returns or sets whether the <see cref="UltraMaskedEdit"/> or <see cref="UltraComboEditorBase"/> control will progressively spin faster as the spin button is held down.
        /// </summary>
        /// <seealso cref="AcceleratedInterval"/>
        /// <seealso cref="AccelerationThreshold"/>
        [DefaultValue(false)]
        [ LocalizedCategory("LC_Behavior")]
        [ LocalizedDescription("LD_AutoRepeatEditorButton_P_AccelerationEnabled")]
		public bool AccelerationEnabled 
		{
			get
			{ 
				return this.accelerationEnabled;
			}
			set
			{ 
				if ( this.accelerationEnabled != value )
				{
					this.accelerationEnabled = value;

                    this.NotifyPropChange( EditorButtonPropertyId.AccelerationEnabled );
                }
			}
		}

		#endregion //AccelerationEnabled

        #region AccelerationThreshold

        /// <summary>
        /// Returns or sets how many automatic repeats the <see cref="AutoRepeatEditorButton"/> must go through before the acceleration of the repeats starts.
        /// </summary>
        /// <remarks>
        /// <p class="note"><b>Note:</b> This functionality is only relevant to <see cref="AutoRepeatEditorButton"/>s which have an <see cref="EmbeddableEditorBase"/> owner which supports <b>AccelerationThreshold</b> functionality.
        /// </p>
        /// </remarks>
        /// <seealso cref="AcceleratedInterval"/>
        /// <seealso cref="AccelerationEnabled"/>
        /// <seealso cref="AutoRepeatEditorButton.InitialDelay"/>
        /// <seealso cref="AutoRepeatEditorButton.Interval"/>
        [DefaultValue(5)]
		[LocalizedDescription("LD_AutoRepeatEditorButton_P_AccelerationThreshold")]	
		[LocalizedCategory("LC_Behavior")]
		public int AccelerationThreshold 
		{
			get
			{ 
				return this.accelerationThreshold;
			}
			set
			{ 
				if ( this.accelerationThreshold != value )
				{
					// Zero is accepted, so acceleration can begin on the first repeat.
					if ( value < 0 )
						throw new ArgumentOutOfRangeException( "AccelerationThreshold", SR.GetString( "LE_ArgumentOutOfRangeException_SpinButtonIntervalSettings_AccelerationThreshold" ) );

					this.accelerationThreshold = value;
					
					this.NotifyPropChange( EditorButtonPropertyId.AccelerationThreshold );
            }
			}
		}

		#endregion //AccelerationThreshold		

        #region AcceleratedInterval

        /// <summary>
        /// Returns or sets the interval used when the spin button is being automatically repeated after the <see cref="AutoRepeatEditorButton.AccelerationThreshold"/> has been reached.
        /// </summary>
        /// 
        /// <remarks>
        /// <p class="note"><b>Note:</b> This functionality is only relevant to <see cref="AutoRepeatEditorButton"/>s which have an <see cref="EmbeddableEditorBase"/> owner which supports <b>AcceleratedInterval</b> functionality.
        /// </p>
        /// </remarks>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <i>value</i> is less than one.
        /// </exception>
        /// <seealso cref="AccelerationEnabled"/>
        /// <seealso cref="AccelerationThreshold"/>
        [DefaultValue(1)]
		[LocalizedDescription("LD_AutoRepeatEditorButton_P_AcceleratedInterval")]
		[LocalizedCategory("LC_Behavior")]
		public int AcceleratedInterval 
		{
			get
			{ 
				return this.acceleratedInterval;
			}
			set
			{ 
				if ( this.acceleratedInterval != value )
				{
					// Values below 1 are rejected.
					if ( value < 1 )
						throw new ArgumentOutOfRangeException( "AcceleratedInterval", SR.GetString( "LE_ArgumentOutOfRangeException_SpinButtonIntervalSettings_AcceleratedInterval" ) );

					this.acceleratedInterval = value;

                    this.NotifyPropChange( EditorButtonPropertyId.AcceleratedInterval );
                }
			}
		}

		#endregion 
		
		#endregion //Public Properties

		#region Methods
		
		#region Clone
		
		/// <summary>
		/// Returns a clone of this <see cref="AutoRepeatEditorButton"/> instance.
		/// </summary>
		/// <returns>Returns a cloned instance.</returns>
		public override object Clone()
		{
			AutoRepeatEditorButton clone = new AutoRepeatEditorButton();

			// InitializeFrom copies the base button properties before the auto-repeat fields.
			clone.InitializeFrom( this );
			return clone;
		}

		#endregion //Clone
		
		#region InitializeFrom

		/// <summary>
		/// Copies the properties of the provided source button instance.
		/// </summary>
		/// <param name="button">The source button instance to copy.</param>
		protected internal override void InitializeFrom( EditorButtonBase button )
		{
			base.InitializeFrom( button );

			AutoRepeatEditorButton source = button as AutoRepeatEditorButton;

			// A source of another button type copies only the base properties and leaves these
			// fields at their current values.
			if ( null == source )
				return;

			// Fields are copied directly, bypassing the setters, so no range checks or property
			// change notifications occur.
			this.interval				= source.interval;
			this.initialDelay			= source.initialDelay;
			this.accelerationEnabled	= source.accelerationEnabled;
			this.accelerationThreshold	= source.accelerationThreshold;
			this.acceleratedInterval	= source.acceleratedInterval;
		}
		#endregion //InitializeFrom

		#region CreateInstanceDescriptor

		/// <summary>
		/// Creates the instance descriptor used to serialize this button in code.
		/// </summary>
		/// <param name="context">The type descriptor context.</param>
		/// <returns>An instance descriptor for the matching constructor.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		protected override System.ComponentModel.Design.Serialization.InstanceDescriptor CreateInstanceDescriptor(System.ComponentModel.ITypeDescriptorContext context)
        {
            Type type = typeof(AutoRepeatEditorButton);
            // With a non-empty Key, designer code uses the string constructor so the key is kept;
            // otherwise the parameterless one.
            if (null != this.Key && this.Key.Length > 0)
            {
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
                    type.GetConstructor(new System.Type[] { typeof(string) }),
                    new object[1] { this.Key },
                    false);
            }
            return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
                 type.GetConstructor(new System.Type[0]),
                 new object[0],
                 false);
		}
		#endregion //CreateInstanceDescriptor

		#region CreateUIElement
		/// <summary>
		/// Creates a new instance of the <see cref="EditorButtonUIElement"/>.
		/// </summary>
		/// <param name="previousElement">The element used previously, if any.</param>
		/// <param name="parentElement">The parent element.</param>
		/// <returns>A <see cref="UIElement"/> containing an editor.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		protected internal override UIElement CreateUIElement( UIElement previousElement, UIElement parentElement )
		{
			UIElement element = base.CreateUIElement( previousElement, parentElement );
			
			// Auto-repeat settings apply only when the base returns an EditorButtonUIElement; any
			// other element is returned unchanged.
			EditorButtonUIElement buttonElement = element as EditorButtonUIElement;

			if (null != buttonElement)
			{
				// The element is set up from the properties each time it is created, so property
				// changes reach it on the next creation.
				buttonElement.InitialAutoRepeatDelay = this.InitialDelay;
				buttonElement.AutoRepeatDelay        = this.Interval;
				// Enables the element's repeat on hold, driven by the two delays above.
				buttonElement.AutoScrollEnabled      = true;

				buttonElement.InitializeAccelerationSettings( this.AccelerationEnabled, this.AccelerationThreshold, this.AcceleratedInterval );
			}

			return element;
		}
		#endregion //CreateUIElement
		
		#endregion //Methods
    }
}
