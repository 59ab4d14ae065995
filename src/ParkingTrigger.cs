/*
 * Tells the assigned ParkingManager whether a Player or Trailer collider is inside this zone. It
 * sets one of the manager's flags t0 to t3 while contact lasts and clears it on exit.
 */
using UnityEngine;

public class ParkingTrigger : MonoBehaviour
{
    public int tNum;
    public ParkingManager tManager;

    void OnTriggerStay(Collider col)
    {
        if(col.tag == "Player" || col.tag == "Trailer")
        {
            // tNum runs from 1 to 4 and maps to t0 through t3, so any other value changes nothing.
            if(tNum == 1)
            {
                tManager.t0 = true;
            }else if(tNum == 2)
            {
                tManager.t1 = true;
            }else if(tNum == 3)
            {
                tManager.t2 = true;
            }else if(tNum == 4)
            {
                tManager.t3 = true;
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if(col.tag == "Player"  || col.tag == "Trailer")
        {
            if(tNum == 1)
            {
                tManager.t0 = false;
            }else if(tNum == 2)
            {
                tManager.t1 = false;
            }else if(tNum == 3)
            {
                tManager.t2 = false;
            }else if(tNum == 4)
            {
                tManager.t3 = false;
            }
        }
    }
}
