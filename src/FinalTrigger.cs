/*
 * Calls GameManager's GameComplete when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class FinalTrigger : MonoBehaviour
{
    private void Start()
    {
    }

    private void OnTriggerEnter(Collider col)
    {
        // Colliders with any other tag are ignored.
        if (col.CompareTag("Player"))
        {
            GameManager.instance.GameComplete();
        }
    }
}
