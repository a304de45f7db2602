using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// Contains settings for configuring a list of check boxes that allow multiple selection in the <see cref="UltraComboEditor"/>.
    /// </summary>
    [Serializable()]
    public class CheckedListSettings : EditorCheckedListSettings, System.Runtime.Serialization.ISerializable
    {
        #region Contants

        /// <summary>
        /// This constant and the next match the values ShouldSerialize and Reset use; keep them in
        /// step when changing a default.
        /// </summary>
        private const CheckStyle defaultCheckBoxStyle = CheckStyle.None;
        private const System.Drawing.ContentAlignment defaultCheckBoxAlignment = System.Drawing.ContentAlignment.MiddleLeft;

        #endregion //Constants

        #region Private Vars

        /// <summary>
        /// The initial value must equal the MiddleLeft default, or ShouldSerializeCheckBoxAlignment
        /// would report a change for a new instance.
        /// </summary>
        private System.Drawing.ContentAlignment checkBoxAlignment = System.Drawing.ContentAlignment.MiddleLeft;
        private CheckStyle checkBoxStyle;
        private string controlText = string.Empty;

        private UltraComboEditor ultraComboEditor;

        #endregion // Private Vars

        #region Constructor

        /// <summary>
        /// CheckedListSettings constructor
        /// </summary>
        internal CheckedListSettings( UltraComboEditor ultraComboEditor ) : base( )
        {
            // The constructor subscribes to the editor's value list, so a null editor must be
            // rejected before that line.
            if ( null == ultraComboEditor )
                throw new ArgumentNullException( "ultraComboEditor" );

            // Subscribe to the value list's SubObjectPropChanged
            //
            this.ultraComboEditor = ultraComboEditor;
            // This handler keeps the editor alive from the value list side until Dispose removes
            // it.
            this.ultraComboEditor.ValueList.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnValueListSubObjectPropChanged );

        }

        #endregion // Constructor

        #region CheckBoxStyle

        /// <summary>
        /// Gets or sets check styles for checking/unchecking items in the items collection.
        /// </summary>
        [ LocalizedDescription("LD_CheckedListSettings_P_CheckBoxStyle") ]
        [ LocalizedCategory("LC_Behavior") ]
        public CheckStyle CheckBoxStyle
        {
            get
            {
                return this.checkBoxStyle;
            }
            set
            {
                // Setting the same style again raises no property change notification.
                if ( value != this.checkBoxStyle )
                {
                    this.checkBoxStyle = value;

                    this.NotifyPropChange( PropertyID.CheckBoxStyle );
                }
            }
        }

        /// <summary>
        /// Returns true if the CheckBoxStyle should be serialized. Returns false if the CheckBoxStyle
        /// is set to default value.
        /// </summary>
        /// <returns></returns>		
        protected bool ShouldSerializeCheckBoxStyle()
		{
			// Serialized only when it differs from None, which matches the default used by
			// ResetCheckBoxStyle.
			return (CheckStyle.None != this.checkBoxStyle) ;
		}

        /// <summary>
        /// Resets the appearance of the CheckBoxStyle. 
        /// </summary>
        public void ResetCheckBoxStyle( )
        {
            this.CheckBoxStyle = CheckStyle.None;
        }
        #endregion // CheckBoxStyle

        #region CheckBoxAlignment

        /// <summary>
        /// Gets or sets the check box's alignment.
        /// </summary>
        [ LocalizedDescription("LD_CheckedListSettings_P_CheckBoxAlignment") ]
        [ LocalizedCategory("LC_Appearance") ]
        public System.Drawing.ContentAlignment CheckBoxAlignment
        {
            get
            {
                return this.checkBoxAlignment;
            }
            set
            {
                if ( value != this.checkBoxAlignment )
                {
                    this.checkBoxAlignment = value;

                    this.NotifyPropChange( PropertyID.CheckBoxAlignment );
                }
            }
        }

        /// <summary>
        /// Returns true if the CheckBoxAlignment should be serialized. Returns false if the CheckBoxAlignment
        /// is set to default value.
        /// </summary>
        /// <returns></returns>		
        protected bool ShouldSerializeCheckBoxAlignment( )
        {
            return (ContentAlignment.MiddleLeft != this.checkBoxAlignment) ;
        }

        /// <summary>
        /// Resets the appearance of the CheckBoxAlignment. 
        /// </summary>
        public void ResetCheckBoxAlignment( )
        {
            this.CheckBoxAlignment = ContentAlignment.MiddleLeft;
        }
        #endregion // CheckBoxAlignment

        #region ShouldSerialize/Reset	

        /// <summary>
        /// Returns true if this structure should be serialized.
        /// </summary>
        /// <returns></returns>
        public override bool ShouldSerialize( )
        {
            // Any one non-default setting here or in the base class causes the whole object to be
            // serialized.
            return this.ShouldSerializeCheckBoxAlignment( ) ||
                   this.ShouldSerializeCheckBoxStyle( ) ||                   
                   base.ShouldSerialize( );
        }

        /// <summary>
        /// Resets all the settings to their default values.
        /// </summary>
        public override void Reset( )
        {
            // Going through the properties rather than the fields means a reset raises change
            // notifications for values that actually change.
            this.ResetCheckBoxStyle( );            
            this.ResetCheckBoxAlignment( );

            base.Reset( );
        }
        #endregion // ShouldSerialize/Reset

        #region Private/Internal Methods

        /// <summary>
        /// The one-argument overload always synchronizes the value from the text.
        /// </summary>
        internal void SetControlTextHelper( string value ) 
        {
			this.SetControlTextHelper(value, true);
		}

        /// <summary>
        /// Sets the display text and determines whether the value should be set
        /// </summary>
        /// <param name="value">The display text being set</param>
        /// <param name="synchronizeValue">Indicates whether the value should be synchronized based on the specified display text</param>
        internal void SetControlTextHelper(string value, bool synchronizeValue)
        {
			// Without synchronization the text is only recorded, so RaiseTextChanged later
			// compares against it and no item matching or Value assignment happens.
			if (!synchronizeValue)
			{
				this.controlText = value;
				return;
			}
			
			// Only do the work if the text has actually changed.
			//
			if ( value != this.controlText )
			{
				// Get the list separator trimmed (user may have entered separator with some white spaces).
				//
				string separator = this.ListSeparatorResolved.Trim( );
                // The separator is trimmed and split into single characters, so a multi-character
                // separator such as ", " splits on the comma alone, with whitespace handled by the
                // per-entry trim below.
                string[] valueStrings = value.Split( separator.ToCharArray( ), StringSplitOptions.RemoveEmptyEntries );

                // Keys compare case-insensitively and culture-invariantly, so "Red" and "red" both
                // match an item shown as "RED".
                IDictionary textsToLookup = new Hashtable( valueStrings.Length, 1.0f, StringComparer.InvariantCultureIgnoreCase );
                for ( int i = 0; i < valueStrings.Length; i++ ) 
                {
                    // The text might include leading or trailing whitespace. By trimming it off
                    // we help the subsequent lookups be more accurate.
                    //
                    string valueString = valueStrings[i].Trim();

                    // Duplicate entries collapse to one key, yet numberOfItemsToFind still counts
                    // them; for "a;a" the count is 2 while only one item can be found, so the
                    // early exit below does not fire and the whole list is scanned.
                    if ( ! textsToLookup.Contains( valueString ) )
                        textsToLookup.Add( valueString, null );
                }

                // Total number of items we are searching for.
                //
                int numberOfItemsToFind = valueStrings.Length;

                ValueListItemsCollection items = this.ultraComboEditor.Items;

                // Each item is matched at most once, because its key is removed after the first
                // hit; later items with the same display text are not added.
                int _numberOfItemsFound = 0;
                List<object> valueArray = new List<object>(numberOfItemsToFind);

                foreach (ValueListItem item in items)
                {
                    // Get the display text of the item. Use the data value's text if the
                    // item has no display text.
                    //
                    string itemDisplayText = item.DisplayText;
                    object itemDataValue = item.DataValue;

                    // Items with no display text fall back to their data value's string; items
                    // whose data value is also null are skipped, since an empty key can never be
                    // looked up.
                    if (string.IsNullOrEmpty(itemDisplayText))
                        itemDisplayText = itemDataValue == null ? string.Empty : itemDataValue.ToString();

                    if (itemDisplayText.Length > 0)
                    {
                        // If that text appears in the text entered by the user then include that
                        // item into the value.
                        //
                        if (textsToLookup.Contains(itemDisplayText))
                        {
                            _numberOfItemsFound++;

                            // Remove it from the list so we don't keep on continue to search for it.
                            //
                            textsToLookup.Remove(itemDisplayText);

                            // Add it to the value array.
                            //
                            valueArray.Add(itemDataValue);
                        }

                        // If we found all the items then break out of the loop.
                        if (_numberOfItemsFound == numberOfItemsToFind)
                            break;
                    }
                }

                // Set the value.
                this.ultraComboEditor.Value = valueArray;
            }
        }
        #endregion // Private/Internal Methods

        #region OnValueListSubObjectPropChanged

        /// <summary>
		/// Subobject prop change notification callback
		/// </summary>
		/// <param name="propChange">Encapsulates information about the prop change.</param>
		private void OnValueListSubObjectPropChanged( PropChangeInfo propChange )
		{
            // Return if we are in edit mode
            if (this.ultraComboEditor.Editor.IsInEditMode)
                return;

			// Only the originating change is examined, so nested notifications from a value list
			// item are handled by their root cause.
			PropChangeInfo trigger = propChange.FindTrigger(null);

            if (trigger != null)
            {
			    // Triggers whose PropId is not a ValueListPropIds are ignored.
			    if ( trigger.PropId is ValueListPropIds )
			    {
				    ValueListPropIds propId = (ValueListPropIds)trigger.PropId;

				    // If the check state has changed for any of the value list items, then
                    // call RaiseTextChanged method.
                    //
				    if ( propId == ValueListPropIds.CheckState )
				    {
					    // Fire the ValueChanged event.
					    //
                        this.ultraComboEditor.FireValueChanged(EventArgs.Empty);

                        // ValueChanged fires before TextChanged, so ValueChanged handlers reading
                        // Text may still see the previous text.
                        this.RaiseTextChanged();

                        // Check-state changes alter the displayed text, so child elements are
                        // marked dirty to be rebuilt on the next paint.
                        UIElement element = this.ultraComboEditor.UIElement;
                        if (element != null)
                            element.DirtyChildElements(true);
				    }

                }
            }
		}
        #endregion // OnValueListSubObjectPropChanged
             
        #region RaiseTextChanged

        /// <summary>
        /// Calls RaiseTextChanged of the parent object.
        /// </summary>
        private void RaiseTextChanged()
        {
            ICheckedItemList checkedItemList = this.ultraComboEditor.ValueList;

            // Text is rebuilt from the current checked value using the resolved separator.
            string text = checkedItemList.GetText(checkedItemList.Value, this.ListSeparatorResolved);

            // TextChanged is raised only when the rebuilt text differs from the last recorded
            // text, which also absorbs repeated check notifications with no visible change.
            if ( ! string.Equals(text, this.controlText) )
            {
                this.controlText = text;
                this.ultraComboEditor.RaiseTextChanged( );
            }
        }

        #endregion // RaiseTextChanged

        #region Dispose

        /// <summary>
        /// Cleanup. Unsubscribes from the valuelist spc event.
        /// </summary>
        public override void Dispose()
        {
            // The handler is removed only while the editor reference is still held; clearing it
            // afterwards makes a second Dispose call do nothing.
            if ( null != this.ultraComboEditor )
                this.ultraComboEditor.ValueList.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.OnValueListSubObjectPropChanged);

            this.ultraComboEditor = null;
        }
        #endregion // Dispose

        #region ISerializable Members

		#pragma warning disable 1591

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		protected CheckedListSettings(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Entries are read by name so unknown names are skipped and missing ones keep the
			// field defaults.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;
				string entryName = entry.Name;

				switch (entryName)
				{
					case "CheckBoxStyle":
						// The current field value is passed as the fallback used when the entry
						// cannot be converted.
						this.checkBoxStyle = (CheckStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(CheckStyle), this.checkBoxStyle);
						continue;
					case "CheckBoxAlignment":
						this.checkBoxAlignment = (ContentAlignment)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(ContentAlignment), this.checkBoxAlignment);
						continue;
				}
			}
		}

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
			// Only non-default settings are written, matching the ShouldSerialize rules, so absent
			// entries deserialize to the defaults.
			if (this.ShouldSerializeCheckBoxStyle())
                Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "CheckBoxStyle", this.checkBoxStyle );

            if (this.ShouldSerializeCheckBoxAlignment())
                Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "CheckBoxAlignment", this.checkBoxAlignment );

            // Base-class data is added after this class's own entries into the same
            // SerializationInfo.
            this.GetObjectData(info, context);
        }

		#pragma warning restore 1591

        #endregion // ISerializable Members

	}
}
