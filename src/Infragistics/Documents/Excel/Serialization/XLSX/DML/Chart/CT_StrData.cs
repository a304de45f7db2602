namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using System.Collections;
	using System.Collections.Generic;
	using Infragistics.Documents.OfficeOpenXml.Core;

	/// <summary>
	/// String cache of a reference. PtCount gives the length, and Pt holds only the points present,
	/// each carrying its own index.
	/// </summary>
	internal class CT_StrData : ISupportSetProperty, IProvideXValuesData
	{
		private CT_UnsignedInt ptCountField;
		private List<CT_StrVal> ptField;
		private List<CT_Extension> extLstField;


		public CT_StrData()
		{
		}


		
		
		
		public CT_UnsignedInt PtCount
		{
			get
			{
				return this.ptCountField;
			}
			set
			{
				this.ptCountField = value;
			}
		}

		
		
		
		public List<CT_StrVal> Pt
		{
			get
			{
				return this.ptField;
			}
			set
			{
				this.ptField = value;
			}
		}


		public List<CT_Extension> ExtLst
		{
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}
		}

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.PtCount:
					this.PtCount = value as CT_UnsignedInt;
					break;
				case ElementPropertyIds.Pt:
					this.Pt.Add(value as CT_StrVal);
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;
			}
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			System.Type type = this.GetType();

			if (type != null)
				return type.Name;

			return base.ToString();
		}


		internal static object[] GetValuesHelper(IProvideXValuesData impl, CT_UnsignedInt ptCount, IList ptList)
		{
			// A missing ptCount counts as 0 and yields an empty array, whatever ptList holds.
			int count = ptCount == null ? 0 : (int)ptCount.Val;

			if (count == 0)
				return new object[0];

			Dictionary<int, object> dictVals = new Dictionary<int, object>();
			foreach (object item in ptList)
			{
				int index = 0;
				object val = null;

				impl.GetIndexAndValue(item, out index, out val);

				// A repeated index makes Dictionary.Add throw ArgumentException.
				dictVals.Add(index, val);
			}

			// Gaps become null, and indices at or beyond count are dropped. For example, count 3
			// with points at 0 and 2 gives [v0, null, v2].
			object[] values = new object[count];
			for (int i = 0; i < count; i++)
			{
				object val = null;

				if (dictVals.TryGetValue(i, out val))
					values[i] = val;
				else
					values[i] = null;
			}

			return values;
		}

		#region IProvideXValuesData Members


		void IProvideXValuesData.GetIndexAndValue(object item, out int index, out object value)
		{
			var strVal = item as CT_StrVal;
			// item must be a CT_StrVal. Its uint index is cast to int.
			index = (int)strVal.Idx;
			value = strVal.V;
		}

		object[] IProvideXValuesData.GetValues()
		{
			return GetValuesHelper(this, this.PtCount, this.Pt);
		}


		#endregion
	}
}
