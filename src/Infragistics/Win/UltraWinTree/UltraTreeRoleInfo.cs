/*
 * Describes each tree styling role and builds the sorted list of them that the rest of the control
 * reads. The collection's constructor creates one info for each value of the role enum. A switch
 * chooses each role's base role name, allowed states and supported properties, and the list is
 * then sorted by identifier so that an enum value can serve as a list index. Each info lazily
 * turns its data into a UIRoleDefinition, folding its state array into one combined flag value.
 * The collection exposes the names and definitions as fresh arrays in list order.
 */
namespace Infragistics.Win.UltraWinTree
{
	using System;
	using System.Collections;
	using Infragistics.Win;
	using Infragistics.Win.AppStyling;

	/// <summary>
	/// Used to define a role (internally)
	/// </summary>
	internal class UltraTreeRoleInfo : System.IComparable
	{
		/// <summary>
		/// These fields hold the values given to the constructor; the defaults here are replaced
		/// for every instance.
		/// </summary>
		private UltraTreeApplicationStylingRole	identifier		= UltraTreeApplicationStylingRole.TreeNode;
		private string							roleName		= string.Empty;
		private string							baseRoleName	= string.Empty;
		private RoleState[]						roleStates		= null;

		private Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties		supportedRoleProperties;

		/// <summary>
		/// Built on the first read of UIRoleDefinition and reused after that.
		/// </summary>
		private Infragistics.Win.AppStyling.Definitions.UIRoleDefinition			uiRoleDefinition;

		public UltraTreeRoleInfo( UltraTreeApplicationStylingRole identifier, 
								    string roleName,
									string baseRoleName,
									RoleState[] roleStates,
									Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties supportedRoleProperties)
		{
			this.identifier				= identifier;
            this.roleName				= roleName;
            this.baseRoleName			= baseRoleName;
            this.roleStates				= roleStates;
			this.supportedRoleProperties = supportedRoleProperties;
		}
	
		public UltraTreeApplicationStylingRole Identifier
		{
			get { return this.identifier; }
		}

		public string Name
		{
			get { return this.roleName; }
		}

		public string BaseName
		{
			get { return this.baseRoleName; }
		}

		public RoleState[] States
		{
			get { return this.roleStates; }
		}

		public Infragistics.Win.AppStyling.Definitions.UIRoleDefinition UIRoleDefinition
		{
			get 
			{ 
				// The states array must be non-null here, since ToRoleState throws on null;
				// Populate sets one for every identifier it has a case for.
				if ( this.uiRoleDefinition == null )
				{
					this.uiRoleDefinition = new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition( this.Name, 
						this.BaseName, 
						UltraTreeRoleInfo.ToRoleState( this.States ),
						this.SupportedRoleProperties );
				}

				return this.uiRoleDefinition;

			}
		}

		public Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties SupportedRoleProperties
		{
			get { return this.supportedRoleProperties; }
		}

		// Statics
		#region ToName

		public static string ToName( UltraTreeApplicationStylingRole value )
		{
			// Role names are the enum member names, so renaming a member changes the name that
			// styling sees.
			return value.ToString();
		}

		#endregion

		#region ToInteger		

		public static int ToInteger( UltraTreeApplicationStylingRole value )
		{
			return (int)value;
		}

		#endregion

		#region ToRoleState

		public static RoleState ToRoleState( RoleState[] roleStates )
		{
			if ( roleStates == null )
				throw new ArgumentNullException();

			// ORs every state into one value, starting from none. For example, Normal, EditMode
			// and Active for TreeCell yield Normal | EditMode | Active, and an empty array yields
			// 0.
			RoleState retVal = 0L;

			for ( int i = 0; i < roleStates.Length; ++i )
				retVal |= roleStates[i];

			return retVal;
		}

		#endregion

		#region IComparable Members
		int System.IComparable.CompareTo( Object value )
		{
			UltraTreeRoleInfo valueAsRoleInfo = value as UltraTreeRoleInfo;

			// Only another UltraTreeRoleInfo can be compared; any other object, including null,
			// throws.
			if ( valueAsRoleInfo == null )
				throw new ArgumentException ("UltraTreeRoleInfo's IComparable.CompareTo method called with an invalid object");

			// return 0 if the same
			//
			if ( value == this )
				return 0;

			// compare the enum values
			//
			int otherVal	= UltraTreeRoleInfo.ToInteger( valueAsRoleInfo.Identifier );
			int thisVal		= UltraTreeRoleInfo.ToInteger( this.Identifier );

			// if the this val is > just return 1 - otherwise return -1.
			// We are not interested in identifiying a full less than
			// or greater than match here
			//
			if ( thisVal >= otherVal )
				return 1;

			return -1;
		}
		#endregion // IComparable
	}

	/// <summary>
	/// A collection of <see cref="UltraTreeRoleInfo"/> instances.
	/// </summary>
    internal class UltraTreeRoleInfoCollection : System.Collections.CollectionBase, System.Collections.IComparer
	{
		#region Constructor

		public UltraTreeRoleInfoCollection()
			: base()
		{
			// The list is complete and sorted as soon as construction finishes; nothing in this
			// class adds or removes entries afterwards.
			this.Populate();
		}

		#endregion // Constructor

		#region Private Methods


		private void Sort()
		{
            // Passes the collection itself as the comparer, so ordering goes through Compare and
            // then through the infos' CompareTo.
            InnerList.Sort( this );
		}

		private void Populate()
		{
			// get the role info enum
			//
			Array enumValues = System.Enum.GetValues( typeof( UltraTreeApplicationStylingRole ) );
			int enumCount = enumValues.Length;

			// Clearing first keeps a repeated call from duplicating entries.
			InnerList.Clear();

			for ( int i = 0; i < enumCount; i++)
			{
                UltraTreeApplicationStylingRole identifier = (UltraTreeApplicationStylingRole)enumValues.GetValue(i);
				string roleName = UltraTreeRoleInfo.ToName( identifier );

				// default to the base role and base states
				//
				string baseRoleName			= @"Base";
				RoleState[] roleStates		= null;
				Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties supportedRoleProperties
											= Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.None;

				// Every role identifier needs a case that sets roleStates; otherwise its
				// UIRoleDefinition getter throws through ToRoleState.
				switch (identifier)
				{
					case UltraTreeApplicationStylingRole.TreeColumnHeader:
						baseRoleName = @"Header";
						roleStates = new RoleState[]{
														RoleState.Normal
													};
						supportedRoleProperties = Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.BorderStyle;
						break;	

					case UltraTreeApplicationStylingRole.TreeCell:
						baseRoleName = @"Cell";
						roleStates = new RoleState[]{
														RoleState.Normal, 
														RoleState.EditMode,
                                                        RoleState.Active														
													};
						supportedRoleProperties = Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.BorderStyle;
						break;	

					case UltraTreeApplicationStylingRole.TreeNode:
						baseRoleName = @"Base";
						// TreeNode lists the four states that InitializeTreeNodeStateAppearances
						// checks, plus Normal and EditMode.
						roleStates = new RoleState[]{
														RoleState.Normal, 
														RoleState.EditMode,
														RoleState.HotTracked,
														RoleState.Active,
														RoleState.Selected,
														RoleState.Expanded
													};
						supportedRoleProperties = Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.BorderStyle;
						break;		

					case UltraTreeApplicationStylingRole.TreeControlArea:
						baseRoleName = @"ControlArea";
						roleStates = new RoleState[]{
														RoleState.Normal
													};
						supportedRoleProperties = Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.BorderStyle;
						break;

					case UltraTreeApplicationStylingRole.TreeNodeExpansionIndicator:
						baseRoleName = @"ExpansionIndicator";
						roleStates = new RoleState[]{
														RoleState.Normal,
														RoleState.Expanded,
														RoleState.HotTracked,
														RoleState.HotTrackExpanded
													};
						supportedRoleProperties = Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.BorderStyle;
						break;

					// The sort indicator cases leave supported properties at None; the ascending
					// and descending roles use TreeSortIndicator as their base role.
					case UltraTreeApplicationStylingRole.TreeSortIndicator:
						baseRoleName = @"Base";
						roleStates = new RoleState[]{
														RoleState.Normal													};
					break;

					case UltraTreeApplicationStylingRole.TreeSortIndicatorAscending:
						baseRoleName = @"TreeSortIndicator";
						roleStates = new RoleState[]{
														RoleState.Normal													};
					break;

					case UltraTreeApplicationStylingRole.TreeSortIndicatorDescending:
						baseRoleName = @"TreeSortIndicator";
						roleStates = new RoleState[]{
														RoleState.Normal													};
					break;

					case UltraTreeApplicationStylingRole.TreeNodeNotificationBadge:
						baseRoleName = @"NotificationBadge";
						roleStates = new RoleState[]{
														RoleState.Normal													};
						supportedRoleProperties = Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.BorderStyle;
					break;

				}
				InnerList.Add( new UltraTreeRoleInfo( identifier, roleName, baseRoleName, roleStates, supportedRoleProperties ) );
			}

			// Sorting puts the entries in identifier order, which the enum indexer depends on.
			this.Sort();
		}

		#endregion // Private Methods

		#region UIRoleDefinitions

		public string[] RoleNames
		{
			get
			{
				// Names come out in list order, which after sorting is identifier order.
				int count = this.Count;
				string[] retVal = new string[count];

				for ( int i = 0; i < count; ++i )
					retVal[i] = this[i].Name;

				return retVal;
			}
		}

		public Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[] UIRoleDefinitions
		{
			get
			{
				int count = this.Count;
				Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[] retVal = new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[count];

				// Each definition is the instance cached in its info, so repeated reads hand out
				// the same definition objects in new arrays.
				for ( int i = 0; i < count; ++i )
					retVal[i] = this[i].UIRoleDefinition;

				return retVal;
			}
		}

		#endregion // UIRoleDefinitions

		#region IComparer Members

		int System.Collections.IComparer.Compare( object x, object y )
		{
            IComparable xAsCompareTo = x as UltraTreeRoleInfo;
            IComparable yAsCompareTo = y as UltraTreeRoleInfo;

            // Anything that is not a role info, including null, compares as equal to everything.
            if (xAsCompareTo == null || yAsCompareTo == null)
                return 0;

			return xAsCompareTo.CompareTo( yAsCompareTo );
		}

		#endregion // IComparer Members

		#region  Item accessors - Item
		/// <summary>
		/// Property: item from given role
		/// </summary>		
		public UltraTreeRoleInfo this[ UltraTreeApplicationStylingRole role ]
		{
			get
			{
				// compute the index from the enum value
				//
				int index = UltraTreeRoleInfo.ToInteger( role );

				return this.InnerList[ index ] as UltraTreeRoleInfo;
			}
		}

        /// <summary>
        /// Property: item from given index
        /// </summary>		
        public UltraTreeRoleInfo this[int index]
        {
            get
            {
                return this.InnerList[index] as UltraTreeRoleInfo;
            }
        }

		#endregion //Item
	}
}
