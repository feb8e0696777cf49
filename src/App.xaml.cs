using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using System.Globalization;

namespace KwlInbetriebnahme
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		public static App Instance;
		public enum AppLanguages { DEUTSCH, ENGLISCH, FRANZÖSICH };
		public static AppLanguages Language;
		public CultureInfo Deutsch = new CultureInfo("de-DE");
		public CultureInfo Englisch = new CultureInfo("en-US");
		public CultureInfo Französisch = new CultureInfo("fr-FR", true);

		public App()
		{
			Instance = this;
		}

		// We can switch language/resource dictionary at run-time
		public void ChangeLanguage(AppLanguages LanguageIndex)
		{
			// First make ResourceDictionary object with language XAML file
			ResourceDictionary dict = new ResourceDictionary();
			string LanguageString = string.Empty;
			string FilePath = string.Empty;

			// The Language string must equal the "Language" value in the matching file, or the old
			// copy is never found.
			switch (LanguageIndex)
			{
				case AppLanguages.DEUTSCH:
					LanguageString = "deutsch";
					FilePath = @"..\Resources\Dictionary.de.xaml";
					break;
				case AppLanguages.ENGLISCH:
					LanguageString = "englisch";
					FilePath = @"..\Resources\Dictionary.en.xaml";
					break;
				case AppLanguages.FRANZÖSICH:
					LanguageString = "französisch";
					FilePath = @"..\Resources\Dictionary.fr.xaml";
					break;
				// Undefined enum values merge nothing.
				default:
					return;
			}
			// Remove an already merged dictionary of the same language
			foreach (ResourceDictionary dictionary in Resources.MergedDictionaries)
			{
				bool language = false;
				foreach (var item in dictionary.Keys)
				{
					if (item.ToString() == "Language")
					{
						// Only a dictionary of the requested language is removed. Others stay
						// merged, and the one added last wins lookups.
						if (dictionary[item].ToString() == LanguageString)
						{
							language = true;
							System.Console.WriteLine("ChangeLanguageX: Removing " + item.ToString());
						}
					}
				}
				if (language == true)
				{
					Resources.MergedDictionaries.Remove(dictionary);
					// Stop right after removing, because the enumerated collection must not change
					// while iterating.
					break;
				}
			}
			// Assign language and selected resource dictionary to current dictionary
			dict.Source = new Uri(FilePath, UriKind.Relative);
			Resources.MergedDictionaries.Add(dict);
		}
	}
}
