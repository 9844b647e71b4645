// The start: does the part of Unity's player and of the game's boot scene (see README).
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
