/*
 * Runs a scripted camera sequence for a skill. PlayAnimation first asks IsEffectAnimationSkill
 * whether the skill's outcome earns the sequence. It then steps through the skill's camera table
 * entries, and SetCameraPos uses each one to reparent the main camera, copy a prefab's pose, aim,
 * shake, pick a backdrop and show or hide caster and targets. Each entry's temporary prefab camera
 * is destroyed when its time runs out, and OnCameraAnimationFinished then restores the camera and
 * HUD. isCameraPlay is read by StartRotate180 and by SpecialSkillEffectScript.OnFinished, and
 * GetInstance returns null until New has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using LitJson;
using g.txt;
using legend.battle.logic;

public class CameraAnimationXScript
{
	protected static CameraAnimationXScript instance;
	protected bool isCameraPlay = false;

	private ActionResult mAr;

	private List<Actor3D> actorList;

	private float mOriginalTimeScale;

	private Vector3[] effectSkyPos = {
				new Vector3(287,333,21), 
				new Vector3(345,73,0),
				new Vector3(283,333,4), 
				new Vector3(283,333,4), 
				new Vector3(283,333,4), 
				new Vector3(283,333,4), 
				new Vector3(283,333,4), 
				new Vector3(283,333,4), 
				new Vector3(283,333,4), 
				new Vector3(283,333,4)
		};
	/// <summary>
	/// Three backdrop objects, created once by LoadEffectSky and indexed by the table's background
	/// value, so that value must be 0, 1 or 2.
	/// </summary>
	private GameObject[] mEffectSky;

	public bool istest = false;

	public static CameraAnimationXScript GetInstance()
	{
		return instance;
	}
	
	/// <summary>
	/// Replaces any previous instance with a fresh one, so cached state such as the backdrop
	/// objects starts empty again.
	/// </summary>
	public static void New()
	{
		instance = null;
		instance = new CameraAnimationXScript ();
	}

	public IEnumerator PlayAnimation(ActionResult ar, TXTFactory.TXTskilleffect seTable)
	{
		actorList = SceneManager3D.GetInstance().actorList;

		mAr = ar;
		// When the skill doesn't qualify, the coroutine ends at once without touching the camera.
		if(IsEffectAnimationSkill(ar))
		{
			isCameraPlay = true;

			LoadEffectSky();

			// The start time is taken once, so each entry's delay is measured from the start of
			// the whole sequence. With delays 1 and 2.5, the first camera lasts about 1 s and the
			// second about 1.5 s more. An entry whose delay has already passed is torn down in the
			// same frame it was set up.
			var time = Time.time;
			var cameralist = SkillCameraReader.GetInstance().GetTableListByID((int)ar.skill.sID);
			for (int j = 0; j < cameralist.Count; j++) {
				Camera aniCamera = SetCameraPos(cameralist[j]);
				while(true)
				{
					if(Time.time - time > cameralist[j].delay)
					{
						// Only the prefab object is destroyed; the main camera keeps the pose it
						// copied until the next entry or Reset.
						UnityEngine.Object.Destroy(aniCamera.gameObject);
						break;
					}
					yield return 0;
				}
			}

			OnCameraAnimationFinished();
		}
	}

	void LoadEffectSky()
	{
		// Created lazily on the first qualifying skill and kept as children of the main camera
		// from then on.
		if (mEffectSky == null) {
			mEffectSky = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				mEffectSky [i] = Util3D.CreatePrefabGameObject ("CameraPath/EffectSky" + i, string.Empty);
				mEffectSky [i].transform.SetParent (Camera.main.transform);
			}
		}
	}

	void SetEffectSkyPos(int bkId)
	{		
		for (int i = 0; i < mEffectSky.Length; i++) {
			mEffectSky [i].SetActive (false);
		}
		// Depth grows as the field of view narrows: 2.41 at 60 degrees, 4.82 at 30.
		mEffectSky [bkId].transform.localPosition = new Vector3 (-0.5f, .35f, 2.41f * (60 / Camera.main.fieldOfView));
		mEffectSky [bkId].transform.localRotation = Quaternion.Euler (0, 180, 0);
		mEffectSky [bkId].SetActive (true);
	}

	Camera SetCameraPos(TXTFactory.TXTskill_camera camera)
	{
		// Requires at least one result with at least one receiver; that first receiver is the
		// reference target for positions 2 to 4.
		int chId = mAr.oneTimeResultList[0].chResultList[0].receiverID;
		string id = camera.camera_id.ToString();
		int bkId = camera.background;
		// An enemy caster uses the enemy camera id and shifts background 1 to 2.
		if (SceneManager3D.GetInstance().IsEnemy (mAr.characterID)) {
			if(bkId==1){
				bkId = camera.background+1;
			}
			id = camera.camera_id_e;
		}
		GameObject obj = Util3D.CreatePrefabGameObject ("CameraPath/Camera" + id, string.Empty);
		Camera cameraCamera = obj.GetComponent<Camera>();

		if(camera.position == 1)
		{
			if (SceneManager3D.GetInstance ().selectLight == null) {
				SceneManager3D.GetInstance ().selectLight = Util3D.CreatePrefabGameObject ("VFX_effect/SelectLight", Vector3.zero, Quaternion.identity, string.Empty);
			}
			Camera.main.transform.SetParent(actorList[mAr.characterID].GetTransform());
			SceneManager3D.GetInstance ().selectLight.transform.position = actorList [mAr.characterID].GetPosition () + new Vector3(0, 4f, 0);
		}
		else if(camera.position == 2)
		{
			Camera.main.transform.SetParent(actorList[chId].GetTransform());
		}
		else if(camera.position == 3)
		{
			// Rounds the receiver down to its group of three and takes the last slot: receiver 4
			// gives 3 + 2 = 5.
			int tarrow = chId/3*3 + 2;
			Camera.main.transform.SetParent(SceneManager3D.GetInstance().positions[tarrow]);
		}
		else if(camera.position == 4)
		{
			// Receivers 6 to 11 map to slots 6 to 8 and receivers 0 to 5 to slots 0 to 2; receiver
			// 10, for example, matches i = 7.
			for(int i=6; i<9; i++)
			{
				if(chId==i || chId==(i+3))
				{
					Camera.main.transform.SetParent(SceneManager3D.GetInstance().positions[i]);
					break;
				}
			}
			for(int i=0; i<3; i++)
			{
				if(chId==i || chId==(i+3))
				{
					Camera.main.transform.SetParent(SceneManager3D.GetInstance().positions[i]);
					break;
				}
			}
		}		
		else if(camera.position == 0)
		{
			if (SceneManager3D.GetInstance ().IsEnemy (mAr.characterID)) {
				Camera.main.transform.SetParent (SceneManager3D.GetInstance ().positions [3]);
			} else {
				Camera.main.transform.SetParent (SceneManager3D.GetInstance ().positions [9]);
			}
		}

		//æºä½åæ°è¿æ»¤
		Camera.main.transform.localRotation = obj.transform.localRotation;
		// The prefab only supplies a local pose relative to the chosen parent. Once copied it is
		// hidden, and PlayAnimation destroys it later.
		Camera.main.transform.localPosition = obj.transform.localPosition;
		SceneManager3D.GetInstance ().UpdateFov (cameraCamera.fieldOfView);

		obj.SetActive (false);
		// Camera id 5 adds a 180 degree roll spread over the next frames.
		if(camera.camera_id==5) {
			SceneManager3D.GetInstance().StartCoroutine(StartRotate180(Camera.main.transform));
		}

		if(camera.focus==1)
		{
			var lookat = actorList[mAr.characterID].bipObj.transform;
			// For these two character types the look target is the first child of the bip object.
			if (mAr.cType == CharacterType.Loki4 || mAr.cType == CharacterType.Loki5) {
				lookat = lookat.GetChild (0);
			}

			if(Camera.main.gameObject.GetComponent<LookAtTarget>()==null)
			{
				var la = Camera.main.gameObject.AddComponent<LookAtTarget> ();
				la.SetTarget (lookat, new Vector3 (camera.x, camera.y, camera.z));
			} else {
				var la = Camera.main.gameObject.GetComponent<LookAtTarget> ();
				la.SetTarget (lookat, new Vector3 (camera.x, camera.y, camera.z));
			}
		} else {
			if(Camera.main.gameObject.GetComponent<LookAtTarget>()!=null)
			{
				UnityEngine.Object.Destroy(Camera.main.gameObject.GetComponent<LookAtTarget>());
			}
		}

		//éå¤´æå¨
		if(camera.shock!=0) {
			// The entry's delay value is passed as the shake argument.
			CameraShakeScript2.GetInstance().shakeCamera(camera.delay);
		}

		//è®¾ç½®ææ·æ¹å SH
		SetSelfTargetSH (camera);

		//ãè§è²ãæ¹ååºåºåé
		SetEffectSkyPos(bkId);

		return cameraCamera;
	}

	//è®¾ç½®æ·æ¹ãç®æ SH
	void SetSelfTargetSH(TXTFactory.TXTskill_camera camera)
	{
		//ãææ·æ¹ã
		if (camera.caster == 1) {
			SpecialSkillEffectScript.GetInstance().ShowSelf ();
		} else {
			SpecialSkillEffectScript.GetInstance().HideSelf ();
		}
		//ãç®æ ã
		if (camera.receiver == 1) {
			SpecialSkillEffectScript.GetInstance().ShowTarget ();
		} else {
			SpecialSkillEffectScript.GetInstance().HideTarget ();
		}
	}

	/// <summary>
	/// Rolls 12 degrees about local Z each frame, so the 15th step reaches 180 and stops. It also
	/// stops early once the sequence is no longer playing.
	/// </summary>
	public IEnumerator StartRotate180(Transform camera) {
		float initY = 0;
		while(IsPlaying()) {	
			camera.Rotate (0, 0, 12, Space.Self);
			initY += 12f;
			if (initY >= 180)
				break;
			yield return 0;
		}
	}

	//æ¯å¦æ¯æåææ ¼
	public bool IsEffectAnimationSkill(ActionResult ar) {
		// Test mode makes every skill qualify.
		if (istest == true)
			return true;
		var cameraTable = SkillCameraReader.GetInstance().GetTable((int)CameraTableType.DirtNever,(int)ar.skill.sID);
		bool isCritical = false;
		bool isDead = false;
		// Only skills with a table entry of this type and a non-zero delay can qualify.
		if (cameraTable != null && cameraTable.delay != 0) {
			//ç¬¬ä¸åºåæåææ ¼
			if (GameApp.GetInstance ().GetBattleManager ().GetAliveMembers (SkillDistanceType.All) == 0) {
				// Qualifies outright when the battle manager reports no alive members.
				return true;
			}

			for (int k = 0; k < ar.oneTimeResultList.Count; k++) {
				foreach (CharacterResult chResult in ar.oneTimeResultList[k].chResultList) {
					Actor3D target = SceneManager3D.GetInstance ().actorList [chResult.receiverID];

					//HP<30% çç»èè§£æå¬ç¬å¯ä»¥åæåææ ¼
					if (!target.IsEnemy () && !SceneManager3D.GetInstance ().IsEnemy (ar.characterID)) {
						// When target and caster are both on the player side, a target below 30%
						// of max HP qualifies at once: with max 1000, HP 299 passes and 300
						// doesn't.
						if (target.hp < target.GetMaxHp () * 0.3f) {
							return true;
						}
					} else {
						if (chResult.isCriticalHit)
							isCritical = true;
						if (chResult.isDead)
							isDead = true;
					}
				}
			}	

			// Otherwise both a critical hit and a death are needed, though they may come from
			// different receivers or results.
			if (isCritical && isDead)
				return true;

		}
		return false;
	}	

	private void OnCameraAnimationFinished()
	{
		// Reset clears isCameraPlay first, and SpecialSkillEffectScript.OnFinished only restores
		// the scene when that flag is false.
		Reset ();
		SpecialSkillEffectScript.GetInstance ().OnFinished ();
		Debug.Log ("The animation has finished");
	}

	public bool IsPlaying()
	{
		return isCameraPlay;
	}

	//éç½®
	private void Reset()
	{
		isCameraPlay = false;

		// Relies on LoadEffectSky having run, which PlayAnimation does before any camera entry.
		for (int i = 0; i < mEffectSky.Length; i++) {
			mEffectSky [i].SetActive (false);
		}
		SceneManager3D.GetInstance ().ResetCamera ();	
		// Detaches the main camera from the actor or slot it followed.
		Camera.main.transform.SetParent(null);
		HUDScript.GetInstance ().Show ();
		if(Camera.main.gameObject.GetComponent<LookAtTarget>()!=null)
		{
			UnityEngine.Object.Destroy(Camera.main.gameObject.GetComponent<LookAtTarget>());
		}
	}
}
