namespace Facebook.Unity.Example
{
    using System.Collections.Generic;

    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Log FB App Event"))
            {
                // Set before logging, so it does not show whether the event was sent.
                this.Status = "Logged FB.AppEvent";

                // Take special note that none of these values are PII.
                // Do not send PII over app events, it will violate Facebook's policies.
                float? optionalValue = null;
                var parameters = new Dictionary<string, object>() { 
                                { "fb_description", "Clicked 'Log AppEvent' button" } };
                // A null value logs the event with no number to sum; only the name and parameters
                // are sent.
                FB.LogAppEvent("fb_mobile_achievement_unlocked", optionalValue, parameters);
                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
