/*
 * Holds one result record as eight strings and hands them out as an object array through tab().
 * Every property setter appends rather than replaces: if the field already holds text, a newline
 * goes in first, so repeated assignments build a multi-line value. The array order matches the
 * column order of ResultatTable, with the file value in the last slot, where that table keeps
 * c_patch.
 */
using System;

namespace OutilPatch
{
    #region "Classe Resultat"
    public class Resultat
    {
        private string _maintenance;
        private string _demande;
        private string _demandeType;
        private string _module;
        private string _motif;
        private string _description;
        private string _objet;
        private string _file;

        /// <summary>
        /// The file argument comes first here but is stored and returned last by tab(). A null
        /// argument is kept as null; a later set sees it as non-empty, and string concatenation
        /// treats null as empty, so setting "X" then yields "\nX".
        /// </summary>
        public Resultat(string file, string maintenance, string demande, string demandetype, string module, string motif, string description, string objet)
        {
            _maintenance = maintenance;
            _demande = demande;
            _demandeType = demandetype;
            _module = module;
            _motif = motif;
            _description = description;
            _objet = objet;
            _file = file;
        }
        /// <summary>
        /// Starting every field at the empty string lets the first assignment through a setter
        /// store its value with no leading newline.
        /// </summary>
        public Resultat()
        {
            _maintenance = "";
            _demande = "";
            _demandeType = "";
            _module = "";
            _motif = "";
            _description = "";
            _objet = "";
            _file = "";
        }

        /// <summary>
        /// A new array is built on each call; positions 0 to 7 are maintenance, demande, demande
        /// type, module, motif, description, objet and file.
        /// </summary>
        public Object[] tab()
        {
            Object[] retour = { _maintenance, _demande, _demandeType, _module, _motif, _description, _objet, _file };
            return retour;
        }

        public string Maintenance
        {
            get
            {
                return _maintenance;
            }
            set
            {
                // Example: Maintenance = "A" then Maintenance = "B" leaves "A\nB". No setter can
                // clear or overwrite a field once it holds text; assigning "" only adds a newline.
                if (_maintenance != "")
                    _maintenance += "\n";
                _maintenance += value;
            }
        }
        public string Demande
        {
            get
            {
                return _demande;
            }
            set
            {
                if (_demande != "")
                    _demande += "\n";
                _demande += value;
            }
        }
        public string DemandeType
        {
            get
            {
                return _demandeType;
            }
            set
            {
                if (_demandeType != "")
                    _demandeType += "\n";
                _demandeType += value;
            }
        }
        public string Module
        {
            get
            {
                return _module;
            }
            set
            {
                if (_module != "")
                    _module += "\n";
                _module += value;
            }
        }
        public string Motif
        {
            get
            {
                return _motif;
            }
            set
            {
                if (_motif != "")
                    _motif += "\n";
                _motif += value;
            }
        }
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != "")
                    _description += "\n";
                _description += value;
            }
        }
        public string Objet
        {
            get
            {
                return _objet;
            }
            set
            {
                if (_objet != "")
                    _objet += "\n";
                _objet += value;
            }
        }
        public string Fichier
        {
            get
            {
                return _file;
            }
            set
            {
                if (_file != "")
                    _file += "\n";
                _file += value;
            }
        }
        
    }

    #endregion
}
