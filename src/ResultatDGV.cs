/*
 * Shows result rows in a grid bound by column name, with alternating row colours and full-row
 * selection, and offers a context menu of actions on the selected row. The static MainForm
 * reference, set through Frm, is shared by every grid and must be set before the constructor runs,
 * because the font size is read from it there. Row heights are fitted to their content and then
 * capped at a quarter of the grid height on the first paint and after each sort. Menu actions read
 * values by column index from the row of the first selected cell, and mnu_Opening decides which
 * items show from the number of selected cells.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.ComponentModel;

namespace OutilPatch
{
    public class ResultatDGV : DataGridView
    {
        /// <summary>
        /// Static, so every grid talks to the same form; it is assigned only through the Frm setter
        /// at the end of the class.
        /// </summary>
        private static MainForm frm;   

        private DataGridViewTextBoxColumn c_maint;
        private DataGridViewTextBoxColumn c_dem;
        private DataGridViewTextBoxColumn c_typ;
        private DataGridViewTextBoxColumn c_mod;
        private DataGridViewTextBoxColumn c_mot;
        private DataGridViewTextBoxColumn c_desc;
        private DataGridViewTextBoxColumn c_obj;
        private DataGridViewTextBoxColumn c_patch;

        private ToolStripMenuItem mnuCopy;
        private ToolStripMenuItem mnuPhrase;
        private ToolStripMenuItem mnuSearch;
        private ToolStripMenuItem mnuSAM;
        private ToolStripMenuItem mnuDepend;

        /// <summary>
        /// Empty means no extra menu item; "rbOASIS" picks the browser action, and any other
        /// non-empty value picks the command-file action.
        /// </summary>
        private string linkToRD;
        /// <summary>
        /// Set on the first row pre-paint and never cleared, so the paint-time height fit runs once
        /// per grid.
        /// </summary>
        private bool heightChecked;

        public ResultatDGV(string _linkToRD)
        {
            linkToRD = _linkToRD;
            Anchor =  AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Location = new Point(0, 50);
            // frm must already be set through Frm, otherwise this dereference throws.
            DefaultCellStyle.Font = MainForm.ChangeFont(DefaultCellStyle.Font, frm.getFontSize(), DefaultCellStyle.Font.Style);
            DefaultCellStyle.WrapMode = DataGridViewTriState.True;

            // Only the eight columns below are shown. Their DataPropertyName values match the
            // column names of ResultatTable, so binding finds them by name.
            AutoGenerateColumns = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            BackgroundColor = Color.LightGray;
            BorderStyle = BorderStyle.Fixed3D;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToOrderColumns = true;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            MultiSelect = true;
            RowHeadersVisible = false;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DefaultCellStyle.SelectionBackColor = Color.LightGreen;
            DefaultCellStyle.SelectionForeColor = Color.Black;
            RowHeadersDefaultCellStyle.SelectionBackColor = Color.DarkOliveGreen;
            ColumnHeadersDefaultCellStyle.SelectionBackColor = Color.DarkOliveGreen;
            RowsDefaultCellStyle.BackColor = Color.White;
            AlternatingRowsDefaultCellStyle.BackColor = Color.LightSteelBlue;
            ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            ColumnHeadersDefaultCellStyle.BackColor = Color.Black;
            RowHeadersDefaultCellStyle.BackColor = Color.Black;
            c_maint = new  DataGridViewTextBoxColumn();
            // Fill weights are relative. The eight weights total 30+30+40+50+70+200+70+20 = 510,
            // so the description column takes 200/510, roughly 39%, of the width.
            c_maint.FillWeight = 30;
            c_maint.HeaderText = My_Text.t("c_maint");
            c_maint.DataPropertyName = "c_maint";
            c_maint.ValueType = typeof(int);
            c_dem = new  DataGridViewTextBoxColumn();
            c_dem.FillWeight = 30;
            c_dem.HeaderText = My_Text.t("c_dem");
            c_dem.DataPropertyName = "c_dem";
            c_dem.ValueType = typeof(string);
            c_typ = new DataGridViewTextBoxColumn();
            c_typ.FillWeight = 40;
            c_typ.HeaderText = My_Text.t("c_typ");
            c_typ.DataPropertyName = "c_typ";
            c_typ.ValueType = typeof(string);
            c_mod = new DataGridViewTextBoxColumn();
            c_mod.FillWeight = 50;
            c_mod.HeaderText = My_Text.t("c_mod");
            c_mod.DataPropertyName = "c_mod";
            c_mod.ValueType = typeof(string);
            c_mot = new  DataGridViewTextBoxColumn();
            c_mot.FillWeight = 70;
            c_mot.HeaderText = My_Text.t("c_mot");
            c_mot.DataPropertyName = "c_mot";
            c_mot.ValueType = typeof(string);
            c_desc = new DataGridViewTextBoxColumn();
            c_desc.FillWeight = 200;
            c_desc.HeaderText = My_Text.t("c_desc");
            c_desc.DataPropertyName = "c_desc";
            c_desc.ValueType = typeof(string);
            c_desc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;  
            c_obj = new DataGridViewTextBoxColumn();
            c_obj.FillWeight = 70;
            c_obj.HeaderText = My_Text.t("c_obj");
            c_obj.DataPropertyName = "c_obj";
            c_obj.ValueType = typeof(string); 
            c_patch = new DataGridViewTextBoxColumn();
            c_patch.FillWeight = 20;
            c_patch.HeaderText = My_Text.t("c_patch");
            c_patch.DataPropertyName = "c_patch";
            c_patch.ValueType = typeof(int); 

            // The column order here fixes the cell indexes 0 to 7 that the menu handlers read.
            this.Columns.AddRange(c_maint ,c_dem,c_typ, c_mod, c_mot, c_desc,  c_obj,  c_patch);

            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));

            mnuCopy = new ToolStripMenuItem();
            mnuCopy.Image = ((Image)(resources.GetObject("ts_copy")));
            mnuCopy.Click += mnuCopy_Click;
            mnuPhrase = new ToolStripMenuItem();
            mnuPhrase.Image = ((Image)(resources.GetObject("ts_copyP")));
            mnuPhrase.Click += mnuPhrase_Click;
            mnuSearch = new ToolStripMenuItem();
            mnuSearch.Image = ((Image)(resources.GetObject("ts_look")));
            mnuSearch.Click += mnuSearch_Click;
            mnuDepend = new ToolStripMenuItem();
            mnuDepend.Image = ((Image)(resources.GetObject("ts_depend")));
            mnuDepend.Click += mnuDepend_Click;

            // mnuSAM is created only when linkToRD is non-empty, so every later use of it is
            // guarded by the same test.
            ContextMenuStrip menu = new ContextMenuStrip ();
            menu.Items.AddRange(new ToolStripItem[] {
                mnuCopy,mnuPhrase
            });
            menu.Items.AddRange(new ToolStripItem[] {
                mnuSearch,mnuDepend
            });
            if (linkToRD != "")
            {
                mnuSAM = new ToolStripMenuItem();
                mnuSAM.Image = ((Image)(resources.GetObject("ts_SAM")));
                if (linkToRD == "rbOASIS")
                {
                    mnuSAM.Click += mnuOASIS_Click;
                }
                else
                {
                    mnuSAM.Click += mnuSAM_Click;
                }
                menu.Items.Add(mnuSAM);
            }

            menu.Opening += mnu_Opening;
            ContextMenuStrip = menu;


        }

        /// <summary>
        /// Sorting reorders the rows, so their heights are fitted again.
        /// </summary>
        protected override void OnSorted(EventArgs e)
        {
            CustomRowsHeight();
        }

        /// <summary>
        /// The first height fit waits until rows are painted, by which time the bound rows exist.
        /// </summary>
        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            if (!heightChecked)
            {
                heightChecked = true;
                CustomRowsHeight();
            }
        }
        /// <summary>
        /// F3 searching in ResultatTab switches the grid to CellSelect. A click restores full-row
        /// selection and selects the clicked row; header clicks have RowIndex -1 and select
        /// nothing.
        /// </summary>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            if (e.RowIndex > -1)
            {
                Rows[e.RowIndex].Selected = true;
            }
        }
        public void CustomRowsHeight()
        {
            if (Rows.Count > 0)
            {
                // Auto-sizing stays on only long enough to size rows to their wrapped text. Each
                // row is then clamped, and the mode is switched off so the clamped heights stay.
                // Example: a 400-pixel grid caps rows at 100, so a row sized to 160 becomes 100
                // while a 22-pixel row keeps 22.
                AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
                int maxAllowedHeight = Height/4;
                int rowsCount = Rows.Count;
                for (int i = 0; i < rowsCount; i++)
                {
                    Rows[i].Height = Math.Min( maxAllowedHeight, Rows[i].Height);
                }
                AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            }
        }

        /// <summary>
        /// The cells of the row that holds the first selected cell, in column order.
        /// </summary>
        private DataGridViewCellCollection selectedRowCells
        {
            // Throws if nothing is selected; the menu reaches it only after mnu_Opening has seen
            // at least eight selected cells.
            get { return SelectedCells[0].OwningRow.Cells; }
        }

        void mnu_Opening(object sender, CancelEventArgs e)
        {
            // Fewer than eight cells is less than one full row, for example the single cell an F3
            // search selects, so the menu is not shown.
            if (this.SelectedCells.Count < 8)
            {
                e.Cancel = true;
            }
            else if (this.SelectedCells.Count == 8)
            {
                // Change menu Content
                mnuCopy.Text = string.Format(My_Text.t("ts_copy"), selectedRowCells[0].Value);
                // Single-row actions read the selected row's cells by index, with 0 as maintenance,
                // 1 as demande, 4 as motif, 6 as objet and 7 as patch, whatever the order of the
                // selected cells.
                mnuPhrase.Text = string.Format(My_Text.t("ts_copyP"), selectedRowCells[0].Value);
                mnuPhrase.Visible = true;
                // The dependency action builds its keywords from the objet text, so it is hidden
                // when that cell is empty.
                if (selectedRowCells[6].Value.ToString() != "")
                {
                    mnuDepend.Text = string.Format(My_Text.t("ts_depend"), selectedRowCells[0].Value);
                    mnuDepend.Visible = true;
                }
                else
                {
                    mnuDepend.Visible = false;
                }
                // Search and the extra link both work from the demande text; the link's label
                // shows only the first line of it.
                if (selectedRowCells[1].Value.ToString() != "")
                {
                    mnuSearch.Text = string.Format(My_Text.t("ts_look"), selectedRowCells[0].Value);
                    mnuSearch.Visible = true;
                    if (linkToRD != "") 
                    {
                        mnuSAM.Text = string.Format(My_Text.t("ts_SAM"), selectedRowCells[1].Value.ToString().Split('\n')[0]);
                        mnuSAM.Visible = true; 
                    }
                }
                else
                {
                    mnuSearch.Visible = false;

                    if (linkToRD != "") 
                        mnuSAM.Visible = false;
                }

            }
            else
            {
                // More than eight cells means several rows, so only a plain copy of all of them is
                // offered.
                mnuCopy.Text = My_Text.t("ts_copyA");
                mnuPhrase.Visible = false;
                mnuDepend.Visible = false;
                mnuSearch.Visible = false;

                if (linkToRD != "") 
                    mnuSAM.Visible = false;
            }
        }

        void mnuCopy_Click(object sender, EventArgs e)
        {
            // The selected cells are copied with a header line, because ClipboardCopyMode was set
            // to always include header text.
            DataObject dataObject = GetClipboardContent();
            Clipboard.SetDataObject(dataObject);
        }

        void mnuPhrase_Click(object sender, EventArgs e)
        {
            // Placeholders in the template are filled from the row: $DEM demande, $MAI
            // maintenance, $PAT patch, $MOT motif. Example: "M $MAI / P $PAT" with maintenance
            // 1234 and patch 56 gives "M 1234 / P 56".
            string phrase = frm.getPhraseModele();
            if (phrase != "")
            {
                string curPhrase = phrase.Replace("$DEM", selectedRowCells[1].Value.ToString());
                curPhrase = curPhrase.Replace("$MAI", selectedRowCells[0].Value.ToString());
                curPhrase = curPhrase.Replace("$PAT", selectedRowCells[7].Value.ToString());
                curPhrase = curPhrase.Replace("$MOT", selectedRowCells[4].Value.ToString());
                Clipboard.SetText(curPhrase);
            }
            else
            {
                MessageBox.Show("Pas de phrase modèle défini", My_Text.t("l_erreur"));
            }
        }
        void mnuSearch_Click(object sender, EventArgs e)
        {
            // A demande can hold several lines; newlines become spaces so the search text is a
            // single line.
            frm.invoked_Search(selectedRowCells[1].Value.ToString().Replace('\n', ' '), "Demande",0,0,false);
        }
        void mnuDepend_Click(object sender, EventArgs e)
        {
            // The keywords are the objet words longer than three characters, split on spaces and
            // newlines and joined with a trailing space. Example: "AB FOO.X\nBARZ" gives "FOO.X
            // BARZ ".
            int maint = Convert.ToInt32(selectedRowCells[0].Value);
            int newPatch = Convert.ToInt32(selectedRowCells[7].Value);
            char[] chars = { ' ', '\n' };
            string[] objets = selectedRowCells[6].Value.ToString().Split(chars);
            string keywords = "";
            foreach (string objet in objets)
            {
                if (objet.Length > 3)
                {
                    keywords += objet + " ";
                }
            }
            InputBox input = new InputBox(frm, maint, keywords, newPatch);
            input.ShowDialog();

        }
        void mnuSAM_Click(object sender, EventArgs e)
        {
            // The command file has a relative path, so it is written, and overwritten, in the
            // current working directory.
            string fileCommand = "suivi.adx2";
            try
            {
                string urlPrefix = "0,1,5,0/./SUIVIPRD_V6/SUIVIPRD/FRA/GESXBG/2/XBG/M/";
                string urlSuffix = selectedRowCells[1].Value.ToString();
                char[] chars = { '\n' };
                // Only the first line of demande is appended to the fixed prefix.
                string url = urlPrefix + urlSuffix.Split(chars)[0];
                StreamWriter myWriter = File.CreateText(fileCommand);
                myWriter.WriteLine(url);
                myWriter.Flush();
                myWriter.Close();
                // Starting the file by name has the shell open it with the program associated with
                // its extension; any failure above is shown in the message box.
                Process.Start(fileCommand);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n",My_Text.t("l_erreur"));
            }
        }
        void mnuOASIS_Click(object sender, EventArgs e)
        {
            string defBrowser = frm.DefBrowser;
            string bFilePath = null;
            string bArguments = null;
            try
            {
                // DefBrowser is read as a program path followed by an argument template containing
                // %1. The path is rebuilt as directory + name + ".exe" and cut out of the string,
                // which leaves the template. Example: C:\B\b.exe -new %1 gives the file C:\B\b.exe
                // and the template " -new %1".
                bFilePath = Path.GetDirectoryName(defBrowser);
                bFilePath = bFilePath + "\\" + Path.GetFileNameWithoutExtension(defBrowser) + ".exe";
                string bConcat = defBrowser.Replace(bFilePath, "");
                string bReplace = "%1";
                string url = "http://support-portal.example/support/index.php?page=recherche&referer=op&sam=on&ch=";
                char[] chars = { '\n' };
                string demande = selectedRowCells[1].Value.ToString();
                // %1 becomes the portal address followed by the first line of demande, inserted as
                // it is.
                bArguments = bConcat.Replace(bReplace, url + demande.Split(chars)[0]);
                var info = new ProcessStartInfo();
                info.FileName = bFilePath;
                info.Arguments = bArguments;
                Process.Start(info);


            }
            catch (Exception ex)
            {
                // The message shows the derived program path and arguments so the browser setting
                // can be checked. Either may still be null if the failure came before it was set.
                MessageBox.Show(ex.Message + "\nVerifiez le parametrage du navigateur :\n Navigateur Chargé = " + bFilePath + "\n Arguments = " + bArguments, My_Text.t("l_erreur"));
            }
        }
        /// <summary>
        /// Write-only and static: one assignment serves every grid created after it.
        /// </summary>
        public static MainForm Frm
        {
            set
            {
                ResultatDGV.frm = value;
            }
        }

    }
}
