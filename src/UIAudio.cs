/// <summary>
/// The game's interface sounds.
/// </summary>
public class UIAudio
{
	public enum Audio
	{
		GenericSelection
	}
}
