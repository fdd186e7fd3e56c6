/*
 * Plays a UI sound effect chosen by soundType through AudioManager. It can play on Start, on
 * enable, on demand, or through a PointDownSoundScript that the enablePointDownSound setter adds
 * or removes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UISoundPlayer : UIBehaviour
{
  	public MenuSoundType soundType;
    public bool playOnStart;
    public bool playOnEnable;

    public bool enablePointDownSound
    {
        set
        {
            // Setting true adds the helper only when it is absent and always points it back at
            // this player. Setting false destroys an existing helper.
            if (value)
            {
                var pointDown = gameObject.GetComponent<PointDownSoundScript>();
                if (pointDown == null)
                {
                    pointDown = gameObject.AddComponent<PointDownSoundScript>();
                }

                pointDown.soundPlayer = this;
            }
            else
            {
                var pointDown = gameObject.GetComponent<PointDownSoundScript>();
                if (pointDown != null)
                {
                    Destroy(pointDown);
                }
            }
        }
    }

    public enum MenuSoundType
    {
        Mute = 0,
        ClickButton,
        ClickEscButton,
        Open,
        ClickToggle,
        GetItem,
        ClickDropdown,
    }

  	public void PlaySound()
  	{
  		string str = string.Empty;
  		switch (soundType)
  		{
			case MenuSoundType.Mute:
	  			break;
			case MenuSoundType.ClickButton:
				str = "Audio/UISFX/Button_Click";
	  			break;
			case MenuSoundType.ClickEscButton:
				str = "Audio/UISFX/ME4";
				break;
			case MenuSoundType.Open:
				str = "Audio/UISFX/ME6";
				break;
			case MenuSoundType.ClickToggle:
				str = "Audio/UISFX/ME5";
				break;
			case MenuSoundType.GetItem:
				str = "Audio/UISFX/ME8";
  				break;
			case MenuSoundType.ClickDropdown:
                str = "Audio/UISFX/ME5";
				break;
  		}

  		// Mute, and any enum value without a case, leaves the path empty and plays nothing.
  		// ClickToggle and ClickDropdown share the same clip.
  		if (!string.IsNullOrEmpty(str))
  		{
  			AudioManager.GetInstance().PlaySound(str);
  		}
 	}

 	public void PlaySoundByToggle(bool isOn)
 	{

 	}

    void Start ()
    {
        if (playOnStart)
        {
            PlaySound();
        }
    }

    /// <summary>
    /// OnEnable runs before Start, so with both flags set the first activation plays the sound
    /// twice.
    /// </summary>
    void OnEnable ()
    {
        if (playOnEnable)
        {
            PlaySound();
        }
    }
}
