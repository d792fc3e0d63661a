/*
 * A generic callback interface that receives one result; R must implement Result.
 */
using Com.Google.Android.Gms.Common;

namespace Com.Google.Android.Gms
{
	namespace Common
	{
		namespace Api
		{
			public interface ResultCallback<R> where R:Result
			{
				void onResult(R arg_Result_1);
			}
		}
	}
}
