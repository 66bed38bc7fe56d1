// Stand-in for the China Mobile billing SDK (CmBillingAndroid): only the members the game's
// scripts call. There is no billing service here: every purchase answers unpaid, unless a test
// asked for a paid answer (NextPaid).
using UnityEngine;

public class CmBillingAndroid {
	static CmBillingAndroid s_Instance;

	/// <summary>
	/// Test side: the next DoBilling only answers paid ("1"); then back to unpaid.
	/// </summary>
	public static bool NextPaid;

	public static CmBillingAndroid Instance {
		get {
			if (s_Instance == null) s_Instance = new CmBillingAndroid();
			return s_Instance;
		}
	}

	public void InitializeApp() { }

	public bool IsMusicEnabled() { return true; }

	public bool GetActivateFlag(string billingIndex) { return false; }

	/// <summary>
	/// Sends methodName to the object named objectName with "billingIndex|code": code "1" paid,
	/// "2" failed.
	/// </summary>
	public void DoBilling(bool useSms, bool isRepeated, string billingIndex, string cpParam, string objectName, string methodName) {
		string code = NextPaid ? "1" : "2";
		NextPaid = false;
		GameObject go = GameObject.Find(objectName);
		if (go != null) go.SendMessage(methodName, billingIndex + "|" + code);
		else Debug.LogWarning("CmBillingAndroid: no object named " + objectName);
	}

	public void ExitWithUI() { Application.Quit(); }
}
