public class _31_PlaySceneBuilder
{
    public static void BuildPlayScene()
    {
    }
}
