/*
 * Thin wrappers over Unity's Debug.Log, LogError and LogWarning that print only while the shared
 * static flag s_Debugstate is true.
 */
using UnityEngine;


public class LogMgr{
	/// <summary>
	/// Starts true. Setting it false silences errors and warnings as well as plain logs, for every
	/// caller.
	/// </summary>
	public static bool s_Debugstate=true;

	public static void Log (string strText){
		if(s_Debugstate)
		{
			Debug.Log (strText);
		}
	}

	public static void Log (string strText, Object context){
		if(s_Debugstate)
		{
			Debug.Log (strText,context);
		}
	}

	public static void LogError (string strText){
		if(s_Debugstate)
		{
			Debug.LogError (strText);
		}
	}

	public static void LogError (string strText, Object context){
		if(s_Debugstate)
		{
			Debug.LogError (strText,context);
		}
	}


	public static void LogWarning (string strText){
		if(s_Debugstate)
		{
			Debug.LogWarning  (strText);
		}
	}

	public static void LogWarning (string strText, Object context){
		if(	s_Debugstate)
		{
			Debug.LogWarning (strText,context);
		}
	}
}
