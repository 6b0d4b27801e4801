/*
 * Holds hard-coded text and sprite tables for each language, built once in the static constructor,
 * and looks up keys in the table for activeLanguage. A missing language or key doesn't throw to
 * the caller: a text lookup returns an empty string and a sprite lookup returns null.
 * activeLanguage can change at any time, and the next lookup uses the new value.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Localizator
{
	/// <summary>
	/// The outer key is the language and the inner dictionary maps a text key to its display
	/// string. Both languages define the same eighteen keys.
	/// </summary>
	private static Dictionary<Language, Dictionary<string, string>> _localizedTexts;
	/// <summary>
	/// Read on every lookup. LoadingSceneController sets it from the system language at startup.
	/// </summary>
	public static Language activeLanguage;

	/// <summary>
	/// Runs once, before the class is first used. The sprites are loaded from Resources here, so
	/// the first access to any Localizator member also performs those loads.
	/// </summary>
	static Localizator()
	{
		_localizedTexts = new Dictionary<Language, Dictionary<string, string>>() 
		{
			{ Language.RUS, new Dictionary<string, string>() 
				{
					{ "play", "Играть" },
					{ "ad", "Отключить рекламу" },
					{ "buy_ad", "Вы хотите отключить рекламу" },
					{ "more_games", "Больше игр" },
					{ "no_stars", "Недостаточно звезд" },
					{ "no_level", "Этот уровень недоступен, хотите открыть его?" },

					{ "go", "Вперед!" },
					{ "no_inet", "Проверьте свое интернет-соединение" },

					{ "tutorial_hit", "Ударь по краю" },
					{ "watch_ad", "Хотите посмотреть видео, и нанести еще один удар?" },
					{ "share", "Устраивай аварии с зомби в игре Crash Test Zombie Drive!\n#gamedev #indiedev #selrarel" },

					{ "result_dmg", "Общие повреждения" },
					{ "reward", "Награда" },

					{ "one_kill", "Убийство" },
					{ "double_kill", "Двойное убийство" },
					{ "tripple_kill", "Тройное убийство!" },
					{ "quadro_kill", "Мульти-убийство!!!" },
					{ "fatality_kill", "!!ФАТАЛИТИ!!" },
				} 
			},


			{ Language.ENG, new Dictionary<string, string>() 
				{
					{ "play", "Play" },
					{ "ad", "Turn off ad" },
					{ "buy_ad", "Do you want switch off AD" },
					{ "more_games", "More games" },
					{ "no_stars", "You haven't enough stars for this level" },
					{ "no_level", "This level isn't available. Do you want open it?" },

					{ "go", "Go!" },
					{ "no_inet", "Check your internet connection" },

					{ "tutorial_hit", "Strikes on the edge" },
					{ "watch_ad", "Do you want show AD and take one more hit?" },
					{ "share", "Crash Test Zombie Drive - simulator of car crash with zombie passengers!\n#gamedev #indiedev #selrarel" },

					{ "result_dmg", "Total damage" },
					{ "reward", "Your reward" },

					{ "one_kill", "One Kill" },
					{ "double_kill", "Double Kill" },
					{ "tripple_kill", "Tripple Kill!" },
					{ "quadro_kill", "Quadro Kill!!!" },
					{ "fatality_kill", "!!FATALITY!!" },
				} 
			}
		};

		// _localizedSprites is declared further down but filled here. Each language has just one
		// entry, play_btn.
		_localizedSprites = new Dictionary<Language, Dictionary<string, Sprite>>()
		{
			{ Language.RUS, new Dictionary<string, Sprite>()
				{
					{ "play_btn", Resources.Load<Sprite>("Images/GUI/btn_play_rus") },
				}
			},

			{ Language.ENG, new Dictionary<string, Sprite>()
				{
					{ "play_btn", Resources.Load<Sprite>("Images/GUI/btn_play_eng") },
				}
			}
		};
	}

	/// <summary>
	/// Example: with activeLanguage set to ENG, GetTextValue("go") returns "Go!". An unknown key
	/// such as "goo" makes the indexer throw KeyNotFoundException; the catch swallows it and the
	/// empty string is returned.
	/// </summary>
	public static string GetTextValue(string key)
	{
		string value = string.Empty;

		try 
		{ 
			value = _localizedTexts[activeLanguage][key];
		} 
		catch (System.Exception)
		{ }

		return value;
	}

	private static Dictionary<Language, Dictionary<string, Sprite>> _localizedSprites;

	/// <summary>
	/// Same lookup pattern as GetTextValue, but a miss gives null, so callers have to handle a null
	/// sprite.
	/// </summary>
	public static Sprite GetSpriteValue(string key)
	{
		try 
		{ 
			return _localizedSprites[activeLanguage][key];
		} 
		catch (System.Exception)
		{ 
			return null; 
		}
	}
}
