/*
 * Each LateUpdate syncs a light, a collider, a light sprite and an optional mask to the current
 * state. The light shows only while IsOn is set, the held item qualifies, and MainLight is absent
 * or off. Otherwise the collider and mask are enabled instead. SuperOn forces the lit state and
 * stops this syncing, since nothing here clears IsSuperOn.
 */
using UnityEngine;

public class Flashlight : MonoBehaviour {

    public bool IsOn;
    public Light light;
    public GameObject LightCollider;
    public bool IsSuperOn;
    public GameObject LightSprite;
		public bool CatEnable;
		public LightOnOffTouchEventItem MainLight;
		public GameObject Mask;
	
    void LateUpdate()
    {
        if (IsSuperOn == false)
        {
            if (IsOn)
            {
								// Qualifying items are "item_flashlight2", or "item_cat03" when
								// CatEnable is set. Both halves repeat that test and differ only
								// in whether MainLight is null or switched off.
								if((MainLight == null && (ItemController.Instance.CurrentItem == "item_flashlight2" || (ItemController.Instance.CurrentItem == "item_cat03" && CatEnable)))
									||
									MainLight != null && MainLight.IsOn == false && (ItemController.Instance.CurrentItem == "item_flashlight2" || (ItemController.Instance.CurrentItem == "item_cat03" && CatEnable)))
								{
                    light.enabled = true;
                    LightCollider.GetComponent<Collider>().enabled = false;
										if(Mask != null)
										{
											Mask.SetActive(false);
										}
                    LightSprite.SetActive(true);
                }
                else
                {
                    light.enabled = false;
                    LightCollider.GetComponent<Collider>().enabled = true;
										if(Mask != null)
										{
											Mask.SetActive(true);
										}
                    LightSprite.SetActive(false);
                    
                }
                
            }
            else
            {
                light.enabled = false;
                LightCollider.GetComponent<Collider>().enabled = true;
								if(Mask != null)
								{
									Mask.SetActive(true);
								}
                LightSprite.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Off applies the unlit state at once but leaves Mask alone. Unless SuperOn was called, the
    /// next LateUpdate activates it.
    /// </summary>
    public void Off()
    {
        IsOn = false;
        light.enabled = false;
        LightCollider.GetComponent<Collider>().enabled = true;
        LightSprite.SetActive(false);
    }

    /// <summary>
    /// On only sets the flag, and LateUpdate decides whether the light actually turns on.
    /// </summary>
    public void On()
    {
        IsOn = true;
    }

    /// <summary>
    /// SuperOn
    /// </summary>
    public void SuperOn()
    {
        IsSuperOn = true;
        light.enabled = true;
        LightCollider.GetComponent<Collider>().enabled = false;
        LightSprite.SetActive(true);
    }
}
