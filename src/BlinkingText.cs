/*
 * Blinks the attached Text once a second: it shows from 0.5 s, then hides at 1 s and the timer
 * resets.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkingText : MonoBehaviour {

    float timer;

    void Update()
    {
        timer += Time.deltaTime;
        if(timer >= 0.5)
        {
            GetComponent<Text>().enabled = true;
        }
        if (timer >= 1)
        {
            GetComponent<Text>().enabled =false;
            timer = 0;
        }
    }
    
}
