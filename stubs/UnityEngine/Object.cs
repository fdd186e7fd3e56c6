// Stand-in for the Unity engine: UnityEngine.Object, base of every engine object.
namespace UnityEngine
{
	public class Object
	{
	}
}
