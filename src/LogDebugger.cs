/*
 * Collects each log message, without its stack trace, into the static myLog string, one per line,
 * for on-screen display; the object persists across scene loads.
 */
using UnityEngine;

public class LogDebugger : MonoBehaviour {

	string output= string.Empty;
	string stack= string.Empty;
	public static string myLog;
    

    void HandleLog(string logString, string stackTrace, LogType type) 
	{
		output = logString;
		stack = stackTrace;

        myLog = myLog + "\n" + output;
		
    }

    void OnEnable() {
		
        DontDestroyOnLoad(this);
		
		Application.RegisterLogCallback(HandleLog);
    }

	// Update is called once per frame
	void Update () {
		Application.RegisterLogCallback(HandleLog);
        
	}
	void OnDisable() {
		
		
	}


}
