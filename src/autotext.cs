/*
 * Appends a fixed message to the assigned Text one character every 0.1 seconds from Start. Any
 * existing text is kept rather than cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class autotext : MonoBehaviour {

    public Text txt;
    string myString="Hi this is My first Typing Test! Take 1.";
    char[] lst_char;
	// Use this for initialization
	void Start () 
    {
        lst_char = myString.ToCharArray();
        StartCoroutine("AutoType");
	}
	
    IEnumerator AutoType()
    {
        int i = 0;
        while(i < lst_char.Length)
        {
            txt.text = txt.text + lst_char[i];
               
            yield return new WaitForSeconds(0.1f);
            i++;
        }
    }
}
