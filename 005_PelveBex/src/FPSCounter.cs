using UnityEngine;

/// <summary>
/// Developer frame counter under the game manager, shown while displayFPSCounter is on; it
/// measures the frames per second over each half-second interval.
/// </summary>
public sealed class FPSCounter : MonoBehaviour
{
	public float updateInterval = 0.5f;

	private float accumulatedTime;
	private int frames;
	private float fps;

	public float FPS { get { return fps; } }

	void Update()
	{
		accumulatedTime += Time.deltaTime;
		frames++;

		if (accumulatedTime >= updateInterval)
		{
			fps = frames / accumulatedTime;
			accumulatedTime = 0f;
			frames = 0;
		}
	}
}
