/*
 * Cached audio clip. Playable is true while currentCount is below maxLimitCount, so a limit of 3
 * allows counts 0 to 2.
 */
#pragma warning disable 0168

using UnityEngine;

using PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.Client
{
	public sealed class SoundClip
	{
		public PelveBex.EvilOfDarkness.GameDatascript.SoundClip	data;
		
		public AudioClip	clip;
		public float		lastAccessTime;
		public int			currentCount;
		
		public bool Playable { get { return (this.data.maxLimitCount > currentCount) ? true : false; } }
	}
}
