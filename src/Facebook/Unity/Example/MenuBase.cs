namespace Facebook.Unity.Example
{
    using UnityEngine;

    /// <summary>
    /// Base of the example screens: draws the screen's buttons and its status line each GUI pass.
    /// </summary>
    internal abstract class MenuBase : MonoBehaviour
    {
        protected string Status { get; set; } = "Ready";

        protected abstract void GetGui();

        protected bool Button(string label)
        {
            return GUILayout.Button(label);
        }

        // The shared callback of every SDK request: shows its error, or else its raw text.
        protected void HandleResult(IResult result)
        {
            this.Status = string.IsNullOrEmpty(result.Error) ? result.RawResult : "Error: " + result.Error;
            LogView.AddLog(this.Status);
        }

        private void OnGUI()
        {
            this.GetGui();
            GUILayout.Label(this.Status);
        }
    }
}
