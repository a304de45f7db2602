using System;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// Exception that is thrown during serialization when an invalid value is 
	/// to be serialized in an OpenXML document.
	/// </summary>
	public class OpenPackagingNonConformanceException : Exception
	{
		private IPackagePart packagePart;
		private OpenPackagingNonConformanceExceptionReason reason;

		/// <summary>
		/// Only code in this assembly can create it. The part and reason are kept so that callers
		/// can inspect them.
		/// </summary>
		internal OpenPackagingNonConformanceException(string message, IPackagePart packagePart, OpenPackagingNonConformanceExceptionReason reason)
			: base(message)
		{
			this.packagePart = packagePart;
			this.reason = reason;
		}

		/// <summary>
		/// Returns the part that was about to be serialized at the time the exception was thrown.
		/// </summary>
		public IPackagePart IPackagePart { get { return packagePart; } }

		/// <summary>
		/// Specifies the reason of the exception.
		/// </summary>
		public OpenPackagingNonConformanceExceptionReason Reason { get { return reason; } }
	}
}
