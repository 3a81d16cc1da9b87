// Stand-in for Firebase Analytics (Firebase.Analytics): nothing is sent. Each event is kept, with
// its parameters, where the host and the tests can read it, and logged as a line.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public string Name { get; }
        public object Value { get; }
        public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }
        public override string ToString() { return Name + "=" + Value; }
    }

    public static class FirebaseAnalytics
    {
        public static List<(string name, Parameter[] parameters)> Events { get; } = new List<(string, Parameter[])>();

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Events.Add((name, parameters));
            Debug.Log("Analytics event " + name + ": " + string.Join(", ", (object[])parameters));
        }
    }
}
