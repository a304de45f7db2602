namespace Infragistics.Win
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Event arguments used for the 'DrawValueListItem' and 'DrawValueList' events.
	/// </summary>
	public class DrawValueListItemEventArgs : EventArgs
    {
		/// <summary>
		/// Appearance and draw params are captured at construction; ResolvedAppearance can be
		/// replaced by a handler, DrawParams cannot.
		/// </summary>
		private AppearanceData	    resolvedAppearance;
		private DrawItemEventArgs   drawItemEventArgs		= null;
		private ValueListItem		valueListItem			= null;
		private UIElementDrawParams	drawParams;
		/// <summary>
		/// Default drawing is on unless a handler turns it off.
		/// </summary>
		private bool				doDefaultDrawing		= true;

		// The textAndImageAreaBounds variable holds the area in which the text and image
		// should be drawn.
		//
		private Rectangle			textAndImageAreaBounds	= Rectangle.Empty;
		private Rectangle			checkBoxBounds			= Rectangle.Empty;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="drawItemEventArgs">A DrawItemEventArgs that contains the event data.</param>
		/// <param name="valueListItem">The item being drawn</param>
		/// <param name="drawParams">The draw params if called from appearances</param>
		/// <param name="resolvedAppearance">The resolved appearance for the item</param>
		public DrawValueListItemEventArgs( DrawItemEventArgs drawItemEventArgs, ValueListItem valueListItem, AppearanceData resolvedAppearance, ref UIElementDrawParams drawParams )
		{
			this.drawItemEventArgs = drawItemEventArgs;
			this.valueListItem = valueListItem;
			this.resolvedAppearance = resolvedAppearance;
			// UIElementDrawParams is passed by ref but stored by assignment, so later changes
			// through DrawParams do not reach the caller's variable.
			this.drawParams        = drawParams;		
		}

		/// <summary>
		/// Sets whether the control should do the default drawing .
		/// </summary>
		public bool DoDefaultDrawing
		{
			get{ return this.doDefaultDrawing; }
			set{ this.doDefaultDrawing = value; }
		}

		/// <summary>
		/// Returns the resolved appearance for the item.
		/// </summary>
        public AppearanceData ResolvedAppearance
		{
			get{ return this.resolvedAppearance; }
			set{ this.resolvedAppearance = value; }
		}

		/// <summary>
		/// Returns the DrawItemEventArgs for the draw item.
		/// </summary>
		public System.Windows.Forms.DrawItemEventArgs DrawItemEventArgs
		{
			get{ return this.drawItemEventArgs; }
		}

		/// <summary>
		/// Returns the item being drawn.
		/// </summary>
		public ValueListItem ValueListItem
		{
			get{ return this.valueListItem; }
		}

		/// <summary>
		/// The calulated area in which the text and image should be drawn. Returns DrawItemEventArgs.Bounds if the 
		/// value has not been calculated.
		/// </summary>
		public Rectangle TextAndImageAreaBounds
		{
			get 
			{ 
				// An empty stored rectangle means not yet calculated, so the item's full bounds
				// are returned; if there are no DrawItemEventArgs the empty rectangle is returned.
				return ! this.textAndImageAreaBounds.IsEmpty || null == this.drawItemEventArgs
					? this.textAndImageAreaBounds : this.drawItemEventArgs.Bounds;
			}

			internal set { this.textAndImageAreaBounds = value; } 
		}

		/// <summary>
		/// Gets the check box bounds.
		/// </summary>
		public Rectangle CheckBoxBounds
		{
			get { return this.checkBoxBounds; }

			// Only code in this assembly sets the check box bounds; it stays Rectangle.Empty until
			// then.
			internal set { this.checkBoxBounds = value; } 
		}

		/// <summary>
		/// Access to the draw params object.
		/// </summary>
		public UIElementDrawParams DrawParams
		{
			get { return this.drawParams; }
		}
    }
}
