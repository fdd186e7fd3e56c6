/// <summary>
/// Mail states (PMail.status); the server sets 1 when a mail is read.
/// </summary>
public class ConstantMailStatus
{
    public const sbyte Unread = 0;
}
