// Stands in for I2 Localization's LocalizationManager: the terms and their translations are read
// from the term table shipped in the data folder (I2Languages.tsv in Application.dataPath, beside
// Configure.txt): tab-separated, a header line "Term", then each language as "Name [code]", then a
// line a term. The current language starts as the table's first one.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private const string TermsFile = "I2Languages.tsv";

        private static List<string> languages;
        private static List<string> codes;
        private static Dictionary<string, string[]> terms;
        private static int current;

        /// <summary>
        /// Setting a language the table doesn't have leaves the current one; setting another one
        /// localizes every Localize component again.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                Load();
                return languages[current];
            }
            set
            {
                Load();
                int index = languages.IndexOf(value);
                if (index < 0 || index == current)
                {
                    return;
                }
                current = index;
                foreach (Localize localize in Object.FindObjectsOfType<Localize>())
                {
                    localize.OnLocalize();
                }
            }
        }

        public static string CurrentLanguageCode
        {
            get
            {
                Load();
                return codes[current];
            }
        }

        /// <summary>
        /// A term the table doesn't have, or has no text for in the current language, gives null.
        /// </summary>
        public static string GetTranslation(string Term)
        {
            Load();
            string[] row;
            if (Term == null || !terms.TryGetValue(Term, out row) || row.Length <= current + 1 || row[current + 1].Length == 0)
            {
                return null;
            }
            return row[current + 1];
        }

        private static void Load()
        {
            if (terms != null)
            {
                return;
            }
            string[] lines = File.ReadAllLines(Path.Combine(Application.dataPath, TermsFile));
            languages = new List<string>();
            codes = new List<string>();
            string[] header = lines[0].Split('\t');
            for (int i = 1; i < header.Length; ++i)
            {
                Match match = Regex.Match(header[i], @"^(.*?)\s*\[(.*)\]$");
                languages.Add(match.Groups[1].Value);
                codes.Add(match.Groups[2].Value);
            }
            terms = new Dictionary<string, string[]>();
            for (int i = 1; i < lines.Length; ++i)
            {
                if (lines[i].Length == 0)
                {
                    continue;
                }
                string[] row = lines[i].Split('\t');
                terms[row[0]] = row;
            }
        }
    }
}
