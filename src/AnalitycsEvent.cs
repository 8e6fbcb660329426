/// <summary>
/// One analytics event, named by what happened, e.g. "EraComplete_1_3".
/// </summary>
public class AnalitycsEvent
{
    public string name;

    public AnalitycsEvent(string name)
    {
        this.name = name;
    }
}
