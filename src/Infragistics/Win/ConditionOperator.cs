/*
 * Names the comparisons a condition can make; six pairs set a test beside its negated form, such
 * as Like and NotLike.
 */
using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The comparison a condition makes.
	/// </summary>
	public enum ConditionOperator
	{
		Equals,
		NotEquals,
		LessThan,
		LessThanOrEqualTo,
		GreaterThan,
		GreaterThanOrEqualTo,
		Like,
		NotLike,
		Match,
		DoesNotMatch,
		StartsWith,
		DoesNotStartWith,
		EndsWith,
		DoesNotEndWith,
		Contains,
		DoesNotContain,
		IsNullOrEmpty
	}
}
