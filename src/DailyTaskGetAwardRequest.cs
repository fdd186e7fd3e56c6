/*
 * Copies the task's id into targetId and its line into position, then builds a code-1064 request
 * from that PUploadParams1.
 */
using com.tellaren.legend.net.protocol;

/// <summary>
/// 领取本周成就的奖励
/// </summary>
public class DailyTaskGetAwardRequest : GRequest
{
    public DailyTaskGetAwardRequest(DailyTaskData dailyTaskData)
    {
        PUploadParams1 param = new PUploadParams1();
        param.targetId = dailyTaskData.GetId();
        param.position = dailyTaskData.GetLine();
        SocketRequest = g.net.GSocketRequest.Build(1064, param);
    }
}
