/*
 * Holds a connect value and a url string, with no constructor.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public class SvrInfoData
	{
		public Int32 connect;
		public String url;
	}
}
