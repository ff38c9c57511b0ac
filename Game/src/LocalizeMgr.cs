/*
 * Holds the current language, taken at start from the system language (Japanese, otherwise
 * English), and looks up text for an id in that language through the database.
 */
using UnityEngine;

public class LocalizeMgr : MonoBehaviour {

	public enum LangType
	{
		JAPANESE = 0,
		ENGLISH,
	}

	[HideInInspector]
	public LangType langType;

	public void InitLanguage()
	{
		if(Application.systemLanguage == SystemLanguage.Japanese){
			langType = LangType.JAPANESE;
		}else{
			langType = LangType.ENGLISH;
		}
	}

	public void ChangeLanguge(LangType lt)
	{
		langType = lt;
	}

	public string Get(string id)
	{
		return GameMgr.instance.db.FindLocalizeString(id,langType);
	}

	public bool IsJapanese{
		get{ 
			return langType == LangType.JAPANESE;
		}
	}
}
