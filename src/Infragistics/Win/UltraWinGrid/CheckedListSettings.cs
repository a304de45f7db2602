using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// How the combo shows its rows with check boxes: the column that holds each row's check state
	/// and the separator of the checked rows' text.
	/// </summary>
	public class CheckedListSettings
	{
		private string checkStateMember = string.Empty;
		private string listSeparator;

		/// <summary>
		/// The key of the column that holds each row's check state.
		/// </summary>
		[DefaultValue( "" )]
		public string CheckStateMember
		{
			get { return this.checkStateMember; }
			set { this.checkStateMember = null == value ? string.Empty : value; }
		}

		/// <summary>
		/// The separator between the texts of the checked rows; null for the culture's list
		/// separator.
		/// </summary>
		[DefaultValue( null )]
		public string ListSeparator
		{
			get { return this.listSeparator; }
			set { this.listSeparator = value; }
		}

		/// <summary>
		/// The separator in use: ListSeparator, or else the culture's list separator.
		/// </summary>
		internal string ListSeparatorResolved
		{
			get
			{
				return null != this.listSeparator
					? this.listSeparator
					: CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			}
		}

		/// <summary>
		/// Converts the value of a check state cell of the column to a check state: a CheckState,
		/// a bool or a nullable bool, or text that parses as one of them.
		/// </summary>
		internal static CheckState ToCheckState( UltraGridColumn column, object value )
		{
			if ( value is CheckState )
				return (CheckState)value;

			if ( null == value || value is DBNull )
				return CheckState.Indeterminate;

			if ( value is bool )
				return (bool)value ? CheckState.Checked : CheckState.Unchecked;

			bool flag;
			if ( bool.TryParse( value.ToString(), out flag ) )
				return flag ? CheckState.Checked : CheckState.Unchecked;

			CheckState state;
			if ( Enum.TryParse( value.ToString(), true, out state ) )
				return state;

			return CheckState.Indeterminate;
		}

		/// <summary>
		/// Handles a change of the data under the combo's rows.
		/// </summary>
		internal delegate void DataChangedHandler( object sender, DataChangedEventArgs e );

		/// <summary>
		/// A change of the data under the combo's rows: the row, the changed column or property
		/// and the list change.
		/// </summary>
		internal class DataChangedEventArgs : EventArgs
		{
			private UltraGridRow row;
			private string columnKey;
			private ListChangedEventArgs listChangedEventArgs;

			internal DataChangedEventArgs( UltraGridRow row, string columnKey, ListChangedEventArgs listChangedEventArgs )
			{
				this.row = row;
				this.columnKey = columnKey;
				this.listChangedEventArgs = listChangedEventArgs;
			}

			/// <summary>
			/// The changed row, or null when the list reported the change.
			/// </summary>
			internal UltraGridRow Row
			{
				get { return this.row; }
			}

			/// <summary>
			/// The key of the changed column or property.
			/// </summary>
			internal string ColumnKey
			{
				get { return this.columnKey; }
			}

			/// <summary>
			/// The list's change, or null.
			/// </summary>
			internal ListChangedEventArgs ListChangedEventArgs
			{
				get { return this.listChangedEventArgs; }
			}
		}
	}
}
