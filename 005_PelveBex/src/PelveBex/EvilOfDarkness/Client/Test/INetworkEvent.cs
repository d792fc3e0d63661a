/*
 * Contract with two parameterless calls, Clear and Test, both returning nothing.
 */
namespace PelveBex.EvilOfDarkness.Client.Test
{
	public interface INetworkEvent
	{
		void Clear();
		void Test();
	}
}
