/*
 * Fills an UltraTree with one node per library resource, using the resource name as both key and
 * caption. When SelectedResources is read, the selected nodes are mapped back to the library's
 * ResourceSettings through that key. The two-argument constructor allows extended multi-selection,
 * and the three-argument one lets the caller choose the SelectType.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// A dialog that lists the resources of a style library and returns those the user selects.
	/// </summary>
	internal class ResourceChooserDialog : System.Windows.Forms.Form
	{
		#region Private Members

		private ApplicationStyleLibrary applicationStyleLibrary;
		private UltraTree treeResources;
		private Panel pnlButtons;
		private UltraButton btnOK;
		private UltraButton btnCancel;

		#endregion // Private Members

		#region Constructor

		internal ResourceChooserDialog( AppStylistSupport appStylistSupport, ApplicationStyleLibrary applicationStyleLibrary )
			: this( appStylistSupport, applicationStyleLibrary, SelectType.Extended )
		{
		}

		internal ResourceChooserDialog( AppStylistSupport appStylistSupport, ApplicationStyleLibrary applicationStyleLibrary, SelectType selectType )
		{
			this.applicationStyleLibrary = applicationStyleLibrary;
			this.InitializeComponent( );
			// Applied after InitializeComponent because the tree does not exist before that call.
			this.treeResources.Override.SelectionType = selectType;

			foreach ( ResourceSettings resource in applicationStyleLibrary.Resources )
				this.treeResources.Nodes.Add( resource.Name, resource.Name );
		}

		#endregion // Constructor

		#region InitializeComponent

		private void InitializeComponent( )
		{
			this.treeResources = new UltraTree();
			this.pnlButtons = new Panel();
			this.btnOK = new UltraButton();
			this.btnCancel = new UltraButton();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();

			this.treeResources.Dock = DockStyle.Fill;
			this.treeResources.Name = "treeResources";
			this.treeResources.TabIndex = 0;

			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(136, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(72, 24);
			this.btnOK.Text = "OK";

			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(216, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(72, 24);
			this.btnCancel.Text = "Cancel";

			this.pnlButtons.Controls.Add(this.btnOK);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Dock = DockStyle.Bottom;
			this.pnlButtons.Size = new Size(296, 40);

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(296, 360);
			this.Controls.Add(this.treeResources);
			this.Controls.Add(this.pnlButtons);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ResourceChooserDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Choose Resources";
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion // InitializeComponent

		#region SelectedResources

		/// <summary>
		/// The resources of the library whose nodes are selected.
		/// </summary>
		internal ResourceSettings[] SelectedResources
		{
			get
			{
				List<ResourceSettings> resources = new List<ResourceSettings>();

				// The array follows the order of SelectedNodes; with nothing selected it is empty,
				// not null.
				foreach ( UltraTreeNode node in this.treeResources.SelectedNodes )
					resources.Add( this.applicationStyleLibrary.Resources[ node.Key ] );

				return resources.ToArray();
			}
		}

		#endregion // SelectedResources
	}
}
