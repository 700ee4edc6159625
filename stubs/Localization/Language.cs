// Stand-in for the localisation plug-in (Language, LanguageCode): called members only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

public enum LanguageCode
{
	EN,
	DE,
	ES,
	FR,
	IT,
	PT,
	PB,
	JA,
	KO,
	ZHCN,
	THAI,
	PL,
	TR,
	RU,
	N2,
	N3,
	N5,
	N6,
	English = EN,
	German = DE,
	French = FR,
	Italian = IT,
	Russian = RU,
}

public static class Language
{
	public static LanguageCode useLang = LanguageCode.EN;

	static readonly Dictionary<LanguageCode, Dictionary<string, string>> sheets = new Dictionary<LanguageCode, Dictionary<string, string>>();

	public static CultureInfo currentCulture
	{
		get
		{
			string name;
			switch (useLang)
			{
				case LanguageCode.EN: name = "en"; break;
				case LanguageCode.DE: name = "de"; break;
				case LanguageCode.ES: name = "es"; break;
				case LanguageCode.FR: name = "fr"; break;
				case LanguageCode.IT: name = "it"; break;
				case LanguageCode.PT: name = "pt-PT"; break;
				case LanguageCode.PB: name = "pt-BR"; break;
				case LanguageCode.JA: name = "ja"; break;
				case LanguageCode.KO: name = "ko"; break;
				case LanguageCode.ZHCN: name = "zh-CN"; break;
				case LanguageCode.THAI: name = "th"; break;
				case LanguageCode.PL: name = "pl"; break;
				case LanguageCode.TR: name = "tr"; break;
				case LanguageCode.RU: name = "ru"; break;
				// N2, N3, N5, N6 name no language the callers show.
				default: return CultureInfo.InvariantCulture;
			}
			try
			{
				return CultureInfo.GetCultureInfo(name);
			}
			catch (CultureNotFoundException)
			{
				return CultureInfo.InvariantCulture;
			}
		}
	}

	// The text for key in useLang's file, else in English; a key in neither comes back as itself
	// so a missing string shows on screen. A null or empty key gives "".
	public static string Get(string key)
	{
		if (string.IsNullOrEmpty(key))
			return string.Empty;
		string text;
		if (Sheet(useLang).TryGetValue(key, out text) || Sheet(LanguageCode.EN).TryGetValue(key, out text))
			return text;
		return key;
	}

	// <AppContext.BaseDirectory>/Languages/<CODE>.txt, one key=value a line, read once per language.
	// Lines without '=' and lines starting with '#' are skipped; "\n" in a value is a line break.
	static Dictionary<string, string> Sheet(LanguageCode code)
	{
		Dictionary<string, string> sheet;
		if (sheets.TryGetValue(code, out sheet))
			return sheet;
		sheet = new Dictionary<string, string>();
		string path = Path.Combine(AppContext.BaseDirectory, "Languages", FileName(code) + ".txt");
		if (File.Exists(path))
		{
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (eq <= 0 || line.StartsWith("#"))
					continue;
				sheet[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
			}
		}
		sheets[code] = sheet;
		return sheet;
	}

	// An enum value with two names (EN and English) prints as either; the file takes the short code.
	static string FileName(LanguageCode code)
	{
		return Enum.GetNames(typeof(LanguageCode))
			.Where(n => (LanguageCode)Enum.Parse(typeof(LanguageCode), n) == code)
			.OrderBy(n => n.Length)
			.First();
	}
}
