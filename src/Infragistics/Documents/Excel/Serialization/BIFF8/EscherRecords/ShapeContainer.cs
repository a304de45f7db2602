using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// A shape ([MS-ODRAW] OfficeArtSpContainer): for a group the coordinates of its shapes, then the shape's type,
	/// id and flags, its property tables, its anchor (on the sheet, or in its group), its client data (the OBJ record
	/// follows) and, for a shape with text, its client text box (the TXO record follows).
	/// </summary>
	internal class ShapeContainer : EscherContainerBase
	{
		#region Member Variables

		private WorksheetShape shape;
		private WorksheetShapeGroup group;
		private Rectangle? childBounds;

		#endregion // Member Variables

		#region Constructors

		public ShapeContainer( byte version, ushort instance, uint recordLength )
			: base( version, instance, recordLength )
		{
		}

		/// <summary>
		/// Makes the container of the patriarch, the group shape that stands for the sheet.
		/// </summary>
		public ShapeContainer( uint patriarchShapeId )
			: base( 0 )
		{
			this.Add( new GroupShape( Rectangle.Empty ) );
			this.Add( new Shape( 0, patriarchShapeId, Shape.GroupFlag | Shape.PatriarchFlag ) );
		}

		/// <summary>
		/// Makes the container of the shape, placed on the sheet or, for a shape of a group, in the group (whose
		/// shapes are placed in twips on the sheet).
		/// </summary>
		public ShapeContainer( WorkbookSaveManagerExcel2003 saveManager, WorksheetShape shape, bool isChild )
			: base( 0 )
		{
			this.shape = shape;
			Rectangle bounds = shape.GetBoundsInTwips();

			uint flags = Shape.HasAnchorFlag | Shape.HasShapeTypeFlag;
			if ( shape is WorksheetShapeGroupBase )
			{
				this.Add( new GroupShape( bounds ) );
				flags |= Shape.GroupFlag;
			}

			if ( isChild )
				flags |= Shape.ChildFlag;

			if ( shape.FlippedHorizontally )
				flags |= Shape.FlipHorizontalFlag;

			if ( shape.FlippedVertically )
				flags |= Shape.FlipVerticalFlag;

			ShapeType? type = shape.Type2003;
			this.Add( new Shape( (ushort)( type.HasValue ? type.Value : 0 ), shape.ShapeId, flags ) );

			ShapeContainer.PopulateProperties( saveManager, shape );
			this.Add( new PropertyTable1( shape ) );

			if ( shape.DrawingProperties2 != null && shape.DrawingProperties2.Count > 0 )
				this.Add( new PropertyTable2( shape ) );

			if ( shape.DrawingProperties3 != null && shape.DrawingProperties3.Count > 0 )
				this.Add( new PropertyTable3( shape ) );

			this.Add( isChild ? new ChildAnchor( bounds ) : new ClientAnchor( shape ) );
			this.Add( new ClientData() );

			WorksheetShapeWithText shapeWithText = shape as WorksheetShapeWithText;
			if ( shape is WorksheetCellComment || ( shapeWithText != null && shapeWithText.Text != null ) )
				this.Add( new ClientTextbox() );
		}

		#endregion // Constructors

		#region Properties

		public override EscherRecordType Type
		{
			get { return EscherRecordType.ShapeContainer; }
		}

		#endregion // Properties

		#region Methods

		// The primary properties of the shape: those read that the model does not hold, then the picture (its place
		// among the pictures of the drawing group, counted from 1), the fill and outline, whether the shape is hidden.
		private static void PopulateProperties( WorkbookSaveManagerExcel2003 saveManager, WorksheetShape shape )
		{
			List<PropertyTableBase_PropertyValue> properties = shape.DrawingProperties1 ?? new List<PropertyTableBase_PropertyValue>();
			shape.DrawingProperties1 = properties.FindAll( p => ShapeContainer.IsPropertyOfTheModel( p.PropertyType ) == false );

			IWorksheetImage image = shape as IWorksheetImage;
			if ( image != null )
				shape.DrawingProperties1.Add( new PropertyTableBase_PropertyValue( PropertyType.BLIPPictureId, (uint)( saveManager.GetImageIndex( image.Image ) + 1 ), false, true ) );

			if ( shape.Rotation != 0 )
				shape.DrawingProperties1.Add( new PropertyTableBase_PropertyValue( PropertyType.TransformRotation, (uint)(int)Math.Round( shape.Rotation * 0x10000 ) ) );

			shape.FillResolved.PopulateDrawingProperties2003( shape );
			shape.OutlineResolved.PopulateDrawingProperties2003( shape );

			WorksheetCellComment comment = shape as WorksheetCellComment;
			bool isVisible = comment != null ? comment.Visible : shape.Visible;
			shape.DrawingProperties1.Add( new PropertyTableBase_PropertyValue( PropertyType.GroupShapeBooleanProperties,
				( 1u << PropertyTableBase.GroupShapeProp_fUsefHidden ) | ( isVisible ? 0 : 1u << PropertyTableBase.GroupShapeProp_fHidden ) ) );

			shape.DrawingProperties1.Sort();
		}

		// The properties written from the model: the picture, the turn, the fill and the outline, the group flags.
		private static bool IsPropertyOfTheModel( PropertyType type )
		{
			ushort id = (ushort)type;
			return type == PropertyType.BLIPPictureId || type == PropertyType.TransformRotation ||
				( 0x0180 <= id && id <= 0x01FF ) || type == PropertyType.GroupShapeBooleanProperties;
		}

		/// <summary>
		/// Writes the container with its shape on the context stack (its OBJ and TXO records are written from it).
		/// </summary>
		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			if ( this.shape != null )
				saveManager.ContextStack.Push( this.shape );

			base.Save( saveManager );

			if ( this.shape != null )
				saveManager.ContextStack.Pop();
		}

		#region Load

		/// <summary>
		/// Makes the shape of the shape record (the patriarch makes none), places it by its anchor on the sheet or in
		/// its group, and keeps the coordinates a group gives its shapes.
		/// </summary>
		protected override void OnChildLoaded( WorkbookLoadManagerExcel2003 loadManager, EscherRecordBase child )
		{
			GroupShape groupShape = child as GroupShape;
			if ( groupShape != null )
			{
				this.childBounds = groupShape.Bounds;
				return;
			}

			Shape shapeRecord = child as Shape;
			if ( shapeRecord != null )
			{
				this.OnShapeLoaded( loadManager, shapeRecord );
				return;
			}

			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if ( this.shape == null || worksheet == null )
				return;

			// A shape is hidden by its group flags (a comment by its NOTE record).
			if ( child is PropertyTable1 && ( this.shape is WorksheetCellComment ) == false )
			{
				PropertyTableBase_PropertyValue flags = this.shape.DrawingProperties1.Find( p => p.PropertyType == PropertyType.GroupShapeBooleanProperties );
				if ( flags != null && flags.Value is uint )
				{
					uint value = (uint)flags.Value;
					this.shape.Visible = Utilities.TestBit( value, PropertyTableBase.GroupShapeProp_fUsefHidden ) == false ||
						Utilities.TestBit( value, PropertyTableBase.GroupShapeProp_fHidden ) == false;
				}

				return;
			}

			ClientAnchor clientAnchor = child as ClientAnchor;
			if ( clientAnchor != null )
			{
				clientAnchor.PlaceShape( worksheet, this.shape );
				return;
			}

			ChildAnchor childAnchor = child as ChildAnchor;
			if ( childAnchor != null && this.group != null )
				this.shape.SetBoundsInTwips( worksheet, childAnchor.GetBoundsInTwips( this.group.GetBoundsInTwips(), loadManager.GetGroupShapeChildBoundsInEmus( this.group ) ) );
		}

		private void OnShapeLoaded( WorkbookLoadManagerExcel2003 loadManager, Shape shapeRecord )
		{
			DrawingContainer drawing = loadManager.CurrentDrawing;
			GroupContainer groupContainer = this.Parent as GroupContainer;
			if ( drawing == null || groupContainer == null || shapeRecord.IsPatriarch )
				return;

			// The first shape of a group container is the group itself, which belongs to the group around it.
			bool isGroupShape = groupContainer.Children.Count == 0;
			GroupContainer ownerContainer = isGroupShape ? groupContainer.Parent as GroupContainer : groupContainer;
			this.group = ownerContainer == null ? null : ownerContainer.Group;

			this.shape = shapeRecord.CreateShape();

			WorksheetShapeGroup shapeGroup = this.shape as WorksheetShapeGroup;
			if ( isGroupShape )
				groupContainer.Group = shapeGroup;

			if ( shapeGroup != null && this.childBounds.HasValue )
				loadManager.SetGroupShapeChildBoundsInEmus( shapeGroup, this.childBounds.Value );

			drawing.StartShape( loadManager, this.shape, this.group );
		}

		#endregion // Load

		#endregion // Methods
	}
}
