using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using Heyzap;
using System;
using admob;

// Holds a list containing references to all NPCs' AI.cs components, for use in other scripts.
public class NPCRegistry : MonoBehaviour {

	private FPSRigidBodyWalker FPSWalker; // walking controller.
	
	private GameObject playerObj; // reference to the player's gameObject.
	
	private Transform playerTransform; // reference to the player's transform.
	
	private float nearestNpcDist;
	
	private float NpcDist;
	
	private float playerDist;
	
	private float playerDistMod;
	
	private RaycastHit hit;
	
	public int killed;
	public int howMany;
	public int missionBonus;
	public Text MissionBonusText;
	private bool missionBonusBool;
	public int zombieKillBonus;
	public Text zombieKilledText;
	private bool zombiekillBool;
	public int headShotBonus;
	public Text headShotText;
	public int totalReward;
	public Text totalRwdText;
	private bool completed;
	public GameObject CompletePanel;
	public GameObject RateUsPanel;
	private bool adBool;
	[Tooltip("List containing references to all NPCs' AI.cs components, for use in other scripts.")]
	public List<AI> Npcs = new List<AI>();

    private void Start()
	{
		adBool = true;
		completed = false;
		howMany = 0;
		missionBonus = 0;
		zombieKillBonus = 0;
		headShotBonus = 0;
		playerObj = Camera.main.transform.GetComponent<CameraControl>().playerObj;
		FPSWalker = playerObj.GetComponent<FPSRigidBodyWalker>();
		playerTransform = playerObj.transform;
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
		// An interstitial is requested at scene start so one can be ready when the mission
		// completes.
		HZInterstitialAd.Fetch();
		StartApp.StartAppWrapper.init();
		StartApp.StartAppWrapper.loadAd();
	}
	
	private void Update()
	{
		headShotText.text = headShotBonus.ToString();
		zombieKilledText.text = zombieKillBonus.ToString();
		MissionBonusText.text = missionBonus.ToString();

		// Each flag is a bool consumed once per frame, so several sets before one Update count as
		// a single bonus.
		if(LocationDamage.headBool)
		{
			headShotBonus = headShotBonus + 40;
			LocationDamage.headBool = false;
		}

		if(zombiekillBool)
		{
			// Integer maths, evaluated left to right as (25 * seconds) / 6. At 60 s this gives
			// 1500 / 6 = 250.
			zombieKillBonus = zombieKillBonus + 25 * (int)Time.time / 6;
			Debug.Log(""+Time.time);
			zombiekillBool = false;
		}
		if(missionBonusBool)
		{
			missionBonus = missionBonus + 200;
			missionBonusBool = false;
		}

		// This block sits after the bonus additions, so totalReward includes bonuses applied in
		// the same frame.
		if(completed)
		{
			// Only these scene names record progress. Any other scene still adds the reward but
			// saves no mission flag.
			if (Application.loadedLevelName == "1CityBridge")
			{
				PlayerPrefs.SetInt("Mission1", 1);
			}
			if (Application.loadedLevelName == "2Tunnels")
			{
				PlayerPrefs.SetInt("Mission2", 1);
			}
			if (Application.loadedLevelName == "3Factory")
			{
				PlayerPrefs.SetInt("Mission3", 1);
			}
			if (Application.loadedLevelName == "4Hostel")
			{
				PlayerPrefs.SetInt("Mission4", 1);
			}
			if (Application.loadedLevelName == "5Hospital")
			{
				PlayerPrefs.SetInt("Mission5", 1);
			}
			if (Application.loadedLevelName == "6PowerfullZombies")
			{
				PlayerPrefs.SetInt("Mission6", 1);
			}
			if (Application.loadedLevelName == "7Alliances")
			{
				PlayerPrefs.SetInt("Mission7", 1);
			}
			if (Application.loadedLevelName == "8SaveDoctors")
			{
				PlayerPrefs.SetInt("Mission8", 1);
			}
			if (Application.loadedLevelName == "9School")
			{
				PlayerPrefs.SetInt("Mission9", 1);
			}
			if (Application.loadedLevelName == "10KillBoss")
			{
				PlayerPrefs.SetInt("Mission10", 1);
			}

			totalReward = missionBonus + headShotBonus + zombieKillBonus;
			totalRwdText.text = totalReward.ToString();
			// A missing "Total" key reads as 0.
			int total = PlayerPrefs.GetInt("Total");
			total += totalReward;
			PlayerPrefs.SetInt("Total", total);
			// Clearing the flag adds the reward to "Total" only once.
			completed = false;
		}
	}

	// This is called from Health.cs on an NPC's death.
	public void UnregisterNPC(AI NpcAI)
	{
		// Search for a matching npc in the list.
		for(int i = 0; i < Npcs.Count; i ++)
		{
			// Remove the matching npc from the list.
			if(Npcs[i] == NpcAI)
			{
			    Npcs.RemoveAt(i);
				// Completion fires once killed reaches 1, so its starting value counts one above
				// the number of removals needed. For example, starting at 6, the fifth matching
				// NPC removed brings it to 1.
				killed --;
				howMany ++;
				if(killed == 1)
				{
					// adBool allows one interstitial per scene load. ADSUNLOCK equal to 1 skips
					// interstitials but still shows the panel and banner.
					if(adBool && PlayerPrefs.GetInt ("ADSUNLOCK") != 1)
					{
						// Networks are tried in order: Unity Ads, then Heyzap, then StartApp. After
						// showing, the next ad is requested so it is ready later.
						if (Advertisement.IsReady())
						{
							Advertisement.Show();
							adBool = false;
						}
						else if (HZInterstitialAd.IsAvailable())
						{
							HZInterstitialAd.Show();
							HZInterstitialAd.Fetch();
							adBool = false;
						}
						else
						{
							StartApp.StartAppWrapper.showAd ();
							StartApp.StartAppWrapper.loadAd ();
							adBool = false;
						}
					}
					CompletePanel.SetActive (true);
					Admob.Instance().removeNativeBanner("gameplay");
					// Banners are tracked by name, "gameplay" or "completepanel", and removal must use
					// the same name.
					Admob.Instance().showNativeBannerRelative(new AdSize(595, 90), AdPosition.TOP_CENTER, 0, "YOUR_ADMOB_NATIVE_AD_UNIT_ID", "completepanel");
					// Gameplay stops here, but Update keeps running, so the bonus and completion flags
					// set below are still handled on the next frame.
					Time.timeScale = 0.0f;
					zombiekillBool = true;
					missionBonusBool = true;
					completed = true;
					if(Application.loadedLevelName == "4Hostel" || Application.loadedLevelName == "6PowerfullZombies" || Application.loadedLevelName == "8SaveDoctors" || Application.loadedLevelName == "10KillBoss")
					{
						RateUsPanel.SetActive (true);
					}
				}
			}
		}
	}
	
	
	// Commands npcs to move to the specified position.
	public void MoveFolowingNpcs(Vector3 position)
	{
		bool moveSpeechNow = false;	// used to only play one 'moveTo' vocalisation, even if several npcs have receive the command. This is set to true the first time an NPC has spoken.
		for(int i = 0; i < Npcs.Count; i ++)
		{		
			// Only faction 1 NPCs that are following the player or already under a move order
			// obey. Leading NPCs are skipped.
			if(!Npcs[i].leadPlayer)
			{
				if(Npcs[i].factionNum == 1)	{
					if(Npcs[i].followPlayer || Npcs[i].orderedMove)
					{
						Npcs[i].GoToPosition(position, true);
						// Clearing followPlayer stops the NPC from trailing the player after being
						// sent elsewhere.
						Npcs[i].followPlayer = false;
						
						if(!moveSpeechNow)
						{
							// Play one of two move-order vocalisations at random.
							if(Npcs[i].moveToFx1 || Npcs[i].moveToFx2)
							{
								if(UnityEngine.Random.value > 0.5f)
								{
									Npcs[i].vocalFx.clip = Npcs[i].moveToFx1;
								}
								else
								{
									Npcs[i].vocalFx.clip = Npcs[i].moveToFx2;
								}
								Npcs[i].vocalFx.pitch = UnityEngine.Random.Range(0.94f, 1.0f);
								// A spatialBlend of 0 plays the order as 2D sound, so it is heard
								// at the same volume whatever the NPC's distance.
								Npcs[i].vocalFx.spatialBlend = 0.0f;
								Npcs[i].vocalFx.PlayOneShot(Npcs[i].vocalFx.clip);
								moveSpeechNow = true;
							}
						}
					}
				}			
			}	
		}					
	}


	// Each npc uses this function to find the closest npc to itself of a specific faction.
	public void FindClosestTarget(GameObject NPC, AI NpcAIcomponent, Vector3 myPos, float distance, int myFaction)
	{
		nearestNpcDist = distance;	// initially set the max distance both to the passed range.
		
		AI NpcTarget = null;	// used to hold a reference to the closest npc to this one, and assigned to the caller.

		playerDist = Vector3.Distance(myPos, playerTransform.position);
		
		// If player is not audible to npcs (i.e. has not recently made a noise), then shorten detection range based on sneak mod setting of caller.
		// A prone player shortens the detection range further than a crouched one.
		if(!NpcAIcomponent.heardPlayer)
		{
			// Crouched is checked before prone. For example, with distance 30 and sneakRangeMod
			// 0.5, crouched gives 15 and prone gives 11.25.
			if(FPSWalker.crouched)	{playerDistMod = distance * NpcAIcomponent.sneakRangeMod;}
			else if(FPSWalker.prone)	{playerDistMod = distance * (NpcAIcomponent.sneakRangeMod * 0.75f);}
			else	{playerDistMod = distance;}
		}
		else
		{
			playerDistMod = distance;
		}
		
		for(int i = 0; i < Npcs.Count; i ++)
		{	
			NpcDist = Vector3.Distance(myPos, Npcs[i].myTransform.position);
						
			if(NpcDist < distance && NpcDist < nearestNpcDist && NpcAIcomponent != Npcs[i])	// i.e. if this npc is 'in range', is at the moment the npc closest to myself, and isn't myself.
			{					
				// Work out whether this npc should consider the npc at index i to be an enemy, based on their different factions.
				// Only allow npcs of opposing factions to fight each other.
				if(myFaction == 1 && Npcs[i].factionNum == 2 || myFaction == 1 && Npcs[i].factionNum == 3 ||
					myFaction == 2 && Npcs[i].factionNum == 1 || myFaction == 2 && Npcs[i].factionNum == 3 ||
					myFaction == 3 && Npcs[i].factionNum != 3)
				{
					nearestNpcDist = NpcDist;
					NpcTarget = Npcs[i];
				}
			}
		}
		
		// Search complete - ready to assign the closest npc (unless the player is closer and within the playerDistMod).
		if((myFaction != 1 && playerDist < playerDistMod && playerDist < nearestNpcDist) || NpcAIcomponent.huntPlayer)	// check if the player is closer than any npc found
		{
			NpcAIcomponent.target = playerTransform;
			NpcAIcomponent.targetEyeHeight = FPSWalker.capsule.height * 0.25f; // vertical offset for raycasts to targets - just set to 1/4 of the player's height.
			NpcAIcomponent.TargetAIComponent = null;
		}
		else if(NpcTarget)
		{
			NpcAIcomponent.TargetAIComponent = NpcTarget;
			NpcAIcomponent.targetEyeHeight = NpcTarget.eyeHeight;
			NpcAIcomponent.target = NpcTarget.myTransform;
			NpcAIcomponent.lastVisibleTargetPosition = NpcTarget.myTransform.position + (NpcTarget.myTransform.up * NpcTarget.eyeHeight);
		}		
	}
	public void OnNext()
	{
		Application.LoadLevel("MissionsMain");
		Admob.Instance ().removeNativeBanner ("completepanel");
		Admob.Instance ().removeNativeBanner ("gameplay");
	}
	public void OnReStart()
	{
		Application.LoadLevel(Application.loadedLevel);
		Admob.Instance ().removeNativeBanner ("completepanel");
		Admob.Instance().showNativeBannerRelative(new AdSize(280, 80), AdPosition.TOP_RIGHT, 0, "YOUR_ADMOB_NATIVE_AD_UNIT_ID", "gameplay");
	}
	public void OnMain()
	{
		Application.LoadLevel("MissionsMain");
		Admob.Instance ().removeNativeBanner ("completepanel");
		Admob.Instance ().removeNativeBanner ("gameplay");
	}
	public void RateUsYes()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=com.example.developer.apps");
		int total = PlayerPrefs.GetInt("Total");
		// Closing the panel here lets each showing of it give the 200 only once.
		total += 200;
		PlayerPrefs.SetInt("Total", total);
		RateUsPanel.SetActive(false);
	}
	public void RateUsNo()
	{
		RateUsPanel.SetActive(false);
	}
	public void ExitRateUsP()
	{
		RateUsPanel.SetActive(false);
	}
}
