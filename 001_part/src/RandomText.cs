/*
 * In Awake, when the language is English, sets the SpriteText on the same object to a random entry
 * of TextMessage; other languages keep the existing text.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RandomText : MonoBehaviour
{
	public string[] TextMessage;

	private SpriteText TextMeshComponent;

	public virtual void Awake()
	{
		TextMeshComponent = (SpriteText)gameObject.GetComponent(typeof(SpriteText));
		if (Language.useLang == LanguageCode.English)
		{
			// Integer Range excludes the maximum, so the index always falls within a non-empty
			// array.
			int index = UnityEngine.Random.Range(0, TextMessage.Length);
			TextMeshComponent.Text = RuntimeServices.op_Addition(string.Empty, TextMessage[index]);
		}
	}

	public virtual void Main()
	{
	}
}
