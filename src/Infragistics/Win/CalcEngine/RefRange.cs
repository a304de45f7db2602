using System;
using System.Collections;
using System.Text;
using Infragistics.Shared;

namespace Infragistics.Win.CalcEngine
{
	/// <summary>
	/// A range between two references of matching shape. Validate checks it on construction; the
	/// from and to ends are ordered lazily by normalization for enumeration and containment.
	/// </summary>
	public class RefRange: RefBase, IUltraCalcReferenceCollection, IEnumerable
	{
		#region class RefRangeEnumerator

		/// <summary>
		/// Enumerator for the RefRange class.
		/// </summary>
		protected class RefRangeEnumerator: IEnumerator
		{
			public RefRangeEnumerator(RefRange range)
			{
				this.range = range;
			}

			public object Current
			{
				get
				{
					if (current == null)
						throw new UltraCalcException(SR.GetString("Error_NoCurrentRangeElement"));
					return current;
				}
			}

			public bool MoveNext()
			{
				// The first MoveNext starts at the normalized from end; null there means
				// normalization failed, so the range enumerates nothing.
				if (current == null)
				{
					current = range.NormalizedFromBase;
					return current != null;
				}

				RefParser parse = new RefParser(current.ParsedReference);
				// The tuple that is stepped is the one before the last, unless the last tuple has
				// a relative index or is the only one; this matches the choice in Normalize and
				// Contains.
				int index = parse.TupleCount - 1;
				if (parse.LastTuple.Scope != RefTuple.RefScope.RelativeIndex && index > 0)
					index--;
				// The step ends once the scope cannot be incremented or the next reference falls
				// outside the range; the enumerator then goes back to a fresh start.
				if (parse[index].IncrementScope() == true && range.Contains(parse))
				{
					IUltraCalcReference tryit = current.CreateReference(parse.ToString());
					if (tryit is RefBase)
					{
						current = (RefBase)tryit;
						return true;
					}
				}

				current = null;
				return false;
			}

			public void Reset()
			{
				current = null;
			}

			#region Private Variables

			RefBase current;
			RefRange range;

			#endregion // Private Variables
		}

		#endregion // class RefRangeEnumerator

		public RefRange(RefBase from, RefBase to)
		{
			if (from == null)
				throw new UltraCalcException(SR.GetString("Error_RangeFromNull"));
			if (to == null)
				throw new UltraCalcException(SR.GetString("Error_RangeToNull"));

			this.from = from;
			this.to = to;

			Validate();
		}

		#region RefBase overrides

		#region IUltraCalcReference implementation

		public override bool IsRange
		{
			get
			{
				return true;
			}
		}

		public override string ElementName
		{
			get
			{
				string fromstr = from == null		? "???" : from.ElementName;
				string tostr = to == null			? "???" : to.ElementName;
				return fromstr + " : " + tostr;
			}
		}

		/// <summary>
		/// The from end acts as the parent, so root lookup and AbsoluteName-based operations go
		/// through it.
		/// </summary>
		public override RefBase BaseParent
		{
			get
			{
				return from;
			}
		}

		public override bool IsDataReference
		{
			get
			{
				return true;
			}
		}

		protected override RefParser CreateParsedReference()
		{
			// The range shares the parsed form of its from end instead of parsing its own name.
			return from.ParsedReference;
		}

		public override IUltraCalcReference FindItem(string name)
		{
			return new UltraCalcReferenceError(null, SR.GetString("Error_MethodNotSupported", GetType().ToString(), "FindItem( " + name + " )"));
		}

		public override IUltraCalcReference FindAll(string name)
		{
			return new UltraCalcReferenceError(null, SR.GetString("Error_MethodNotSupported", GetType().ToString(), "FindAll( " + name + " )"));
		}

		public override IUltraCalcReference FindSummaryItem(string name)
		{
			return new UltraCalcReferenceError(null, SR.GetString("Error_MethodNotSupported", GetType().ToString(), "FindSummaryItem( " + name + " )"));
		}

		public override IUltraCalcReference FindItem(string name, string index)
		{
			return new UltraCalcReferenceError(null, SR.GetString("Error_MethodNotSupported", GetType().ToString(), "FindItem( " + name + "," + index + " )"));
		}

		public override IUltraCalcReference FindItem(string name, int index, bool isRelative)
		{
			string indexchar = "";
			if (isRelative)
			{
				if (index < 0)
					indexchar = "-";
				else
					indexchar = "+";
			}
			return new UltraCalcReferenceError(null, SR.GetString("Error_MethodNotSupported", GetType().ToString(), "FindItem( " + name + "," + indexchar + index + " )"));
		}

		public override IUltraCalcReferenceCollection ScopedReferences(RefParser scopeRP)
		{
			// If we have been called it means that this range of references has been scoped so
			// the results are already correct and we can simply return ourself
			return this;
		}

		public override string AbsoluteName
		{
			get
			{
				return from.AbsoluteName + " : " + to.AbsoluteName;
			}
		}

		public override string NormalizedAbsoluteName
		{
			get
			{
				return from.NormalizedAbsoluteName + " : " + to.NormalizedAbsoluteName;
			}
		}

		public override bool HasRelativeIndex
		{
			get
			{
				return true;
			}
		}

		public override void MarkRelativeIndices(IUltraCalcReference inReference)
		{
			if (inReference is RefBase == false)
				return;
			this.ParsedReference.MarkRelativeIndices(((RefBase)inReference).ParsedReference, true);
		}

		public override IUltraCalcReference ResolveReference(IUltraCalcReference inReference, ResolveReferenceType referenceType)
		{
			// Resolution is done relative to the from end, since a range has no path of its own.
			return from.ResolveReference(inReference, referenceType);
		}

		
		public override IUltraCalcReferenceCollection References
		{
			get
			{
				return this;
			}
		}


		public override bool ContainsReference(IUltraCalcReference inReference)
		{
			if (inReference is RefBase == false && inReference is UCReference == false)
				return false;

			RefBase refBase = null;
			if (inReference is UCReference)
			{
				if (RefParser.AreStringsEqual(FindRoot().ElementName, ((UCReference)inReference).RootName, true))
				{
					IUltraCalcReference tmp = ((UCReference)inReference).Reference;
					if (tmp is RefBase)
						refBase = (RefBase)tmp;
				}
			}
			else
				refBase = (RefBase)inReference;

			if (refBase == null)
				return false;

			return Contains(refBase.ParsedReference);
		}


		public override bool IsEnumerable
		{
			get
			{
				return true;
			}
		}

		#endregion // IUltraCalcReference implementation

		public override string ToString()
		{
			return GetType() + "-" + "\n" + 
				"  from = " + from + "\n" + 
				"  to =" + to;
		}

		#endregion // RefBase overrides


		#region IUltraCalcReferenceCollection implementation

		public IEnumerator GetEnumerator()
		{
			return new RefRangeEnumerator(this);
		}

		#endregion // IUltraCalcReferenceCollection implementation


		#region RefBase related

		/// <summary>
		/// This is the base portion of the reference for the from end of the range
		/// </summary>
		public RefBase FromBase
		{
			get
			{
				return from;
			}
		}

		public RefBase NormalizedFromBase
		{
			get
			{
				VerifyNormalized();
				return normalizedFrom;
			}
		}

		public IUltraCalcReference FromRef
		{
			get
			{
				return from;
			}
		}

		public IUltraCalcReference NormalizedFromRef
		{
			get
			{
				VerifyNormalized();
				return normalizedFrom;
			}
		}


		/// <summary>
		/// This is the base portion of the reference for the to end of the range
		/// </summary>
		public RefBase ToBase
		{
			get
			{
				return to;
			}
		}

		public RefBase NormalizedToBase
		{
			get
			{
				VerifyNormalized();
				return normalizedTo;
			}
		}

		public IUltraCalcReference ToRef
		{
			get
			{
				return to;
			}
		}

		public IUltraCalcReference NormalizedToRef
		{
			get
			{
				VerifyNormalized();
				return normalizedTo;
			}
		}



		/// <summary>
		/// Validate the range, throws if the range is not valid
		/// </summary>
		protected virtual void Validate()
		{
			RefParser fromRP = from.ParsedReference;
			RefParser toRP = to.ParsedReference;

			// The following requirements have to be met
			// 1. The references have identical TupleCount
			// 2. Before the last tuple the tuples of From and To must match

			bool lastScopeAny = fromRP.HasScopeAll | toRP.HasScopeAll;

			// Both ends must have the same depth; for example a 3-tuple from cannot pair with a
			// 2-tuple to.
			if (fromRP.TupleCount != toRP.TupleCount)
				throw new UltraCalcException(SR.GetString("Error_RangeValidateCount", fromRP.TupleCount, toRP.TupleCount));

			// Walk the tuples looking for the Last tuple and validating the tuples before it
			int count = 0;
			IEnumerator fromTupleEnum = fromRP.GetEnumerator();
			try
			{
				while (fromTupleEnum.MoveNext())
				{
					RefTuple fromTuple = (RefTuple)fromTupleEnum.Current;
					RefTuple toTuple = toRP[count];

					if (fromTuple.Last)
					{
						// Got to the last tuple in the from, now they must be identical
						if (fromTuple.IsSameIdentifier(toTuple) == false)
							throw new UltraCalcException(SR.GetString("Error_RangeLast", fromTuple.ToString(), toTuple.ToString()));
						break;
					}

					// Tuples up to the one before the last, or all tuples when either end has an
					// "all" scope, need only the same names; deeper tuples must match scope too.
					if (toRP[count + 1].Last | lastScopeAny)
					{
						// The to tuple is at or before the last so just make sure the identifiers are correct
						if (fromTuple.IsSameIdentifier(toTuple) == false)
							throw new UltraCalcException(SR.GetString("Error_RangeTuple", fromTuple.ToString(), toTuple.ToString()));
					}
					else
					{
						// Within a range they must all be the same
						if (fromTuple.IsSameTuple(toTuple) == false)
							throw new UltraCalcException(SR.GetString("Error_RangeTuple", fromTuple.ToString(), toTuple.ToString()));
					}

					count++;
				}
			}
			finally
			{
				IDisposable disposable = fromTupleEnum as IDisposable;
				if (disposable != null)
					disposable.Dispose();
			}
		}

		private void VerifyNormalized()
		{
			if (isNormalized == false)
			{
				// Only the verify the range once and do the normalization once
				RefParser fromRP = from.ParsedReference;
				RefParser toRP = to.ParsedReference;

				try 
				{
					// Failure leaves isNormalized false, and Normalize runs again on every later
					// call until it succeeds.
					Normalize(fromRP, toRP);
				}
				catch 
				{ 
					// It may be perfectly legal for the range to be normalized using 
					// another reference, for example from B1 to H1 may have to be
					// used relative to some other cell such as I1
				}
			}
		}

		private void Normalize(RefParser fromRP, RefParser toRP)
		{
			// First remove any INDEX tuples occuring before the first Summary scope. Summary doesn't support
			// INDEX scoping. The rule is never INDEX the last scope only the first [unless it is the only scope]
			// B1:Q1 is an example of when this will take effect
			RefParser newFrom = null;
			NormalizeOne(fromRP, ref newFrom);
			RefParser newTo = null;
			NormalizeOne(toRP, ref newTo);

			IUltraCalcReference n1 = CreateReference(newFrom.ToString());
			if (n1 is RefBase == false)
				throw new UltraCalcException(SR.GetString("Error_RangeFromRefBase", n1.ToString()));
			IUltraCalcReference n2 = CreateReference(newTo.ToString());
			if (n2 is RefBase == false)
				throw new UltraCalcException(SR.GetString("Error_RangeFromRefBase", n2.ToString()));

			// If one end has an "all" scope, that end is put first whatever order it was written
			// in.
			if (fromRP.HasScopeAll == true || toRP.HasScopeAll == true)
			{
				// One is a dimension range take the dimension on the left and the data on the right
				if (fromRP.HasScopeAll == true && toRP.HasScopeAll == true)
				{
					// Both are a dimension range, leave it as is
					normalizedFrom = (RefBase)n1;
					normalizedTo = (RefBase)n2;
				}
				else if (toRP.HasScopeAll == true)
				{
					// To is a dimension 
					normalizedFrom = (RefBase)n2;
					normalizedTo = (RefBase)n1;
				}
				else
				{
					// From is a dimension
					normalizedFrom = (RefBase)n1;
					normalizedTo = (RefBase)n2;
				}
				isNormalized = true;
				return;
			}
			if (fromRP.TupleCount <= 1)
			{
				normalizedFrom = (RefBase)n1;
				normalizedTo = (RefBase)n2;
				isNormalized = true;
				return;
			}

			// The normalization rules are based on the next to last tuple
			int empos = fromRP.TupleCount - 1;
			// The tuple that decides the order is chosen by the same rule as in the enumerator:
			// the one before the last unless the last has a relative index.
			if (newFrom.LastTuple.Scope != RefTuple.RefScope.RelativeIndex)
				empos--;

			// Ends are swapped if needed so from has the lower number; for example a range from 5
			// to 2 is stored as 2 to 5.
			if (newFrom[empos].IsNumericScopeLTE(newTo[empos]))
			{
				normalizedFrom = (RefBase)n1;
				normalizedTo = (RefBase)n2;
			}
			else
			{
				normalizedFrom = (RefBase)n2;
				normalizedTo = (RefBase)n1;
			}
			isNormalized = true;
		}

		private static void NormalizeOne(RefParser inRP, ref RefParser outRP)
		{
			// Works on a copy so the end's own parsed form is not changed.
			RefParser outparse = new RefParser(inRP);			// create a copy of what we are given
			if (inRP.TupleCount <= 1 || outparse.HasScopeAll == true)
			{
				outRP = outparse;						// a single tuple, we are done
				return;
			}

			RefTuple predecessor = outparse[outparse.TupleCount - 2];		// the tuple before the Last tuple
			switch (predecessor.Scope)
			{
				case RefTuple.RefScope.Any:
					// An index on the last tuple is moved to the tuple before it and the last
					// becomes unscoped; for example an index 3 on the last tuple ends up on the
					// tuple before it.
					if (outparse.LastTuple.Scope == RefTuple.RefScope.Index)
					{
						predecessor.Scope = RefTuple.RefScope.Index;		// move the last tuple's scope back one tuple
						predecessor.ScopeIndex = outparse.LastTuple.ScopeIndex;
						outparse.LastTuple.Scope = RefTuple.RefScope.Any;	// any scope for the last scope is also allowed
					}
					break;
				case RefTuple.RefScope.Index:
					if (outparse.LastTuple.Scope == RefTuple.RefScope.Index)
					{
						predecessor.ScopeIndex = outparse.LastTuple.ScopeIndex;
						outparse.LastTuple.Scope = RefTuple.RefScope.Any;	// any scope for the last scope is also allowed
					}
					break;
				default:
					// Any other scope on the tuple before the last cannot be normalized; the
					// caller catches this and leaves the range not normalized.
					throw new UltraCalcException(SR.GetString("Error_RangeNormalizeScope", predecessor.ToString(), outparse.LastTuple.ToString()));
			}
			outRP = outparse;
		}

		/// <summary>
		/// Determine whether this ranges contains the reference described by the given RefParser
		/// </summary>
		public bool Contains(RefParser targetRP)
		{
			VerifyNormalized();
			// A range that cannot be normalized contains nothing.
			if (isNormalized == false)
				return false;

			// We have a from and to and they are normalized for this reference. Don't compare
			// refs outside of the normalized from and to, that is rules out being able to reference
			// a cell in some container whose scope definition is different from the rest of the cells
			// in a range. The normalized from and to are used to walk the target RefParser and do
			// a simple numeric LTE comparision to determine if a given tuple is within the given range.
			RefParser fromRP = normalizedFrom.ParsedReference;
			RefParser toRP = normalizedTo.ParsedReference;
			if (fromRP.TupleCount != targetRP.TupleCount)
				return false;

			int count = 0;
			int last = fromRP.TupleCount - 1;					// Get the tuple before the last tuple
			// Same choice of comparing tuple as in Normalize and the enumerator; the number there
			// must lie between from and to, with no upper bound if the to end has an "all" scope.
			if (fromRP.LastTuple.Scope != RefTuple.RefScope.RelativeIndex && last > 0)
				last--;
			IEnumerator tupleEnum = fromRP.GetEnumerator();
			try
			{
				while (tupleEnum.MoveNext())
				{
					RefTuple fromtuple = (RefTuple)tupleEnum.Current;
					RefTuple targettuple = targetRP[count];
					if (fromtuple.IsSameIdentifier(targettuple) == false)
						return false;

					// if this is the next to the last tuple, then make the compare a simple less than or equal to compare
					if (count == last)
					{
						// If the next to last tuple of the target reference is the last tuple
						// then we do not have to done further tuple checking
						return (targettuple.Last || fromRP.LastTuple.IsSameIdentifier(targetRP.LastTuple)) 
							&& 
							(targettuple.IsNumericScopeGTE(fromtuple) 
							&& 
							(toRP.HasScopeAll == true || targettuple.IsNumericScopeLTE(toRP[count])));
					}

					count++;
				}
			}
			finally
			{
				IDisposable disposable = tupleEnum as IDisposable;
				if (disposable != null)
					disposable.Dispose();
			}

			// This is only reached if the walk never meets the comparing tuple, which the index
			// choice above rules out for any non-empty path.
			throw new UltraCalcException(SR.GetString("Error_RangeFromLast"));
		}

		#region Private Variables

		// The reference that was used as the "from" when this ranged was created
		protected RefBase from;

		// The reference that was used as the "to" when this ranged was created
		protected RefBase to;

		// The reference that is the from in the normalized range
		protected RefBase normalizedFrom;

		// The reference that is the to in the normalized range
		protected RefBase normalizedTo;

		// Asking for the normalized references will force a normalization
		private bool isNormalized;

		#endregion // Private Variables

		#endregion // RefBase related
	}
}
