/// <summary>
/// Music and effect player (Ctrl.theSoundMgr). There is no audio device here: it keeps the
/// volumes the game sets and reads back and what would be heard, and plays nothing.
/// </summary>
public class SoundManager
{
	// Effect ids, the same ones the network game plays at these moments.
	public const int WIN = 3;
	public const int COLLECT = 6;
	public const int LOSE = 8;
	public const int READC = 9;

	/// <summary>
	/// Volumes 0..100, saved with the settings; 0 is off.
	/// </summary>
	public int volBGM = 50, volFX = 50;

	/// <summary>
	/// The music playing (-1 none) and the last effect played (-1 none).
	/// </summary>
	public int nBGM = -1, nFX = -1;

	public void play(int id)
	{
		if (volFX > 0)
			nFX = id;
	}

	public void playFX(int id)
	{
		play(id);
	}

	public void playBG(int id)
	{
		nBGM = id;
	}

	public void bgStop()
	{
		nBGM = -1;
	}

	/// <summary>
	/// The flush calls hand the volumes to the audio device; there is none, so the volumes above
	/// are all there is.
	/// </summary>
	public void flushSoundVolume()
	{
	}

	public void flushBGMVolume()
	{
	}

	public void flushEffectVolume()
	{
	}
}
