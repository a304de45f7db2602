using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// A color target is where you can specify a different color that corresponds to a color used in an image (bitmap).
	/// </summary>
	public class ColorCategory : DisposableObject
    {
		#region Instance members

        private string              name;

        /// <summary>
        /// The reserved names cannot be given to any other category and are matched literally in
        /// GetColorCategory.
        /// </summary>
        private const string		NoneName			= "{None}";
        private static readonly ColorCategory    noneInstance;

        private const string		DefaultName			= "{Default}";
        private static readonly ColorCategory    defaultInstance;

        ColorCategoryCollection collection;

        #endregion // Instance members

        #region Constructor
        static ColorCategory( )
        {
            // The private constructor sets the field directly, bypassing the Name checks that
            // would otherwise reject these reserved instances.
            noneInstance = new ColorCategory(ColorCategory.NoneName);
            defaultInstance = new ColorCategory(ColorCategory.DefaultName);
        }

		/// <summary>
		/// Initializes a new instance of the ColorCategory class
		/// </summary>
		/// <param name="collection">The collection the color category belongs to</param>
		/// <param name="name">The name of the color category</param>
		internal ColorCategory(ColorCategoryCollection collection, string name)
        {
            this.collection = collection;
			this.Name = name;
        }

        private ColorCategory(string name)
        {
            this.name = name;
        }
        #endregion // Constructor

        #region Base class overrides
        protected override void OnDispose()
        {
        }
        #endregion // Base class overrides

        #region Properties

        internal ColorCategoryCollection Collection
        {
            set { this.collection = value; }
            get { return this.collection; }
        }

		/// <summary>
		/// Called to return a new color category indicating the default color category.
		/// </summary>
		public static ColorCategory Default { get { return defaultInstance; } }

		/// <summary>
		/// Gets a boolean indicating if this color category is really the None color category.
		/// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool IsNone { get { return this == noneInstance; } }

		/// <summary>
		/// Gets a boolean indicating if this color category is really the Default color category.
		/// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool IsDefault { get { return this == defaultInstance; } }

		/// <summary>
		/// Returns/sets the name of the color target. The names are case sensitive.
		/// </summary>
		public string Name 
        { 
            get { return this.name; }
            set 
			{
				if (value == null) 
					value = string.Empty;

				// The static-instance null checks allow the setter to run while the statics are
				// still being built.
				if (noneInstance != null && noneInstance.name == value && this != noneInstance)
					throw new ArgumentException(SR.GetString("ColorCategoryNameReserved"));

				if (defaultInstance != null && defaultInstance.name == value && this != defaultInstance)
					throw new ArgumentException(SR.GetString("ColorCategoryNameReserved"));

				if (noneInstance != null && this == noneInstance)
					throw new InvalidOperationException(SR.GetString("ColorCategoryNotModifiable"));

				if (defaultInstance != null && this == defaultInstance)
					throw new InvalidOperationException(SR.GetString("ColorCategoryNotModifiable"));

				// A category with no collection cannot be renamed, since there is no library info
				// to update.
				if (this.collection == null && defaultInstance != null && noneInstance != null)
					throw new InvalidOperationException();

				// A null current name means first assignment from the constructor: only validate.
				// Otherwise the rename goes to the library info first, and if that throws the name
				// is left unchanged.
				if (this.name == null)
					StyleLibraryInfo.ValidateColorCategoryName(value, true);
				else
					collection.Owner.Info.RenameColorCategory( this.name, value );

                this.name = value;
            }
        }

		/// <summary>
		/// Called to return a new color category indicating the 'none' color category.
		/// </summary>
		public static ColorCategory None { get { return noneInstance; } } 

		#endregion // Properties

		#region Methods

        #region IsSameColorCategory
        internal bool IsSameColorCategory(string colorCategory, ApplicationStyleLibrary library)
        {
            if ( this.IsNone )
                return this.name == colorCategory;
            else if ( this.IsDefault )
            {
                // For Default, a null, empty or "{Default}" value counts as the same, matching
                // GetColorCategory.
                if ( !string.IsNullOrEmpty( colorCategory ) )
                    return colorCategory == ColorCategory.DefaultName;
                else
                    return true;
            }
            else
                return this.name == colorCategory && this.Collection != null && this.Collection.Owner == library;
        }
        #endregion // IsSameColorCategory
        #endregion // Methods

    }
}
