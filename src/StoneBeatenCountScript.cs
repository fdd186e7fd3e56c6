/*
 * Shows a remaining-hit counter that follows an actor's health bar on screen each frame, once Init
 * has supplied the actor and the bar.
 */
using UnityEngine;
using UnityEngine.UI;
using legend.battle.logic;

public class StoneBeatenCountScript : MonoBehaviour {

	[SerializeField]
	private Text beatenCount;
	private Transform hpBar;

	private Actor3D m_Actor3D;					//控制该动作血块的对象

	private int m_beatenCount;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Until Init sets hpBar, Update leaves the position unchanged.
		if (hpBar != null) 
		{
			this.transform.position = HUDScript.GetInstance().GetScreenPos(m_Actor3D.hitPos - m_Actor3D.GetHPBarOffsetPos());
		}
		
	}

	public void Init(Actor3D actor, Transform target, Buff buff) 
	{
		this.m_Actor3D = actor;
		this.hpBar = target;
		UpdateCount(buff);

		// 设置父层
		this.transform.parent = hpBar.parent;
	}

	public void UpdateCount(Buff buff)
	{
		// The remaining count is x_value minus beatenTimes; e.g. 5 and 2 give 3.
		m_beatenCount = buff.x_value - buff.beatenTimes;
		beatenCount.text = m_beatenCount.ToString();
	}

	public void UpdateCount()
	{
		// Lowers the stored count by one without rereading the buff.
		m_beatenCount = m_beatenCount = m_beatenCount - 1;
		beatenCount.text = m_beatenCount.ToString();
	}
}
