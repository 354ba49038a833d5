// Stand-in for the log viewer Reporter: it keeps the log lines that Application.logMessageReceived
// sends while it is enabled, and OnGUIDraw shows them (writes them out).
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    readonly List<string> logs = new List<string>();
    int shown;

    void OnEnable()
    {
        Application.logMessageReceived += CaptureLog;
    }

    void OnDisable()
    {
        Application.logMessageReceived -= CaptureLog;
    }

    void CaptureLog(string condition, string stacktrace, LogType type)
    {
        logs.Add("[" + type + "] " + condition);
    }

    // The console has no window to redraw, so each line is written out once.
    public void OnGUIDraw()
    {
        for (; shown < logs.Count; shown++)
            Console.WriteLine(logs[shown]);
    }
}
