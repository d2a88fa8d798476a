/*
 * Hides a store unlock button once what it sells is already owned, and re-checks each time the
 * object is enabled. Gun and character unlocks are stored in PlayerPrefs as strings with one '0'
 * or '1' per item, and the code counts the '1's. Missions are stored as a single unlocked count.
 * Each branch compares its value with a fixed threshold and deactivates the button's own
 * GameObject when the threshold is met.
 */
using UnityEngine;

public class Checkunlockbutton : MonoBehaviour {

	public enum Buttonstats
	{
		unlockallweapons,
		unlockallmissions,
		Unlockall,
		Noads,
		unlockallcharacters
	}
	public Buttonstats _Currentbuttonstatus;
	
	void OnEnable () {
		Checkbuttonstatus();
	}
	public void Checkbuttonstatus()
	{
		if (_Currentbuttonstatus == Buttonstats.unlockallweapons)
		{
			int _unlockvalue = 0;
			// GetString returns an empty string for a missing key, which counts as zero unlocks
			// and keeps the button visible. "1101" counts as 3.
			char[] _boolarray = PlayerPrefs.GetString(Upgradepage.Gunsunlocked).ToCharArray();
			for ( int i = 0; i < _boolarray.Length; i++) {
				if(_boolarray[i] == '1')
				{
					_unlockvalue++;
				}
			}
			if(_unlockvalue>=30)
			{
				gameObject.SetActive(false);
			}

		}
		if (_Currentbuttonstatus == Buttonstats.unlockallcharacters)
		{
			int _unlockvalue = 0;
			char[] _boolarray = PlayerPrefs.GetString(Upgradepage.Charactersunlocked).ToCharArray();
			for ( int i = 0; i < _boolarray.Length; i++) {
				if(_boolarray[i] == '1')
				{
					_unlockvalue++;
				}
			}
			if(_unlockvalue>=15)
			{
				gameObject.SetActive(false);
			}
			
		}
		if (_Currentbuttonstatus == Buttonstats.unlockallmissions)
		{
			if(PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked)>=30)
			{
				gameObject.SetActive(false);
			}
			
		}


		if (_Currentbuttonstatus == Buttonstats.Unlockall)
		{
			int _unlockvalue = 0;
			char[] _boolarray = PlayerPrefs.GetString(Upgradepage.Gunsunlocked).ToCharArray();
			for ( int i = 0; i < _boolarray.Length; i++) {
				if(_boolarray[i] == '1')
				{
					_unlockvalue++;
				}
			}
			// Unlockall needs both conditions, while Noads below needs either one. With 30
			// missions and 20 guns, the Noads button hides but the Unlockall button stays.
			if(PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked)>=30 && _unlockvalue>=31)
			{
				gameObject.SetActive(false);
			}
		}
		if (_Currentbuttonstatus == Buttonstats.Noads)
		{
			int _unlockvalue = 0;
			char[] _boolarray = PlayerPrefs.GetString(Upgradepage.Gunsunlocked).ToCharArray();
			for ( int i = 0; i < _boolarray.Length; i++) {
				if(_boolarray[i] == '1')
				{
					_unlockvalue++;
				}
			}
			if(PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked)>=30 || _unlockvalue>=31)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
