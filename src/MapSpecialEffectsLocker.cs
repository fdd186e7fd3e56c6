/*
 * Shows the locked or unlocked look of map regions, addressed by one region index shared across
 * the parallel arrays regionBreathe, effectArray, regionObj, openEffect and nameLabels. Locking
 * hides a region's effect, shows the lock image (child 1 of its name label) and darkens the tint
 * of its renderers. Unlocking restores a white tint and shows child 0 instead. Regions 2, 4, 6, 7,
 * 9, 11, 12 and 13 also tint an extra group of child objects, and region 9 toggles its flowers.
 * SetCloudMaskAnimation plays the unlock as a timed coroutine and invokes onOpenRegionCallBack at
 * its end.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Libra.Unity.UI;

public class MapSpecialEffectsLocker : MonoBehaviour {

    /// <summary>
    /// Breathing components are disabled in Start and then switched per region by
    /// RegionBreatheEnable and RegionBreatheDisable; null slots are ignored.
    /// </summary>
    public RendererBreathe[] regionBreathe;

    public GameObject[] effectArray;
    public GameObject[] regionObj;
    public GameObject[] openEffect;

    public GameObject[] nameLabels;
    public GameObject[] iceChildren;
    public GameObject[] relicChildren;
    public GameObject[] graveChildren;

    public GameObject[] palaceChildren;
    public GameObject[] riverChildren;

    public GameObject[] riverFlower;
    public GameObject[] swapChildren;

    public GameObject[] oldTempleChildren;

    public GameObject[] oldCityChildren;

    public GameObject lockImgEffect;

    /// <summary>
    /// Invoked, if set, at the end of the unlock coroutine, after the lock image has started its
    /// final fade.
    /// </summary>
    public delegate void OpenRegionCallBack();
    public OpenRegionCallBack onOpenRegionCallBack;
    // Use this for initialization
    void Start () {
        for (int i = 0; i < regionBreathe.Length; i++) {
            if (regionBreathe[i] != null) {
                regionBreathe[i].enabled = false;
            }
        }
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    public void RegionBreatheEnable(int index) {
        if (regionBreathe[index] != null) {
            regionBreathe[index].enabled = true;
        }
    }


    public void RegionBreatheDisable(int index) {
        if (regionBreathe[index] != null) {
            regionBreathe[index].enabled = false;
        }
    }

    /// <summary>
    /// Hides the region effect, swaps the name label to its lock image and scales that image to
    /// 1.15 on every axis.
    /// </summary>
    public void LockEffect(int index) {
        effectArray[index].SetActive(false);
        nameLabels[index].transform.GetChild(0).gameObject.SetActive(false);
        nameLabels[index].transform.GetChild(1).gameObject.SetActive(true);
        nameLabels[index].transform.GetChild(1).localScale = new Vector3(1.15f/1.0f, 1.15f / 1.0f, 1.15f / 1.0f);
    }

    /// <summary>
    /// Reverses the child swap done by LockEffect but leaves the lock image's scale as it is.
    /// </summary>
    public void UnlockEffect(int index) {
        effectArray[index].SetActive(true);
        nameLabels[index].transform.GetChild(0).gameObject.SetActive(true);
        nameLabels[index].transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Type 1 tints with grey 123/255 and any other value uses the darker 30/255. An index with no
    /// case below only tints regionObj.
    /// </summary>
    public void LockRegionColor(int index, int type = 1) {
		LockEffect(index);
		SetLockObj(regionObj[index], type);
		switch (index)
		{
		    case 2:
		        for (int i = 0; i < iceChildren.Length; i++)
		        {
		            SetLockObj(iceChildren[i], type);
		        }
		        break;
		    case 4:
		        for (int i = 0; i < relicChildren.Length; i++)
		        {
		            SetLockObj(relicChildren[i], type);
		        }
		        break;
		    case 6:
		        for (int i = 0; i < graveChildren.Length; i++)
		        {
		            SetLockObj(graveChildren[i], type);
		        }
		        break;
		    case 7:
		        for (int i = 0; i < palaceChildren.Length; i++)
		        {
		            SetLockObj(palaceChildren[i], type);
		        }
		        break;
		    case 9:
		        for (int i = 0; i < riverChildren.Length; i++)
		        {
		            SetLockObj(riverChildren[i], type);
		        }
		        // River flowers are hidden while region 9 is locked and are shown again by
		        // UnlockRegionColor.
		        for (int i = 0; i < riverFlower.Length; i++)
		        {
		            riverFlower[i].SetActive(false);
		        }
		        break;
		    case 11:
		        for (int i = 0; i < swapChildren.Length; i++)
		        {
		            SetLockObj(swapChildren[i], type);
		        }
		        break;
		    case 12:
		        for (int i = 0; i < oldTempleChildren.Length; i++)
		        {
		            SetLockObj(oldTempleChildren[i], type);
		        }
		        break;
		    case 13:
		        for (int i = 0; i < oldCityChildren.Length; i++)
		        {
		            SetLockObj(oldCityChildren[i], type);
		        }
		        break;
		}

	}

	void SetLockObj(GameObject obj, int type = 1) {
		// Unity's Renderer.materials gives this renderer its own material instances, so the tint
		// change does not spread to other objects that share the material.
		Material[] mats = obj.GetComponent<Renderer>().materials;
		if(type == 1) {
			for(int matcnt = 0, matlen = mats.Length; matcnt < matlen; matcnt ++) {
				mats[matcnt].SetColor("_TintColor", new Color(123f/255f, 123f/255f, 123f/255f));
			}
		} else {
			for(int matcnt = 0, matlen = mats.Length; matcnt < matlen; matcnt ++) {
				mats[matcnt].SetColor("_TintColor", new Color(30f/255f, 30f/255f, 30f/255f));
			}
		}
	}

    public void SetCloudMaskAnimation(int index) {
		StartCoroutine(OpenRegionEffectPlay(index));
    }

	/// <summary>
	/// The waits add up to 0.3 + 4 x 0.1 + 0.1 + 0.15 + 0.05 + 0.15 + 0.45 = 1.6 seconds before the
	/// callback. Each wait matches the duration of the tween before it, so the steps play one after
	/// another.
	/// </summary>
	IEnumerator OpenRegionEffectPlay(int index)
	{
		UnlockRegionColor(index);

        UnlockEffect(index);
        // UnlockEffect hides the lock image, so it is switched back on here to be animated before
        // it fades out.
        nameLabels[index].transform.GetChild(1).gameObject.SetActive(true);
        Transform lockImgTF = nameLabels[index].transform.GetChild(1);
        lockImgTF.localScale = new Vector3(1.15f / 1.0f, 1.15f / 1.0f, 1.15f / 1.0f);

        yield return new WaitForSeconds(0.3f);
        // Four relative 20 degree turns alternate direction, shaking the lock and leaving its
        // rotation where it started.
        lockImgTF.DORotate(new Vector3(0f,0f,20f),0.1f).SetRelative();
        yield return new WaitForSeconds(0.1f);                              
        lockImgTF.DORotate(new Vector3(0f, 0f, -20f), 0.1f).SetRelative();
        yield return new WaitForSeconds(0.1f);                              
        lockImgTF.DORotate(new Vector3(0f, 0f, 20f), 0.1f).SetRelative();
        yield return new WaitForSeconds(0.1f);                              
        lockImgTF.DORotate(new Vector3(0f, 0f, -20f), 0.1f).SetRelative();
        yield return new WaitForSeconds(0.1f);

        // The lock squashes to half height, stretches to 1.5 and hops up 10 units before it opens.
        lockImgTF.DOScaleY(0.5f, 0.1f);
        yield return new WaitForSeconds(0.1f);

        lockImgTF.DOScaleY(1.5f, 0.15f);
        yield return new WaitForSeconds(0.15f);

        lockImgTF.DOLocalMoveY(10f,0.05f).SetRelative();
        yield return new WaitForSeconds(0.05f);


        AudioManager.GetInstance().PlaySound("Audio/E102");

        // The sprite switches to "lock2" and lockImgEffect is moved under the lock image so that
        // it follows it. Its local position is set after reparenting because assigning
        // transform.parent keeps the world position.
        lockImgTF.GetComponent<UnityEngine.UI.Image>().SetImage("lock2");
        lockImgEffect.transform.parent = lockImgTF;
        lockImgEffect.transform.localPosition = new Vector3(-10f, 11f, 0f);
        lockImgEffect.SetActive(true);

        lockImgTF.DOScaleY(1.15f, 0.15f);
        yield return new WaitForSeconds(0.15f);
		
		// The region's openEffect is enabled only after the lock has settled back to a height of
		// 1.15.
		openEffect[index].SetActive(true);

        yield return new WaitForSeconds(0.45f);
        lockImgTF.GetComponent<UnityEngine.UI.Image>().DOFade(0f, 0.5f);
        lockImgTF.DOLocalMoveY(-10f, 0.5f).SetRelative();

        // The callback fires right after the 0.5 second fade and slide start, so both are still
        // running when it is called.
        if(onOpenRegionCallBack != null)
        onOpenRegionCallBack();
    }

	public void UnlockRegionColor(int index)
	{
		// Mirrors LockRegionColor with a white tint but does not touch effects or labels; the
		// coroutine handles those through UnlockEffect.
		SetUnLockObj(regionObj[index]);
		switch (index)
		{
		    case 2:
		        for (int i = 0; i < iceChildren.Length; i++)
		        {
		            SetUnLockObj(iceChildren[i]);
		        }
		        break;
		    case 4:
		        for (int i = 0; i < relicChildren.Length; i++)
		        {
		            SetUnLockObj(relicChildren[i]);
		        }
		        break;
		    case 6:
		        for (int i = 0; i < graveChildren.Length; i++)
		        {
		            SetUnLockObj(graveChildren[i]);
		        }
		        break;
		    case 7:
		        for (int i = 0; i < palaceChildren.Length; i++)
		        {
		            SetUnLockObj(palaceChildren[i]);
		        }
		        break;
		    case 9:
		        for (int i = 0; i < riverChildren.Length; i++)
		        {
		            SetUnLockObj(riverChildren[i]);
		        }
		        for (int i = 0; i < riverFlower.Length; i++)
		        {
		            riverFlower[i].SetActive(true);
		        }
		        break;
		    case 11:
		        for (int i = 0; i < swapChildren.Length; i++)
		        {
		            SetUnLockObj(swapChildren[i]);
		        }
		        break;
		    case 12:
		        for (int i = 0; i < oldTempleChildren.Length; i++)
		        {
		            SetUnLockObj(oldTempleChildren[i]);
		        }
		        break;
		    case 13:
		        for (int i = 0; i < oldCityChildren.Length; i++)
		        {
		            SetUnLockObj(oldCityChildren[i]);
		        }
		        break;
		}
	}
	

	void SetUnLockObj(GameObject obj)
	{
		Material[] mats = obj.GetComponent<Renderer>().materials;
		foreach(Material mat in mats)
		{
			// White replaces the grey tints set by SetLockObj.
			mat.SetColor("_TintColor", new Color(255f / 255f, 255f / 255f, 255f / 255f));
		}
	}

}
