/*
 * Packs the achievement's id, cast to int, and its line into PUploadParams1, then builds an
 * ACHIEVEMENT_GET_AWARD socket request from them.
 */
using g.net;
using com.tellaren.legend.net.protocol;

//任务获得奖励
public class AchievementGetAwardRequest : GRequest
{
    public AchievementGetAwardRequest(AchievementData achievementData)
    {
        PUploadParams1 pup = new PUploadParams1();
        pup.targetId = (int)achievementData.GetId();
        pup.position = achievementData.GetLine();
        SocketRequest = GSocketRequest.Build(ProtocolID.ACHIEVEMENT_GET_AWARD, pup);
    }
}
