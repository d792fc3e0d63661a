/// <summary>
/// Receiver that EodGameMessageManager.AddListener accepts.
/// </summary>
public interface EodIEventListener
{
}
