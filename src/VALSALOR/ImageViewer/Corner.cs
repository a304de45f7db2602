/*
 * Models a numbered point with value equality: two corners are equal when Number and Location both
 * match, and GetHashCode and the == and != operators follow the same rule, so corners work as keys
 * in hashed collections.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Valsalor.ImageViewer
{
    public class Corner : IEquatable<Corner>
    {
        public int Number;
        public PointF Location;

        public Corner(int number_p, Point location_p)
        {
            Number = number_p;
            Location = location_p;
        }

        public Corner(int number_p, PointF location_p)
        {
            Number = number_p;
            Location = location_p;
        }

        public Corner()
        {
            Number = -1;
            Location = PointF.Empty;
        }

        public bool Equals(Corner other)
        {
            bool result;
            if (ReferenceEquals(null, other))
            {
                result = false;
            }
            else if (ReferenceEquals(this, other))
            {
                result = true;
            }
            else
            {
                var num = Number == other.Number && Location.Equals(other.Location) ? 0 : 1;
                result = num == 0;
            }
            return result;
        }

        public override bool Equals(object obj)
        {
            bool result;
            if (ReferenceEquals(null, RuntimeHelpers.GetObjectValue(obj)))
            {
                result = false;
            }
            else if (ReferenceEquals(this, RuntimeHelpers.GetObjectValue(obj)))
            {
                result = true;
            }
            else if (!ReferenceEquals(obj.GetType(), GetType()))
            {
                // Only an exact runtime type match can compare equal, so an instance of a derived
                // type never equals a plain Corner.
                result = false;
            }
            else
            {
                result = Equals((Corner) obj);
            }
            return result;
        }

        public override int GetHashCode()
        {
            // Widening to long keeps Number * 397 from overflowing, and the remainder by
            // int.MaxValue always fits an int, so the checked cast never throws; e.g. Number 10
            // gives 3970 before the XOR with the location hash.
            return checked((int) ((Number * 397L) % int.MaxValue)) ^ Location.GetHashCode();
        }

        public static bool operator ==(Corner left, Corner right)
        {
            // object.Equals is true for two nulls, false when only one is null, and otherwise
            // calls the overridden Equals.
            return object.Equals(left, right);
        }

        public static bool operator !=(Corner left, Corner right)
        {
            return !object.Equals(left, right);
        }
    }
}
