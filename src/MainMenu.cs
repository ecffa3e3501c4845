/*
 * Handles the main menu: it shows one panel at a time, dispatches button events by name, and saves
 * the control choice and the sound and music toggles to PlayerPrefs for later scenes. If the
 * remove-ads purchase has been made, the remove-ads button is hidden at start.
 */
using EVP;
using Sdkbox;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

    public GameObject[] panels;


    public AudioSource music_source;
    public AudioSource sound_source;

    public GameObject btnRemoveAds;





    public Sprite[] s_sound;
    public Sprite[] s_music;

    private void Start()
    {


        activatingPanels(0);

        //Remove Ads
        if (PluginsInitialization.isRemoveAds)
        {

            PurchaseRemoveAds();
        }

    }

    /// <summary>
    /// Shows panels[val] and hides the rest; the buttons below use 0 for the main panel, 1 for
    /// settings, 2 for exit and 3 for the store.
    /// </summary>
    public void activatingPanels(int val)
    {


        for (int i = 0; i < panels.Length; i++)
        {

            if (i == val)
            {
                panels[i].SetActive(true);
            }
            else
            {

                panels[i].SetActive(false);

            }
        }

    }



    //In App Purchases
    public void Restore()
    {
    }

    public void PurchaseRemoveAds()
    {
        btnRemoveAds.SetActive(false);
    }


    public RandomIconsHandling randomIcon;

    public void btnEvents(string name)
    {

        if (name == "Play")
        {

            // Loads the next scene in build order.
            Application.LoadLevel(Application.loadedLevel + 1);

        }
        else if (name == "RateUs")
        {
            if (PluginsInitialization.isPluginInitialized)
            {

                Application.OpenURL(ConsoliAds.Instance.RateUsURL());

            }
        }
        else if (name == "Exit")
        {
            // Opening the exit panel starts the icon updates, and Home stops them again.
            randomIcon.StartUpdateIcon();
            activatingPanels(2);
        }
        else if (name == "Home")
        {
            randomIcon.StopUpdateIcon();
            activatingPanels(0);
        }

        else if (name == "Yes")
        {

            Application.Quit();
        }
        else if (name == "Settings")
        {

            activatingPanels(1);
        }

        else if (name == "Steering")
        {

            // The control choice is stored under "Control", which the gameplay reads: 0 buttons, 1
            // steering, 2 tilt.
            PlayerPrefs.SetInt("Control", 1);

        }

        else if (name == "Buttons")
        {

            PlayerPrefs.SetInt("Control", 0);
        }

        else if (name == "Tilt")
        {

            PlayerPrefs.SetInt("Control", 2);
        }


        else if (name == "MoreApps")
        {

            if (PluginsInitialization.isPluginInitialized)
            {

                Application.OpenURL(ConsoliAds.Instance.MoreFunURL());

            }
        }


        else if (name == "1")
        {

            Application.OpenURL("https://store.example/app/game-one");
        }
        else if (name == "2")
        {

            Application.OpenURL("https://store.example/app/game-two");
        }

        else if (name == "3")
        {

            Application.OpenURL("https://store.example/app/game-three");
        }


        else if (name == "Store")
        {


            activatingPanels(3);

        }

        else if (name == "ExitExit")
        {


            Application.Quit();
        }


        else if (name == "Music")
        {
            // Flips the stored flag between 0 and 1; a missing key reads as 0, so the first press
            // turns music on. The source is muted whenever the flag is 0.
            PlayerPrefs.SetInt("Music", PlayerPrefs.GetInt("Music") == 1 ? 0 : 1);
            music_source.mute = PlayerPrefs.GetInt("Music") == 0;
        }
        else if (name == "Sound")
        {
            // Same toggle for sound effects; IsMute reads the same key.
            PlayerPrefs.SetInt("Sound", PlayerPrefs.GetInt("Sound") == 1 ? 0 : 1);
            sound_source.mute = PlayerPrefs.GetInt("Sound") == 0;
        }







    }





}
