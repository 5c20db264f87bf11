// Stand-in for the Android host (Java.Lang.Number, Integer, Long, Double, Boolean, Enum): written from this app's calls.
namespace Java.Lang
{
    public abstract partial class Number : Object
    {
    }

    public partial class Integer : Number
    {
        private readonly int value;

        public Integer(int value)
        {
            this.value = value;
        }

        public int IntValue()
        {
            return value;
        }

        /// <summary>
        /// Always a new object here; Java hands out cached ones for -128 to 127.
        /// </summary>
        public static Integer ValueOf(int i)
        {
            return new Integer(i);
        }

        public static explicit operator int(Integer value)
        {
            return value.value;
        }

        public override string ToString()
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public override bool Equals(object obj)
        {
            return obj is Integer other && other.value == value;
        }

        public override int GetHashCode()
        {
            return value;
        }
    }

    public partial class Long : Number
    {
        private readonly long value;

        public Long(long value)
        {
            this.value = value;
        }

        public long LongValue()
        {
            return value;
        }

        public override string ToString()
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public partial class Double : Number
    {
        private readonly double value;

        public Double(double value)
        {
            this.value = value;
        }

        public double DoubleValue()
        {
            return value;
        }

        /// <summary>
        /// Whole values print without ".0" here (1 gives "1"), unlike Java's "1.0".
        /// </summary>
        public override string ToString()
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public partial class Boolean : Object
    {
        private readonly bool value;

        public Boolean(bool value)
        {
            this.value = value;
        }

        public bool BooleanValue()
        {
            return value;
        }

        public override string ToString()
        {
            return value ? "true" : "false";
        }
    }

    public abstract partial class Enum : Object
    {
        private readonly string name;

        protected Enum(string name)
        {
            this.name = name;
        }

        public string Name()
        {
            return name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
