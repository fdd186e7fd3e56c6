/// <summary>
/// Single Register method, taking no parameters and returning nothing.
/// </summary>
public interface ILuaWrap
{
	void Register();
}
