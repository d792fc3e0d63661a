/*
 * Declares an interface whose implementers return a Status from getStatus.
 */
namespace Com.Google.Android.Gms
{
	namespace Common
	{
		namespace Api
		{
			public interface Result
			{
				Status getStatus();
			}
		}

	}

}
