using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.Layout
{
	#region GridBagConstraint Class
	
	/// <summary>
	/// Specifies constraints on the layout of an item within a grid-bag layout panel.
	/// </summary>
	[ TypeConverter(typeof(GridBagConstraint.GridBagConstraintConverter))]	
	public class GridBagConstraint : SubObjectBase, 
		IGridBagConstraint, 
		ICloneable
	{
		#region Private Vars

		private AnchorType	anchor;
		private FillType	fill;
		private int			originX;
		private int			originY;
		private int			spanX;
		private int			spanY;
		private float	    weightX;
		private float	    weightY;
		private Insets		insets;

		#endregion //Private Vars	
	
		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="GridBagConstraint"/>.
		/// </summary>
		public GridBagConstraint()
			: this(-1, -1, 1, 1, 0, 0, 
				AnchorType.Center, FillType.None, null){}

		/// <summary>
		/// Initializes a new <see cref="GridBagConstraint"/>.
		/// </summary>
		/// <param name="originX">Logical column that the left edge of the element being laid out 
		/// is positioned at.</param>
		/// <param name="originY">Logical row that the top edge of the element being laid out 
		/// is positioned at.</param>
		/// <param name="spanX">Number of logical columns each of whose corresponding cell will
		/// get expanded by an approriated amount, when redistributing available space.</param>
		/// <param name="spanY">Number of logical rows each of whose corresponding cell will
		/// get expanded by an approriated amount, when redistributing available space.</param>
		public GridBagConstraint(int originX, int originY, int spanX, int spanY)
			: this(originX, originY, spanX, spanY, 0, 0, 
			AnchorType.Center, FillType.None, null) {}

		/// <summary>
		/// Initializes a new <see cref="GridBagConstraint"/>.
		/// </summary>
		/// <param name="originX">Logical column that the left edge of the element being laid out 
		/// is positioned at.</param>
		/// <param name="originY">Logical row that the top edge of the element being laid out 
		/// is positioned at.</param>
		/// <param name="spanX">Number of logical columns each of whose corresponding cell will
		/// get expanded by an approriated amount, when redistributing available space.</param>
		/// <param name="spanY">Number of logical rows each of whose corresponding cell will
		/// get expanded by an approriated amount, when redistributing available space.</param>
		/// <param name="weightX">Relative value used in expanding grid cells, that occur
		/// horizontally.</param>
		/// <param name="weightY">Relative value used in expanding grid cells, that occur
		/// vertically.</param>
		/// <param name="anchor">One of the <see cref="AnchorType"/>enumerations</param>
		/// <param name="fill">One of the <see cref="FillType"/> enumerations</param>
		/// <param name="insets">Optional space to be placed between elements laid out.</param>
		public GridBagConstraint(int originX, int originY, int spanX, int spanY, 
			float weightX, float weightY, AnchorType anchor, FillType fill,
			Insets insets)
		{
			this.originX = originX;
			this.originY = originY;
			this.spanX = spanX;
			this.spanY = spanY;
			this.weightX = weightX;
			this.weightY = weightY;
			this.anchor = anchor;
			this.fill = fill;
			// The insets are cloned so that later edits to the caller's object do not change this
			// constraint. The clone is hooked to the change handler, so edits to it are reported
			// as an Insets change on this constraint.
			this.insets = insets != null ? (Insets)insets.Clone() : null;
			if (this.insets != null)
				this.insets.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
		}

		#endregion //Constructor	

		#region Properties

		#region Public Properties

		#region Anchor

		/// <summary>
		/// Gets or sets a value indicating whether and where the component fits within the allotted space.
		/// </summary>
		[LocalizedDescription("LD_GridBagConstraint_P_Anchor")]
		public AnchorType Anchor
		{
			get
			{
				return this.anchor;
			}

			set
			{
				// Assigning the current value returns early, so no change notification is raised
				// and an undefined value equal to the current one is not checked.
				if (value == this.anchor)
					return;

				// Enum.IsDefined rejects values cast from integers that name no AnchorType member.
				if (!Enum.IsDefined(typeof(AnchorType), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("Anchor", (int)value, typeof(AnchorType));

				this.anchor = value;

				this.NotifyPropChange(LayoutPropertyIds.Anchor);
			}
		}

		#endregion //Anchor	
    
		#region Fill

		/// <summary>
		/// Gets or sets a value indicating whether and how the component should fill the available space.		
		/// </summary>

		/// <seealso cref="Anchor"/>
		[LocalizedDescription("LD_GridBagConstraint_P_Fill")]
		public FillType Fill
		{
			get
			{
				return this.fill;
			}

			set
			{
				// A repeated value raises no notification.
				if (this.fill == value)
					return;

				// Values cast from integers that name no FillType member are rejected.
				if (!Enum.IsDefined(typeof(FillType), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("Fill", (int)value, typeof(FillType));

				this.fill = value;

				this.NotifyPropChange(LayoutPropertyIds.Fill);
			}
		}

		#endregion //Fill

		#region Insets

		/// <summary>
		/// Gets the insets for the component.
		/// </summary>
		/// <seealso cref="Insets"/>
		[LocalizedDescription("LD_GridBagConstraint_P_Insets")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Insets	Insets
		{
			get 
			{
				if (null == this.insets)
				{
					// Insets are created on first read, so ShouldSerializeInsets and ResetInsets
					// can treat null as all zeros without allocating.
					this.insets = new Insets(0, 0, 0, 0);
					// Hooking the handler lets OnSubObjectPropChanged report edits to Left, Top,
					// Right or Bottom as an Insets change on this constraint.
					this.insets.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.insets;
			}
		}

		#endregion //Insets	

		#region OriginX

		/// <summary>
		/// Gets or sets the logical column that the left edge of the element being laid out 
		/// is positioned at.
		/// </summary>
		/// <seealso cref="OriginY"/>
		/// <seealso cref="SpanX"/>
		/// <seealso cref="SpanY"/>
		[LocalizedDescription("LD_GridBagConstraint_P_OriginX")]
		public int OriginX
		{
			get { return this.originX; }
			set
			{
				if (value == this.originX)
					return;

				// -1 is the one negative value allowed and is also the default, checked by
				// ShouldSerializeOriginX; any other negative throws.
				if (0 > value && -1 != value)
					throw new ArgumentOutOfRangeException("OriginX", value, 
						"OriginX must be a non-negative number or the predefined constant Relative.");

				this.originX = value;

				this.NotifyPropChange(LayoutPropertyIds.OriginX);
			}
		}

		#endregion //OriginX	

		#region OriginY

		/// <summary>
		/// Gets or sets the logical row that the top edge of the element being laid out 
		/// is positioned at.
		/// </summary>
		/// <seealso cref="OriginX"/>
		/// <seealso cref="SpanX"/>
		/// <seealso cref="SpanY"/>
		[LocalizedDescription("LD_GridBagConstraint_P_OriginY")]
		public int OriginY
		{
			get { return this.originY; }
			set
			{
				if (value == this.originY)
					return;

				// Same rule as OriginX: a row of 0 or more, or -1.
				if (0 > value && -1 != value)
					throw new ArgumentOutOfRangeException("OriginY", value,
						"OriginY must be a non-negative number or the predefined constant Relative.");

				this.originY = value;

				this.NotifyPropChange(LayoutPropertyIds.OriginY);
			}
		}

		#endregion //OriginY	
    
		#region SpanX

		/// <summary>
		/// Gets or sets the number of logical columns each of whose corresponding cell will
		/// get expanded by an approriated amount, when redistributing available space.
		/// </summary>
		/// <seealso cref="OriginX"/>
		/// <seealso cref="OriginY"/>
		/// <seealso cref="SpanY"/>
		[LocalizedDescription("LD_GridBagConstraint_P_SpanX")]
		public int SpanX
		{
			get { return this.spanX; }
			set
			{
				if (value == this.spanX)
					return;

				// Besides positive counts, 0 and -1 are accepted as special values; -2 and lower
				// throw.
				if (1 > value && 0 != value && -1 != value)
					throw new ArgumentOutOfRangeException("SpanX", value,
						"SpanX must be a positive number or the predefined constant Remainder.");

				this.spanX = value;

				this.NotifyPropChange(LayoutPropertyIds.SpanX);
			}
		}

		#endregion //SpanX	
    
		#region SpanY

		/// <summary>
		/// Gets or sets the number of logical rows each of whose corresponding cell will
		/// get expanded by an approriated amount, when redistributing available space.
		/// </summary>
		/// <seealso cref="OriginX"/>
		/// <seealso cref="OriginY"/>
		/// <seealso cref="SpanX"/>
		[LocalizedDescription("LD_GridBagConstraint_P_SpanY")]
		public int SpanY
		{
			get { return this.spanY; }
			set
			{
				if (value == this.spanY)
					return;

				// Same rule as SpanX: a positive count, or 0 or -1.
				if (1 > value && 0 != value && -1 != value)
					throw new ArgumentOutOfRangeException("SpanY", value,
						"SpanY must be a positive number or the predefined constant Remainder.");

				this.spanY = value;

				this.NotifyPropChange(LayoutPropertyIds.SpanY);
			}
		}

		#endregion //SpanY	
    
		#region WeightX

		/// <summary>
		/// Gets or sets the relative value used in expanding grid cells, that occur
		/// horizontally.
		/// </summary>
		/// <remarks>By default, each cell has a weight of 0. When there is extra
		/// room in a comtainer that is avaialble due to its being resize at a 
		/// time when greater space is avaiable to it, each cell's width is adjusted
		/// relative to these values.</remarks>
		/// <seealso cref="WeightY"/>
		[LocalizedDescription("LD_GridBagConstraint_P_WeightX")]
		public float WeightX
		{
			get { return this.weightX; }
			set
			{
				if (value == this.WeightX)
					return;

				// Only negatives are rejected; NaN passes because every comparison with NaN is
				// false, and it also never matches the early-return test.
				if (0 > value)
					throw new ArgumentOutOfRangeException("WeightX", value,
						"WeightX must be a non-negative number !");				

				this.weightX = value;

				this.NotifyPropChange(LayoutPropertyIds.WeightX);
			}
		}

		#endregion //WeightX	
    
		#region WeightY

		/// <summary>
		/// Gets or sets the relative value used in expanding grid cells, that occur
		/// vertically.
		/// </summary>
		/// <remarks>By default, each cell has a weight of 0. When there is extra
		/// room in a comtainer that is avaialble due to its being resize at a 
		/// time when greater space is avaiable to it, each cell's height is adjusted
		/// relative to these values.</remarks>
		/// <seealso cref="WeightX"/>
		[LocalizedDescription("LD_GridBagConstraint_P_WeightY")]
		public float WeightY
		{
			get { return this.weightY; }
			set
			{
				if (value == weightY)
					return;

				// Same check as WeightX: negatives throw and NaN gets through.
				if (0 > value)
					throw new ArgumentOutOfRangeException("WeightY", value,
						"WeightY must be a non-negative number !");

				this.weightY = value;

				this.NotifyPropChange(LayoutPropertyIds.WeightY);
			}
		}

		#endregion //WeightY	
    
		#endregion //Public Properties	
    
		#endregion //Properties	

		#region Methods

		#region Public

		#region Clone

		/// <summary>
		/// Creates a copy of this object, including a copy of its <see cref ="Insets"/>.
		/// </summary>
		///<returns>Cloned object</returns>
		public object Clone()
		{
			// MemberwiseClone copies the value fields but would share the Insets reference, so the
			// insets are cloned separately and the copy can be edited without affecting this
			// object.
			GridBagConstraint clone = (GridBagConstraint)this.MemberwiseClone();

			if (this.insets != null)
			{
				clone.insets = (Insets)this.insets.Clone();
				clone.insets.SubObjectPropChanged += new SubObjectPropChangeEventHandler(clone.SubObjectPropChangeHandler);
			}

			return clone;
		}

		#endregion //Clone

		#region ResetAnchor

		/// <summary>
		/// Resets the Anchor property to its default value.
		/// </summary>
		public void ResetAnchor()
		{
			this.Anchor = AnchorType.Center;
		}

		#endregion //ResetAnchor	
    
		#region ResetFill

		/// <summary>
		/// Resets the Fill property to its default value.
		/// </summary>
		public void ResetFill()
		{
			this.Fill = FillType.None;
		}

		#endregion //ResetFill	
    
		#region ResetInsets

		/// <summary>
		/// Resets Insets which results in resetting Left, Right, Top and Bottom to zero.
		/// </summary>
		public void ResetInsets() 
		{
			// When insets were never created they already count as zero, so nothing is allocated
			// just to reset them.
			if (this.insets != null)
				this.insets.Reset();
		}
 
		#endregion //ResetInsets	

		#region ResetOriginX

		/// <summary>
		/// Resets OriginX to its default value.
		/// </summary>
		public void ResetOriginX()
		{
			this.OriginX = -1;
		}

		#endregion //ResetOriginX	
    
		#region ResetOriginY

		/// <summary>
		/// Resets OriginY to its default value.
		/// </summary>
		public void ResetOriginY()
		{
			this.OriginY = -1;
		}

		#endregion //ResetOriginY	
    
		#region ResetSpanX

		/// <summary>
		/// Resets SpanX to its default value.
		/// </summary>
		public void ResetSpanX()
		{
			this.SpanX = 1;
		}

		#endregion //ResetSpanX	
    
		#region ResetSpanY

		/// <summary>
		/// Resets SpanY to its default value.
		/// </summary>
		public void ResetSpanY()
		{
			this.SpanY = 1;
		}
    
		#endregion //ResetSpanY	
    
		#region ResetWeightX

		/// <summary>
		/// Resets WeightX to its default value.
		/// </summary>
		public void ResetWeightX()
		{
			this.WeightX = 0.0F;
		}

		#endregion //ResetWeightX	
    
		#region ResetWeightY

		/// <summary>
		/// Resets WeightY to its default value.
		/// </summary>
		public void ResetWeightY()
		{
			this.WeightY = 0.0F;
		}

		#endregion //ResetWeightY	
    
		#region Reset

		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		public void Reset() 
		{
			// Each Reset call goes through the property setter, so every property that changes
			// raises its own notification, in this order.
			this.ResetAnchor();
			this.ResetFill();
			this.ResetInsets();
			this.ResetOriginX();
			this.ResetOriginY();
			this.ResetSpanX();
			this.ResetSpanY();
			this.ResetWeightX();
			this.ResetWeightY();
		}

		#endregion //Reset	
    
		#region ShouldSerialize 


		/// <summary>
		/// Used by serialization helpers to determine whether <see cref="GridBagConstraint"/> should be serialized (dirty).
		/// </summary>
		/// <returns>True if any property on <see cref="GridBagConstraint"/> is dirty, False if all properties are clean/default.</returns>
		public bool ShouldSerialize()
		{
			// True as soon as any single property differs from its default; these defaults are the
			// same values the parameterless constructor and the Reset methods use.
			return this.ShouldSerializeAnchor() || 
				this.ShouldSerializeFill() ||
				this.ShouldSerializeInsets() ||
				this.ShouldSerializeOriginX() ||
				this.ShouldSerializeOriginY() ||
				this.ShouldSerializeSpanX() ||
				this.ShouldSerializeSpanY() ||
				this.ShouldSerializeWeightX() ||
				this.ShouldSerializeWeightY();
		}

		#endregion //ShouldSerialize  
  
		#region ToString

		/// <summary>
		/// Returns a string representation of <see cref="GridBagConstraint"/>.
		/// </summary>
		/// <returns>A string representation of <see cref="GridBagConstraint"/>.</returns>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			// Only non-default origin, span and fill are listed, so a default constraint gives an
			// empty string. Anchor, weights and insets are never shown.
			if (this.ShouldSerializeOriginX() || this.ShouldSerializeOriginY())
			{
				sb.AppendFormat("Origin={0}, {1}", this.OriginX, this.OriginY);
			}

			if (this.ShouldSerializeSpanX() || this.ShouldSerializeSpanY())
			{
				if (sb.Length > 0)
					sb.Append("; ");

				sb.AppendFormat("Span={0}, {1}", this.SpanX, this.SpanY);
			}

			if (this.ShouldSerializeFill())
			{
				if (sb.Length > 0)
					sb.Append("; ");	

				sb.AppendFormat("Fill={0}", this.Fill);
			}

			return sb.ToString();
		}

		#endregion //ToString	
    
		#endregion //Public	
    
		#region Protected

		#region ShouldSerializeAnchor
		/// <summary>
		/// Indicates whether 'Anchor' needs to be serialized.
		/// </summary>
		/// <returns>True if Anchor is not the default value. False otherwise.</returns>
		protected bool ShouldSerializeAnchor()
		{
			return this.anchor != AnchorType.Center;
		}
		#endregion //ShouldSerializeAnchor

		#region ShouldSerializeFill
		/// <summary>
		/// Indicates whether 'Fill' needs to be serialized.
		/// </summary>
		/// <returns>True if Fill is not the default value. False otherwise.</returns>
		protected bool ShouldSerializeFill()
		{
			return this.fill != FillType.None;
		}
		#endregion //ShouldSerializeFill

		#region ShouldSerializeInsets
		/// <summary>
		/// Indicates whether 'Insets' needs to be serialized.
		/// </summary>
		/// <returns>True if any of the Insets property'a value is not the default value. False otherwise.</returns>
		protected bool ShouldSerializeInsets()
		{
			// A null insets object counts as all zeros.
			return this.insets != null &&
				( this.insets.Left != 0 ||
				this.insets.Top != 0 ||
				this.insets.Right != 0 ||
				this.insets.Bottom != 0 );
		}
		#endregion //ShouldSerializeInsets

		#region ShouldSerializeOriginX
		/// <summary>
		/// Indicates whether 'OriginX' needs to be serialized.
		/// </summary>
		/// <returns>True if OriginX is not the default value. False otherwise.</returns>
		protected bool ShouldSerializeOriginX()
		{
			return ! ( -1 == this.originX );
		}
		#endregion //ShouldSerializeOriginX

		#region ShouldSerializeOriginY
		/// <summary>
		/// Indicates whether 'OriginY' needs to be serialized.
		/// </summary>
		/// <returns>True if OriginY is not the default value. False otherwise.</returns>
		protected bool ShouldSerializeOriginY()
		{
			return ! ( -1 == this.originY );
		}
		#endregion //ShouldSerializeOriginY

		#region ShouldSerializeSpanX
		/// <summary>
		/// Indicates whether 'SpanX' needs to be serialized.
		/// </summary>
		/// <returns>True if SpanX is not the default value. False otherwise.</returns>
		protected bool ShouldSerializeSpanX()
		{
			return 1 != spanX;
		}
		#endregion //ShouldSerializeSpanX

		#region ShouldSerializeSpanY
		/// <summary>
		/// Indicates whether 'SpanY' needs to be serialized.
		/// </summary>
		/// <returns>True if SpanY is not the default value. False otherwise.</returns>
		protected bool ShouldSerializeSpanY()
		{
			return 1 != spanY;
		}
		#endregion //ShouldSerializeSpanY

		#region ShouldSerializeWeightX
		/// <summary>
		/// Indicates whether 'WeightX' needs to be serialized.
		/// </summary>
		/// <returns>True if WeightX is not the default value. False otherwise.</returns>
		protected bool ShouldSerializeWeightX()
		{
			return 0 != weightX;
		}
		#endregion //ShouldSerializeWeightX

		#region ShouldSerializeWeightY
		/// <summary>
		/// Indicates whether 'WeightY' needs to be serialized.
		/// </summary>
		/// <returns>True if WeightY is not the default value. False otherwise.</returns>
		protected bool ShouldSerializeWeightY()
		{
			return 0 != weightY;
		}
		#endregion //ShouldSerializeWeightY

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a property is changed on a sub-object.
		/// </summary>
		/// <param name="propChange">Information about the change</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Only changes from the current insets object are raised as LayoutPropertyIds.Insets;
			// any other source goes to the base handling.
			if (propChange.Source == this.insets)
				this.NotifyPropChange(LayoutPropertyIds.Insets, propChange);
			else
				base.OnSubObjectPropChanged(propChange);
		}
		#endregion //OnSubObjectPropChanged

		#endregion //Protected
    
		#endregion //Methods

		#region IGridBagConstraint Implementation

		AnchorType IGridBagConstraint.Anchor
		{
			get { return this.Anchor; }
		}
		
		FillType IGridBagConstraint.Fill
		{
			get { return this.Fill; }
		}
		
		Insets IGridBagConstraint.Insets
		{
			get { return this.Insets; }
		}

		int IGridBagConstraint.OriginX
		{
			get { return this.OriginX; }
		}
		
		int IGridBagConstraint.OriginY
		{
			get { return this.OriginY; }
		}
		
		int IGridBagConstraint.SpanX
		{
			get { return this.SpanX; }
		}
		
		int IGridBagConstraint.SpanY
		{
			get { return this.SpanY; }
		}
		
		float IGridBagConstraint.WeightX
		{
			get { return this.WeightX; }
		}
		
		float IGridBagConstraint.WeightY
		{
			get { return this.WeightY; }
		}

		#endregion IGridBagConstraint Implementation	
        
		#region GridBagConstraintConverter Class
		
		/// <summary>
		/// A TypeConverter that is returned for GridBagConstraint classes
		/// </summary>
		public class GridBagConstraintConverter : ExpandableObjectConverter
		{
			#region CanConvertTo
			
			/// <summary>
			/// Determines if type can be converted to the specified type, using the specified context.

			/// </summary>
			/// <param name="context">A formatter context</param>
			/// <param name="destinationType">Type to convert to</param>
			/// <returns>true if type can be converted to the specified type, using the specified context; false otherwise</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context,
				Type destinationType)
			{
				if( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) )	
				{
					return true;
				}

				return base.CanConvertTo(context, destinationType);
			}
			
			#endregion CanConvertTo
			
			#region ConvertTo
			
			/// <summary>
			/// Converts a object to the specified type, using the specified context.

			/// </summary>
			/// <param name="context">A formatter context</param>
			/// <param name="culture">A CultureInfo object used for conversion context</param>
			/// <param name="value">The object to convert</param>
			/// <param name="destinationType">Type to convert to</param>
			/// <returns>An object of the specefied type</returns>
			public override object ConvertTo(ITypeDescriptorContext context,
				System.Globalization.CultureInfo culture,
				object value,
				Type destinationType)
			{
				if( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) &&
					value is GridBagConstraint)
				{
					// The designer rebuilds the object with the parameterless constructor.
					// Property values are then written separately, as the type converter only
					// supplies a default instance.
					System.ComponentModel.Design.Serialization.InstanceDescriptor instanceDescriptor =
						new System.ComponentModel.Design.Serialization.InstanceDescriptor(
						value.GetType().GetConstructor( new Type[0] ),
						new object[0], false );
					if( instanceDescriptor != null )
					{
						return instanceDescriptor;
					}
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}

			#endregion ConvertTo	
	
		}

		#endregion Class GridBagConstraintConverter
	}

	#endregion //GridBagConstraint
    
	#region GridBagLayoutItemDimensions Class

	/// <summary>
	/// Contains the dimensions of the ILayoutItem in the GridBagLayoutPanel.
	/// </summary>
	public class GridBagLayoutItemDimensions
	{
		/// <summary>
		/// Computed cell position and span of one item, fixed when the object is built and
		/// read-only afterwards.
		/// </summary>
		private int originX, originY, spanX, spanY;
		private Rectangle bounds = Rectangle.Empty;

		internal GridBagLayoutItemDimensions(int originX, int originY, int spanX, int spanY, Rectangle bounds)
		{
			this.originX = originX;
			this.originY = originY;
			this.spanX = spanX;
			this.spanY = spanY;

			this.bounds = bounds;
		}

		/// <summary>
		/// Gets the constrained column of the item in the grid layout.
		/// </summary>
		public int OriginX
		{
			get
			{
				return this.originX;
			}
		}

		/// <summary>
		/// Gets the constrained row of the item in the grid layout.
		/// </summary>
		public int OriginY
		{
			get
			{
				return this.originY;
			}
		}

		/// <summary>
		/// Gets the constrained width of the item in columns.
		/// </summary>
		public int SpanX
		{
			get
			{
				return this.spanX;
			}
		}

		/// <summary>
		/// Gets the constrained height of the item in rows.
		/// </summary>
		public int SpanY
		{
			get
			{
				return this.spanY;
			}
		}

		/// <summary>
		/// Gets the logical bounds of the item.
		/// </summary>
		/// <remarks>
		/// <p class="body">The logical bounds of the item are the location and size
		/// of all the cells that compose the item.  The size of any space between
		/// cells is <b>not</b> included in this rectangle. Use LayoutItemDimensions.Bounds
		/// to get the available bounds the item is being positioned in.</p>
		/// </remarks>
		public Rectangle Bounds
		{
			get
			{
				return this.bounds;
			}
		}
	} 

	#endregion //GridBagLayoutItemDimensions

	#region GridBagLayoutItemDimensionsCollection Class

	/// <summary>
	/// Contains the set of LayoutItemDimensions objects.
	/// </summary>
    /// <remarks>
	/// <p class="body">This collection is used to hold all the item calculations as well
	/// as all column and row values that are necessary to preform a layout operation
	/// for the GridBagLayout.  It is returned from the LayoutCore method and passed to each
	/// LayoutItem within it when calling ILayoutItem.Position.</p>
	/// <p class="note"><b>Note:</b> It is only needed for use by developers who are
	/// creating their own layout engine.</p>
    /// </remarks>
	public class GridBagLayoutItemDimensionsCollection : System.Collections.ICollection
	{
		/// <summary>
		/// Edge positions shared by every item in the collection; the arrays are kept by reference,
		/// not copied.
		/// </summary>
		private int[] columnDims;
		private int[] rowDims;

		private System.Collections.Hashtable hashtable;

        internal GridBagLayoutItemDimensionsCollection(int[] columnDims, int[] rowDims)
        {
            if (null == columnDims)
                throw new ArgumentNullException("columnDims");

            if (null == rowDims)
                throw new ArgumentNullException("rowDims ");

            this.columnDims = columnDims;
            this.rowDims = rowDims;
        }

		/// <summary>
		/// The table is created on first use. Exists and Clear check the field directly so that a
		/// read or a clear does not allocate it.
		/// </summary>
		private System.Collections.Hashtable Mappings
		{
			get
			{
				if (this.hashtable == null)
					this.hashtable = new System.Collections.Hashtable();

				return this.hashtable;
			}
		}

		internal void Clear()
		{
			if (this.hashtable != null)
				this.hashtable.Clear();
		}

		internal void Add(ILayoutItem key, GridBagLayoutItemDimensions itemDimensions)
		{
			// Assigning by index replaces the entry for a key that is already present, so adding
			// the same item again does not throw.
			this.Mappings[key] = itemDimensions;
		}

        internal Rectangle CalculateLogicalCellRect(int originX, int originY, int spanX, int spanY)
        {
            // The far edge is clamped to the last boundary, so a span running past the grid ends
            // at the final edge instead of reading past the array. Example: with 4 columns (5
            // edges), originX 2 and spanX 5 give min(7, 4) = 4. A span of 0 or -1 is not widened
            // here, so it yields a zero-width or inverted rectangle. originX and originY are not
            // clamped and must already be valid indexes.
            int bottomRightX = Math.Min(originX + spanX, this.ColumnDims.Length - 1);
            int bottomRightY = Math.Min(originY + spanY, this.RowDims.Length - 1);
            // ColumnDims and RowDims hold cell edges, one more than the number of columns or rows,
            // so edge i is the left or top of cell i and edge i + span is the right or bottom of
            // the last spanned cell.
            return Rectangle.FromLTRB(ColumnDims[originX], RowDims[originY], ColumnDims[bottomRightX], RowDims[bottomRightY]);
        }

		/// <summary>
		/// Gets the array of integers that represent the left location of each logical column within the GridBagLayoutPanel.
		/// </summary>
		/// <remarks>
		/// <p class="body">This is the WIDTH of this array.
		/// Column Locations = new array with size of LayoutGrid Width + 1  (first row-0)</p>
		/// </remarks>
		public int[] ColumnDims
		{
			get
			{
				return this.columnDims;
			}
		}

		/// <summary>
		/// Gets the array of integers that represent the top location of each logical row within the GridBagLayoutPanel.
		/// </summary>
		/// <remarks>
		/// <p class="body">This is the HEIGHT of this array
		/// Heights = new array with size of LayoutGrid Height + 1  (first row-0)</p>
		/// </remarks>
		public int[] RowDims
		{
			get
			{
				return this.rowDims;
			}
		}

		/// <summary>
		/// Returns true if the specified key has a <see cref="GridBagLayoutItemDimensions"/> 
		/// entry in the collection.
		/// </summary>
		/// <param name="key">LayoutItem that represent specified LayoutItemDimensions for that item being laid out.</param>
		/// <returns>True if key exists; otherwise false.</returns>
		public bool Exists(ILayoutItem key)
		{
			if (this.hashtable == null)
				return false;
			
			return this.hashtable.ContainsKey(key);
		}

		/// <summary>
		/// Gets the <see cref="GridBagLayoutItemDimensions"/> object for a specified item in 
		/// the collection.
		/// </summary>
        /// <param name="key">LayoutItem that represents the specified LayoutItemDimensions for that item being laid out.</param>
		public GridBagLayoutItemDimensions this[ILayoutItem key]
		{
			get
			{
				// Hashtable gives null for a missing key, so this indexer returns null for an
				// unknown item instead of throwing.
				return (GridBagLayoutItemDimensions)this.Mappings[key];
			}
		}

		#region ICollection Members

		void System.Collections.ICollection.CopyTo(Array array, int index)
		{
			// This method is not supported.
			throw new NotSupportedException();
		}

		bool System.Collections.ICollection.IsSynchronized
		{
			get
			{
				return this.Mappings.IsSynchronized;
			}
		}

		int System.Collections.ICollection.Count
		{
			get
			{
				return this.Mappings.Count;
			}
		}

		object System.Collections.ICollection.SyncRoot
		{
			get
			{
				return this.Mappings.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// Enumeration returns the ILayoutItem keys, not the dimension objects; use the indexer
			// to get each item's dimensions.
			return this.Mappings.Keys.GetEnumerator();
		}

		#endregion
	} 

	#endregion //GridBagLayoutItemDimensionsCollection
}
