namespace ProtoBuf.Meta {
    /// <summary>
    /// Event handler that receives LockContentedEventArgs.
    /// </summary>
    public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);

    /// <summary>
    /// Event handler that receives TypeFormatEventArgs.
    /// </summary>
    public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);
}
