public class _00_Main
{
    public static void Main(string[] args)
    {
    }
}
