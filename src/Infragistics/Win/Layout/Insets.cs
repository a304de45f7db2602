using System;
using Infragistics.Shared;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Represents the space kept clear at the left, top, right and bottom edges of an area.
	/// </summary>
	[Serializable]
	[TypeConverter( typeof(Infragistics.Win.Layout.Insets.InsetsTypeConverter) )]
	public class Insets : SubObjectBase, ICloneable, ISerializable
	{
		#region Member Variables

		private int	left;
		private int	top;
		private int	right;
		private int	bottom;
		
		#endregion //Member Variables
			
		#region Constructors
		/// <summary>
		/// Initializes a new <see cref="Insets"/> class.
		/// </summary>
		/// <remarks>
		/// <p class="body">All values, <see cref="Insets.Left">Left</see>, <see cref="Insets.Right">Right</see>, <see cref="Insets.Top">Top</see> and <see cref="Insets.Bottom">Bottom</see> are set to <b>0</b> by default.</p>	
		/// </remarks>
		public Insets()
		{
			// The fields already start at 0, so these setters see no change and raise no
			// notifications.
			this.Initialize(0, 0, 0, 0);
		}
        
		/// <summary>
		/// Initializes a new <see cref="Insets"/> class with the specified values.
		/// </summary>
		/// <param name="left">The left inset.</param>
		/// <param name="top">The top inset.</param>
		/// <param name="right">The right inset.</param>
		/// <param name="bottom">The bottom inset.</param>
		public Insets(int left,int top,int right,int bottom)
		{
			// The values go through the property setters, so a negative value throws.
			this.Initialize(left, top, right, bottom);
		}

		#region SerializationCtor

		/// <summary>
		/// Initializes a new instance of the Insets.
		/// </summary>   
		/// <param name="info">The serialization information.</param>
		/// <param name="context">The streaming context.</param>
		[SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
		protected Insets(SerializationInfo info, StreamingContext context)
		{
			// Fields are set directly here, so the negative check and change notifications are
			// skipped. Unknown names are ignored, and a missing entry leaves that side at 0, which
			// matches GetObjectData writing only non-zero sides.
			SerializationInfoEnumerator siEnum = info.GetEnumerator(); 
			while (siEnum.MoveNext())
			{
				SerializationEntry entry = siEnum.Current;

				switch (entry.Name)
				{
					case "Left":
						this.left = (int)Utils.DeserializeProperty(entry, typeof(int), this.left);
						break;
					case "Right":
						this.right = (int)Utils.DeserializeProperty(entry, typeof(int), this.right);
						break;
					case "Top":
						this.top = (int)Utils.DeserializeProperty(entry, typeof(int), this.top);
						break;
					case "Bottom":
						this.bottom = (int)Utils.DeserializeProperty(entry, typeof(int), this.bottom);
						break;
				}
			}
		}
		#endregion //SerializationCtor
		#endregion //Constructors

		#region Properties
			#region LayoutManager Properties

				#region Left

		/// <summary>
		/// Returns the (vertical) line that will be kept clear at the left of the pane.
		/// </summary>
		[LocalizedDescription("LD_Insets_P_Left")]
		public int Left
		{
			get
			{
				return this.left;
			}

			set
			{
				// Setting the current value again does nothing; only a real change is
				// range-checked and notified.
				if (value != this.left)
				{
					if (value < 0)
						throw new ArgumentOutOfRangeException("Left", value, "Left can not be less than 0.");

					this.left = value;
					this.NotifyPropChange(LayoutPropertyIds.Left);
				}
			}
		}

				#endregion //Left

				#region Top

		/// <summary>
		/// Returns the (horizontal) line that will be kept clear at the top of the pane.
		/// </summary>
		[LocalizedDescription("LD_Insets_P_Top")]
		public int Top
		{
			get
			{
				return this.top;
			}

			set
			{
				if (value != this.top)
				{
					if (value < 0)
						throw new ArgumentOutOfRangeException("Top", value, "Top can not be less than 0.");

					this.top = value;
					this.NotifyPropChange(LayoutPropertyIds.Top);
				}
			}
		}

				#endregion //Top

				#region Right

		/// <summary>
		/// Returns the (vertical) line that will be kept clear at the right of the pane.
		/// </summary>
		[LocalizedDescription("LD_Insets_P_Right")]
		public int Right
		{
			get
			{
				return this.right;
			}

			set
			{
				if (value != this.right)
				{
					if (value < 0)
						throw new ArgumentOutOfRangeException("Right", value, "Right can not be less than 0.");

					this.right = value;
					this.NotifyPropChange(LayoutPropertyIds.Right);
				}
			}
		}

				#endregion //Right

				#region Bottom

		/// <summary>
		/// Returns the (horizontal) line that will be kept clear at the bottom of the pane.
		/// </summary>
		[LocalizedDescription("LD_Insets_P_Bottom")]
		public int Bottom
		{ 
			get
			{
				return this.bottom;
			}

			set
			{
				if (value != this.bottom)
				{
					if (value < 0)
						throw new ArgumentOutOfRangeException("Bottom", value, "Bottom can not be less than 0.");

					this.bottom = value;
					this.NotifyPropChange(LayoutPropertyIds.Bottom);
				}
			}
		}

				#endregion //Bottom
			#endregion //LayoutManager Properties
		#endregion //Properties

		#region Methods
			#region Methods We Must Override
			/// <summary>
			/// Returns a copy of the current insets.
			/// </summary>
			/// <returns>A copy of the current insets.</returns>
			public object Clone()
			{
				// An independent copy: changing either instance afterwards does not affect the
				// other.
				return new Insets(left, top, right, bottom);
			}

				#region ToString
		/// <summary>
		/// Returns a string listing the left, top, right and bottom values.
		/// </summary>
		/// <returns>A string representation of the insets.</returns>
		public override string ToString()
		{
			// For example, left 1, top 2, right 3 and bottom 4 give "[1, 2, 3, 4]".
			return String.Format("[{0}, {1}, {2}, {3}]", this.Left, this.Top, this.Right, this.Bottom);
		}
				#endregion //ToString

			#endregion //Methods We Must Override

			#region Misc Methods		

		/// <summary>
		/// Initializes the <see cref="Insets"/> with the specified values for <b>Left, Top, Right</b> and <b>Bottom</b>
		/// </summary>
		/// <param name="left">The left inset.</param>
		/// <param name="top">The top inset.</param>
		/// <param name="right">The right inset.</param>
		/// <param name="bottom">The bottom inset.</param>
		public void Initialize(int left,int top,int right,int bottom)
		{
			// The values are applied one at a time through the setters, in left, top, right,
			// bottom order. If a later value is negative and throws, the earlier sides keep their
			// new values.
			this.Left   = left;
			this.Top    = top;
			this.Right  = right;
			this.Bottom = bottom;
		}

		/// <summary>
		/// Initilizes the current <see cref="Insets"/> with the values from the specified <see cref="Insets"/> value.
		/// </summary>
		/// <param name="insets">The insets to copy the values from.</param>
		public void CopyFrom(Insets insets)
		{
			// A null insets throws before any side changes.
			this.Initialize(insets.Left, insets.Top, insets.Right, insets.Bottom);
		}

				#region ShouldSerialize
		/// <summary>
		/// For IDE Use Only
		/// </summary>
		/// <returns>True if any value differs from its default.</returns>
		public bool ShouldSerialize()
		{
			// Every side defaults to 0, so any non-zero side makes the whole object worth
			// serializing.
			return this.ShouldSerializeLeft() ||
				this.ShouldSerializeRight() ||
				this.ShouldSerializeTop() ||
				this.ShouldSerializeBottom();
		}

		/// <summary>
		/// For IDE Use Only
		/// </summary>
		/// <returns>True if the value differs from its default.</returns>
		protected bool ShouldSerializeLeft()
		{
			return 0 != this.Left;
		}

		/// <summary>
		/// For IDE Use Only
		/// </summary>
		/// <returns>True if the value differs from its default.</returns>
		protected bool ShouldSerializeRight()
		{
			return 0 != this.Right;
		}

		/// <summary>
		/// For IDE Use Only
		/// </summary>
		/// <returns>True if the value differs from its default.</returns>
		protected bool ShouldSerializeTop()
		{
			return 0 != this.Top;
		}

		/// <summary>
		/// For IDE Use Only
		/// </summary>
		/// <returns>True if the value differs from its default.</returns>
		protected bool ShouldSerializeBottom()
		{
			return 0 != this.Bottom;
		}
				#endregion //ShouldSerialize

				#region Reset
		/// <summary>
		/// For IDE Use Only
		/// </summary>
		public void Reset()
		{
			// Each reset goes through a setter, so only sides that were non-zero raise a change
			// notification.
			this.ResetLeft();
			this.ResetRight();
			this.ResetTop();
			this.ResetBottom();
		}
        
		/// <summary>
		/// For IDE Use Only
		/// </summary>
		public void ResetLeft()
		{
			this.Left = 0;
		}

		/// <summary>
		/// For IDE Use Only
		/// </summary>
		public void ResetRight()
		{
			this.Right = 0;
		}
		/// <summary>
		/// For IDE Use Only
		/// </summary>
		public void ResetTop()
		{
			this.Top = 0;
		}
		/// <summary>
		/// For IDE Use Only
		/// </summary>
		public void ResetBottom()
		{
			this.Bottom = 0;
		}
				#endregion //Reset

			#endregion //Misc Methods		

			#region ISerializable Members
			/// <summary>
			///  Provides custom serialization routine to serialize an Insets object.
			/// </summary>
			/// <param name="info">The serialization information.</param>
			/// <param name="context">The streaming context.</param>
			[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
			{
				// Zero sides are left out of the stream; the serialization constructor leaves them
				// at 0.
				if (this.ShouldSerializeLeft())
					Utils.SerializeProperty(info, "Left", this.left);
				if (this.ShouldSerializeRight())
					Utils.SerializeProperty(info, "Right", this.right);
				if (this.ShouldSerializeTop())
					Utils.SerializeProperty(info, "Top", this.top);
				if (this.ShouldSerializeBottom())
				{
					Utils.SerializeProperty(info, "Bottom", this.bottom);
				}
			}



			#endregion

		#endregion //Methods	

		#region Inner Class TypeConverter

		/// <summary>
		/// TypeConverter implementation for an <see cref="Insets"/> object.
		/// </summary>
		public sealed class InsetsTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Retrieves whether this object supports properties.
			/// </summary>
			/// <remarks>By default, this is supported.</remarks>
			public override bool GetPropertiesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			/// <summary>
			/// Retrieves the properties for this type.
			/// </summary>
			/// <param name="context">The descriptor context.</param>
			/// <param name="value">The insets whose properties are returned.</param>
			/// <param name="attributes">The attributes used as a filter.</param>
			/// <returns>The Left, Top, Right and Bottom properties, or null if the value is not an <see cref="Insets"/>.</returns>
			public override PropertyDescriptorCollection GetProperties(
				ITypeDescriptorContext context, object value, Attribute[] attributes)
			{
				PropertyDescriptorCollection pdc = null;

				// Any value that is not an Insets yields null rather than an empty collection.
				Insets panelEdge = value as Insets;

				if (panelEdge != null)
				{
					PropertyDescriptorCollection baseProperties = TypeDescriptor.GetProperties(panelEdge);
					// Sized for exactly the four side properties.
					PropertyDescriptor[] finalProperties = new PropertyDescriptor[4];
					int i = 0;
					foreach (PropertyDescriptor propertyDescriptor in baseProperties)
					{	
						
						switch (propertyDescriptor.Name)
						{
							case "Left":
							case "Top":
							case "Right":
							case "Bottom":
								finalProperties[i++] = propertyDescriptor;
								break;
						}
					}

					pdc = new PropertyDescriptorCollection(finalProperties);

					// Sort the properties in Left, Top, Right, Bottom order.
					pdc = pdc.Sort(new string[]{ "Left", "Top", "Right", "Bottom" });
				}

				return pdc;
			}
		}
		#endregion
	}
}
