/*
 * Holds the character array passed to the constructor. When the base UI object is created, it
 * loads the detail-info prefab, wires the prefab's escape button to Finish, and passes each
 * character to the slot with the same index.
 */
using UnityEngine;
using UnityEngine.Events;
using Libra.Unity.UI;

public class LogicFormationDetailInfo : LIBUnityUIObj<UIFormationDetailInfo>
{
    private CharacterData[] charDataList;

    public LogicFormationDetailInfo(CharacterData[] charList)
    {
        this.charDataList = charList;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    protected override void OnCreate()
    {
        base.OnCreate();

        SetPrefab("UI/Formation/UIFormationDetailInfo", string.Empty);

        UIScript.onEscBtn = Finish;

        for (int i = 0; i < charDataList.Length; i++)
        {
            UIScript.SetData(i, charDataList[i]);
        }

    }

    protected override void OnDestroy()
    {

        base.OnDestroy();
    }
}
