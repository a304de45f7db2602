namespace Infragistics.Win.UltraActivityIndicator
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// Base element for animated indicators; its info is registered with the manager once the
    /// control has a handle.
    /// </summary>
    public abstract class ActivityIndicatorUIElementBase : UIElement
    {
        private ActivityIndicatorInfoBase activityIndicatorInfo;

        internal abstract ActivityIndicatorInfoBase CreateActivityIndicatorInfo(UIElement parent);


        public ActivityIndicatorUIElementBase(UIElement parent) : this(null, parent) { }

        public ActivityIndicatorUIElementBase(ActivityIndicatorInfoBase activityIndicatorInfo,UIElement parent) : base(parent)
        {
            // A shared info passed in is reused, and a new one is created only when none is given.
            this.activityIndicatorInfo = activityIndicatorInfo ?? this.CreateActivityIndicatorInfo(parent);
            // Registration waits for the handle, because before that point no UI thread owns the
            // control's timer.
            if (this.Control != null && !this.Control.IsHandleCreated)
                this.Control.HandleCreated += new EventHandler(Control_HandleCreated);
            else
                ActivityIndicatorManager.Register(this.activityIndicatorInfo);
        }

        public override Infragistics.Win.UIElementBorderStyle BorderStyle
        {
            get
            {
                return this.ActivityIndicatorInfo.BorderStyleResolved;
            }
        }

        protected override bool ClipSelf
        {
            get
            {
                return DrawUtility.IsRoundedBorderStyle( this.ActivityIndicatorInfo.BorderStyleResolved );
            }
        }
 
        protected override void OnDispose()
        {
            // Unregistering on dispose stops ticks to a dead element and may release the thread's
            // timer.
            ActivityIndicatorManager.UnRegister(this.activityIndicatorInfo);
            this.activityIndicatorInfo = null;
            if ( this.Control != null )
                this.Control.HandleCreated -= new EventHandler(Control_HandleCreated);
            base.OnDispose();
        }

        public override Region Region
        {
            get
            {
                return DrawUtility.CreateBorderRegion(this.Rect, this.BorderStyle);
            }
        }

        /// <summary>
        /// Returns or sets the ActivityIndicatorInfo object that is 
        /// used by the element to do its work.
        /// </summary>
        public virtual ActivityIndicatorInfoBase ActivityIndicatorInfo
        {
            get
            {
                if (this.activityIndicatorInfo == null)
                    this.activityIndicatorInfo = this.CreateActivityIndicatorInfo(this);
                return this.activityIndicatorInfo;
            }
            set
            {
                if (!object.ReferenceEquals(this.activityIndicatorInfo, value))
                {
                    if (this.activityIndicatorInfo != null)
                        ActivityIndicatorManager.UnRegister(this.activityIndicatorInfo);
                    this.activityIndicatorInfo = value;
                    if (value != null && (this.Control == null || this.Control.IsHandleCreated))
                        ActivityIndicatorManager.Register(value);
                }
            }
        }

        /// <summary>
        /// Returns true if this element has an instance of ActivityIndicatorInfo class.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// At times, it may be required to check whether an element has a valid ActivityIndicatorInfo 
        /// object. Checking the ActivityIndicatorInfo property on the element determines that but it 
        /// also forces the object to get created if it doesn't already exist. This interferes with 
        /// serialization hence the reason for this property. This property will return true if the 
        /// ActivityIndicatorInfo object has been set on this instance.
        /// </para>
        /// </remarks>
		public bool HasActivityIndicatorInfo
        {
            get { return this.activityIndicatorInfo != null; }
        }

        private void Control_HandleCreated(object sender, EventArgs e)
        {
            // The handler unhooks itself so that a recreated handle does not register the info
            // again; Register also ignores duplicates.
            if ( this.Control != null )
                this.Control.HandleCreated -= new EventHandler(Control_HandleCreated);
            ActivityIndicatorManager.Register(this.activityIndicatorInfo);
        }
    }
}
