using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Drawing.Design;

using Infragistics.Win.UltraWinTree;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree.Design;


namespace Infragistics.Win.UltraWinTree.Design
{
	/// <summary>
	/// Event arguments carrying a new data source and data member.
	/// </summary>
	public class DataSourceEventArgs : System.EventArgs
	{
		/// <summary>
		/// Both values are only set through the constructor; either may be null.
		/// </summary>
		private object newDataSource = null;
		private string newDataMember = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		public DataSourceEventArgs( object newDataSource ,
			string newDataMember ):base( )
		{    
			this.newDataSource = newDataSource;
			this.newDataMember = newDataMember;
		}	
		/// <summary>
		/// Returns the new data source.
		/// </summary>
		public object NewDataSource
		{
			get
			{
				return this.newDataSource;
			}
		}

		/// <summary>		
		/// Returns the new data member.
		/// </summary>
		public string NewDataMember
		{
			get
			{
				return this.newDataMember;
			}
		}

	}





}
