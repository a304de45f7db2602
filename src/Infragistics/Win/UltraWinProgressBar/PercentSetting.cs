using System;
using System.Drawing.Design;
using System.Runtime.Serialization.Formatters;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Security.Permissions;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Represents class that holds information about a percent settable on the ultra progress bar.
	/// </summary>
	[TypeConverter(typeof(PercentSetting.PercentSettingTypeConverter))]
	public class PercentSetting : SubObjectBase, IComparable
	{
		#region Private Members

		decimal percent;
		AppearanceHolder appearanceHolder;
		AppearanceHolder fillAppearanceHolder;
		AppearancesCollection appearances;

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="PercentSetting"/>
		/// </summary>
		/// <param name="percent">Percentage value</param>
		public PercentSetting( decimal percent )
		{
			// The parameterless constructor leaves the percent at 0.
			this.percent 		= percent;
		}

		/// <summary>
		/// Initializes a new <see cref="PercentSetting"/>
		/// </summary>
		public PercentSetting( )
		{	
		}		
		
		#endregion // Constructors			

		#region Public Interface

		#region Percent
		/// <summary>
		/// Gets/sets the percentage value of the tick.
		/// </summary>
		[LocalizedDescription("LD_PercentSetting_P_Percent")]
		[LocalizedCategory("LC_Behavior")]
		public decimal Percent
		{
			get
			{
				return this.percent;
			}
			set
			{
				// Setting the same value again raises no change notification.
				if ( this.percent == value )
					return;

				this.percent = value;
				this.NotifyPropChange( ProgressBarPropertyIds.Percent );
			}
		}

		#endregion // Percent	
	
		#region Appearance
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraProgressBar_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get
			{
				if ( this.appearanceHolder == null )
				{
					this.appearanceHolder = new AppearanceHolder( );
					this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				// The collection is reassigned on every read so that a holder created before
				// Appearances was set still uses the current collection. Reading this property
				// always creates a holder.
				this.appearanceHolder.Collection = this.appearances;

				return this.appearanceHolder.Appearance;
			}
			set
			{
				// The assignment goes ahead when the holder is missing or empty, even if the value
				// looks equal. It is skipped, with no notification, only when the holder already
				// holds this same appearance.
				if ( this.appearanceHolder == null ||
					!this.appearanceHolder.HasAppearance || 
					value != this.appearanceHolder.Appearance )
				{
					if ( this.appearanceHolder == null )
					{
						this.appearanceHolder = new AppearanceHolder( );
						this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}
					

					// The collection must be set before the appearance, so a value from the shared
					// collection is resolved against the current one.
					this.appearanceHolder.Collection = this.appearances;
					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange( ProgressBarPropertyIds.Appearance );
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasAppearance
		{
			get
			{
				// This never creates a holder, so checking it does not allocate, unlike reading
				// Appearance.
				return null != this.appearanceHolder && this.appearanceHolder.HasAppearance;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAppearance()
		{
			// Saved only when an appearance is set and the holder itself reports something worth
			// writing.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			// A reset is reported only when there was an appearance to clear.
			if ( this.HasAppearance )		
			{
				this.appearanceHolder.Reset( );
				this.NotifyPropChange( ProgressBarPropertyIds.Appearance );
			}
		}
		#endregion // Appearance	
	
		#region FillAppearance

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraProgressBar_P_FillAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase FillAppearance
		{
			get
			{
				if ( this.fillAppearanceHolder == null )
				{
					this.fillAppearanceHolder = new AppearanceHolder( );
					this.fillAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler);
				}

				this.fillAppearanceHolder.Collection = this.appearances;

				return this.fillAppearanceHolder.Appearance;
			}
			set
			{
				if ( this.fillAppearanceHolder == null ||
					!this.fillAppearanceHolder.HasAppearance || 
					value != this.fillAppearanceHolder.Appearance )
				{
					if ( this.fillAppearanceHolder == null )
					{
						this.fillAppearanceHolder = new AppearanceHolder( );
						this.fillAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler);
					}
					

					this.fillAppearanceHolder.Collection = this.appearances;
					this.fillAppearanceHolder.Appearance = value;

					this.NotifyPropChange( ProgressBarPropertyIds.FillAppearance );
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasFillAppearance
		{
			get
			{
				return null != this.fillAppearanceHolder && this.fillAppearanceHolder.HasAppearance;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeFillAppearance()
		{
			return this.HasFillAppearance && this.fillAppearanceHolder.ShouldSerialize();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetFillAppearance()
		{
			if ( this.HasFillAppearance )		 
			{
				this.fillAppearanceHolder.Reset( );
				this.NotifyPropChange( ProgressBarPropertyIds.FillAppearance );
			}
		}
		#endregion // FillAppearance	
	
		#region Appearances

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public AppearancesCollection Appearances
		{
			get
			{
				return this.appearances;
			}
			set
			{
				// Holders that already exist are moved to the new collection here. Holders created
				// later pick it up in the Appearance and FillAppearance accessors.
				this.appearances = value;
				if ( null != this.appearanceHolder )
					this.appearanceHolder.Collection = value;
				if ( null != this.fillAppearanceHolder )
					this.fillAppearanceHolder.Collection = value;
			}
		}
		#endregion // Appearances	
	
		#region IComparable Members

		public virtual int CompareTo( object obj )
		{
			PercentSetting compareTo = obj as PercentSetting;
			// A null or non-PercentSetting argument makes this instance sort after it.
			if( null == compareTo )
				return 1;
			
			// Marks with equal percentages compare as 0, so duplicates are not told apart here.
			return this.Percent.CompareTo( compareTo.Percent );
		}

		#endregion IComparable Members

		#region PercentSettingTypeConverter Class

		/// <summary>
		/// Class which performs type conversion of ultra progress bar objects.
		/// </summary>
		public sealed class PercentSettingTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Returns a value indicating whether this converter can convert an object to the given destination type using the context.  (Inherited from <see cref="T:System.ComponentModel.TypeConverter"/>)
			/// </summary>
			/// <param name="context"></param>
			/// <param name="destinationType"></param>
			/// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// Conversion to an instance descriptor is always supported.
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
					return true;

				// Call the base class.
				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts the given value object to the specified destination type using the specified context and arguments.
			/// </summary>
			/// <param name="context">A formatter context. This object can be used to get additional information about the environment this converter is being called from.  This may be null, so you should always check. Also, properties on the context object may also return null.</param>
			/// <param name="culture">The System.Globalization.CultureInfo to use as the current culture.</param>
			/// <param name="value">The object to convert.</param>
			/// <param name="destinationType">The System.Type to convert the value to.</param>
			/// <returns>An incomplete instance descriptor for the parameterless constructor when converting a <see cref="PercentSetting"/> to an instance descriptor; otherwise, the base conversion.</returns>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == null)
					throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_173"));

				// Convert to an incomplete instance descriptor built on the parameterless constructor
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is PercentSetting)
				{
					// The designer gets an incomplete descriptor built on the parameterless
					// constructor, so it writes only a plain construction and then sets Percent,
					// Appearance and FillAppearance as separate properties. The percent is never
					// passed to the constructor in generated code.
					ConstructorInfo ci = typeof(PercentSetting).GetConstructor(new Type[] { });

					if (ci != null)
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new Object[] { }, false);
				}

				// Call the base class
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		#endregion // PercentSettingTypeConverter Class	
    
		#endregion // Public Interface

		#region Protected Interface
		#region OnSubObjectPropChanged

		/// <summary>
		/// Notification that a sub object has had a property change
		/// </summary>
		/// <param name="propChange">Change information</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// A change from the root appearance of either holder is forwarded under the matching
			// property id, keeping the original change as the inner cause. Appearance is tested
			// first, so if both holders share one root appearance, only Appearance is reported.
			// Changes from any other source are dropped.
			if ( this.HasAppearance && propChange.Source == this.appearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( ProgressBarPropertyIds.Appearance, propChange );
				return;
			}
			
			if ( this.HasFillAppearance && propChange.Source == this.fillAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( ProgressBarPropertyIds.FillAppearance, propChange );
				return;
			}
		}

		#endregion // OnSubObjectPropChanged	
    
		#endregion // Protected Interface

		#region Base Class Overrides

		/// <summary>
		/// Returns a string representation for this object.
		/// </summary>
		/// <returns>Returns a string representation for this object.</returns>
		public override string ToString()
		{
			// Formatted with the current culture, so a percent of 25.5 gives "PercentSetting
			// [Percent = 25.5]" under a culture using a period separator.
			return string.Format( "PercentSetting [Percent = {0}]", Percent );
		}
		#endregion

	}
}
