// Stand-in for the Google Analytics plugin: sends nothing, prints each screen hit.
using UnityEngine;

public class GoogleAnalytics
{
    public static readonly GoogleAnalytics instance = new GoogleAnalytics();

    public void LogScreen(string title)
    {
        Debug.Log("GoogleAnalytics LogScreen " + title);
    }
}
