/// <summary>
/// Points at the photo pop-up of the scene that woke last.
/// </summary>
public static class LBSnapshot
{
    public static Snapshot Current;
}
