/*
 * Sends the rival's position, wrapped in PUploadParams1, followed by the given battle formation in
 * one ATTACK_ARENA_ENEMY request.
 */
using g.net;
using com.tellaren.legend.net.protocol;
using Libra.Unity;

//攻击对手
public class AttackAneraEnemyRequest : GRequest
{
    public AttackAneraEnemyRequest(int position, PBattleFormation battleFormation)
    {
        PUploadParams1 pup = new PUploadParams1();
        pup.position = position;
        SocketRequest = GSocketRequest.Build(ProtocolID.ATTACK_ARENA_ENEMY, pup, battleFormation);
    }
}
