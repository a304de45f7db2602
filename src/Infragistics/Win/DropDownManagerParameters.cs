/*
 * Holds the settings of one drop-down request. The eight values given to the constructor are
 * read-only; the rest are settable properties whose defaults come from their field initializers.
 * Nothing here checks, copies or derives a value: controls, handlers and objects are stored and
 * returned as given, so whoever reads the parameters shares the same references as the caller.
 * Each instance gets its own reposition info object, so changing that object's properties affects
 * only this request, unless a shared one is assigned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// What <see cref="DropDownManager.DropDown(DropDownManagerParameters)"/> drops down and how.
	/// The constructor takes what every drop-down needs; the rest keeps the values of the
	/// shorter DropDown overloads: existing drop-downs are closed, a click outside closes the
	/// drop-down, it is placed below its exclusion rectangle.
	/// </summary>
	public class DropDownManagerParameters
	{
		/// <summary>
		/// These readonly fields are set only by the constructor and have only getters, so changing
		/// one of these values means building a new parameters object.
		/// </summary>
		private readonly Control owner;
		private readonly Control dropDownControl;
		private readonly Control editControl;
		private readonly EventHandler closeUpHandler;
		private readonly Rectangle exclusionArea;
		private readonly Size dropDownSize;
		private readonly Point location;
		private readonly bool alignRight;

		/// <summary>
		/// These are the settable options. The initializers are their defaults; fields without one
		/// start at false or null, for example no before-close-up handler, no fade on close and no
		/// form identifier.
		/// </summary>
		private bool clearExisting = true;
		private bool autoCloseUp = true;
		private bool ignoreClicksInExclusionArea;
		private DropDownPosition dropDownPosition = DropDownPosition.BelowExclusionRect;
		private bool eatMouseMessageOnAutoCloseup = true;
		private Corners roundedCorners = Corners.None;
		private DropDownManager.AutoCloseUpDelegate autoCloseUpHandler;
		/// <summary>
		/// This is a fresh instance per parameters object, carrying DropDownRepositionInfo's own
		/// defaults.
		/// </summary>
		private DropDownRepositionInfo repositionInfo = new DropDownRepositionInfo();
		private bool usePriorityMessageFilter;
		private EventHandler beforeCloseUpHandler;
		private bool shouldFadeOnClose;
		private string dropDownFormIdentifier;
		private IDropDownResizeHandleOwner dropDownResizeHandleOwner;

		/// <summary>
		/// No argument is checked here: null controls or handlers, an empty exclusion rectangle and
		/// an empty size are all stored exactly as passed.
		/// </summary>
		public DropDownManagerParameters(Control owner, Control dropDownControl, Control editControl, EventHandler closeUpHandler,
			Rectangle exclusionArea, Size dropDownSize, Point location, bool alignRight)
		{
			this.owner = owner;
			this.dropDownControl = dropDownControl;
			this.editControl = editControl;
			this.closeUpHandler = closeUpHandler;
			this.exclusionArea = exclusionArea;
			this.dropDownSize = dropDownSize;
			this.location = location;
			this.alignRight = alignRight;
		}

		public Control Owner { get { return this.owner; } }
		public Control DropDownControl { get { return this.dropDownControl; } }
		public Control EditControl { get { return this.editControl; } }
		public EventHandler CloseUpHandler { get { return this.closeUpHandler; } }
		public Rectangle ExclusionArea { get { return this.exclusionArea; } }
		public Size DropDownSize { get { return this.dropDownSize; } }
		public Point Location { get { return this.location; } }
		public bool AlignRight { get { return this.alignRight; } }

		public bool ClearExisting { get { return this.clearExisting; } set { this.clearExisting = value; } }
		public bool AutoCloseUp { get { return this.autoCloseUp; } set { this.autoCloseUp = value; } }
		public bool IgnoreClicksInExclusionArea { get { return this.ignoreClicksInExclusionArea; } set { this.ignoreClicksInExclusionArea = value; } }
		public DropDownPosition DropDownPosition { get { return this.dropDownPosition; } set { this.dropDownPosition = value; } }
		public bool EatMouseMessageOnAutoCloseup { get { return this.eatMouseMessageOnAutoCloseup; } set { this.eatMouseMessageOnAutoCloseup = value; } }
		public Corners RoundedCorners { get { return this.roundedCorners; } set { this.roundedCorners = value; } }
		public DropDownManager.AutoCloseUpDelegate AutoCloseUpHandler { get { return this.autoCloseUpHandler; } set { this.autoCloseUpHandler = value; } }
		/// <summary>
		/// The setter keeps the given object itself, including null, so later changes made to that
		/// object show through this property.
		/// </summary>
		public DropDownRepositionInfo RepositionInfo { get { return this.repositionInfo; } set { this.repositionInfo = value; } }
		public bool UsePriorityMessageFilter { get { return this.usePriorityMessageFilter; } set { this.usePriorityMessageFilter = value; } }
		public EventHandler BeforeCloseUpHandler { get { return this.beforeCloseUpHandler; } set { this.beforeCloseUpHandler = value; } }
		public bool ShouldFadeOnClose { get { return this.shouldFadeOnClose; } set { this.shouldFadeOnClose = value; } }
		public string DropDownFormIdentifier { get { return this.dropDownFormIdentifier; } set { this.dropDownFormIdentifier = value; } }
		public IDropDownResizeHandleOwner DropDownResizeHandleOwner { get { return this.dropDownResizeHandleOwner; } set { this.dropDownResizeHandleOwner = value; } }
	}
}
