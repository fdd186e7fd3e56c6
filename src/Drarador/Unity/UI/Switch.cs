/*
 * Flips a bool on each pointer click and writes it to the named Animator bool parameter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Drarador.Unity.UI
{
    public class Switch : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        private Animator m_Animator;

        [SerializeField]
        private string m_StateTransitionName = "Switch";

        private bool b_Switch = true;

        public void OnPointerClick(PointerEventData eventData)
        {
            b_Switch = !b_Switch;

            m_Animator.SetBool(m_StateTransitionName, b_Switch);
        }

        void Start()
        {
            // Pushes the starting value true so the animator matches the field before the first
            // click.
            m_Animator.SetBool(m_StateTransitionName, b_Switch);
        }
    }
}
