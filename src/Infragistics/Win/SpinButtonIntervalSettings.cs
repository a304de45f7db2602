using System;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win
{
	#region SpinButtonIntervalSettings Class

	/// <summary>
	/// Settings that determine the auto-repeat timing of a spin button.
	/// </summary>
    
    /// <remarks>
    /// 	<para class="body">
    /// <see cref="SpinButtonIntervalSettings"/> represent a collection of attributes that determine 
    /// how quickly the button auto-repeats itself.
    /// </para></remarks>
    [TypeConverter(typeof(ExpandableObjectConverter))]
	public class SpinButtonIntervalSettings : Infragistics.Shared.SubObjectBase
	{
		#region Member Declarations

        /// <summary>
        /// These defaults are what ShouldSerialize* compares against and what Reset* restores.
        /// Changing one changes which stored settings are treated as different from the default.
        /// </summary>
        internal const int DEFAULT_initialDelay = 750;
        /// <summary>
        /// With the defaults, the first repeat comes 750 ms after the press, and the next repeats
        /// follow every 150 ms.
        /// </summary>
        internal const int DEFAULT_interval = 150;
        internal const bool DEFAULT_accelerationEnabled = false;
        /// <summary>
        /// With the defaults, acceleration is off, so the threshold of 5 and the accelerated
        /// interval of 1 ms have no effect until AccelerationEnabled is set to true.
        /// </summary>
        internal const int DEFAULT_accelerationThreshold = 5;
        internal const int DEFAULT_acceleratedInterval = 1;

        /// <summary>
        /// The fields start at the defaults, so a new instance reports nothing to serialize except
        /// whatever the base class adds.
        /// </summary>
        private int initialDelay = SpinButtonIntervalSettings.DEFAULT_initialDelay;
        private int interval = SpinButtonIntervalSettings.DEFAULT_interval;
        private bool accelerationEnabled = SpinButtonIntervalSettings.DEFAULT_accelerationEnabled;
        private int accelerationThreshold = SpinButtonIntervalSettings.DEFAULT_accelerationThreshold;
        private int acceleratedInterval = SpinButtonIntervalSettings.DEFAULT_acceleratedInterval;

        #endregion // Member Declarations

        #region Properties

        /// <summary>
        /// Returns or sets the number of milliseconds (mSec) before the spin button begins auto repeating.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>InitialDelay</b> indicates the data of milliseconds to wait before 
        /// the spin button begins spinning. 
        /// </para>
        /// <para class="note"><b>Note: </b>At a minimum, when the spin button is held down, it will perform some spin action, so in those cases
        /// when the <b>InitialDelay</b> is set to 0, you will still get one spin action. Think of that one spin action as 0 mSec auto repeating.</para>
        /// </remarks>
        /// <seealso cref="SpinButtonIntervalSettings.Interval"/>
		[LocalizedDescription("LD_SpinButtonIntervalSettings_P_InitialDelay")]
		[LocalizedCategory("LC_Behavior")]
		public int InitialDelay 
		{
			get
            {
				return this.initialDelay;
            }
			set
			{
				// Returning early on an unchanged value means no notification fires for it. It
				// also means the range check is skipped, which is harmless because the stored
				// value has already passed that check.
				if (this.initialDelay == value)
					return;

				// Zero is a legal initial delay; the documentation says it still yields one spin
				// action. Negative values throw before the field changes, so the stored value is
				// never negative.
				if ( value < 0 )
					throw new System.ArgumentOutOfRangeException( "InitialDelay", Shared.SR.GetString("LE_ArgumentOutOfRangeException_SpinButtonIntervalSettings_InitialDelay") );

				this.initialDelay = value;

				// The notification is sent only after the field is updated, so listeners that read
				// InitialDelay see the new value.
				this.NotifyPropChange( SpinButtonIntervalSettingsPropertyIds.InitialDelay );
			}
		}

		/// <summary>
		/// Returns False if the <see cref="InitialDelay"/> property setting is the same as it's default value.
		/// </summary>
		/// <returns>Returns False if the <see cref="InitialDelay"/> property setting is the same as it's default value.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeInitialDelay() { return SpinButtonIntervalSettings.DEFAULT_initialDelay != this.initialDelay; }

		/// <summary>
		/// Resets the <see cref="InitialDelay"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetInitialDelay() { this.InitialDelay = SpinButtonIntervalSettings.DEFAULT_initialDelay; }

		/// <summary>
		/// Returns or sets the period, in milliseconds between auto-repeat.
		/// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>Interval</b> indicates the amount of time 
        /// in milliseconds between automatic 
        /// spins when the spin button is held down. The <b>Interval</b> may be set to <b>-1</b> which disables 
        /// auto-repeat.
        /// </para>
        /// </remarks>
        /// <seealso cref="SpinButtonIntervalSettings.InitialDelay"/>
		[LocalizedDescription("LD_SpinButtonIntervalSettings_P_Interval")]
		[LocalizedCategory("LC_Behavior")]
		public int Interval 
		{
			get
            {
				return this.interval;
            }
			set
			{
				// An unchanged value returns here, so assigning the same number again raises no
				// notification.
				if (this.interval == value)
					return;

				// Minus one is the lowest value allowed because the documentation gives it the
				// meaning of turning auto-repeat off. Zero is accepted as well, and anything below
				// minus one throws.
				if ( value < -1 )
					throw new System.ArgumentOutOfRangeException( "Interval", Shared.SR.GetString("LE_ArgumentOutOfRangeException_SpinButtonIntervalSettings_Interval") );

				this.interval = value;

				// The field is written first, so listeners read the new Interval when they are
				// notified.
				this.NotifyPropChange( SpinButtonIntervalSettingsPropertyIds.Interval );
			}
		}

		/// <summary>
		/// Returns False if the <see cref="Interval"/> property setting is the same as it's default value.
		/// </summary>
		/// <returns>Returns False if the <see cref="Interval"/> property setting is the same as it's default value.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeInterval() { return SpinButtonIntervalSettings.DEFAULT_interval != this.interval; }

		/// <summary>
		/// Resets the <see cref="Interval"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetInterval() { this.Interval = SpinButtonIntervalSettings.DEFAULT_interval; }

		/// <summary>
		/// Returns or sets a value indicating whether the spin button should use Accelerated Spinning when held down. Accelerated Spinning causes the Spin button to spin more onHold after a specific time.
		/// </summary>
		[LocalizedDescription("LD_SpinButtonIntervalSettings_P_AccelerationEnabled")]
		[LocalizedCategory("LC_Behavior")]
		public bool AccelerationEnabled 
		{
			get
            {
				return this.accelerationEnabled;
            }
			set
			{
				// This setter has no range to check, so only the equality test guards the
				// notification.
				if (this.accelerationEnabled == value)
					return;

				this.accelerationEnabled = value;

				this.NotifyPropChange( SpinButtonIntervalSettingsPropertyIds.AccelerationEnabled );
			}
		}

		/// <summary>
		/// Returns False if the <see cref="AccelerationEnabled"/> property setting is the same as it's default value.
		/// </summary>
		/// <returns>Returns False if the <see cref="AccelerationEnabled"/> property setting is the same as it's default value.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAccelerationEnabled() { return SpinButtonIntervalSettings.DEFAULT_accelerationEnabled != this.accelerationEnabled; }

		/// <summary>
		/// Resets the <see cref="AccelerationEnabled"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAccelerationEnabled() { this.AccelerationEnabled = SpinButtonIntervalSettings.DEFAULT_accelerationEnabled; }

		/// <summary>
		/// Returns or sets the number of times that the spin button auto-repeats itself before it shifts to the <see cref="AcceleratedInterval"/> .
		/// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>AccelerationThreshold</b> Indicates the number of repeats that occur before acceleration takes place. This property is ignored 
        /// if the<b>AccelerationEnabled</b> is set 0<span class="code">false</span>, otherwise once the <b>AccelerationThreshold</b> is reached
        /// the acceleration will begin on the next auto repeat at 
        /// the speed indicated by the <b>AcceleratedInterval</b> setting.
        /// </para>
        /// <para class="note"><b>Note: </b>Each time the spin button spins the auto-repeat starts again. For instance if 
        /// the <b>AccelerationThreshold</b> was set to 5 and the <b>AccelerationEnabled</b> was set to true then when the user
        /// held down the spin button, on the first four auto-repeats the normal constant rate will occur (<b>Interval</b>), however on
        /// the fifth repeat the <b>AcceleratedInterval</b> will factor in causing the spin action to speed up. Further, when the user 
        /// released the mouse, the next time they hold down the spin button a new count will start, so the spin button will (at minimum)
        /// first at the normal rate, the at some auto-repeat the <b>AcceleratedInterval</b> will be employed.
        /// </para>
        /// </remarks>
        /// <seealso cref="AccelerationEnabled"/>
        /// <seealso cref="AcceleratedInterval"/>
		[LocalizedDescription("LD_SpinButtonIntervalSettings_P_AccelerationThreshold")]
		[LocalizedCategory("LC_Behavior")]
		public int AccelerationThreshold 
		{
			get
            {
				return this.accelerationThreshold;
            }
			set
			{
				// An unchanged value returns here without raising a notification.
				if (this.accelerationThreshold == value)
					return;

				// Zero is accepted as a threshold, and only negative numbers throw. The setter
				// does not look at AccelerationEnabled, so a threshold can be stored even while
				// acceleration is off.
				if ( value < 0 )
					throw new System.ArgumentOutOfRangeException( "AccelerationThreshold", Shared.SR.GetString("LE_ArgumentOutOfRangeException_SpinButtonIntervalSettings_AccelerationThreshold") );

				this.accelerationThreshold = value;

				// The field is written before the notification, so listeners see the new
				// threshold.
				this.NotifyPropChange( SpinButtonIntervalSettingsPropertyIds.AccelerationThreshold );
			}
		}

		/// <summary>
		/// Returns False if the <see cref="AccelerationThreshold"/> property setting is the same as it's default value.
		/// </summary>
		/// <returns>Returns False if the <see cref="AccelerationThreshold"/> property setting is the same as it's default value.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAccelerationThreshold() { return SpinButtonIntervalSettings.DEFAULT_accelerationThreshold != this.accelerationThreshold; }

		/// <summary>
		/// Resets the <see cref="AccelerationThreshold"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAccelerationThreshold() { this.AccelerationThreshold = SpinButtonIntervalSettings.DEFAULT_accelerationThreshold; }

		/// <summary>
		/// Returns or sets the period, in milliseconds when the spinner has switched into accelerated mode. Once a spinner switches into accelerated mode it stays accelerated until the mouse is released.
		/// </summary>
        /// <remarks>
        /// <para class="body">
        /// When the spin button reaches the <see cref="AccelerationThreshold"/> in auto-repeating, the <b>AcceleratedInterval</b> will
        /// be used instead of the constant setting of the regular <b>Interval</b>. This allows for a higher rate of data to be managed by the spinner.
        /// </para>
        /// </remarks>
        /// <seealso cref="AccelerationEnabled"/>
        /// <seealso cref="AccelerationThreshold"/>
		[LocalizedDescription("LD_SpinButtonIntervalSettings_P_AcceleratedInterval")]
		[LocalizedCategory("LC_Behavior")]
		public int AcceleratedInterval 
		{
			get
            {
				return this.acceleratedInterval;
            }
			set
			{
				// An unchanged value returns here without raising a notification.
				if (this.acceleratedInterval == value)
					return;

				// The accelerated interval must be at least one millisecond. That makes the
				// default of 1 the smallest legal value, and zero or a negative number throws.
				if ( value < 1 )
					throw new System.ArgumentOutOfRangeException( "AcceleratedInterval", Shared.SR.GetString("LE_ArgumentOutOfRangeException_SpinButtonIntervalSettings_AcceleratedInterval") );

				this.acceleratedInterval = value;

				// The field is written before the notification, so listeners see the new
				// accelerated interval.
				this.NotifyPropChange( SpinButtonIntervalSettingsPropertyIds.AcceleratedInterval );
			}
		}

		/// <summary>
		/// Returns False if the <see cref="AcceleratedInterval"/> property setting is the same as it's default value.
		/// </summary>
		/// <returns>Returns False if the <see cref="AcceleratedInterval"/> property setting is the same as it's default value.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAcceleratedInterval() { return SpinButtonIntervalSettings.DEFAULT_acceleratedInterval != this.acceleratedInterval; }

		/// <summary>
		/// Resets the <see cref="AcceleratedInterval"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAcceleratedInterval() { this.AcceleratedInterval = SpinButtonIntervalSettings.DEFAULT_acceleratedInterval; }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Copies the properties from an existing instance of this object
        /// </summary>
        /// <param name="spinButtonIntervalSettings">Settings to initialize from.</param>
        public void InitializeFrom(SpinButtonIntervalSettings spinButtonIntervalSettings)
        {
            // Properties are assigned one at a time through the setters, so each changed value is
            // range-checked again and raises its own change notification. A null source throws
            // before anything is copied, but a later failure leaves the earlier properties already
            // overwritten.
            this.InitialDelay = spinButtonIntervalSettings.InitialDelay;
            this.Interval = spinButtonIntervalSettings.Interval;
            this.AccelerationEnabled = spinButtonIntervalSettings.AccelerationEnabled;
            this.AccelerationThreshold = spinButtonIntervalSettings.AccelerationThreshold;
            this.AcceleratedInterval = spinButtonIntervalSettings.AcceleratedInterval;
        }

        /// <summary>
        /// Returns true if any of the properties classified as persistable have values that
        /// are different from their default values.
        /// </summary>
        /// <returns>Returns true if any persistable properties on this instance are different than their default values.</returns>
        public virtual bool ShouldSerialize()
        {
            // A true result from any property, including Tag from the base class, makes the whole
            // object worth persisting. Because || short-circuits, the checks stop at the first
            // differing property.
            return  this.ShouldSerializeAcceleratedInterval() ||
                this.ShouldSerializeAccelerationEnabled() ||
                    this.ShouldSerializeAccelerationThreshold() ||
                    this.ShouldSerializeInitialDelay() ||
                    this.ShouldSerializeInterval() ||
                    this.ShouldSerializeTag();
        }

        /// <summary>
        /// Resets properties to their default values.
        /// </summary>
        public virtual void Reset()
        {
            // Each reset goes through the public setter, so only properties that actually differ
            // from their defaults raise a change notification. The defaults all pass their own
            // range checks, so none of these calls can throw.
            this.ResetAcceleratedInterval();
            this.ResetAccelerationEnabled();
            this.ResetAccelerationThreshold();
            this.ResetInitialDelay();
            this.ResetInterval();
            this.ResetTag();
        }

        #endregion // Methods
    }

	#endregion // SpinButtonIntervalSettings Class
}
