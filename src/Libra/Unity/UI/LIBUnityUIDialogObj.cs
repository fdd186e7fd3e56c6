/*
 * Opens a dialog prefab that shows the given text, finishes itself when the dialog reports it is
 * over, and then runs the caller's callback.
 */
using UnityEngine;
using UnityEngine.Events;
using Drarador.Unity.UI;

namespace Libra.Unity.UI {
    public class LIBUnityUIDialogObj : LIBUnityUIObj<UIDialogBox> {

        string m_PrefabPath;
        string m_Text;
        UnityAction m_OnDialogOver;
        public LIBUnityUIDialogObj(string prefabPath,string text, UnityAction onDialogOver) {
            this.m_PrefabPath = prefabPath;
            this.m_Text = text;
            // A null callback becomes a no-op so the handler can call it unconditionally.
            this.m_OnDialogOver = onDialogOver != null ? onDialogOver : () =>{ };
        }

        protected override void OnCreate() {

            base.OnCreate();

            SetPrefab(m_PrefabPath, string.Empty);

            UIScript.onDialogOver = () => {
                Finish();
                m_OnDialogOver();
            };

            UIScript.Refresh(new DialogData(m_Text));
        }

        protected override bool GetPop() {

            return true;

        }
    }

}
