/*
 * Provides the key tip for the drop-down segment of a segmented popup tool. It captures the popup
 * tool and that tool's ToolBeingDisplayed once, at construction. Activate, Alignment and Location
 * first attach the displayed tool to its underlying tool when the two differ and an underlying
 * tool exists, then call AttachToUnderlyingTool on the returned previous owner in a finally block
 * to restore it. Caption, enabled state, key tip value and container all come from the popup tool
 * itself.
 */
namespace Infragistics.Win.UltraWinToolbars
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

    // Key tip provider for the drop-down segment of a segmented popup tool. It drops down
    // the popup tool and displays its key tip badge over the drop-down.
    // 
    internal class SegmentedButtonKeyTipProvider : IKeyTipProvider
    {
        private PopupToolBase popupTool;
        /// <summary>
        /// A snapshot taken at construction; later changes to the popup tool's ToolBeingDisplayed
        /// are not seen here.
        /// </summary>
        private ToolBase toolBeingDisplayed;

        public SegmentedButtonKeyTipProvider( PopupToolBase popupTool )
        {
            this.popupTool = popupTool;
            this.toolBeingDisplayed = this.popupTool.ToolBeingDisplayed;
        }

        #region IKeyTipProvider Implementation

        bool IKeyTipProvider.Activate( )
        {
            // When activated, attach to the underlying tool so it can fire any events.
            // 
            if ( this.toolBeingDisplayed != this.popupTool && null != this.toolBeingDisplayed.UnderlyingTool )
            {
                ToolBase prevToolOwner = null;
                try
                {
                    prevToolOwner = this.toolBeingDisplayed.AttachToUnderlyingTool( );
                    return this.popupTool.DropDownOnKeyTipActivation( this );
                }
                finally
                {
                    // Restores the previous owner even when the drop-down call throws. Nothing is
                    // restored if the attach returned null.
                    if ( null != prevToolOwner )
                        prevToolOwner.AttachToUnderlyingTool( );
                }
            }
            else
                return this.popupTool.DropDownOnKeyTipActivation( this );
        }

        bool IKeyTipProvider.Equals( IKeyTipProvider provider )
        {
            // Reference equality, so two providers built for the same tool never compare equal.
            return this == provider;
        }

        ContentAlignment IKeyTipProvider.Alignment
        {
            get
            {
                // Attach to the underlying tool while resolving the key tip location.
                // 
                if ( this.toolBeingDisplayed != this.popupTool && null != this.toolBeingDisplayed.UnderlyingTool )
                {
                    ToolBase prevToolOwner = null;
                    try
                    {
                        prevToolOwner = this.toolBeingDisplayed.AttachToUnderlyingTool( );
    					Point loc; ContentAlignment alignment;
    					// The location and alignment come from one call; each property discards
    					// the half it does not need and repeats the attach and restore on its own.
    					this.popupTool.GetKeyTipForSegmentedButtonLocationInfo( out loc, out alignment );
                        return alignment;
                    }
                    finally
                    {
                        if ( null != prevToolOwner )
                            prevToolOwner.AttachToUnderlyingTool( );
                    }
                }
                else
                {
				    Point loc; ContentAlignment alignment;
				    this.popupTool.GetKeyTipForSegmentedButtonLocationInfo( out loc, out alignment );
                    return alignment;
                }
            }
        }

        string IKeyTipProvider.AutoGeneratePrefix
        {
            get { return null; }
        }

        string IKeyTipProvider.Caption
        {
            get { return this.popupTool.CaptionResolved; }
        }

        bool IKeyTipProvider.DeactivateParentContainersOnActivate
        {
            get { return true; }
        }

        IKeyTipContainer IKeyTipProvider.GetContainer( )
        {
            return this.popupTool;
        }

        bool IKeyTipProvider.IsEnabled
        {
            get { return this.popupTool.EnabledResolved; }
        }

        bool IKeyTipProvider.IsVisible
        {
            get
            {
				// Visibility depends on the displayed tool's UI element, while OwningControl uses
				// the popup tool's element.
				if ( null !=this.toolBeingDisplayed.UIElement )
					return this.popupTool.DisplayDropDownArrowSegmented;
				else
					return false;
            }
        }

        string IKeyTipProvider.KeyTipValue
        {
            get { return this.popupTool.KeyTipForSegmentedButton; }
        }

        Point IKeyTipProvider.Location
        {
            get
            {
                // Attach to the underlying tool while resolving the key tip location.
                // 
                if ( this.toolBeingDisplayed != this.popupTool && null != this.toolBeingDisplayed.UnderlyingTool )
                {
                    ToolBase prevToolOwner = null;
                    try
                    {
                        prevToolOwner = this.toolBeingDisplayed.AttachToUnderlyingTool( );
    					Point loc; ContentAlignment alignment;
    					this.popupTool.GetKeyTipForSegmentedButtonLocationInfo( out loc, out alignment );
                        return loc;
                    }
                    finally
                    {
                        if ( null != prevToolOwner )
                            prevToolOwner.AttachToUnderlyingTool( );
                    }
                }
                else
                {
				    Point loc; ContentAlignment alignment;
				    this.popupTool.GetKeyTipForSegmentedButtonLocationInfo( out loc, out alignment );
                    return loc;
                }
            }
        }

        char IKeyTipProvider.Mnemonic
        {
            // The mnemonic comes from the caption the popup tool reports as a key tip provider,
            // not from CaptionResolved as used above.
            get { return Utilities.GetFirstMnemonicChar( ((IKeyTipProvider)this.popupTool).Caption ); }
        }

        Control IKeyTipProvider.OwningControl
        {
            get
            {
				// Null when the popup tool currently has no UI element.
				UIElement uiElement = this.popupTool.UIElement;

				if ( null != uiElement )
				{
					return uiElement.Control;
				}

				return null;
            }
        }

        #endregion // IKeyTipProvider Implementation
    }
}
