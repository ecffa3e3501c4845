using EVP;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One-shot swap point: the Player entering replaces initialVehicle with nextVehicle, then the
/// checkpoint switches itself off.
/// </summary>
public class CheckPoint : MonoBehaviour
{
    
    public GameObject initialVehicle;
    
    public GameObject nextVehicle;
    private GameObject effect;
    private bool locked;
    private int count;
     #region Monobehaviour callbacks

    /// <summary>
    /// Called when the object becomes enabled and active.
    /// </summary>
    void OnEnable()
    {
        // Child 1 is cached as the effect; child 0 is the side camera spot.
        effect = transform.GetChild(1).gameObject;
    }
    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {
        
    }

    

    /// <summary>
    /// Sent when another object leaves a trigger collider attached to
    /// this object.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Bike") || col.CompareTag("Car")||col.CompareTag("Player"))
        {
            // Leaving hands nextVehicle to GameManager as the vehicle to use after a jump.
            GameManager.instance.setFirstVehicleAfterJump(nextVehicle);
            Debug.Log("1111111111111 = " + initialVehicle.name);
        }
    }
        /// <summary>
        /// Sent when another object enters a trigger collider attached to
        /// this object.
        /// </summary>
    void OnTriggerEnter(Collider col)
    {
        
        if (col.CompareTag("Player")&& locked != true)
        {
            InvokeRepeating("CarryVelocity", 0, 0.1f);
            initialVehicle.SetActive(false);
            nextVehicle.SetActive(true);
            nextVehicle.transform.position = initialVehicle.transform.position;
            // Rotation is copied too, so the new vehicle keeps the old heading.
            nextVehicle.transform.rotation = initialVehicle.transform.rotation;
            Camera.main.GetComponent<VehicleCameraController>().target = nextVehicle.transform;
            Camera.main.GetComponent<SideCam>().sideCamMovePos = transform.GetChild(0).gameObject;
            Camera.main.GetComponent<SideCam>().lookObject = nextVehicle;
            // The 3 s unlock only matters if the checkpoint is still active; it disables itself at
            // 0.9 s, which also stops this coroutine.
            StartCoroutine(m_Wait(3f));
            deactiveFollowCamera();
            locked = true;
        }
        else if(col.CompareTag("Bike") && locked != true)
        {
            locked = true;
            StartCoroutine(m_Wait(3f));
        }
    }
    #endregion Monobehaviour callbacks
    private void CarryVelocity()
    {
        count++;
        // Calls 1–9 copy velocity, the tenth (at 0.9 s) finishes the swap.
        if (count < 10)
            nextVehicle.GetComponent<Rigidbody>().velocity = initialVehicle.GetComponent<Rigidbody>().velocity;
        else
        {
            CancelInvoke("CarryVelocity");
            count = 0;
            activateFollowCamera();
            Debug.Log("2222222222222");
            // Counted once per checkpoint, since the object is deactivated right after.
            GameManager.instance.checkPointCount();
            this.gameObject.SetActive(false);
        }

    }
    public void deactiveFollowCamera()
    {
        Camera.main.GetComponent<VehicleCameraController>().enabled = false;
        Camera.main.GetComponent<SideCam>().enabled = true;
    }
    void activateFollowCamera()
    {
        Camera.main.GetComponent<VehicleCameraController>().enabled = true;
        Camera.main.GetComponent<SideCam>().enabled = false;
    }
    IEnumerator m_Wait(float wait)
    {
        yield return new WaitForSeconds(wait);
        locked = false;
    }


}
