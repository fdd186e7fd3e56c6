// Stand-in for the DOTween plug-in (Demigiant): the tweens the game starts.
namespace DG.Tweening
{
}
