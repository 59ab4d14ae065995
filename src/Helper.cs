/*
 * Keeps an object level and turned toward the object tagged ParkPlace, and hides its child mesh
 * once it is within DistanceToHide of that target. Start removes it in the Garage scene; otherwise
 * it waits briefly, then finds the target and sets Started, and Update does nothing until Started
 * is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Helper : MonoBehaviour
{
    GameObject Target;
    public float DistanceToHide;
    bool Started;

    IEnumerator Start()
    {

        if (SceneManager.GetActiveScene().name == "Garage")
        {
            Destroy(gameObject);
        }

        yield return new WaitForSeconds(0.02f);
        Started = true;
        Target = GameObject.FindGameObjectWithTag("ParkPlace");
    }
    void Update()
    {
        if (Started)
        {
            Vector3 v = transform.rotation.eulerAngles;
            v.x = 0;
            v.z = 0;
            transform.rotation = Quaternion.Euler(v);
            if (Target)
            {
                // Once the mesh is hidden, the branch below no longer turns the object, and
                // nothing shown here turns the mesh back on.
                if (Vector3.Distance(transform.position, Target.transform.position) <= DistanceToHide)
                {
                    GetComponentInChildren<MeshRenderer>().enabled = false;
                }
                else
                {
                    transform.LookAt(Target.transform.position);
                }
            }
        }
    }
}
