namespace Infragistics.Documents.Core.StructuredStorage
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;

	// [MS-CFB] Compound File Binary File Format
	//
	// A compound file is a file system inside a file: storages (folders) and streams (files) under a
	// root storage. The file is cut into sectors; the FAT chains the sectors of each stream, the DIFAT
	// lists the FAT sectors, the directory holds one 128-byte entry per storage or stream, and streams
	// smaller than 4096 bytes live in 64-byte mini sectors of the mini stream, chained by the mini FAT.

	/// <summary>
	/// Reads or writes a compound file. When reading, the streams are read with <see cref="GetFileStream"/>;
	/// when writing, they are added with <see cref="AddFile"/> and the file is written to the stream when
	/// the manager is disposed. Paths name storages and the stream separated by backslashes.
	/// </summary>
	internal sealed class StructuredStorageManager : IDisposable
	{
		#region Constants

		private static readonly byte[] Signature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };

		private const uint MaxRegularSector = 0xFFFFFFFA;
		private const uint DifatSector = 0xFFFFFFFC;
		private const uint FatSector = 0xFFFFFFFD;
		private const uint EndOfChain = 0xFFFFFFFE;
		private const uint FreeSector = 0xFFFFFFFF;
		private const uint NoStream = 0xFFFFFFFF;

		private const int HeaderSize = 512;
		private const int DirectoryEntrySize = 128;
		private const int MiniSectorSize = 64;
		private const int MiniStreamCutoff = 4096;
		private const int HeaderDifatCount = 109;

		// Files are written with version 3: 512-byte sectors.
		private const int WriteSectorSize = 512;

		#endregion // Constants

		#region Member Variables

		private readonly Stream _stream;
		private readonly bool _isReading;
		private readonly DirectoryEntry _rootDirectory;

		// Reading
		private int _sectorSize;
		private uint[] _fat;
		private uint[] _miniFat;
		private byte[] _miniStream;

		private bool _isDisposed;

		#endregion // Member Variables

		#region Constructor

		/// <param name="stream">The compound file.</param>
		/// <param name="isReading">True to read an existing compound file, false to write a new one.</param>
		public StructuredStorageManager(Stream stream, bool isReading)
		{
			_stream = stream;
			_isReading = isReading;

			if (isReading)
				_rootDirectory = this.Read();
			else
				_rootDirectory = new DirectoryEntry("Root Entry", DirectoryEntryType.Root);
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The root storage with the storages and streams below it.
		/// </summary>
		public DirectoryEntry RootDirectory
		{
			get { return _rootDirectory; }
		}

		#endregion // Properties

		#region Public Methods

		/// <summary>
		/// True when the stream starts with the compound file signature; the stream position is kept.
		/// </summary>
		public static bool IsStructuredStorageStream(Stream stream)
		{
			if (stream == null || stream.CanSeek == false || stream.Length - stream.Position < HeaderSize)
				return false;

			long position = stream.Position;
			try
			{
				byte[] buffer = new byte[Signature.Length];
				int read = stream.Read(buffer, 0, buffer.Length);
				if (read != buffer.Length)
					return false;

				for (int i = 0; i < buffer.Length; i++)
				{
					if (buffer[i] != Signature[i])
						return false;
				}

				return true;
			}
			finally
			{
				stream.Position = position;
			}
		}

		/// <summary>
		/// The content of the stream at <paramref name="path"/>, or null when there is no such stream.
		/// </summary>
		public Stream GetFileStream(string path)
		{
			DirectoryEntry entry = this.Find(path);
			if (entry == null || entry.Type != DirectoryEntryType.Stream)
				return null;

			return new MemoryStream(this.GetData(entry), false);
		}

		/// <summary>
		/// The content of a stream entry of the file being read, or of a file being written.
		/// </summary>
		public byte[] GetData(DirectoryEntry entry)
		{
			if (entry.Type != DirectoryEntryType.Stream)
				throw new ArgumentException("The entry is not a stream.", "entry");

			if (entry.WrittenData != null)
				return entry.WrittenData.ToArray();

			if (entry.Size < MiniStreamCutoff)
				return ReadChain(_miniStream, MiniSectorSize, _miniFat, entry.StartSector, entry.Size);

			return this.ReadRegularChain(entry.StartSector, entry.Size);
		}

		/// <summary>
		/// Adds a stream at <paramref name="path"/>, creating the storages on the way; what is written to the
		/// returned stream is stored when the manager is disposed.
		/// </summary>
		public Stream AddFile(string path)
		{
			if (_isReading)
				throw new InvalidOperationException("A compound file opened for reading cannot be changed.");

			string[] names = SplitPath(path);
			DirectoryEntry storage = _rootDirectory;

			for (int i = 0; i < names.Length - 1; i++)
			{
				DirectoryEntry child = storage.GetChild(names[i]);
				if (child == null)
				{
					child = new DirectoryEntry(names[i], DirectoryEntryType.Storage);
					storage.Children.Add(child);
				}
				else if (child.Type == DirectoryEntryType.Stream)
				{
					throw new InvalidOperationException(string.Format("'{0}' is a stream, not a storage.", names[i]));
				}

				storage = child;
			}

			DirectoryEntry file = storage.GetChild(names[names.Length - 1]);
			if (file == null)
			{
				file = new DirectoryEntry(names[names.Length - 1], DirectoryEntryType.Stream);
				storage.Children.Add(file);
			}

			file.WrittenData = new MemoryStream();
			return file.WrittenData;
		}

		/// <summary>
		/// Writes the compound file when it was opened for writing. The stream itself stays open.
		/// </summary>
		public void Dispose()
		{
			if (_isDisposed)
				return;

			_isDisposed = true;

			if (_isReading == false)
				this.Write();
		}

		#endregion // Public Methods

		#region Paths

		private static string[] SplitPath(string path)
		{
			string[] names = path.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (names.Length == 0)
				throw new ArgumentException("The path names no stream.", "path");

			return names;
		}

		private DirectoryEntry Find(string path)
		{
			DirectoryEntry entry = _rootDirectory;
			foreach (string name in SplitPath(path))
			{
				entry = entry.GetChild(name);
				if (entry == null)
					return null;
			}

			return entry;
		}

		#endregion // Paths

		#region Read

		private DirectoryEntry Read()
		{
			if (IsStructuredStorageStream(_stream) == false)
				throw new InvalidDataException("The stream is not a compound file.");

			long start = _stream.Position;
			BinaryReader reader = new BinaryReader(_stream);

			_stream.Position = start + 0x1E;
			int sectorShift = reader.ReadUInt16();
			if (sectorShift != 9 && sectorShift != 12)
				throw new InvalidDataException("The compound file has an invalid sector size.");

			_sectorSize = 1 << sectorShift;

			_stream.Position = start + 0x2C;
			uint fatSectorCount = reader.ReadUInt32();
			uint firstDirectorySector = reader.ReadUInt32();
			reader.ReadUInt32(); // transaction signature
			uint miniStreamCutoff = reader.ReadUInt32();
			uint firstMiniFatSector = reader.ReadUInt32();
			uint miniFatSectorCount = reader.ReadUInt32();
			uint firstDifatSector = reader.ReadUInt32();
			uint difatSectorCount = reader.ReadUInt32();

			// The FAT sectors: 109 in the header, the rest in the DIFAT chain.
			List<uint> fatSectors = new List<uint>();
			for (int i = 0; i < HeaderDifatCount; i++)
			{
				uint sector = reader.ReadUInt32();
				if (sector <= MaxRegularSector && fatSectors.Count < fatSectorCount)
					fatSectors.Add(sector);
			}

			uint difatSector = firstDifatSector;
			int entriesPerSector = _sectorSize / 4;
			for (uint i = 0; i < difatSectorCount && difatSector <= MaxRegularSector; i++)
			{
				uint[] values = this.ReadSectorValues(difatSector);
				for (int j = 0; j < entriesPerSector - 1 && fatSectors.Count < fatSectorCount; j++)
				{
					if (values[j] <= MaxRegularSector)
						fatSectors.Add(values[j]);
				}

				difatSector = values[entriesPerSector - 1];
			}

			List<uint> fat = new List<uint>(fatSectors.Count * entriesPerSector);
			foreach (uint sector in fatSectors)
				fat.AddRange(this.ReadSectorValues(sector));

			_fat = fat.ToArray();

			// The directory.
			byte[] directory = this.ReadRegularChain(firstDirectorySector, -1);
			int entryCount = directory.Length / DirectoryEntrySize;
			RawEntry[] entries = new RawEntry[entryCount];
			for (int i = 0; i < entryCount; i++)
				entries[i] = RawEntry.Read(directory, i * DirectoryEntrySize, _sectorSize == WriteSectorSize);

			if (entryCount == 0 || entries[0].Type != DirectoryEntryType.Root)
				throw new InvalidDataException("The compound file has no root entry.");

			// The mini stream and mini FAT.
			_miniStream = entries[0].Size > 0 ? this.ReadRegularChain(entries[0].StartSector, entries[0].Size) : new byte[0];

			List<uint> miniFat = new List<uint>();
			if (miniFatSectorCount > 0 && firstMiniFatSector <= MaxRegularSector)
			{
				byte[] miniFatBytes = this.ReadRegularChain(firstMiniFatSector, -1);
				for (int i = 0; i + 4 <= miniFatBytes.Length; i += 4)
					miniFat.Add(BitConverter.ToUInt32(miniFatBytes, i));
			}

			_miniFat = miniFat.ToArray();

			DirectoryEntry root = new DirectoryEntry(entries[0].Name, DirectoryEntryType.Root);
			root.StartSector = entries[0].StartSector;
			root.Size = entries[0].Size;
			AddChildren(root, entries, entries[0].Child, new HashSet<uint>());
			return root;
		}

		/// <summary>
		/// Adds the entries of the tree below <paramref name="id"/> to <paramref name="storage"/>, in
		/// order, and the children of the storages among them.
		/// </summary>
		private static void AddChildren(DirectoryEntry storage, RawEntry[] entries, uint id, HashSet<uint> visited)
		{
			if (id == NoStream || id >= entries.Length || visited.Add(id) == false)
				return;

			RawEntry raw = entries[id];
			AddChildren(storage, entries, raw.Left, visited);

			if (raw.Type == DirectoryEntryType.Storage || raw.Type == DirectoryEntryType.Stream)
			{
				DirectoryEntry entry = new DirectoryEntry(raw.Name, raw.Type);
				entry.StartSector = raw.StartSector;
				entry.Size = raw.Size;
				storage.Children.Add(entry);

				if (raw.Type == DirectoryEntryType.Storage)
					AddChildren(entry, entries, raw.Child, visited);
			}

			AddChildren(storage, entries, raw.Right, visited);
		}

		private uint[] ReadSectorValues(uint sector)
		{
			byte[] bytes = this.ReadSector(sector);
			uint[] values = new uint[bytes.Length / 4];
			for (int i = 0; i < values.Length; i++)
				values[i] = BitConverter.ToUInt32(bytes, i * 4);

			return values;
		}

		private byte[] ReadSector(uint sector)
		{
			byte[] buffer = new byte[_sectorSize];
			// Sector 0 starts after the header, which fills one sector.
			_stream.Position = (sector + 1) * _sectorSize;

			int offset = 0;
			while (offset < buffer.Length)
			{
				int read = _stream.Read(buffer, offset, buffer.Length - offset);
				if (read == 0)
					break;

				offset += read;
			}

			return buffer;
		}

		/// <summary>
		/// The bytes of a chain of regular sectors; a negative size reads the whole chain.
		/// </summary>
		private byte[] ReadRegularChain(uint startSector, long size)
		{
			MemoryStream result = new MemoryStream();
			uint sector = startSector;
			int guard = 0;

			while (sector <= MaxRegularSector && (size < 0 || result.Length < size))
			{
				if (sector >= _fat.Length || ++guard > _fat.Length)
					throw new InvalidDataException("The compound file has a broken sector chain.");

				byte[] bytes = this.ReadSector(sector);
				result.Write(bytes, 0, bytes.Length);
				sector = _fat[sector];
			}

			if (size >= 0 && result.Length < size)
				throw new InvalidDataException("A stream of the compound file is shorter than its size.");

			byte[] data = result.ToArray();
			if (size >= 0 && data.Length != size)
				Array.Resize(ref data, (int)size);

			return data;
		}

		private static byte[] ReadChain(byte[] source, int sectorSize, uint[] fat, uint startSector, long size)
		{
			byte[] data = new byte[size];
			uint sector = startSector;
			long offset = 0;
			int guard = 0;

			while (offset < size)
			{
				if (sector > MaxRegularSector || sector >= fat.Length || ++guard > fat.Length)
					throw new InvalidDataException("The compound file has a broken mini sector chain.");

				int count = (int)Math.Min(sectorSize, size - offset);
				Buffer.BlockCopy(source, (int)(sector * sectorSize), data, (int)offset, count);
				offset += count;
				sector = fat[sector];
			}

			return data;
		}

		#endregion // Read

		#region Write

		private void Write()
		{
			// Directory entries in order: the root, then each storage's children, breadth first.
			List<DirectoryEntry> entries = new List<DirectoryEntry>();
			entries.Add(_rootDirectory);
			for (int i = 0; i < entries.Count; i++)
			{
				if (entries[i].Type != DirectoryEntryType.Stream)
					entries.AddRange(entries[i].Children);
			}

			for (int i = 0; i < entries.Count; i++)
				entries[i].Id = (uint)i;

			// Small streams go to the mini stream, the others to regular sectors.
			MemoryStream miniStream = new MemoryStream();
			List<uint> miniFat = new List<uint>();
			List<KeyValuePair<DirectoryEntry, byte[]>> largeStreams = new List<KeyValuePair<DirectoryEntry, byte[]>>();

			foreach (DirectoryEntry entry in entries)
			{
				if (entry.Type != DirectoryEntryType.Stream)
					continue;

				byte[] data = entry.WrittenData != null ? entry.WrittenData.ToArray() : new byte[0];
				entry.Size = data.Length;

				if (data.Length == 0)
				{
					entry.StartSector = EndOfChain;
				}
				else if (data.Length < MiniStreamCutoff)
				{
					int sectorCount = (data.Length + MiniSectorSize - 1) / MiniSectorSize;
					entry.StartSector = (uint)miniFat.Count;
					for (int i = 0; i < sectorCount; i++)
						miniFat.Add(i == sectorCount - 1 ? EndOfChain : (uint)(miniFat.Count + 1));

					miniStream.Write(data, 0, data.Length);
					miniStream.SetLength(miniFat.Count * MiniSectorSize);
					miniStream.Position = miniStream.Length;
				}
				else
				{
					largeStreams.Add(new KeyValuePair<DirectoryEntry, byte[]>(entry, data));
				}
			}

			byte[] miniStreamBytes = miniStream.ToArray();
			_rootDirectory.Size = miniStreamBytes.Length;

			byte[] miniFatBytes = new byte[miniFat.Count * 4];
			for (int i = 0; i < miniFat.Count; i++)
				Buffer.BlockCopy(BitConverter.GetBytes(miniFat[i]), 0, miniFatBytes, i * 4, 4);

			// The sectors: data chains first, then the FAT and DIFAT sectors at the end.
			List<byte[]> sectors = new List<byte[]>();
			List<uint> fat = new List<uint>();

			Func<byte[], uint> addChain = data =>
			{
				if (data.Length == 0)
					return EndOfChain;

				uint first = (uint)sectors.Count;
				int count = (data.Length + WriteSectorSize - 1) / WriteSectorSize;
				for (int i = 0; i < count; i++)
				{
					byte[] sector = new byte[WriteSectorSize];
					Buffer.BlockCopy(data, i * WriteSectorSize, sector, 0, Math.Min(WriteSectorSize, data.Length - i * WriteSectorSize));
					sectors.Add(sector);
					fat.Add(i == count - 1 ? EndOfChain : (uint)sectors.Count);
				}

				return first;
			};

			foreach (KeyValuePair<DirectoryEntry, byte[]> pair in largeStreams)
				pair.Key.StartSector = addChain(pair.Value);

			_rootDirectory.StartSector = addChain(miniStreamBytes);
			uint firstMiniFatSector = addChain(miniFatBytes);
			int miniFatSectorCount = (miniFatBytes.Length + WriteSectorSize - 1) / WriteSectorSize;

			// The directory comes last among the chains, since it holds the start sectors above.
			BuildTrees(entries);
			byte[] directory = new byte[((entries.Count * DirectoryEntrySize + WriteSectorSize - 1) / WriteSectorSize) * WriteSectorSize];
			for (int i = 0; i < entries.Count; i++)
				entries[i].WriteTo(directory, i * DirectoryEntrySize);

			// Unused entries of the last directory sector are empty entries without siblings.
			for (int offset = entries.Count * DirectoryEntrySize; offset < directory.Length; offset += DirectoryEntrySize)
			{
				WriteUInt32(directory, offset + 0x44, NoStream);
				WriteUInt32(directory, offset + 0x48, NoStream);
				WriteUInt32(directory, offset + 0x4C, NoStream);
			}

			uint firstDirectorySector = addChain(directory);

			// FAT and DIFAT sectors cover every sector, themselves included.
			int entriesPerSector = WriteSectorSize / 4;
			int dataSectorCount = sectors.Count;
			int fatSectorCount = 0;
			int difatSectorCount = 0;
			while (true)
			{
				int total = dataSectorCount + fatSectorCount + difatSectorCount;
				int neededFat = (total + entriesPerSector - 1) / entriesPerSector;
				int neededDifat = neededFat > HeaderDifatCount ? (neededFat - HeaderDifatCount + entriesPerSector - 2) / (entriesPerSector - 1) : 0;
				if (neededFat == fatSectorCount && neededDifat == difatSectorCount)
					break;

				fatSectorCount = neededFat;
				difatSectorCount = neededDifat;
			}

			uint firstFatSector = (uint)dataSectorCount;
			for (int i = 0; i < fatSectorCount; i++)
				fat.Add(FatSector);

			uint firstDifatSector = difatSectorCount > 0 ? (uint)(dataSectorCount + fatSectorCount) : EndOfChain;
			for (int i = 0; i < difatSectorCount; i++)
				fat.Add(DifatSector);

			while (fat.Count < fatSectorCount * entriesPerSector)
				fat.Add(FreeSector);

			for (int i = 0; i < fatSectorCount; i++)
			{
				byte[] sector = new byte[WriteSectorSize];
				for (int j = 0; j < entriesPerSector; j++)
					WriteUInt32(sector, j * 4, fat[i * entriesPerSector + j]);

				sectors.Add(sector);
			}

			for (int i = 0; i < difatSectorCount; i++)
			{
				byte[] sector = new byte[WriteSectorSize];
				for (int j = 0; j < entriesPerSector - 1; j++)
				{
					int fatIndex = HeaderDifatCount + i * (entriesPerSector - 1) + j;
					WriteUInt32(sector, j * 4, fatIndex < fatSectorCount ? firstFatSector + (uint)fatIndex : FreeSector);
				}

				WriteUInt32(sector, (entriesPerSector - 1) * 4, i == difatSectorCount - 1 ? EndOfChain : firstDifatSector + (uint)i + 1);
				sectors.Add(sector);
			}

			// The header.
			byte[] header = new byte[HeaderSize];
			Buffer.BlockCopy(Signature, 0, header, 0, Signature.Length);
			WriteUInt16(header, 0x18, 0x003E);                 // minor version
			WriteUInt16(header, 0x1A, 0x0003);                 // major version 3
			WriteUInt16(header, 0x1C, 0xFFFE);                 // byte order
			WriteUInt16(header, 0x1E, 9);                      // sector shift: 512
			WriteUInt16(header, 0x20, 6);                      // mini sector shift: 64
			WriteUInt32(header, 0x28, 0);                      // directory sectors (0 in version 3)
			WriteUInt32(header, 0x2C, (uint)fatSectorCount);
			WriteUInt32(header, 0x30, firstDirectorySector);
			WriteUInt32(header, 0x34, 0);                      // transaction signature
			WriteUInt32(header, 0x38, MiniStreamCutoff);
			WriteUInt32(header, 0x3C, miniFatSectorCount > 0 ? firstMiniFatSector : EndOfChain);
			WriteUInt32(header, 0x40, (uint)miniFatSectorCount);
			WriteUInt32(header, 0x44, firstDifatSector);
			WriteUInt32(header, 0x48, (uint)difatSectorCount);
			for (int i = 0; i < HeaderDifatCount; i++)
				WriteUInt32(header, 0x4C + i * 4, i < fatSectorCount ? firstFatSector + (uint)i : FreeSector);

			_stream.Write(header, 0, header.Length);
			foreach (byte[] sector in sectors)
				_stream.Write(sector, 0, sector.Length);

			_stream.Flush();
		}

		/// <summary>
		/// Links the children of each storage into a red-black tree: sorted by name length and then by
		/// upper-case name, split at the middle, so all leaves lie on the last two levels; the nodes of an
		/// incomplete last level are red and all others black.
		/// </summary>
		private static void BuildTrees(List<DirectoryEntry> entries)
		{
			foreach (DirectoryEntry storage in entries)
			{
				if (storage.Type == DirectoryEntryType.Stream)
					continue;

				List<DirectoryEntry> children = new List<DirectoryEntry>(storage.Children);
				children.Sort(CompareNames);

				int height = 0;
				while ((1 << height) - 1 < children.Count)
					height++;

				bool lastLevelFull = (1 << height) - 1 == children.Count;
				storage.ChildId = BuildTree(children, 0, children.Count - 1, 1, height, lastLevelFull);
			}
		}

		private static uint BuildTree(List<DirectoryEntry> sorted, int low, int high, int depth, int height, bool lastLevelFull)
		{
			if (low > high)
				return NoStream;

			int middle = (low + high + 1) / 2;
			DirectoryEntry node = sorted[middle];
			node.IsRed = depth == height && lastLevelFull == false;
			node.LeftId = BuildTree(sorted, low, middle - 1, depth + 1, height, lastLevelFull);
			node.RightId = BuildTree(sorted, middle + 1, high, depth + 1, height, lastLevelFull);
			return node.Id;
		}

		private static int CompareNames(DirectoryEntry x, DirectoryEntry y)
		{
			if (x.Name.Length != y.Name.Length)
				return x.Name.Length.CompareTo(y.Name.Length);

			return string.CompareOrdinal(x.Name.ToUpperInvariant(), y.Name.ToUpperInvariant());
		}

		private static void WriteUInt16(byte[] buffer, int offset, int value)
		{
			buffer[offset] = (byte)value;
			buffer[offset + 1] = (byte)(value >> 8);
		}

		private static void WriteUInt32(byte[] buffer, int offset, uint value)
		{
			Buffer.BlockCopy(BitConverter.GetBytes(value), 0, buffer, offset, 4);
		}

		#endregion // Write

		#region RawEntry

		private struct RawEntry
		{
			public string Name;
			public DirectoryEntryType Type;
			public uint Left;
			public uint Right;
			public uint Child;
			public uint StartSector;
			public long Size;

			public static RawEntry Read(byte[] buffer, int offset, bool isVersion3)
			{
				RawEntry entry = new RawEntry();
				int nameLength = BitConverter.ToUInt16(buffer, offset + 0x40);
				int charCount = Math.Max(0, Math.Min(32, nameLength / 2) - 1);
				entry.Name = Encoding.Unicode.GetString(buffer, offset, charCount * 2);
				entry.Type = (DirectoryEntryType)buffer[offset + 0x42];
				entry.Left = BitConverter.ToUInt32(buffer, offset + 0x44);
				entry.Right = BitConverter.ToUInt32(buffer, offset + 0x48);
				entry.Child = BitConverter.ToUInt32(buffer, offset + 0x4C);
				entry.StartSector = BitConverter.ToUInt32(buffer, offset + 0x74);
				// Version 3 files may carry garbage in the high half of the size.
				entry.Size = isVersion3 ? BitConverter.ToUInt32(buffer, offset + 0x78) : BitConverter.ToInt64(buffer, offset + 0x78);
				return entry;
			}
		}

		#endregion // RawEntry
	}

	/// <summary>
	/// The kinds of directory entry ([MS-CFB] 2.6.1, object type).
	/// </summary>
	internal enum DirectoryEntryType : byte
	{
		Unknown = 0x00,
		Storage = 0x01,
		Stream = 0x02,
		Root = 0x05,
	}

	/// <summary>
	/// A storage or stream of a compound file.
	/// </summary>
	internal sealed class DirectoryEntry
	{
		private readonly string _name;
		private readonly DirectoryEntryType _type;
		private readonly List<DirectoryEntry> _children = new List<DirectoryEntry>();

		internal DirectoryEntry(string name, DirectoryEntryType type)
		{
			if (name.Length > 31)
				throw new ArgumentException("A compound file name has at most 31 characters.", "name");

			_name = name;
			_type = type;
		}

		public string Name
		{
			get { return _name; }
		}

		public DirectoryEntryType Type
		{
			get { return _type; }
		}

		/// <summary>
		/// The storages and streams of a storage.
		/// </summary>
		public List<DirectoryEntry> Children
		{
			get { return _children; }
		}

		public bool IsStorage
		{
			get { return _type == DirectoryEntryType.Storage || _type == DirectoryEntryType.Root; }
		}

		/// <summary>
		/// The child with the given name; names compare without regard to case.
		/// </summary>
		public DirectoryEntry GetChild(string name)
		{
			foreach (DirectoryEntry child in _children)
			{
				if (string.Equals(child._name, name, StringComparison.OrdinalIgnoreCase))
					return child;
			}

			return null;
		}

		internal uint StartSector;
		internal long Size;
		internal MemoryStream WrittenData;

		// Writing
		internal uint Id;
		internal uint LeftId = 0xFFFFFFFF;
		internal uint RightId = 0xFFFFFFFF;
		internal uint ChildId = 0xFFFFFFFF;
		internal bool IsRed;

		internal void WriteTo(byte[] buffer, int offset)
		{
			byte[] name = Encoding.Unicode.GetBytes(_name);
			Buffer.BlockCopy(name, 0, buffer, offset, name.Length);
			buffer[offset + 0x40] = (byte)(name.Length + 2);
			buffer[offset + 0x41] = (byte)((name.Length + 2) >> 8);
			buffer[offset + 0x42] = (byte)_type;
			buffer[offset + 0x43] = (byte)(this.IsRed ? 0 : 1);
			Buffer.BlockCopy(BitConverter.GetBytes(this.LeftId), 0, buffer, offset + 0x44, 4);
			Buffer.BlockCopy(BitConverter.GetBytes(this.RightId), 0, buffer, offset + 0x48, 4);
			Buffer.BlockCopy(BitConverter.GetBytes(_type == DirectoryEntryType.Stream ? 0xFFFFFFFF : this.ChildId), 0, buffer, offset + 0x4C, 4);
			Buffer.BlockCopy(BitConverter.GetBytes(_type == DirectoryEntryType.Storage ? 0u : this.StartSector), 0, buffer, offset + 0x74, 4);
			Buffer.BlockCopy(BitConverter.GetBytes((ulong)(_type == DirectoryEntryType.Storage ? 0 : this.Size)), 0, buffer, offset + 0x78, 8);
		}
	}
}
