/*
 * Holds a four-sided shape as four corners in slots numbered 0 to 3, and treats two shapes as
 * equal when their corners match slot by slot. The location-based constructor, which the copy and
 * float constructors both call, builds each corner with its slot number and a location. GetCorner
 * and SetCorner map a number to the matching property, so code can loop over 0 to 3 instead of
 * naming properties. Equals, GetHashCode and both operators all read the corners in the order 0,
 * 1, 2, 3.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Valsalor.ImageViewer
{
    public class Quadrangle : IEquatable<Quadrangle>
    {

        #region --- private fields --------------------------------------------

        private Corner _Corner0;
        private Corner _Corner1;
        private Corner _Corner2;
        private Corner _Corner3;

        #endregion

        #region --- constructors --------------------------------------------------

        /// <summary>
        /// Fills each slot with a corner from Corner's parameterless constructor; Empty and IsEmpty
        /// depend on this exact form.
        /// </summary>
        public Quadrangle()
        {
            Corner0 = new Corner();
            Corner1 = new Corner();
            Corner2 = new Corner();
            Corner3 = new Corner();
        }

        /// <summary>
        /// Copies only the locations, so the new corners get slot numbers 0 to 3 again; a null
        /// argument throws when Corner0 is read.
        /// </summary>
        public Quadrangle(Quadrangle copyFromQuadrangle) : this(copyFromQuadrangle.Corner0.Location, copyFromQuadrangle.Corner1.Location, copyFromQuadrangle.Corner2.Location, copyFromQuadrangle.Corner3.Location) { }

        public Quadrangle(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4) : this(new PointF(x1, y1), new PointF(x2, y2), new PointF(x3, y3), new PointF(x4, y4)) { }

        public Quadrangle(PointF corner0Location, PointF corner1Location, PointF corner2Location, PointF corner3Location)
        {
            Corner0 = new Corner(0, corner0Location);
            Corner1 = new Corner(1, corner1Location);
            Corner2 = new Corner(2, corner2Location);
            Corner3 = new Corner(3, corner3Location);
        }

        #endregion

        #region --- public properties -------------------------------------------

        /// <summary>
        /// Returns a new instance on each read, so callers can change it without affecting other
        /// users of Empty.
        /// </summary>
        public static Quadrangle Empty
        {
            get
            {
                return new Quadrangle();
            }
        }

        /// <summary>
        /// True when each corner equals the matching corner of a parameterless-built quadrangle, as
        /// decided by Corner's Equals.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return Equals(Empty);
            }
        }

        public Corner Corner0 
        { 
            get
            {
                return _Corner0;
            } 
            set
            {
                _Corner0 = value; 
            }
        }

        public Corner Corner1
        {
            get
            {
                return _Corner1;
            }
            set
            {
                _Corner1 = value;
            }
        }
        
        public Corner Corner2
        {
            get
            {
                return _Corner2;
            }
            set
            {
                _Corner2 = value;
            }
        }
        
        public Corner Corner3
        {
            get
            {
                return _Corner3;
            }
            set
            {
                _Corner3 = value;
            }
        }

        #endregion

        #region --- public methods ----------------------------------------------

        /// <summary>
        /// The array is new on each call, so assigning into it does not change the quadrangle's
        /// slots.
        /// </summary>
        public Corner[] GetCorners()
        {
            List<Corner> _Temp = new List<Corner>();

            _Temp.Add(this.Corner0);
            _Temp.Add(this.Corner1);
            _Temp.Add(this.Corner2);
            _Temp.Add(this.Corner3);

            return _Temp.ToArray();
        }

        /// <summary>
        /// Any number outside 0 to 3, such as 4 or -1, throws.
        /// </summary>
        public Corner GetCorner(int cornerNumber)
        {
            Corner Temp;

            switch (cornerNumber)
            {
                case 0:
                    Temp = Corner0;
                    break;
                case 1:
                    Temp = Corner1;
                    break;
                case 2:
                    Temp = Corner2;
                    break;
                case 3:
                    Temp = Corner3;
                    break;
                default:
                    throw new Exception("Only corners 0 to 3 are allowed.");
            }

            return Temp;
        }

        /// <summary>
        /// Stores the given corner as is and does not renumber it to match the slot.
        /// </summary>
        public void SetCorner(int cornerNumber, Corner corner)
        {
            switch (cornerNumber)
            {
                case 0:
                    this.Corner0 = corner;
                    break;
                case 1:
                    this.Corner1 = corner;
                    break;
                case 2:
                    this.Corner2 = corner;
                    break;
                case 3:
                    this.Corner3 = corner;
                    break;
                default:
                    throw new Exception("Only corners 0 to 3 are allowed.");
            }
        }
        
        #endregion
        
        #region --- equality stuff ----------------------------------------------

        /// <summary>
        /// Calls Equals on this quadrangle's corners, so a null corner here throws, while a null
        /// corner in other only gives false.
        /// </summary>
        public bool Equals(Quadrangle other)
        {
            if (ReferenceEquals(null, other)) return false;
            return Corner0.Equals(other.Corner0) && Corner1.Equals(other.Corner1) && Corner2.Equals(other.Corner2) && Corner3.Equals(other.Corner3);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // The is test makes the cast safe, and any type other than Quadrangle gives false.
            return obj is Quadrangle && Equals((Quadrangle)obj);
        }

        public override int GetHashCode()
        {
            // Each step multiplies in long and takes the remainder before XOR-ing in the next
            // corner's hash, so the casts to int never wrap; C# keeps the sign of a negative
            // product, so the remainder still fits in int. Example with corner hashes 1, 2, 3, 4:
            // 397 ^ 2 = 399, then 399 * 397 = 158403, XOR 3, and so on.
            unchecked
            {
                return (int)(((int)(((int)(Corner0.GetHashCode() * 397L % 2147483647L) ^ Corner1.GetHashCode()) * 397L % 2147483647L) ^ Corner2.GetHashCode()) * 397L % 2147483647L) ^ Corner3.GetHashCode();
            }
        }

        /// <summary>
        /// The null checks come first, because calling Equals on a null left operand would throw.
        /// </summary>
        public static bool operator ==(Quadrangle left, Quadrangle right)
        {
            if (ReferenceEquals(null, left) && ReferenceEquals(null, right)) return true;
            if (ReferenceEquals(null, left)) return false;
            if (ReferenceEquals(null, right)) return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Mirrors == with every result inverted, so two nulls are not unequal and exactly one null
        /// is.
        /// </summary>
        public static bool operator !=(Quadrangle left, Quadrangle right)
        {
            if (ReferenceEquals(null, left) && ReferenceEquals(null, right)) return false;
            if (ReferenceEquals(null, left) && !ReferenceEquals(null, right)) return true;
            if (ReferenceEquals(null, right) && !ReferenceEquals(null, left)) return true;
            return !left.Equals(right);
        }
        
        #endregion

    }

}
