/*
 * Exposes the slider Health writes the player's current health into.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour {

	public Slider m_Slider;    
}
