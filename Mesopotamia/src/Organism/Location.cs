/*
 * Holds a position on three axes plus a radius per axis, serialised as a data contract. The
 * constructors chain down to the six-value form, so every path sets all six fields. Equality
 * checks all six exactly, while the hash and CompareAxis look only at the three axes.
 */
namespace GALVENO.Organism
{
    using System;
    using System.Runtime.Serialization;

    using GALVENO.Interfaces;

    [DataContract]
    public class Location : ILocation
    {
        #region Constructors

        /// <summary>
        /// Defaults to X 0, Y 1, Z 0 with unit radii, through the three-value constructor.
        /// </summary>
        public Location()
            : this(0.0f, 1.0f, 0.0f)
        {
        }

        /// <summary>
        /// Copies the six values from any ILocation; a null argument throws NullReferenceException
        /// when its first property is read.
        /// </summary>
        public Location(ILocation location)
            : this(location.XAxis, location.YAxis, location.ZAxis, location.XRadius, location.YRadius, location.ZRadius)
        {
        }

        public Location(float x, float y, float z)
            : this(x, y, z, 1.0f, 1.0f, 1.0f)
        {
        }

        public Location(float x, float y, float z, float xRadius, float yRadius, float zRadius)
        {
            XAxis = x;
            YAxis = y;
            ZAxis = z;
            XRadius = xRadius;
            YRadius = yRadius;
            ZRadius = zRadius;
        }

        #endregion

        #region Properties

        [DataMember]
        public float XAxis
        {
            get { return _xAxis; }
            set { _xAxis = value; }
        }
        private float _xAxis;

        [DataMember]
        public float YAxis
        {
            get { return _yAxis; }
            set { _yAxis = value; }
        }
        private float _yAxis;

        [DataMember]
        public float ZAxis
        {
            get { return _zAxis; }
            set { _zAxis = value; }
        }
        private float _zAxis;

        [DataMember]
        public float XRadius
        {
            get { return _xRadius; }
            set { _xRadius = value; }
        }
        private float _xRadius;

        [DataMember]
        public float YRadius
        {
            get { return _yRadius; }
            set { _yRadius = value; }
        }
        private float _yRadius;

        [DataMember]
        public float ZRadius
        {
            get { return _zRadius; }
            set { _zRadius = value; }
        }
        private float _zRadius;

        #endregion

        #region Functions

        /// <summary>
        /// Uses exact float equality on all six values, radii included, so two locations at the
        /// same point with different radii are not equal; a non-Location argument, null included,
        /// returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is Location))
            {
                return false;
            }

            if (XAxis != ((Location)obj).XAxis)
            {
                return false;
            }

            if (YAxis != ((Location)obj).YAxis)
            {
                return false;
            }

            if (ZAxis != ((Location)obj).ZAxis)
            {
                return false;
            }

            if (XRadius != ((Location)obj).XRadius)
            {
                return false;
            }

            if (YRadius != ((Location)obj).YRadius)
            {
                return false;
            }

            if (ZRadius != ((Location)obj).ZRadius)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines only the axes, which keeps equal locations on equal hashes because Equals also
        /// requires equal axes; XOR ignores order, so (1,2,3) and (2,1,3) share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return XAxis.GetHashCode() ^ YAxis.GetHashCode() ^ ZAxis.GetHashCode();
        }

        /// <summary>
        /// Ignores radii and compares each axis after rounding it as a double with Math.Round,
        /// which throws ArgumentOutOfRangeException for places outside 0 to 15. Example: X values
        /// of 1.234 and 1.236 fail at 2 places (1.23 vs 1.24) but pass at 1 place (both 1.2).
        /// </summary>
        public bool CompareAxis (ILocation location, int compareDecimalPlaces)
        {
            if (Math.Round(XAxis, compareDecimalPlaces) != Math.Round(location.XAxis, compareDecimalPlaces))
            {
                return false;
            }

            if (Math.Round(YAxis, compareDecimalPlaces) != Math.Round(location.YAxis, compareDecimalPlaces))
            {
                return false;
            }

            if (Math.Round(ZAxis, compareDecimalPlaces) != Math.Round(location.ZAxis, compareDecimalPlaces))
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
