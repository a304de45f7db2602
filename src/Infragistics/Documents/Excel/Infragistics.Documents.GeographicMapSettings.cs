/*
 * Describes the settings of a geographic map chart: culture language and region, attribution text,
 * and an optional projection, area, label mode and colors, all fixed once constructed.
 * CreateDefault fills culture and attribution from the default constants and leaves the rest
 * unset. Provider returns the same fixed identifier for every instance.
 */
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel
{
	public class GeographicMapSettings
	{
		internal const string BING_MAP_PROVIDER_GUID = "{E9337A44-BEBE-4D9F-B70C-5C5E7DAFC167}";

		internal const string DEFAULT_ATTRIBUTION = "Powered by Bing";

		internal const string DEFAULT_CULTURE_LANGUAGE = "en-US";

		internal const string DEFAULT_CULTURE_REGION = "US";

		/// <summary>
		/// Ignores the constructor arguments and always equals the BING_MAP_PROVIDER_GUID value.
		/// </summary>
		internal string Provider => "{E9337A44-BEBE-4D9F-B70C-5C5E7DAFC167}";

		public string CultureLanguage
		{
			get;
			private set;
		}

		public string CultureRegion
		{
			get;
			private set;
		}

		public string Attribution
		{
			get;
			private set;
		}

		public GeographicMapProjection? Projection
		{
			get;
			private set;
		}

		public GeographicMappingArea? Area
		{
			get;
			private set;
		}

		public GeographicMapLabels Labels
		{
			get;
			private set;
		}

		public GeographicMapColors Colors
		{
			get;
			private set;
		}

		public GeographicMapSettings(string cultureLanguage, string cultureRegion, string attribution, GeographicMapProjection? projection = null, GeographicMappingArea? area = null, GeographicMapLabels labels = GeographicMapLabels.None, GeographicMapColors colors = null)
		{
			CultureLanguage = cultureLanguage;
			CultureRegion = cultureRegion;
			Attribution = attribution;
			Projection = projection;
			Area = area;
			Labels = labels;
			Colors = colors;
		}

		internal static GeographicMapSettings CreateDefault()
		{
			// Projection, area and colors stay null, and labels are None.
			return new GeographicMapSettings("en-US", "US", "Powered by Bing", null, null, GeographicMapLabels.None);
		}
	}
}
