/// <summary>
/// Help pages with images (LegendRoot.PopHelpWithImage); the values are the HelpWithImageData keys.
/// </summary>
public class HelpWithImageDefine
{
    public enum HelpWithImage
    {
        ARENA = HelpWithImageData.ARENA,
    }
}
