/*
 * Provides static helpers for formatted text editing and display: picking minimum or maximum
 * elements, rectangle tests, building URIs with fallbacks, loading images, turning text into parse
 * nodes, shading colors, lazily filtering sequences, walking element trees, and shrinking parse
 * trees. Image loading starts from an owner's base URL, goes through CreateURI to the cache-aware
 * ImageFromURI, and on a cache miss falls back to the uncached overload, which reads a file or web
 * stream fully through ReadStream before decoding it. Filtering combines IMeetsCriteria objects
 * (complement, AND/OR chains, type and identity tests) and wraps a source in
 * MeetsCriteriaEnumerable, whose enumerator skips items that fail. ParseTreeMinimizer works
 * through a node tree bottom-up, running each node through a fixed sequence of merge and removal
 * phases until nothing changes, and reports through a shared flag whether any node was removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Drawing;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The methods keep no shared state; each takes everything it needs as arguments.
	/// </summary>
	internal class FormattedTextUtils
	{
		internal static UIElement GetMinimum (IEnumerable<UIElement> items, IComparer<UIElement> comparer)
		{
			return GetMinMax (items, comparer, true);
		}

		internal static UIElement GetMaximum (IEnumerable<UIElement> items, IComparer<UIElement> comparer)
		{
			return GetMinMax (items, comparer, false);
		}

		/// <summary>
		/// The first item seeds the result, and a later item replaces it only when it compares
		/// strictly lower (min) or higher (max), so ties keep the earliest item. For example, with
		/// a width comparer and widths 5, 3, 3 and min true, the first 3 wins. An empty sequence
		/// returns null, and the comparer is never called for a single item.
		/// </summary>
		internal static UIElement GetMinMax (IEnumerable<UIElement> items, IComparer<UIElement> comparer, bool min)
		{
			UIElement minmax = null;
			bool firstTime = true;
			foreach (UIElement i in items)
			{
				if (firstTime)
				{
					firstTime = false;
					minmax = i;
				}
				else
				{
					int c = comparer.Compare (i, minmax);
					bool b;
					if (min)
						b = c < 0;
					else
						b = c > 0;
					if (b)
						minmax = i;
				}
			}
			return minmax;
		}

		/// <summary>
		/// An empty array returns defMinMaxVal rather than throwing. Ties keep the first value. For
		/// example, [4, 9, 2] with min false gives 9, and with min true gives 2.
		/// </summary>
		internal static int GetMinMax (int[] arr, bool min, int defMinMaxVal)
		{
			if (arr.Length == 0)
				return defMinMaxVal;
			int m = arr[0];
			for (int i = 1; i < arr.Length; i++)
			{
				int t = arr[i];
				bool b;
				if (min)
					b = t < m;
				else
					b = t > m;
				if (b)
					m = t;
			}
			return m;
		}

		/// <summary>
		/// Returns default(T) for an empty sequence, so callers cannot tell an empty sequence from
		/// one whose first item is the default value.
		/// </summary>
		internal static T GetFirstItem<T> (IEnumerable<T> e)
		{
			foreach (T obj in e)
			{
				return obj;
			}
			return default(T);
		}

		/// <summary>
		/// Returns the item only when the sequence holds exactly one usable item, and returns null
		/// for empty input or a second item. A null element leaves f unset, so it is passed over:
		/// [null, x] yields x.
		/// </summary>
		internal static object GetFirstAndOnlyFirstItem (System.Collections.IEnumerable e)
		{
			object f = null;
			foreach (object o in e)
			{
				if (null == f)
					f = o;
				else
					return null;
			}
			return f;
		}

		/// <summary>
		/// Compares only the X extent, with both edges inclusive; vertical position is ignored.
		/// </summary>
		internal static bool ContainsHorizontally (Rectangle a, Rectangle b)
		{
			return a.Left <= b.Left && a.Right >= b.Right;
		}

		internal static bool ContainsVertically (Rectangle a, Rectangle b)
		{
			return a.Top <= b.Top && a.Bottom >= b.Bottom;
		}

		/// <summary>
		/// Turns each rectangle's Y and Height into a Range, so the result follows
		/// Range.IntersectsWith and the X extent is ignored.
		/// </summary>
		internal static bool IntersectsVertically (Rectangle a, Rectangle b)
		{
			FormattedTextEditInfo.Range r1 = new FormattedTextEditInfo.Range (a.Y, a.Height);
			FormattedTextEditInfo.Range r2 = new FormattedTextEditInfo.Range (b.Y, b.Height);

			return r1.IntersectsWith (r2);
		}
		
		/// <summary>
		/// The span is half-open: the top edge counts and the bottom edge does not. With Y 10 and
		/// Height 5, p.Y from 10 to 14 is inside and 15 is not.
		/// </summary>
		internal static bool IntersectsVertically (Rectangle a, Point p)
		{
            return (a.Y <= p.Y) && (p.Y < a.Bottom);
		}		

		/// <summary>
		/// Any exception from the Uri constructor, such as a relative or malformed string, is
		/// returned through error with a null result instead of being thrown.
		/// </summary>
		internal static Uri CreateURI (string url, out Exception error)
		{
			error = null;
			try
			{
				return new Uri (url);
			}
			catch (Exception e)
			{
				error = e;
				return null;
			}
		}

		/// <summary>
		/// Resolves url relative to uriBase. As in the other overloads, a failure becomes error
		/// plus a null result.
		/// </summary>
		internal static Uri CreateURI (out Exception error, Uri uriBase, string url)
		{
			error = null;
			try
			{
				return new Uri (uriBase, url);
			}
			catch (Exception e)
			{
				error = e;
				return null;
			}
		}

		/// <summary>
		/// When no base is given, url is first tried as an absolute URI. If that throws, the base
		/// becomes the current directory plus a separator, so "img.png" resolves inside the working
		/// directory. The trailing separator matters because relative Uri resolution replaces the
		/// base's last segment; without it the directory name itself would be replaced.
		/// </summary>
		internal static Uri CreateURI (string baseURL, string url, out Exception error)
		{
			error = null;
			try
			{
				if (null == baseURL || baseURL.Length == 0)
				{
					try
					{
						return new Uri (url);
					}
					catch
					{
						baseURL = Environment.CurrentDirectory + Path.DirectorySeparatorChar;
					}
				}
				Uri uriBase = new Uri (baseURL);
				// Errors from resolving url come back through this call's error argument, while a
				// failure to build uriBase is caught by the outer handler.
				return CreateURI (out error, uriBase, url);
			}
			catch (Exception e)
			{
				error = e;
				return null;
			}
		}

		/// <summary>
		/// Resolves imageURI against the owner's BaseURL and loads through the owner's ImageCache.
		/// A failed resolution returns null and leaves the Uri exception in error.
		/// </summary>
		internal static Image ImageFromURI (IFormattedLinkLabelOwner owner, string imageURI, out Exception error)
		{
			Uri uri = CreateURI (owner.BaseURL, imageURI, out error);
			if (null != uri)
				return ImageFromURI (uri, out error, owner.ImageCache);
			return null;
		}

		/// <summary>
		/// Reads 1024-byte chunks until Read returns 0 and then concatenates them, because the
		/// stream's length may not be known up front. A chunk shorter than 1024 is trimmed at
		/// whatever point it occurs, since Read can return fewer bytes before the end. For example,
		/// 2500 bytes arriving as 1024, 1024 and 452 give an array of 2500.
		/// </summary>
		private static byte[] ReadStream (Stream stream)
		{
			List<byte[]> li = new List<byte[]> ();

			int count = 0;
			byte[] buffer;
			Int32 cnt;
			do
			{
				buffer = new byte[1024];

				cnt = stream.Read (buffer, 0, 1024);
				if (cnt > 0)
				{
					if (cnt < 1024)
					{
						//	Shrink the array to fit the data
						byte[] tmp = new byte[cnt];
						Array.Copy (buffer, 0, tmp, 0, cnt);
						buffer = tmp;
					}
					count += cnt;
					li.Add (buffer);
				}
			} while (cnt > 0);

			byte[] arr = new byte[count];

			int off = 0;
			foreach (byte[] b in li)
			{
				Array.Copy (b, 0, arr, off, b.Length);
				off += b.Length;
			}

			return arr;
		}

		/// <summary>
		/// File URIs are opened directly from LocalPath, and all other schemes go through
		/// WebClient.OpenRead. Any failure is returned through error with a null image, and the
		/// source stream and client are released in every case. The bytes are copied into a
		/// MemoryStream before decoding because Image.FromStream needs its stream to stay open for
		/// the image's lifetime, and the source stream is closed here.
		/// </summary>
		internal static Image ImageFromURI (Uri imageURI, out Exception error)
		{
			error = null;
			Image image = null;
			WebClient proxy = null;
			Stream s = null;
			try
			{
				if (imageURI.IsFile)
				{
					s = new FileStream(imageURI.LocalPath, FileMode.Open, FileAccess.Read);
				}
				else
				{
					proxy = new WebClient();
					s = proxy.OpenRead(imageURI.ToString());
				}

				if (s != null)
				{
					byte[] arr = ReadStream (s);
					MemoryStream memStream = new MemoryStream (arr);
					image = Image.FromStream (memStream);
				}

			}
			catch (Exception e)
			{
				error = e;
			}
			finally
			{
				if (s != null)
					s.Close ();
				if (proxy != null)
					proxy.Dispose ();
			}
			return image;
		}

		/// <summary>
		/// Passing a null base makes a relative imageURI resolve against the current directory.
		/// </summary>
		internal static Image ImageFromURI (string imageURI, out Exception error, ImageCache imageCache)
		{
			Uri uri = CreateURI (null, imageURI, out error);
			if (null != uri)
				return ImageFromURI (uri, out error, imageCache);
			return null;
		}

		/// <summary>
		/// On a cache hit error stays null and no load happens. On a miss, the loaded result is
		/// handed to CacheImage even when the load failed and image is null. With no cache, every
		/// call loads again.
		/// </summary>
		internal static Image ImageFromURI (Uri imageURI, out Exception error, ImageCache imageCache)
		{
			error = null;
			Image image;
			if (imageCache == null || false == imageCache.GetCachedImage (imageURI, out image))
			{
				image = ImageFromURI (imageURI, out error);
				if (null != imageCache)
					imageCache.CacheImage (imageURI, image);
			}
			return image;
		}

		/// <summary>
		/// Starts from Rectangle.Empty, so an empty sequence returns Rectangle.Empty.
		/// </summary>
		internal static Rectangle UnionElemRects (IEnumerable<UIElement> elems)
		{
			Rectangle unioned = Rectangle.Empty;
			foreach (UIElement elem in elems)
				unioned = Rectangle.Union (unioned, elem.Rect);
			return unioned;
		}

		/// <summary>
		/// Null is treated as matching no type.
		/// </summary>
		internal static bool IsObjectOfType (object obj, Type type)
		{
			if (null == obj)
				return false;
			return IsObjectOfType (obj.GetType (), type);
		}

		/// <summary>
		/// IsAssignableFrom covers base classes and implemented interfaces, so a derived type
		/// matches its base type.
		/// </summary>
		internal static bool IsObjectOfType (Type objectType, Type typeToCheck)
		{
			return (objectType == typeToCheck) ? true : typeToCheck.IsAssignableFrom (objectType);
		}

		internal static NodeBase ParseToNode (string formattedText)
		{
			Exception error;
			return ParseToNode (formattedText, out error);
		}

		/// <summary>
		/// Returns null when parsing reports an error or no result. A root with zero or one child
		/// returns FirstChildNode, which is null when there are no children. Several children are
		/// re-parented under a new NodeSpan so the caller gets a single node. They are collected
		/// into a list first so that root.ChildNodes is not being enumerated while AddChildNode
		/// runs on those same nodes.
		/// </summary>
		internal static NodeBase ParseToNode (string formattedText, out Exception error)
		{
			error = null;
			ParsedFormattedTextValue parsedFormattedTextValue = ParsedFormattedTextValue.ParseFormattedText (formattedText, out error);
			if (error != null || null == parsedFormattedTextValue)
				return null;

			NodeBase root = parsedFormattedTextValue.RootNode;
			if (false == root.HasChildNodes || root.HasSingleChild)
				return root.FirstChildNode;

			List<NodeBase> li = new List<NodeBase> ();
			foreach (NodeBase child in root.ChildNodes)
			{
				li.Add (child);
			}
			NodeSpan span = new NodeSpan ();
			foreach (NodeBase child in li)
			{
				span.AddChildNode (child);
			}

			return span;
		}

		/// <summary>
		/// A sentinel with both coordinates at Int32.MinValue. A new Point is created on each read,
		/// so compare it by value.
		/// </summary>
		internal static Point NullPoint { get { return new Point (Int32.MinValue, Int32.MinValue); } }

		internal static void Initialize (int[] arr, int val)
		{
			for (int i = 0; i < arr.Length; i++)
				arr[i] = val;
		}

		/// <summary>
		/// Text is first split at Parser.NEW_LINE. Pieces equal to the new-line token become
		/// NodeBreakLine, and other pieces are processed recursively. The lower part runs only when
		/// text is null or the split yields no pieces. There, edge whitespace and runs of spaces
		/// are separated into NodeEditSpace nodes around NodeText nodes.
		/// </summary>
		internal static List<NodeBase> CreateNodesForTextList (string text, bool createOnlyIfMultiple)
		{
			if (null != text)
			{
				string[] arr = Parser.SplitString (text, Parser.NEW_LINE);
				if (null != arr && 0 != arr.Length)
				{
					List<NodeBase> items = new List<NodeBase> ();

					for (int i = 0; i < arr.Length; i++)
					{
						if (arr[i] == Parser.NEW_LINE)
						{
							items.Add (new NodeBreakLine ());
						}
						else
						{
							// Passing false means the recursive call cannot take the early null
							// return, so AddRange always receives a list.
							items.AddRange (CreateNodesForTextList (arr[i], false));
						}
					}
					return items;
				}
			}

			string beforeSpace, afterSpace;
			// Leading and trailing whitespace are moved into beforeSpace and afterSpace, and text
			// keeps the trimmed middle.
			text = Parser.TrimStringHelper (text, out beforeSpace, out afterSpace);
			string[] splits = text == null ? null : Parser.SplitAtMultipleConsecutiveSpaces (text);

			// A null result tells the caller that the text has no edge spaces and no space runs to
			// split out, so no separate nodes are needed.
			if (createOnlyIfMultiple && beforeSpace == null && afterSpace == null && splits == null)
				return null;

			List<NodeBase> li = new List<NodeBase> ();


			// add nodes for space any at the start
			if (null != beforeSpace && 0 < beforeSpace.Length)
				li.Add (new NodeEditSpace (beforeSpace.Length));

			//	create the text nodes
			if (null != splits && 0 != splits.Length)
			{
				for (int i = 0; i < splits.Length; i++)
				{
					string item = splits[i];
					// Whitespace pieces become NodeEditSpace with their length, and other pieces
					// become NodeText. For example, if the split yields "a", "   " and "b", the
					// result is NodeText, NodeEditSpace(3), NodeText.
					NodeBase node = Parser.IsWhiteSpace (item, 0) ? (NodeBase)new NodeEditSpace (item.Length) : new NodeText (item);
					li.Add (node);
				}
			}
			else if (null != text && 0 < text.Length)
			{
				// With no split pieces, the trimmed text becomes a single NodeText.
				li.Add (new NodeText (text));
			}

			// add nodes for space any at the end
			if (null != afterSpace && 0 < afterSpace.Length)
				li.Add (new NodeEditSpace (afterSpace.Length));

			// The list order is leading space, body, then trailing space. Empty text with
			// createOnlyIfMultiple false gives an empty list.
			return li;
		}

		internal static object GetSpellCheckerTarget (FormattedTextEditInfo editInfo)
		{
			return editInfo.Editor;
		}

		/// <summary>
		/// Scales brightness by (1 - shadeBy) to darken or (1 + shadeBy) to lighten, clamped to
		/// 0..1. For example, brightness 0.5 with shadeBy 0.2 darkened gives 0.4. When clamping
		/// leaves brightness unchanged, the call retries in the other direction with half the
		/// amount: white lightened by 0.2 instead darkens by 0.1, giving 0.9. For black, brightness
		/// stays 0 both ways, so halving repeats until shadeBy underflows to zero and baseColor is
		/// returned.
		/// </summary>
		internal static Color GetShadeHelper (Color baseColor, float shadeBy, bool darken)
		{
			float existingBrightness = baseColor.GetBrightness ();
			float newBrightness = Math.Max (0, Math.Min (1, existingBrightness + (darken ? -1 : 1) * existingBrightness * shadeBy));
			if (newBrightness == existingBrightness)
			{
				if (0 == shadeBy)
					return baseColor;
				return GetShadeHelper (baseColor, shadeBy / 2, !darken);
			}
			// Only brightness changes; hue and saturation are carried over from baseColor.
			return Infragistics.Shared.XPItemColor.ColorFromHLS (baseColor.GetHue (), newBrightness, baseColor.GetSaturation ());
		}


		/// <summary>
		/// Filtering is lazy. criteria runs during each enumeration, not here, so changes to items
		/// or criteria affect later enumerations.
		/// </summary>
		internal static IEnumerable<T> FilterIn<T> (IEnumerable<T> items, IMeetsCriteria<T> criteria)
		{
			return new MeetsCriteriaEnumerable<T> (items, criteria);
		}

		/// <summary>
		/// Keeps exactly the items that FilterIn would drop, by negating criteria.
		/// </summary>
		internal static IEnumerable<T> FilterOut<T> (IEnumerable<T> items, IMeetsCriteria<T> criteria)
		{
			return new MeetsCriteriaEnumerable<T> (items, new MeetsCriteriaComplement<T> (criteria));
		}

		internal class MeetsCriteriaComplement<T> : IMeetsCriteria<T>
		{
			IMeetsCriteria<T> i;
			internal MeetsCriteriaComplement (IMeetsCriteria<T> i)
			{
				this.i = i;
			}

			#region IMeetsCriteria Members
			public bool MeetsCriteria (T item)
			{
				return ! i.MeetsCriteria (item);
			}
			#endregion
		}

		/// <summary>
		/// With OR, evaluation stops at the first match; with AND, it stops at the first failure.
		/// An empty array gives false for OR and true for AND, following the final return. For
		/// example, with OR and results false then true, the second criterion decides and any later
		/// ones are not evaluated.
		/// </summary>
		internal class MeetsCriteriaChain<T> : IMeetsCriteria<T>
		{
			IMeetsCriteria<T>[] arr;
			bool combineUsingOr;

			internal MeetsCriteriaChain (IMeetsCriteria<T> x, IMeetsCriteria<T> y, bool combineUsingOr)
				: this (new IMeetsCriteria<T>[] { x, y }, combineUsingOr)
			{
			}

			internal MeetsCriteriaChain (IMeetsCriteria<T>[] arr, bool combineUsingOr)
			{
				this.arr = arr;
				this.combineUsingOr = combineUsingOr;
			}

			#region IMeetsCriteria Members

			public bool MeetsCriteria (T item)
			{
				for (int i = 0; i < arr.Length; i++)
				{
					bool met = arr[i].MeetsCriteria (item);
					if (combineUsingOr)
					{
						if (met)
							return true;
					}
					else
					{
						if (false == met)
							return false;
					}
				}
				return ! combineUsingOr;
			}
			#endregion
		}

		/// <summary>
		/// Because T is constrained to class, != here is reference identity, so an equal but
		/// distinct object still passes.
		/// </summary>
		internal class MeetsCriteriaExcludeSingleItem<T> : IMeetsCriteria<T> where T : class
		{
			T item;
			internal MeetsCriteriaExcludeSingleItem (T item)
			{
				this.item = item;
			}
			#region IMeetsCriteria Members
			public bool MeetsCriteria (T o)
			{
				return item != o;
			}
			#endregion
		}

		/// <summary>
		/// Forwards to the wrapped enumerator and hides items that fail meetsCriteriaCallback.
		/// Current is the last item that passed, and Dispose is passed through to the wrapped
		/// enumerator.
		/// </summary>
		internal class MeetsCriteriaEnumerator<T> : IEnumerator<T>
		{
			IEnumerator<T> enumerator;
			IMeetsCriteria<T> meetsCriteriaCallback;
			T currentItem;

			internal MeetsCriteriaEnumerator (IEnumerator<T> enumerator, IMeetsCriteria<T> meetsCriteriaCallback)
			{
				this.enumerator = enumerator;
				this.meetsCriteriaCallback = meetsCriteriaCallback;
			}

			#region IEnumerator Members
			public void Reset ()
			{
				enumerator.Reset ();
				currentItem = default(T);
			}

			/// <summary>
			/// Advances the wrapped enumerator past every failing item. The result is false only
			/// when the source is exhausted.
			/// </summary>
			public bool MoveNext ()
			{
				while (enumerator.MoveNext ())
				{
					currentItem = enumerator.Current;
					if (meetsCriteriaCallback.MeetsCriteria (currentItem))
						return true;
				}
				return false;
			}
			#endregion

			#region IEnumerator<T> Members
			T IEnumerator<T>.Current
			{
				get { return currentItem; }
			}
			#endregion

			#region IDisposable Members
			void IDisposable.Dispose()
			{
				enumerator.Dispose();
			}
			#endregion

			#region IEnumerator Members
			object System.Collections.IEnumerator.Current
			{
				get { return (this as IEnumerator<T>).Current; }
			}
			#endregion
		
		}

		/// <summary>
		/// Each GetEnumerator call wraps a fresh enumerator of e, so every enumeration reads the
		/// source again.
		/// </summary>
		internal class MeetsCriteriaEnumerable<T> : IEnumerable<T>
		{
			IEnumerable<T> e;
			IMeetsCriteria<T> i;

			internal MeetsCriteriaEnumerable (IEnumerable<T> e, IMeetsCriteria<T> i)
			{
				this.e = e;
				this.i = i;
			}

			/// <summary>
			/// Combines several criteria into one MeetsCriteriaChain using AND or OR.
			/// </summary>
			internal MeetsCriteriaEnumerable (IEnumerable<T> e, IMeetsCriteria<T>[] criteria, bool combineUsingOr)
				: this (e, new MeetsCriteriaChain<T> (criteria, combineUsingOr))
			{
			}

			#region IEnumerable Members
			IEnumerator<T> IEnumerable<T>.GetEnumerator()
			{
				return new MeetsCriteriaEnumerator<T> (e.GetEnumerator (), i);
			}
			#endregion

			#region IEnumerable Members
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return (this as IEnumerable<T>).GetEnumerator ();
			}
			#endregion

		}

		/// <summary>
		/// Uses IsObjectOfType, so subclasses and implementing types match and a null item never
		/// does.
		/// </summary>
		internal class MeetsCriteria_Type<T> : IMeetsCriteria<T>
		{
			Type type;
			internal MeetsCriteria_Type (Type type)
			{
				this.type = type;
			}
			#region IMeetsCriteria Members
			public bool MeetsCriteria (T item)
			{
				return FormattedTextUtils.IsObjectOfType (item, type);
			}
			#endregion
		}

		/// <summary>
		/// Enumerates elem and then all its descendants in depth-first pre-order. For A with
		/// children B (which has C) and D, the order is A, B, C, D.
		/// </summary>
		internal class TrivialDescendantEnumerable : IEnumerable<UIElement>
		{
			UIElement elem;
			internal TrivialDescendantEnumerable (UIElement elem)
			{
				this.elem = elem;
			}

			#region IEnumerable Members
			IEnumerator<UIElement> IEnumerable<UIElement>.GetEnumerator ()
			{
				return new TrivialDescendantEnumerator (elem);
			}
			#endregion

			#region IEnumerable Members
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
			{
				return (this as IEnumerable<UIElement>).GetEnumerator ();
			}
			#endregion

			class TrivialDescendantEnumerator : IEnumerator<UIElement>
			{
				UIElement elem;
				/// <summary>
				/// -1 means MoveNext has not run yet, so the first call yields elem itself;
				/// afterwards index is the next child to visit.
				/// </summary>
				int index;
				UIElementsCollection childElems;
				/// <summary>
				/// Non-null while a child's own subtree is being yielded; it is drained before the
				/// next child is taken.
				/// </summary>
				IEnumerator<UIElement> childEnumerator;
				UIElement current;
				internal TrivialDescendantEnumerator (UIElement elem)
				{
					this.elem = elem;
					Reset ();
				}

				#region IEnumerator Members
				public void Reset ()
				{
					index = -1;
					childElems = null;
					childEnumerator = null;
					current = null;
				}

				public bool MoveNext ()
				{
					current = null;

					if (null != childEnumerator)
					{
						if (childEnumerator.MoveNext ())
						{
							current = childEnumerator.Current;
							return true;
						}
						else
							childEnumerator = null;
					}

					if (0 <= index)
					{
						//	not the first time through
						if (null != childElems && index < childElems.Count)
						{
							// A child with children is handed to a nested enumerator, which yields
							// the child itself first and then its subtree. A leaf child is yielded
							// directly.
							UIElement childElem = childElems[index++];
							if (childElem.HasChildElements)
							{
								childEnumerator = new TrivialDescendantEnumerator (childElem);
								// The recursive call starts the new nested enumerator, whose first
								// item is childElem.
								return MoveNext ();
							}
							else
								current = childElem;
						}
					}
					else
					{
						//	first time through
						index = 0;
						// ChildElements is read only when HasChildElements is true.
						childElems = elem.HasChildElements ? elem.ChildElements : null;

						// the element itself comes first
						current = elem;
					}
					// Once the children are used up, current stays null, so enumeration ends.
					return null != current;
				}
				#endregion

				#region IEnumerator<UIElement> Members
				UIElement IEnumerator<UIElement>.Current
				{
					get { return current; }
				}
				#endregion

				#region IDisposable Members
				void IDisposable.Dispose ()
				{
				}
				#endregion

				#region IEnumerator Members
				object System.Collections.IEnumerator.Current
				{
					get { return (this as IEnumerator<UIElement>).Current; }
				}
				#endregion
			}
		}

		/// <summary>
		/// Lazily yields the UIElements cached for node's line items, skipping null entries, and
		/// then those of each child node recursively, in pre-order. Count is read at each step, so
		/// the cache is read live rather than as a snapshot.
		/// </summary>
		internal class CachedElementIterator : IEnumerable<UIElement>
		{
			NodeBase node;
			internal CachedElementIterator (NodeBase node)
			{
				this.node = node;
			}

			#region IEnumerable Members
			IEnumerator<UIElement> IEnumerable<UIElement>.GetEnumerator()
			{
				for (int i = 0; i < node.CachedLineItems.Count; i++)
				{
					LineItem li = node.CachedLineItems[i];
					if (null != li)
					{
						UIElement elem = li.Elem;

						if (null != elem)
							yield return elem;
					}
				}
		
				foreach (NodeBase child in node.ChildNodes)
				{
					CachedElementIterator ceiChild = new CachedElementIterator (child);

					foreach (UIElement elem in ceiChild)
						yield return elem;
				}
				yield break;
			}
			#endregion

			#region IEnumerable Members
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return (this as IEnumerable<UIElement>).GetEnumerator ();
			}
			#endregion
		}

		/// <summary>
		/// Each instance serves one MinimizeParseTree run, and its treeChanged flag records whether
		/// any node was removed. The private constructor keeps creation inside MinimizeParseTree.
		/// </summary>
		internal class ParseTreeMinimizer
		{
			bool treeChanged;
			private ParseTreeMinimizer ()
			{
			}

			/// <summary>
			/// Every removal goes through here, so the returned flag reflects it.
			/// </summary>
			private void RemoveNode (NodeBase n)
			{
				n.RemoveSelf ();
				treeChanged = true;
			}

			/// <summary>
			/// Consolidates tree for minimal number of nodes required to accurately represent tree
			/// </summary>
			/// <param name="n">Root node of tree to minimize</param>
			internal static bool MinimizeParseTree (NodeBase n)
			{
				ParseTreeMinimizer ptm = new ParseTreeMinimizer ();
				ptm.MinimizeChildren (n);

				return ptm.treeChanged;
			}

			/// <summary>
			/// A child's minimization may remove the child itself or its following siblings, so the
			/// next node is looked up after that work instead of being saved beforehand. After a
			/// removal, next is re-read from prev, or from FirstChildNode when there is no prev,
			/// and prev advances only past a surviving child. For example, with children X, Y and Z
			/// where Y is removed, next becomes X.NextSiblingNode, which is Z.
			/// </summary>
			private void MinimizeChildren (NodeBase n)
			{
				NodeBase prev = null;
				for (NodeBase child = n.FirstChildNode, next; null != child; child = next)
				{
					// this iteration may require removal
					bool removeNode = Minimize (child);
					if (removeNode)
						next = null == prev ? n.FirstChildNode : prev.NextSiblingNode;
					else
					{
						next = child.NextSiblingNode;
						prev = child;
					}
				}
			}

			/// <summary>
			/// Minimizes bottom-up: children first, then n through the phases in this fixed order,
			/// with RemoveNOOPNodes running again last because merges can leave empty nodes. Once a
			/// phase flags n for removal, the remaining phases are skipped. If something changed
			/// but n survives, its children are minimized again because merges can move in new
			/// children or change styles.
			/// </summary>
			private bool Minimize (NodeBase n)
			{
				// perform minimality action on all nodes in subtree
				MinimizeChildren (n);

				// see this.Minimize (n, phase, ref removeNode)
				bool removeNode = false;
				// This local shadows the instance field, which only RemoveNode sets.
				bool treeChanged = false;

				if (false == removeNode && MinimizeLoop (n, Phase.RemoveNOOPNodes, ref removeNode))
					treeChanged = true;

				if (false == removeNode && MinimizeLoop (n, Phase.MergeSiblingFormattingNodes, ref removeNode))
					treeChanged = true;

				if (false == removeNode && MinimizeLoop (n, Phase.MergeFormattingNodesWithChild, ref removeNode))
					treeChanged = true;

				if (false == removeNode && MinimizeLoop (n, Phase.MergeSiblingTextNodes, ref removeNode))
					treeChanged = true;

				if (false == removeNode && MinimizeLoop (n, Phase.RemoveNOOPNodes, ref removeNode))
					treeChanged = true;

				// flag the node for removal - preempt the remaining phases
				if (removeNode)
					RemoveNode (n);
				else if (treeChanged)
					MinimizeChildren (n);
				
				// A true result tells MinimizeChildren that n is gone, so it re-reads the next
				// sibling.
				return removeNode;
			}

			/// <summary>
			/// Repeats one phase until it makes no further change, so chains collapse fully. For
			/// example, text siblings A, B and C become AB and C, then ABC, and a third pass
			/// changes nothing. Removal of n ends the loop early.
			/// </summary>
			bool MinimizeLoop (NodeBase n, Phase phase, ref bool removeNode)
			{
				bool treeChanged = false;
				while (Minimize (n, phase, ref removeNode))
				{
					treeChanged = true;
					if (removeNode)
						break;	// preempt our operation
				}
				return treeChanged;
			}
			/// <summary>
			/// The declared order has no effect; the run order is fixed in Minimize.
			/// </summary>
			private enum Phase : int 
			{ 
				MergeFormattingNodesWithChild
				, MergeSiblingFormattingNodes
				, MergeSiblingTextNodes
				, RemoveNOOPNodes 
			}

			/// <summary>
			/// A NodeSpan keeps its own Style object, while other formatting nodes are converted to
			/// a span-equivalent style.
			/// </summary>
			private static StyleInfo GetSpanEquivalentHelper (NodeBase n)
			{
				// we want the span equivalent only if we're not a node span, if we're a nodespan, just get the 
				// regular style so we don't clear out the span registration.
				return n is NodeSpan ? n.Style : n.GetSpanEquivalent ();
			}
			
			/// <summary>
			/// Returns true only when this phase changed nodes other than n. Flagging n itself for
			/// removal is reported through removeNode instead.
			/// </summary>
			bool Minimize (NodeBase n, Phase phase, ref bool removeNode)
			{
				bool treeChanged = false;

				// initialize useful variables
				NodeBase parent = n.Parent, nextSibling = n.NextSiblingNode;
				switch (phase)
				{
					#region MergeFormattingNodesWithChild

					case Phase.MergeFormattingNodesWithChild:
						// Applies only to a formatting node whose single child is also formatting,
						// such as a bold tag around another bold tag or a span.
						if (n.IsFormattingNode && n.HasSingleChild && n.FirstChildNode.IsFormattingNode)
						{
							NodeBase child = n.FirstChildNode;

							// <b><b>Hello</b></b>
							// or <b><span>Hello</span></b>
							if (child is NodeSpan)
							{
								// The parent's formatting is merged into the child span's style,
								// and n is then flagged for removal, leaving the child span
								// carrying both styles.
								StyleInfo styleInfo = GetSpanEquivalentHelper (n);
								// make our child contain the format of our parent formatting nodes
								if (null != styleInfo)
								{
									StyleInfo.MergeStyles (child.Style, styleInfo);
									removeNode = true;
								}
							}
							// <span><b>Hello</b></span>
							else
								if (n is NodeSpan)
								// span becomes formatting node with style of span
								// span can take overy parent registrations
								// child formatting node is deleted
								{
									// The child's span-equivalent style is merged with the span's
									// style and becomes the span's style, and the now redundant
									// child is removed.
									StyleInfo styleInfo = GetSpanEquivalentHelper (child);
									if (null != styleInfo)
									{
										StyleInfo.MergeStyles (styleInfo, n.Style);
										n.Style = styleInfo;
										RemoveNode (child);
										treeChanged = true;
									}
								}
						}
						break;

					#endregion
					#region MergeSiblingFormattingNodes

					case Phase.MergeSiblingFormattingNodes:
						// Two sibling nodes have equivalent formatting nodes
						if (null != nextSibling && n.IsFormattingNode && nextSibling.IsFormattingNode)
						{
							// Adjacent formatting nodes merge only when both have styles and those
							// styles are equal. The children are moved with NodeBase.MoveChildren
							// before nextSibling is removed, so the content survives.
							bool merge = false;
							StyleInfo nStyle = GetSpanEquivalentHelper (n);
							// The sibling's style is computed only when n has one.
							StyleInfo nextSibStyle = null == nStyle ? null : GetSpanEquivalentHelper (nextSibling);
							if (null != nStyle && null != nextSibStyle)
								merge = StyleInfo.Equals (nStyle, nextSibStyle);
							if (merge)
							{
								NodeBase.MoveChildren (n, nextSibling);
								RemoveNode (nextSibling);
								treeChanged = true;
						}
						}

						break;

					#endregion
					#region MergeSiblingTextNodes

					case Phase.MergeSiblingTextNodes:
						// consolidate contiguous text
						if (n is NodeText && nextSibling is NodeText)
						{
							// Exact type checks are needed because NodeNBSP and NodeEditSpace also
							// pass the "is NodeText" test, and each pairing is merged differently.
							Type ourType = n.GetType (), nextSibType = nextSibling.GetType ();

							if (typeof (NodeText) == ourType && typeof (NodeText) == nextSibType)
							{
								NodeText text = n as NodeText, textSib = nextSibling as NodeText;

								text.Text = Parser.Join (text.Text, textSib.Text);
								RemoveNode (nextSibling);
								treeChanged = true;
							}
							else if (typeof (NodeNBSP) == ourType && typeof (NodeNBSP) == nextSibType)
							{
								((NodeNBSP)n).SpaceCount += ((NodeNBSP)nextSibling).SpaceCount;
								((NodeNBSP)nextSibling).SpaceCount = 0;

								RemoveNode (nextSibling);
								treeChanged = true;
							}
							else if (typeof (NodeEditSpace) == ourType && typeof (NodeEditSpace) == nextSibType)
							{
								((NodeEditSpace)n).SpaceCount += ((NodeEditSpace)nextSibling).SpaceCount;
								((NodeEditSpace)nextSibling).SpaceCount = 0;

								RemoveNode (nextSibling);
								treeChanged = true;
							}
							else if (typeof (NodeText) == ourType && typeof (NodeEditSpace) == nextSibling.GetType ())
							{
								// if the spaces consists only of one space, then consume leading space, and 
								// reduce space count to zero
								NodeEditSpace nsSib = nextSibling as NodeEditSpace;
								// The following node skips formatting wrappers and stops at a
								// block, so a space is only absorbed when real text follows in the
								// same block.
								NodeText ntAfter = GetSuccessor (nextSibling) as NodeText;

								NodeText nt = n as NodeText;
								// Absorbs a single space into the preceding text only when neither
								// side already supplies a space and text follows. For example,
								// "Hello", one space, "World" becomes "Hello" plus the space
								// node's text, then "World".
								if (1 == nsSib.SpaceCount && false == Parser.EndsWithSpace (nt.Text) && null != ntAfter && false == string.IsNullOrEmpty (ntAfter.Text) && false== Parser.BeginsWithSpace (ntAfter.Text))
								{
									nt.Text = nt.Text + nsSib.Text;
									RemoveNode (nsSib);
									treeChanged = true;
								}
							}
							else if (typeof (NodeEditSpace) == ourType && typeof (NodeText) == nextSibling.GetType ())
							{
								// Mirror case: a space of at most one character is prepended to
								// the following text, and n is flagged for removal, but only when
								// text precedes it in the same block without ending in a space and
								// the following text is non-empty and does not start with a space.
								NodeEditSpace ns = n as NodeEditSpace;
								NodeText ntSib = nextSibling as NodeText;

								// if the spaces consists only of one space, then consume leading space, and 
								// reduce space count to zero
								// remove space if it only containes one space, and the text after it doesn't 
								// begin with a space
								if (ns.SpaceCount <= 1 && false == string.IsNullOrEmpty (ntSib.Text) && false == Parser.BeginsWithSpace (ntSib.Text))
								{
									NodeText ntBefore = GetPredecessor (ns) as NodeText;
									// make the next siblings beginning with our text if they are not empty
									// and the node before does not end with a space
									bool useDefaultNOBR = null != ntBefore && false == Parser.EndsWithSpace (ntBefore.Text);
									if (useDefaultNOBR)
									{
										ntSib.Text = ns.Text + ntSib.Text;
										removeNode = true;
									}
								}
							}
						}
						break;

					#endregion
					#region RemoveNOOPNodes

					case Phase.RemoveNOOPNodes:
						// Removes nodes that have no effect, such as empty formatting nodes,
						// style-less spans and empty text.
						if (IsNodeNOOP(n))
							removeNode = true;

						// check if this is a redundant formatting node
						if (false == removeNode && n.IsFormattingNode)
						{
							// post-dominated formatting node - get rid of it
							if (parent != null && parent.IsFormattingNode)
							{
								// A formatting node whose style is a subset of its formatting
								// parent's style adds nothing and is dropped.
								StyleInfo nsi = GetSpanEquivalentHelper (n), parentStyleInfo = null == nsi ? null : GetSpanEquivalentHelper (parent);

								if (null != nsi && null != parentStyleInfo && nsi.IsSubsetOf (parentStyleInfo))
									removeNode = true;
							}

							// we appear after text with the same formatting - redundant again
							if (false == removeNode && null != parent)
							{
								StyleInfo styleInfo = GetSpanEquivalentHelper (n);
								if (null != styleInfo)
								{
									// Also dropped when the parent's effective style from
									// ResolveStyle already includes n's style.
									StyleInfo resolvedStyle = StyleInfo.ResolveStyle (parent);
									if (null != resolvedStyle && styleInfo.IsSubsetOf (resolvedStyle))
										removeNode = true;
								}
							}

						}
						break;

					#endregion
				}

				return treeChanged;
			}

			/// NOTE: serves optimization of caller algorithms, instead of passing around criteria to these algorithms
			private static NodeBase GetSuccessor (NodeBase n)
			{
				NodeBase successor = null;
				GetSuccessor (n, ref successor, false);
				return successor;
			}

			/// <summary>
			/// With trivial true, n itself is a candidate; with false, the search starts at n's
			/// first child. A true result ends the search, and hitting a block ends it with
			/// successor still null.
			/// </summary>
			private static bool GetSuccessor (NodeBase n, ref NodeBase successor, bool trivial)
			{
				if (null != n)
				{
					if (GetTrivialDescendantSuccessor (trivial ? n : n.FirstChildNode, ref successor))
						return true;
					if (GetSiblingSuccessor (n, ref successor))
						return true;
					if (GetSiblingSuccessor (n.Parent, ref successor))
						return true;
				}
				return false;
			}

			/// <summary>
			/// The block check comes before each step, so a block ends the search with no
			/// successor. Stepping past the last sibling reaches null, for which GetSuccessor
			/// returns false, so the loop stops.
			/// </summary>
			internal static bool GetSiblingSuccessor (NodeBase n, ref NodeBase successor)
			{
				while (n != null)
				{
					if (n is NodeBlock)
						return true;		// a block has been encountered before a potential successor, return null
					n = n.NextSiblingNode;
					if (GetSuccessor (n, ref successor, true))
						return true;
				}
				return false;
			}

			/// <summary>
			/// A block stops the search without a result, a non-formatting node is the successor,
			/// and a formatting node is searched inside.
			/// </summary>
			internal static bool GetTrivialDescendantSuccessor (NodeBase n, ref NodeBase successor)
			{
				if (null == n)
					return false;
				if (n is NodeBlock)
					return true;
				if (false == n.IsFormattingNode)
				{
					successor = n;
					return true;
				}
				if (GetSuccessor (n.FirstChildNode, ref successor, true))
					return true;
				return false;
			}

			/// NOTE: serves optimization of caller algorithms, instead of passing around criteria to these algorithms
			private static NodeBase GetPredecessor (NodeBase n)
			{
				NodeBase p;
				for (p = null == n ? null : n.GetPredecessor (); null != p && p.IsFormattingNode; p = p.GetPredecessor ())
				{
				}
				if (null == p || p is NodeBlock || n.BlockNode != p.BlockNode)
					return null;
				return p;
			}

			/// <summary>
			/// tests whether a node can be completely eliminated from the parse tree without any side effects
			/// </summary>
			internal static bool IsNodeNOOP (NodeBase n)
			{
				// A formatting node with nothing to format has no effect.
				if (false == n.HasChildNodes && n.IsFormattingNode)
					return true;

				if (n is NodeSpan)
				{
					//  if the item is a span, but it doesn't have any attributes or style attributes, then it can be removed.
					if (false == n.HasStyle || false == n.Style.ShouldSerialize ())
						return true;
				}

				if (n is NodeText && Parser.IsNullOrEmpty (((NodeText)n).Text))
					return true;

				return false;
			}
		}
	}
}
