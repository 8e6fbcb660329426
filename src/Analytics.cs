using UnityEngine;

/// <summary>
/// The game's analytics. The analytics service is not part of this build, so each event is written
/// to the log.
/// </summary>
public class Analytics : MonoBehaviour
{
    public static Analytics Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void AddLog(AnalitycsEvent analitycsEvent)
    {
        Debug.Log("Analytics: " + analitycsEvent.name);
    }
}
