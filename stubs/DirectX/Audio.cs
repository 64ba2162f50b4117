// Stand-in for Managed DirectX's Microsoft.DirectX.AudioVideoPlayback.Audio, which plays a sound
// file on the sound device. There is no sound device here: only the members the Snake game calls,
// and they play nothing.
namespace Microsoft.DirectX.AudioVideoPlayback
{
	public class Audio
	{
		public Audio(string fileName)
		{
		}

		public void Play()
		{
		}

		public void Stop()
		{
		}
	}
}
