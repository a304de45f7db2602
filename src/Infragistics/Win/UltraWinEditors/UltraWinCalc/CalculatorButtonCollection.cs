/*
 * Holds the buttons of one UltraCalculator in a keyed collection that is read-only to public
 * callers; the internal Add appends buttons, and AddRange replaces them in place. When the owning
 * calculator, or its dropdown if it has one, is in design mode, enumeration yields only buttons
 * whose ButtonShouldSerialize is true; otherwise it yields every item. A TypeConverter exposes
 * each button as a read-only property named with a two-digit index, through a PropertyDescriptor
 * that returns the button itself. Each button added through Add or AddRange gets the collection's
 * SubObjectPropChanged handler, and its changes are passed on as PropertyID.Button notifications.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
	/// <summary>
	/// A collection of CalculatorButton objects.
	/// </summary>
	[TypeConverter(typeof(UltraCalculatorButtonCollectionConverter))]
	public class CalculatorButtonCollection : 
        Infragistics.Shared.KeyedSubObjectsCollectionBase,
        System.Collections.IEnumerable

    {
        #region Private variables

        /// <summary>
        /// The calculator whose CalculatorStyle and design mode steer AddRange and enumeration.
        /// </summary>
        private UltraCalculator owningControl = null;
        
        #endregion Private variables
        
        #region Constructor

        internal CalculatorButtonCollection(UltraCalculator owningControl)
        {
            this.owningControl = owningControl;
        }
        
        #endregion Constructor
        
        #region Base class overrides
        
        #region IsReadOnly

        /// <summary>
        /// Returns true. This collection is readonly.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                // Public callers see a read-only collection, but the internal Add and AddRange
                // still change it through InternalAdd, InternalRemoveAt and InternalInsert.
                return true;
            }
        }
            
        #endregion IsReadOnly

        #region InitialCapacity

        /// <summary>
        /// Returns the initial capacity of the underlying list.
        /// </summary>
        protected override int InitialCapacity
        {
            get
            {
                // Sized to the basic button count, so a basic calculator's buttons fit without the
                // list growing.
                return MAX_BASIC_BUTTON_COUNT;
            }
        }

        #endregion InitialCapacity

        #endregion Base class overrides

        #region Properties

        #region Control

        /// <summary>
        /// The control which owns this collection.
        /// </summary>
        internal UltraCalculator Control
        {
            get
            {
                return this.owningControl;
            }
        }
        #endregion Control
        
        #region this[int]
        
        /// <summary>
        /// Retrieves a CalculatorButton stored at the specified index.
        /// </summary>
        public CalculatorButton this[ int index ]
        {
            get
            {
                return (CalculatorButton)this.GetItem( index );
            }
        }
        #endregion this[int]
        
        #region this[string]
        /// <summary>
        /// Retrieves a CalculatorButton having the specified key.
        /// </summary>
        public CalculatorButton this[ string key ]
        {
            get
            {
                return (CalculatorButton)this.GetItem( key );
            }
        }
        #endregion this[string]
        
        #endregion Properties

        #region Methods

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            bool isDesignMode = false;
            // A calculator hosted in a dropdown takes its design mode from the dropdown component,
            // not from itself.
            if (owningControl.UltraCalculatorDropDown == null)
            {
                if (owningControl.IsDesignMode == true)
                {
                    isDesignMode = true;
                }
            }
            else
            {
                if (owningControl.UltraCalculatorDropDown.IsDesignMode == true)
                {
                    isDesignMode = true;
                }
            }

            if (isDesignMode)
            {
                // At design time only buttons that need serializing are enumerated, so the
                // designer writes out just those; at run time every item is yielded.
                return new SerializableButtonsCollectionEnumerator(this);
            }
            return new Infragistics.Shared.DisposableObjectEnumeratorBase(this);  
        }

        #region SerializableButtonsCollectionEnumerator <- Nested Class

        public class SerializableButtonsCollectionEnumerator :
            System.Collections.IEnumerator
        {
            private CalculatorButtonCollection calculatorButtonCollection = null;

            /// <summary>
            /// -1 places the enumerator before the first item; Current is only meaningful after
            /// MoveNext has returned true.
            /// </summary>
            private int index = -1;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="calcButtonCollection">The CalculatorButtonCollection to enumerate.</param>
            public SerializableButtonsCollectionEnumerator(CalculatorButtonCollection calcButtonCollection)
            {
                if (calcButtonCollection == null)
                    throw new ArgumentNullException ();

                this.calculatorButtonCollection = calcButtonCollection;
            }

            /// <summary>
            /// Scans forward on a local copy, so the field moves only when a serializable button is
            /// found. With Count 3 and only item 2 serializable, a scan from -1 tests 0, 1 and 2
            /// and stops at 2. The next call steps to 3, breaks and returns false, leaving the
            /// field at 2.
            /// </summary>
            bool System.Collections.IEnumerator.MoveNext()
            {
                // Find the next button that should be serialized
                int index = this.index;
                while (index < this.calculatorButtonCollection.Count)
                {
                    index++;

                    if ( index >= this.calculatorButtonCollection.Count)
                        break;

                    CalculatorButton button = (CalculatorButton)this.calculatorButtonCollection.GetItem(index);
                    if (button.ButtonShouldSerialize)
                        break;
                }
                
                if ( index < this.calculatorButtonCollection.Count )
                {
                    this.index = index;
                    return true;
                }
                
                return false;
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return this.calculatorButtonCollection.GetItem( this.index);
                }
            }

            void System.Collections.IEnumerator.Reset()
            {
                this.index = -1;
            }

            /// <summary>
            /// Gets current element in the collection.
            /// </summary>
            public CalculatorButton Current
            {
                get
                {
                    return (this.calculatorButtonCollection.GetItem( this.index)) as CalculatorButton;
                }
            }
        } 

        #endregion SerializableButtonsCollectionEnumerator <- Nested Class

        #endregion IEnumerable Members

        #region AddRange
    	
        /// <summary>
        /// Adds an array of CalculatorButton objects to this collection.
        /// </summary>
        /// <param name="buttons">The array of CalculatorButton objects to add.</param>
        public void AddRange( CalculatorButton[] buttons )
        {
            // Only buttons whose Index is below 35 are taken, and only on a Basic-style
            // calculator; any other button is skipped. An Index of -1 appends the button. Any
            // other index replaces the item at that position: a button with Index 4 takes slot 4
            // after the old item's change handler is removed.
            for ( int i = 0; i <= buttons.GetUpperBound(0); i++ )
            {
                int index = buttons[i].Index;
                if (this.owningControl.CalculatorStyle ==  Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorStyle.Basic
                    && index < CalculatorButtonCollection.MAX_BASIC_BUTTON_COUNT)
                {
                    // The handler is attached before the replace-or-append branch, so both paths
                    // forward this button's property changes.
                    buttons[i].SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    if (index != -1)
                    {
                        CalculatorButton button = this[index];
                        if (button != null)
                        {
                            button.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                        }
                        InternalRemoveAt(index);
                        InternalInsert(index, buttons[i]);
                    }
                    else
                    {
                        this.InternalAdd( buttons[i] );
                    }
                }
            }
        }
    
        #endregion AddRange

        #region Add
    	
        internal CalculatorButton Add(  CalculatorButtonInitializationInfo info, bool Visible)
        {
            // The button's Text is used both as its key and as its display text.
            return Add( info.Text, info.Text, Visible, info.Type, info.KeyCode, info.SecondaryKeyCode);
        }
        internal CalculatorButton Add( string keyText, string DisplayText, bool Visible, CalculatorButtonType type, Keys keyCode, Keys keyCodeAlternate)
        {
            // Passing the current Count as the index keeps each appended button's Index equal to
            // its position in the list.
            CalculatorButton newButton = new CalculatorButton(Visible,DisplayText,this.List.Count,type, keyCode,keyCodeAlternate);            
            newButton.Key = keyText;
            newButton.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            this.InternalAdd(newButton);
            return newButton;
        }
        
        #endregion Add
        
        #region OnSubObjectPropChanged

        /// <summary>
        /// Called when a property of a contained subobject changes.
        /// </summary>
        /// <param name="propChange">Property change notification.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Every change from a button is wrapped in a single PropertyID.Button notification,
            // with the button's own change info nested inside.
            this.NotifyPropChange(  PropertyID.Button, propChange );
        }
        
        #endregion OnSubObjectPropChanged
        
        #endregion Methods
        
        #region constants

        private static readonly int MAX_BASIC_BUTTON_COUNT = 35;

        #endregion constants
    }

    /// <summary>
    /// Lets a property grid expand the collection into one entry per button.
    /// </summary>
    public class UltraCalculatorButtonCollectionConverter : TypeConverter
    {
		public UltraCalculatorButtonCollectionConverter()
		{
			
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection col = null;

			CalculatorButtonCollection coll = value as CalculatorButtonCollection;
			// A null or empty collection yields a null descriptor collection, so nothing expands.
			if (coll != null && coll.Count > 0)
			{
				PropertyDescriptor[] descs = new PropertyDescriptor[coll.Count];
				for (int i = 0; i < coll.Count; i++)
				{
					CalculatorButton button = (CalculatorButton) coll.GetItem(i);
    				// Append "[nn]" to the button type name
                    string propDesc = Shared.SR.GetString("LDR_CalculatorButton_PropertyDescriptorName") + "[" + button.Index.ToString("d2") + "]";
                    descs[i] = new UltraCalculatorCollectionPropertyDescriptor(button, propDesc, coll);
				}
				col = new PropertyDescriptorCollection(descs);
			}

			return col;
		}
    }

	/// <summary>
	/// Associates a CalculatorButton to a property
	/// </summary>
	public class UltraCalculatorCollectionPropertyDescriptor : PropertyDescriptor 
	{
		private CalculatorButton button;
		private string name;
		private Type objType;
		private CalculatorButtonCollection calculatorButtonCollection;

		/// <summary>
		/// The button's runtime type is stored once and reported as the category, the component
		/// type and the property type.
		/// </summary>
		internal UltraCalculatorCollectionPropertyDescriptor( CalculatorButton button, string name, CalculatorButtonCollection calculatorButtonCollection) : base (name, null)
		{
			this.button = button;
			this.name = name;
			this.objType = button.GetType();
			this.calculatorButtonCollection = calculatorButtonCollection;
		}

		public override string Category
		{
			get
			{
				return this.objType.Name;
			}
		}

		public override Type ComponentType
		{
			get
			{
				return this.objType;
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				// The entry itself cannot be replaced; the grid edits the returned button's own
				// properties instead.
				return true;
			}
		}

		public override Type PropertyType
		{
			get
			{
				return this.objType;
			}
		}

		public override bool CanResetValue(object component)
		{
			return true;
		}

		public override object GetValue(object component)
		{
			// The stored button is returned whatever component is passed in.
			return this.button;
		}

		public override void ResetValue(object component)
		{
			// Resetting the entry resets all of the button's properties through ResetAll.
			this.button.ResetAll();
		}

		public override void SetValue(object component, object value)
		{            
		}

		public override bool ShouldSerializeValue(object component)
		{
			// Whether the entry is serialized is left to the button's own ButtonShouldSerialize,
			// the same test the design-time enumerator uses.
			return this.button.ButtonShouldSerialize;
		}
		
	}
}
