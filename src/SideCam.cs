using UnityEngine;

/// <summary>
/// Side view of a vehicle swap: while enabled, the camera stands at sideCamMovePos and faces
/// lookObject.
/// </summary>
public class SideCam : MonoBehaviour
{
    public GameObject sideCamMovePos;
    public GameObject lookObject;

    void LateUpdate()
    {
        transform.position = sideCamMovePos.transform.position;
        transform.LookAt(lookObject.transform);
    }
}
