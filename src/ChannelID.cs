/// <summary>
/// Zero is None, which is also the default for an unset value.
/// </summary>
public enum ChannelID {
    None = 0,
    GooglePlay = 1,
    AppStore = 2,
}
