/// <summary>
/// Counting label for scores; same behaviour as NumberLongUI.
/// </summary>
public class NumberUI : NumberLongUI
{
}
