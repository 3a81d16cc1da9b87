/*
 * Collects every log line in one static list through AddLog and draws each line as a GUI label on
 * every GUI pass.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The example screens' on-screen log.
    /// </summary>
    internal class LogView : MonoBehaviour
    {
        /// <summary>
        /// The list is static, so lines from all screens and instances collect together and are
        /// never removed.
        /// </summary>
        private static List<string> lines = new List<string>();

        public static void AddLog(string log)
        {
            lines.Add(log);
        }

        private void OnGUI()
        {
            foreach (string line in lines)
            {
                GUILayout.Label(line);
            }
        }
    }
}
