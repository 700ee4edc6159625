/*
 * Sets a text object's string from the language table on Awake. For any language other than
 * English, it widens or narrows the object horizontally by a per-language factor. It also blanks
 * the text for some languages, or when the object is marked English-only.
 */
using UnityEngine;

public class LocalizeText : MonoBehaviour 
{
		public SpriteText TextObject;
		public string StringID;
		public float DE = 1;
		public float ES = 1;
		public float FR = 1;
		public float IT = 1;
		public float PT = 1;
		public bool EN_Only;
		float Scale = 1;

		public void Awake()
		{
			TextObject.Text = Language.Get(StringID);
			
			if (Language.useLang != LanguageCode.EN)
			{
				if (Language.useLang == LanguageCode.DE)
				Scale = DE;
				
				if (Language.useLang == LanguageCode.ES)
				Scale = ES;
				
				if (Language.useLang == LanguageCode.FR)
				Scale = FR;
				
				if (Language.useLang == LanguageCode.IT)
				Scale = IT;
				
				if (Language.useLang == LanguageCode.PT)
				Scale = PT;
				
				// Only x is scaled, so DE = 0.8 turns a width of 1 into 0.8. Languages without a
				// factor keep Scale at 1.
				Vector3 scale = transform.localScale;
				scale.x *= Scale;
				
				transform.localScale = scale;
				
				if (Language.useLang == LanguageCode.JA)
				TextObject.Text = "";
				
				if (Language.useLang == LanguageCode.PL)
				TextObject.Text = "";
				
				if (Language.useLang == LanguageCode.TR)
				TextObject.Text = "";
				
				if (Language.useLang == LanguageCode.RU)
				TextObject.Text = "";
				
				// This check sits inside the non-English branch, so English still shows the text.
				if (EN_Only)
				TextObject.Text = "";
			}
		}
}
