/*
 * Base for in-place stream transforms: Transform and PostProcessBlock both do nothing while a
 * nesting suspension counter is above zero, and otherwise hand off to the subclass. Subclasses
 * supply TransformCore and may opt into block post-processing through
 * SupportsPostProcessingBlocks, PostProcessBlockCore, SetCurrentBlockLength and
 * OnPostProcessComplete.
 */
namespace Infragistics.Documents.Core.MsoCrypto
{
	using System;
	using System.IO;
using Infragistics.Documents.Core.MsoCrypto;
	internal abstract class InPlaceTransform
	{
		#region Nested Classes
		private sealed class NoTransformImpl : InPlaceTransform
		{
			protected override void TransformCore(long streamPosition, byte[] buffer, int offset, int count)
			{
			}
		}
		#endregion Nested Classes

		#region Fields
		private int _suspendEncryptionCount;
		[ThreadStatic]
		private static InPlaceTransform _noTransform;
		#endregion Fields

		#region Properties
		/// <summary>
		/// Created lazily once per thread because the field is ThreadStatic; its TransformCore
		/// leaves the data unchanged.
		/// </summary>
		public static InPlaceTransform NoTransform
		{
			get
			{
				if (_noTransform == null)
					_noTransform = new NoTransformImpl();
				return _noTransform;
			}
		}
		public bool IsEncryptionSuspended
		{
			get { return this._suspendEncryptionCount > 0; }
		}
		#endregion Properties

		#region Methods
		#region Public Methods
		public virtual void OnPostProcessComplete()
		{

		}

		public virtual bool SupportsPostProcessingBlocks { get { return false; } }

		public void PostProcessBlock(Stream stream, int blockLength)
		{
			if (this.IsEncryptionSuspended)
				return;
			this.PostProcessBlockCore(stream, blockLength);
		}
		protected virtual void PostProcessBlockCore(System.IO.Stream stream, int blockLength)
		{
		}
		public void ResumeTransformations()
		{
			// A resume with no matching suspend is ignored, so the count never goes negative; two
			// suspends need two resumes.
			if (this._suspendEncryptionCount == 0)
				return;

			this._suspendEncryptionCount--;
		}
		public virtual void SetCurrentBlockLength(int blockLength)
		{
		}
		public void SuspendTransformations()
		{
			this._suspendEncryptionCount++;
		}
		public void Transform(long streamPosition, byte[] buffer, int offset, int count)
		{
			if (this.IsEncryptionSuspended)
				return;
			this.TransformCore(streamPosition, buffer, offset, count);
		}
		#endregion Public Methods

		#region Protected Methods
		protected abstract void TransformCore(long streamPosition, byte[] buffer, int offset, int count);
		#endregion Protected Methods
		#endregion Methods
	}
}
