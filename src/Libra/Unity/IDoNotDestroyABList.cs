/*
 * Answers, for each path, whether that asset bundle is on the do-not-destroy list.
 */
namespace Libra.Unity
{
    public interface IDoNotDestroyABList
    {
        bool IsDoNotDestroyAssetBundle(string path);
    }
}
