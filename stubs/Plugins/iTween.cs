// Stand-in for the iTween animation plug-in: only the members the game's scripts call.
using UnityEngine;

/// <summary>
/// ShakePosition adds this component to the target; it shakes the target's local position
/// within the amount given (fading out) for the time given, then puts it back and removes itself.
/// </summary>
public class iTween : MonoBehaviour {
	Vector3 m_Origin;
	Vector3 m_Amount;
	float m_Time;
	float m_Left;
	bool m_Done;

	public static void ShakePosition(GameObject target, Vector3 amount, float time) {
		iTween shake = target.GetComponent<iTween>();
		if (shake == null || shake.m_Done) {
			shake = target.AddComponent<iTween>();
			shake.m_Origin = target.transform.localPosition;
		}
		shake.m_Amount = amount;
		shake.m_Time = time;
		shake.m_Left = time;
	}

	void Update() {
		if (m_Done) return;
		m_Left -= Time.deltaTime;
		if (m_Left <= 0f) {
			m_Done = true;
			transform.localPosition = m_Origin;
			Destroy(this);
			return;
		}
		float k = m_Time > 0f ? m_Left / m_Time : 0f;
		transform.localPosition = m_Origin + new Vector3(Random.Range(-m_Amount.x, m_Amount.x), Random.Range(-m_Amount.y, m_Amount.y), Random.Range(-m_Amount.z, m_Amount.z)) * k;
	}

	void OnDisable() {
		if (!m_Done) transform.localPosition = m_Origin;
	}
}
