/*
 * Counts a Text value up from a start number to a target over m_Duration seconds, shown after an
 * optional prefix string.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberLabel : MonoBehaviour
{

        [SerializeField]
        private Text m_TxtNum;

        [SerializeField]
        private float m_Duration = 1f;
	
        private int m_TargetNum;
	
        private int m_CurrentNum;

        private int m_StartNum;

        private int m_Delta;

        private string m_PrevStr;

        private float m_StartTime;

        public void SetPrevStr (string str)
        {
                m_PrevStr = str;
        }

        public void SetTargetNum (int num, int startNum = 0)
        {
                // Resetting to 0 means a target of 0 or less never passes the check in Update, so
                // the text is left unchanged.
                m_CurrentNum = 0;
                m_StartNum = startNum;
                m_TargetNum = num;
                m_Delta = m_TargetNum - m_StartNum;
                m_StartTime = Time.time;
        }

        void OnEnable()
        {
                m_StartTime = Time.time;
        }

        void Update ()
        {
                if (m_CurrentNum < m_TargetNum) {
                        // Counting from 0 to 100 over 1 s shows 25 at 0.25 s; once the target is
                        // reached, the text stops updating.
                        m_CurrentNum = m_StartNum + (int)(m_Delta * (Time.time - m_StartTime) / m_Duration);
                        if (m_CurrentNum > m_TargetNum) {
                                m_CurrentNum = m_TargetNum;
                        }
                        m_TxtNum.text = m_PrevStr + m_CurrentNum;
                }
        }
}
