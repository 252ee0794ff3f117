/*
 * Gives fixed field labels per language code: "EN" returns English and any other value French,
 * with leading spaces and colons as part of each label.
 */
namespace OutilPatch
{
    public class parserSplit
    {
        string lang;
        public parserSplit(string lang_)
        {
            lang = lang_;
        }

        public string demande { get { switch (lang) { case "EN": return " Request number :"; default: return " Numéro Demande :"; } } }
        public string motif { get { switch (lang) { case "EN": return " Subject : "; default: return " Motif: "; } } }
        public string objet { get { switch (lang) { case "EN": return " Objects"; default: return " Eléments concernés"; } } }
    }
}
