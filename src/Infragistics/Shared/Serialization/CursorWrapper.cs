using System;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// The CursorWrapper class is provided for the serialization and deserialization of <see cref="System.Windows.Forms.Cursor"/> objects. 
	/// </summary>
	/// <seealso cref="Binder"/>
	[ComVisible(false)]
	[Serializable]
	public struct CursorWrapper : System.Runtime.Serialization.IObjectReference
	{
		#region SystemCursors Enum
		/// <summary>
		/// Values are written to the stream, so existing numbers must not be reordered or
		/// renumbered; add new names only at the end.
		/// </summary>
		private enum SystemCursors
		{
			AppStarting = 0,
			Arrow,
			Cross,
			Default,
			Hand,
			Help,
			HSplit,
			IBeam,
			No,
			NoMove2D,
			NoMoveHoriz,
			NoMoveVert,
			PanEast,
			PanNE,
			PanNorth,
			PanNW,
			PanSE,
			PanSouth,
			PanSW,
			PanWest,
			SizeAll,
			SizeNESW,
			SizeNS,
			SizeNWSE,
			SizeWE,
			UpArrow,
			VSplit,
			WaitCursor
		}
		#endregion //SystemCursors Enum

		/// <summary>
		/// The object value of the Cursor contained within the CursorWrapper.
		/// </summary>
		public object objectValue;
		/// <summary>
		/// Rebuilt lazily from objectValue after deserialization.
		/// </summary>
		[NonSerialized]
		private Cursor cursor;

		/// <summary>
		/// Exposes the object represented by the current CursorWrapper object.
		/// </summary>
		/// <remarks>
		/// <P class="body">There are two ways to explicitly serialize and deserialize data using this class:
		/// <ol>
		/// <li>Write out a Type as an object to formatter; read the object from the formatter and cast to a <see cref="CursorWrapper"/> and then call the GetRealObject method.</li>
		/// <li>Use the SerializationInfo object to call AddValue with a serialization type; when deserializing, call GetValue on the SerializationInfo object to retrieve the deserialized object.</li>
		/// </ol>
		/// </p>
		/// </remarks>
		/// <example>
		/// The following serializes a Cursor in a class that implements ISerializable
		/// <code>
		/// public void GetObjectData(SerializationInfo info, StreamingContext context)
		/// {
		///		info.AddValue("myCursor", new CursorWrapper(myCursor), typeof(CursorWrapper) );
		///	}
		/// 
		/// public static <span style="color:blue">void</span> Main()
		/// {
		///		MemoryStream ms = new MemoryStream();
		///		BinaryFormatter bf = new BinaryFormatter();
		///		
		///		MySerializableClass mc = new MySerializableClass();
		///		mc.myCursor = Cursors.Arrow;
		///		
		///		bf.Serialize( ms, mc );
		///		
		///		ms.Position = 0;
		///		
		///		object newObj = bf.Deserialize(ms);
		///		
		///		Cursors c = ((MySerializableClass)newObj).myCursor;
		///	}
		/// </code>
		/// The following serializes a Cursor directly using the Serialize method of the formatter class.  Note that the deserialized object must 
		/// be cast to a CursorWrapper.
		/// <code>
		/// BinaryFormatter bf = new BinaryFormatter();
		/// CursorWrapper tw = bf.Deserialize( memStream );
		/// 
		/// return tw.GetRealObject(bf.Context);
		/// </example>
		[SecurityPermissionAttribute( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		object IObjectReference.GetRealObject( StreamingContext context )
		{
			// A value that maps to no stock cursor yields null.
			return this.Cursor;
		}

		/// <summary>
		/// The Cursor contained in the wrapper.
		/// </summary>
		public Cursor Cursor
		{
			get
			{
				// The getter stores into a struct field, so the cache sticks only on the variable
				// it is read through, not on copies.
				if (this.cursor == null && this.objectValue != null)
					this.cursor = GetSerializedCursor(this.objectValue);

				return this.cursor;
			}
		}

		/// <summary>
		/// Constructs a new CursorWrapper object.
		/// </summary>
		/// <param name="cursor">The cursor to wrap.</param>
		/// <exception cref="ArgumentNullException">The Cursor specified is null.</exception>
		public CursorWrapper(Cursor cursor)
		{
			if (cursor == null)
				throw new ArgumentNullException("cursor", "A valid cursor must be specified");

			// Stock cursors are stored by number since they are shared instances that should come
			// back as the same object.
			this.objectValue = GetObjectValue(cursor);
			this.cursor = cursor;
		}

		/// <summary>
		/// Compares by reference against Cursors members; numbers must match the SystemCursors
		/// order.
		/// </summary>
		private static object GetObjectValue(Cursor cursor) 
		{
			if (cursor == Cursors.AppStarting)
				return 0;
			if (cursor == Cursors.Arrow)
				return 1;
			if (cursor == Cursors.Cross)
				return 2;
			if (cursor == Cursors.Default)
				return 3;
			if (cursor == Cursors.Hand)
				return 4;
			if (cursor == Cursors.Help)
				return 5;
			if (cursor == Cursors.HSplit)
				return 6;
			if (cursor == Cursors.IBeam)
				return 7;
			if (cursor == Cursors.No)
				return 8;
			if (cursor == Cursors.NoMove2D)
				return 9;
			if (cursor == Cursors.NoMoveHoriz)
				return 10;
			if (cursor == Cursors.NoMoveVert)
				return 11;
			if (cursor == Cursors.PanEast)
				return 12;
			if (cursor == Cursors.PanNE)
				return 13;
			if (cursor == Cursors.PanNorth)
				return 14;
			if (cursor == Cursors.PanNW)
				return 15;
			if (cursor == Cursors.PanSE)
				return 16;
			if (cursor == Cursors.PanSouth)
				return 17;
			if (cursor == Cursors.PanSW)
				return 18;
			if (cursor == Cursors.PanWest)
				return 19;
			if (cursor == Cursors.SizeAll)
				return 20;
			if (cursor == Cursors.SizeNESW)
				return 21;
			if (cursor == Cursors.SizeNS)
				return 22;
			if (cursor == Cursors.SizeNWSE)
				return 23;
			if (cursor == Cursors.SizeWE)
				return 24;
			if (cursor == Cursors.UpArrow)
				return 25;
			if (cursor == Cursors.VSplit)
				return 26;
			if (cursor == Cursors.WaitCursor)
				return 27;
			else
				return cursor;
		}

		private static Cursor GetSerializedCursor(object objectValue)
		{
			if (objectValue == null)
				return null;

			if (objectValue is Cursor)
				return (Cursor)objectValue;

			// Values that cannot convert fall back to Default, which returns Cursors.Default.
			SystemCursors cursor = (SystemCursors)Utils.ConvertEnum(objectValue, SystemCursors.Default);

			switch (cursor)
			{
				case SystemCursors.AppStarting:
					return Cursors.AppStarting;
				case SystemCursors.Arrow:
					return Cursors.Arrow;
				case SystemCursors.Cross:
					return Cursors.Cross;
				case SystemCursors.Default:
					return Cursors.Default;
				case SystemCursors.Hand:
					return Cursors.Hand;
				case SystemCursors.Help:
					return Cursors.Help;
				case SystemCursors.HSplit:
					return Cursors.HSplit;
				case SystemCursors.IBeam:
					return Cursors.IBeam;
				case SystemCursors.No:
					return Cursors.No;
				case SystemCursors.NoMove2D:
					return Cursors.NoMove2D;
				case SystemCursors.NoMoveHoriz:
					return Cursors.NoMoveHoriz;
				case SystemCursors.NoMoveVert:
					return Cursors.NoMoveVert;
				case SystemCursors.PanEast:
					return Cursors.PanEast;
				case SystemCursors.PanNE:
					return Cursors.PanNE;
				case SystemCursors.PanNorth:
					return Cursors.PanNorth;
				case SystemCursors.PanNW:
					return Cursors.PanNW;
				case SystemCursors.PanSE:
					return Cursors.PanSE;
				case SystemCursors.PanSouth:
					return Cursors.PanSouth;
				case SystemCursors.PanSW:
					return Cursors.PanSW;
				case SystemCursors.PanWest:
					return Cursors.PanWest;
				case SystemCursors.SizeAll:
					return Cursors.SizeAll;
				case SystemCursors.SizeNESW:
					return Cursors.SizeNESW;
				case SystemCursors.SizeNS:
					return Cursors.SizeNS;
				case SystemCursors.SizeNWSE:
					return Cursors.SizeNWSE;
				case SystemCursors.SizeWE:
					return Cursors.SizeWE;
				case SystemCursors.UpArrow:
					return Cursors.UpArrow;
				case SystemCursors.VSplit:
					return Cursors.VSplit;
				case SystemCursors.WaitCursor:
					return Cursors.WaitCursor;
				default:
					return null;
			}
		}
	}
}
