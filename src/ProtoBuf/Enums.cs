namespace ProtoBuf {
    /// <summary>
    /// Default is zero, the value used when no format is given.
    /// </summary>
    public enum DataFormat {
        Default = 0,
        ZigZag = 1,
        TwosComplement = 2,
        FixedSize = 3,
        Group = 4,
    }

    /// <summary>
    /// None is zero, so no fields are implied unless one is chosen.
    /// </summary>
    public enum ImplicitFields {
        None = 0,
        AllPublic = 1,
        AllFields = 2,
    }

    /// <summary>
    /// None is zero. The Fixed32 styles differ only in byte order.
    /// </summary>
    public enum PrefixStyle {
        None = 0,
        Base128 = 1,
        Fixed32 = 2,
        Fixed32BigEndian = 3,
    }

    /// <summary>
    /// Values 0-5 are units, ordered from Days to Ticks. MinMax is 15, not 6.
    /// </summary>
    internal enum TimeSpanScale {
        Days = 0,
        Hours = 1,
        Minutes = 2,
        Seconds = 3,
        Milliseconds = 4,
        Ticks = 5,
        MinMax = 15,
    }
}
