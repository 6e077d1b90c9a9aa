/*
 * Opens an analytics session when the component starts and closes it when the application quits.
 */
using UnityEngine;

public class GoogleAnalyticsManager : MonoBehaviour
{
    public GoogleAnalyticsV4 googleAnalytics;

    void Start()
    {
        googleAnalytics.StartSession();
    }

    void OnApplicationQuit()
    {
        googleAnalytics.StopSession();
    }
}
