/*
 * Runs a startup loader: Awake picks a quality level from GPU memory, and Start pools effect
 * prefabs and schedules delayLoad, which requests the login scene and starts a repeating tick.
 * Each tick activates the next allSceneObjects entry and updates a progress text and fill bar;
 * when counter reaches ObjectsToLoad it either schedules the menu scene or, for a fresh user, sets
 * NeedTutorial. ActiveALlObjectsForcily uses the same counter to activate the rest at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Main Intial Load of the game, gives us chance to disable game objects initially
/// </summary>
public class SmoothSceneLoader : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the latest instance, giving other code static access to it.
    /// </summary>
    public static SmoothSceneLoader mee = null;

    bool RunOnce = true;

    public Text MInfo_txt;
    public Image MInfo_Loader;

    public Canvas tempCanvas;
    void Awake()
    {
        mee = this;
        UnityEngine.Debug.Log(SystemInfo.graphicsMemorySize + "___ " + SystemInfo.processorCount + "  ----------  " + SystemInfo.maxTextureSize + "  ----------  " + SystemInfo.graphicsShaderLevel);
        SetQualityThings();
    }
    public int GetQualityIndex;
    public void SetQualityThings()
    {
        // Thresholds are in megabytes: 2048 gives level 3, 768 gives 2, and exactly 512 gives 1
        // because the checks are strict.
        if (SystemInfo.graphicsMemorySize > 1024)
        {
            QualitySettings.SetQualityLevel(3, true);//very high
            GetQualityIndex = 3;
        }
        else if (SystemInfo.graphicsMemorySize > 512)
        {
            QualitySettings.SetQualityLevel(2, true);//high
            GetQualityIndex = 2;
        }
        else if (SystemInfo.graphicsMemorySize > 256)
        {
            QualitySettings.SetQualityLevel(1, true);//medium
            GetQualityIndex = 1;
        }
        else
        {
            QualitySettings.SetQualityLevel(0, true);// low
            GetQualityIndex = 0;
        }
    }

    void Start()
    {
        Invoke("delayLoad", 0.3f);
        ExtensionsRenlaTia.createPoolsFor("Blood", 5);
        ExtensionsRenlaTia.createPoolsFor("Hit_anyting", 10);
        ExtensionsRenlaTia.createPoolsFor("shell", 5);
        ExtensionsRenlaTia.createPoolsFor("RifleShootParticles", 5);
    }
    void delayLoad()
    {
        UnityEngine.Debug.LogError("GPU Memory="+SystemInfo.graphicsMemorySize);
        ExtensionsRenlaTia.LoadSceneBtm("Login_scene");

         InvokeRepeating("RunnTimerUpdate", 0.000f, 0.001f);
        
    }

    int counter;
    public GameObject[] allSceneObjects;
    string aa;
    float loadingPercent;


    int ObjectsToLoad=1000;
    public static bool NeedTutorial;

    public string[] loadingdummytxts = new string[] { "Validating profile", "Intializing data objects", "preparing battle ground", "optimising mesha data", "loading user data" };
    int mcount;

    void RunnTimerUpdate()
    {   
        if (counter < allSceneObjects.Length)
        {
            if (allSceneObjects[counter] != null)
            {
                allSceneObjects[counter].SetActive(true);
            }

            counter++;
        }
        // Completion is keyed to ObjectsToLoad (1000), not the array length; clearing RunOnce
        // stops both branches from running again.
        if (counter >= ObjectsToLoad && RunOnce)
        {
            RunOnce = false;

            MInfo_txt.text = "SuccessFully Loaded Assets Connecting to server...";

            Debug.Log("Fuserrrr "+PlayerPrefs.GetString("freshUser"));
            
            // Any value other than "true", including a missing key, counts as a returning user and
            // goes to the menu after 2 s.
            if (PlayerPrefs.GetString("freshUser") != "true")
            {
                Invoke("LoadMenu", 2f);
            }
            else
            {
                NeedTutorial = true;
                Destroy(tempCanvas.gameObject);
            }
        }
        else
            if (RunOnce)
        {
            loadingPercent = (counter * 1f) / ObjectsToLoad;
            aa = loadingPercent.ToString("F2");

            MInfo_txt.text =  loadingdummytxts[mcount] +"  " +(counter )+ " / " + ObjectsToLoad;
            MInfo_Loader.fillAmount = loadingPercent;
            // Advances the message index at counter 2, 452 and 902; with 1000 objects that reaches
            // index 3 of the five texts.
            if (counter % 450 == 2)
            {
                mcount++;
            }
        }

    

        // Stops the repeating tick once every array entry has been visited; equality works because
        // counter only grows by one.
        if (counter == allSceneObjects.Length)
        {

            CancelInvoke("RunnTimerUpdate");
        }

    }

    void LoadMenu()
    {
        Destroy(tempCanvas.gameObject);
        ExtensionsRenlaTia.LoadSceneBtm("Menu");

    }
    public GameObject AudioListenerDummy;
    public void ActiveALlObjectsForcily()
    {
        // Counts entries left from the shared counter, so objects the tick already activated are
        // skipped.
        int sisze = allSceneObjects.Length - counter;

        UnityEngine.Debug.LogError("Forcefully Loading..Remaining objects =  "+sisze);
        for (int i = 0; i < sisze; i++)
        {


            if (counter < allSceneObjects.Length)
            {
                if (allSceneObjects[counter] != null)
                {
                    allSceneObjects[counter].SetActive(true);
                }

                counter++;

            }
        }
    }
}
