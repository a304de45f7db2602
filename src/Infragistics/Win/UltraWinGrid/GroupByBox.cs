using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The box above the rows in the Outlook group-by view: a button for each column the rows are
	/// grouped by, with the band's label before the buttons of a child band. Dragging a column
	/// header into the box groups the rows by it.
	/// </summary>
	[Serializable]
	public sealed class GroupByBox : SpecialBoxBase, ISerializable
	{
		#region ButtonDefinition

		/// <summary>
		/// A button of the box: a band's label when column is null, else a group-by column.
		/// </summary>
		internal class ButtonDefinition
		{
			internal UltraGridBand band;
			internal UltraGridColumn column;

			internal ButtonDefinition( UltraGridBand band, UltraGridColumn column )
			{
				this.band = band;
				this.column = column;
			}

			/// <summary>
			/// The text of the button: the column's or the band's caption.
			/// </summary>
			internal string Caption
			{
				get
				{
					if ( null != this.column )
						return this.column.Header.Caption;

					return null == this.band ? null : this.band.Header.Caption;
				}
			}
		}

		#endregion // ButtonDefinition

		#region Member Variables

		private GroupByBoxStyle style = GroupByBoxStyle.Full;
		private UIElementBorderStyle buttonBorderStyle = UIElementBorderStyle.Default;
		private UIElementBorderStyle bandLabelBorderStyle = UIElementBorderStyle.Default;
		private DefaultableBoolean showBandLabels = DefaultableBoolean.Default;
		private AppearanceHolder buttonAppearanceHolder;
		private AppearanceHolder bandLabelAppearanceHolder;
		private AppearanceHolder promptAppearanceHolder;

		#endregion // Member Variables

		#region Spacing

		// The spacing, in pixels, GroupByBoxUIElement lays the buttons and connectors out with.

		internal int BTN_CONNECTOR_LEFT_INDENT
		{
			get { return 8; }
		}

		internal int BTN_CONNECTOR_BOTTOM_INDENT
		{
			get { return 4; }
		}

		internal int BTN_BAND_HEIGHT_OFFSET
		{
			get { return GroupByBoxStyle.Compact == this.style ? 2 : 8; }
		}

		internal int BTN_MIN_SPACING_HORZ
		{
			get { return 10; }
		}

		#endregion // Spacing

		#region Constructor

		/// <summary>
		/// Creates the group-by box of the layout.
		/// </summary>
		public GroupByBox( UltraGridLayout layout ) : base( layout )
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Whether the buttons are staggered (Full) or on one line (Compact).
		/// </summary>
		[DefaultValue( GroupByBoxStyle.Full )]
		public GroupByBoxStyle Style
		{
			get { return this.style; }
			set
			{
				if ( value == this.style )
					return;

				if ( !Enum.IsDefined( typeof( GroupByBoxStyle ), value ) )
					throw new InvalidEnumArgumentException( "Style", (int)value, typeof( GroupByBoxStyle ) );

				this.style = value;
				this.NotifyPropChange( PropertyIds.GroupByBoxStyle );
			}
		}

		/// <summary>
		/// The border style of the column buttons.
		/// </summary>
		[DefaultValue( UIElementBorderStyle.Default )]
		public UIElementBorderStyle ButtonBorderStyle
		{
			get { return this.buttonBorderStyle; }
			set
			{
				if ( value == this.buttonBorderStyle )
					return;

				this.buttonBorderStyle = value;
				this.NotifyPropChange( PropertyIds.BorderStyle );
			}
		}

		internal UIElementBorderStyle ButtonBorderStyleResolved
		{
			get { return UIElementBorderStyle.Default == this.buttonBorderStyle ? UIElementBorderStyle.Raised : this.buttonBorderStyle; }
		}

		/// <summary>
		/// The border style of the band labels.
		/// </summary>
		[DefaultValue( UIElementBorderStyle.Default )]
		public UIElementBorderStyle BandLabelBorderStyle
		{
			get { return this.bandLabelBorderStyle; }
			set
			{
				if ( value == this.bandLabelBorderStyle )
					return;

				this.bandLabelBorderStyle = value;
				this.NotifyPropChange( PropertyIds.BandLabelBorderStyle );
			}
		}

		internal UIElementBorderStyle BandLabelBorderStyleResolved
		{
			get { return UIElementBorderStyle.Default == this.bandLabelBorderStyle ? UIElementBorderStyle.None : this.bandLabelBorderStyle; }
		}

		/// <summary>
		/// Whether a child band's label goes before its buttons; by default it does.
		/// </summary>
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean ShowBandLabels
		{
			get { return this.showBandLabels; }
			set
			{
				if ( value == this.showBandLabels )
					return;

				this.showBandLabels = value;
				this.NotifyPropChange( PropertyIds.ShowBandLabels );
			}
		}

		/// <summary>
		/// The box shows only in the Outlook group-by view, and not while Hidden is set.
		/// </summary>
		internal bool HiddenResolved
		{
			get
			{
				if ( this.Hidden )
					return true;

				UltraGridLayout layout = this.Layout;
				return null == layout || ViewStyleBand.OutlookGroupBy != layout.ViewStyleBand;
			}
		}

		/// <summary>
		/// The box is shown unless Hidden is set.
		/// </summary>
		internal override bool DefaultHidden
		{
			get { return false; }
		}

		/// <summary>
		/// The prompt shown while no column is grouped by.
		/// </summary>
		internal override string DefaultPrompt
		{
			get { return SR.GetString( "GroupByBoxDefaultPrompt" ); }
		}

		/// <summary>
		/// The box's element, or null when it is not shown.
		/// </summary>
		internal UIElement UIElement
		{
			get
			{
				UIElement element = null == this.Layout ? null : this.Layout.GetUIElement( false );
				return null == element ? null : element.GetDescendant( typeof( GroupByBoxUIElement ) );
			}
		}

		#endregion // Properties

		#region Appearances

		private AppearanceHolder GetHolder( ref AppearanceHolder holder )
		{
			return GridUtils.GetAppearanceHolder( ref holder, this.SubObjectPropChangeHandler, this.Layout );
		}

		private void SetAppearance( ref AppearanceHolder holder, AppearanceBase value, PropertyIds propId )
		{
			if ( GridUtils.HasAppearance( holder ) && holder.Appearance == value )
				return;

			this.GetHolder( ref holder ).Appearance = value;
			this.NotifyPropChange( propId );
		}

		/// <summary>
		/// The appearance of the column buttons.
		/// </summary>
		public AppearanceBase ButtonAppearance
		{
			get { return this.GetHolder( ref this.buttonAppearanceHolder ).Appearance; }
			set { this.SetAppearance( ref this.buttonAppearanceHolder, value, PropertyIds.ButtonAppearance ); }
		}

		/// <summary>
		/// True once the button appearance was set.
		/// </summary>
		public bool HasButtonAppearance
		{
			get { return GridUtils.HasAppearance( this.buttonAppearanceHolder ); }
		}

		/// <summary>
		/// The appearance of the band labels.
		/// </summary>
		public AppearanceBase BandLabelAppearance
		{
			get { return this.GetHolder( ref this.bandLabelAppearanceHolder ).Appearance; }
			set { this.SetAppearance( ref this.bandLabelAppearanceHolder, value, PropertyIds.Appearance ); }
		}

		/// <summary>
		/// True once the band label appearance was set.
		/// </summary>
		public bool HasBandLabelAppearance
		{
			get { return GridUtils.HasAppearance( this.bandLabelAppearanceHolder ); }
		}

		/// <summary>
		/// The appearance of the prompt.
		/// </summary>
		public AppearanceBase PromptAppearance
		{
			get { return this.GetHolder( ref this.promptAppearanceHolder ).Appearance; }
			set { this.SetAppearance( ref this.promptAppearanceHolder, value, PropertyIds.PromptAppearance ); }
		}

		/// <summary>
		/// True once the prompt appearance was set.
		/// </summary>
		public bool HasPromptAppearance
		{
			get { return GridUtils.HasAppearance( this.promptAppearanceHolder ); }
		}

		/// <summary>
		/// The prompt's appearance, then the box's.
		/// </summary>
		internal override void InternalResolvePromptAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			if ( this.HasPromptAppearance )
				this.PromptAppearance.MergeData( ref appData, ref flags );

			this.ResolveAppearance( ref appData, ref flags );
		}

		/// <summary>
		/// Resolves the appearance of a band label: its own appearance, the grey text of a label,
		/// then the box's.
		/// </summary>
		internal void ResolveBandLabelAppearance( ref AppearanceData appData, AppearancePropFlags requestedProps )
		{
			if ( this.HasBandLabelAppearance )
				this.BandLabelAppearance.MergeData( ref appData, ref requestedProps );

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appData.ForeColor = SystemColors.GrayText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			this.ResolveAppearance( ref appData, ref requestedProps );
		}

		/// <summary>
		/// Resolves the appearance of a column button.
		/// </summary>
		internal void ResolveGroupByButtonAppearance( ref AppearanceData appData, AppearancePropFlags requestedProps, ButtonDefinition button )
		{
			this.ResolveGroupByButtonAppearance( ref appData, ref requestedProps, button, true );
		}

		/// <summary>
		/// Resolves the appearance of a column button: the box's button appearance, then the
		/// column header's colours when resolveDefaultColors is true, then the control colours and
		/// the box's font.
		/// </summary>
		internal void ResolveGroupByButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps, ButtonDefinition button, bool resolveDefaultColors )
		{
			if ( this.HasButtonAppearance )
				this.ButtonAppearance.MergeData( ref appData, ref requestedProps );

			if ( resolveDefaultColors )
			{
				if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appData.BackColor = SystemColors.Control;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				{
					appData.ForeColor = SystemColors.ControlText;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}

				if ( ( requestedProps & AppearancePropFlags.ImageHAlign ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
				{
					appData.ImageHAlign = HAlign.Left;
					requestedProps &= ~AppearancePropFlags.ImageHAlign;
				}

				if ( ( requestedProps & AppearancePropFlags.ImageVAlign ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
				{
					appData.ImageVAlign = VAlign.Middle;
					requestedProps &= ~AppearancePropFlags.ImageVAlign;
				}
			}

			// The font comes from the box and the layout.
			this.ResolveAppearance( ref appData, ref requestedProps );
		}

		/// <summary>
		/// The image of a button and the size it is drawn at: the appearance's image, scaled down
		/// to fit the height when it is taller.
		/// </summary>
		internal void CalcDisplayedImageSize( AppearanceData appData, int height, out Image image, out Size imageSize )
		{
			UltraGridBase grid = null == this.Layout ? null : this.Layout.Grid;
			image = appData.GetImage( null == grid ? null : grid.ImageList );

			if ( null == image )
			{
				imageSize = Size.Empty;
				return;
			}

			imageSize = image.Size;

			if ( height > 0 && imageSize.Height > height )
				imageSize = new Size( Math.Max( 1, imageSize.Width * height / imageSize.Height ), height );
		}

		#endregion // Appearances

		#region Buttons

		/// <summary>
		/// The buttons of the box: for each band whose rows are grouped, its label (for a child
		/// band, unless ShowBandLabels is False) and then a button for each group-by column in
		/// grouping order.
		/// </summary>
		internal ButtonDefinition[] GetButtons()
		{
			List<ButtonDefinition> buttons = new List<ButtonDefinition>();
			UltraGridLayout layout = this.Layout;

			if ( null == layout )
				return buttons.ToArray();

			foreach ( UltraGridBand band in layout.SortedBands )
			{
				if ( band.HiddenResolved )
					continue;

				List<UltraGridColumn> groupByColumns = new List<UltraGridColumn>();

				foreach ( UltraGridColumn column in band.SortedColumns )
				{
					if ( column.IsGroupByColumn )
						groupByColumns.Add( column );
				}

				if ( 0 == groupByColumns.Count )
					continue;

				if ( null != band.ParentBand && DefaultableBoolean.False != this.showBandLabels )
					buttons.Add( new ButtonDefinition( band, null ) );

				foreach ( UltraGridColumn column in groupByColumns )
					buttons.Add( new ButtonDefinition( band, column ) );
			}

			return buttons.ToArray();
		}

		/// <summary>
		/// The size of a button: its caption in the button font, with room for the borders, the
		/// sort indicator of a column button and the image.
		/// </summary>
		internal Size GetButtonSize( ButtonDefinition button )
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.FontData | AppearancePropFlags.Image;

			if ( null != button.column )
				this.ResolveGroupByButtonAppearance( ref appData, ref flags, button, false );
			else
				this.ResolveBandLabelAppearance( ref appData, flags );

			string caption = button.Caption;
			Size size = this.Layout.CalculateFontSize( ref appData, string.IsNullOrEmpty( caption ) ? "WWWWy" : caption );

			// Borders and padding.
			size.Width += 12;
			size.Height += 6;

			if ( null != button.column )
				size.Width += size.Height;

			Image image;
			Size imageSize;
			this.CalcDisplayedImageSize( appData, size.Height - 4, out image, out imageSize );
			if ( null != image )
				size.Width += imageSize.Width + 2;

			return size;
		}

		/// <summary>
		/// The height the box needs: the prompt's when no column is grouped by, else the staggered
		/// or single line of buttons, with the spacing above and below.
		/// </summary>
		internal int IdealHeight
		{
			get
			{
				ButtonDefinition[] buttons = this.GetButtons();
				int offset = this.BTN_BAND_HEIGHT_OFFSET;

				if ( 0 == buttons.Length )
					return this.PromptSize.Height + 2 * offset + 4;

				int buttonHeight = 0;
				foreach ( ButtonDefinition button in buttons )
					buttonHeight = Math.Max( buttonHeight, this.GetButtonSize( button ).Height );

				int height = buttonHeight;
				if ( GroupByBoxStyle.Full == this.style )
					height += ( buttons.Length - 1 ) * buttonHeight / 2;

				return height + 2 * offset + 4;
			}
		}

		#endregion // Buttons

		#region ShouldSerialize and Reset

		/// <summary>
		/// True when any setting differs from its default.
		/// </summary>
		public override bool ShouldSerialize()
		{
			return base.ShouldSerialize() ||
				GroupByBoxStyle.Full != this.style ||
				UIElementBorderStyle.Default != this.buttonBorderStyle ||
				UIElementBorderStyle.Default != this.bandLabelBorderStyle ||
				DefaultableBoolean.Default != this.showBandLabels ||
				this.HasButtonAppearance ||
				this.HasBandLabelAppearance ||
				this.HasPromptAppearance;
		}

		/// <summary>
		/// Sets every setting back to its default.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			this.Style = GroupByBoxStyle.Full;
			this.ButtonBorderStyle = UIElementBorderStyle.Default;
			this.BandLabelBorderStyle = UIElementBorderStyle.Default;
			this.ShowBandLabels = DefaultableBoolean.Default;

			if ( null != this.buttonAppearanceHolder )
				this.buttonAppearanceHolder.Reset();

			if ( null != this.bandLabelAppearanceHolder )
				this.bandLabelAppearanceHolder.Reset();

			if ( null != this.promptAppearanceHolder )
				this.promptAppearanceHolder.Reset();
		}

		/// <summary>
		/// Detaches and resets the appearance holders.
		/// </summary>
		protected override void OnDispose()
		{
			foreach ( AppearanceHolder holder in new AppearanceHolder[] { this.buttonAppearanceHolder, this.bandLabelAppearanceHolder, this.promptAppearanceHolder } )
			{
				if ( null != holder )
				{
					holder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					holder.Reset();
				}
			}

			this.buttonAppearanceHolder = null;
			this.bandLabelAppearanceHolder = null;
			this.promptAppearanceHolder = null;

			base.OnDispose();
		}

		/// <summary>
		/// Passes a change of one of the box's appearances to the layout.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			if ( this.OnSubObjectPropChangedHelper( propChange ) )
				return;

			if ( this.HasButtonAppearance && this.buttonAppearanceHolder.RootAppearance == propChange.Source )
				this.NotifyPropChange( PropertyIds.ButtonAppearance, propChange );
			else if ( this.HasBandLabelAppearance && this.bandLabelAppearanceHolder.RootAppearance == propChange.Source )
				this.NotifyPropChange( PropertyIds.Appearance, propChange );
			else if ( this.HasPromptAppearance && this.promptAppearanceHolder.RootAppearance == propChange.Source )
				this.NotifyPropChange( PropertyIds.PromptAppearance, propChange );
			else
				this.NotifyPropChange( PropertyIds.GroupByBox, propChange );
		}

		#endregion // ShouldSerialize and Reset

		#region ISerializable

		[SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			this.GetObjectData( info, context );

			if ( GroupByBoxStyle.Full != this.style )
				Utils.SerializeProperty( info, "Style", this.style );

			if ( UIElementBorderStyle.Default != this.buttonBorderStyle )
				Utils.SerializeProperty( info, "ButtonBorderStyle", this.buttonBorderStyle );

			if ( UIElementBorderStyle.Default != this.bandLabelBorderStyle )
				Utils.SerializeProperty( info, "BandLabelBorderStyle", this.bandLabelBorderStyle );

			if ( DefaultableBoolean.Default != this.showBandLabels )
				Utils.SerializeProperty( info, "ShowBandLabels", this.showBandLabels );

			if ( this.HasButtonAppearance )
				Utils.SerializeProperty( info, "ButtonAppearanceHolder", this.buttonAppearanceHolder );

			if ( this.HasBandLabelAppearance )
				Utils.SerializeProperty( info, "BandLabelAppearanceHolder", this.bandLabelAppearanceHolder );

			if ( this.HasPromptAppearance )
				Utils.SerializeProperty( info, "PromptAppearanceHolder", this.promptAppearanceHolder );
		}

		private GroupByBox( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			SerializationInfoEnumerator e = info.GetEnumerator();

			while ( e.MoveNext() )
			{
				SerializationEntry entry = e.Current;

				switch ( entry.Name )
				{
					case "Style":
						this.style = (GroupByBoxStyle)Utils.DeserializeProperty( entry, typeof( GroupByBoxStyle ), this.style );
						break;
					case "ButtonBorderStyle":
						this.buttonBorderStyle = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.buttonBorderStyle );
						break;
					case "BandLabelBorderStyle":
						this.bandLabelBorderStyle = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.bandLabelBorderStyle );
						break;
					case "ShowBandLabels":
						this.showBandLabels = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.showBandLabels );
						break;
					case "ButtonAppearanceHolder":
						this.buttonAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "BandLabelAppearanceHolder":
						this.bandLabelAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "PromptAppearanceHolder":
						this.promptAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
				}
			}
		}

		#endregion // ISerializable
	}
}
