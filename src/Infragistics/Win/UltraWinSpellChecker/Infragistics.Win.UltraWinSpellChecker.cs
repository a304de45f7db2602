using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win.UltraWinSpellChecker;
using System.ComponentModel.Design;
using Infragistics.Shared;
namespace Infragistics.Win.UltraWinSpellChecker
{
	/// <summary>
	/// Provides arguments for the Scrolled event.
	/// </summary>
    [DebuggerDisplay("ScrollOrientation: {scrollOrientation}, IsScrollEnd: {isScrollEnd}")]
    public class ScrolledEventArgs : System.EventArgs
	{
		#region Variables and Constructor

		/// <summary>
		/// The fields are hidden in the debugger because the DebuggerDisplay attribute already
		/// shows them.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isScrollEnd;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Orientation scrollOrientation;
        /// <summary>
        /// The thumb position is -1 when it was built through the two-argument constructor, so -1
        /// means no position was supplied.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int thumbPosition;

		/// <summary>
		/// Initializes a new instance of the ScrolledEventArgs class with the specified orientation.
		/// </summary>
		/// <param name="scrollOrientation">The scroll orientation.</param>
        /// <param name="isScrollEnd">Whether scroll has reached to the end/beginning.</param>
        public ScrolledEventArgs(Orientation scrollOrientation, bool isScrollEnd)
            : this(scrollOrientation, isScrollEnd, -1)
		{
		}

		/// <summary>
		/// Initializes a new instance of the ScrolledEventArgs class with the specified orientation.
		/// </summary>
		/// <param name="scrollOrientation">The scroll orientation.</param>
        /// <param name="isScrollEnd">Whether scroll has reached to the end/beginning.</param>
        /// <param name="thumbPosition">The position of the scroll thumb.</param>
        public ScrolledEventArgs(Orientation scrollOrientation, bool isScrollEnd, int thumbPosition)
		{
			// The values are fixed at construction, since the properties have getters only.
			this.scrollOrientation = scrollOrientation;
            this.isScrollEnd = isScrollEnd;
            this.thumbPosition = thumbPosition;
		}
		#endregion //Variables and Constructor

		#region Properties

		#region IsScrollEnd

		/// <summary>
		/// Gets if scroll has reached to the end/beginning.
		/// </summary>
		/// <remarks>
		/// <p class="body">This <b>IsScrollEnd</b> returns <i>true</i>/<i>false</i> based on if the scroll has reached to the end or beginning.</p>
		/// </remarks>
		public bool IsScrollEnd
		{
			get
			{
				return this.isScrollEnd;
			}
		}

		#endregion // IsScrollEnd
		
		#region ScrollOrientation

		/// <summary>
		/// Gets the ScrollOrientation.
		/// </summary>
		public Orientation ScrollOrientation
		{
			get
			{
				return this.scrollOrientation;
			}
		}

		#endregion // ScrollOrientation
		
        #region ThumbPosition

        /// <summary>
        /// Gets the ThumbPosition.
        /// </summary>
        public int ThumbPosition
        {
            get
            {
                // This may be -1, meaning no thumb position was given.
                return this.thumbPosition;
            }
        }

        #endregion // ThumbPosition

        #endregion //Properties
    }

	/// <summary>
	/// Type converter for references to <see cref="IUltraSpellChecker"/> objects.
	/// </summary>
	public class IUltraSpellCheckerConverter : ReferenceConverter
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="IUltraSpellCheckerConverter"/> class.
		/// </summary>
		public IUltraSpellCheckerConverter()
			: base( typeof( IUltraSpellChecker ) )
		{
		}
	}


}
