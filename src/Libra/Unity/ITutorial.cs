/*
 * Tutorial with a start check and hooks for start, update and end.
 */
namespace Libra.Unity
{
    public interface ITutorial
    {
        bool IsCanStart();
        void OnStart();
        void OnUpdate();
        void OnEnd();
    }
}
