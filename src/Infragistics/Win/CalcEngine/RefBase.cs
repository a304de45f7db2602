/*
 * Base class for calc-engine references that turns reference text into concrete references by
 * walking parsed tuples through a tree of elements. Subclasses supply the navigation (BaseParent,
 * the FindItem variants, FindAll, FindSummaryItem, ElementName), and the base derives names and a
 * lazily cached RefParser from them. CreateReference and ResolveReference parse or merge text,
 * start from the root when the parse is fully qualified or rooted, walk the tuples in RefLoop,
 * then wrap anchored results in RefUnAnchored before attaching the parser. Failures are returned
 * as UltraCalcReferenceError values rather than thrown, and equality and hashing both go through
 * NormalizedAbsoluteName.
 */
using System;
using System.Collections;
using System.Text;
using Infragistics.Shared;

namespace Infragistics.Win.CalcEngine
{
	public abstract class RefBase: IUltraCalcReference
	{
		/// <summary>
		/// Holds the RecalcDeferred and RecalcVisible flags; it is created in the constructor, so
		/// those properties never see a null holder.
		/// </summary>
		private UltraCalcFormulaStates formulaStates;
		/// <summary>
		/// Cached parse of this reference, filled on first read of ParsedReference or replaced
		/// through its setter.
		/// </summary>
		private RefParser rp;

		public RefBase()
		{
			this.formulaStates = new UltraCalcFormulaStates();
		}

		#region abstract methods / properties

		public abstract RefBase BaseParent { get; }
		public abstract IUltraCalcReference FindItem(string name);
		public abstract IUltraCalcReference FindAll(string name);
		public abstract IUltraCalcReference FindSummaryItem(string name);
		public abstract IUltraCalcReference FindItem(string name, string index);
		public abstract IUltraCalcReference FindItem(string name, int index, bool isRelative);
		public abstract string ElementName { get; }


		#endregion // abstract methods / properties

		#region IUltraCalcReference implementation

		public virtual object Context
		{
			get
			{
				return null;
			}
		}

		public virtual bool IsAnchored
		{
			get
			{
				return true;
			}
		}



		public virtual bool IsRange
		{
			get
			{
				return false;
			}
		}

		public virtual RefBase WrappedReference
		{
			get
			{
				return this;
			}
		}


		/// <summary>
		/// Builds the parse once through CreateParsedReference, which by default parses
		/// AbsoluteName, and reuses it afterwards; a value assigned through the setter replaces the
		/// cache and is not rebuilt from the name.
		/// </summary>
		public virtual RefParser ParsedReference
		{
			get
			{
				if (rp == null)
					rp = CreateParsedReference();
				return rp;
			}
			set
			{
				rp = value;
			}
		}

		/// <summary>
		/// An anchored reference cannot take a relative parse, so the setter always throws.
		/// CreateReference and ResolveReference wrap anchored results in RefUnAnchored before
		/// assigning this.
		/// </summary>
		public virtual RefParser RelativeReference
		{
			get
			{
				return ParsedReference;
			}
			set
			{
				throw new UltraCalcException(SR.GetString("Error_AnchoredReference", GetType() + " " + ElementName));
			}
		}

		/// <summary>
		/// Climbs through BaseParent one level per call; the recursion ends only at a subclass that
		/// overrides FindRoot.
		/// </summary>
		protected virtual RefBase FindRoot()
		{
			return BaseParent.FindRoot();
		}

		public virtual RefBase FindParent()
		{
			return BaseParent;
		}

		public virtual IUltraCalcReferenceCollection ScopedReferences(RefParser scopeRP)
		{
			throw new UltraCalcException(SR.GetString("Error_ReferenceNotEumerable", GetType() + " " + ElementName));
		}

		protected virtual IUltraCalcReference BuildReference(RefParser buildRP, bool forceDataRef)
		{
			IEnumerator enumer = buildRP.GetEnumerator();
			return RefLoop(this, enumer, forceDataRef);
		}


		/// <summary>
		/// Each tuple is applied to the result of the previous one, starting from start. For
		/// example, a Parent tuple followed by an Identifier tuple with Index scope 2 calls
		/// FindParent and then FindItem(name, 2, false) on that parent. The first error result ends
		/// the walk and is returned as is.
		/// </summary>
		protected IUltraCalcReference RefLoop(RefBase start, IEnumerator tupleEnum, bool forceDataRef)
		{
			RefTuple tuple = null;

			IUltraCalcReference result = start;

			while (tupleEnum.MoveNext())
			{
				RefBase rstart = result as RefBase;
				tuple = (RefTuple)tupleEnum.Current;

				switch (tuple.Type)
				{
					case RefTuple.RefType.Parent:
						// A parent step accepts only Any scope; any other scope is reported as an
						// error.
						if (tuple.Scope != RefTuple.RefScope.Any)
							return new UltraCalcReferenceError(null, SR.GetString("Error_UnexpectedScope", GetType() + " " + ElementName, tuple.Scope));
						result = rstart.FindParent();
						break;
					case RefTuple.RefType.ExplicitThis:
						return new UltraCalcReferenceError(null, SR.GetString("Error_ExplicitThis", GetType() + " " + ElementName));
					case RefTuple.RefType.Identifier:
						switch (tuple.Scope)
						{
							case RefTuple.RefScope.Any:
								result = rstart.FindItem(tuple.Name);
								break;
							case RefTuple.RefScope.Index:
								result = rstart.FindItem(tuple.Name, tuple.ScopeIndex, false);
								break;
							case RefTuple.RefScope.RelativeIndex:
								result = rstart.FindItem(tuple.Name, tuple.ScopeIndex, true);
								break;
							case RefTuple.RefScope.Identifier:
								result = rstart.FindItem(tuple.Name, tuple.ScopeID);
								break;
							case RefTuple.RefScope.SummaryValue:
								result = rstart.FindSummaryItem(tuple.Name);
								break;
							case RefTuple.RefScope.All:
								// A scope of All is accepted only on the last tuple, since FindAll
								// yields a set that later tuples could not walk from.
								if (tuple.Last)
									result = rstart.FindAll(tuple.Name);
								else
									return new UltraCalcReferenceError(null, SR.GetString("Error_ScopeAllNotLast", GetType() + " " + ElementName, tuple.Name));
								break;
							default:
								return new UltraCalcReferenceError(null, SR.GetString("Error_UnknownScope", GetType() + " " + ElementName, tuple.Scope));
						}
						break;
					default:
						return new UltraCalcReferenceError(null, SR.GetString("Error_UnknownRefType", GetType() + " " + ElementName, tuple.Type));
				}

				// When data references are forced and the lookup returned something else, the same
				// name is looked up again from the same start with absolute index 0.
				if (forceDataRef && result.IsDataReference == false && result is UltraCalcReferenceError == false)
					result = rstart.FindItem(tuple.Name, 0, false);

				if (result is UltraCalcReferenceError)
					return result;
			}
			return result;
		}



		public virtual string AbsoluteName
		{
			get
			{
				// Built recursively from the parent chain: a parent named "P" and an element named
				// "E" give "P/E".
				return BaseParent.AbsoluteName + "/" + ElementName;
			}
		}

		public virtual string NormalizedAbsoluteName
		{
			get
			{
				// The string form of the parse, used by Equals and GetHashCode.
				return this.ParsedReference.ToString();
			}
		}


		/// <summary>
		/// By default a reference has no value: reading yields a Value error and writing throws.
		/// </summary>
		public virtual UltraCalcValue Value
		{
			get
			{
				return new UltraCalcValue(new UltraCalcErrorValue(UltraCalcErrorCode.Value));
			}
			set
			{
				throw new UltraCalcException(SR.GetString("Error_ReadOnlyReference", GetType() + " " + ElementName));
			}
		}

		public virtual IUltraCalcFormula Formula
		{
			get
			{
				return null;
			}
		}


		public virtual bool RecalcDeferred
		{
			get
			{
				return this.formulaStates.RecalcDeferred;
			}
			set
			{
				this.formulaStates.RecalcDeferred = value;
			}
		}


		public virtual bool RecalcVisible
		{
			get
			{
				return this.formulaStates.RecalcVisible;
			}
			set
			{
				this.formulaStates.RecalcVisible = value;
			}
		}

		public virtual bool HasRelativeIndex
		{
			get
			{
				return false;
			}
		}

		public virtual bool HasAbsoluteIndex
		{
			get
			{
				return false;
			}
		}

		public virtual bool HasScopeAll
		{
			get
			{
				return false;
			}
		}


		public virtual void MarkRelativeIndices(IUltraCalcReference inReference)
		{
			if (inReference is RefBase == false)
				return;
			// Passes false for the last argument; RefRange passes true.
			this.ParsedReference.MarkRelativeIndices(((RefBase)inReference).ParsedReference, false);
		}

		/// <summary>
		/// The whole build runs inside try, so a malformed string, including one that parses to
		/// zero tuples, comes back as an UltraCalcReferenceError carrying the input text.
		/// </summary>
		public virtual IUltraCalcReference CreateReference(string inReference)
		{
			RefParser rp;
			RefBase root;

			try
			{
				rp = new RefParser(inReference);
				if (rp.TupleCount == 0)
					throw new UltraCalcException(SR.GetString("Error_RefMalformed", GetType() + " " + ElementName, inReference));

                // Fully qualified or rooted text is handed to the root so the walk starts there;
                // the root != this check keeps the root from delegating to itself.
                if (rp.IsFullyQualified || rp.IsRoot)
				{
					root = FindRoot();
					if (root != this)
						return root.CreateReference(inReference);
				}

				IUltraCalcReference result = BuildReference(rp, false);

				// The error is rebuilt with the caller's text so its message names what was
				// actually asked for.
				if (result is UltraCalcReferenceError)
					return new UltraCalcReferenceError(inReference, ((UltraCalcReferenceError)result).Message);
				if (result == null)
					return new UltraCalcReferenceError(inReference);

				RefBase r = result as RefBase;
				if (r.IsAnchored)
					r = new RefUnAnchored(r);
				// Attaches the parse of the requested text, so the returned reference remembers
				// how it was named.
				r.RelativeReference = rp;
				return r;
			}
			catch (Exception ex)
			{
				return new UltraCalcReferenceError(inReference, ex.Message);
			}
		}

		/// <summary>
		/// The from end is resolved first. If it is not a RefBase, the whole range is passed to it
		/// as an external reference. The to end must then be a RefBase. Exceptions, including any
		/// from the RefRange constructor, become an error named "from:to".
		/// </summary>
		public virtual IUltraCalcReference CreateRange(string fromReference, string toReference)
		{
			try
			{
				IUltraCalcReference fRef = CreateReference(fromReference);
				if (fRef is UltraCalcReferenceError == true)
					return fRef;
				if (fRef is RefBase == false)
                    return fRef.CreateRange(fromReference, toReference);    // an external reference

				IUltraCalcReference tRef = CreateReference(toReference);
				if (tRef is UltraCalcReferenceError == true)
					return tRef;
				if (tRef is RefBase == false)
					return new UltraCalcReferenceError(toReference, SR.GetString("Error_ExternalRange"));

				return new RefRange((RefBase)fRef, (RefBase)tRef);
			}
			catch (Exception ex)
			{
				return new UltraCalcReferenceError(fromReference + ":" + toReference, ex.Message);
			}
		}

		public virtual IUltraCalcReference ResolveReference(IUltraCalcReference inReference, ResolveReferenceType referenceType)
		{
			try
			{
				// References of other kinds are returned unchanged.
				if (inReference is RefBase == false)
					return inReference;

				// A range is resolved end by end and rebuilt. Any other RefBase reporting IsRange
				// is rejected.
				if (((RefBase)inReference).IsRange == true)
					if (inReference is RefRange == true)
					{
						IUltraCalcReference from = ResolveReference(((RefRange)inReference).FromRef, referenceType);
						IUltraCalcReference to = ResolveReference(((RefRange)inReference).ToRef, referenceType);

						if (from is RefBase == false)
							return new UltraCalcReferenceError(inReference.ToString(), SR.GetString("Error_RangeFromRefBase", from.ToString()));
						if (to is RefBase == false)
							return new UltraCalcReferenceError(inReference.ToString(), SR.GetString("Error_RangeFromRefBase", to.ToString()));
						return new RefRange((RefBase)from, (RefBase)to);
					}
					else
						return new UltraCalcReferenceError(inReference.ToString(), SR.GetString("Error_UnknownRange"));

				RefParser rp = new RefParser();
				// Merges this reference's parse with the incoming one, and the walk then runs on
				// the merged parse.
				rp.Merge(this.ParsedReference, ((RefBase)inReference).ParsedReference, true);
				// Lookups are forced to data references only when this reference is itself a data
				// reference and the merged parse has a summary scope.
				bool forceDataRef = (IsDataReference &&	rp.HasSummaryScope);

				IUltraCalcReference linkref = null;
                if (rp.IsFullyQualified || rp.IsRoot)
					linkref = FindRoot().BuildReference(rp, forceDataRef);			// fully qualified, always start from root
				else
					linkref = BuildReference(rp, forceDataRef);
				
				if (linkref is UltraCalcReferenceError)
					return new UltraCalcReferenceError(inReference.ToString(), ((UltraCalcReferenceError)linkref).Message);
				if (linkref == null)
					return new UltraCalcReferenceError(inReference.ToString());

				RefBase newlink = linkref as RefBase;
				if (newlink.IsAnchored)
					newlink = new RefUnAnchored(newlink);
				newlink.RelativeReference = rp;
				return newlink;
			}
			catch(NullReferenceException)
			{
				// A NullReferenceException is reported with the generic internal error text and no
				// reference name.
				return new UltraCalcReferenceError(null, UltraCalcException.GetInternalErrorText());
			}
			catch (Exception ex)
			{
				return new UltraCalcReferenceError(inReference.ToString(), ex.Message);
			}
		}

		
		public virtual IUltraCalcReferenceCollection References
		{
			get
			{
				return null;
			}
		}


		public virtual bool ContainsReference(IUltraCalcReference inReference)
		{
			// Only RefBase and UCReference inputs can match; anything else is reported as not
			// contained.
			if (inReference is RefBase == false && inReference is UCReference == false)
				return false;

			RefParser inRP = null;
			if (inReference is UCReference)
			{
				// A UCReference counts only when RefParser.AreStringsEqual reports its root name
				// equal to this tree's root element name. Its inner reference is then used through
				// its own parse, or reparsed from AbsoluteName when it is another UCReference.
				if (RefParser.AreStringsEqual(FindRoot().ElementName, ((UCReference)inReference).RootName, true))
				{
					IUltraCalcReference tmp = ((UCReference)inReference).Reference;
					if (tmp is RefBase)
						inRP = ((RefBase)tmp).ParsedReference;
					else if (tmp is UCReference)
						inRP = new RefParser(tmp.AbsoluteName);
				}
			}
			else
				inRP = ((RefBase)inReference).ParsedReference;

			if (inRP == null)
				return false;

			RefParser rp = this.ParsedReference;
			// Containment is decided by RefParser.Contains on the two parses.
			return rp.Contains(inRP);
		}

		public virtual bool IsSubsetReference(IUltraCalcReference inReference)
		{
			// Unwraps inReference the same way ContainsReference does, but the final test is
			// RefParser.IsSubset.
			if (inReference is RefBase == false && inReference is UCReference == false)
				return false;

			RefParser inRP = null;
			if (inReference is UCReference)
			{
				if (RefParser.AreStringsEqual(FindRoot().ElementName, ((UCReference)inReference).RootName, true))
				{
					IUltraCalcReference tmp = ((UCReference)inReference).Reference;
					if (tmp is RefBase)
						inRP = ((RefBase)tmp).ParsedReference;
					else if (tmp is UCReference)
						inRP = new RefParser(tmp.AbsoluteName);
				}
			}
			else
				inRP = ((RefBase)inReference).ParsedReference;

			if (inRP == null)
				return false;

			RefParser rp = this.ParsedReference;
			return rp.IsSubset(inRP);
		}


		public virtual bool IsEnumerable
		{
			get
			{
				return false;
			}
		}

		public virtual IUltraCalcReference Parent
		{
			get
			{
				return BaseParent;
			}
		}

		public virtual bool IsDataReference
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsSiblingReference(IUltraCalcReference reference)
		{
			return false;
		}

		public virtual bool IsDisposedReference
		{
			get
			{
				return false;
			}
		}

		public override string ToString()
		{
			return GetType() + "-" + AbsoluteName;
		}

		public virtual IUltraCalcReference[] GetChildReferences(ChildReferenceType referenceType)
		{
			return null;
		}

		protected virtual RefParser CreateParsedReference()
		{
			return new RefParser(AbsoluteName);
		}

		#endregion // IUltraCalcReference implementation
		public override int GetHashCode()
		{
			// Hashes the same string that Equals compares, so equal references hash alike.
			return this.NormalizedAbsoluteName.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// Any IUltraCalcReference can compare equal to this one, not only a RefBase, as long
			// as its normalized absolute name matches exactly.
			IUltraCalcReference testRef = obj as IUltraCalcReference;
			if (testRef != null)
				return testRef.NormalizedAbsoluteName.Equals(this.NormalizedAbsoluteName);
			return false;
		}
	}
}
