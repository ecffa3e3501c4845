/*
 * Lets the player choose one of three control schemes (buttons, steering or tilt) and saves the
 * choice in PlayerPrefs under Control. Each button's sprite array uses index 0 for unpressed and
 * index 1 for pressed. Start reapplies the saved choice, and each click marks the chosen button
 * pressed, resets the other two, saves the index and asks GameManager to update the input type.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlSwitch : MonoBehaviour
{
    public Button Buttons, Steering, Tilt;
    public Sprite[] ButtonsSprites, SteeringSprites, TiltSprites;
    private void Awake()
    {
        // On first run this stores 0 (buttons), so Start always reads a valid index.
        if (!PlayerPrefs.HasKey("Control"))
            PlayerPrefs.SetInt("Control",0);
    }
    private void Start()
    {
        OnClickFunction(PlayerPrefs.GetInt("Control"));
    }
    public void OnClickFunction(int _index)
    {
        switch (_index)
        {
            case 0:
                Buttons.GetComponent<Image>().sprite =ButtonsSprites[1];
                ChangeSpritestoUnPressed(_index);
                PlayerPrefs.SetInt("Control",_index);
            break;
            case 1:
                Steering.GetComponent<Image>().sprite = SteeringSprites[1];
                ChangeSpritestoUnPressed(_index);
                PlayerPrefs.SetInt("Control", _index);
            break;
            case 2:
                Tilt.GetComponent<Image>().sprite = TiltSprites[1];
                ChangeSpritestoUnPressed(_index);
                PlayerPrefs.SetInt("Control", _index);
            break;
            // An out-of-range index changes no sprite or preference, but changeInputType below
            // still runs.
            default:
                Debug.Log("Invalid Control Options");
            break;
        }       
        GameManager.instance.changeInputType();
    }
    /// <summary>
    /// For the chosen index, this puts the other two buttons back to their unpressed sprite.
    /// </summary>
    private void ChangeSpritestoUnPressed(int _index)
    {
        switch (_index)
        {
            case 0:
                Steering.GetComponent<Image>().sprite = SteeringSprites[0];
                Tilt.GetComponent<Image>().sprite = TiltSprites[0];
                break;
            case 1:
                Tilt.GetComponent<Image>().sprite = TiltSprites[0];
                Buttons.GetComponent<Image>().sprite = ButtonsSprites[0];
                break;
            case 2:
                Steering.GetComponent<Image>().sprite = SteeringSprites[0];
                Buttons.GetComponent<Image>().sprite = ButtonsSprites[0];
                break;
            default:
                Debug.Log("InValid Control Option");
                break;
        }
    }
}
