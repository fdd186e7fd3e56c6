/*
 * Holds the UI references for one character group entry in the main character list. SetLock stores
 * the lock flag and shows or hides the mask and the lock image together from it.
 */
using static g.txt.TXTFactory;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ComMainCharacterChooseItem : MonoBehaviour
{
    //名臣名
    public Text groupNames;
    //剩余时间栏
    public GameObject surplusObj;
    //剩余时间
    public Text groupSurplus;
    public Image groupsImg;
    public Image lockImg;
    public Image maskObj;
    public Text lockText;
    public int characterGroupId;
    private bool isLock = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetLock(bool isLock)
    {
        this.isLock = isLock;
        maskObj.gameObject.SetActive(isLock);
        lockImg.gameObject.SetActive(isLock);
    }
}
