/*
 * Receives the TapObjectScript of an object that was tapped.
 */
namespace Libra.Unity {
    public interface ITapObjectListener {
        void OnTapObject(TapObjectScript script);
    }
}
