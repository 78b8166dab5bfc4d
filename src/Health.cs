using UnityEngine;

/// <summary>
/// Player health; the slider shows the raw value, starting at 100.
/// </summary>
public class Health : MonoBehaviour {

	public float m_StartingHealth = 100f;       
	
	public Texture blood;
	
	private HealthBar bar;
	private float m_CurrentHealth;              
	private bool m_Dead;

	private GameObject bloodimg;

	

	// Use this for initialization
	void Start () 
	{

		bloodimg = GameObject.Find("Blood");
		bloodimg.SetActive(false);
		bar = GameObject.Find("GameManager").GetComponentInChildren<HealthBar>();
		m_CurrentHealth = m_StartingHealth;  
		m_Dead = false;              

		SetHealthUI();
	}
	
	public void TakeDamage(float amount)//damage player 
	{
		// Every hit shows the overlay for 0.3 s; a hit during that time starts another hide timer.
		ShowBlood();
		Invoke("hideBlood", 0.3f);
		// Reduce current health by the amount of damage done.
		m_CurrentHealth -= amount;
		
		// Change the UI elements appropriately.
		SetHealthUI();
		
		// If the current health is at or below zero and it has not yet been registered, call OnDeath.
		if(m_CurrentHealth <= 0f && !m_Dead)
		{
			OnDeath();
		}
	}
	
	
	void SetHealthUI()
	{
		// Set the slider's value appropriately.
		bar.m_Slider.value = m_CurrentHealth;
	}

	public void OnDeath() //destroy 
	{
		m_Dead = true;
		// GameController counts the level as failed once the object tagged "Player" is gone.
		Destroy(gameObject);
	}

	
	void ShowBlood()
	{
		if(!bloodimg.activeSelf) 
		{
			bloodimg.SetActive(true);
		}
		
	}
	
	void hideBlood()
	{
		if(bloodimg.activeSelf)
		{
			bloodimg.SetActive(false);
		}
	}
}
