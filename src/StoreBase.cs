/// <summary>
/// Record with an ID, per-platform store identifiers, and integer rate and time values.
/// </summary>
public class StoreBase
{
    public int ID;
    public string Android_ID;
    public string iOS_ID;
    public int rate;
    public int time;
}
