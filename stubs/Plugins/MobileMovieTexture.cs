// Stand-in for the mobile movie texture plug-in: only the members the game's scripts call.
// No frames are decoded: the movie "plays" for `length` seconds of game time.
using UnityEngine;

/// <summary>
/// Plays from the start until length seconds have passed; then isPlaying is false. Pausing stops
/// it (it no longer advances and is not playing).
/// </summary>
public class MobileMovieTexture : MonoBehaviour {
	/// <summary>
	/// Running time of the movie in seconds (the scene builder sets it).
	/// </summary>
	public float length = 5f;
	public bool pause;

	float m_Elapsed;

	public bool isPlaying { get { return !pause && m_Elapsed < length; } }

	void Update() {
		if (isPlaying) m_Elapsed += Time.deltaTime;
	}
}
