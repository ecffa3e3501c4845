/*
 * Shows a consent screen on first launch and loads scene 1 after it closes. Analytics is
 * initialized in Awake. If consent was saved earlier, OnEnable hides the screen at once and
 * initializes the ad plugin. Otherwise the screen stays up until Ok saves consent and hides it. In
 * both cases, disabling the object schedules the scene load after LoadingWaitTime seconds.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class UserConsent : MonoBehaviour
{
    public StudioPrivacyPolicy Policy;
    [Range(0f, 10f)]
    public float LoadingWaitTime = 5f;

    private void Awake()
    {
        GameAnalytics.Initialize();
    }

    private void OnEnable()
    {
        // A missing UserConsent key reads as 0, so the first launch shows the screen.
        if (PlayerPrefs.GetInt("UserConsent") == 0)
            gameObject.SetActive(true);
        else
        {
            gameObject.SetActive(false);
            ConsoliAds.Instance.initialize(true);
            PluginsInitialization.isPluginInitialized = true;
        }
    }

    private void OnDisable()
    {
        // Deactivating the object, from OnEnable or from Ok, is what triggers the scene load.
        Invoke("LoadMainScene", LoadingWaitTime);
    }

    private void LoadMainScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    private void OpenLinks(StudioPrivacyPolicy _policy)
    {
        string _linkString = string.Empty;
        switch (_policy)
        {
            case StudioPrivacyPolicy.ObroLix:
                _linkString = "http://www.obrolix.example/privacypolicy.html";
                break;
            case StudioPrivacyPolicy.DalbeBex:
                _linkString = "http://www.dalbebex.example/privacypolicy.html";
                break;
            case StudioPrivacyPolicy.RaltaZo:
                _linkString = "http://www.raltazo.example/privacypolicy.html";
                break;
            case StudioPrivacyPolicy.ValmeFen:
                _linkString = "http://www.valmefen.example/privacypolicy.html";
                break;
        }
        Application.OpenURL(_linkString);
    }

    public void PrivacyPolicy()
    {
        OpenLinks(Policy);
    }

    public void Ok()
    {
        PluginsInitialization.isConsent = true;
        ConsoliAds.Instance.initialize(true);
        PluginsInitialization.isPluginInitialized = true;
        gameObject.SetActive(false);
        // Once this flag is stored as 1, OnEnable skips the screen on later launches.
        PlayerPrefs.SetInt("UserConsent", 1);
    }
}
