using System;

namespace Infragistics.Documents.Excel
{
	// The text metrics of the workbook. A span of work that measures many times holds one provider for the workbook
	// (CacheMetricsProvider ... Dispose); outside such a span a caller makes a provider of its own and disposes it.
	// The provider measures with System.Drawing at the screen resolution.
	public partial class Workbook
	{
		private TextMetricsProviderBase cachedMetricsProvider;
		private int cachedMetricsProviderCount;

		/// <summary>
		/// The provider held while a <see cref="CacheMetricsProvider"/> span is open, else null.
		/// </summary>
		internal TextMetricsProviderBase CachedMetricsProvider
		{
			get { return this.cachedMetricsProvider; }
		}

		/// <summary>
		/// Holds one text metrics provider for the workbook until the returned object is disposed; spans may nest,
		/// the provider goes when the outermost one ends. Without a workbook nothing is held.
		/// </summary>
		internal static IDisposable CacheMetricsProvider( Workbook workbook )
		{
			if ( workbook == null )
				return new MetricsProviderCache( null );

			if ( workbook.cachedMetricsProviderCount == 0 )
				workbook.cachedMetricsProvider = Workbook.CreateDefaultTextMetricsProvider( workbook );

			workbook.cachedMetricsProviderCount++;
			return new MetricsProviderCache( workbook );
		}

		/// <summary>
		/// A new provider measuring text in the fonts of the workbook's cell formats; the caller disposes it.
		/// </summary>
		internal static TextMetricsProviderBase CreateDefaultTextMetricsProvider( Workbook workbook )
		{
			return new WinFormsTextMetricsProvider( workbook );
		}

		private void ReleaseCachedMetricsProvider()
		{
			if ( this.cachedMetricsProviderCount == 0 )
				return;

			this.cachedMetricsProviderCount--;
			if ( this.cachedMetricsProviderCount == 0 && this.cachedMetricsProvider != null )
			{
				this.cachedMetricsProvider.Dispose();
				this.cachedMetricsProvider = null;
			}
		}

		private sealed class MetricsProviderCache : IDisposable
		{
			private Workbook workbook;

			internal MetricsProviderCache( Workbook workbook )
			{
				this.workbook = workbook;
			}

			public void Dispose()
			{
				// A second Dispose does not end an outer span.
				if ( this.workbook == null )
					return;

				this.workbook.ReleaseCachedMetricsProvider();
				this.workbook = null;
			}
		}
	}
}
