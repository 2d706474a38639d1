/*
 * Drives the main menu. A play button opens player selection, mission buttons open one of four
 * level panels, back buttons step back through these screens, and an exit dialogue confirms
 * quitting. Most steps play the click sound and call ConsoliGSSUtills.showAd. Update rewrites both
 * wallet labels from gameData every frame, so the cash shown stays current without any other call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public class menus : MonoBehaviour
{
    public GameObject missionSelection;
    public GameObject playerSelection;
    public GameObject privacyPolicyButton;
    public string PackageName;
    public Button playBtn;
    public GameObject mission1, mission2, mission3, mission4;
    public bool clearPrefs;
    public AudioSource btnClicked;
    public Text Wallet,playerSelectionWallet;

    public GameObject ExitDialogue;

    // Use this for initialization
    void Start()
    {

        // When clearPrefs is set, all PlayerPrefs data is deleted each time the menu loads.
        if (clearPrefs)
        {
            PlayerPrefs.DeleteAll();
        }

        ConsoliGSSUtills.showBanner();
        ConsoliGSSUtills.showAd(1);
    }
    // Update is called once per frame
    void Update()
    {
        Wallet.text = "Cash: $" + gameData.GetCoins().ToString();
        playerSelectionWallet.text = "Cash: $" + gameData.GetCoins().ToString();
    }

    public void OnplayBtn()
    {
        btnClicked.Play();
        privacyPolicyButton.SetActive(false);
        playBtn.gameObject.SetActive(false);
        playerSelection.SetActive(true);
        ConsoliGSSUtills.showAd(2);
        Debug.LogError("interstitial On Selecetion ID called");
    }
    

    public void OnRateUsPressed()
    {
        // Opens the store page for the app named by PackageName.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + PackageName);
    }

    /// <summary>
    /// Each mission button opens its own level panel without hiding the others; levelSelectionBack
    /// hides all four.
    /// </summary>
    public void onMission1()
    {
        btnClicked.Play();
        mission1.SetActive(true);

        ConsoliGSSUtills.showAd(2);
        Debug.LogError("interstitial On Selecetion ID called");
    }

    public void onMission2()
    {
        btnClicked.Play();
        mission2.SetActive(true);

        ConsoliGSSUtills.showAd(2);
        Debug.LogError("interstitial On Selecetion ID called");
    }

    public void onMission3()
    {
        btnClicked.Play();
        mission3.SetActive(true);

        ConsoliGSSUtills.showAd(2);
        Debug.LogError("interstitial On Selecetion ID called");
    }

    public void onMission4()
    {
        btnClicked.Play();
        mission4.SetActive(true);

        ConsoliGSSUtills.showAd(2);
        Debug.LogError("interstitial On Selecetion ID called");
    }

    public void more_apps()
    {
        btnClicked.Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
    }

    /// <summary>
    /// Only shows the dialogue; OnExitYes quits and OnExitNo closes it.
    /// </summary>
    public void OnExitPressed()
    {
        btnClicked.Play();
        ExitDialogue.SetActive(true);

        ConsoliGSSUtills.showAd(0);
        Debug.LogError("interstitial On Exit called");
    }
    public void OnExitYes()
    {
        btnClicked.Play();
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
    public void OnExitNo()
    {
        btnClicked.Play();
        ExitDialogue.SetActive(false);
    }
    public void playerSelectionBack()
    {
        privacyPolicyButton.SetActive(true);
        btnClicked.Play();
        playerSelection.SetActive(false);
        playBtn.gameObject.SetActive(true);

        ConsoliGSSUtills.showAd(2);
        Debug.LogError("interstitial On Selecetion ID called");
    }

    public void missionSelectionBack()
    {
        btnClicked.Play();
        missionSelection.SetActive(false);
        playerSelection.SetActive(true);

        ConsoliGSSUtills.showAd(2);
        Debug.LogError("interstitial On Selecetion ID called");
    }

    /// <summary>
    /// Returns to mission selection and hides all four level panels, whichever one was open.
    /// </summary>
    public void levelSelectionBack()
    {
        btnClicked.Play();
        missionSelection.SetActive(true);

        ConsoliGSSUtills.showAd(2);
        Debug.LogError("interstitial On Selecetion ID called");

        mission1.SetActive(false);
        mission2.SetActive(false);
        mission3.SetActive(false);
        mission4.SetActive(false);
    }
}
