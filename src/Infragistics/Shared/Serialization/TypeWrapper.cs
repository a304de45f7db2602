using System;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// The TypeWrapper class is provided for the serialization and deserialization of System.Type objects. 
	/// </summary>
	/// <seealso cref="Binder"/>
	[ComVisible(false)]
	[Serializable]
	public struct TypeWrapper : System.Runtime.Serialization.IObjectReference
	{
		/// <summary>
		/// Only these two strings are serialized; the Type is rebuilt on deserialization.
		/// </summary>
		string assemblyQualifiedName;
		string fullName;

		/// <summary>
		/// Exposes the object represented by the current TypeWrapper object.
		/// </summary>
		/// <remarks>
		/// <p class="body">There are two ways to explicitly serialize and deserialize data using this class:
		/// <ol>
		/// <li>Write out a Type as an object to formatter; read the object from the formatter and cast to a <see cref="TypeWrapper"/> and then call the GetRealObject method.</li>
		/// <li>Use the SerializationInfo object to call AddValue with a serialization type; when deserializing, call GetValue on the SerializationInfo object to retrieve the deserialized object.</li>
		/// </ol>
		/// </p>
		/// </remarks>
		/// <example>
		/// The following serializes a Type in a class that implements ISerializable
		/// <code>
		/// public void GetObjectData(SerializationInfo info, StreamingContext context)
		/// {
		///		info.AddValue("myType", new TypeWrapper(myType), typeof(TypeWrapper) );
		///	}
		/// 
		/// public static <span style="color:blue">void</span> Main()
		/// {
		///		MemoryStream ms = new MemoryStream();
		///		BinaryFormatter bf = new BinaryFormatter();
		///		
		///		MySerializableClass mc = new MySerializableClass();
		///		mc.myType = typeof(MySerializableClass);
		///		
		///		bf.Serialize( ms, mc );
		///		
		///		ms.Position = 0;
		///		
		///		object newObj = bf.Deserialize(ms);
		///		
		///		Console.WriteLine( "tempNum: " + ((MySerializableClass)newObj).myType.Name );
		///	}
		/// </code>
		/// The following serializes a Type directly using the Serialize method of the formatter class.  Note that the deserialized object must 
		/// be cast to a TypeWrapper.
		/// <code>
		/// BinaryFormatter bf = new BinaryFormatter();
		/// TypeWrapper tw = bf.Deserialize( memStream );
		/// 
		/// return tw.GetRealObject(bf.Context);
		/// </example>
		[SecurityPermissionAttribute( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		object IObjectReference.GetRealObject( StreamingContext context )
		{
			// The formatter substitutes the resolved Type for this struct; a name that cannot be
			// bound yields null.
			return this.GetResolvedType();
		}

		/// <summary>
		/// The AssemblyQualifiedName of the Type contained within the TypeWrapper.
		/// </summary>
		public string AssemblyQualifiedName
		{
			get
			{
				return this.assemblyQualifiedName;
			}
		}

		/// <summary>
		/// The FullName of the Type contained within the TypeWrapper.
		/// </summary>
		public string FullName
		{
			get
			{
				return this.fullName;
			}
		}

		/// <summary>
		/// Constructs a new TypeWrapper object.
		/// </summary>
		/// <param name="type">The type to wrap</param>
		/// <exception cref="ArgumentNullException">The Type specified is null.</exception>
		public TypeWrapper( Type type )
		{
			if (type == null)
				throw new ArgumentNullException("type", "A valid type must be specified");

			// Both names are captured at construction so resolution needs no live Type.
			this.fullName = type.FullName;
			this.assemblyQualifiedName = type.AssemblyQualifiedName;
		}

		/// <summary>
		/// Resolves the type from its AssemblyQualifiedName and FullName
		/// </summary>
		/// <returns>The Type resolved using the StringRepresentation of the type.</returns>
		internal Type GetResolvedType()
		{
			// Goes through the uncached implementation, so each call searches again.
			Type t = Binder.BindToTypeImpl( assemblyQualifiedName, fullName );
			return t;
		}
	}
}
