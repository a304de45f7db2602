#region Using directives

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Reflection;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security.Permissions;


#endregion Using directives

namespace Infragistics.Shared.Serialization
{
	// Binder class that's required even if binding to the same type
	// in the same AppDomain when deserializing data from remoting..
	//
	#region Binder Class
	[ComVisible(false)]
	public class Binder : System.Runtime.Serialization.SerializationBinder
	{
		#region BindToType
		/// <summary>
		/// Each Binder instance keeps its own cache, so a fresh binder resolves every name again.
		/// </summary>
		[SecurityPermissionAttribute( SecurityAction.Demand, SerializationFormatter = true )]
		public override Type BindToType( string assemblyName, string typeName )
		{
			// Resolved types are cached since binding is slow.
			//
			AssemblyItem key = new AssemblyItem(assemblyName, typeName);
			Type t;
			
			// A null result is cached too, so a name that failed once is never retried on this
			// instance.
			if (!typeList.TryGetValue(key, out t))
			{
				t = BindToTypeImpl(assemblyName, typeName);
				typeList.Add(key, t);
			}

			return t;
		}
		/// <summary>
		/// Order: shared-assembly names are redirected to the loaded shared assembly; other names
		/// are searched in loaded assemblies by name, then by type name alone, then Type.GetType is
		/// tried.
		/// </summary>
		internal static Type BindToTypeImpl( string assemblyName, string typeName )
		{
            Type result = null;

            // first check the core shared assembly
            if ( assemblyName == null || assemblyName.StartsWith("Infragistics.Shared") )
            {
                // The shared assembly may have been renamed, so its
                // name is taken from a type that it holds.
                //
                try
                {
                    // Uses the identity of the assembly actually loaded, so data written by
                    // another build of the shared assembly still binds.
                    assemblyName = typeof(Infragistics.Shared.SubObjectBase).Assembly.FullName;
                }
                catch // in case the reference has been removed...
                {
                    assemblyName = "Infragistics4.Shared.v19.1";
                }
            }
            else
            {
				Type t = null;
				// Otherwise, we try to lookup the type from all loaded assemblies
				Assembly[] allAssemblies = GetAssemblies();
				foreach( Assembly assembly in allAssemblies )
				{
					t = Binder.FindType( assembly, assemblyName, typeName );
					if (t != null)
					{
						return t;
					}
				}
            }

			string an;
			// Only the simple name before the first comma is kept for these assemblies, dropping
			// version, culture and key.
			if( assemblyName != null && assemblyName.IndexOf(',') >= 0 && assemblyName.StartsWith("Infragistics") )
				an = assemblyName.Split( new Char[] { ','} )[0];
			else
				an = assemblyName;

            // A null assemblyName never reaches here, since the first branch replaces it.
            if (an.StartsWith("Infragistics") && an.EndsWith("19.1") )
            {
                result = Type.GetType(string.Format( "{0}, {1}", typeName, an ) );
            }

            // If we haven't found the type yet then search all
            // assemblies for this fully qualified type.
            //
            if ( result == null )
            {
                Type x = null;

                Assembly[] allAssemblies2 = GetAssemblies();
                foreach( Assembly assembly in allAssemblies2 )
                {
                    // A null assembly name matches every assembly, so the first loaded type with
                    // this full name wins, in GetAssemblies priority order.
                    x = Binder.FindType(assembly, null, typeName);
                    if (x != null)
                    {
                        return x;
                    }
                }
            }

			result = Type.GetType(string.Format( "{0}, {1}", typeName, an ) );


			if( result == null )
			{
				result = Type.GetType( string.Format( "{0}, {1}", typeName, assemblyName ) );
			}
			
			return result;
		}

		// Since it's called repeatedly don't keep re-constructing it everytime it's called.
		// 
		[ThreadStatic]
		private static Hashtable assemblyTypes;

		private static Type FindType( Assembly assembly, string assemblyName, string typeName )
		{
			// Matches either the full display name or the simple name.
			if( assemblyName == null || assembly.GetName().ToString() == assemblyName || assembly.GetName().Name == assemblyName )
			{
				String name = assembly.GetName().Name;
				// Only cache assemblies that have a name.. all others will be searched in
				// a loop
				//
				if ( name != null && name.Length > 0 )
				{
					if ( null == assemblyTypes )
						assemblyTypes = new Hashtable( );

					Hashtable assemblyType = (Hashtable)assemblyTypes[ name ];
					if ( null == assemblyType )
					{
						// reflection-only assemblies get an empty type array
						//
						Type[] allTypes;
						if (assembly.ReflectionOnly)
						{
							allTypes = new Type[] { };
						}
						else
						{
							try
							{
								allTypes = assembly.GetTypes();
							}
							catch( ReflectionTypeLoadException ex )
							{
								allTypes = ex.Types;
							}
							catch
							{
								allTypes = new Type[] { };
							}
						}

						// link the type names to the assembly

						assemblyTypes[name] = assemblyType = new Hashtable(allTypes.Length );

						foreach (Type assemblyTpe in allTypes)
						{
							if ( null != assemblyTpe )
							{
								// Hashtable.Add throws on a duplicate FullName within one
								// assembly.
								assemblyType.Add( assemblyTpe.FullName, assemblyTpe );
							}
						}
					}

					// look up the type by the specified type name
					return (Type)assemblyType[typeName];
				}
				else
				{
					// Don't want to search reflection-only assemblies...
					if( assembly.ReflectionOnly )
						return null;

					Type[] allTypes = null;

					try
					{
						// If assemblies throw an exception getting the types
						// we should look at the exception.
						//
						allTypes = assembly.GetTypes();
					}
					catch(ReflectionTypeLoadException e)
					{
						allTypes = e.Types;
					}
					catch
					{
						allTypes = null;
					}

					if( allTypes != null )
					{
						foreach( Type t in allTypes )
						{
							// only care about this type if its actually a type.
							if ( null != t && t.FullName == typeName )
							{
								return t;
							}
						}
					}
				}
			}

			return null;
		}

		#endregion // BindToType
		#region GetAssemblies
		/// <summary>
		/// Groups loaded assemblies by GetSortPriority, keeping load order within a group;
		/// priorities outside 0..4 are dropped.
		/// </summary>
		private static Assembly[] GetAssemblies()
		{
			Assembly[] entryAssemblies = AppDomain.CurrentDomain.GetAssemblies();

			const int PriorityCount = 5;
			List<List<Assembly>> priorityAssemblies = new List<List<Assembly>>(PriorityCount);

			for( int i = 0; i < PriorityCount; ++i )
				priorityAssemblies.Add(new List<Assembly>() );

			foreach( Assembly assembly in entryAssemblies )
			{
				int priority = Binder.GetSortPriority(assembly);
				if( priority >= 0 && priority < priorityAssemblies.Count )
					priorityAssemblies[priority].Add(assembly);
			}

			List<Assembly> sortedAssemblies = new List<Assembly>();
			for( int i = 0; i < PriorityCount; ++i )
				sortedAssemblies.AddRange(priorityAssemblies[i]);
			
			return sortedAssemblies.ToArray();
		}

		/// <summary>
		/// 0 System.Drawing, 1 this library's family at this version, 2 that family at another
		/// version, 3 System, 4 everything else.
		/// </summary>
		private static int GetSortPriority(Assembly assembly)
		{
			AssemblyName name		= assembly.GetName();
			string assemblyName		= name.Name;
			Version assemblyVersion = name.Version;
			Version currentVersion	= Assembly.GetExecutingAssembly().GetName().Version;
			int count				= 0;

			if( 0 == string.Compare( assemblyName, "System.Drawing" ) )
				return count;
			++count;

			// only attempt to mismatch IG assemblies since we should only be deserializing
			// IG controls..
			// and where possible put those w/ matching versions above them
			//
			if( assemblyName.StartsWith("Infragistics") )
			{
				if ( currentVersion != assemblyVersion )
					++count;

				return count;
			}
			++count;
			++count;

			if( assemblyName.StartsWith("System") )
				return count;

			++count;

			return count;
		}
		#endregion // GetAssemblies

		// Store a cache of the types so we don't have
		// to iterate and search for each one.
		private Dictionary<AssemblyItem, Type> typeList = 
			new Dictionary<AssemblyItem, Type>();

		// group data for fast lookup
		struct AssemblyItem
		{
			private string assemblyName;
			private string typeName;
			
			public AssemblyItem(string assemblyName, string typeName)
			{
				this.assemblyName = assemblyName;
				this.typeName = typeName;
			}

			public override bool Equals(object obj)
			{
				if (obj is AssemblyItem)
				{
					AssemblyItem other = (AssemblyItem)obj;

					return other.typeName == this.typeName && other.assemblyName == this.assemblyName;
				}

				return base.Equals (obj);
			}

			public override int GetHashCode()
			{
				// Hashing only the type name means the same type requested under different
				// assembly names shares a bucket; Equals still compares both fields.
				return this.typeName.GetHashCode();
			}
		}
	}
	#endregion
}
