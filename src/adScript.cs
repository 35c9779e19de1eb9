/*
 * Drives one Google Mobile Ads rewarded video: Start loads it and wires the load, fail, close and
 * reward events, which OnDestroy takes off again. Other code calls setV to save a reward kind
 * under "vrsta" in PlayerPrefs, then ShowRewardedAd. When the reward event fires, the saved kind
 * picks which PlayerPrefs flag is set to 1, and closing the ad loads the next one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class adScript : MonoBehaviour
{
    public Text ispisi;
    private string rewardId = "ca-app-pub-0000000000000000/0000000000";
    //Reward ad se koristi za ovaj projekat (dobija se novac)
    private GoogleMobileAds.Api.RewardBasedVideoAd rewardVideo;
    private int vrsta;
    public Image imgReward;
    public Sprite imgEnergy;
    public Sprite imgTime;

    void Start()
    {
        // Replaces any Inspector-assigned imgReward with this object's own Image component.
        imgReward = GetComponent<Image>();
        rewardVideo = GoogleMobileAds.Api.RewardBasedVideoAd.Instance;
        RequestRewardedAd();
        rewardVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardVideo.OnAdFailedToLoad += HandleRewardBasedVideoOnFailed;
    }

    void OnDestroy()
    {
        // The ad is one for the whole game, so a destroyed script takes its handlers off it.
        rewardVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        rewardVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardVideo.OnAdFailedToLoad -= HandleRewardBasedVideoOnFailed;
    }

    //Akcije koje se dogadjaju pri promeni vrednosti u filmicima
    public void RequestRewardedAd()
    {
        //Inicijalizacija AD zahteva
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        rewardVideo.LoadAd(request, rewardId);
    } 
    public void ShowRewardedAd()
    {
        //Provera da li je rewarded video ucitan
        //Ukoliko jeste prikazuje se korisniku kada se zahteva
        //Ukoliko nije ispisuje se greska
            RequestRewardedAd();
            // LoadAd is asynchronous, so IsLoaded reports an ad loaded earlier; if none is ready,
            // only a log line results and no reward flag is set.
            if (rewardVideo.IsLoaded())
            {
                rewardVideo.Show();
                Debug.Log("Ucitaj mamu ti jbm");
            }
            else
            {
                Debug.Log("Rewarded ad not loaded");
            }
        
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        Debug.Log("Uspesno ucitan");
    }

    public void HandleRewardBasedVideoOnFailed(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
    {
        Debug.Log("Greska jer " + args.Message);
    }

    public void HandleRewardBasedVideoRewarded(object sender,GoogleMobileAds.Api.Reward args)
    {//Oznacava se koja je opcija odgledana da bi se znalo kojim kodom da se Update
        // Reads the kind from PlayerPrefs, not the field, so it survives restarts; for example
        // setV(3) followed by a reward sets odgledaoEnergija to 1.
        vrsta = loadV();
        if (vrsta == 2)
        {
            Debug.Log("vreme");
            PlayerPrefs.SetInt("odgledao", 1);
            
        }
        else if (vrsta == 3)
        {
            Debug.Log("energija");            
            PlayerPrefs.SetInt("odgledaoEnergija", 1);           
            
        }
        else if (vrsta == 4)
        {
            Debug.Log("rescue");
            PlayerPrefs.SetInt("odgledaoRescue", 1);
            
        }
        else
        {
            // Any other kind, including -1 when none was ever saved, rewards coins.
            Debug.Log("pare");
            PlayerPrefs.SetInt("odgledaoCoins", 1);
            
        }
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {//Nakon zatvaranja videa request da bi se reklama odmah ucitala
        Debug.Log("Zatvoreno");
        // Loading again right after closing keeps an ad ready for the next ShowRewardedAd.
        RequestRewardedAd();
    }

    /// <summary>
    /// Call before showing the ad; the saved value is what the reward handler reads.
    /// </summary>
    public void setV(int novoV)
    {
        vrsta = novoV;
        PlayerPrefs.SetInt("vrsta",vrsta);
        Debug.Log(vrsta+"Sdsad");
    }
    public int loadV()
    {
        if (PlayerPrefs.HasKey("vrsta"))
        {
            return PlayerPrefs.GetInt("vrsta");
        }
        return -1;
    }
}
