using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Helper class for the LayoutManager which represents a single ButtonGroup for a LayoutItem. 
	/// Allocates a specified range within the layout manager for placing child items in the layout.
	/// </summary>
	internal class ButtonGroupLayoutItem : RibbonContainerLayoutItem
	{
		string group;							// uniquely identifies a grouping 

		internal const int ButtonOnlyOverlap = 1;

		bool hasOnlyButtons = true;

		/// <summary>
		/// Initializes a new ButtonGroupLayoutItem.
		/// </summary>
		private ButtonGroupLayoutItem() : base( Orientation.Horizontal )
		{
			// Partition the space horizontally
			//
		}

		internal bool HasOnlyButtons { get { return this.hasOnlyButtons; } }

		/// <summary>
		/// Returns the group name.
		/// </summary>
		public string ButtonGroup { get { return this.group; } }

		/// <summary>
		/// Consumes the run of consecutive tools that share the button group of tools[startIndex];
		/// endIndex receives the first index past that run, or tools.Length when the run reaches
		/// the end.
		/// </summary>
		internal static ButtonGroupLayoutItem CreateButtonGroupLayoutItem( 
			ToolBase [] tools, int startIndex, Hashtable oldLayoutItems, out int endIndex )
		{
			// Get the button group
			// 
			string group = tools[ startIndex ].InstanceProps.ButtonGroup;

			// Create the button group layout item
			// 
			ButtonGroupLayoutItem buttonGroup = 
				null != oldLayoutItems ? oldLayoutItems[ group ] as ButtonGroupLayoutItem : null;
			if ( null == buttonGroup )
				buttonGroup = new ButtonGroupLayoutItem( );
			// A reused item may still hold children from an earlier pass, so it is emptied and its
			// layout invalidated before being refilled.
			buttonGroup.Items.Clear( );
			buttonGroup.InvalidateLayout( );
            buttonGroup.hasOnlyButtons = true;

			buttonGroup.group = group;
					
			// Create layout item for each tool
			//
			endIndex = tools.Length; 
			for ( int i = startIndex; i < tools.Length; i++ )
			{
				ToolBase tool = tools[i];

				// The run ends at the first tool without instance props or with a different group;
				// such a tool is left for the caller to start from via endIndex.
				if ( !tool.HasInstanceProps || tool.InstanceProps.ButtonGroup != group )
				{
					endIndex = i;
					break;
				}

				// Hidden tools still belong to the run and do not end it, but get no layout item.
				if ( !tool.VisibleResolved )
					continue;

				if ( !( tool is ButtonTool ) && ! ( tool is PopupToolBase ) )
					buttonGroup.hasOnlyButtons = false;

				// Reuse the old layout item of the tool if there is one, otherwise
				// create a new layout item for it.
				//
				RibbonToolLayoutItem item = 
					null != oldLayoutItems ? oldLayoutItems[tool] as RibbonToolLayoutItem : null;
				if ( null == item )
					item = new RibbonToolLayoutItem( tool );
				else
					item.Constraint.Reset( );
                     
				buttonGroup.Add( item );
			}

            // Every item but the last is narrowed by ButtonOnlyOverlap so adjacent button borders
            // overlap; with three buttons, the first two get a width adjustment of -1 each and the
            // last keeps its size.
            if (buttonGroup.hasOnlyButtons)
            {

                Size overLap = new Size(-1 * ButtonOnlyOverlap, 0);

                //add this span for everything except for the last


                for (int i = 0; i < buttonGroup.Items.Count - 1; i++)
                {

                    RibbonToolLayoutItem item = buttonGroup.Items[i] as RibbonToolLayoutItem;



                    if (item != null)
                        item.SizeAdjustment = overLap;

                }
            }

            return buttonGroup;
		}

		/// <summary>
		/// The group is registered under its name after its children, so the name key and the tool
		/// keys share one table; a second group with the same name would make Add throw.
		/// </summary>
		internal override void AddLayoutItems( Hashtable layoutItems )
		{
			base.AddLayoutItems( layoutItems );

			// Add layout item to hashtable at the end (after adding all the child layout items to it).
			//
			layoutItems.Add( this.ButtonGroup, this );
		}

		/// <summary>
		/// Returns summary information for the layout item.
		/// </summary>
		/// <returns>Summary formatted as a string</returns>
		public override string ToString()
		{
			return "ButtonGroup:" + group;
		}
	}
}
