/*
 * Maps a text key to a display string in the language chosen by the static field local, which
 * callers set before asking. "EN" selects the English table, and every other value, including the
 * initial empty string, selects the French one. The two tables list the same keys, so switching
 * language changes only the wording. Entries with {n} placeholders use composite format syntax and
 * are filled by the caller with String.Format. A key missing from the chosen table comes back as
 * local, a colon and the key, so a gap shows on screen instead of throwing.
 */
namespace OutilPatch
{
    public static class My_Text
    {
        /// <summary>
        /// Language code read on every call of t. The comparison is exact and case-sensitive, so
        /// "en" or "EN " fall to the French table. It starts empty, which also means French until
        /// something assigns it.
        /// </summary>
        public static string local = "";
        /// <summary>
        /// Looks up cur_w with two nested switches: the outer one on local picks the table, and the
        /// inner one on the key returns a literal. No formatting is done here, so placeholders such
        /// as {0} come back exactly as written.
        /// </summary>
        public static string t(string cur_w)
        {
            // Only "EN" has its own branch; every other code reaches the default branch. A new
            // language would need its own case here with a complete inner switch, or its keys
            // would fall to French.
            switch (local)
            {
                case "EN":
                    {
                        // Keys are matched exactly, case included, so "Title" would miss and fall
                        // to the default case at the end of this switch.
                        switch (cur_w)
                        {
                            // The product name differs by language: "PatchFinder" here,
                            // "OutilPatch" in the French table. The French name is also the
                            // namespace and the OutilPatch_ prefix that PatchReader puts on its
                            // data file names.
                            case "title": return "PatchFinder";
                            case "search": return "Search";
                            // PatchReader.do_analyse puts this word first in its request-type,
                            // module and patch lists, so those lists show it in whichever language
                            // is active when the search runs.
                            case "all": return "All";
                            // Takes two values, the first and last patch numbers; formatting with
                            // 10 and 42 gives "From Patch 10 to Patch 42".
                            case "prod_info": return "From Patch {0} to Patch {1}";
                            // {0} is filled with a patch number, and the text ends with a colon so
                            // that an input can follow it.
                            case "minFile": return "Search from Patch N. {0} :";
                            // Labels for the two word options. PatchReader's defaults are AND over
                            // all words and substring rather than whole-word matching.
                            case "chchOp": return "... AND ...";
                            case "chchStrict": return "Full Word";
                            // The format string carries the date layout, so the caller passes a
                            // DateTime. Here it is month/day/year with two digits for day and
                            // month; the French entry puts the day first.
                            case "compiled": return "Compiled : {0:MM/dd/yyyy}";
                            // {0} is a plain day count; unlike compiled, this entry has no format
                            // specifier.
                            case "compiled_since": return "Compiled : {0} days";
                            case "check_doing": return "Checking...";
                            // Three values: {0} is the latest version, {1} a number of days, and
                            // {2} is printed inside quotes on a second line.
                            case "check_last": return "Latest version ({0}) available since {1} days\n'{2}'";
                            case "check_upd": return "Your version is up to date!";
                            case "check_dev": return "Development version!";
                            case "check_off": return "Your version is probably outdated!";
                            case "bUpld": return "Update";
                            case "updOK": return "Update Done";
                            case "updKO": return "Update Fail !";

                            // These are validation messages. no_prod, no_patch and no_num take no
                            // value, while no_file and no_res each show one value inside quotes.
                            case "no_prod": return "No selected product!";
                            case "no_patch": return "No selected patch !";
                            case "no_num": return "Input Fix number !";
                            case "no_file": return "No file read in '{0}' !";
                            case "no_res": return "No result for '{0}' !";
                            // no_indus and no_config end with a line break, so text appended after
                            // them starts on its own line.
                            case "no_indus": return "Error reading indus. file:\n";
                            case "no_port": return "Port is incorrect!";
                            case "no_config": return "Configuration file:\n";
                            case "saved_conf": return "Saved config.";
                            // include_file puts {0} on a second line indented by four spaces and
                            // ends with a line break. readed_file has no break, so appended text
                            // follows on the same line.
                            case "include_file": return "Incorporated Readmes for\n    {0} :\n";
                            case "readed_file": return "Files read:";

                            // These labels name the search fields. PatchReader compares its
                            // condition against fixed French words ("Maintenance", "Demande",
                            // "Module", "Objet", "Motif", "Tout"), never against these translated
                            // texts.
                            case "search_title": return "Search Fields";
                            case "search_all": return "All";
                            // PatchReader compares the fix number as a whole string, which is why
                            // the help says '145' does not find 1450. Request numbers go through
                            // its substring or whole-word test instead.
                            case "search_maint": return "Fix N.";
                            case "search_dem": return "Request N.";
                            case "search_mod": return "Module";
                            case "search_obj": return "Object";
                            case "search_mot": return "Title";
                            case "word_title": return "Search Options";
                            case "search_btn": return "Search";
                            case "show_btn": return "Display";
                            // show_patch takes one value, the patch number; the other labels in
                            // this group take none.
                            case "show_patch": return "Display Patch N. {0}";
                            case "search_prod": return "Norvane Product";

                            case "indus": return "Industrialization";
                            case "indus_list": return "Patch List";
                            case "indus_web": return "Web Server";
                            case "indus_edi": return "Report Server";
                            case "indus_bridge": return "Java Bridge";
                            case "indus_syracuse": return "Syracuse Server";

                            // Short field labels keep their trailing colon so they can stand
                            // directly before a control or a value.
                            case "l_type": return "Type :";
                            case "l_module": return "Module:";
                            case "l_patch": return "Patch:";
                            case "l_search": return "Search:";
                            // In a Windows Forms control's text, the & marks the next letter as
                            // the keyboard access key and is not drawn. The French entry puts it
                            // before F.
                            case "b_close": return "&Close";
                            case "l_erreur": return "Error";
                            // Two lines: {0} is the text that was not found, followed by a
                            // question about restarting from the top.
                            case "l_notFound": return "'{0}' not found\nSearch from start?";
                            case "btn_export": return "Export";
                            case "lbl_exportPath": return "Select export path for  '{0}'";
                            case "export_Del": return "File already exists\nDelete it ?";
                            // {0} is the created file's name and {1} its line count; 'a.csv' and
                            // 12 give a second line reading "Contains 12 lines".
                            case "export_Done": return "File '{0}' created\nContains {1} lines";

                            // Column headers. By name they correspond to the Resultat fields
                            // PatchReader fills: fix number, request, request type, module,
                            // reason, description, object and patch.
                            case "c_maint": return "Fix N.";
                            case "c_dem": return "Request";
                            case "c_typ": return "Request Type";
                            case "c_mod": return "Module";
                            case "c_mot": return "Reason";
                            case "c_desc": return "Description";
                            case "c_obj": return "Object";
                            case "c_patch": return "Patch";

                            // Each action text takes one number, the fix or request it acts on.
                            // ts_copyA takes none because it covers several lines.
                            case "ts_copy": return "Copy line of fix N. {0}";
                            case "ts_copyA": return "Copy lines of fixes";
                            case "ts_copyP": return "Copy template sentence for fix N. {0}";
                            case "ts_look": return "Find linked fixes of REQUESTS of fix N. {0}";
                            case "ts_look2": return "Find linked fixes of REQUEST N. {0}";
                            case "ts_SAM": return "See full SAM request N. {0}";
                            case "ts_depend": return "Find linked fixes of OBJECTS of fix N. {0}";
                            case "titleDep": return "Objects linked to fix N. {0}";
                            // PatchReader has a cumul mode for object searches, which appends each
                            // matched record's object names to its search words while the file is
                            // read.
                            case "searchCumul": return "Cumulate objects";
                            // {0} and {1} go on a second line, with the second value in square
                            // brackets, e.g. "x[y]".
                            case "oneSearch": return "A search is already launched :\n {0}[{1}]";
                            // This is a multi-line warning. Each point starts with "- " on its own
                            // line, and the sub-point is indented by five spaces.
                            case "searchWarning": return "- Logical dependencies are not taken into account in this list.\n- Application of isolated fixes must remain an exception and must be temporary.\n- Always favor the installation of complete patch sets :\n     - Logical and technical data coherence will not be guaranteed by Norvane otherwise.";

                            case "g_lang": return "Language";
                            case "g_save": return "Save";
                            case "b_save": return "Save configuration";
                            case "auto_save": return "Save automatically";
                            case "g_maj": return "Verification of updates:";
                            case "b_maj": return "Check";
                            case "auto_maj": return "Check at startup";
                            case "g_functions": return "Functions";
                            case "g_model": return "Template sentence";
                            // A legend of the four $ tokens for the template sentence. It breaks
                            // lines with \r\n, where the other multi-line entries use \n alone.
                            case "l_model": return "$MAI : Fix N.\r\n$DEM : Request\r\n$PAT : Patch\r\n$MOT : Reason";
                            case "g_font": return "Accessibility";
                            // {0} is a point size; 10 gives "Results font size : 10pt".
                            case "l_font": return "Results font size : {0}pt";
                            // The long notice is kept as one literal. Line breaks are \n, and
                            // items are indented dashes.
                            case "legal": return "All confidential information transmitted in this document is provided for information purposes solely and cannot be considered as complete.\n The partner, user-customer or their sub-contractor receiving this confidential information undertakes:\n   - to keep it strictly confidential and neither to publish it nor to communicate it to third parties, including within the framework of legal procedures;\n   - not to use it directly or indirectly for personal purposes or for purposes other than those necessary to carry out their activities;\n   - to circulate it only to those employees needing to know them, after having previously informed said employees of the confidential nature of this information,     the partner and user-customer guaranteeing that their employees and possible sub-contractors will comply with these confidentiality requirements;\n   - not to duplicate, copy or reproduce this confidential information.\nAny breach of these provisions will compel the partner, user-customer or their sub-contractor to repair all damages, whatever their nature, undergone by Norvane or a Third-Party on the basis of a claim lodged with Norvane.";
                            case "l_openIn": return "Open in {0}";
                            // l_browser puts {0} on the line after its label, and l_openIn keeps
                            // {0} on the same line.
                            case "l_browser": return "Browser :\n{0}";
                            case "b_defineBw": return "Define the browser";

                            case "helpTitle": return "Help";
                            // The help is one literal with 'o' for main points and '-' for
                            // sub-points. Its search rules agree with PatchReader: several words
                            // combine as AND by default, accents are folded before comparing, and
                            // a fix number is matched as a whole.
                            case "help": return "Search engine:\no Several words may be entered\n- Example: 'manuf stock' or 'sal pay' will return results for items containing 'manuf' AND 'stock' (or 'sal' AND 'pay')\no Accented characters are not taken into account (converted to non-accented):\no Maintenance Number and Request Number searches are strict:\n- Example: '145' will return maintenance 145 et not 1450, 1451 or 1452\no You may specify a minimum patch number from which you would like to search\no You may double click a tab to close it\no To list all maintenances for a product, do not enter any search expression\n- Caution: Loading a large number of items will freeze the interface for a few seconds\n- Grids are resized once you have released the mouse after resizing the window.\no When you search for objects (Screens, Tables etc.) the field autocompletes\n- Autocompletion lists are loaded when you select Search Fields\n- Wait for the progress bar to disappear to make sure the autocomplete list has loaded completely\no You may directly display a specific Patch.\nResults Tab:\no Click the column header to sort results according to that column\no A Search field has been added (comparable to the Windows F3 search):\n- A word entered in that field is considered as the first word in the searched elements (Use '*' or ' ' for multiple words)\n- F3 will place you directly on the Grid\n- Search is by row then by column\n- Search may be wrapped\nPreferences:\no The current configuration may be saved. It is saved in a config.xml file in root folder\no You can save your configuration automatically\n- The current configuration is saved when the application is closed";
                            case "helpContact": return "Please send me an email for any question or bug report:";
                            case "helpMailSubject": return "Contact PatchFinder";
                            // Line breaks here are written as %0D%0A, the percent encoding of CR
                            // LF, and not as \n, so they stay literal text unless something
                            // decodes them. {0} is the version.
                            case "helpMailBody": return "Hello,%0D%0A%0D%0AThis is a request for PatchFinder version {0},%0D%0A%0D%0A%0D%0ABest Regards,";
                            case "findMe": return "Find Me";
                            // Both "find" entries are two lines: a heading, then a line break and
                            // the location.
                            case "findBdC": return "On the KB : \nFiche KB46683";
                            case "findOSP": return "On Norvane City : \nhttp://community.example/downloads/patch-finder";


                            // An unknown key in English returns "EN:" plus the key; "xyz" gives
                            // "EN:xyz".
                            default:
                                return local + ":" + cur_w;
                        }
                    }


                // This branch is reached for every local value except "EN", including the initial
                // empty string.
                default:
                    {
                        // The same key set as the English table. Only the wording, punctuation and
                        // date layout differ.
                        switch (cur_w)
                        {
                            // The French product name matches the namespace and the data file
                            // prefix built in PatchReader.
                            case "title": return "OutilPatch";
                            case "search": return "Recherche";
                            case "all": return "Tous";
                            case "prod_info": return "Du patch {0} au patch {1}";
                            // The French entries write n° where the English ones write N.; the
                            // placeholder is the same.
                            case "minFile": return "Chercher à partir du Patch n°{0} :";
                            case "chchOp": return "... ET ...";
                            case "chchStrict": return "Mot Entier";
                            // The day comes first here, unlike the English entry. Because the
                            // pattern is part of the text, switching language also switches the
                            // date layout of the same DateTime.
                            case "compiled": return "Compilé le : {0:dd/MM/yyyy}";
                            case "compiled_since": return "Compilé depuis : {0} jours";
                            case "check_doing": return "Vérification en cours...";
                            case "check_last": return "Dernière version ({0}) disponible depuis {1} jours\n'{2}'";
                            case "check_upd": return "Votre version est à jour !";
                            case "check_dev": return "Version de developpement !";
                            case "check_off": return "Votre version n'est probablement plus à jour !";
                            case "bUpld": return "Mettre à jour";
                            case "updOK": return "La Mise à jour a réussi";
                            case "updKO": return "La Mise à jour a echoué !";

                            case "no_prod": return "Pas de produit choisi !";
                            case "no_patch": return "Pas de patch choisi !";
                            case "no_num": return "Saisissez le numero de maintenance !";
                            case "no_file": return "Pas de fichier lu dans '{0}' !";
                            case "no_res": return "Pas de resultat pour '{0}' !";
                            case "no_indus": return "Erreur dans la lecture du fichier d'indus :\n";
                            case "no_port": return "Le port est incorrect !";
                            case "no_config": return "Fichier de configuration :\n";
                            case "saved_conf": return "Sauvegarde effectué";
                            case "include_file": return "ReadMe Incorporés pour\n    {0} :\n";
                            case "readed_file": return "Fichiers lu :";

                            case "search_title": return "Champs de Recherche";
                            case "search_all": return "Tous";
                            case "search_maint": return "Maintenance";
                            case "search_dem": return "Demande";
                            case "search_mod": return "Module";
                            case "search_obj": return "Objet";
                            case "search_mot": return "Motif";
                            case "word_title": return "Options de Recherche";
                            case "search_btn": return "Chercher";
                            case "show_btn": return "Afficher";
                            case "show_patch": return "Afficher le patch n°{0}";
                            case "search_prod": return "Produit Norvane";

                            case "indus": return "Industrialisation";
                            case "indus_list": return "Liste Patch";
                            case "indus_web": return "Serveur Web";
                            case "indus_edi": return "Serveur Edition";
                            case "indus_bridge": return "Bridge Java";
                            case "indus_syracuse": return "Serveur Syracuse";

                            case "l_type": return "Type :";
                            case "l_module": return "Module :";
                            case "l_patch": return "Patch :";
                            case "l_search": return "Chercher :";
                            // As in English, & marks the access key, here on F.
                            case "b_close": return "&Fermer";
                            case "l_erreur": return "Erreur";
                            case "l_notFound": return "'{0}' non trouvé\nRechecher depuis le debut ?";
                            case "btn_export": return "Exporter";
                            case "lbl_exportPath": return "Choissisez un chemin où exporter le fichier '{0}'";
                            case "export_Del": return "Le fichier existe déjà\nVoulez vous le supprimer ?";
                            case "export_Done": return "Le fichier '{0}' a été crée\nIl contient {1} lignes";

                            case "c_maint": return "Maintenance";
                            case "c_dem": return "Demande";
                            case "c_typ": return "Type Demande";
                            case "c_mod": return "Module";
                            case "c_mot": return "Motif";
                            case "c_desc": return "Description";
                            case "c_obj": return "Objet";
                            case "c_patch": return "Patch";

                            case "ts_copy": return "Copier la ligne de la maintenance n° {0}";
                            case "ts_copyA": return "Copier les lignes des maintenances";
                            case "ts_copyP": return "Copier la phrase modele pour la maintenance n° {0}";
                            case "ts_look": return "Chercher les maintenances liées aux DEMANDES de la maintenance n° {0}";
                            case "ts_look2": return "Chercher les maintenances liées à la DEMANDE n° {0}";
                            case "ts_SAM": return "Voir la demande SAM n° {0}";
                            case "ts_depend": return "Chercher les maintenances liées aux OBJETS de la maintenance n° {0}";
                            case "titleDep": return "Objets liés à la maintenance n°{0}";
                            case "searchCumul": return "Cumuler les objets";
                            case "oneSearch": return "Une recherche est déjà en cours :\n {0}[{1}]";
                            case "searchWarning": return "- Les dépendances logiques ne sont pas prises en compte dans la liste des objets liés.\n- L'application d'objets isolés doit être exceptionnelle, ponctuelle et provisoire.\n- Il convient de toujours privilégier l'application des listes de patchs entières :\n     - c'est le seul moyen de garantir la cohérence logique et technique entre les objets.";

                            case "g_lang": return "Langue";
                            case "g_save": return "Sauvegarde";
                            case "b_save": return "Sauvegarder préference";
                            case "auto_save": return "Sauvegarde Automatique";
                            case "g_maj": return "Vérification des mises à jour :";
                            case "b_maj": return "Verifier";
                            case "auto_maj": return "Verification au démarrage";
                            case "g_functions": return "Fonctions Internes";
                            case "g_model": return "Phrase Modèle";
                            // The same four tokens as the English legend, also separated by \r\n.
                            case "l_model": return "$MAI : Maintenance\r\n$DEM : Demande\r\n$PAT : Patch\r\n$MOT : Motif";
                            case "g_font": return "Accessibilité";
                            case "l_font": return "Taille de la police des resultats : {0}pt";
                            case "legal": return "! Toutes les informations confidentielles contenues dans le présent document sont fournies à titre indicatif et ne sont pas exhaustives\nLe partenaire, le client utilisateur ou son sous-traitant qui reçoit ces informations confidentielles s'engage :\n   - à les garder strictement confidentielles, à ne pas les publier, ni les divulguer à des tiers, y compris dans le cadre de procédures contentieuses,\n   - à ne pas les utiliser directement ou indirectement à des fins personnelles ou à des fins autres que celles nécessaires à l'exercice de son activité,\n   - à ne les communiquer qu'aux seuls salariés qui auraient besoin de les connaître, après avoir, au préalable, informé clairement lesdits salariés du caractère strictement confidentiel des informations,\nle partenaire et le client utilisateur se portant garant de la bonne exécution desdits obligations de confidentialité par leurs salariés et éventuels sous-traitants,\n - à ne pas dupliquer ces informations confidentielles, ni les copier, ni les reproduire.\nToute infraction à ces dispositions oblige le partenaire, le client utilisateur ou son sous-traitant à réparer tous les préjudices, de quelque nature qu'ils soient, subis par Norvane ou un tiers du fait de sa réclamation auprès de Norvane.";
                            case "l_openIn": return "Ouvrir dans {0}";
                            case "l_browser": return "Navigateur :\n{0}";
                            case "b_defineBw": return "Définir le navigateur";

                            case "helpTitle": return "Aide";
                            // Unlike the English help, this one lists the character equivalences.
                            // They are the same nine pairs that PatchReader.accent_converter
                            // applies: à, é, è, ê, ë, ï, ô and ù to their plain letters, and & to
                            // "et".
                            case "help": return "Le moteur de recherche :\no plusieurs mots peuvent être saisis\n- ex 'prod stock' ou 'sal pay' va renvoyer les fiches qui contiennent 'prod' ET 'stock' ('sal' ET 'pay')\no une table de correspondance de caractères a été insérée :\n- voici la liste des caractères équivalents :\nà => a ; é => e ; è => e ; ê => e ; ë => e ; ï => i ; ô => o ; ù => u ; & => et\n- la recherche 'salarié' et 'salarié' (ou 'règlement' et 'réglèment') renverrons les mêmes résultats (contenant salarié salariè salariés etc)\no Les recherche sur les données maintenance et demande se font en strict\n- ex '145' renvoie seulement la maintenance 145 et pas la 1450 1451 1452\no Vous avez la possibilité de déterminer à partir de quel patch vous désirez faire la recherche\no la fermeture d'un onglet peut se faire en double cliquant sur les onglets\no Pour consulter toutes les maintenances d'un produit il suffit de ne pas mettre de mot clef\n- Attention, charger 5000 maintenances d'un coup peut figer temporairement l'interface\n- le calcul de la hauteur des lignes ce fait lorsque l'utilisateur relâche la souris lors du resize, donc 'normal' que le tableau de résultat flotte tant que l'on dimensionne la fenêtre\no Si vous faites une recherche par module ou par objet (écran, etc) alors vous avez de l'auto complétion sur le champ de saisi.\n- La liste d'auto complétion est chargée lors du choix des champs de recherche\n- Attendre que la barre de progression disparaisse pour être sur que la liste est chargé\no Vous avez la possibilité d'afficher directement un patch donné\nOnglet de résultat :\no Les données du tableau de résultat peuvent être triées en cliquant sur l’entête de colonne\no Un champ de recherche comparable au F3 d'Excel a été ajouté :\n- Par défaut le mot dans le champ de cette recherche rapide est le premier mot du critère de recherche (qui peut contenir plusieurs mots (séparateurs : '*' ou ' '))\n- Pour fonctionner vous devez avoir le focus sur le tableau.\n- F3 sur le champ de recherche dans les résultats de l'onglet nous positionne directement sur le tableau.\n- La recherche se fait dans l'ordre sur ligne de gauche à droite puis par ligne de haut en bas.\n- Il suffit d'appuyer sur F3 pour aller à la cellule contenant le texte saisi dans le champ de recherche.\n- En bas de tableau vous pouvez recommencer la recherche du début.\nPréférence :\no On peut sauvegarder la configuration courante, elle se met dans un fichier config.xml dans le dossier de l'OutilPatch.\no Vous pouvez sauvegarder vos préférences de manière automatique\n- La sauvegarde de la config se fait lors de la sortie de l’application.";
                            case "helpContact": return "Pour toutes questions, suggestions ou bug, envoyez moi un email :";
                            case "helpMailSubject": return "Contact OutilPatch";
                            // As in English, the breaks are %0D%0A sequences and {0} is the
                            // version.
                            case "helpMailBody": return "Bonjour,%0D%0A%0D%0AJe vous contact à propos de l'OutilPatch version {0},%0D%0A%0D%0A%0D%0ACordialement,";
                            case "findMe": return "Trouvez Moi";
                            case "findBdC": return "Sur la BdC :\nFiche KB46683";
                            case "findOSP": return "Sur Norvane City : \nhttp://community.example/downloads/patch-finder";

                            // An unknown key returns local, a colon and the key. With local still
                            // empty, "xyz" gives ":xyz"; with "FR" it gives "FR:xyz".
                            default:
                                return local + ":" + cur_w;
                        }
                    }
            }
        }
    }
}
