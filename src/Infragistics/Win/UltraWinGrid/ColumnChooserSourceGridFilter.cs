using System;
using System.ComponentModel.Design;
using System.ComponentModel;


namespace Infragistics.Win.UltraWinGrid
{
  #region ColumnChooserSourceGridFilter
  /// <summary>
  /// A converter that excludes <see cref="UltraGrid"/> instances hosted by a column chooser.
  /// </summary>
  public class ColumnChooserSourceGridFilter : System.ComponentModel.ComponentConverter
  {
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the ColumnChooserSourceGridFilter class.
    /// </summary>
    /// <param name="type">Type of object to filter.</param>
    public ColumnChooserSourceGridFilter(System.Type type)
      : base( type )
    {
    }
    #endregion Constructor

    #region IsValueAllowed

    /// <summary>
    /// Returns whether the given value object is valid for this type and for the specified context.
    /// </summary>
    /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
    /// <param name="value">The <see cref="T:System.Object"></see> to test for validity.</param>
    protected override bool IsValueAllowed( ITypeDescriptorContext context, object value )
    {
        // Grids hosted directly inside a column chooser are not offered as a choice for this
        // property.
        UltraGrid grid = value as UltraGrid;
        if ( null != grid && grid.Parent is UltraGridColumnChooser )
            return false;

        return base.IsValueAllowed( context, value );
    }
    #endregion // IsValueAllowed
  }
  #endregion ColumnChooserSourceGridFilter
}
