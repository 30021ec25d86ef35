using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The game's texts per language, registered once.
/// </summary>
public static class LocalizationRegistry
{
	public static readonly Dictionary<string, Dictionary<string, string>> Texts = new Dictionary<string, Dictionary<string, string>>();

	public static void Init()
	{
		if (Texts.Count > 0)
		{
			return;
		}

		Texts["EN"] = new Dictionary<string, string>
		{
			{ "Training", "Training" },
			{ "Tournament", "Tournament" },
			{ "Settings", "Settings" }
		};
		Texts["RU"] = new Dictionary<string, string>
		{
			{ "Training", "Тренировка" },
			{ "Tournament", "Турнир" },
			{ "Settings", "Настройки" }
		};
	}
}

public static class Language
{
	/// <summary>
	/// The language code ("EN", "RU") of the system's UI culture where the registry has it, else EN.
	/// </summary>
	public static string CurrentLanguage()
	{
		LocalizationRegistry.Init();
		var code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpperInvariant();
		return LocalizationRegistry.Texts.ContainsKey(code) ? code : "EN";
	}

	/// <summary>
	/// The key's text in the current language, or the key itself where there is none.
	/// </summary>
	public static string Get(string key)
	{
		Dictionary<string, string> texts;
		string text;
		if (LocalizationRegistry.Texts.TryGetValue(CurrentLanguage(), out texts) && texts.TryGetValue(key, out text))
		{
			return text;
		}
		return key;
	}
}
