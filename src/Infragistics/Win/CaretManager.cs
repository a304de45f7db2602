namespace Infragistics.Win
{
    using System;
    using System.Drawing;
    using System.Security.Permissions;
    using System.Security;
    using Infragistics.Shared;
    using System.Windows.Forms;

    /// <summary>
    /// Class which manages the behavior of the default Caret for controls.
    /// </summary>
    internal class CaretManager : DisposableObject
    {
        // A rectangle that can never be a valid caret position.
        private static readonly Rectangle InvalidRect = new Rectangle(-1, -1, -1, -1);
        
        private Control     control;
        private bool        isCaretCreated;
        private bool        showCursor;
        /// <summary>
        /// Starts invalid so no caret is shown until a real position is assigned.
        /// </summary>
        private Rectangle   caretPos = CaretManager.InvalidRect;
        
        /// <summary>
        /// Constructor
        /// </summary>
        internal CaretManager()
        {
        }

        /// <summary>
        /// Gets or sets the rectangle that defines the caret position.
        /// </summary>
        internal Rectangle CaretRect
        {
            get
            {
                return this.caretPos;
            }
            
            set
            {
                // Without a control the new rectangle is dropped and CaretRect keeps its old
                // value.
                if (this.control == null)
                    return;

                this.CreateCaret( value );
            }
        }

        /// <summary>
        /// Returns the control with which this instance is associated.
        /// </summary>
        internal Control CurrentControl
        {
            get { return this.control; }
        }
        
        /// <summary>
        /// Activates the specified control.
        /// </summary>
        internal void Activate( Control control )
        {
            // Activate on a disposed manager throws instead of hooking a control that would never
            // be released.
            this.VerifyNotDisposed( );

            // Ensure that we aren't associated with another control
            //
            this.Deactivate( );

            // Set the new control
            //
            this.HookControl( control );

            // Create caret to keep consistant state
            //
            this.CreateCaret( caretPos );
        }
        
        /// <summary>
        /// Deactivates the current control.
        /// </summary>
        internal void Deactivate( )
        {
            this.UnhookControl( );
            this.DestroyCaret( );

            // Cleared after unhooking, since UnhookControl and DestroyCaret need the control.
            this.control    = null;

            // Ensure caret isn't created if user sets the focus
            this.caretPos   = InvalidRect;
        }

        /// <summary>
        /// Called when object is being disposed.
        /// </summary>
        protected override void OnDispose()
        {
            this.Deactivate();
        }

        /// <summary>
        /// Determines whether to show the caret/cursor or not.
        /// </summary>
        internal bool ShowCursor
        {
            get
            {
                return this.showCursor;
            }
            
            set
            {
                // Unchanged values return early so the caret is not rebuilt needlessly.
                if ( this.showCursor == value )
                    return;

                this.showCursor = value;

                if ( this.isCaretCreated )
                {
                    // The caret is rebuilt so the new visibility is applied through CreateCaret's
                    // show and hide path.
                    this.DestroyCaret( );
                    this.CreateCaret( this.caretPos );
                }
            }
        }

        /// <summary>
        /// Creates the caret for the current control.
        /// </summary>
        /// <param name="rect">Rectangle defining the caret position.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private void CreateCaret( Rectangle rect )
        {
            if ( this.control == null )
                return;

            // Same rectangle on an existing caret needs no native call.
            if ( this.isCaretCreated && rect == this.caretPos )
                return;

            Rectangle oldCaretPos = this.caretPos;
            // The position is stored even when no handle or focus exists, so GotFocus or
            // HandleCreated can create it later.
            this.caretPos = rect;
            // A native caret belongs to the focused window; creating one without focus or handle
            // would attach it elsewhere.
            if ( !this.control.IsHandleCreated || !this.control.Focused )
                return;

            try
            {
                // A native caret cannot be resized, so a size change means destroy and recreate; a
                // move alone only repositions it.
                if ( oldCaretPos.Size != rect.Size || !this.isCaretCreated )
                {
                    if ( this.isCaretCreated )
                        this.DestroyCaret( );

                    // Zero or negative sizes, such as the invalid rectangle, create no caret.
                    if ( rect.Width <= 0 || rect.Height <= 0 )
                        return;

                    NativeWindowMethods.CreateCaretApi( this.control.Handle, rect.Width, rect.Height );
                    if ( !this.ShowCursor )
                        NativeWindowMethods.HideCaretApi( this.control.Handle );
                }
                else if ( this.ShowCursor )
                    NativeWindowMethods.HideCaretApi( this.control.Handle );

                NativeWindowMethods.SetCaretPosApi( rect.X, rect.Y );

                if ( this.ShowCursor )
                    NativeWindowMethods.ShowCaretApi( this.control.Handle );
            }
            catch ( SecurityException )
            {
            }
            finally
            {
                // Marked created even after a SecurityException, so DestroyCaret will still try to
                // release it.
                isCaretCreated  = true;
            }
        }

        /// <summary>
        /// Destroys the current caret.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private void DestroyCaret( )
        {
            if ( !this.isCaretCreated )
                return;

            try
            {
                // Since the caret was hidden when it was created, ensure
                // that it is hidden before it is destroyed.
                NativeWindowMethods.HideCaretApi(this.control.Handle);

                NativeWindowMethods.DestroyCaretApi( );
            }
            catch ( SecurityException )
            {
            }
            finally
            {
                // Cleared even on failure so a later CreateCaret starts a new caret.
                isCaretCreated  = false;
            }
        }

        /// <summary>
        /// Associates the caret with the specified control.
        /// </summary>
        private void HookControl( Control control )
        {
            this.control    = control;

            // A null control leaves the manager unassociated with no handlers attached.
            if (this.control == null)
                return;

            // If the control is disposing, let's not hook into it..
            //
            if (this.control.IsDisposed || this.control.Disposing) 
            {
                // A disposing control is not hooked, since its Disposed event may never reach us.
                this.control = null;
                return;
            }

            control.Disposed        += new EventHandler( this.OnControlDisposed );
            control.GotFocus        += new EventHandler( this.OnControlGotFocus );
            control.LostFocus       += new EventHandler( this.OnControlLostFocus );
            control.HandleCreated   += new EventHandler( this.OnControlHandleCreated );
            control.HandleDestroyed += new EventHandler( this.OnControlHandleDestroyed );
        }

        /// <summary>
        /// Disassociates the caret with the associated control.
        /// </summary>
        private void UnhookControl( )
        {
            if ( this.control == null )
                return;

            // Removes the same handlers added in HookControl; removing a delegate that was not
            // added has no effect.
            this.control.Disposed        -= new EventHandler( this.OnControlDisposed );
            this.control.GotFocus        -= new EventHandler( this.OnControlGotFocus );
            this.control.LostFocus       -= new EventHandler( this.OnControlLostFocus );
            this.control.HandleCreated   -= new EventHandler( this.OnControlHandleCreated );
            this.control.HandleDestroyed -= new EventHandler( this.OnControlHandleDestroyed );
        }
        #region Event Handlers
        
        private void OnControlDisposed( object sender, EventArgs e )
        {
            // Ensure we unhook the control before it gets disposed of.
            this.Deactivate( );
        }
        
        private void OnControlGotFocus( object sender, EventArgs e )
        {
            this.CreateCaret( caretPos );
        }
        
        private void OnControlLostFocus( object sender, EventArgs e )
        {
            this.DestroyCaret( );
        }
        
        private void OnControlHandleCreated( object sender, EventArgs e )
        {
            this.CreateCaret( caretPos );
        }
        
        private void OnControlHandleDestroyed( object sender, EventArgs e )
        {
            // The window's caret is gone with its handle, so only the flag is reset; no native
            // destroy is needed.
            this.isCaretCreated = false;
        }
        #endregion // Event Handlers
    }
    internal class EditorCaretManager : CaretManager
    {
        private EmbeddableEditorBase editor;

        internal EditorCaretManager(EmbeddableEditorBase editor)
        {
            this.editor = editor;

            // Subscribed for the lifetime of this object; OnDispose removes them so the editor
            // does not keep it alive.
            editor.AfterEnterEditMode += new EventHandler(this.OnAfterEditorEnterEditMode);
            editor.AfterExitEditMode += new EventHandler(this.OnAfterEditorExitEditMode);
        }

        protected override void OnDispose()
        {
            this.editor.AfterEnterEditMode -= new EventHandler(this.OnAfterEditorEnterEditMode);
            this.editor.AfterExitEditMode -= new EventHandler(this.OnAfterEditorExitEditMode);

            base.OnDispose();
        }

        private void OnAfterEditorEnterEditMode(object sender, EventArgs e)
        {
            // Only editors with selectable text get a caret; others are left inactive.
            Control control = this.editor.ElementBeingEdited.Control;

            if (this.editor.SupportsSelectableText)
                this.Activate(control);
        }

        private void OnAfterEditorExitEditMode(object sender, EventArgs e)
        {
            this.Deactivate();
        }
    }
}
