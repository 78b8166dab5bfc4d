/*
 * Types a message into a UI Text one character at a time. Type starts TypeText, which replaces the
 * text with a single space and then appends one letter every 0.02 seconds. ToggleCorot halts any
 * typing still running on this component.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Text_Editer : MonoBehaviour 
{
private string mess;
private float delay=0.02f;
public static bool Isclear=false;
    // Use this for initialization
    void Start () 
	{

      	}		
		
    
  public void Type(GameObject text,string message)
  {
		 mess=message;
		 StartCoroutine(TypeText(text,mess));

  }


  IEnumerator TypeText(GameObject text,string message)
  {

		  Text txt=text.GetComponent<Text>();
		  txt.text=" ";
		  
		  foreach(char letter in message.ToCharArray())
		  {
			txt.text+=letter;
			yield return new WaitForSeconds(delay);
		  }

  }
  
  public void ToggleCorot()
  {
	  StopAllCoroutines();

  }
    
}
