using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Reflection;
using Infragistics.Shared.Serialization;

namespace Infragistics.Shared
{
	/// <summary>
	/// Provides the means for explicitly freeing up resources used by an object.
	/// </summary>
	/// <remarks>
	/// <p class="body">This class is a partial implementation of the <b>IDisposable</b> interface also found in the System namespace.</p>
	/// </remarks>
	public abstract class DisposableObject : MarshalByRefObject, IDisposable	
	{
		/// <summary>
		/// This is set before OnDispose runs, so a second Dispose call, or one made from inside
		/// OnDispose, does nothing.
		/// </summary>
		private bool disposed;

		#region Constants
		/// <summary>
		/// This is the key name searched for in an assembly's full display name.
		/// </summary>
		private const string publicKeyTokenLiteral = "PublicKeyToken";
		#endregion Constants

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DisposableObject"/> class.
		/// </summary>
		protected DisposableObject()
		{
		}

		#endregion Constructors

		#region Static Methods

		/// <summary>
		/// Returns true if the DisposableObject is in the same assembly as the object whose assembly is 
		/// passed in; false otherwise.
		/// </summary>
		/// <param name="assembly">The assembly to check.</param>
		/// <returns>True if same, false if different.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static bool HasSamePublicKey(Assembly assembly)
		{
			// A null assembly counts as a mismatch and never throws.
			if (assembly == null)
			    return false;

			// Get the Public Key Token. 
			string publicKeyToken = DisposableObject.GetPublicKeyToken(assembly);

			// The comparison is against the token of the assembly that holds DisposableObject
			// itself, whatever subclass is calling.
			string thisPublicKeyToken = DisposableObject.GetPublicKeyToken(typeof(DisposableObject));

			// An unsigned assembly whose name has no token returns an empty string, so two such
			// assemblies compare as equal.
			return (publicKeyToken.Equals(thisPublicKeyToken));
		}

		/// <summary>
		/// Returns true if the type passed in is in the same assembly as the DisposableObject; false otherwise.
		/// </summary>
		/// <param name="type">The type to check.</param>
		/// <returns>True if same, false if different.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static bool HasSamePublicKey(Type type)
		{
			if (type == null)
			    return false;

			// Get the Public Key Token.
			string publicKeyToken = DisposableObject.GetPublicKeyToken(type);

			string thisPublicKeyToken = DisposableObject.GetPublicKeyToken(typeof(DisposableObject));

			return (publicKeyToken.Equals(thisPublicKeyToken));
		}


		/// <summary>
		/// Returns true if the DisposableObject is in the same assembly as the object whose assembly is 
		/// passed in; false otherwise.
		/// </summary>
		/// <param name="assemblyName">The assembly name to check.</param>
		/// <returns>True if same, false if difference.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static bool HasSamePublicKey(AssemblyName assemblyName)
		{
			// The check goes through FullName, so the AssemblyName must carry a key token for it
			// to match a signed assembly.
			if (assemblyName == null)
			    return false;

			// Get the Public Key Token. 
			string publicKeyToken = DisposableObject.GetPublicKeyToken(assemblyName.FullName);

			string thisPublicKeyToken = DisposableObject.GetPublicKeyToken(typeof(DisposableObject));

			return (publicKeyToken.Equals(thisPublicKeyToken));
		}

		/// <summary>
		/// Returns the public key token portion of the assembly's fullname for the given type. 
		/// </summary>
		/// <param name="type">The type whose public key token is needed.</param>
		/// <returns>The public key token portion of the assembly's fullname.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static string GetPublicKeyToken(Type type)
		{
			// Unlike HasSamePublicKey, this throws on null instead of returning false.
			if (type == null)
			    throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_2"));

			Assembly assembly = Assembly.GetAssembly(type);

            return DisposableObject.GetPublicKeyToken(assembly);
		}

		/// <summary>
		/// Returns the public key token portion of the assembly's fullname for the given object. 
		/// </summary>
		/// <param name="assemblyToCheck">The object whose public key token is needed.</param>
		/// <returns>The public key token portion of the assembly's fullname.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static string GetPublicKeyToken(Assembly assemblyToCheck)
		{
			if (assemblyToCheck == null)
			    throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_3"));

			return DisposableObject.GetPublicKeyToken(assemblyToCheck.FullName);
		}

		/// <summary>
		/// Returns the public key token portion from the passed in string.
		/// </summary>
		/// <param name="fullName">String whose public key token is required.</param>
		/// <returns>The public key token in the passed in string.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static string GetPublicKeyToken(string fullName)
		{
			string[] tokens = fullName.Split('=');
			// The loop walks backwards from the last value, so the last PublicKeyToken entry in
			// the name is the one that wins.
			for (int i = tokens.Length -1; i > 0;i--)
			{
				// A piece shorter than the key name cannot end with it; skipping it avoids a
				// negative Substring start.
				if (tokens[i-1].Length < DisposableObject.publicKeyTokenLiteral.Length)
				    continue;
				// Only the tail of the piece is compared, which lets the piece hold the previous
				// value and ", " in front of the key.
				string keyString = tokens[i - 1].Substring(tokens[i - 1].Length - DisposableObject.publicKeyTokenLiteral.Length);
				if (keyString.Equals(DisposableObject.publicKeyTokenLiteral))
				{
					// A token is 16 hex characters. A longer piece has a following ", Key"
					// attached, so only the first 16 characters are kept. A short value such as
					// "null" is returned whole.
					if (tokens[i].Length < 17) // + 1 for ',' char
					    return tokens[i];
					else
					    return tokens[i].Substring(0, 16);
				}
			}
			// An empty string means no token was found. This is also what HasSamePublicKey
			// compares against.
			return string.Empty;
		}

		/// <summary>
		/// Returns a 'real' copy of a Serializable Object i.e. a non-shallow copy.
		/// </summary>
		/// <param name="binder">An existing binder... if null a default will be used.</param>
		/// <param name="source">The serializable object that needs to be copied.</param>
		/// <returns>A copy of the object.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static object CloneSerializableObject(ISerializable source, SerializationBinder binder)
		{
			if (source == null)
				return null;

			// The copy is a full round trip through binary serialization, so every object
			// reachable from the source must be serializable.
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();

			// Simple assembly style writes names without version, which lets the copy load against
			// a different assembly version.
			formatter.AssemblyFormat =
				System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

			formatter.Serialize(stream, source);
			// The stream is rewound so that deserialization starts at the first byte written.
			stream.Position = 0;

			// The binder is set only after serialization because it affects reading alone. When it
			// is null, the formatter's default type resolution is used.
			if (binder != null)
				formatter.Binder = binder;

			object returnValue = formatter.Deserialize(stream);

			stream.Close();

			return returnValue;
		}
		#endregion Static Methods

		#region Public Properties

		/// <summary>
		/// Used to test if a object has been successfully disposed.
		/// </summary>
		/// <remarks>
		/// <p class="body">If this property returns True it indicates the Dispose method has already been called 
		/// successfully.  This method is used by the VerifyNotDisposed method to test if the object can used.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool Disposed
		{
			get { return this.disposed; }
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Releases all resources used by the object.
		/// </summary>
		public virtual void Dispose()
		{
			// if this object hasn't already been disposed before, call the OnDispose
			// which is where the derived classes should clean up
			// also, mark this object as disposed so we don't call it again
			// and any exception calls will result in undefined behavior 
			// as per WTR # 30632
			// 
			if (!this.Disposed)
			{
				// The flag is set before OnDispose, so a throwing OnDispose still leaves the
				// object marked as disposed and never runs it twice.
				this.disposed = true;
				this.OnDispose();				
			}
		}

		#endregion Public Methods

		#region Protected Methods

		/// <summary>		
		/// Releases the unmanaged resources allocated by the object and optionaly disposes of the managed resources.
		/// </summary>         
		protected abstract void OnDispose();

		/// <summary>
		/// Verifies this object has not yet been disposed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Call this method from methods that must be called prior to the dispose method being called.</p>
		/// <p class="body">Calling this method when <see cref="DisposableObject.Disposed"/> returns True will cause a <see cref="ObjectDisposedException"/>.</p>
		/// </remarks>
		/// <exception cref="ObjectDisposedException">Thrown if the object has been disposed.</exception>
		public void VerifyNotDisposed()
		{
			// The exception message is the full type name of the derived class.
			if (this.Disposed)
				throw new ObjectDisposedException(GetType().ToString());		
		}

		#endregion Protected Methods

		#region Static Utility Methods

		/// <summary>
		/// Converts a value to the specified type.
		/// </summary>
		/// <param name="value">The object to convert</param>
		/// <param name="destinationType">The type to convert <paramref name="value"/> to.</param>
		/// <returns>An object that represents the converted value.</returns>
		/// <exception cref="System.ArgumentException">The <paramref name="value"/> object is not null and is not a value of the type of the converter.</exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="destinationType"/> is null.</exception>
		/// <exception cref="System.NotSupportedException"> The conversion cannot be performed.</exception>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static object ConvertValue(object value, Type destinationType)
		{
			// This only forwards the call. Its conversion rules and exceptions are those of
			// Serialization.Utils.ConvertValue.
			return Infragistics.Shared.Serialization.Utils.ConvertValue(value, destinationType);
		}

		#endregion Static Utility Methods
	}
}
