/*
 * Deactivates its GameObject on Awake when Language.useLang is N2, N3, N5 or N6, which hides the
 * object and its children for those codes.
 */
using UnityEngine;

[System.Serializable]
public class LocalizeHideAsian : MonoBehaviour {
	public virtual void Awake () {
		if(Language.useLang == LanguageCode.N2 ||
		   Language.useLang == LanguageCode.N3 ||
		   Language.useLang == LanguageCode.N6 ||
		   Language.useLang == LanguageCode.N5)
			this.gameObject.active = false;
	}
	
	public virtual void Main () {
	}
}
