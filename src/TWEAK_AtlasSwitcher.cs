/*
 * CreateAtlases checks every entry whose language code equals the current language's name. For
 * each such entry it instantiates one atlas per eAtlasType value, taken from that value's index in
 * tgoAtlases, and parents it under this object. If no entry matches, nothing is created.
 */
using UnityEngine;

public class TWEAK_AtlasSwitcher : MonoBehaviour 
{
	[System.Serializable]
	public class LanguageAtlases
	{
		public string sLanguage;				// language code, e.g. "FR"
		public GameObject[] tgoAtlases;			// indexed by (int)AdditionnalCollection.eAtlasType
	}
	
	public LanguageAtlases[] tLanguageAtlases;
	
	public void CreateAtlases()
	{
		foreach(LanguageAtlases curLanguageAtlases in tLanguageAtlases)
		{
			if(curLanguageAtlases.sLanguage == Language.CurrentLanguage().ToString())
			{
				foreach(AdditionnalCollection.eAtlasType eAtlasType in System.Enum.GetValues(typeof(AdditionnalCollection.eAtlasType)))
				{
					GameObject goAtlas = Instantiate(curLanguageAtlases.tgoAtlases[(int)eAtlasType]) as GameObject;
					goAtlas.transform.parent = transform;
				}
			}
		}
	}
}
