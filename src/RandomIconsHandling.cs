using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cross-promotion icon: while started, shows a random one of icons every interval seconds.
/// </summary>
public class RandomIconsHandling : MonoBehaviour
{
    public Image icon;
    public Sprite[] icons;
    public float interval = 2f;

    public void StartUpdateIcon()
    {
        InvokeRepeating("UpdateIcon", 0, interval);
    }

    public void StopUpdateIcon()
    {
        CancelInvoke("UpdateIcon");
    }

    void UpdateIcon()
    {
        icon.sprite = icons[Random.Range(0, icons.Length)];
    }
}
