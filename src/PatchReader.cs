/*
 * Reads a product's patch CSV, rebuilds records that span several lines, filters them by patch
 * range and search words, and sends the outcome to a form. The constructor derives the file name
 * and patch maximum from a dotted product path and folds accents in the search words. The optional
 * setters (autoCompleteMode, cumulMode, DoANDmode, DoStrictMode) are read during do_analyse, so
 * they must be called before it. do_analyse tests records through condChecker, contient and
 * isMatching, then calls the form held in the static frm through Invoke with results, autocomplete
 * data or progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;


namespace OutilPatch
{
    public class PatchReader
    {
        /// <summary>
        /// This form is shared by every PatchReader instance, and all three callbacks go through
        /// it, so it must be set through Frm before any do_analyse call.
        /// </summary>
        static MainForm frm;
        private delegate void SendResultats(ResultatTable resultats);
        private delegate void SendAutoComplete(ResultatTable resultats);
        private delegate void SendPercent(int percent);

        /// <summary>
        /// The delegates are built once and passed to frm.Invoke, which runs the matching Invoke*
        /// method with the given argument on the form's thread.
        /// </summary>
        static SendResultats senderResult = new SendResultats(InvokeSendResults);
        static SendAutoComplete senderAutoComplete = new SendAutoComplete(InvokeSendAutoComplete);
        static SendPercent senderPercent = new SendPercent(InvokeSendPercent);


        /// <summary>
        /// The file name passed to IncludedReader.getIncludedFile.
        /// </summary>
        string path;
        /// <summary>
        /// The search field: "Maintenance", "Demande", "Module", "Objet", "Motif" or "Tout". Null
        /// means no word filter, and together with minFile it keeps only that one patch.
        /// </summary>
        string cond;
        /// <summary>
        /// Accent-folded search words. In cumul mode for objects, this list grows during
        /// do_analyse.
        /// </summary>
        List<string> searchW;
        int minFile;
        /// <summary>
        /// The highest patch number from the product info, used only for the progress percentage; 0
        /// disables progress reports.
        /// </summary>
        int maxPatch;
        bool do_autoComplete = false;
        bool do_cumul = false;
        /// <summary>
        /// Upper bound on fix numbers, checked only in cumul mode when minFile is above zero and a
        /// condition is set.
        /// </summary>
        int maxMaint;
        /// <summary>
        /// True means every word must match, and false means one match is enough. It is also the
        /// starting verdict of each record.
        /// </summary>
        private bool doANDmode;
        /// <summary>
        /// Selects whole-word matching through a regex instead of a substring search.
        /// </summary>
        private bool doStrictMode;

        /* construction */
        public PatchReader(string selectedPath, string cond_, List<string> _search, int mini)
        {
            // The path needs at least three dot-separated parts; "A.B.C" gives the product info
            // lookup A, B, C and the file name OutilPatch_A_B_C.csv.
            char[] separateur = { '.' };
            string[] product = selectedPath.Split(separateur);
            XmlNode search = IncludedReader.getProdInfo(product[0], product[1], product[2]);
            // If no product info is found, maxPatch stays 0 and do_analyse reports no progress.
            if (search != null) { maxPatch = Convert.ToInt16(search.Attributes["max"].Value); }

            path = "OutilPatch_" + selectedPath.Replace('.', '_') + ".csv";
            cond = cond_;
            do_autoComplete = false;
            do_cumul = false;
            // Folding the words here lets condChecker compare them with record text folded the
            // same way. A null list stays null.
            searchW = accent_converter(_search);
            minFile = mini;
            // The defaults are AND matching and substring matching; the setters below may change
            // them before do_analyse runs.
            doANDmode = true;
            doStrictMode = false;
        }

        /// <summary>
        /// Reads the whole file once on the calling thread and ends with one result or autocomplete
        /// callback. If the file cannot be opened, it sends a null result and returns.
        /// </summary>
        [STAThread]
        public void do_analyse()
        {
            ResultatTable resultats = new ResultatTable();
            // Each list starts with the localized "all" entry, and the distinct values found in
            // kept records follow in reading order.
            resultats.demType.Add(My_Text.t("all"));
            resultats.module.Add(My_Text.t("all"));
            resultats.patch.Add(My_Text.t("all"));

            Resultat res; // res current line

            // Fields are separated by ; with a quote on both sides. The first chunk still holds
            // the unquoted patch and the quoted fix number, joined by ;".
            string[] separateurline = { "\";\"" };
            string[] separatoritem = { ";\"" };
            char[] multipleitem = { '\n', ';', '"' };

            // line counts completed records for the progress report, and quoteCount tracks quotes
            // across physical lines.
            int line = 0;
            int quoteCount = 0;
            char[] separatorObjet = { ' ', '\n' };

            Stream file = IncludedReader.getIncludedFile("", path);
            if (file == null) {
                resultats = null;
                frm.Invoke(senderResult, resultats);
                return;
            }

            StreamReader sr = new StreamReader(file);

            string readLine;
            string inputLine = "";
            string[] res_split;
            string[] res_item;

            while ((readLine = sr.ReadLine()) != null)
            {
                // Physical lines are accumulated with their \n restored, because a quoted field
                // may span several lines.
                inputLine += readLine + "\n";
                foreach (char c in readLine) // isolate lines
                {
                    switch (c)
                    {
                        case '"': quoteCount++; break;
                    }
                }

                // A record has seven quoted fields, so it is complete at 14 quotes. Example:
                // 12;"345";"D1";"T";"M";"R";"Desc";"O1 O2" splits on ";" into 12;"345 | D1 | T | M
                // | R | Desc | O1 O2"\n. The first piece then splits on ;" into 12 and 345.
                if (quoteCount == 14)
                {
                    quoteCount = 0;
                    line++;
                    res_split = inputLine.Split(separateurline, StringSplitOptions.None);
                    inputLine = "";
                    res_item = res_split[0].Split(separatoritem, StringSplitOptions.None);

                    res = new Resultat();
                    res.Fichier = res_item[0].Trim('"');
                    res.Maintenance = res_item[1].Trim('"');
                    res.Demande = res_split[1].Trim('"');
                    res.DemandeType = res_split[2].Trim('"');
                    res.Module = res_split[3].Trim('"');
                    res.Motif = res_split[4].Trim('"');
                    res.Description = res_split[5].Trim('"');
                    // The last piece still carries the closing quote and the added \n, which is
                    // why it uses the wider trim set.
                    res.Objet = res_split[6].Trim(multipleitem);

                    /* On check file */
                    int Fichier; int.TryParse(res.Fichier, out Fichier);
                    // Starting at doANDmode means that when no condition block runs (cond null, an
                    // unknown cond, or autocomplete), every record passes in AND mode and none
                    // passes in OR mode.
                    Boolean check_res = doANDmode;
                    if (!do_autoComplete)
                    {
                        // The patch filter is skipped when minFile is 0 or less. A record whose
                        // patch does not parse counts as patch 0.
                        if (minFile > 0) {
                            if (cond == null)
                            {
                                // With no condition, only the exact patch is kept: minFile 42
                                // keeps patch 42 and drops 41 and 43.
                                if (Fichier == minFile) { }
                                else { continue; }
                            }
                            else
                            {
                                // With a condition, patches below minFile are dropped. A skipped
                                // record also skips the progress check at the end of the loop.
                                if ((Fichier < minFile)) { continue; }
                                else
                                {
                                    if (do_cumul)
                                    {
                                        int Maintenance; int.TryParse(res.Maintenance, out Maintenance);
                                        // In cumul mode, fix numbers above maxMaint are dropped
                                        // too. A fix number that does not parse counts as 0 and is
                                        // kept.
                                        if (Maintenance > maxMaint) { continue; }
                                    }
                                }
                            }
                        }

                        // The fix number is compared as a whole string against the first word
                        // only, so "145" does not match "1450". In OR mode, a record that does not
                        // match keeps its false starting verdict.
                        if (cond == "Maintenance")
                        {
                            if (doANDmode && res.Maintenance != searchW[0])
                            { check_res = false; }
                            if (!doANDmode && res.Maintenance == searchW[0])
                            { check_res = true; }
                        }
                        if (cond == "Demande")
                        {
                            check_res = condChecker(res.Demande, searchW);
                        }
                        if (cond == "Module")
                        {
                            check_res = condChecker(res.Module, searchW);

                        }
                        if (cond == "Objet")
                        {
                            check_res = condChecker(res.Objet, searchW);

                            if (do_cumul)
                            {
                                if (check_res)
                                {
                                    // Each object name longer than three characters from a matched
                                    // record is appended to searchW unless it is already there, so
                                    // records read later are tested against it too. Names are
                                    // split on spaces and line breaks.
                                    string[] items = res.Objet.Split(separatorObjet, StringSplitOptions.RemoveEmptyEntries);

                                    for (int i = 0; i < items.Length; i++)
                                    {
                                        if (items[i].Length > 3 && !searchW.Contains(items[i].Trim())) { searchW.Add(items[i].Trim()); }
                                    }
                                }
                            }

                        }
                        if (cond == "Motif")
                        {
                            check_res = condChecker(res.Motif, searchW);

                        }
                        // contient checks every field of the record for each word. AND stops at
                        // the first missing word, and OR stops at the first word found.
                        if (cond == "Tout")
                        {
                            foreach (string W in searchW)
                            {
                                if (!contient(res, W))
                                {
                                    if (doANDmode) { check_res = false; break; }
                                    else { continue; }
                                }
                                else
                                {
                                    if (!doANDmode) { check_res = true; break; }
                                }
                            }
                        }

                    }

                    if (check_res)
                    {
                        // Autocomplete mode collects distinct object names instead of patches and
                        // request types.
                        if (do_autoComplete)
                        {
                            char[] separatorLine = { '\n', ' ' };
                            string[] objets = res.Objet.Split(separatorLine, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string item in objets)
                            {
                                if (!resultats.objet.Contains(item.Trim())) { resultats.objet.Add(item.Trim()); }
                            }
                        }
                        else
                        {
                            if (!resultats.patch.Contains(res.Fichier)) { resultats.patch.Add(res.Fichier); }
                            char[] separatorline = { '\n' };
                            // A record may list several request types, one per line, and each
                            // distinct trimmed value is added once.
                            string[] types = res.DemandeType.Split(separatorline, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string item in types)
                            {
                                if (!resultats.demType.Contains(item.Trim())) { resultats.demType.Add(item.Trim()); }
                            }
                        }

                        /* Dans tout les cas on ajoute les modules**/
                        char[] separatorn = { '\n', ',' };
                        // Modules are collected in both modes. A record may list several,
                        // separated by line breaks or commas.
                        string[] modules = res.Module.Split(separatorn, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string item in modules)
                        {
                            if (!resultats.module.Contains(item.Trim())) { resultats.module.Add(item.Trim()); }
                        }

                        resultats.Rows.Add(res.tab());
                    }

                    // Every 100th record reports (maxPatch − patch) × 100 / maxPatch using integer
                    // division; maxPatch 40 and patch 30 give 25.
                    if ((line % 100) == 0 && maxPatch > 0)
                    { frm.Invoke(senderPercent, (maxPatch - Fichier) * 100 / maxPatch); }

                } //end valid line

            } // end of reading file
            // Disposing the reader also closes the stream it wraps.
            sr.Dispose();

            if (do_autoComplete) { frm.Invoke(senderAutoComplete, resultats); }
            else { frm.Invoke(senderResult, resultats); }

            // Invoke has returned by this point, so the form's handler has already run when the
            // table is disposed.
            if (resultats != null) { resultats.Dispose(); }

        }

        /// <summary>
        /// Folds accents in the record text once, then tests each word. AND returns false at the
        /// first miss, and OR returns true at the first hit. Falling through returns doANDmode, so
        /// an empty word list passes in AND mode and fails in OR mode.
        /// </summary>
        private bool condChecker(string foin, List<string> searchW)
        {
            // The record text is folded like the search words, once for all of them.
            foin = accent_converter(foin);
            foreach (string w in searchW)
            {
                if (isMatching(foin, w))
                {
                    if (!doANDmode) { return true; }
                }
                else
                {
                    if (doANDmode) { return false; }
                }
            }

            // si ANDmode & aucun false => true
            // si ! ANDmode & aucun true => false
            return doANDmode;
        }

        /// <summary>
        /// Strict mode lowercases both sides and wraps the escaped word in \b boundaries, so
        /// "stock" matches "low stock" but not "stocks". Otherwise it is an ordinal
        /// case-insensitive substring test.
        /// </summary>
        private bool isMatching(string foin, string cur_searchW)
        {
            return doStrictMode ?
                System.Text.RegularExpressions.Regex.IsMatch(foin.ToLower(), String.Format(@"\b{0}\b", System.Text.RegularExpressions.Regex.Escape(cur_searchW.ToLower()))) :
                (foin.IndexOf(cur_searchW, StringComparison.OrdinalIgnoreCase) > -1);
        }
        
        /// <summary>
        /// Returns true when any field holds the word. The fix number must be equal, the request is
        /// tested as it is, and the other four fields are accent-folded first.
        /// </summary>
        private bool contient(Resultat resultat, string word)
        {
            if (resultat.Maintenance == word) { return true; }
            if (isMatching(resultat.Demande, word)) { return true; }
            if (isMatching(accent_converter(resultat.Module), word)) { return true; }
            if (isMatching(accent_converter(resultat.Motif), word)) { return true; }
            if (isMatching(accent_converter(resultat.Description), word)) { return true; }
            if (isMatching(accent_converter(resultat.Objet), word)) { return true; }
            return false;
        }

        /// <summary>
        /// Returns a new list in which each word has every key of the table below replaced by its
        /// value; "Réglé &amp; payé" becomes "Regle et paye". No value is itself a key, so the
        /// Hashtable's enumeration order does not change the result. A null list in gives null out.
        /// </summary>
        private List<string> accent_converter(List<string> wordList)
        {
            if (wordList == null) { return null; }
            List<string> temp = new List<string>();

            Hashtable ListeR = new Hashtable();
            ListeR.Add('à', 'a');
            ListeR.Add('é', 'e');
            ListeR.Add('è', 'e');
            ListeR.Add('ê', 'e');
            ListeR.Add('ë', 'e');
            ListeR.Add('ï', 'i');
            ListeR.Add('ô', 'o');
            ListeR.Add('ù', 'u');
            ListeR.Add('&', "et");
            
            foreach (string word in wordList)
            {
                String tmp = word;

                foreach (DictionaryEntry item_R in ListeR)
                {
                    // ToString turns the char keys, and values that are either a char or a string,
                    // into strings for IndexOf and Replace.
                    if (tmp.IndexOf(item_R.Key.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        tmp = tmp.Replace(item_R.Key.ToString(), item_R.Value.ToString());
                    }
                }

                temp.Add(tmp);
            }
            return temp;
        }

        /// <summary>
        /// The single-word form, used on record fields by condChecker and contient.
        /// </summary>
        private string accent_converter(string word)
        {
            return accent_converter(new List<string> { word })[0];
        }

        /// <summary>
        /// Autocomplete mode bypasses the patch and word filters, and nothing here switches it off
        /// on the same instance.
        /// </summary>
        public void autoCompleteMode() { do_autoComplete = true; }
        /// <summary>
        /// doIt enables the cumul behaviour (a growing object list and a fix-number bound), and
        /// maxi is the highest fix number kept.
        /// </summary>
        public void cumulMode(bool doIt, int maxi)
        {
            do_cumul = doIt;
            maxMaint = maxi;
        }

        /// <summary>
        /// Write-only switches, read during do_analyse.
        /// </summary>
        public bool DoANDmode { set { doANDmode = value; } }
        public bool DoStrictMode { set { doStrictMode = value; } }

        public static MainForm Frm
        { set { frm = value; } }


        /// <summary>
        /// Each of these methods runs on the form's thread through frm.Invoke and only forwards its
        /// value to the form.
        /// </summary>
        private static void InvokeSendResults(ResultatTable resultats) /* thread-safe */
        { frm.receive_Search(resultats); }

        private static void InvokeSendAutoComplete(ResultatTable resultats) /* thread-safe */
        { frm.receive_AutoComplete(resultats); }

        private static void InvokeSendPercent(int percent) /* thread-safe */
        { frm.progress_search(percent); }
    }
}
