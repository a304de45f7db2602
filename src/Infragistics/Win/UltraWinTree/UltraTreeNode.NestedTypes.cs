#pragma warning disable 1634, 1691

using System;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Automation.Provider;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Notifications;
using System.Drawing;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinTree
{
	#region UltraTreeNode Class

	/// <summary>
	/// Represents a node within the <see cref="UltraTree"/> control.
	/// </summary>
	/// <remarks>
	/// <para class="body">Each node is made up of the following parts:</para>
	/// <list type="bullet">
	///		<item>
	///			<description>
	///				<para class="body">
	///					<b>Pre-NodeArea:</b> This is the space created prior
	///					to the display of the actual node that contains a 
	///					visual display if the node is indented.
	///				</para>
	///			</description>
	///		</item>
	///		<item>
	///			<description>
	///				<para class="body">
	///					<b>Node:</b> This contains the expand/collapse 
	///					element, the CheckBox (optional), and node
	///					content.
	///				</para>
	///			</description>
	///		</item>
	///		<item>
	///			<description>
	///				<para class="body">
	///					<b>Line:</b> The node line can be drawn horizontally
	///					and/or vertically along with dotted lines.
	///				</para>
	///			</description>
	///		</item>
	///		<item>
	///			<description>
	///				<para class="body">
	///					<b>Sub-Node:</b> When a node is expanded, the sub-nodes
	///					are drawn with a new indentation.
	///				</para>
	///			</description>
	///		</item>
	///	</list>
	/// </remarks>
	public partial class UltraTreeNode : Infragistics.Shared.KeyedSubObjectBase, ISerializable, ICloneable, IComparable, Infragistics.Shared.ISelectableItem, IDeserializationCallback, INotificationBadgeProvider
	{
		#region NodeUiaProviderStub

		internal partial class NodeUiaProviderStub : FragmentUIAProviderStub, System.Windows.Automation.Provider.IScrollItemProvider, System.Windows.Automation.Provider.IExpandCollapseProvider, System.Windows.Automation.Provider.IToggleProvider
		{
			#region System.Windows.Automation.Provider.IToggleProvider Members

			void System.Windows.Automation.Provider.IToggleProvider.Toggle()
			{
				UltraTreeNode node = this.Node;

				// Only the check box and option button styles can be toggled; for any other style
				// Toggle does nothing and raises no error.
				switch (node.NodeStyleResolved)
				{
					case NodeStyle.CheckBox:
					case NodeStyle.CheckBoxTriState:
					case NodeStyle.OptionButton:
					case NodeStyle.SynchronizedCheckBox:

						UltraTree tree = node.Control;
						// The node has to be made active first, because ToggleCheckbox works on
						// the tree's active node and not on this one.
						tree.ActiveNode = node;
						tree.PerformAction(UltraTreeAction.ToggleCheckbox, false, false);
						break;

					default:
						return;
				}
				
			}

			System.Windows.Automation.ToggleState System.Windows.Automation.Provider.IToggleProvider.ToggleState
			{
				get
				{
					UltraTreeNode node = this.Node;

					// The node's CheckState is mapped to the UI Automation ToggleState, so
					// Indeterminate from a tri-state box is reported as well.
					return TreeUtils.GetToggleState(node.CheckedState);
				}
			}

			#endregion //System.Windows.Automation.Provider.IToggleProvider Members
		} 
		#endregion // NodeUiaProviderStub

		#region ColumnHeaderAreaUiaProviderStub		

		/// <summary>
		/// UiaProviderStub for a column header area.
		/// </summary>
		internal class ColumnHeaderAreaUiaProviderStub : Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub, System.Windows.Automation.Provider.IScrollItemProvider
		{
			#region Constructor

			internal ColumnHeaderAreaUiaProviderStub(UltraTreeNode node)
				: base(node)
			{
			}

			#endregion //Constructor

			#region Node

			/// <summary>
			/// Gets the node.
			/// </summary>
			public UltraTreeNode Node
			{
				get { return this.Context as UltraTreeNode; }
			}

			#endregion //Node

			#region Helper Methods

			#region GetColumnHeaderAreaUIElement

			private ColumnHeaderAreaUIElement GetColumnHeaderAreaUIElement()
			{
				UltraTreeNode node = this.Node;
				UIElement nodeElement = node.UIElement;

				// Null is returned when the node is not drawn at the moment or shows no header
				// area, so callers must be ready for a missing element.
				if (nodeElement == null || !node.DisplaysHeaderArea)
					return null;

				// The header element is looked up from the shared client area with the node as its
				// context, and not among the node element's own children.
				NodeClientAreaUIElement clientArea = nodeElement.GetAncestor(typeof(NodeClientAreaUIElement)) as NodeClientAreaUIElement;

				if (clientArea == null)
					return null;

				ColumnHeaderAreaUIElement element = clientArea.GetDescendant(typeof(ColumnHeaderAreaUIElement), node) as ColumnHeaderAreaUIElement;

				return element;
			} 

			#endregion //GetColumnHeaderAreaUIElement

			#region GetFirstChildRowLayout

			private IRawElementProviderFragment GetFirstChildRowLayout()
			{
				// A null stub means the search starts from the ends of the header layout list,
				// here going forward from the first item.
				FragmentUIAProviderStub firstChildStub = this.GetRelatedLayoutItemUiaProviderStub(null, true);
				if (firstChildStub != null)
					return firstChildStub.Provider;

				return null;
			} 

			#endregion //GetFirstChildRowLayout

			#region GetLastChildRowLayout

			private IRawElementProviderFragment GetLastChildRowLayout()
			{
				// A null stub with forward false starts the search from the end, so the last
				// visible header is returned.
				FragmentUIAProviderStub lastChildStub = this.GetRelatedLayoutItemUiaProviderStub(null, false);
				if (lastChildStub != null)
					return lastChildStub.Provider;

				return null;
			} 

			#endregion //GetLastChildRowLayout

			#region NavigateChildrenRowLayout

			private IRawElementProviderFragment NavigateChildrenRowLayout(FragmentUIAProviderStub childStub, bool forward)
			{
				FragmentUIAProviderStub layoutItemUiaProviderStub = childStub;

				// Only cell header stubs carry a layout item; for any other child stub navigation
				// stops and null is returned.
				ILayoutItem layoutItem = this.GetLayoutItem(layoutItemUiaProviderStub);

				if (layoutItem == null)
					return null;

				FragmentUIAProviderStub relatedStub = this.GetRelatedLayoutItemUiaProviderStub(layoutItemUiaProviderStub, forward);
				if (relatedStub != null)
					return relatedStub.Provider;


				return null;
			} 
			#endregion //NavigateChildrenRowLayout

			#region GetLayoutItem

			private ILayoutItem GetLayoutItem(FragmentUIAProviderStub layoutItemUiaProviderStub)
			{
				UltraTreeNodeCell.CellHeaderUiaProviderStub cellHeaderUiaProviderStub = layoutItemUiaProviderStub as UltraTreeNodeCell.CellHeaderUiaProviderStub;
				if (cellHeaderUiaProviderStub != null)
					return cellHeaderUiaProviderStub.GetLayoutItem();

				return null;
			} 
			#endregion //GetLayoutItem

			#region GetHeaderUiaProviderStub

			private FragmentUIAProviderStub GetHeaderUiaProviderStub(UltraTreeNodeColumn ultraTreeNodeColumn, bool createIfNeeded)
			{
				return this.Node.GetHeaderUiaProviderStub(ultraTreeNodeColumn, createIfNeeded);
			} 
			#endregion //GetHeaderUiaProviderStub

			#region GetLayoutItemUiaProviderStub
			internal FragmentUIAProviderStub GetLayoutItemUiaProviderStub(ILayoutItem layoutItem)
			{
				return this.GetLayoutItemUiaProviderStub(layoutItem, true);
			}

			internal FragmentUIAProviderStub GetLayoutItemUiaProviderStub(ILayoutItem layoutItem, bool createIfNeeded)
			{
				// Only header layout items map to a stub; any other kind of layout item gives
				// null.
				HeaderLayoutItem hli = layoutItem as HeaderLayoutItem;

				if (hli != null)
					return this.GetHeaderUiaProviderStub(hli.OwningColumn, createIfNeeded);

				return null;
			}
			#endregion //GetLayoutItemUiaProviderStub

			#region GetRelatedLayoutItemUiaProviderStub
			private FragmentUIAProviderStub GetRelatedLayoutItemUiaProviderStub(FragmentUIAProviderStub layoutItemUiaProviderStub, bool forward)
			{
				UltraTreeNode node = this.Node;

				ColumnSetLayoutManager columnSetLayoutManager = node.DisplayColumnSetResolved.LayoutManager;

				GridBagLayoutManager headerAreaLayoutManager = columnSetLayoutManager.HeaderAreaLayoutManager;
				// An empty header layout or a missing one has no children, so there is nothing to
				// walk.
				if (headerAreaLayoutManager == null || headerAreaLayoutManager.LayoutItems.Count == 0)
					return null;

				// endLimit is the first index past the range in the walk direction. With 4 items,
				// forward stops at 4 and backward stops at -1.
				int endLimit = forward ? headerAreaLayoutManager.LayoutItems.Count : -1;
				int step = forward ? 1 : -1;

				int itemIndex;
				if (layoutItemUiaProviderStub != null)
				{
					ILayoutItem layoutItem = this.GetLayoutItem(layoutItemUiaProviderStub);
					itemIndex = headerAreaLayoutManager.LayoutItems.IndexOf(layoutItem);

					// A stub whose item is no longer in the layout list gives no sibling, rather
					// than restarting from one end.
					if (itemIndex == -1)
						return null;
				}
				else
				{
					// The start sits one place outside the list so that the step below lands on
					// the first or last item. With 4 items, forward gives -1 + 1 = 0 and backward
					// gives 4 - 1 = 3.
					itemIndex = forward ? -1 : headerAreaLayoutManager.LayoutItems.Count;
				}

				itemIndex += step;

				// Hidden layout items are skipped, so the related stub is the nearest visible
				// header in the walk direction.
				for (int i = itemIndex; i != endLimit; i += step)
				{
					ILayoutItem layoutItem = headerAreaLayoutManager.LayoutItems[i];

					if (layoutItem.IsVisible)
						return this.GetLayoutItemUiaProviderStub(layoutItem);
				}

				return null;
			} 
			#endregion //GetRelatedLayoutItemUiaProviderStub

			#endregion //Helper Methods

			#region UiaProviderStub Overrides
			protected override string CreateAutomationId()
			{
				return "Column Header Area";
			}

			public override System.Drawing.Rectangle GetBoundingRectangle()
			{
				ColumnHeaderAreaUIElement element = this.GetColumnHeaderAreaUIElement();

				if (element != null && element.Control != null)
				{
					// RectangleToScreen needs a live handle, so a disposing or disposed control
					// reports empty bounds.
					if (!element.Control.Disposing && !element.Control.IsDisposed)
						return element.Control.RectangleToScreen(element.DrawingRect);
				}

				return Rectangle.Empty;
			}

			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Header;
			}

			public override IRawElementProviderFragment GetFirstChild()
			{
				return this.GetFirstChildRowLayout();
			}

			public override IRawElementProviderFragment GetLastChild()
			{
				return this.GetLastChildRowLayout();
			}

			public override IRawElementProviderFragmentRoot GetFragmentRoot()
			{
				UltraTree tree = this.Node.Control;

				if (tree == null)
					return null;

				return Infragistics.Win.UIAutomation.Utilities.GetFragmentRootFromUIElement(tree.UIElement);
			}

			protected override bool GetIsEnabled()
			{
				return true;
			}

			protected override bool GetIsKeyboardFocusable()
			{
				return false;
			}

			protected override Control GetMarshallingControl()
			{
				return this.Node.Control; 
			}

			public override IRawElementProviderFragment GetParent()
			{
				// The header area sits in the automation tree under the node's own provider.
				return this.Node.GetUiaProviderStub().Provider;
			}

			public override IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
			{
				return this.NavigateChildrenRowLayout(childStub, forward);
			}

			#endregion //UiaProviderStub Overrides

			#region System.Windows.Automation.Provider.IScrollItemProvider Members

			void System.Windows.Automation.Provider.IScrollItemProvider.ScrollIntoView()
			{
				UltraTree tree = this.Node.Control;

				tree.ScrollNodeIntoView(this.Node, true);
			}

			#endregion //System.Windows.Automation.Provider.IScrollItemProvider Members

		} 
		#endregion // ColumnHeaderAreaUiaProviderStub

		#region UltraTreeNodeTypeConverter Class

		/// <summary>
		/// Helper class for the design-time serialization of the <b>UltraTreeNode</b> class.
		/// </summary>
		public sealed class UltraTreeNodeTypeConverter : System.ComponentModel.TypeConverter
		{
			/// <summary>
			/// Returns whether this converter can convert the object to the specified type, using the specified context.
			/// </summary>
			/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
			/// <param name="destinationType">A <see cref="System.Type"></see> that represents the type you want to convert to.</param>
			/// <returns>True if this converter can perform the conversion; otherwise, false.</returns> 
			public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
					return true;

				return base.CanConvertTo (context, destinationType);
			}

			/// <summary>
			/// Converts the given value object to the specified type, using the specified context and culture information.
			/// </summary>
			/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
			/// <param name="culture">The <see cref="System.Globalization.CultureInfo"></see> to use as the current culture.</param>
			/// <param name="value">The <see cref="System.Object"></see> to convert.</param>
			/// <param name="destinationType">The <see cref="System.Type"></see> to convert the <i>value</i> parameter to.</param>
			/// <returns>The converted object.</returns>
			public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
			{
				if (destinationType == null)
					throw new System.ArgumentNullException(SR.GetString("LE_ArgumentNullException_17"));

				// Only node instances are turned into an InstanceDescriptor, and only when a
				// public parameterless constructor exists. Everything else falls through to the
				// base converter.
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is UltraTreeNode)
				{
					// if we are at design-time, get the node and generate the code using a constructor.
					//
					System.Reflection.ConstructorInfo constructor = value.GetType().GetConstructor(new System.Type[0]);

					if (constructor != null)
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor, new object[0], false);
				}

				// If the objects cannot be serialized by the emitting any code of
				// if the objects were not saved at design time were they were
				// rendered as strings then call the base
				//
				return base.ConvertTo (context, culture, value, destinationType);
			}
		}


		#endregion //UltraTreeNodeTypeConverter Class

		#region NodeAccessibleObject Class
		
		/// <summary>
		/// <see cref="AccessibleObject"/> wrapper for <see cref="UltraTreeNode"/>
		/// </summary>
		public class NodeAccessibleObject : AccessibleObjectWrapper
		{
			private UltraTreeNode node = null;

			/// <summary>
			/// Initializes a new <see cref="NodeAccessibleObject"/>
			/// </summary>
			public NodeAccessibleObject(UltraTreeNode node)
			{
				if (node == null)
					throw new System.ArgumentNullException("node");

				this.node = node;
			}

			#region AccessibleObject Members

			/// <summary>
			/// Gets the accessible object bounds. 
			/// </summary>
			/// <value>A <see cref="Rectangle"/> that represents the bounds of the accessible object, in screen coordinates. </value>
			public override Rectangle Bounds
			{
				get 
				{
					UIElement element = this.node.UIElement;

					if (element == null)
						return Rectangle.Empty;

					Control control = element.Control;

					if (control == null)
						return Rectangle.Empty;

					// ClipRect is used instead of Rect, so a partly scrolled node reports only its
					// visible part.
					return control.RectangleToScreen(element.ClipRect);
				}
			}

			/// <summary>
			/// Gets a string that describes the default action of the object. 
			/// </summary>
			/// <value>Exapand or Collapse the node depending on the state of the node.</value>
			public override string DefaultAction
			{
				get 
				{
					// The expand and collapse action is offered only when there is at least one
					// child node, and DoDefaultAction below keeps the same rule.
					if (this.node.HasNodes && this.node.Nodes.Count > 0)
					{
						if (this.node.Expanded)
							return SR.GetString("DefaultAction_Collapse");
						else
							return SR.GetString("DefaultAction_Expand");
					}

					return null;
				}
			}

			/// <summary>
			/// Gets a string that describes the visual appearance of the specified object. 
			/// </summary>
			/// <value>Not Implemented</value>
			public override string Description
			{
				get 
				{
					return null;
				}
			}

			/// <summary>
			/// Performs the default action associated with this accessible object. 
			/// </summary>
			public override void DoDefaultAction()
			{
				if (this.node.HasNodes && this.node.Nodes.Count > 0)
					this.node.Expanded = !this.node.Expanded;
			}

			/// <summary>
			/// Retrieves the specified child <see cref="AccessibleObject"/> of this object.
			/// </summary>
			/// <param name="index">A zero-based index of the child to return.</param>
			/// <returns>An <see cref="AccessibleObject"/> that represents the accessible object at the specified index location.</returns>
			public override System.Windows.Forms.AccessibleObject GetChild(int index)
			{
				// Nodes display cells instead of child nodes.

				if (!this.node.ShowColumnsResolved)
				{
					// Without columns, the only child is the editor's accessible object, and only
					// while this node is active and in edit mode.
					if (index == 0 &&
						this.node.IsActive &&
						this.node.IsEditing)
						return this.node.EditorAccessibilityObject;
				
					return null;
				}
	
				UltraTreeColumnSet set = this.node.DisplayColumnSetResolved;
				if (set == null)
					return null;

				// An index past the visible columns gives null rather than throwing. A negative
				// index is not checked here.
				if (index >= set.VisibleColumns.Count)
					return null;
	
				UltraTreeNodeColumn column = set.VisibleColumns[index];
				// Children are taken from visible columns only, so the indexes follow display
				// order and skip hidden columns.
				return this.node.Cells[ column ].AccessibilityObject;
			}

			/// <summary>
			/// Retrieves the number of children belonging to an accessible object.
			/// </summary>
			/// <returns>The number of children belonging to an accessible object.</returns>
			public override int GetChildCount()
			{
				// Nodes contain cells instead of child nodes. The cells are visible when the node
				// has focus. The editor element is made visible but not available to accessibility
				// when the node's cell is focused.

				if (!this.node.ShowColumnsResolved)
					return 0;

				UltraTreeColumnSet set = this.node.DisplayColumnSetResolved;

				return set.VisibleColumns.Count;
			}

			/// <summary>
			/// Gets the currently focused child, if any.
			/// </summary>
			/// <returns>An <see cref="AccessibleObject"/> that represents the currently focused child.</returns>
			public override System.Windows.Forms.AccessibleObject GetFocused()
			{
				// This object has focus only when the node has focus. This object has focus if 
				// the focused state is being reported

				if ((this.State & System.Windows.Forms.AccessibleStates.Focused) != System.Windows.Forms.AccessibleStates.Focused)
					return null;

				// While editing, the editor's focused child comes before the node itself.
				if ( this.node.IsEditing )
				{
					System.Windows.Forms.AccessibleObject obj = this.node.EditorAccessibilityObject.GetFocused();
					if ( obj != null )
						return obj;
				}
					
				return this.AccessibleObject;
			}

			/// <summary>
			/// Returns the control against which marshalling calls must be made first.
			/// </summary>
			/// <returns>The control against which to perform required marshalling calls first.</returns>
			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				return this.node.Control;
			}

			/// <summary>
			/// Gets the object that has the keyboard focus.
			/// </summary>
			/// <returns>An <see cref="AccessibleObject"/> that specifies the currently selected child.</returns>
			public override System.Windows.Forms.AccessibleObject GetSelected()
			{
				if (this.node.IsEditing)
				{
					System.Windows.Forms.AccessibleObject obj = this.node.EditorAccessibilityObject.GetSelected();
					if (obj != null)
						return obj;
				}

				// Selected is set in State only for the active node, so a node that is selected
				// but not active reports no selected object.
				if ((this.State & System.Windows.Forms.AccessibleStates.Selected) != System.Windows.Forms.AccessibleStates.Selected)
					return null;
						
				return this.AccessibleObject;
			}

			/// <summary>
			/// Gets a description of what the object does or how the object is used. 
			/// </summary>
			/// <value>Not Implemented</value>
			public override string Help
			{
				get 
				{
					return null;
				}
			}

			/// <summary>
			/// Returns the object name.
			/// </summary>
            /// <value>The object name.</value>
			public override string Name 
			{
				get
				{
					string name = base.Name;

					// An explicitly set name takes precedence; the rendered node text is the
					// fallback.
					if (name != null && name.Length > 0)
						return name;

					return this.node.TextToRender;
				}
				set
				{
					base.Name = value;
				}
			}

			/// <summary>
			/// Navigates to and retrieves an <b>AccessibleObject</b>.
			/// </summary>
			/// <param name="navdir">An <see cref="AccessibleNavigation"/> value that specifies the destination relative to this object.</param>
			/// <returns>An <b>AccessibleObject</b> that represents the object requested; otherwise, null if no object exists in the specified direction.</returns>
			public override System.Windows.Forms.AccessibleObject Navigate(System.Windows.Forms.AccessibleNavigation navdir)
			{
				UltraTreeNode node = null;

				switch (navdir)
				{
					case System.Windows.Forms.AccessibleNavigation.Up:
						// Up and Down move among siblings only and skip hidden ones; Next and
						// Previous follow the visible order of the whole tree.
						node = GetVisibleSibling(this.node, NodePosition.Previous);
						break;
					case System.Windows.Forms.AccessibleNavigation.Down:
						node = GetVisibleSibling(this.node, NodePosition.Next);
						break;
					case System.Windows.Forms.AccessibleNavigation.Left:
						node = this.node.Parent;
						break;
					case System.Windows.Forms.AccessibleNavigation.Right:
						// Right leads into the children only when the node is expanded. The first
						// visible child is used, or null if all children are hidden.
						if (this.node.Expanded && this.node.Nodes.Count > 0)
						{
							node = this.node.Nodes[0];
							if (!node.Visible)
							{
								node = GetVisibleSibling(node, NodePosition.Next);
							}
						}
						break;
					case System.Windows.Forms.AccessibleNavigation.Next:
						node = this.node.GetNextVisibleNode(false);
						break;
					case System.Windows.Forms.AccessibleNavigation.Previous:
						node = this.node.GetPrevVisibleNode(false);
						break;
					case System.Windows.Forms.AccessibleNavigation.FirstChild:
						// FirstChild and LastChild give child nodes when no columns are shown, and
						// the first or last visible cell otherwise.
						if (!this.node.ShowColumnsResolved)
						{
							if (this.node.Nodes.Count > 0 && this.node.Expanded)
							{
								node = this.node.Nodes[0];
								if (!node.Visible)
									node = GetVisibleSibling(node, NodePosition.Next);
							}
						}
						else
						{
							UltraTreeColumnSet set = this.node.DisplayColumnSetResolved;
							
							if (set == null)
								return null;

							if (set.VisibleColumns.Count == 0)
								return null;

							UltraTreeNodeColumn column = set.VisibleColumns[0];
							return this.node.Cells[ column ].AccessibilityObject;
						}
						break;
					case System.Windows.Forms.AccessibleNavigation.LastChild:
						if (!this.node.ShowColumnsResolved)
						{
							if (this.node.Nodes.Count > 0 && this.node.Expanded)
							{
								node = this.node.Nodes[this.node.Nodes.Count-1];
								if (!node.Visible)
									node = GetVisibleSibling(node, NodePosition.Previous);
							}
						}
						else
						{
							UltraTreeColumnSet set = this.node.DisplayColumnSetResolved;
													
							if (set == null)
								return null;

							if (set.VisibleColumns.Count == 0)
								return null;

							UltraTreeNodeColumn column = set.VisibleColumns[set.VisibleColumns.Count - 1];
							return this.node.Cells[ column ].AccessibilityObject;
						}
						break;
				}

				if (node != null)
					return node.AccessibilityObject;

				return null;
			}

			/// <summary>
			/// Gets the parent of an accessible object. 
			/// </summary>
			/// <value>An <see cref="AccessibleObject"/> that represents the parent of this object.</value>
			public override System.Windows.Forms.AccessibleObject Parent
			{
				get 
				{
					// The parent is always the tree control's accessible object, whatever the
					// node's level.
					return this.node.Control.AccessibilityObject;
				}
			}

			/// <summary>
			/// Gets the role of this accessible object.
			/// </summary>
			/// <value>An <see cref="AccessibleRole"/> value representing the accessible role.</value>
			public override System.Windows.Forms.AccessibleRole Role
			{
				get 
				{
					switch (this.node.NodeStyleResolved)
					{
						case NodeStyle.CheckBox:
						case NodeStyle.CheckBoxTriState:
						case NodeStyle.SynchronizedCheckBox:
							return System.Windows.Forms.AccessibleRole.CheckButton;
						case NodeStyle.OptionButton:
							return System.Windows.Forms.AccessibleRole.RadioButton;
					}

					return System.Windows.Forms.AccessibleRole.OutlineItem;
				}
			}

			/// <summary>
			/// Modifies the selection or moves the keyboard focus of the accessible object.
			/// </summary>
			/// <param name="flags">One of the <see cref="AccessibleSelection"/> values that specifies the selection type.</param>
			public override void Select(System.Windows.Forms.AccessibleSelection flags)
			{
				if (!this.node.Enabled)
					return;

				// The flags are handled in a fixed order: remove, take, add or extend, then focus.
				// A combined request removes the selection first and then applies the new one.
				if	(AccessibleSelection.RemoveSelection == (AccessibleSelection.RemoveSelection & flags))
					this.node.Selected = false;

				if (AccessibleSelection.TakeSelection == (AccessibleSelection.TakeSelection & flags))
					this.node.Control.SelectNode(this.node, false, false);
	
				bool accAdd = AccessibleSelection.AddSelection == 
							  (AccessibleSelection.AddSelection & flags);
	
				bool accExtend = AccessibleSelection.ExtendSelection ==
									(AccessibleSelection.ExtendSelection & flags);
	
				// Extend and add are both passed to SelectNode, so one call covers range and
				// additive selection.
				if (accAdd | accExtend)
					this.node.Control.SelectNode(this.node, accExtend, accAdd);
                
				// ActiveNode is set only when it changes, so no activation is raised again for a
				// node that is already active.
				if (AccessibleSelection.TakeFocus == (AccessibleSelection.TakeFocus & flags) &&
					!this.node.IsActive)
					this.node.Control.ActiveNode = this.node;
			}

			/// <summary>
			/// Gets the state of the accessible object.
			/// </summary>
			/// <value>One of the <see cref="AccessibleStates"/> values.</value>
			public override System.Windows.Forms.AccessibleStates State
			{
				get 
				{
					System.Windows.Forms.AccessibleStates retValue = System.Windows.Forms.AccessibleStates.None; 

					if (this.node.Expanded)
						retValue |= System.Windows.Forms.AccessibleStates.Expanded;
					else
						retValue |= System.Windows.Forms.AccessibleStates.Collapsed;

					// A disabled node gets Unavailable only; it is never marked selectable,
					// focusable, selected or focused.
					if (!this.node.EnabledResolved)
						retValue |= System.Windows.Forms.AccessibleStates.Unavailable;
					else if (this.node.VisibleResolved)
					{
						retValue |= System.Windows.Forms.AccessibleStates.Selectable;
						retValue |= System.Windows.Forms.AccessibleStates.Focusable;

						if (this.node.IsHotTracking)
							retValue |= System.Windows.Forms.AccessibleStates.HotTracked;

						if (this.node.IsActive)
						{
							retValue |= System.Windows.Forms.AccessibleStates.Selected;

							if (this.node.Control.Focused)
								retValue |= System.Windows.Forms.AccessibleStates.Focused;
						}
					}
					else
						retValue |= System.Windows.Forms.AccessibleStates.Invisible;

					Rectangle bounds = this.Bounds;
					// Empty bounds, meaning the node is not drawn or has no control, are reported
					// as Offscreen.
					if (bounds.IsEmpty)
						retValue |= System.Windows.Forms.AccessibleStates.Offscreen;

					// Checked is reported only for check box and option button roles, and an
					// indeterminate state does not set it.
					if (this.Role == System.Windows.Forms.AccessibleRole.CheckButton || 
						this.Role == System.Windows.Forms.AccessibleRole.RadioButton)
					{
						if (this.node.CheckedState == CheckState.Checked)
							retValue |= System.Windows.Forms.AccessibleStates.Checked;
					}

					return retValue;
				}
			}

			/// <summary>
			/// Gets or sets the object value.
			/// </summary>
			/// <value>The level of the node within the hierarchy.</value>
			public override string Value
			{
				get 
				{
					// Value reports the node's depth; setting it has no effect.
					return node.Level.ToString();
				}
				set
				{
				}
			}

			#endregion //AccessibleObject Members

			/// <summary>
			/// The <see cref="UltraTreeNode"/> for which the accessible object is being wrapped.
			/// </summary>
			public UltraTreeNode Node
			{
				get { return this.node; }
			}

			#region Private Methods

			private UltraTreeNode GetVisibleSibling(UltraTreeNode node, NodePosition nodePosition)
			{
				UltraTreeNode sibling = node.GetSibling(nodePosition);
				// Hidden siblings are skipped one after another, and null is returned if none of
				// them is visible.
				while (sibling != null && !sibling.Visible)
					sibling = sibling.GetSibling(nodePosition);

				return sibling;
			}

			#endregion //Private Methods
		}

		#endregion //NodeAccessibleObject Class

		#region BringIntoViewInfo Class

		/// <summary>
		/// Helper class used for bringing into view
		/// </summary>
		internal class BringIntoViewInfo
		{
            /// <summary>
            /// The node to be bought into view.
            /// </summary>
			public UltraTreeNode Node;

            /// <summary>
            /// Indicates whether child nodes of the <see cref="Node"/> should be brought into view as well.
            /// </summary>
			public bool IncludeChildNodes;

            /// <summary>
            /// Indicates whether the horizontal position of the specified element should be reposition
            /// </summary>
			public bool IncludeHorizontal;

            /// <summary>
            /// Indicates whether the vertical position of the specified element should be reposition
            /// </summary>
			public bool IncludeVertical;

            /// <summary>
            /// If <b>true</b>, and the specified element is positioned to the right of the left edge 
            /// of the viewport, only positions the horizontal scrollbar such that the left edge of 
            /// the specified element shall hit the left edge of the viewport.
            /// </summary>
			public bool LeftOnly;
			
			/// <summary>
			/// Creates a new <see cref="BringIntoViewInfo"/> instance.
			/// </summary>
			/// <param name="node">The node to be bought into view.</param>
			/// <param name="includeChildNodes">Indicates whether child nodes of the <see cref="Node"/> should be brought into view as well.</param>
			/// <param name="includeHorizontal">Indicates whether the horizontal position of the specified element should be reposition</param>
			/// <param name="includeVertical">Indicates whether the vertical position of the specified element should be reposition</param>
			/// <param name="leftOnly">If <b>true</b>, and the specified element is positioned to the right of the left edge of the viewport, only positions the horizontal scrollbar such that the left edge of the specified element shall hit the left edge of the viewport.</param>
			public BringIntoViewInfo(UltraTreeNode node, 
								bool includeChildNodes,
								bool includeHorizontal,
								bool includeVertical,
								bool leftOnly)
			{
				this.Node = node;
				this.IncludeChildNodes = includeChildNodes;
				this.IncludeHorizontal = includeHorizontal;
				this.IncludeVertical = includeVertical;
				this.LeftOnly = leftOnly;
			}
		}

		#endregion // BringIntoViewInfo Class
		
		#region CanBeSelectedType Enum

		// The return values and their meaning provided by CanBeSelected
		//
		internal enum CanBeSelectedType
		{
			/// <summary>
			/// The values run from None to Extended, from no selection allowed to extended
			/// selection allowed.
			/// </summary>
			None = 0,
			Single = 1,
			Extended = 2,
		}
		#endregion // CanBeSelectedType Enum
	} 
	#endregion UltraTreeNode Class
}
