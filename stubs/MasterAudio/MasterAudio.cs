// Stand-in for DarkTonic MasterAudio (a sound device): records the sound groups played and faded,
// in order; nothing is heard.
using System;
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
	public static class MasterAudio
	{
		/// <summary>What was asked of the device, as "play NAME" or "fade NAME".</summary>
		public static List<string> log { get; } = new List<string>();

		public static void PlaySoundAndForget(string sType)
		{
			log.Add("play " + sType);
		}

		public static void FadeOutAllOfSound(string sType, float fadeTime)
		{
			log.Add("fade " + sType);
		}
	}

	/// <summary>Marks a field that names a sound group.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SoundGroupAttribute : Attribute
	{
	}
}
