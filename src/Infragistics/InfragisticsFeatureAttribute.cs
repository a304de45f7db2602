namespace Infragistics
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;


	/// <summary>
	/// 	<para>
	/// This attribute is used to indicate to the feature analyzer tool whether or not
	/// a method, class or property reference outside of the visible api should be 
	/// evaluated.
	/// </para>
	/// </summary>
	[Serializable]
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum |
		AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field |
		AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple=false, Inherited=false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Conditional("DEBUG")]
	public class InfragisticsFeatureAttribute : Attribute
	{


        /// <summary>
        /// <para>
        /// Initializes a new instance of the InfragisticsFeatureAttribute class.
        /// </para>
        /// </summary>
		public InfragisticsFeatureAttribute()
		{
		}


        /// <summary>
        /// <para>
        /// gets or sets whether the feature analysis tool should exclude this item or evaluate it.
        /// </para>
        /// </summary>
		/// <value>
		/// 	<para>
		/// Boolean value indicating whether the feature analysis tool should exclude this item or not.
		/// </para>
		/// </value>
		/// <remarks>
		/// 	<para>
		/// 	Needs to be set to false in cases where calls are being called from an api method that was
		/// called using reflection.
		/// </para>
		/// </remarks>
		public bool Exclude
		{
			// Exclude is false unless set.
			get
			{
				return this.exclude;
			}
			set
			{
				this.exclude = value;
			}
		}

        /// <summary>
        /// <para>
        /// Gets or sets the name of the feature included in the marked item.
        /// </para>
        /// </summary>
		/// <value>
		/// 	<para>
		/// String value representing the name of the feature exposed by the marked item.
		/// </para>
		/// </value>
		/// <remarks>
		/// 	<para>
		/// 	This value should only be set for methods/properties etc. Do not set this at the Assembly level.
		/// </para>
		/// </remarks>
		public string FeatureName
		{
			get
			{
				return this.featureName;
			}
			set
			{
				this.featureName = value;
			}
		}

        /// <summary>
        /// <para>
        /// Gets or sets the name of the sub-feature of the feature name.
        /// </para>
        /// </summary>
		/// <value>
		/// 	<para>
		/// String value representing the sub-feature that this item belongs to.
		/// </para>
		/// </value>
		/// <remarks>
		/// 	<para>
		/// 	This value should only be set for methods/properties etc. Do not set this at the Assembly level.
		/// </para>
		/// </remarks>
		public string SubFeatureName
		{
            get
            {
                return this.subfeatureName;
            }
			set
			{
				this.subfeatureName = value;
			}
		}

        /// <summary>
        /// <para>
        /// Gets or sets the version of the control that this method belongs to.
        /// </para>
        /// </summary>
		/// <value>
		/// <para>
		/// String representation of the version that the feature was introduced in.
		/// </para>
		/// <para>
		/// Ex: "3" or "4" or "3.1" etc.
		/// </para>
		/// </value>
		/// <remarks>
		/// 	<para>
		/// 	This value should only be set for methods/properties etc. Do not set this at the Assembly level.
		/// </para>
		/// </remarks>
		public string Version
		{
			get
			{
				return this.version;
			}
			set
			{
				this.version = value;
			}
		}

		/// <summary>
		/// All fields keep their defaults; the attribute is only emitted in DEBUG builds because of
		/// Conditional("DEBUG").
		/// </summary>
		private bool exclude;
		private string featureName;
		private string subfeatureName;
		private string version;
	}
}
