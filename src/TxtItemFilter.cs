/*
 * Adapts the layout group's filter interface to item data by casting each view's obj to
 * BaseTxtItemData for subclasses to judge.
 */
using Libra.Unity.UI;
using Libra.Unity;

public abstract class TxtItemFilter : ComIconLayoutGroup.IFilterHandler
{
    protected abstract bool IsFilter(BaseTxtItemData itemData);

    public void Init()
    {

    }

    public bool IsFilter(IconView iconView)
    {
        return IsFilter((BaseTxtItemData)iconView.obj);
    }
}
