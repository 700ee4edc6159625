// Job 15: localised text. Labels built as a menu holds them (a SpriteText with LocalizeText pointing at it).
using UnityEngine;
using Xunit;

public class LocalizationTests : EngineTest
{
	/// <summary>
	/// Labels get scale x 2 and a DE factor of 0.8, so the German test can check the stretch: 2 ×
	/// 0.8 = 1.6.
	/// </summary>
	static SpriteText Label(string stringId, bool englishOnly = false)
	{
		GameObject label = Make("Label");
		label.transform.localScale = new Vector3(2f, 1f, 1f);
		SpriteText text = label.AddComponent<SpriteText>();
		// The placeholder lets a test tell whether the component overwrote the text, or left it
		// alone as the Japanese test expects of the tip.
		text.Text = "placeholder";
		LocalizeText localize = label.AddComponent<LocalizeText>();
		localize.TextObject = text;
		localize.StringID = stringId;
		localize.EN_Only = englishOnly;
		localize.DE = 0.8f;
		return text;
	}

	static SpriteText Tip(string message)
	{
		GameObject tip = Make("Tip");
		SpriteText text = tip.AddComponent<SpriteText>();
		text.Text = "placeholder";
		tip.AddComponent<RandomText>().TextMessage = new[] { message };
		return text;
	}

	[Fact]
	public void ALabelShowsTheEnglishStringOfItsID()
	{
		SpriteText label = Label("HOWTOPLAY");
		SpriteText tip = Tip("Jump on walls!");
		// A LanguageCurrent component is expected to draw a GUI Box naming the active language,
		// which is "EN" when nothing sets Language.useLang.
		Make("LanguageDebug").AddComponent<LanguageCurrent>();
		Engine.Run(1);
		Assert.Equal("How to Play", label.Text);
		// In English the scale keeps its 2, because the DE factor is not applied.
		Assert.Equal(2f, label.transform.localScale.x);
		Assert.Equal("Jump on walls!", tip.Text);
		Assert.Contains(GUI.Drawn, d => d.kind == "Box" && d.text == "EN");
		NoErrors();
	}

	[Fact]
	public void InJapaneseALabelIsBlankAndARandomTipKeepsItsText()
	{
		// The language is set before the first Run, so the components see Japanese as soon as they
		// start.
		Language.useLang = LanguageCode.JA;
		SpriteText label = Label("HOWTOPLAY");
		SpriteText tip = Tip("Jump on walls!");
		Engine.Run(1);
		Assert.Equal("", label.Text);
		Assert.Equal("placeholder", tip.Text);
		NoErrors();
	}

	[Fact]
	public void InGermanAnEnglishOnlyLabelIsBlankAndEveryLabelIsStretched()
	{
		Language.useLang = LanguageCode.DE;
		SpriteText englishOnly = Label("HOWTOPLAY", true);
		SpriteText shown = Label("HOWTOPLAY");
		Engine.Run(1);
		Assert.Equal("", englishOnly.Text);
		Assert.Equal("How to Play", shown.Text);
		// Both labels are stretched to 1.6, the English-only one included, even though its text is
		// blanked.
		Assert.Equal(1.6f, englishOnly.transform.localScale.x, 5);
		Assert.Equal(1.6f, shown.transform.localScale.x, 5);
		NoErrors();
	}

	[Fact]
	public void LocalizeHideAsianHidesItsObjectInAnAsianLanguageOnly()
	{
		GameObject english = Make("Banner");
		english.AddComponent<LocalizeHideAsian>();
		Engine.Run(1);
		Assert.True(english.activeSelf);

		// The first banner already ran under the default language and stays active after the
		// switch; only the banner created after N2 is set gets hidden.
		Language.useLang = LanguageCode.N2;
		GameObject asian = Make("Banner");
		asian.AddComponent<LocalizeHideAsian>();
		Engine.Run(1);
		Assert.False(asian.activeSelf);
		Assert.True(english.activeSelf);
		NoErrors();
	}
}
