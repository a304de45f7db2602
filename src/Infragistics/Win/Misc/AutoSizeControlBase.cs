using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The base class for UltraButton and UltraLabel that implement AutoSize behavior.
	/// </summary>
	[Designer("Infragistics.Win.Misc.Design.AutoSizeControlBaseDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0c" + "b", typeof(IDesigner))]
	public abstract class AutoSizeControlBase : ControlBase
	{
		private const bool AutoSizeDefault = false;

		/// <summary>
		/// Set when an AutoSize update arrives during BeginUpdate/EndUpdate. EndUpdate then resizes
		/// once instead of once per change.
		/// </summary>
		private bool isAutoSizePending;
		private bool autoSizeHeightOnly;

		private const int MAX_SIZE = 2000000000;

		private Size? lastPreferredSize;
		private Size? lastProposedSize;

		/// <summary>
		/// The size the control had before AutoSize was turned on. (-1,-1) means none was captured,
		/// for example when AutoSize was set before the handle existed, so turning AutoSize off
		/// leaves Size as it is.
		/// </summary>
		private Size nonAutoSize = new Size( -1, -1 );

		/// <summary>
		/// Constructor.
		/// </summary>
		protected AutoSizeControlBase( )
		{
		}

		/// <summary>
		/// Returns or sets whether the control automatically adjusts its height and width to fit contents.
		/// </summary>
		[LocalizedDescription("LD_AutoSizeControlBase_P_AutoSize")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(AutoSizeDefault)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Browsable(true)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public override bool AutoSize
		{
			get
			{
				return base.AutoSize;
			}

			set
			{
				if ( value != this.AutoSize )
				{
					// Call the base implementation in case the base implementation does something that is Control specific
					//
					base.AutoSize = value;

					if (value)
					{
						// Store the non-AutoSize size.
						if ( this.IsHandleCreated )
						{
							// Only captured once the handle exists. Before that, Size may still be
							// the designer default rather than the user's size.
							this.nonAutoSize = this.Size;
						}
					}
					else if ( this.nonAutoSize != new Size( -1, -1) )
					{
						// Restore the non autoeSize Size
						this.Size = this.nonAutoSize;
					}

					// Notify property change
					this.NotifyPropChange( ControlBasePropertyIds.AutoSize );
				}
			}
		}

		/// <summary>
		/// Calculates the preferred size of the control.
		/// </summary>
		/// <param name="proposedSize">The suggested size of the control.</param>
		/// <returns>The preferred size of the control.</returns>
		protected abstract Size CalculatePreferredSize( Size proposedSize );

		/// <summary>
		/// Calculates the width available for the contents of the control.
		/// </summary>
		/// <param name="width">The width of the control.</param>
		/// <returns>The width available for the contents.</returns>
		protected abstract int CalculateWidthAvailable( int width );

        /// <summary>
        /// Returns the size required to display the image and text of the control.
        /// </summary>
        /// <param name="proposedSize">The suggested size of the control.</param>
        /// <returns>The required size.</returns>
        protected internal Size GetRequiredImageAndTextSize(Size proposedSize)
        {
            // Caching is bracketed by try/finally so Begin/End stay paired even if the measurement
            // throws.
            try
            {
                DrawUtility.BeginGraphicsCaching();
                return this.CalculateRequiredImageAndTextSize(proposedSize);
            }
            finally
            {
                DrawUtility.EndGraphicsCaching();
            }

        }

        /// <summary>
        /// Override this to indicate if the required size includes space for drop shadows.
        /// </summary>
        protected internal virtual bool ReserveImageShadowSpace
        {
            get 
            { 
                // default behavior
                return false;
            }
        }

		internal bool IsWidthResizeAllowed
		{
			get
			{
				// When AutoSize is on, the AutoSizeHeightOnly property allows you to set a fixed
				// width and constrain the height to fit the cotents.
				// Allow resizing width by default.
				//
				if ( this.AutoSize )
					return this.AutoSizeHeightOnly;
				
				return true;
			}
		}

		/// <summary>
		/// Specifies whether the width of the control will dynamically adjust to fit the text.
		/// </summary>
		[Obsolete("The AutoSizeHeightOnly functionality can now be achieved by setting AutoSize to True and setting the Width of the MaximumSize of the control.", false)]
		protected virtual bool AutoSizeHeightOnly
		{
			get
			{
				return this.autoSizeHeightOnly;
			}

			set
			{
				if ( value != this.autoSizeHeightOnly )
				{
					this.autoSizeHeightOnly = value;

					// Update the maximum size of the control.
					//
					UpdateMaximumSize( this.Width );

					// This will cause us to reflect changes in this
					// property regardless of the AutoSize property.
					// 
					UpdateAutoSize();
				}
			}
		}

		private void ApplyBoundsConstraints( ref Size proposedSize )
		{
			Size minimumSize = this.MinimumSize;
			Size maximumSize = this.MaximumSize;
            // A zero or Int32.MaxValue maximum means "no limit". It is replaced by MAX_SIZE so
            // both axes have a finite cap that later size arithmetic can add to without
            // overflowing.
            if (maximumSize.Width == 0 || maximumSize.Width >= Int32.MaxValue)
                maximumSize.Width = MAX_SIZE;
            if (maximumSize.Height == 0 || maximumSize.Height >= Int32.MaxValue)
                maximumSize.Height = MAX_SIZE;

			// Clamp to the maximum first, then the minimum, so a MinimumSize larger than
			// MaximumSize wins. With Min 50x0 and Max 40x0, a proposed width of 100 becomes 40,
			// then 50.
			proposedSize.Width	= Math.Max( minimumSize.Width, Math.Min( proposedSize.Width, maximumSize.Width ) );
			proposedSize.Height = Math.Max( minimumSize.Height, Math.Min( proposedSize.Height, maximumSize.Height ) );
		}

		private bool shouldUpdateMaximumSize = true;

		/// <summary>
		/// Overridden. Called to change the location and size of the control.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// Update the MaximumSize to the width specified so that width stays constant 
			// while the height gets adjusted appropriately.
			//
			this.UpdateMaximumSize( width );

			// Set the flag to true for the base call so that size changes made during the bounds
			// change can still update MaximumSize. The saved value is restored afterwards, because
			// SyncSizeToPreferredSize clears it while it runs.
			bool oldShouldUpdateValue = this.shouldUpdateMaximumSize;
			try
			{
				this.shouldUpdateMaximumSize = true;
				base.SetBoundsCore(x, y, width, height, specified);
			}
			finally
			{
				this.shouldUpdateMaximumSize = oldShouldUpdateValue;
			}

			// Update the MaximumSize so that we are consistent once height is adjusted.
			//
			this.UpdateMaximumSize( this.Width );
		}

		/// <summary>
		/// <see cref="UltraButton.AutoSize"/>
		/// </summary>
		protected void UpdateAutoSize()
		{
			// If we're being told to update the AutoSize, something might have changed
			// about our implicit sizing.
			//
			this.lastPreferredSize = null;
			this.lastProposedSize = null;

			// if autosize is false, or if we're not created, or if
			// we're disposed or disposing, no need to do anything.
			//
			if ( !this.AutoSize ||
				 !this.Created  ||
				 this.IsDisposed ||
				 this.Disposing )
				return;

			// If we are updating, set a flag that will be used at the end of the update
			// to adjust the autosize.
			//
			if ( this.IsUpdating )
			{
				this.isAutoSizePending = true;
				return;
			}

			this.SyncSizeToPreferredSize();
		}

		/// <summary>
		/// Overridden. Called when the underlying Windows control is created.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnHandleCreated(EventArgs e)
		{
			// Call the base first
			//
			base.OnHandleCreated (e);

			// Skipped during handle recreation, because the contents have not changed and a resize
			// then would be redundant.
			if ( this.AutoSize && this.RecreatingHandle == false )
			{
				this.UpdateAutoSize();
			}
		}

		/// <summary>
		/// Overriden. Called when the text property changes.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnTextChanged(EventArgs e)
		{
			this.UpdateAutoSize();

			// Let the base clean up the appearance.
			//
			base.OnTextChanged(e);
		}

		/// <summary>
		/// Overriden. Called when a property changes.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnPropertyChanged(Infragistics.Win.PropertyChangedEventArgs e)
		{
			this.UpdateAutoSize();

			// Child elements are dirtied so the next paint re-lays them out with the changed
			// property.
			this.ControlUIElement.DirtyChildElements();

			// Let the base clean up the appearance.
			//
			base.OnPropertyChanged(e);
		}

		internal Size GetImageSize( ref AppearanceData appearance )
		{
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.Image ))
				return Size.Empty;

			// An explicit ImageSize overrides the image's own size. The image is loaded only when
			// no size is set.
			Size imageSize = this.ImageSize;

			if ( imageSize.IsEmpty )
			{
				Image image = appearance.GetImage( this.ImageList );

				if ( image == null )
					return Size.Empty;

				imageSize = image.Size;
			}
			return imageSize;
		}

		/// <summary>
		/// Called to resume layout logic. 
		/// </summary>
		/// <param name="invalidate">Indicates if the control should be invalidated</param>
		/// <remarks>
		/// <p class="body">
		/// This method decrements an internal counter. When the count is &gt; 0, a
		/// control's layout behaviors, such as adjusting its size implictly, will
		/// be bypassed. This allow several properties to be set without causing
		/// unnecessary processing. Call BeginUpdate to increment the counter and
		/// EndUpdate to resume layout.
		/// </p>
		/// </remarks>
		/// <seealso cref="UltraButton.AutoSize"/>
		/// <seealso cref="BeginUpdate"/>
		public override void EndUpdate( bool invalidate )
		{
			// The pending flag is cleared before resizing so a resize that triggers UpdateAutoSize
			// is not deferred again.
			if ( this.isAutoSizePending )
			{
				this.isAutoSizePending = false;
				this.SyncSizeToPreferredSize();
			}
			
			base.EndUpdate (invalidate);
		}

		private Size CalculateRequiredImageAndTextSize( Size proposedSize )
		{
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;
            this.ResolveAppearance(ref appearance, ref requestedProps);

            HotkeyPrefix hotkeyPrefix = this.HotkeyStyle;

			Size imageSize = this.GetImageSize( ref appearance );

            // Two extra pixels on each axis leave room for the drop shadow drawn beside the image.
            if (this.ReserveImageShadowSpace && appearance.HasPropertyBeenSet(AppearancePropFlags.Image))            
            {
                imageSize.Width  += 2;
                imageSize.Height += 2;
            }

            ContentAlignment imageAlign = AppearanceData.ContentAlignmentFromHVAlign( appearance.ImageHAlign, appearance.ImageVAlign);

			string text = this.Text;

			Size textSize = proposedSize;

			// A centered image overlaps the text, so only a left or right aligned image takes
			// width away from it. For example, a proposed width of 100 with a 16px image leaves 84
			// for the text.
			if ( !imageSize.IsEmpty &&
				 appearance.ImageHAlign != HAlign.Center	)
			{
				textSize.Width -= imageSize.Width;
			}

            textSize = ImageAndTextUIElement.CalculateTextSize(text, hotkeyPrefix, false, this, ref appearance, this.WrapText, textSize);
		 
			Size requiredImageAndTextSize = 
				ImageAndTextUIElement.CalculateImageAndTextSize(	imageSize, 
				textSize,
				Size.Empty, 
				Size.Empty,
				this.Padding, 
				false, 
				UIElementBorderStyle.None, 
				0, 
				imageAlign );

			return requiredImageAndTextSize;
		}


		/// <summary>
		/// Returns the preferred size of the control
		/// </summary>
		/// <param name="proposedSize">Size of proposed bounding box.</param>
		/// <returns>Calculated size based on proposed size.</returns>
        public override Size GetPreferredSize(Size proposedSize)
        {
            // The FlowLayoutPanel was failing when we were trying to pass it a huge size.
            // This is a workaround for that.
            if (proposedSize.Width == 0 ||
                proposedSize.Width == 1)
                proposedSize.Width = MAX_SIZE;
            // Inside a FlowLayoutPanel the height is always treated as unbounded, whatever the
            // panel proposes.
            if (proposedSize.Height == 0 ||
                proposedSize.Height == 1 ||
                Utilities.GetParent(this) is FlowLayoutPanel)
                proposedSize.Height = MAX_SIZE;

            this.ApplyBoundsConstraints(ref proposedSize);

            Size preferredSize;

            // Check if what we're supposed to be measuring has changed since the last time
            // we measured and use the cached size, if any.
            //
            if (this.lastPreferredSize != null && this.lastProposedSize != null &&
                this.lastProposedSize == proposedSize)
                preferredSize = (Size)this.lastPreferredSize;
            else
                preferredSize = CalculatePreferredSize(proposedSize);

            // The result is constrained again because a derived CalculatePreferredSize, such as
            // one that returns a shape image size, may fall outside MinimumSize or MaximumSize.
            ApplyBoundsConstraints(ref preferredSize);

            // Save this info off.
            this.lastPreferredSize = preferredSize;
            this.lastProposedSize = proposedSize;

            return preferredSize;
        }

		/// <summary>
		/// Overridden. Called when the application style changes.
		/// </summary>
		protected internal override void OnAppStyleChanged()
		{
			base.OnAppStyleChanged();
			this.UpdateAutoSize();
		}

		/// <summary>
		/// Overridden. This method is called when the font changes.
		/// </summary>
		/// <param name="e">Arguments</param>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);

			// Re-set the autosize in case the size of the text changed.
			//
			this.UpdateAutoSize();
		}
	
		private void SyncSizeToPreferredSize()
		{
			bool oldShouldUpdateValue = this.shouldUpdateMaximumSize;

			DrawUtility.BeginGraphicsCaching();

			try
			{
				// Suppress MaximumSize updates while applying the preferred size. Otherwise
				// SetBoundsCore would pin MaximumSize.Width to the new width mid-layout and feed
				// that back into later measurements.
				this.shouldUpdateMaximumSize = false; 
				this.Size = this.PreferredSize;
			}
			finally
			{
				DrawUtility.EndGraphicsCaching();
				this.shouldUpdateMaximumSize = oldShouldUpdateValue;
			}
        }

		private void UpdateMaximumSize( int width )
		{
			// MaximumSize only tracks the width when AutoSizeHeightOnly is set. Height 0 leaves
			// the height unbounded, which ApplyBoundsConstraints maps to MAX_SIZE.
			if ( this.AutoSizeHeightOnly &&
				 this.shouldUpdateMaximumSize )
				this.MaximumSize = new Size( width, 0 );
		}
    }
}
