/*
 * Holds an XML name as prefix, namespace URI and local name, and turns it into a single string
 * that joins the namespace and local name for name comparisons. ToString gives the prefixed form
 * used in markup, while GetStrictQualifiedName first maps the namespace through the document
 * manager, when one is given, and then joins it with the local name.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	#region Using directives
	using System;
	using System.Collections.Generic;
	using Infragistics.Documents.Core;
	#endregion

	internal struct QualifiedNameInfo
	{
		public static readonly QualifiedNameInfo Empty = new QualifiedNameInfo( null, null, null );
		public readonly string Prefix;
		public readonly string NamespaceURI;
		public readonly string LocalName;
		/// <summary>
		/// ThreadStatic gives each thread its own dictionary, so no locking is needed; such fields
		/// are not initialized per thread, which is why the dictionary is created lazily in
		/// CreateQualifiedName.
		/// </summary>
		[ThreadStatic]
		private static Dictionary<ValueTuple<string, string>, string> _cachedQualifiedNames;

		public QualifiedNameInfo( string prefix, string namespaceURI, string localName )
		{
			// An empty prefix becomes null so that ToString returns the bare local name instead of
			// ":name".
			if ( prefix == string.Empty )
				prefix = null;

			this.Prefix = prefix;
			this.NamespaceURI = namespaceURI;
			this.LocalName = localName;
		}

		public override string ToString( )
		{
			if ( this.Prefix != null )
				return this.Prefix + ":" + this.LocalName;

			return this.LocalName;
		}
		private static string CreateQualifiedName( string namespaceUri, string localName )
		{
			// A null or empty namespace yields the local name alone and skips the cache.
			if ( string.IsNullOrEmpty( namespaceUri ) )
				return localName;

			if ( _cachedQualifiedNames == null )
				_cachedQualifiedNames = new Dictionary<ValueTuple<string, string>, string>();

			// The key uses the URI as passed in, before any slash is added below.
			ValueTuple<string, string> key = ValueTuple.Create( namespaceUri, localName );
			string qualifiedName;
			if ( !_cachedQualifiedNames.TryGetValue( key, out qualifiedName ) )
			{
				if ( namespaceUri[ namespaceUri.Length - 1 ] != '/' )
					namespaceUri += "/";
				qualifiedName = namespaceUri + localName;
				_cachedQualifiedNames[ key ] = qualifiedName;
			}

			return qualifiedName;
		}
		public string GetStrictQualifiedName( OfficeDocumentManager documentManager )
		{
			if ( this.NamespaceURI == null )
				return this.LocalName;
			if ( documentManager == null )
				return CreateQualifiedName( this.NamespaceURI, this.LocalName );
			else
				return CreateQualifiedName( documentManager.ResolveStrictNamespaceUri( this.NamespaceURI ), this.LocalName );
		}

		public QualifiedNameInfo ToCurrentConformance( OfficeDocumentManager documentManager )
		{
			if ( this.NamespaceURI == null )
				return this;

			if ( documentManager == null )
				return this;
			else
				return new QualifiedNameInfo( this.Prefix, documentManager.ResolveStrictNamespaceUri( this.NamespaceURI ), this.LocalName );
		}

		/// <summary>
		/// Only LocalName is checked, so a name with a prefix or namespace but no local name still
		/// counts as empty.
		/// </summary>
		public bool IsEmpty { get { return this.LocalName == null; } }
	}
}
