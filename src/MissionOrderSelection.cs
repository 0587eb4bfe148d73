/*
 * Shows the briefing panel for the mission number stored in PlayerPrefs under "MissionNumber" and,
 * on Accept, loads that mission's scene. Awake reads the number. Start shows only the matching
 * panel and sets up an interstitial and two named native banners. Update re-reads PlayerPrefs
 * every frame to refresh the cash text, the nine lock and accept pairs, and the unlock button.
 * Accept removes both banners, may show one interstitial and starts StartNow, which waits before
 * loading the scene. Back returns to the missions menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using admob;


public class MissionOrderSelection : MonoBehaviour 
{
    public Text cashText;
    int cashMiss;

    public bool once;

    /// <summary>
    /// One panel per mission, addressed by index; the stored mission number must be below
    /// panels.Length or Start throws.
    /// </summary>
    public GameObject[] panels;

    /// <summary>
    /// Zero-based mission number; it picks the panel and, offset by 5, the build index of the scene
    /// to load.
    /// </summary>
    int index;

    public GameObject instruction;

    public GameObject Lock1;
    public GameObject Lock2;
    public GameObject Lock3;
    public GameObject Lock4;
    public GameObject Lock5;
    public GameObject Lock6;
    public GameObject Lock7;
    public GameObject Lock8;
    public GameObject Lock9;

    public GameObject BtnAccept1;
    public GameObject BtnAccept2;
    public GameObject BtnAccept3;
    public GameObject BtnAccept4;
    public GameObject BtnAccept5;
    public GameObject BtnAccept6;
    public GameObject BtnAccept7;
    public GameObject BtnAccept8;
    public GameObject BtnAccept9;


    /// <summary>
    /// Stays true until Accept actually shows an interstitial, so at most one is shown per load of
    /// this scene.
    /// </summary>
    bool adBool;

	public GameObject unlockMissionBtn;

    void Awake()
    {
        // Read in Awake so it is set before Start uses it; with no saved key GetInt returns 0,
        // giving the first panel and scene 5.
        index = PlayerPrefs.GetInt("MissionNumber");
    }

	void Start () 
    {
        foreach (GameObject item in panels)
        {
            item.SetActive(false);
        }

        panels[index].SetActive(true);

        once = false;

        adBool = true;


        Admob.Instance().initAdmob("", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        Admob.Instance().loadInterstitial();

        // The last argument names each banner; Accept and Back pass the same names to
        // removeNativeBanner.
        Admob.Instance().showNativeBannerRelative(new AdSize(400, 140), AdPosition.BOTTOM_LEFT, 0, "YOUR_ADMOB_NATIVE_BANNER_UNIT_ID", "missionorder");
        Admob.Instance().showNativeBannerRelative(new AdSize(280, 80), AdPosition.TOP_RIGHT, 0, "YOUR_ADMOB_NATIVE_BANNER_UNIT_ID_2", "missionorder1");
    }
	
    void Update()
    {
		// Nothing here turns the button back on, so once the key is 1 it stays hidden for the rest
		// of this scene.
		if (PlayerPrefs.GetInt ("UNLOCKMISSIONS") == 1) 
		{
			unlockMissionBtn.SetActive (false);
		}

        cashMiss = PlayerPrefs.GetInt("Total");
        cashText.text = cashMiss.ToString();

        // Only the value 1 unlocks a mission; any other value, including 0 for a missing key,
        // shows the lock and hides the accept button.
        if (PlayerPrefs.GetInt("Mission1") == 1)
        {
            Lock1.SetActive(false);
            BtnAccept1.SetActive(true);
        }
        else
        {
            Lock1.SetActive(true);
            BtnAccept1.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Mission2") == 1)
        {
            Lock2.SetActive(false);
            BtnAccept2.SetActive(true);
        }
        else
        {
            Lock2.SetActive(true);
            BtnAccept2.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Mission3") == 1)
        {
            Lock3.SetActive(false);
            BtnAccept3.SetActive(true);
        }
        else
        {
            Lock3.SetActive(true);
            BtnAccept3.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Mission4") == 1)
        {
            Lock4.SetActive(false);
            BtnAccept4.SetActive(true);
        }
        else
        {
            Lock4.SetActive(true);
            BtnAccept4.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Mission5") == 1)
        {
            Lock5.SetActive(false);
            BtnAccept5.SetActive(true);
        }
        else
        {
            Lock5.SetActive(true);
            BtnAccept5.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Mission6") == 1)
        {
            Lock6.SetActive(false);
            BtnAccept6.SetActive(true);
        }
        else
        {
            Lock6.SetActive(true);
            BtnAccept6.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Mission7") == 1)
        {
            Lock7.SetActive(false);
            BtnAccept7.SetActive(true);
        }
        else
        {
            Lock7.SetActive(true);
            BtnAccept7.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Mission8") == 1)
        {
            Lock8.SetActive(false);
            BtnAccept8.SetActive(true);
        }
        else
        {
            Lock8.SetActive(true);
            BtnAccept8.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Mission9") == 1)
        {
            Lock9.SetActive(false);
            BtnAccept9.SetActive(true);
        }
        else
        {
            Lock9.SetActive(true);
            BtnAccept9.SetActive(false);
        }
    }

    public void Accept()
    {
        Admob.Instance().removeNativeBanner("missionorder");
        Admob.Instance().removeNativeBanner("missionorder1");
        if (adBool)
        {
            // A stored ADSUNLOCK of 1 skips the ad; if no interstitial is ready, adBool stays true
            // and the scene still loads.
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                if (Admob.Instance().isInterstitialReady())
                {
                    Admob.Instance().showInterstitial();
                    adBool = false;
                }
            }
        }
        instruction.SetActive(true);
        StartCoroutine(StartNow());
    }

    IEnumerator StartNow()
    {
        // For example, with index 2 the wait passes and then build index 7 is loaded.
        yield return new WaitForSeconds(3.5f);
        Application.LoadLevel(index + 5);
        yield return null;
    }

    public void Back()
    {
        Application.LoadLevel("MissionsMain");
        Admob.Instance().removeNativeBanner("missionorder");
        Admob.Instance().removeNativeBanner("missionorder1");
    }
}
