/// <summary>
/// Rotation axis choice: X is 0, Y is 1, Z is 2.
/// </summary>
internal enum RotateType
{
	X = 0,
	Y,
	Z
}
