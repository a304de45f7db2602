using System;

namespace VALSALOR.Tools.OrderedPropertyGrid
{
    /// <summary>
    /// A property name with its order for PropertySorter: sorts by Order, equal orders by name.
    /// </summary>
    public class PropertyOrderPair : IComparable
    {
        private readonly string _name;
        private readonly int _order;

        public PropertyOrderPair(string name, int order)
        {
            _name = name;
            _order = order;
        }

        public string Name
        {
            get { return _name; }
        }

        public int CompareTo(object obj)
        {
            var other = (PropertyOrderPair)obj;
            if (_order == other._order)
            {
                return string.Compare(_name, other._name, StringComparison.Ordinal);
            }
            return _order.CompareTo(other._order);
        }
    }
}
