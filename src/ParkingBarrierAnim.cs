/*
 * Plays the barrier animation forward when the player enters this trigger, and backward from its
 * end when the player leaves.
 */
using UnityEngine;

public class ParkingBarrierAnim : MonoBehaviour
{
    Animation anim;

    void Start()
    {
        // Expects the Animation on this object's second child.
        anim = transform.GetChild(1).gameObject.GetComponent<Animation>();
    }

    void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.tag == "Player")
        {
           anim["ParkingBarrierAnimation"].speed = 1.0f;
           anim.Play();
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            anim["ParkingBarrierAnimation"].speed = -1.0f;
            anim["ParkingBarrierAnimation"].time = anim["ParkingBarrierAnimation"].length;
            anim.Play();
        }
        
    }
}
