// Stand-in for Lean Localization (namespace Lean): looks phrase names up in a table the host fills
// (LeanHost.SetTranslation) and records every name asked for. A name with no translation set
// answers null, as the real lookup has no text to give.
using System.Collections.Generic;

namespace Lean
{
    public static class LeanLocalization
    {
        public static string GetTranslationText(string name)
        {
            LeanHost.Requests.Add(name);
            string text;
            if (name != null && LeanHost.Phrases.TryGetValue(name, out text))
            {
                return text;
            }
            return null;
        }
    }

    // Host-side controls for tests.
    public static class LeanHost
    {
        internal static readonly Dictionary<string, string> Phrases = new Dictionary<string, string>();

        internal static readonly List<string> Requests = new List<string>();

        // Phrase names passed to GetTranslationText, in order.
        public static IReadOnlyList<string> RequestedNames
        {
            get { return Requests; }
        }

        public static void Reset()
        {
            Phrases.Clear();
            Requests.Clear();
        }

        public static void SetTranslation(string name, string text)
        {
            Phrases[name] = text;
        }
    }
}
