/// <summary>
/// 定义对象的模糊性
/// </summary>
public enum ObjAmbig
{   
	None  = 0,
	U3dObj = 1 << 0,
	NetObj = 1 << 1,
	/// <summary>
	/// All is 3, the union of both bit flags; None (0) means neither.
	/// </summary>
	All = U3dObj | NetObj,
}
