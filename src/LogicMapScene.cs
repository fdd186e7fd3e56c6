
/// <summary>
/// OnCreate loads the Level_map asset bundle. Only after OnLevelLoadFinish does it create and
/// activate the map controller with the stored entry flag and region index, then play the main
/// quest music. The default constructor leaves the region index at 0.
/// </summary>
public class LogicMapScene : ComLevelObj
{
    private bool isFromMainCity;
    private int regionIndex;
    private UIMapController m_UIMapController;
    public LogicMapScene()
    {
        isFromMainCity = false;
    }

    public LogicMapScene(bool fromMainCity, int index)
    {
        isFromMainCity = fromMainCity;
        regionIndex = index;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        LoadLevelByAssetbundle("Level_map");
    }

    protected override void OnLevelLoadFinish()
    {
        base.OnLevelLoadFinish();
        m_UIMapController = new UIMapController(isFromMainCity,regionIndex);
        LegendRoot.GetInstance().ActiveObj(m_UIMapController);
        AudioManager.GetInstance().PlayMusic("Audio/BGM/MainQuest");
    }
}
