/// <summary>
/// Fixed message texts for giving and asking for lives; cannot be instantiated.
/// </summary>
public sealed class MessageTypes
{
	private MessageTypes() { }

	public const string GIVE_LIFE_MESSAGE = "Have this free life!";
	
	public const string REQUEST_LIFE_MESSAGE = "I'm out of lives, please send me one!";
}
