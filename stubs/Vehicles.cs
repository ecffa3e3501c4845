// Stand-ins for the vehicle, bike, steering-wheel and minimap assets: not their physics or drawing,
// only the fields the game's scripts set and read, and ResetVehicle.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float steerInput, throttleInput;

        /// <summary>Sets the car upright on its heading and stops it.</summary>
        public void ResetVehicle()
        {
            transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public enum Mode { SmoothFollow, Fixed }
        public Mode mode;
        public Transform target, targetFixedPosition;
    }
}

public class VehicleNitro : MonoBehaviour
{
    public bool isNitro;
}

public class BikeControl : MonoBehaviour
{
    public class BikeSetting
    {
        public bool automaticGear = true;
    }

    public BikeSetting bikeSetting = new BikeSetting();
    public float steer, accelFwd, accelBack, steerAmount, speed, motorRPM, powerShift;
    public bool brake, shift, NeutralGear;
    public int currentGear;
}

public static class SteeringWheel
{
    /// <summary>The wheel's angle, set by the player's drag.</summary>
    public static float angle;
    public static float maximumSteeringAngle = 200;

    public static float GetClampedValue()
    {
        return Mathf.Clamp(angle / maximumSteeringAngle, -1, 1);
    }
}

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}
