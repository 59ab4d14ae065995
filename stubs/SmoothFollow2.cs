// Stand-in for the camera-follow script: keeps the camera behind and above its target, looking at it.
using UnityEngine;

public class SmoothFollow2 : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        if (!target) return;
        transform.position = target.position - target.forward * 6 + Vector3.up * 3;
        transform.LookAt(target.position);
    }
}
