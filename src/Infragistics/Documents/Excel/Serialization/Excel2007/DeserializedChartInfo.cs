/*
 * Gathers the chart, chart-style and color-style objects loaded during XLSX deserialization into
 * typed dictionaries keyed by the cache's string keys. FromChartStylePartCache builds a fresh
 * instance from a ChartDeserializationCache, sorting each untyped cache entry by its runtime type
 * and dropping entries of any other type. The format scheme is copied as a single object, and
 * CurrentIndex starts at 0.
 */
using Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal class DeserializedChartInfo
    {
        public DeserializedChartInfo()
        {
            // Every dictionary is created up front, so callers can read them without null checks
            // even when the cache supplies nothing.
            Charts = new System.Collections.Generic.Dictionary<string, CT_ChartSpace>();
            ChartsEx = new System.Collections.Generic.Dictionary<string, CT_ChartSpaceEx>();
            Styles = new System.Collections.Generic.Dictionary<string, CT_ChartStyle>();
            ColorStyles = new System.Collections.Generic.Dictionary<string, CT_ColorStyle>();
            CurrentIndex = 0;
        }

        #region Properties (6)

        public System.Collections.Generic.Dictionary<string, CT_ChartSpace> Charts { get; private set; }
        public System.Collections.Generic.Dictionary<string, CT_ChartSpaceEx> ChartsEx { get; private set; }
        public System.Collections.Generic.Dictionary<string, CT_ChartStyle> Styles { get; private set; }

        public CT_StyleMatrix FormatScheme { get; set; }

        public System.Collections.Generic.Dictionary<string, CT_ColorStyle> ColorStyles { get; private set; }

        public int CurrentIndex { get; set; }

        #endregion // Properties

        #region Methods

        public static DeserializedChartInfo FromChartStylePartCache(ChartDeserializationCache partCache)
        {
            DeserializedChartInfo chartInfo = new DeserializedChartInfo();

            #region FormatScheme
            // The as cast leaves FormatScheme null when the cache holds no scheme or holds an
            // object of another type.
            chartInfo.FormatScheme = partCache._FormatScheme as CT_StyleMatrix;
            #endregion // FormatScheme

            #region Charts
            // Each entry goes to Charts if it is a CT_ChartSpace, otherwise to ChartsEx if it is a
            // CT_ChartSpaceEx. Anything else, including null, is skipped. Dictionary.Add throws if
            // a key repeats.
            foreach (System.Collections.Generic.KeyValuePair<string, object> kv in partCache._Charts)
            {
                CT_ChartSpace chart = kv.Value as CT_ChartSpace;
                CT_ChartSpaceEx chartEx = (chart != null) ? null : kv.Value as CT_ChartSpaceEx;

                if (chart != null || chartEx != null)
                {
                    if (chart != null)
                    {
                        chartInfo.Charts.Add(kv.Key, chart);
                    }
                    else if (chartEx != null)
                    {
                        chartInfo.ChartsEx.Add(kv.Key, chartEx);
                    }
                }
            }
            #endregion // Charts

            #region Styles
            // Only CT_ChartStyle entries are kept, under their original keys. The color-style loop
            // below follows the same pattern for CT_ColorStyle.
            foreach (System.Collections.Generic.KeyValuePair<string, object> kv in partCache._ChartStyles)
            {
                CT_ChartStyle cs = kv.Value as CT_ChartStyle;
                if (cs != null)
                {
                    chartInfo.Styles.Add(kv.Key, cs);
                }
            }
            #endregion // Styles

            #region ColorStyles
            foreach (System.Collections.Generic.KeyValuePair<string, object> kv in partCache._ColorStyles)
            {
                CT_ColorStyle cs = kv.Value as CT_ColorStyle;
                if (cs != null)
                {
                    chartInfo.ColorStyles.Add(kv.Key, cs);
                }
            }
            #endregion // ColorStyles

            return chartInfo;
        } // FromChartStylePartCache

        #endregion // Methods
    }
}
