/*
 * Stores itself as the static instance when enabled; the getter logs an error and returns null
 * whenever that object is missing or inactive.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using ItemsHolderNamespace;
public class DonationMenu : MonoBehaviour
{
	static DonationMenu _instance;
	public static DonationMenu instance {
		get{
			if(_instance==null || !_instance.gameObject.activeInHierarchy){
				Debug.LogError("DISABLED DONATION MENU");
				return null;
			}
			return _instance;
		}
		private set{_instance=value;}
	}
	public DonationMenu(){
	}
	void OnEnable(){
		instance=this;
	}
	public void OnClose()
	{
		gameObject.SetActive(false);
	}
}
