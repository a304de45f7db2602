using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		#region CellAppearance

		/// <summary>
		/// The appearance of the column's cells.
		/// </summary>
		public AppearanceBase CellAppearance
		{
			get
			{
				if ( null == this.cellAppearanceHolder )
				{
					this.cellAppearanceHolder = new AppearanceHolder( );
					this.cellAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder is pointed at the layout's appearances on each access, since the
				// column may join a layout after the holder was created.
				if ( null != this.Layout )
					this.cellAppearanceHolder.Collection = this.Layout.Appearances;

				return this.cellAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.cellAppearanceHolder || !this.cellAppearanceHolder.HasAppearance || value != this.cellAppearanceHolder.Appearance )
				{
					if ( null == this.cellAppearanceHolder )
					{
						this.cellAppearanceHolder = new AppearanceHolder( );
						this.cellAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( null != this.Layout )
						this.cellAppearanceHolder.Collection = this.Layout.Appearances;

					this.cellAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.CellAppearance );
				}
			}
		}

		internal bool HasCellAppearance
		{
			get { return null != this.cellAppearanceHolder && this.cellAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Used by property browser to determine if CellAppearance should be persisted.
		/// </summary>
		protected bool ShouldSerializeCellAppearance( )
		{
			return this.HasCellAppearance && this.cellAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets CellAppearance to its default value.
		/// </summary>
		public void ResetCellAppearance( )
		{
			if ( this.HasCellAppearance )
			{
				this.cellAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.CellAppearance );
			}
		}

		#endregion // CellAppearance

		#region CellButtonAppearance

		/// <summary>
		/// The appearance of the buttons in the column's cells.
		/// </summary>
		public AppearanceBase CellButtonAppearance
		{
			get
			{
				if ( null == this.cellButtonAppearanceHolder )
				{
					this.cellButtonAppearanceHolder = new AppearanceHolder( );
					this.cellButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder is pointed at the layout's appearances on each access, since the
				// column may join a layout after the holder was created.
				if ( null != this.Layout )
					this.cellButtonAppearanceHolder.Collection = this.Layout.Appearances;

				return this.cellButtonAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.cellButtonAppearanceHolder || !this.cellButtonAppearanceHolder.HasAppearance || value != this.cellButtonAppearanceHolder.Appearance )
				{
					if ( null == this.cellButtonAppearanceHolder )
					{
						this.cellButtonAppearanceHolder = new AppearanceHolder( );
						this.cellButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( null != this.Layout )
						this.cellButtonAppearanceHolder.Collection = this.Layout.Appearances;

					this.cellButtonAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.CellButtonAppearance );
				}
			}
		}

		internal bool HasCellButtonAppearance
		{
			get { return null != this.cellButtonAppearanceHolder && this.cellButtonAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Used by property browser to determine if CellButtonAppearance should be persisted.
		/// </summary>
		protected bool ShouldSerializeCellButtonAppearance( )
		{
			return this.HasCellButtonAppearance && this.cellButtonAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets CellButtonAppearance to its default value.
		/// </summary>
		public void ResetCellButtonAppearance( )
		{
			if ( this.HasCellButtonAppearance )
			{
				this.cellButtonAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.CellButtonAppearance );
			}
		}

		#endregion // CellButtonAppearance

		#region FilterCellAppearance

		/// <summary>
		/// The appearance of the column's cell in the filter row.
		/// </summary>
		public AppearanceBase FilterCellAppearance
		{
			get
			{
				if ( null == this.filterCellAppearanceHolder )
				{
					this.filterCellAppearanceHolder = new AppearanceHolder( );
					this.filterCellAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder is pointed at the layout's appearances on each access, since the
				// column may join a layout after the holder was created.
				if ( null != this.Layout )
					this.filterCellAppearanceHolder.Collection = this.Layout.Appearances;

				return this.filterCellAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.filterCellAppearanceHolder || !this.filterCellAppearanceHolder.HasAppearance || value != this.filterCellAppearanceHolder.Appearance )
				{
					if ( null == this.filterCellAppearanceHolder )
					{
						this.filterCellAppearanceHolder = new AppearanceHolder( );
						this.filterCellAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( null != this.Layout )
						this.filterCellAppearanceHolder.Collection = this.Layout.Appearances;

					this.filterCellAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.FilterCellAppearance );
				}
			}
		}

		internal bool HasFilterCellAppearance
		{
			get { return null != this.filterCellAppearanceHolder && this.filterCellAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Used by property browser to determine if FilterCellAppearance should be persisted.
		/// </summary>
		protected bool ShouldSerializeFilterCellAppearance( )
		{
			return this.HasFilterCellAppearance && this.filterCellAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets FilterCellAppearance to its default value.
		/// </summary>
		public void ResetFilterCellAppearance( )
		{
			if ( this.HasFilterCellAppearance )
			{
				this.filterCellAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.FilterCellAppearance );
			}
		}

		#endregion // FilterCellAppearance

		#region FilterOperatorAppearance

		/// <summary>
		/// The appearance of the column's operator in the filter row.
		/// </summary>
		public AppearanceBase FilterOperatorAppearance
		{
			get
			{
				if ( null == this.filterOperatorAppearanceHolder )
				{
					this.filterOperatorAppearanceHolder = new AppearanceHolder( );
					this.filterOperatorAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder is pointed at the layout's appearances on each access, since the
				// column may join a layout after the holder was created.
				if ( null != this.Layout )
					this.filterOperatorAppearanceHolder.Collection = this.Layout.Appearances;

				return this.filterOperatorAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.filterOperatorAppearanceHolder || !this.filterOperatorAppearanceHolder.HasAppearance || value != this.filterOperatorAppearanceHolder.Appearance )
				{
					if ( null == this.filterOperatorAppearanceHolder )
					{
						this.filterOperatorAppearanceHolder = new AppearanceHolder( );
						this.filterOperatorAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( null != this.Layout )
						this.filterOperatorAppearanceHolder.Collection = this.Layout.Appearances;

					this.filterOperatorAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.FilterOperatorAppearance );
				}
			}
		}

		internal bool HasFilterOperatorAppearance
		{
			get { return null != this.filterOperatorAppearanceHolder && this.filterOperatorAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Used by property browser to determine if FilterOperatorAppearance should be persisted.
		/// </summary>
		protected bool ShouldSerializeFilterOperatorAppearance( )
		{
			return this.HasFilterOperatorAppearance && this.filterOperatorAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets FilterOperatorAppearance to its default value.
		/// </summary>
		public void ResetFilterOperatorAppearance( )
		{
			if ( this.HasFilterOperatorAppearance )
			{
				this.filterOperatorAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.FilterOperatorAppearance );
			}
		}

		#endregion // FilterOperatorAppearance

		#region FormulaErrorAppearance

		/// <summary>
		/// The appearance of a cell of the column whose formula gives an error.
		/// </summary>
		public AppearanceBase FormulaErrorAppearance
		{
			get
			{
				if ( null == this.formulaErrorAppearanceHolder )
				{
					this.formulaErrorAppearanceHolder = new AppearanceHolder( );
					this.formulaErrorAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder is pointed at the layout's appearances on each access, since the
				// column may join a layout after the holder was created.
				if ( null != this.Layout )
					this.formulaErrorAppearanceHolder.Collection = this.Layout.Appearances;

				return this.formulaErrorAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.formulaErrorAppearanceHolder || !this.formulaErrorAppearanceHolder.HasAppearance || value != this.formulaErrorAppearanceHolder.Appearance )
				{
					if ( null == this.formulaErrorAppearanceHolder )
					{
						this.formulaErrorAppearanceHolder = new AppearanceHolder( );
						this.formulaErrorAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( null != this.Layout )
						this.formulaErrorAppearanceHolder.Collection = this.Layout.Appearances;

					this.formulaErrorAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.FormulaErrorAppearance );
				}
			}
		}

		internal bool HasFormulaErrorAppearance
		{
			get { return null != this.formulaErrorAppearanceHolder && this.formulaErrorAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Used by property browser to determine if FormulaErrorAppearance should be persisted.
		/// </summary>
		protected bool ShouldSerializeFormulaErrorAppearance( )
		{
			return this.HasFormulaErrorAppearance && this.formulaErrorAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets FormulaErrorAppearance to its default value.
		/// </summary>
		public void ResetFormulaErrorAppearance( )
		{
			if ( this.HasFormulaErrorAppearance )
			{
				this.formulaErrorAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.FormulaErrorAppearance );
			}
		}

		#endregion // FormulaErrorAppearance

		#region MaskLiteralsAppearance

		/// <summary>
		/// The appearance of the literal characters of the column's input mask.
		/// </summary>
		public AppearanceBase MaskLiteralsAppearance
		{
			get
			{
				if ( null == this.maskLiteralsAppearanceHolder )
				{
					this.maskLiteralsAppearanceHolder = new AppearanceHolder( );
					this.maskLiteralsAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder is pointed at the layout's appearances on each access, since the
				// column may join a layout after the holder was created.
				if ( null != this.Layout )
					this.maskLiteralsAppearanceHolder.Collection = this.Layout.Appearances;

				return this.maskLiteralsAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.maskLiteralsAppearanceHolder || !this.maskLiteralsAppearanceHolder.HasAppearance || value != this.maskLiteralsAppearanceHolder.Appearance )
				{
					if ( null == this.maskLiteralsAppearanceHolder )
					{
						this.maskLiteralsAppearanceHolder = new AppearanceHolder( );
						this.maskLiteralsAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( null != this.Layout )
						this.maskLiteralsAppearanceHolder.Collection = this.Layout.Appearances;

					this.maskLiteralsAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.MaskLiteralsAppearance );
				}
			}
		}

		internal bool HasMaskLiteralsAppearance
		{
			get { return null != this.maskLiteralsAppearanceHolder && this.maskLiteralsAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Used by property browser to determine if MaskLiteralsAppearance should be persisted.
		/// </summary>
		protected bool ShouldSerializeMaskLiteralsAppearance( )
		{
			return this.HasMaskLiteralsAppearance && this.maskLiteralsAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets MaskLiteralsAppearance to its default value.
		/// </summary>
		public void ResetMaskLiteralsAppearance( )
		{
			if ( this.HasMaskLiteralsAppearance )
			{
				this.maskLiteralsAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.MaskLiteralsAppearance );
			}
		}

		#endregion // MaskLiteralsAppearance

		#region MergedCellAppearance

		/// <summary>
		/// The appearance of the column's merged cells.
		/// </summary>
		public AppearanceBase MergedCellAppearance
		{
			get
			{
				if ( null == this.mergedCellAppearanceHolder )
				{
					this.mergedCellAppearanceHolder = new AppearanceHolder( );
					this.mergedCellAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder is pointed at the layout's appearances on each access, since the
				// column may join a layout after the holder was created.
				if ( null != this.Layout )
					this.mergedCellAppearanceHolder.Collection = this.Layout.Appearances;

				return this.mergedCellAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.mergedCellAppearanceHolder || !this.mergedCellAppearanceHolder.HasAppearance || value != this.mergedCellAppearanceHolder.Appearance )
				{
					if ( null == this.mergedCellAppearanceHolder )
					{
						this.mergedCellAppearanceHolder = new AppearanceHolder( );
						this.mergedCellAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( null != this.Layout )
						this.mergedCellAppearanceHolder.Collection = this.Layout.Appearances;

					this.mergedCellAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.MergedCellAppearance );
				}
			}
		}

		internal bool HasMergedCellAppearance
		{
			get { return null != this.mergedCellAppearanceHolder && this.mergedCellAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Used by property browser to determine if MergedCellAppearance should be persisted.
		/// </summary>
		protected bool ShouldSerializeMergedCellAppearance( )
		{
			return this.HasMergedCellAppearance && this.mergedCellAppearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets MergedCellAppearance to its default value.
		/// </summary>
		public void ResetMergedCellAppearance( )
		{
			if ( this.HasMergedCellAppearance )
			{
				this.mergedCellAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.MergedCellAppearance );
			}
		}

		#endregion // MergedCellAppearance

	}
}
