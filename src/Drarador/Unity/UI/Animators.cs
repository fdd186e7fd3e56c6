/*
 * Loads an Animator prefab from Resources under AnimatorAtlas by name and copies its controller
 * onto the given animator.
 */
using UnityEngine;

namespace Drarador.Unity.UI
{
    public class Animators
    {
        public static void SetRuntimeAnimatorController(Animator animator, string runtimeAnimatorControllerName)
        {
            var animatorAtlas = Resources.Load<Animator>("AnimatorAtlas/" + runtimeAnimatorControllerName);

            animator.runtimeAnimatorController = animatorAtlas.runtimeAnimatorController;
        }
    }
}
