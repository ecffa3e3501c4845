/*
 * When this vehicle is enabled, it registers itself with the GameManager singleton: its control
 * type, the controls, the minimap target, its controller component, its audio object and its
 * camera view container.
 */
using UnityEngine;
using EVP;

public class ActivatingVehicleControl : MonoBehaviour
{
    public int controlType;
    #region Monobehaviour callbacks

    /// <summary>
    /// Called when the object becomes enabled and active.
    /// </summary>
    void OnEnable()
    {
        GameManager.instance.m_controlType = controlType;
        GameManager.instance.changeControls(controlType);
        GameManager.instance.setMiniMapTarget(gameObject);
        if (controlType == 0)
        {
            GameManager.instance.bikeScript = GetComponent<BikeControl>();
        }
        else if(controlType == 1)
        {
            GameManager.instance.vc = GetComponent<VehicleController>();
        }
        // Child order matters here: child 0 is taken as the audio object and child 1 as the camera
        // view container.
        GameManager.instance.setAudio(transform.GetChild(0).gameObject);
        // An unset Sound key reads as 0, so audio starts switched off.
        if (PlayerPrefs.GetInt("Sound") == 0)
            GameManager.instance.Audio.SetActive(false);
        else
            GameManager.instance.Audio.SetActive(true);
        GameManager.instance.camViewContainer = transform.GetChild(1).gameObject;
    }
    #endregion Monobehaviour callbacks
}
