using UnityEngine;

using Libra.Unity.UI;

public class BackUIScript : UIMenuBase
{
    public GameObject backBtn;
    // Use this for initialization
    void Start()
    {
        AddBtnDelegateEvent(backBtn, OnBackBtn);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnBackBtn(GameObject _obj)
    {
        Debug.Log("exit");
        // Loads by name; "Menu" must be in the build's scene list.
        Application.LoadLevel("Menu");
    }
}
