/*
 * Serves as the root of an automation fragment tree hosted in a WinForms control. It creates a
 * root proxy in place of the plain fragment proxy, and links to the host window through the
 * marshalling control's handle. It also answers hit tests. ElementProviderFromPointInternal checks
 * the screen coordinates and converts them to the marshalling control's client coordinates.
 * ElementProviderFromPoint then climbs from the deepest UI element under that point to the first
 * automation element whose proxy is not delegating.
 */
using System;
using System.Drawing;       // Point, Rectangle
using System.Windows;
using System.Windows.Automation.Provider;
using Infragistics.Win.UIAutomation.Proxies;

namespace Infragistics.Win.UIAutomation.Stubs
{
	public abstract class FragmentRootUIAProviderStub : FragmentUIAProviderStub
    {
		protected FragmentRootUIAProviderStub( object context ) 
			: base( context )
		{
		}

		/// <summary>
		/// Provider calls this once and caches the result, so every consumer of a root stub gets
		/// the same root proxy.
		/// </summary>
		protected override IRawElementProviderFragment CreateProviderInstance()
		{
			return new FragmentRootUIAProviderProxy( this );
		}

        /// <summary>
        /// The root reports an empty rectangle, which GetBoundingRect passes through
        /// Utilities.RectFromRectangle.
        /// </summary>
        public override Rectangle GetBoundingRectangle()
        {
            return Rectangle.Empty;
        }

		protected override IntPtr GetWindowHandle()
		{
			System.Windows.Forms.Control control = this.MarshallingControl;
			// Reading Handle before the handle exists would create it. While there is no handle,
			// the base result IntPtr.Zero applies, and GetHostRawElementProvider returns null.
			if (null != control && control.IsHandleCreated)
			{
				return control.Handle;
			}
			return base.GetWindowHandle();
		}

        /// <summary>
        /// Solicits the IRawElementProviderFragment encompassing the specified location.
        /// </summary>
        /// <param name="clientPoint">The client coordinates of interest.</param>
        /// <returns></returns>
        public virtual IRawElementProviderFragment ElementProviderFromPoint(System.Drawing.Point clientPoint)
        {
            IUltraControlElement controlElement = this.GetMarshallingControl() as IUltraControlElement;
            if (null != controlElement)
            {
                Infragistics.Win.UIElement controlMainElement = controlElement.MainUIElement;
                if (null != controlMainElement)
                {
                    // The hit test starts at the deepest element at the point. The loop then moves
                    // outward through Parent links until an element qualifies or the chain ends.
                    UIElement element = controlMainElement.ElementFromPoint(clientPoint);

                    while (null != element)
                    {
                        if (element.IsUiaElement)
						{
							FragmentUIAProviderProxy rawProvider = element.UIAutomationProvider as FragmentUIAProviderProxy;

							// Delegating proxies have no place of their own in the tree, so the
							// search passes over them to their ancestors. An element with no
							// qualifying ancestor gives null.
							if ( null != rawProvider && false == rawProvider.IsDelegatingProvider )
								return rawProvider;
						}
                        element = element.Parent;
                    }
                }
            }


            return null;
        }

		/// <summary>
		/// Solicits the fragment element encompassing the specified screen location.
		/// </summary>
		/// <param name="x">The screen x-coordinate of interest.</param>
		/// <param name="y">The screen y-coordinate of interest.</param>
		/// <returns></returns>
		internal IRawElementProviderFragment ElementProviderFromPointInternal( double x, double y )
		{
			// A value outside the Int32 range cannot be cast to int meaningfully, so it returns
			// null before the cast. For example, x = 3e9 exceeds Int32.MaxValue.
			if (	x > Int32.MaxValue ||
					x < Int32.MinValue ||
					y > Int32.MaxValue ||
					y < Int32.MinValue ) 
			{
				return null;
			}

			System.Windows.Forms.Control control = this.GetMarshallingControl();

			if ( null != control )
			{
				// The double is truncated toward zero by the cast, so 10.7 becomes 10 before
				// PointToClient converts from screen to client coordinates.
				System.Drawing.Point clientPoint = control.PointToClient( new System.Drawing.Point( (int)x, (int)y ) );

				return this.ElementProviderFromPoint( clientPoint );
			}

			return null;
		}

        /// <summary>
        /// The default reports no focused element; subclasses override this to supply one.
        /// </summary>
        public virtual IRawElementProviderFragment GetFocus()
        {
            return null;
        }
	}
}
