/*
 * Lets the player spend coins to enter a multiplayer room, then loads the multiplayer scene. The
 * coins are stored in PlayerPrefs under the key held by Upgradepage.Totalcash. WorldOpener picks a
 * 1-based room index into the parallel Roomprices and REWARDCash arrays. It charges the price,
 * records the reward and world in statics, and starts loading after a short delay. Every cash
 * change refreshes the balance text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dallelix_RoomSelection : MonoBehaviour
{
    public static Dallelix_RoomSelection mee;
    public static int RoomReward;

    public Text Availablecahtext;
    public int[] Roomprices;
    public int[] REWARDCash;

    public GameObject blackobj;
    public static int Mworld = 1;
    
    void Start()
    {
        mee = this;
    }



    public void Openpage()
    {
        Menupage.IsMultiplayer = true;

        CheckCashfunc();
    }

    void OpenWorld()
    {
        CommonLoading.showLoading();

        OpenPlayScene();
    }

    /// <summary>
    /// The index is 1-based, so room 1 uses Roomprices[0]. With a balance of 500 and a price of
    /// 300, 200 is left and RoomReward becomes REWARDCash[0].
    /// </summary>
    public void WorldOpener(int index)
    {
        if (CheckCash() >= Roomprices[index - 1])
        {
            Deductcash(Roomprices[index - 1]);
            RoomReward = REWARDCash[index - 1];

            Mworld = index;
            // Invoke looks the method up by name, so renaming OpenWorld breaks this call.
            Invoke("OpenWorld", 0.5f);
        }
        else
        {
            AdManager.instance.ShowToast("NO Coins,Play Singlemode levels to earn coins");
            print(PlayerPrefs.GetInt(Upgradepage.Totalcash)+ " buy some coins no coins " + Roomprices[index - 1]);
          
            AdManager.instance.BuyItem(0, false, null);
        }
    }

    public void CheckCashfunc()
    {
        Availablecahtext.text = CheckCash().ToString();
    }

    public void AddCash(int Cashvalue)
    {
        PlayerPrefs.SetInt(Upgradepage.Totalcash, PlayerPrefs.GetInt(Upgradepage.Totalcash) + Cashvalue);
        CheckCashfunc();
    }

    public void Deductcash(int Cashvalue)
    {
        PlayerPrefs.SetInt(Upgradepage.Totalcash, PlayerPrefs.GetInt(Upgradepage.Totalcash)- Cashvalue);
        CheckCashfunc();
    }

    public static int CheckCash()
    {
        return PlayerPrefs.GetInt(Upgradepage.Totalcash);
    }


    public void OpenPlayScene()
    {
        Loadinganim.Levelname = "Multiplayer_scene";

        Menupage.Obj.Loadingset.SetActive(true);
    }



    void Update()
    {

    }



    /// <summary>
    /// Closes this page, shows the upgrade page and raises it 0.15 s later.
    /// </summary>
    public void backbtn()
    {
        print("backbtn");
        Photonmanager.FRomStartPage = true;
        gameObject.SetActive(false);
        Characterselection.mee.UpgardeObj.SetActive(true);
        Upgradepage.Obj.Invoke("Upgradeup",0.15f);
    }



    public void Storemultiplayer()
    {
        Storepage.IsFrommultiplayer = true;
        blackobj.SetActive(true);
        Storepage.Obj.Invoke("Storeup",0.15f);
    }



}
