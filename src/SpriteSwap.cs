/*
 * Sets each level button's sprite from the Unlocked_levels preference, at Start and whenever Swap
 * is called again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteSwap : MonoBehaviour
{

	public Button[] buttons;
	public Sprite locked;
	public Sprite[] unlocked;

	// Use this for initialization
	void Start() 
	{
		Swap ();
				
	}

	public void Swap()
	{
		for (int i = 0; i < buttons.Length; i++) 
		{
			Image image = buttons [i].GetComponent<Image>();
			
			if (i == 0) 
			{
				image.sprite=unlocked[i];
				
			}
			
			else if (i+1 <= PlayerPrefs.GetInt ("Unlocked_levels")) 
			{
				image.sprite = unlocked[i];
			} 
			else 
			{
				image.sprite = locked;
			}
		}
	}

}
