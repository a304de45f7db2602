using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Represents an item within a value list or list of values
    /// used when filtering by selected values.
    /// </summary>
    public class FilterValueListItem : ValueListItem
    {
        #region Constructor

        /// <summary>
        /// FilterValueListItem constructor.
        /// </summary>
        /// <param name="dataValue"></param>
        internal FilterValueListItem(object dataValue)
            : base(dataValue)
        { }

        /// <summary>
        /// FilterValueListItem constructor
        /// </summary>
        /// <param name="dataValue"></param>
        /// <param name="displayText"></param>
        internal FilterValueListItem(object dataValue, string displayText)
            : base(dataValue, displayText)
        { }

        /// <summary>
        /// Deserialization constructor: state is restored entirely by the ValueListItem base, since
        /// this class adds no fields of its own to serialize.
        /// </summary>
        internal FilterValueListItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Constructor
    }
}
