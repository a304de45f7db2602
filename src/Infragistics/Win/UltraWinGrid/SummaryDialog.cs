using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Dialog used to select the summaries of a column.
	/// </summary>
	public class SummaryDialog : Infragistics.Win.AppStyling.AppStyledDialogBase
	{
		private UltraGridColumn column;
		private SummaryControl		summaryControl;
		private System.Drawing.Icon			defaultIcon;
		/// <summary>
		/// Static, so once the Ultra summary control fails to construct, every later dialog in the
		/// process uses the inbox control without retrying.
		/// </summary>
		private static bool UseInbox;

		internal SummaryDialog( UltraGridColumn column )
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			this.InitializeDialogStrings( );

			if ( UseInbox )
				this.summaryControl = new SummaryControl( column );
			else
			{
				// Any exception from building the Ultra control is swallowed and the inbox control
				// is used instead; the flag is flipped so the failure is paid only once.
				try
				{
					this.summaryControl = new SummaryControlUltra( column );
				}
				catch ( Exception )
				{
					SummaryDialog.UseInbox = true;
					this.summaryControl = new SummaryControl( column );
				}
			}

			// Dock must be set before the control is added so it fills the dialog's client area
			// from the first layout.
			this.summaryControl.Dock = DockStyle.Fill;

			this.column = column;

			// The OK and Cancel buttons come from whichever summary control was built, so Enter
			// and Escape map to that control's buttons.
			this.AcceptButton = this.summaryControl.OKButton;
			this.CancelButton = this.summaryControl.CancelButton;

			this.Controls.Add( this.summaryControl );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed resources are released only on an explicit dispose, not from the finalizer
			// path.
			if ( disposing )
			{
				// The form's Icon is cleared before the cached default icon is disposed, so the
				// form never refers to a disposed icon.
				this.Icon = null;

				if ( this.defaultIcon != null )
				{
					// Reset it to null first in case anyone holds onto the Icon outside 
					// say in the WinForm designer where we might have a problem because
					// we are setting dispose to true.
					//
					this.Icon = null;

					// Only defaultIcon is disposed here; an icon taken from the summary control in
					// Show is not owned by this dialog.
					this.defaultIcon.Dispose();
					this.defaultIcon = null;
				}
			}

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SummaryDialog ) );
			this.SuspendLayout();
			// 
			// SummaryDialog
			// 
			resources.ApplyResources( this, "$this" );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SummaryDialog";
			this.ShowInTaskbar = false;
			this.ResumeLayout( false );
		}
		#endregion

		#region InitializeDialogStrings
		private void InitializeDialogStrings()
		{
			this.Text = Shared.SR.GetString( "LDR_SelectSummaries" );
			this.AccessibleName = this.Text;
			this.AccessibleDescription = Shared.SR.GetString( "LDR_SelectSummaries_AccessibleDescription" );
		}
		#endregion //InitializeDialogStrings

		#region ShowSummaryDialog
		/// <summary>
		/// Shows the dialog for the column it was constructed with.
		/// </summary>
		internal bool ShowSummaryDialog()
		{
			return this.Show( this.column );
		}
		#endregion //ShowSummaryDialog

		#region Show
		/// <summary>
		/// Shows the dialog modally for the given column and returns true only when the user
		/// pressed OK and the summaries actually changed.
		/// </summary>
		internal bool Show( UltraGridColumn column )
		{
			// The column must belong to a band and have a data type; any missing piece throws
			// before the dialog is shown.
			if ( null == column || null == column.Band || null == column.DataType )
				throw new ArgumentNullException( Shared.SR.GetString( "LE_ArgumentNullException_149" ), Shared.SR.GetString( "LE_ArgumentNullException_103" ) );

			this.summaryControl.Column = column;

			// Stays null if the grid's form cannot be found, in which case ShowDialog falls back
			// to the active window as owner.
			IWin32Window owner = null;

			// Any failure walking layout, grid or editor container is ignored so the dialog can
			// still be shown without an owner.
			try
			{
				owner = column.Layout.Grid.EditorContainerControl.FindForm();
			}
			catch ( Exception )
			{
			}

			// The icon is read at show time so a change to the icon setting after construction is
			// still picked up.
			this.Icon = this.summaryControl.IconDialog;

			DialogResult result = this.ShowDialog( owner );

			bool summariesChanged = false;

			// Cancel or closing the window leaves the column's summaries untouched; only OK writes
			// the selection back.
			if ( DialogResult.OK == result )
				summariesChanged = this.summaryControl.SynchronizeSummaries();

			return summariesChanged;
		}
		#endregion //Show

		#region App styling
		/// <summary>
		/// Invoked when the style library name changes.
		/// </summary>
		protected override void OnStyleLibraryNameChanged( string styleLibraryName )
		{
			// App-styling changes are forwarded so the hosted summary control is styled the same
			// as the dialog.
			this.summaryControl.StyleLibraryName = styleLibraryName;
		}

		/// <summary>
		/// Invoked when the style set name changes.
		/// </summary>
		protected override void OnStyleSetNameChanged( string styleSetName )
		{
			this.summaryControl.StyleSetName = styleSetName;
		}

		/// <summary>
		/// Invoked when the use of app styling changes.
		/// </summary>
		protected override void OnUseAppStylingChanged( bool useAppStyling )
		{
			this.summaryControl.UseAppStyling = useAppStyling;
		}
		#endregion //App styling

        #region Public properties
		#region ImageAverage
		/// <summary>
		/// Represents the image for the average function.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property allows you to specify the <see cref="Image"/> to use to depict
		/// the average summary function in the <b>SummaryDialog</b>. When the property is set to a null
		/// reference (Nothing in VB), which is the default, a predefined image is used.</p>
		/// </remarks>
		public Image ImageAverage
		{
			get
			{ 
				// The image properties hold no state of their own; they pass straight through to
				// the hosted summary control.
				return this.summaryControl.ImageAverage; 
			}
			set
			{
				this.summaryControl.ImageAverage = value;
			}
		}
		#endregion //ImageAverage

		#region ImageCount
		/// <summary>
		/// Represents the image for the count function.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property allows you to specify the <see cref="Image"/> to use to depict
		/// the count summary function in the <b>SummaryDialog</b>. When the property is set to a null
		/// reference (Nothing in VB), which is the default, a predefined image is used.</p>
		/// </remarks>
		public Image ImageCount
		{
			get
			{ 
				return this.summaryControl.ImageCount; 
			}
			set
			{
				this.summaryControl.ImageCount = value;
			}
		}
		#endregion //ImageCount

		#region ImageMaximum
		/// <summary>
		/// Represents the image for the maximum function.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property allows you to specify the <see cref="Image"/> to use to depict
		/// the maximum summary function in the <b>SummaryDialog</b>. When the property is set to a null
		/// reference (Nothing in VB), which is the default, a predefined image is used.</p>
		/// </remarks>
		public Image ImageMaximum
		{
			get
			{ 
				return this.summaryControl.ImageMaximum;
			}
			set
			{
				this.summaryControl.ImageMaximum = value;
			}
		}
		#endregion // ImageMaximum
    
		#region ImageMinimum
		/// <summary>
		/// Represents the image for the minimum function.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property allows you to specify the <see cref="Image"/> to use to depict
		/// the minimum summary function in the <b>SummaryDialog</b>. When the property is set to a null
		/// reference (Nothing in VB), which is the default, a predefined image is used.</p>
		/// </remarks>
		public Image ImageMinimum
		{
			get
			{ 
				return this.summaryControl.ImageMinimum; 
			}
			set
			{
				this.summaryControl.ImageMinimum = value; 
			}
		}
		#endregion //ImageMinimum

		#region ImageNone
		/// <summary>
		/// Represents the image for the none function.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property allows you to specify the <see cref="Image"/> to use to depict
		/// the disabling of the summary function in the <b>SummaryDialog</b>. When the property is set to a null
		/// reference (Nothing in VB), which is the default, a predefined image is used.</p>
		/// </remarks>
		public Image ImageNone
		{
			get
			{ 
				return this.summaryControl.ImageNone;
			}
			set
			{
				this.summaryControl.ImageNone = value;
			}
		}
		#endregion //ImageNone

		#region ImageSum
		/// <summary>
		/// Represents the image for the sum function.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property allows you to specify the <see cref="Image"/> to use to depict
		/// the sum summary function in the <b>SummaryDialog</b>. When the property is set to a null
		/// reference (Nothing in VB), which is the default, a predefined image is used.</p>
		/// </remarks>
		public Image ImageSum
		{
			get
			{
				return this.summaryControl.ImageSum;
			}
			set
			{
				this.summaryControl.ImageSum = value;
			}
		}
		#endregion //ImageSum

		/// <summary>
		/// Returns whether the dialog uses the Ultra summary control rather than the inbox one.
		/// </summary>
		public bool IsUsingInfragisticsControls{ get { return !SummaryDialog.UseInbox; } }

		#endregion //Public properties
	}

    /// <summary>
    /// Container settings object for the summary dialog
	/// </summary>
	public class SummaryDialogSettings : SubObjectBase
	{
		#region Private Vars

		/// <summary>
		/// Each setting keeps an explicit value, a lazily loaded default and an "assigned" flag;
		/// the flag drives both serialization and which value the resolved getter uses.
		/// </summary>
		private Icon iconDialog;
		private Icon iconDefault;
		/// <summary>
		/// Remembers which layout image the default icon was built from so the icon is rebuilt only
		/// when that image changes.
		/// </summary>
		private Image imageUsedToCreateDefaultIcon;
		private bool iconDialogAssigned;

		private Image	imageAverage;
		private Image	imageAverageFromResource;
		private bool	imageAverageAssigned;

		private Image	imageCount;
		private Image	imageCountFromResource;
		private bool	imageCountAssigned;

		private Image	imageMaximum;
		private Image	imageMaximumFromResource;
		private bool	imageMaximumAssigned;

		private Image	imageMinimum;
		private Image	imageMinimumFromResource;
		private bool	imageMinimumAssigned;

		private Image	imageNone;
		private Image	imageNoneFromResource;
		private bool	imageNoneAssigned;

		private Image	imageSum;
		private Image	imageSumFromResource;
		private bool	imageSumAssigned;

		private UltraGridLayout layout;

		#endregion Private Vars

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public SummaryDialogSettings( UltraGridLayout layout )
		{
			this.layout = layout;
		}

		#endregion //Constructor

		#region OnDispose
		/// <summary>
		/// Disposes of the object and its resources.
		/// </summary>
		protected override void OnDispose()
		{
			// Default images are disposed only when the style cache does not hold that same
			// object; a cached instance may still be in use elsewhere.
			object propVal;

			// if we the value was not the cached version, then dispose of it
			if ( this.imageAverageFromResource != null )
			{
				// If no cached value is found, the default image is not disposed at all, only
				// released.
				if ( StyleUtils.GetCachedPropertyVal( this.layout, StyleUtils.CustomProperty.SummaryDialogImageAverage, out propVal ) )
				{
					if ( 
						! object.Equals( propVal, this.imageAverageFromResource )	
						)
						this.imageAverageFromResource.Dispose();
				}

				this.imageAverageFromResource = null;
			}

			if ( this.imageCountFromResource != null )
			{
				if ( StyleUtils.GetCachedPropertyVal( this.layout, StyleUtils.CustomProperty.SummaryDialogImageCount, out propVal ) )
				{
					if ( 
						! object.Equals( propVal, this.imageCountFromResource )	
						)
						this.imageCountFromResource.Dispose();
				}

				this.imageCountFromResource = null;
			}

			if ( this.imageMaximumFromResource != null )
			{
				if ( StyleUtils.GetCachedPropertyVal( this.layout, StyleUtils.CustomProperty.SummaryDialogImageMaximum, out propVal ) )
				{
					if ( 
						! object.Equals( propVal, this.imageMaximumFromResource )	
						)
						this.imageMaximumFromResource.Dispose();
				}

				this.imageMaximumFromResource = null;
			}

			if ( this.imageMinimumFromResource != null )
			{
				if ( StyleUtils.GetCachedPropertyVal( this.layout, StyleUtils.CustomProperty.SummaryDialogImageMinimum, out propVal ) )
				{
					if ( 
						! object.Equals( propVal, this.imageMinimumFromResource )	
						)
						this.imageMinimumFromResource.Dispose();
				}

				this.imageMinimumFromResource = null;
			}

			if ( this.imageNoneFromResource != null )
			{
				if ( StyleUtils.GetCachedPropertyVal( this.layout, StyleUtils.CustomProperty.SummaryDialogImageNone, out propVal ) )
				{
					if ( 
						! object.Equals( propVal, this.imageNoneFromResource )	
						)
						this.imageNoneFromResource.Dispose();
				}

				this.imageNoneFromResource = null;
			}

			if ( this.imageSumFromResource != null )
			{
				if ( StyleUtils.GetCachedPropertyVal( this.layout, StyleUtils.CustomProperty.SummaryDialogImageSum, out propVal ) )
				{
					if ( 
						! object.Equals( propVal, this.imageSumFromResource )	
						)
						this.imageSumFromResource.Dispose();
				}

				this.imageSumFromResource = null;
			}

			// The default icon follows the same rule as the default images: disposed only when the
			// style cache holds a different object.
			if ( null != this.iconDefault )
			{
				if ( StyleUtils.GetCachedPropertyVal( this.layout, StyleUtils.CustomProperty.SummaryDialogIcon, out propVal ) )
				{
					if ( !object.Equals( propVal, this.iconDefault ) )
						this.iconDefault.Dispose( );
				}

				this.iconDefault = null;
			}
			
			// The explicitly assigned icon and images belong to the caller, so they are dropped
			// without being disposed.
			this.iconDialog = null;
			this.imageUsedToCreateDefaultIcon = null;

			this.imageAverage = null;
			this.imageCount = null;
			this.imageMaximum = null;
			this.imageMinimum = null;
			this.imageNone = null;
			this.imageSum = null;

			this.layout = null;			
			base.OnDispose();
		}
		#endregion OnDispose

		#region IconDialog

		/// <summary>
		/// Returns or sets the icon to use on the SummaryDialog.
		/// </summary>
		/// <remarks>
		/// 	<para class="body">Gets/Sets the <see cref="Icon"/> object to be used as the icon that is displayed on the SummaryDialog, which is used to add summary calculations to the grid. The icon for theSummaryDialog in most themes defaults to a small calculator. If no icon is specified for this property, then the default, based on the current theme, will be used.</para>
		/// </remarks>
		public Icon IconDialog
		{
			get{ return this.IconDialogResolved;} 
			set 
			{
				// Assigning a value equal to the default is treated as not assigned, so it is not
				// serialized and the default keeps being used; null also counts as unassigned.
				this.iconDialogAssigned = ! object.Equals( value, this.IconDefault );
				this.iconDialog = this.iconDialogAssigned ? value : null;

				// mark the cache as dirty
				StyleUtils.DirtyCachedPropertyVals( this.layout );
			}
		}

		/// <summary>
		/// Resets the <see cref="IconDialog"/> property to its default value.
		/// </summary>
		public void ResetIconDialog()
		{
			// Unlike the setter, reset does not dirty the style cache.
			this.iconDialogAssigned = false;
			this.iconDialog = null;
		}

		/// <summary>
		/// Returns true if the <see cref="IconDialog"/> property has been assigned.
		/// </summary>
		public bool ShouldSerializeIconDialog()
		{
			return this.iconDialogAssigned;
		}

		#region IconDialogResolved

		/// <summary>
		/// Returns the resolved <see cref="IconDialog"/> value (read-only).
		/// </summary>
		public Icon IconDialogResolved
		{
			get
			{
				// Resolution goes through the style cache; the default is offered as fallback only
				// when no explicit value was assigned.
				return (System.Drawing.Icon)StyleUtils.GetCachedPropertyVal( 
					this.layout, 
					StyleUtils.CustomProperty.SummaryDialogIcon, 
					this.iconDialog, 
					null,
					this.iconDialogAssigned ? null : this.IconDefault );
			}
		}

		#endregion // IconDialogResolved

		#endregion // IconDialog

		#region Public Image Properties
		#region ImageAverage
		/// <summary>
		/// Represents the image for the average function.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property allows you to specify the <see cref="Image"/> to use to depict
		/// the average summary function in the <b>SummaryDialog</b>. When the property is set to a null
		/// reference (Nothing in VB), which is the default, a predefined image is used.</p>
		/// </remarks>
		public Image ImageAverage
		{
			get{ return this.ImageAverageResolved;} 
			set 
			{
				// Comparing against the resource default forces that default image to load, even
				// when a custom image is being assigned.
				this.imageAverageAssigned = ! object.Equals ( value, this.ImageAverageFromResource );
				this.imageAverage = this.imageAverageAssigned ? value : null;

				// mark the cache as dirty
				StyleUtils.DirtyCachedPropertyVals( this.layout );
			}
		}

		/// <summary>
		/// Resets the <see cref="ImageAverage"/> property to its default value.
		/// </summary>
		public void ResetImageAverage() 
		{ 
			this.imageAverageAssigned = false;
			this.imageAverage = null;
		}

		/// <summary>
		/// Returns true if the <see cref="ImageAverage"/> property has been assigned.
		/// </summary>
		public bool ShouldSerializeImageAverage()
		{
			return this.imageAverageAssigned;
		}

		#region ImageAverageResolved

		/// <summary>
		/// Returns the resolved <see cref="ImageAverage"/> value (read-only).
		/// </summary>
		public Image ImageAverageResolved
		{
			get
			{
				return (System.Drawing.Image)StyleUtils.GetCachedPropertyVal( 
					this.layout, 
					StyleUtils.CustomProperty.SummaryDialogImageAverage, 
					this.imageAverage, 
					null,
					this.imageAverageAssigned ? null : this.ImageAverageFromResource);
			}
		}

		#endregion // ImageAverageResolved
		#endregion //ImageAverage

		#region ImageCount
		/// <summary>
		/// Represents the image for the count function.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property allows you to specify the <see cref="Image"/> to use to depict
		/// the count summary function in the <b>SummaryDialog</b>. When the property is set to a null
		/// reference (Nothing in VB), which is the default, a predefined image is used.</p>
		/// </remarks>
		public Image ImageCount
		{
			get{ return this.ImageCountResolved;} 
			set 
			{
				this.imageCountAssigned = ! object.Equals ( value, this.ImageCountFromResource );
				this.imageCount = this.imageCountAssigned ? value : null;

				// mark the cache as dirty
				StyleUtils.DirtyCachedPropertyVals( this.layout );
			}
		}

		/// <summary>
		/// Resets the <see cref="ImageCount"/> property to its default value.
		/// </summary>
		public void ResetImageCount() 
		{ 
			this.imageCountAssigned = false;
			this.imageCount = null;
		}

		/// <summary>
		/// Returns true if the <see cref="ImageCount"/> property has been assigned.
		/// </summary>
		public bool ShouldSerializeImageCount()
		{
			return this.imageCountAssigned;
		}

		#region ImageCountResolved

		/// <summary>
		/// Returns the resolved <see cref="ImageCount"/> value (read-only).
		/// </summary>
		public Image ImageCountResolved
		{
			get
			{
				return (System.Drawing.Image)StyleUtils.GetCachedPropertyVal( 
					this.layout, 
					StyleUtils.CustomProperty.SummaryDialogImageCount, 
					this.imageCount, 
					null,
					this.imageCountAssigned ? null : this.ImageCountFromResource);
			}
		}

		#endregion // ImageCountResolved
		#endregion //ImageCount

		#region ImageMaximum
		/// <summary>
		/// Represents the image for the maximum function.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property allows you to specify the <see cref="Image"/> to use to depict
		/// the maximum summary function in the <b>SummaryDialog</b>. When the property is set to a null
		/// reference (Nothing in VB), which is the default, a predefined image is used.</p>
		/// </remarks>
		public Image ImageMaximum
		{
			get{ return this.ImageMaximumResolved;} 
			set 
			{
				this.imageMaximumAssigned = ! object.Equals ( value, this.ImageMaximumFromResource );
				this.imageMaximum = this.imageMaximumAssigned ? value : null;

				// mark the cache as dirty
				StyleUtils.DirtyCachedPropertyVals( this.layout );
			}
		}

		/// <summary>
		/// Resets the <see cref="ImageMaximum"/> property to its default value.
		/// </summary>
		public void ResetImageMaximum() 
		{ 
			this.imageMaximumAssigned = false;
			this.imageMaximum = null;
		}

		/// <summary>
		/// Returns true if the <see cref="ImageMaximum"/> property has been assigned.
		/// </summary>
		public bool ShouldSerializeImageMaximum()
		{
			return this.imageMaximumAssigned;
		}

		#region ImageMaximumResolved

		/// <summary>
		/// Returns the resolved <see cref="ImageMaximum"/> value (read-only).
		/// </summary>
		public Image ImageMaximumResolved
		{
			get
			{
				return (System.Drawing.Image)StyleUtils.GetCachedPropertyVal( 
					this.layout, 
					StyleUtils.CustomProperty.SummaryDialogImageMaximum, 
					this.imageMaximum, 
					null,
					this.imageMaximumAssigned ? null : this.ImageMaximumFromResource);
			}
		}

		#endregion // ImageMaximumResolved
		#endregion //ImageMaximum
    
		#region ImageMinimum
		/// <summary>
		/// Represents the image for the minimum function.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property allows you to specify the <see cref="Image"/> to use to depict
		/// the minimum summary function in the <b>SummaryDialog</b>. When the property is set to a null
		/// reference (Nothing in VB), which is the default, a predefined image is used.</p>
		/// </remarks>
		public Image ImageMinimum
		{
			get{ return this.ImageMinimumResolved;} 
			set 
			{
				this.imageMinimumAssigned = ! object.Equals ( value, this.ImageMinimumFromResource );
				this.imageMinimum = this.imageMinimumAssigned ? value : null;

				// mark the cache as dirty
				StyleUtils.DirtyCachedPropertyVals( this.layout );
			}
		}

		/// <summary>
		/// Resets the <see cref="ImageMinimum"/> property to its default value.
		/// </summary>
		public void ResetImageMinimum() 
		{ 
			this.imageMinimumAssigned = false;
			this.imageMinimum = null;
		}

		/// <summary>
		/// Returns true if the <see cref="ImageMinimum"/> property has been assigned.
		/// </summary>
		public bool ShouldSerializeImageMinimum()
		{
			return this.imageMinimumAssigned;
		}

		#region ImageMinimumResolved

		/// <summary>
		/// Returns the resolved <see cref="ImageMinimum"/> value (read-only).
		/// </summary>
		public Image ImageMinimumResolved
		{
			get
			{
				return (System.Drawing.Image)StyleUtils.GetCachedPropertyVal( 
					this.layout, 
					StyleUtils.CustomProperty.SummaryDialogImageMinimum, 
					this.imageMinimum, 
					null,
					this.imageMinimumAssigned ? null : this.ImageMinimumFromResource);
			}
		}

		#endregion // ImageMinimumResolved
		#endregion //ImageMinimum

		#region ImageNone
		/// <summary>
		/// Represents the image for the none function.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property allows you to specify the <see cref="Image"/> to use to depict
		/// the disabling of the summary function in the <b>SummaryDialog</b>. When the property is set to a null
		/// reference (Nothing in VB), which is the default, a predefined image is used.</p>
		/// </remarks>
		public Image ImageNone
		{
			get{ return this.ImageNoneResolved;} 
			set 
			{
				this.imageNoneAssigned = ! object.Equals ( value, this.ImageNoneFromResource );
				this.imageNone = this.imageNoneAssigned ? value : null;

				// mark the cache as dirty
				StyleUtils.DirtyCachedPropertyVals( this.layout );
			}
		}

		/// <summary>
		/// Resets the <see cref="ImageNone"/> property to its default value.
		/// </summary>
		public void ResetImageNone() 
		{ 
			this.imageNoneAssigned = false;
			this.imageNone = null;
		}

		/// <summary>
		/// Returns true if the <see cref="ImageNone"/> property has been assigned.
		/// </summary>
		public bool ShouldSerializeImageNone()
		{
			return this.imageNoneAssigned;
		}	

		#region ImageNoneResolved

		/// <summary>
		/// Returns the resolved <see cref="ImageNone"/> value (read-only).
		/// </summary>
		public Image ImageNoneResolved
		{
			get
			{
				return (System.Drawing.Image)StyleUtils.GetCachedPropertyVal( 
					this.layout, 
					StyleUtils.CustomProperty.SummaryDialogImageNone, 
					this.imageNone, 
					null,
					this.imageNoneAssigned ? null : this.ImageNoneFromResource);
			}
		}

		#endregion // ImageNoneResolved
		#endregion //ImageNone

		#region ImageSum
		/// <summary>
		/// Represents the image for the sum function.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property allows you to specify the <see cref="Image"/> to use to depict
		/// the sum summary function in the <b>SummaryDialog</b>. When the property is set to a null
		/// reference (Nothing in VB), which is the default, a predefined image is used.</p>
		/// </remarks>
		public Image ImageSum
		{
			get{ return this.ImageSumResolved;} 
			set 
			{
				this.imageSumAssigned = ! object.Equals ( value, this.ImageSumFromResource );
				this.imageSum = this.imageSumAssigned ? value : null;

				// mark the cache as dirty
				StyleUtils.DirtyCachedPropertyVals( this.layout );
			}
		}

		/// <summary>
		/// Resets the <see cref="ImageSum"/> property to its default value.
		/// </summary>
		public void ResetImageSum() 
		{ 
			this.imageSumAssigned = false;
			this.imageSum = null;
		}

		/// <summary>
		/// Returns true if the <see cref="ImageSum"/> property has been assigned.
		/// </summary>
		public bool ShouldSerializeImageSum()
		{
			return this.imageSumAssigned;
		}

		#region ImageSumResolved

		/// <summary>
		/// Returns the resolved <see cref="ImageSum"/> value (read-only).
		/// </summary>
		public Image ImageSumResolved
		{
			get
			{
				return (System.Drawing.Image)StyleUtils.GetCachedPropertyVal( 
					this.layout, 
					StyleUtils.CustomProperty.SummaryDialogImageSum, 
					this.imageSum, 
					null,
					this.imageSumAssigned ? null : this.ImageSumFromResource);
			}
		}

		#endregion // ImageSumResolved
		#endregion //ImageSum
		#endregion //Public Image Properties	
    
		#region IconDefault
		private Icon IconDefault
		{
			get
			{
				// The default icon is derived from the layout's summary button image, so changing
				// that image changes the dialog icon.
				Image image = this.layout.SummaryButtonImage;

				// All the images which are 16x16 lose transparency when icons are
				// created off of them. So, we have to convert them to bitmaps first.
				//
				if ( ! object.Equals( this.imageUsedToCreateDefaultIcon, image ) )
				{
					// The temporary bitmap is disposed, but the icon handle created from it lives
					// on in iconDefault.
					using ( Bitmap bitmap = new Bitmap( image ) )
					{
						// With no color argument, the bitmap's bottom-left pixel color becomes
						// transparent.
						bitmap.MakeTransparent( );
						// A previously built default icon is replaced here without being disposed.
						this.iconDefault = Icon.FromHandle( bitmap.GetHicon( ) );

						this.imageUsedToCreateDefaultIcon = image;
					}
				}

				return this.iconDefault;
			}
		}
		#endregion // IconDefault
    
		#region ImageCountFromResource
		private Image ImageCountFromResource
		{
			get
			{
				// Loaded lazily on first use and kept until OnDispose; a null result from the
				// resource lookup causes a retry on every read.
				if ( null == this.imageCountFromResource )
					this.imageCountFromResource = UltraGridLayout.GetImageFromResourse( "Images.SummaryDialog_Count.png" );

				return this.imageCountFromResource;
			}
		}
		#endregion // ImageCountFromResource

		#region ImageMaximumFromResource
		private Image ImageMaximumFromResource
		{
			get
			{
				if ( null == this.imageMaximumFromResource )
					this.imageMaximumFromResource = UltraGridLayout.GetImageFromResourse( "Images.SummaryDialog_Max.png" );

				return this.imageMaximumFromResource;
			}
		}
		#endregion // ImageMaximumFromResource

		#region ImageMinimumFromResource
		private Image ImageMinimumFromResource
		{
			get
			{
				if ( null == this.imageMinimumFromResource )
					this.imageMinimumFromResource = UltraGridLayout.GetImageFromResourse( "Images.SummaryDialog_Min.png" );

				return this.imageMinimumFromResource;
			}
		}
		#endregion // ImageMinimumFromResource

		#region ImageNoneFromResource
		private Image ImageNoneFromResource
		{
			get
			{
				if ( null == this.imageNoneFromResource )
					this.imageNoneFromResource = UltraGridLayout.GetImageFromResourse( "Images.SummaryDialog_None.png" );

				return this.imageNoneFromResource;
			}
		}
		#endregion // ImageNoneFromResource

		#region ImageSumFromResource
		private Image ImageSumFromResource
		{
			get
			{
				if ( null == this.imageSumFromResource )
					this.imageSumFromResource = UltraGridLayout.GetImageFromResourse( "Images.SummaryDialog_Sum.png" );

				return this.imageSumFromResource;
			}
		}
		#endregion // ImageSumFromResource
		#region ImageAverageFromResource
		private Image ImageAverageFromResource
		{
			get
			{
				if ( null == this.imageAverageFromResource )
					this.imageAverageFromResource = UltraGridLayout.GetImageFromResourse( "Images.SummaryDialog_Average.png" );

				return this.imageAverageFromResource;
			}
		}
		#endregion // ImageAverageFromResource
    }
}
