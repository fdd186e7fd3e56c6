/*
 * Loads the handbook prefab and lets its Esc button close the screen.
 */
using Libra.Unity.UI;

public class LogicHandbook : LIBUnityUIObj<UIHandbook>
{
    public LogicHandbook() { }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/System/UIHandbook");
        UIScript.onTapEsc = Finish;
    }

}
