/*
 * Holds a fixed list of colors: derived classes fill it in FillColors, which the base constructor
 * calls, using the protected Add, Insert and Remove, while public members only read it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;



namespace Infragistics.Shared
{
    [ComVisible(false)]
	public abstract class ColorsCollectionBase : CollectionBase
	{
		protected abstract void FillColors();

		protected ColorsCollectionBase()
		{
			// This runs before the derived constructor's body, so FillColors must not depend on
			// fields that body sets.
			FillColors();
		}

		protected void Add(Color color)
		{
			InnerList.Add(color);
		}

		protected void Insert(int index, Color color)
		{
			InnerList.Insert(index, color);
		}
	
		protected void Remove(Color color)
		{
			InnerList.Remove(color);
		}

		public bool Contains(Color color)
		{
			return InnerList.Contains(color);
		}

		public void CopyTo(Color[] array, int index)
		{
			InnerList.CopyTo(array, index);
		}

		public int IndexOf(Color color)
		{
			return InnerList.IndexOf(color);
		}

		public Color this[int index]
		{
			// Entries are only added as Color, so the cast holds.
			get {return (Color)InnerList[index];}
		}
	}
}
