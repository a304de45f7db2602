using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Marks a class as serializable or not serializable.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class InfragisticsSerializable : Attribute
	{
		/// <summary>
		/// Set only by the constructor. The attribute value cannot change after it is applied.
		/// </summary>
		private bool serializable;

		/// <summary>
		/// Initializes a new instance of the InfragisticsSerializable class.
		/// </summary>
		/// <param name="serializable">Whether the class is serializable.</param>
		public InfragisticsSerializable(bool serializable)
		{
			this.serializable = serializable;
		}

		/// <summary>
		/// Gets whether the class is serializable.
		/// </summary>
		public bool Serializable
		{
			get { return this.serializable; }
		}
	}
}
