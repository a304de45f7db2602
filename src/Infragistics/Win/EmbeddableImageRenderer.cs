using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace Infragistics.Win
{
	/// <summary>
	/// The embeddable editor that shows an image value (an Image, an Icon, or the bytes or stream of an
	/// image), scaled as <see cref="ScaleImage"/> says, with an optional border shadow and a default
	/// image for empty values. It only renders: it edits nothing.
	/// </summary>
	public class EmbeddableImageRenderer : EmbeddableEditorBase
	{
		#region Private Members

		private Image defaultImage;
		private ScaleImage scaleImage = ScaleImage.OnlyWhenNeeded;
		private bool maintainAspectRatio = true;
		private bool drawBorderShadow;
		private byte borderShadowDepth = 2;
		private Color borderShadowColor = Color.Empty;
		private bool renderGrayScaleDisabledImages = true;

		#endregion // Private Members

		#region Constructors

		public EmbeddableImageRenderer( ) : this( null )
		{
		}

		public EmbeddableImageRenderer( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The image shown when the value gives none.
		/// </summary>
		public Image DefaultImage
		{
			get { return this.defaultImage; }
			set { this.defaultImage = value; }
		}

		public ScaleImage ScaleImage
		{
			get { return this.scaleImage; }
			set { this.scaleImage = value; }
		}

		public bool MaintainAspectRatio
		{
			get { return this.maintainAspectRatio; }
			set { this.maintainAspectRatio = value; }
		}

		public bool DrawBorderShadow
		{
			get { return this.drawBorderShadow; }
			set { this.drawBorderShadow = value; }
		}

		public byte BorderShadowDepth
		{
			get { return this.borderShadowDepth; }
			set { this.borderShadowDepth = value; }
		}

		/// <summary>
		/// The shadow's colour (empty: the control's dark colour).
		/// </summary>
		public Color BorderShadowColor
		{
			get { return this.borderShadowColor; }
			set { this.borderShadowColor = value; }
		}

		public bool RenderGrayScaleDisabledImages
		{
			get { return this.renderGrayScaleDisabledImages; }
			set { this.renderGrayScaleDisabledImages = value; }
		}

		#endregion // Properties

		#region Image resolution

		/// <summary>
		/// The image of a value: an Image itself, an Icon as a bitmap, the bytes or stream of an image
		/// (read from a stream kept open while the image lives); null for anything else.
		/// <paramref name="disposeImage"/> is true when the image was made here.
		/// </summary>
		internal Image GetImage( object value, EmbeddableEditorOwnerBase owner, object ownerContext, out Stream imageStream, out bool disposeImage )
		{
			imageStream = null;
			disposeImage = false;

			if ( null == value || value is DBNull )
				return null;

			if ( value is Image )
				return (Image)value;

			if ( value is Icon )
			{
				disposeImage = true;
				return ( (Icon)value ).ToBitmap( );
			}

			Stream stream = value as Stream;

			if ( value is byte[] )
			{
				byte[] bytes = (byte[])value;

				if ( bytes.Length == 0 )
					return null;

				stream = new MemoryStream( bytes );
			}

			if ( null == stream )
				return null;

			try
			{
				Image image = Image.FromStream( stream );

				imageStream = stream;
				disposeImage = true;

				return image;
			}
			catch ( ArgumentException )
			{
				if ( value is byte[] )
					stream.Close( );

				return null;
			}
		}

		/// <summary>
		/// The default image: the editor's, else the owner's appearance image.
		/// </summary>
		internal Image GetDefaultImageResolved( EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if ( null != this.defaultImage )
				return this.defaultImage;

			return null;
		}

		internal Color GetBorderShadowColorResolved( EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return this.borderShadowColor.IsEmpty ? SystemColors.ControlDark : this.borderShadowColor;
		}

		/// <summary>
		/// The colour drawn transparent in the image: the owner's appearance's image transparent colour
		/// (empty: none).
		/// </summary>
		internal Color GetResolvedTransparentColor( EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return null != owner ? owner.GetImageTransparentColor( ownerContext ) : Color.Empty;
		}

		/// <summary>
		/// The element's appearance: the owner's.
		/// </summary>
		internal static void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if ( null != owner )
				owner.ResolveAppearance( ownerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Default, false, null );
		}

		#endregion // Image resolution

		#region EmbeddableEditorBase overrides

		protected override object GetEditorValue( )
		{
			EmbeddableUIElementBase element = this.ElementBeingEdited;

			return null != element && null != element.Owner ? element.Owner.GetValue( element.OwnerContext ) : null;
		}

		public override bool CanEditType( Type type )
		{
			return false;
		}

		public override bool CanRenderType( Type type )
		{
			type = Utilities.GetUnderlyingType( type );

			return null != type && ( typeof( Image ).IsAssignableFrom( type ) || type == typeof( Icon ) || type == typeof( byte[] )
				|| typeof( Stream ).IsAssignableFrom( type ) || type == typeof( object ) );
		}

		public override Type GetEmbeddableElementType( )
		{
			return typeof( EmbeddableImageRendererUIElement );
		}

		public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement )
		{
			EmbeddableImageRendererUIElement element = previousElement as EmbeddableImageRendererUIElement;

			if ( null != element && element.GetType( ) == typeof( EmbeddableImageRendererUIElement ) )
			{
				if ( element.Parent != parentElement )
					element.InitParent( parentElement );

				element.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return element;
			}

			return new EmbeddableImageRendererUIElement( parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
		}

		public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner )
		{
			EmbeddableImageRenderer result = new EmbeddableImageRenderer( defaultOwner );
			result.InitializeFrom( this );

			return result;
		}

		protected override void InitializeFrom( EmbeddableEditorBase source )
		{
			base.InitializeFrom( source );

			EmbeddableImageRenderer renderer = source as EmbeddableImageRenderer;

			if ( null == renderer )
				return;

			this.defaultImage = renderer.defaultImage;
			this.scaleImage = renderer.scaleImage;
			this.maintainAspectRatio = renderer.maintainAspectRatio;
			this.drawBorderShadow = renderer.drawBorderShadow;
			this.borderShadowDepth = renderer.borderShadowDepth;
			this.borderShadowColor = renderer.borderShadowColor;
			this.renderGrayScaleDisabledImages = renderer.renderGrayScaleDisabledImages;
		}

		#endregion // EmbeddableEditorBase overrides
	}
}
