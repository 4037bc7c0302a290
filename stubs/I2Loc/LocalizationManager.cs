// Stand-in for I2 Localization (I2.Loc): looks terms up in the terms file the game ships
// (Resources/Terms.tsv beside the program: one "term<TAB>English text" per line). A missing term
// gives null.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static Dictionary<string, string> terms;

		static Dictionary<string, string> Terms
		{
			get
			{
				if (terms == null)
				{
					terms = new Dictionary<string, string>();
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Terms.tsv");
					if (File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) terms[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
						}
					}
				}
				return terms;
			}
		}

		public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true,
			bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
		{
			return Term != null && Terms.TryGetValue(Term, out string text) ? text : null;
		}
	}
}
