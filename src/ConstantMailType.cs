/// <summary>
/// Four mail categories valued 0 to 3, with System as 0.
/// </summary>
public enum ConstantMailType
{
    System = 0,//系统消息
    Friend = 1,//好友消息
    PlayerToPlayer = 2,
    Spirit = 3,
}
