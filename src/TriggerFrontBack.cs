/*
 * Reports to the ParkingManager whether the car's Front collider (front-type trigger) or Back
 * collider (back-type trigger) is inside this zone. A static count of Front and Back colliders
 * inside is shared across instances. When the wrong end enters while the count is at least two,
 * the first child of "turnarround" is shown as a warning, and any Front or Back exit hides it.
 */
using UnityEngine;
using UnityEngine.UI;
public class TriggerFrontBack : MonoBehaviour
{
    public ParkingManager manager;
    public TriggerType triggerType;
    private bool frontTrigger;
    private bool backTrigger;
    /// <summary>
    /// Static, so all instances share one count, and each instance's Start resets it to zero.
    /// </summary>
    static int triggerCount = 0;     //Wall arasındaki sayacı tut

    GameObject turnArround;

    void Start()
    {
        triggerCount = 0;  
        turnArround = GameObject.Find("turnarround");   //turnarround objesini bul
    }

    void OnTriggerEnter(Collider col)
    {
        Debug.Log("enter with : " + col.tag);
        if (col.tag == "Front" || col.tag == "Back")
        {
            triggerCount++;
        }
        Debug.Log("triggerCount : " + triggerCount);
        if (triggerType == TriggerType.Front)
        {
            if (col.tag == "Front")
            {
                manager.tFront = true;
            }else if(triggerCount >= 2)
            {
                if (col.tag == "Back")
                {
                    Debug.Log("you parked car incorrectly please reverse it");
                    turnArround.transform.GetChild(0).gameObject.SetActive(true); //ekrana yaz
                }
            }
           
        } else
        {
            if(col.tag == "Back")
            {
                manager.tBack = true;
            }else if(triggerCount >= 2)
            {
                if (col.tag == "Front")
                {
                    Debug.Log("you parked car incorrectly please reverse it");
                    turnArround.transform.GetChild(0).gameObject.SetActive(true); //ekrana yaz
                }
            } 
        }

    }

    void OnTriggerExit(Collider col)
    {
        Debug.Log("exit with : " + col.tag);
        if (col.tag == "Front" || col.tag == "Back")
        {
            triggerCount--;
            turnArround.transform.GetChild(0).gameObject.SetActive(false);
        }

        if (triggerType == TriggerType.Front)
        {
            if (col.tag == "Front")
            {
                manager.tFront = false;
            }
        }
        else
        {
            if (col.tag == "Back")
            {
                manager.tBack = false;
            }
        }

    }

}
