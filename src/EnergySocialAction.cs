/// <summary>
/// String constants for energy social actions. Because they are const, their values are copied into
/// each caller when it is compiled.
/// </summary>
public static class EnergySocialAction {
    public const string ASK = "ask";
    public const string HELP_SEND = "help_send";
    public const string SEND = "send";
    public const string ASK_RECEIVE = "ask_receive";
    public const string RECEIVE = "receive";
    public const string INVITE = "invite";
}
