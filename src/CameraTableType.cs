/// <summary>
/// Sequence ids of the skill camera table (SkillCameraReader.GetTable).
/// </summary>
public enum CameraTableType
{
    DirtNever = 1,
}
