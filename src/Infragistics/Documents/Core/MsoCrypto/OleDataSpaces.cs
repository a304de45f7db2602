/*
 * Decrypts and encrypts a document package stored in an OLE compound file using the data spaces
 * layout, where a DataSpaceMap leads to a data space definition, which leads to a transform
 * primary stream, alongside an EncryptionInfo stream and the encrypted package stream. TryDecrypt
 * opens the compound file, reads the version, map, definition and primary streams, then reads the
 * crypto version from EncryptionInfo and hands off to the standard or agile path. Either path
 * unlocks a session with the password and passes the decrypted bytes to the caller's load
 * callback. Encrypt works in the other direction: WriteDataSpaceFiles writes the fixed map
 * structure, the caller's save callback writes the plain package through the cipher, and
 * EncryptionInfo is written last. Each nested private class pairs a static Read with a Write for
 * one binary record, and password and algorithm problems are reported through caller-supplied
 * callbacks.
 */
using Infragistics.Documents.Core.StructuredStorage;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Infragistics.Documents.Core.MsoCrypto
	{
		#region OleDataSpaces

			/// <summary>
			/// Holds no static fields, so every member works only on the streams and manager passed
			/// to it.
			/// </summary>
			internal static class OleDataSpaces {

				/// <summary>
				/// Feature identifier that WriteDataSpaceFiles writes into the Version stream; on
				/// read the Version stream is parsed but this value is not compared.
				/// </summary>
				private const string MicrosoftContainerDataSpacesFeatureName = "Microsoft.Container.DataSpaces";
				/// <summary>
				/// Transform id and name that WriteDataSpaceFiles writes into the
				/// TransformInfoHeader of the primary stream; the read path parses these fields
				/// without checking them against these constants.
				/// </summary>
				private const string MicrosoftContainerEncryptionTransformId = "{FF9A3F03-56EF-4613-BDD5-5A41C1D07246}";
				private const string MicrosoftContainerEncryptionTransformName = "Microsoft.Container.EncryptionTransform";
				/// <summary>
				/// Path of the map stream, read by ReadDataSpaceMapStream and written by
				/// WriteDataSpaceFiles.
				/// </summary>
				private const string DataSpaceMapFileName = "\u0006DataSpaces\\DataSpaceMap";
				/// <summary>
				/// Ends with a separator because DataSpaceMapEntry.DataSpaceFullName appends the
				/// data space name directly to it.
				/// </summary>
				private const string DataSpaceInfoDirectoryName = "\u0006DataSpaces\\DataSpaceInfo\\";
				/// <summary>
				/// The only transform reference written into the DataSpaceDefinition;
				/// GetTransformReferenceFullPath turns it into the path of the primary stream.
				/// </summary>
				private const string StrongEncryptionTransformDirectoryName = "StrongEncryptionTransform";
				private const string TransformInfoDirectoryName = "\u0006DataSpaces\\TransformInfo";
				private const string VersionFileName = "\u0006DataSpaces\\Version";
				private const string EncryptionInfoFileName = "EncryptionInfo";
				/// <summary>
				/// Fallback package stream name, used when the map yields no protected content
				/// path, and the only reference component WriteDataSpaceFiles writes.
				/// </summary>
				private const string EncryptedPackageFileName = "EncryptedPackage";
				private const string PrimaryFileName = "\u0006Primary";
				private const string StrongEncryptionDataSpaceFileName = "StrongEncryptionDataSpace";

				// performs data space access on the compound file to decrypt the package
				public static WorkItem<bool> TryDecrypt( Stream stream, Func<byte[]> getPasswordUnicode, Func<Stream, OleDataSpacesEncryptionMode, WorkItem> loadPackageAction, Action throwInvalidPasswordException, Action throwEncryptionAlgorithmNotSupportedException ) {

					// Anything that is not a compound file gets a false result at once and leaves
					// the stream untouched, so the caller can try another format.
					if ( !StructuredStorageManager.IsStructuredStorageStream( stream ) ) 
						return WorkItem.FromResult(false);
					
					// Captured before the manager reads the stream so the continuation below can
					// rewind it whenever decryption reports false.
					long originalPosition = stream.Position;

					// wrap these actions just to ensure that the CompoundFileManager is disposed before the stream
					return
						WorkItemExtensions.Then(
							Async.Using( new StructuredStorageManager( stream, true ), ( manager ) => {
								// version, checked but not used
								var versionStream = manager.GetFileStream( VersionFileName );
								// The Version stream is optional; when it is present it is parsed
								// and the result is discarded.
								if ( versionStream != null ) {
									using ( versionStream ) {
										var r = new BinaryReader( versionStream );
										DataSpaceVersionsInfo.Read( r );
										}
									}

								// compound file check and data space, read but not used
								ReadDataSpaceFiles( manager, out var protectedContentPath, out var dataSpaceDefinition );
								// A missing map, an empty map, or an entry with no reference
								// components leaves the path null, so the EncryptedPackage stream
								// name is used instead.
								if ( protectedContentPath == null )
									protectedContentPath = EncryptedPackageFileName;

								// The presence of EncryptionInfo decides whether the file is
								// treated as encrypted; the map and definition read above may both
								// be absent.
								return Async.Using( manager.GetFileStream( EncryptionInfoFileName ), ( encryptionInfoStream ) => {
									// no encryption info stream, did not encrypt this
									if ( encryptionInfoStream == null )
										return null;

									return Async.Using( new BinaryReader( encryptionInfoStream ), ( encryptionInfoStreamReader ) => {
										// have to branch at this level, since a non-standard encryption will not be standard shaped on the encryption drill
										var encryptionVersion = CryptoVersion.Read( encryptionInfoStreamReader );
										// The password is requested only after EncryptionInfo is
										// known to exist, so unencrypted compound files never
										// trigger the callback. A null password goes to
										// throwInvalidPasswordException, and execution continues
										// past that call only if the callback returns.
										byte[] passwordUnicode = getPasswordUnicode();
										if ( passwordUnicode == null )
											throwInvalidPasswordException();
										// read the primary, which is expected to be a standard transform for any non-standard encryption
										ReadPrimary(manager, encryptionVersion, dataSpaceDefinition);
											
										// Dispatches on the flags of the version just read;
										// extensible encryption goes to the unsupported-algorithm
										// callback, as does any version that is none of the three.
										if ( encryptionVersion.IsStandard ) {
											return TryDecryptStandard( 
														passwordUnicode, 
														manager, 
														encryptionInfoStreamReader, 
														protectedContentPath, 
														loadPackageAction, 
														throwInvalidPasswordException,
														throwEncryptionAlgorithmNotSupportedException 
													);
												}
										else if ( encryptionVersion.IsExtensible ) {
											throwEncryptionAlgorithmNotSupportedException();  // Microsoft.Container.EncryptionTransform is the only transform that we support
											return null;
												}
										else if ( encryptionVersion.IsAgile ) {
											return TryDecryptAgile( 
														passwordUnicode, 
														manager, 
														encryptionInfoStream, 
														protectedContentPath, 
														loadPackageAction, 
														throwInvalidPasswordException,
														throwEncryptionAlgorithmNotSupportedException 
													);
												}
										else {
											// unsupported encryption version
											throwEncryptionAlgorithmNotSupportedException();
											// Reached only if the callback returns instead of
											// throwing, in which case null is returned in place of
											// a work item.
											return null;
											}
										} );
									} );
								} 
							), ( t ) => {
								// A false result from either decryption path, such as a missing
								// package stream or a failed HMAC check, rewinds the caller's
								// stream to where it was before the compound file was opened.
								if ( !t.GetResult() ) {
									stream.Position = originalPosition;
									return false;
									}
								return true;
								} );
						}


				// encrypts the package using a data space
				public static WorkItem Encrypt(System.IO.Stream stream, OleDataSpacesEncryptionMode encryptionMode, byte[] passwordUnicode, Func<Stream, WorkItem> savePackageAction ) {
					// Any mode other than Standard or Agile falls through and yields null instead
					// of a work item.
					switch ( encryptionMode ) {
						case OleDataSpacesEncryptionMode.Standard:
							return EncryptStandard( stream, passwordUnicode, savePackageAction );
						case OleDataSpacesEncryptionMode.Agile:
							return EncryptAgile( stream, passwordUnicode, savePackageAction );
						}
					return null;
					}


				/// <summary>
				/// Returns true if this nucleus file explicitly decrypts a compound file stream to allow opening
				/// </summary>
				public static bool IsEncrypted( StructuredStorageManager manager ) {
					// if there is an encryption info stream and an encrypted package stream, this is an OleDataSpaces stream
					return manager.GetFileStream( EncryptionInfoFileName ) != null && manager.GetFileStream( EncryptedPackageFileName ) != null;
					}


				/// <summary>
				/// Joins TransformInfoDirectoryName, the reference and PrimaryFileName with
				/// backslashes. For the reference written by WriteDataSpaceFiles, the result is the
				/// TransformInfo directory, then StrongEncryptionTransform, then the primary name.
				/// Reading and writing both build the path here, so the two stay in step.
				/// </summary>
				private static string GetTransformReferenceFullPath( string transformReference ) {
					return string.Format( "{0}\\{1}\\{2}", TransformInfoDirectoryName, transformReference, PrimaryFileName );
					}


				/// <summary>
				/// Follows only the first map entry: its reference components become the package
				/// path, and its data space name locates the DataSpaceDefinition. Both outputs stay
				/// null when the map stream is absent or has no entries. The definition is also
				/// null when the named definition stream does not exist.
				/// </summary>
				private static void ReadDataSpaceFiles( StructuredStorageManager manager, out string protectedContentPath, out DataSpaceDefinition dataSpaceDefinition ) {
					// DataSpaceMapStream, as organized in the DataSpace
					protectedContentPath = null;
					dataSpaceDefinition = null;
				      var map = ReadDataSpaceMapStream(manager);
                  if (map == null)
                  {
                     return;
                  }

						if ( map.MapEntries.Length == 0 )
							return;

						// Further entries are ignored; files written by WriteDataSpaceFiles carry
						// exactly one.
						var entry = map.MapEntries[ 0 ];

						// DataSpaceDefinition, as organized in the DataSpace
						protectedContentPath = entry.GetProtectedContentPath();
						dataSpaceDefinition = ReadDataSpaceStream( manager, entry.DataSpaceFullName );
					}


				/// <summary>
				/// Returns null when the map stream is absent so the caller falls back to defaults;
				/// otherwise the stream is disposed once the map is decoded.
				/// </summary>
				private static DataSpaceMap ReadDataSpaceMapStream( StructuredStorageManager manager ) {
					var reader = manager.GetFileStream( DataSpaceMapFileName );
                  if (reader == null)
                  {
                     return null;
                  }
						using ( reader ) {
						var r = new BinaryReader(reader);
						return DataSpaceMap.Read( r );
							}
						}


				/// <summary>
				/// dataSpaceName is the full path built by DataSpaceFullName, not the bare name; a
				/// missing stream yields null, which then makes ReadPrimary return null.
				/// </summary>
				private static DataSpaceDefinition ReadDataSpaceStream( StructuredStorageManager manager, string dataSpaceName ) {
					// get the stream.  normally inside of a DataSpaceStream folder
					var reader = manager.GetFileStream( dataSpaceName);
                  if (reader == null)
                  {
                     return null;
                  }
						using ( reader ) {
						var r = new BinaryReader(reader);
						return DataSpaceDefinition.Read(r);
							}
						}


				/// <summary>
				/// Opens the primary stream through the first transform reference and parses it as
				/// an IRMDS transform info followed by an encryption transform info. Whether the
				/// optional extensibility header and XrML license are present varies, so several
				/// flag combinations are tried. A combination counts as a match only when parsing
				/// ends exactly at the end of the stream.
				/// </summary>
				private static EncryptionTransformInfo ReadPrimary( StructuredStorageManager manager, CryptoVersion encryptionVersion, DataSpaceDefinition dataSpaceDefinition ) {
					// DataSpaceDefinition, as organized in the DataSpace

					// depending on encryption version, check the first transform (there is normally only one)
					if ( dataSpaceDefinition == null )
						return null;
					if ( dataSpaceDefinition.TransformReferences.Length == 0 )
						return null;
					
					// the file name is the file in the transform information folder
					var primaryName = GetTransformReferenceFullPath( dataSpaceDefinition.TransformReferences[ 0 ] );

					// get the associated stream, independent of the directory level
					var primaryStream = manager.GetFileStream( primaryName );
                  if (primaryStream == null)
                  {
                     return null;
                  }
						using ( primaryStream ) {
						var reader = new BinaryReader(primaryStream);

							EncryptionTransformInfo encryptionTransformInfo = null;
							var encryptionVersionVMajor = encryptionVersion.VMajor;
							// Major version 3 tries the plain layout first and the full layout
							// second, while other versions try them in the opposite order. The two
							// mixed layouts are tried after either ordering.
							if ( encryptionVersionVMajor == 3 ) {
								// try a few combinations
								try { encryptionTransformInfo = ReadPrimayHelper( reader, false, false ); if ( primaryStream.Position == primaryStream.Length ) return encryptionTransformInfo; } catch {}
								try { encryptionTransformInfo = ReadPrimayHelper( reader, true, true ); if ( primaryStream.Position == primaryStream.Length ) return encryptionTransformInfo; } catch {}
								}
							else {
								// try a few combinations
								try { encryptionTransformInfo = ReadPrimayHelper( reader, true, true ); if ( primaryStream.Position == primaryStream.Length ) return encryptionTransformInfo; } catch {}
								try { encryptionTransformInfo = ReadPrimayHelper( reader, false, false ); if ( primaryStream.Position == primaryStream.Length ) return encryptionTransformInfo; } catch {}
								}

							// unguided search
							try { encryptionTransformInfo = ReadPrimayHelper( reader, true, false ); if ( primaryStream.Position == primaryStream.Length ) return encryptionTransformInfo; } catch {}
							try { encryptionTransformInfo = ReadPrimayHelper( reader, false, true ); if ( primaryStream.Position == primaryStream.Length ) return encryptionTransformInfo; } catch {}

							// When no attempt ends at the stream end, this returns the value from
							// the last attempt that parsed without throwing, or null if every
							// attempt threw.
							return encryptionTransformInfo;
							}
						}


				/// <summary>
				/// The two flags choose which optional fields IRMDSTransformInfo.Read consumes
				/// before the encryption transform info that follows it in the same stream.
				/// </summary>
				private static EncryptionTransformInfo ReadPrimayHelper( BinaryReader reader, bool readExtensibilityHeader, bool readXrMLLicenseS ) {
					// TransformInfo, as organized in the DataSpace
					var irmdsTransformInfo = IRMDSTransformInfo.Read( reader, readExtensibilityHeader, readXrMLLicenseS );
					return EncryptionTransformInfo.Read( reader, irmdsTransformInfo );
					}


				// a count read from the stream cannot exceed what the remaining bytes are able to hold
				private static void EnsureAvailable( BinaryReader reader, long count, int minimumItemSize ) {
					var baseStream = reader.BaseStream;
					// Dividing by the smallest encoded item size bounds the count without
					// overflow. For example, with 100 bytes left and 12-byte items, 100 / 12 is 8,
					// so a count of 10 throws EndOfStreamException before an array of that size is
					// allocated. Every caller passes a nonzero size of 4, 8 or 12.
					if ( count > ( baseStream.Length - baseStream.Position ) / minimumItemSize )
						throw new EndOfStreamException();
					}


				// DataSpaceVersionsInfo support code
				private class DataSpaceVersionsInfo {
					public readonly CryptoVersion ReaderVersion;
					public readonly string FeatureIdentifier;
					public readonly CryptoVersion UpdaterVersion;

					public readonly CryptoVersion WriterVersion;


					public DataSpaceVersionsInfo( string featureIdentifier, CryptoVersion readerVersion, CryptoVersion updaterVersion, CryptoVersion writerVersion ) {
						this.FeatureIdentifier = featureIdentifier;
						this.ReaderVersion = readerVersion;
						this.UpdaterVersion = updaterVersion;
						this.WriterVersion = writerVersion;
						}


					/// <summary>
					/// After the feature identifier come three versions in reader, updater, writer
					/// order, the same order Write emits them.
					/// </summary>
					public static DataSpaceVersionsInfo Read( BinaryReader reader ) {
						var folderName = CryptoUtilities.ReadUnicodeLpP4( reader );
						var version1 = CryptoVersion.Read( reader );
						var version2 = CryptoVersion.Read( reader );
						var version3 = CryptoVersion.Read( reader );
						return new DataSpaceVersionsInfo( folderName, version1, version2, version3 );
						}


					public void Write( BinaryWriter writer ) {
						CryptoUtilities.WriteUnicodeLpP4( this.FeatureIdentifier, writer );
						this.ReaderVersion.Write( writer );
						this.UpdaterVersion.Write( writer );
						this.WriterVersion.Write( writer );
						}

					}


				// DataSpaceMap support code
				private class DataSpaceMap {
					/// <summary>
					/// Size in bytes of the fixed header, which holds the length and entry count
					/// fields.
					/// </summary>
					private const uint HeaderLength = 0x00000008;

					public readonly DataSpaceMapEntry[] MapEntries;


					public DataSpaceMap( params DataSpaceMapEntry[] mapEntries ) {
						this.MapEntries = mapEntries;
						}


					public static DataSpaceMap Read( BinaryReader reader ) {
						// this class does the decode of the DataSpaceMapStream

						uint length = reader.ReadUInt32();
						uint entryCount = reader.ReadUInt32();
						// A declared header longer than 8 bytes is skipped forward; for example, a
						// length of 12 seeks 4 bytes past the entry count before the first entry.
						if ( length != HeaderLength ) 
							reader.BaseStream.Seek( length - HeaderLength, SeekOrigin.Current );

						// Each entry needs at least 12 bytes (a length, a component count and a
						// string length prefix), so the count is checked against the remaining
						// bytes before allocating.
						EnsureAvailable( reader, entryCount, 12 );
						var mapEntries = new DataSpaceMapEntry[ entryCount ];
						for ( var i = 0; i < entryCount; i++ )
							mapEntries[ i ] = DataSpaceMapEntry.Read( reader );

						return new DataSpaceMap( mapEntries );
						}


					/// <summary>
					/// Always writes the 8-byte header length, so a map written here never carries
					/// the extra header bytes that Read can skip.
					/// </summary>
					public void Write( BinaryWriter writer ) {
						writer.Write( DataSpaceMap.HeaderLength );
						writer.Write( (uint) this.MapEntries.Length );
						for ( var i = 0; i < this.MapEntries.Length; i++ )
							this.MapEntries[ i ].Write( writer );
						}
					}


				// DataSpaceDefinition support code
				private class DataSpaceDefinition {
					private const uint HeaderLength = 0x00000008;

					public readonly string[] TransformReferences;


					public DataSpaceDefinition( params string[] transformReferences ) {
						TransformReferences = transformReferences;
						}


					// decode DataSpaceStream and DataSpaceDefinition
					public static DataSpaceDefinition Read( BinaryReader reader ) {
						var length = reader.ReadUInt32();
						var transformReferenceCount = reader.ReadUInt32();
						if ( length != HeaderLength ) 
							reader.BaseStream.Seek( length - HeaderLength, SeekOrigin.Current );

						// Each reference is a length-prefixed string of at least 4 bytes.
						EnsureAvailable( reader, transformReferenceCount, 4 );
						var transformReferences = new string[ transformReferenceCount ];
						for ( var i = 0; i < transformReferenceCount; i++ )
							transformReferences[ i ] = CryptoUtilities.ReadUnicodeLpP4( reader );

						return new DataSpaceDefinition( transformReferences );
						}


					public void Write( BinaryWriter writer ) {
						writer.Write( DataSpaceDefinition.HeaderLength );
						writer.Write( (uint) this.TransformReferences.Length );
						for ( var i = 0; i < this.TransformReferences.Length; i++ )
							CryptoUtilities.WriteUnicodeLpP4( this.TransformReferences[ i ], writer );
						}
					}


				// DataSpaceMapEntry support code
				private class DataSpaceMapEntry {
					public readonly string DataSpaceName;

					public readonly DataSpaceReferenceComponent[] ReferenceComponents;


					public DataSpaceMapEntry( string dataSpaceName, params DataSpaceReferenceComponent[] referenceComponents ) {
						this.DataSpaceName = dataSpaceName;
						this.ReferenceComponents = referenceComponents;
						}


					public static DataSpaceMapEntry Read( BinaryReader reader ) {
						var length = reader.ReadUInt32(); // ignored, only used for writes
						var referenceComponentCount = reader.ReadUInt32();

						// Each component holds a type and a length-prefixed string, at least 8
						// bytes in all.
						EnsureAvailable( reader, referenceComponentCount, 8 );
						var referenceComponents = new DataSpaceReferenceComponent[ referenceComponentCount ];
						for ( var i = 0; i < referenceComponentCount; i++ )
							referenceComponents[ i ] = DataSpaceReferenceComponent.Read( reader );

						// The data space name follows the reference components on disk, so it is
						// read after the loop even though it is the constructor's first argument.
						return new DataSpaceMapEntry( CryptoUtilities.ReadUnicodeLpP4( reader ), referenceComponents );
						}


					public void Write( BinaryWriter writer ) {
						// length is circled back to and set after all elements have been written, that is why the seeks
						// are needed to move around
						var lengthPosition = writer.BaseStream.Position;
						writer.Write( (uint) 0 );
						writer.Write( (uint) this.ReferenceComponents.Length );
						for ( var i = 0; i < this.ReferenceComponents.Length; i++ )
							this.ReferenceComponents[ i ].Write( writer );
						CryptoUtilities.WriteUnicodeLpP4( this.DataSpaceName, writer );
						var tempPosition = writer.BaseStream.Position;
						// The length is measured from the start of the length field, so the stored
						// value includes those 4 bytes. Restoring the position afterwards lets the
						// next entry follow this one, which needs a seekable stream.
						var length = (uint) ( tempPosition - lengthPosition );
						writer.BaseStream.Position = lengthPosition;
						writer.Write( length );
						writer.BaseStream.Position = tempPosition;
						}


					/// <summary>
					/// Gives the stream path that ReadDataSpaceStream opens and WriteDataSpaceFiles
					/// creates for this entry.
					/// </summary>
					public string DataSpaceFullName {
						get {
							return DataSpaceInfoDirectoryName + this.DataSpaceName;
							}
						}


					// find the encrypted package in the data space, which is a concatenation of all components
					public string GetProtectedContentPath() {
						// Components are joined with backslashes, so components a and b give a\b
						// and a single component is returned unchanged. No components gives null,
						// and the caller then substitutes EncryptedPackage.
						if ( this.ReferenceComponents.Length == 0 )
							return null;

						var sb = new System.Text.StringBuilder();
						for ( var i = 0; i < this.ReferenceComponents.Length - 1; i++ ) {
							sb.Append( this.ReferenceComponents[ i ].ReferenceComponent );
							sb.Append( '\\' );
							}

						sb.Append( this.ReferenceComponents[ this.ReferenceComponents.Length - 1 ].ReferenceComponent );
						return sb.ToString();
						}
					}


				// DataSpaceReferenceComponent support code
				private class DataSpaceReferenceComponent {
					public readonly string ReferenceComponent;

					public readonly DataSpaceReferenceComponentType Type;


					public DataSpaceReferenceComponent( string referenceComponent, DataSpaceReferenceComponentType type ) {
						this.ReferenceComponent = referenceComponent;
						this.Type = type;
						}


					/// <summary>
					/// The type field precedes the string on disk; the raw uint is cast to the enum
					/// without a range check, so values other than 0 and 1 are kept as they are.
					/// </summary>
					public static DataSpaceReferenceComponent Read( BinaryReader reader ) {
						var type = reader.ReadUInt32();
						return new DataSpaceReferenceComponent( CryptoUtilities.ReadUnicodeLpP4( reader ), (DataSpaceReferenceComponentType) type );
						}


					internal void Write( BinaryWriter writer ) {
						writer.Write( (uint) this.Type );
						CryptoUtilities.WriteUnicodeLpP4( this.ReferenceComponent, writer );
						}
					}


				/// <summary>
				/// Kinds of reference component; WriteDataSpaceFiles writes only Stream.
				/// </summary>
				private enum DataSpaceReferenceComponentType : int {
					Stream = 0,
					Storage = 1
					}


				// EncryptionTransformInfo support code
				private class EncryptionTransformInfo {
					public readonly uint CipherMode;

					public readonly uint EncryptionBlockSize;

					public readonly string EncryptionName;


					public EncryptionTransformInfo( string encryptionName, uint encryptionBlockSize, uint cipherMode ) {
						this.EncryptionName = encryptionName;
						this.EncryptionBlockSize = encryptionBlockSize;
						this.CipherMode = cipherMode;
						}


					/// <summary>
					/// A null name, as written by WriteDataSpaceFiles, means no block size or
					/// cipher mode follow, and both default to 0. The trailing 4-byte value is
					/// consumed in every case.
					/// </summary>
					public static EncryptionTransformInfo Read( BinaryReader reader, IRMDSTransformInfo transformInfo ) {
						var name = CryptoUtilities.ReadUTF8LpP4( reader );

						var encryptionBlockSize = (uint) 0;
						var cipherMode = (uint) 0;

						if ( name != null ) {
							encryptionBlockSize = reader.ReadUInt32();
							cipherMode = reader.ReadUInt32();
							}

						reader.ReadUInt32(); // ignored for now, only used for writes
						return new EncryptionTransformInfo( name, encryptionBlockSize, cipherMode );
						}


					public void Write( BinaryWriter writer ) {
						CryptoUtilities.WriteUTF8LpP4( this.EncryptionName, writer );
						if ( this.EncryptionName != null ) {
							writer.Write( this.EncryptionBlockSize );
							writer.Write( this.CipherMode );
							}
						// Trailing field, written as 4, that corresponds to the uint Read skips.
						writer.Write( (uint) 0x00000004 );
						}
					}


				// ExtensibilityHeader support code
				private class ExtensibilityHeader {
					public readonly uint Length;


					public ExtensibilityHeader( uint length ) {
						this.Length = length;
						}


					/// <summary>
					/// Only the 4-byte length is read; WriteDataSpaceFiles writes 0.
					/// </summary>
					public static ExtensibilityHeader Read( BinaryReader reader ) {
						return new ExtensibilityHeader(reader.ReadUInt32());
						}


					public void Write( BinaryWriter writer ) {
						writer.Write( this.Length );
						}
					}


				// IRMDSTransformInfo support code
				private class IRMDSTransformInfo {
					public readonly ExtensibilityHeader ExtensibilityHeader;
					public readonly TransformInfoHeader TransformInfoHeader;
					public readonly string XrMLLicenseS;


					public IRMDSTransformInfo( TransformInfoHeader transformInfoHeader, ExtensibilityHeader extensibilityHeader, string xrMLLicenseS ) {
						this.TransformInfoHeader = transformInfoHeader;
						this.ExtensibilityHeader = extensibilityHeader;
						this.XrMLLicenseS = xrMLLicenseS;
						}


					/// <summary>
					/// The header is always present, but the extensibility header and XrML license
					/// string are read only when their flags are set, which is why ReadPrimary
					/// probes several combinations.
					/// </summary>
					public static IRMDSTransformInfo Read( BinaryReader reader, bool readExtensibilityHeader, bool readXrMLLicenseS ) {
						var transformInfoHeader = TransformInfoHeader.Read( reader );
						var extensibilityHeader = readExtensibilityHeader ? ExtensibilityHeader.Read( reader ) : null;
						var xrMLLicenseS = readXrMLLicenseS ? CryptoUtilities.ReadUTF8LpP4( reader ) : null;
						return new IRMDSTransformInfo( transformInfoHeader, extensibilityHeader, xrMLLicenseS );
						}


					/// <summary>
					/// Emits all three parts regardless of which were read, so ExtensibilityHeader
					/// must be non-null when writing.
					/// </summary>
					public void Write( BinaryWriter writer ) {
						this.TransformInfoHeader.Write( writer );
						this.ExtensibilityHeader.Write( writer );
						CryptoUtilities.WriteUTF8LpP4( this.XrMLLicenseS, writer );
						}
					}


				// TransformInfoHeader support code
				private class TransformInfoHeader {
					public const uint TransformTypeValue = 0x00000001;

					public readonly uint TransformType;

					public readonly string TransformId;

					public readonly string TransformName;

					public readonly CryptoVersion ReaderVersion;
					public readonly CryptoVersion UpdaterVersion;
					public readonly CryptoVersion WriterVersion;


					public TransformInfoHeader( uint transformType, string transformId, string transformName, CryptoVersion readerVersion, CryptoVersion updaterVersion, CryptoVersion writerVersion ) {
						this.TransformType = transformType;
						this.TransformId = transformId;
						this.TransformName = transformName;
						this.ReaderVersion = readerVersion;
						this.UpdaterVersion = updaterVersion;
						this.WriterVersion = writerVersion;
						}


					public static TransformInfoHeader Read( BinaryReader reader ) {
						reader.ReadUInt32(); // length not used
						var transformType = reader.ReadUInt32();
						var transformId = CryptoUtilities.ReadUnicodeLpP4( reader );
						var transformName = CryptoUtilities.ReadUnicodeLpP4( reader );
						var readerVersion = CryptoVersion.Read( reader );
						var updaterVersion = CryptoVersion.Read( reader );
						var writerVersion = CryptoVersion.Read( reader );
						return new TransformInfoHeader( transformType, transformId, transformName, readerVersion, updaterVersion, writerVersion );
						}


					public void Write( BinaryWriter writer ) {
						// find position of the length field for overwriting after writing the transform id
						var lengthPosition = writer.BaseStream.Position;
						writer.Write( (uint) 0 );

						writer.Write( this.TransformType );
						CryptoUtilities.WriteUnicodeLpP4( this.TransformId, writer );
						var currentPosition = writer.BaseStream.Position;
						writer.BaseStream.Position = lengthPosition;
						// The stored length covers only the length field, the type and the
						// transform id, not the name or the versions that follow; Read skips it.
						writer.Write( (uint) ( currentPosition - lengthPosition ) );
						writer.BaseStream.Position = currentPosition;
						CryptoUtilities.WriteUnicodeLpP4( this.TransformName, writer );
						this.ReaderVersion.Write( writer );
						this.UpdaterVersion.Write( writer );
						this.WriterVersion.Write( writer );
						}
					}

				/// <summary>
				/// Parses the agile EncryptionInfo, unlocks the session with the password, then
				/// verifies the package HMAC before handing loadPackageAction a decrypting stream
				/// over the package. session is assigned inside the first work item and read by the
				/// continuation, so the continuation relies on that work item having completed.
				/// </summary>
				private static WorkItem<bool> TryDecryptAgile( byte[] passwordUnicode, StructuredStorageManager manager, Stream encryptionInfoStream, string protectedContentPath, Func<Stream, OleDataSpacesEncryptionMode, WorkItem> loadPackageAction, Action throwInvalidPasswordException, Action throwEncryptionAlgorithmNotSupportedException ) {
					AgileEncryptionSession session = null;

					return
						WorkItemExtensions.Then(
							Async.Try<DocumentEncryptedException, InvalidOperationException>( () => {
								session = AgileEncryptionSession.LoadFromStream( encryptionInfoStream );
								if ( !session.UnlockWithPassword( passwordUnicode ) )
									throwInvalidPasswordException();
								return null;
								},
								( e ) => {
									// The first handler rethrows its exception unchanged, while
									// the second reports its exception through
									// throwEncryptionAlgorithmNotSupportedException instead.
									throw e;
								},
								( e ) => {
									throwEncryptionAlgorithmNotSupportedException();
								},
								null ),
							() => Async.Using( manager.GetFileStream( protectedContentPath ), ( protectedContentStream ) => {
								// A missing package stream or a failed HMAC check yields false,
								// which makes TryDecrypt rewind the caller's stream.
								if ( protectedContentStream == null )
									return WorkItem.FromResult( false );

								// check HMAC
								if ( !session.DoIntegrityCheck( protectedContentStream ) )
									return WorkItem.FromResult( false );

								return WorkItemExtensions.Then( loadPackageAction( session.GetEncryptedStream( protectedContentStream ), OleDataSpacesEncryptionMode.Agile ), () => {
									// returns true even if the decryption didn't lead to an unencrypted NucleusFile; the
									// caller can use this to determine whether a possibly encrypted stream was an OleDatSpaces
									// encrypted package
									return true;
									} );
								} ) );
					}


				private static WorkItem<bool> TryDecryptStandard( byte[] passwordUnicode, StructuredStorageManager manager, BinaryReader encryptionInfoStreamReader, string protectedContentPath, Func<Stream, OleDataSpacesEncryptionMode, WorkItem> loadPackageAction, Action throwInvalidPasswordException, Action throwEncryptionAlgorithmNotSupportedException ) {
					// The reader is already past the crypto version read in TryDecrypt, so
					// LoadFromStream continues from the standard encryption record that follows
					// it.
					var session = StandardEncryptionSession.LoadFromStream( encryptionInfoStreamReader );
					// Unsupported algorithms are reported from inside UnlockWithPassword through
					// the callback, while a wrong password is reported here.
					if ( !session.UnlockWithPassword( passwordUnicode, throwEncryptionAlgorithmNotSupportedException ) )
						throwInvalidPasswordException();

					return
						Async.Using( manager.GetFileStream( protectedContentPath), ( protectedContentStream ) => {
							if ( protectedContentStream == null )
								return WorkItem.FromResult( false );

							return Async.Using( new BinaryReader(protectedContentStream), ( reader ) => {
								// The package begins with an 8-byte plaintext size read by
								// BinaryReader; in files written by EncryptStandard, the
								// ciphertext after it is zero-padded to the cipher block size.
								var length = reader.ReadUInt64();
								var remaining = protectedContentStream.Length - protectedContentStream.Position;
								// Rejects a size that exceeds the bytes left in the stream or
								// int.MaxValue, since the plaintext goes into a single byte array.
								if ( remaining < 0 || length > (ulong) remaining || length > int.MaxValue )
									throw new EndOfStreamException();

								var decryptedPackage = new byte[ (int) length ];

								// decrypt the rest of the blocks, read past the end of the package, that's okay because we use the length to 
								// limit the data that matters
								var encryptedPackage = reader.ReadBytes( (int) ( protectedContentStream.Length - protectedContentStream.Position ) );
								var cryptoTransform = session.CreateDecryptor();
								// Decrypts in place in one TransformBlock call. For example, with
								// 1000 plaintext bytes and 16-byte blocks the stream holds 1008
								// bytes after the size; all 1008 are decrypted, and only the first
								// 1000 are copied to decryptedPackage.
								cryptoTransform.TransformBlock( encryptedPackage, 0, encryptedPackage.Length, encryptedPackage, 0 );
								Buffer.BlockCopy( encryptedPackage, 0, decryptedPackage, 0, decryptedPackage.Length );
								// The load callback reads from this in-memory copy, which is
								// wrapped in Async.Using together with the callback's work item.
								var ms = new System.IO.MemoryStream( decryptedPackage );

								return
									Async.Using( ms, ( m ) => {
										return WorkItemExtensions.Then( loadPackageAction( m, OleDataSpacesEncryptionMode.Standard ), () => {
											// returns true even if the decryption didn't lead to an unencrypted NucleusFile; the
											// caller can use this to determine whether a possibly encrypted stream was an OleDatSpaces
											// encrypted package
											return true;
											} );
										} );
								} );
							} );
					}


				private static WorkItem EncryptAgile(Stream stream, byte[] passwordUnicode, Func<Stream, WorkItem> savePackageAction)
				{
					// Fixed parameters for new files, shared by the data cipher and the password
					// key encryptor: AES with 128-bit keys and blocks in CBC mode, SHA-1 hashing,
					// 16-byte salts and 100000 iterations.
					var cipherConfig = new CipherConfig() {
						BlockBits = 128,
						KeyBits = 128,
						Mode = "ChainingModeCBC",
						Name = "AES"
					};
					var hashConfig = new HashConfig() {
						HashBits = 160,
						Name = "SHA1"
					};
					var saltSize = 16;
					var spinCount = 100000;

					var session =
						new AgileEncryptionSession( 
								new AgileEncryptionConfig() {
									CipherConfig = cipherConfig,
									HashConfig = hashConfig,
									PasswordKeyEncryptorConfig = new PasswordKeyEncryptorConfig() {
										CipherConfig = cipherConfig,
										HashConfig = hashConfig,
										SaltSize = saltSize,
										SpinCount = spinCount
									},
									SaltSize = saltSize
								} 
						);

					session.SetPassword(passwordUnicode);

					return
						Async.Using( new StructuredStorageManager( stream, false ), ( manager ) => {
							WriteDataSpaceFiles( manager );

							return WorkItemExtensions.Then( 
										 Async.Using( manager.AddFile( EncryptedPackageFileName ), 
													( encryptedPackage ) => {
															return WorkItemExtensions.Then( 
																	Async.Using( new System.IO.MemoryStream(), ( ms ) => {
																		return WorkItemExtensions.Then(
																				Async.Using( session.GetEncryptedStream( ms ), savePackageAction ), () => {
																					// The save callback writes through the encrypting
																					// stream into ms; once that work item completes, ms
																					// is rewound to 0 so CopyTo moves the whole
																					// ciphertext into the package stream.
																					ms.Position = 0;
																					ms.CopyTo( encryptedPackage );
																				} );
																			} ), () => {
																// The HMAC is computed over the finished package
																// stream, so it has to follow the copy.
																session.AddIntegrityCheck( encryptedPackage );
																} );
															} ), () => {
								// add the encryption info after adding the integrity check, which creates external references to
								// the encrypted package stream in the compound file with offset information
								using ( var s = manager.AddFile( EncryptionInfoFileName ) )
									{
									CryptoVersion.Agile.Write( s );
									session.WriteToStream( s );
									}
								
								} );
							} );
					}


				private static WorkItem EncryptStandard( Stream stream, byte[] passwordUnicode, Func<Stream, WorkItem> savePackageAction ) {
					return 
						Async.Using( new StructuredStorageManager( stream, false ), ( manager ) => {
							WriteDataSpaceFiles( manager );
							// The session created from the password both encrypts the package and
							// later writes its own record into EncryptionInfo.
							var session = StandardEncryptionSession.Create( passwordUnicode );
							var transformInfoWriter = manager.AddFile( EncryptedPackageFileName); // adds EncryptedPackage to the compound file

							return WorkItemExtensions.Then( 
									Async.Using( transformInfoWriter, ( encryptedPackage ) => {
										return
											Async.Using( new System.IO.MemoryStream(), ( ms ) => {
												return WorkItemExtensions.Then( 
													savePackageAction( ms ), () => {
														var actualSize = ms.Length;
														var encryptor = session.CreateEncryptor();
														// Zero bytes pad the plaintext to a whole number of
														// cipher blocks; for example, a 1000-byte package
														// with 16-byte blocks grows to 1008, while
														// actualSize keeps 1000 for the size prefix.
														while ( ms.Length % encryptor.InputBlockSize != 0 )
															ms.WriteByte( 0 );
														// GetBuffer exposes the internal array, which can be
														// longer than ms.Length, so only the first ms.Length
														// bytes are encrypted and written.
														byte[] roundedData = ms.GetBuffer();
														CryptoUtilities.TransformInPlace( encryptor, roundedData, 0, (int) ms.Length );

														// The 8-byte plaintext size precedes the ciphertext;
														// TryDecryptStandard reads it back as a ulong to
														// drop the padding.
														var sizeBytes = BitConverter.GetBytes( (ulong) actualSize );
														encryptedPackage.Write( sizeBytes, 0, sizeBytes.Length );
														encryptedPackage.Write( roundedData, 0, (int) ms.Length );
														} );
												} );
										} 
								), () => {
									// add the encryption info after adding the stream, which creates an implicit reference
									using ( var s = manager.AddFile( EncryptionInfoFileName ) ) {
										// EncryptionInfo starts with the standard crypto version,
										// followed by the session's own record, the same order
										// TryDecrypt and TryDecryptStandard read it.
										var encryptionInfoWriter = new BinaryWriter(s);
										CryptoVersion.Standard.Write(encryptionInfoWriter);
										session.WriteToStream( encryptionInfoWriter );
										}
									} ); 
							} );
				}


				// adds the necessary file structure to the structured stream to make this an encrypted OleDataSpaces format
				private static void WriteDataSpaceFiles( StructuredStorageManager manager ) {
					// the following works using these internal rules:
					//      There is one DataSpaceMap.
					//      The DataSpaceMap contains one DataSpaceMapEntry with one reference, both to the "StrongEncryptionDataSpace" with the given name.
					//      The DataSpaceDefinition contains one TransformInfo pointer.
					//      The TransformInfo references a directory.
					//      The directory contains a TransformPrimary that can be interpreted as an Encryption Transform.
					//      
					//      The unencrypted_package is encrypted producing encrypted_data that is written as the data stream.
					//      The encryption info is formed using the unencrypted_package and encryption info and is written to the encryption info stream.

					var version = new DataSpaceVersionsInfo( MicrosoftContainerDataSpacesFeatureName,
						CryptoVersion.Version1_0, CryptoVersion.Version1_0, CryptoVersion.Version1_0 );

					// Maps the StrongEncryptionDataSpace name to a single Stream component naming
					// EncryptedPackage, so GetProtectedContentPath yields EncryptedPackage on
					// read.
					var dataSpaceMapEntry = new DataSpaceMapEntry(StrongEncryptionDataSpaceFileName, 
						new[] { new DataSpaceReferenceComponent(EncryptedPackageFileName, DataSpaceReferenceComponentType.Stream)} );

					var dataSpaceMap = new DataSpaceMap( new [] { dataSpaceMapEntry } );

					var dataSpaceDefinition = new DataSpaceDefinition( new [] { StrongEncryptionTransformDirectoryName } );

					// Header with transform type 1, the encryption transform id and name, and
					// Version1_0 for all three versions, plus an extensibility header of length 0
					// and no XrML license.
					var transformInfoHeader = new IRMDSTransformInfo( 
						new TransformInfoHeader(1,
							MicrosoftContainerEncryptionTransformId, MicrosoftContainerEncryptionTransformName,
							CryptoVersion.Version1_0, CryptoVersion.Version1_0, CryptoVersion.Version1_0 ),
						new ExtensibilityHeader(0), null);

					// A null encryption name makes Write emit only the name and the trailing
					// value, leaving out the block size and cipher mode.
					var encryptionTransformInfo = new EncryptionTransformInfo( null, 0, 0 );

					// Each stream is added, written through its own BinaryWriter and disposed
					// before the next one is added.
					using ( var s = manager.AddFile( VersionFileName ) ) 
					{
						var w = new BinaryWriter(s);
						version.Write( w );
					}
					using ( var s = manager.AddFile( DataSpaceMapFileName ) )
						{
						var w = new BinaryWriter(s);
						dataSpaceMap.Write( w );
						}
					// The definition goes under the path DataSpaceFullName builds from the entry,
					// which is the path ReadDataSpaceFiles follows from the map.
					using ( var s = manager.AddFile( dataSpaceMapEntry.DataSpaceFullName ) )
						{
						var w = new BinaryWriter(s);
						dataSpaceDefinition.Write( w );
						}
				      // The primary stream path comes from the single transform reference,
				      // matching the path ReadPrimary opens.
				      var fullName = GetTransformReferenceFullPath(dataSpaceDefinition.TransformReferences[0]);
				      using (var s = manager.AddFile(fullName))
				      {
				         var w = new BinaryWriter(s);
				         transformInfoHeader.Write(w);
				         encryptionTransformInfo.Write(w);
				      }
				}
			}

		#endregion
	
	}
