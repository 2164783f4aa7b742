/// <summary>
/// What a friend's life request is: none, a friend asks me (Request), a friend sent me a life
/// (Receive), or I asked the friend (AskFor).
/// </summary>
public enum EMessageMode
{
    None,
    Request,
    Receive,
    AskFor
}
