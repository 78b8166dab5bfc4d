using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Routes on-screen buttons and the M key to the player's mobile input controller.
/// </summary>
public class TouchUI : MonoBehaviour
{
    /// <summary>
    /// Cached lazily because the player is spawned after the briefing, later than this object's
    /// Start.
    /// </summary>
    private FPSInputControllerMobile mobile;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //Keyboard 'M' zooms
                                            if (Input.GetKeyDown(KeyCode.M))
                                            {
                                                // Looked up again while null, including after the
                                                // player dies and the reference turns null.
                                                if (!mobile) //if reference is null find
                                                {
                                                    if (GameObject.FindGameObjectWithTag("Player"))
                                                    { mobile = GameObject.FindGameObjectWithTag("Player").GetComponent<FPSInputControllerMobile>(); }
                          
                                                }
                                                if (mobile)
                                                {
                                                    mobile.MyZoom();
                                                }
                                            }
    }

    public void Shoot() //fires the weapon, called on button
    {
        if (!mobile) //if reference is null find
        {
            if (GameObject.FindGameObjectWithTag("Player"))
            { mobile = GameObject.FindGameObjectWithTag("Player").GetComponent<FPSInputControllerMobile>(); }
                  
        }
        if (mobile)
            {
                mobile.Shoot();
            }
    }

    public void MyZoomCalled() //zooms the weapon, called on button
    {

        if (!mobile) //if reference is null find
        {
            if (GameObject.FindGameObjectWithTag("Player"))
            { mobile = GameObject.FindGameObjectWithTag("Player").GetComponent<FPSInputControllerMobile>(); }

        }
        if (mobile)
            {
                mobile.MyZoom();
            }


    }
    /// <summary>
    /// Empty; the zoom button path goes through MyZoomCalled.
    /// </summary>
    public void zoom()
    {



    }

}
