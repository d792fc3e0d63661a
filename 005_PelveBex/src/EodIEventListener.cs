/// <summary>
/// A listener that EodGameMessageManager.AddListener takes; it is not stored or called yet.
/// </summary>
public interface EodIEventListener
{
}
