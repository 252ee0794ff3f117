/*
 * Defines the result table's eight typed columns, named to match the grid's DataPropertyName
 * values. The public lists hold the values that ResultatTab binds to its type, module and patch
 * filter combo boxes.
 */
using System.Collections.Generic;
using System.Data;

namespace OutilPatch
{
    public class ResultatTable : DataTable
    {
        public List<string> module = new List<string>();
        public List<string> patch = new List<string>();  
        public List<string> objet = new List<string>();
        public List<string> demType = new List<string>();

        public ResultatTable()
        {
            Columns.Add("c_maint", typeof(int));
            Columns.Add("c_dem", typeof(string));
            Columns.Add("c_typ", typeof(string));
            Columns.Add("c_mod", typeof(string));
            Columns.Add("c_mot", typeof(string));
            Columns.Add("c_desc", typeof(string));
            Columns.Add("c_obj", typeof(string));
            Columns.Add("c_patch", typeof(int));
        }


    }
}
