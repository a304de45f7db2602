using System;
using System.Text;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// A settings wrapper for an appearance
	/// </summary>
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public abstract class AppearanceSettings : DisposableObject
	{
		private Appearance appearance;
		private AppearanceInfo info;
		private ColorCategory colorCategory;

		internal AppearanceSettings( AppearanceInfo info ) : base()
		{
			this.info = info;
		}

		/// <summary>
		/// Returns the appearance
		/// </summary>
		public AppearanceBase Appearance
		{
			get
			{
				// The appearance is created on first use and wired so its changes are copied back
				// into the info.
				if (this.appearance == null)
				{
					this.appearance = new StyleAppearance(this.info);
	                this.appearance.SubObjectPropChanged += this.OnSubObjectPropChanged;
				}

				return this.appearance;

			}
		}

		/// <summary>
		/// Disposes of this instance
		/// </summary>
		protected override void OnDispose()
		{
		}

		/// <summary>
		/// Gets/sets the ColorCategory associated with this instance.
		/// </summary>
		public ColorCategory ColorCategory
		{
			get
			{
				// If the color category is null, return the default.
				return this.colorCategory ?? ColorCategory.Default;
			}
			set
			{
				// Only a different category is processed, so setting the same one again does
				// nothing.
				if (value != this.colorCategory)
				{
					// A named category must belong to this library's collection; None, Default and
					// null are always accepted.
					if (value != null && value != ColorCategory.None && value != ColorCategory.Default)
					{
						ApplicationStyleLibrary library = this.Library;

						if (library != null && !library.ColorCategories.Contains(value))
							throw new ArgumentException(SR.GetString("DifferentOwningApplicationLibrary"));
					}
					
					this.colorCategory = value;

					// When an instance is set to Default, just clear it.
					//
					if (this.colorCategory == null || this.colorCategory.IsDefault)
						this.info.ColorCategory = String.Empty;
					else
						this.info.ColorCategory = this.colorCategory.Name;
				}
			}
		}


		/// <summary>
		/// Returns the underlying info
		/// </summary>
		internal AppearanceInfo Info
		{
			get { return this.info; }
		}

		/// <summary>
		/// Returns the owning library
		/// </summary>
		protected abstract ApplicationStyleLibrary Library	{ get; }	

		/// <summary>
		/// Called to flush to the underlying info
		/// </summary>
		internal void Flush()
		{
		}

		/// <summary>
		/// Called to initialize the color category based on the data.
		/// </summary>
		internal void InitializeColorCategory()
		{
			string categoryName;
			ColorCategory category;

			if (this.info != null)
			{
				categoryName = this.info.ColorCategory;

                // Keeps the current category object when it still matches the stored name, so the
                // same instance is reused.
                if (this.colorCategory != null && this.colorCategory.IsSameColorCategory(categoryName, this.Library))
                {
                    category = this.colorCategory;
                }
                else
                {
                    // Without a library the category cannot be resolved and becomes null.
                    category = this.Library != null ? this.Library.ColorCategories.GetColorCategory(categoryName) : null;
                }
			}
			else
				category = null;

			this.colorCategory = category;
		}

	    private void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
	    {
	        // Only changes raised by this wrapper's own appearance are copied back to the info.
	        if (propChangeInfo.Source == this.appearance)
	        {
	            this.info.InitializeFrom(this.appearance);
	        }

	    }

	    /// <summary>
	    /// Returns the settings to their initialized state.
	    /// </summary>
	    public virtual void Reset()
		{
			this.ResetAppearance();
			// Null makes the info's category empty, and the getter then reports Default.
			this.ColorCategory = null;
		}

		/// <summary>
		/// Resets the appearance value
		/// </summary>
		public void ResetAppearance()
		{
			// Nothing is created just to reset it.
			if (null != this.appearance)
				this.appearance.Reset();
		}

		/// <summary>
		/// Returns true if these settings should be serialized.
		/// </summary>
		public bool ShouldSerialize()
		{
			return this.info.ShouldSerialize();
		}

		/// <summary>
		/// Returns true if the appearance should be serialized.
		/// </summary>
		public bool ShouldSerializeAppearance()
		{
			if (null != this.appearance)
				return this.appearance.ShouldSerialize();

			return false;
		}

        #region RefreshAppearanceFromInfo

        internal void RefreshAppearanceFromInfo()
        {
            if (null != this.appearance)
            {
                // Unhooks the handler while reloading so the reset and reload do not write back
                // into the info they are read from.
                this.appearance.SubObjectPropChanged -= this.OnSubObjectPropChanged;
                this.appearance.Reset();
                this.Info.Initialize(this.Appearance);
                this.appearance.SubObjectPropChanged += this.OnSubObjectPropChanged;
            }
        }

        #endregion //RefreshAppearanceFromInfo	

	}
}
