/// <summary>
/// Holds one row's ID and Chance value, as filled by CSVData's chance getters.
/// </summary>
public class ChanceData
{
    public int ID;
    public float Chance;
}
