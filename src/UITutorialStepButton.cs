/*
 * Stores only a public buttonName string and has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using UnityEngine.EventSystems;

public class UITutorialStepButton : MonoBehaviour
{
    public string buttonName;
}
