using EVP;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trigger that swaps Bike and Car in place, whichever of the two enters.
/// </summary>
public class Change : MonoBehaviour
{
    public GameObject Bike;
    public GameObject Car;
    private bool locked;
    private int count;
    #region Monobehaviour callbacks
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
        
        if (col.CompareTag("Bike")|| col.CompareTag("Car"))
        {
            
            Debug.Log("DDDDDDDDDDDDDD");
        }
    }
        /// <summary>
        /// Sent when another object enters a trigger collider attached to
        /// this object.
        /// </summary>
    void OnTriggerEnter(Collider col)
    {
        // locked blocks further swaps for 3 s (m_Wait), so the vehicle just activated inside the
        // trigger does not swap straight back.
        if(col.CompareTag("Car")&&locked != true)
        {
            
            // Runs at 0, 0.1 … 0.9 s: nine calls copy velocity, the tenth restores the follow
            // camera, so the side camera shows for about 0.9 s.
            InvokeRepeating("CarryVelocityToBike", 0, 0.1f);
            Car.SetActive(false);
            Bike.SetActive(true);
            Bike.transform.position = Car.transform.position;
            locked = true;
            Camera.main.GetComponent<VehicleCameraController>().target = Bike.transform;
            // Child 0 of this trigger is where the side camera moves to.
            Camera.main.GetComponent<SideCam>().sideCamMovePos = transform.GetChild(0).gameObject;
            Camera.main.GetComponent<SideCam>().lookObject = Bike;
            GameManager.instance.changeControls(0);
            deactiveFollowCamera();
            StartCoroutine(m_Wait(3f));
        }
        else if(col.CompareTag("Bike") && locked != true)
        {
            
            InvokeRepeating("CarryVelocityToCar", 0, 0.1f);
            Bike.SetActive(false);
            Car.SetActive(true);
            Car.transform.position = Bike.transform.position;
            locked = true;
            Camera.main.GetComponent<VehicleCameraController>().target = Car.transform;
            Camera.main.GetComponent<SideCam>().lookObject = Car;
            Camera.main.GetComponent<SideCam>().sideCamMovePos = transform.GetChild(0).gameObject;
            GameManager.instance.changeControls(1);
            deactiveFollowCamera();
            StartCoroutine(m_Wait(3f));
        }    
    }
    #endregion Monobehaviour callbacks

    /// <summary>
    /// count is shared with CarryVelocityToCar; only one runs at a time because the 3 s lock
    /// outlasts the 0.9 s cycle.
    /// </summary>
    private void CarryVelocityToBike()
    {
        // Reset to 0 on finish so the next swap again gets nine velocity copies.
        count++;
       
        if (count < 10)
        {
            Bike.GetComponent<Rigidbody>().velocity = Car.GetComponent<Rigidbody>().velocity;
        }                       
        else
        {
           
            CancelInvoke("CarryVelocityToBike");
            count = 0;
            activateFollowCamera();
            Debug.Log("RRRRRRRRRRRRRRR");

        }
    }
    private void CarryVelocityToCar()
    {
        count++;

        if (count < 10)
        {
            Car.GetComponent<Rigidbody>().velocity = Bike.GetComponent<Rigidbody>().velocity;
        }
        else
        {

            CancelInvoke("CarryVelocityToCar");
            count = 0;
            activateFollowCamera();
            Debug.Log("RRRRRRRRRRRRRRR");
        }
    }
    /// <summary>
    /// Follow and side cameras are toggled together so exactly one drives Camera.main.
    /// </summary>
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
