/*
 * Builds one results page: a title label, filter combo boxes for type, module and optionally
 * patch, a search box, close and export buttons, and the grid below them. Nothing is bound until
 * my_results is assigned; that setter stores the table, fills the combo boxes from its lists and
 * binds the grid. Changing any combo box rebuilds the RowFilter of the table's default view and
 * the row count in the tab caption. Keys pressed in the grid or the search box go to PressOnDGV,
 * where Escape closes the page and F3 finds the next cell containing the search text.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace OutilPatch
{
    public class ResultatTab : TabPage
    {
        /// <summary>
        /// The search words the page was opened for. They set the caption, the starting text of the
        /// search box and the export file name.
        /// </summary>
        private String searchW;
        /// <summary>
        /// Added to the caption in brackets unless it is "Tout" or the patch filter is hidden.
        /// </summary>
        private string thisCond;
        private Label l_Info;
        private ComboBox list_Type;
        private ComboBox list_Module;
        private ComboBox list_Fichier;
        private TextBox tbSearchW;
        private ResultatTable resultats;

        private ResultatDGV new_dgv;
        private Boolean showPatchFilter;


        public ResultatTab(string my_name,string cond,string prod, bool patchFilter,string linkToRD)
        {
            BackColor = Color.White;
            searchW = my_name;
            thisCond = cond;
            showPatchFilter = patchFilter;
            updTabText();

            // Match label
            Char[] chars = { '.' };
            // prod must have at least three dot-separated parts, or the indexing throws. Example:
            // "A.B_C.D" gives the label "B C D A".
            string[] splitProd = prod.Split(chars);
            string dgv_Info = splitProd[1].Replace("_"," ")+" " +splitProd[2] + " " + splitProd[0];



            l_Info = new Label();
            l_Info.Text = dgv_Info;
            l_Info.ForeColor = Color.DarkOliveGreen;
            l_Info.Font = MainForm.ChangeFont(l_Info.Font, 14f, l_Info.Font.Style);
            l_Info.Dock = DockStyle.Top;
            l_Info.TextAlign = ContentAlignment.TopCenter;
            Controls.Add(l_Info);

            // 
            // COMBOBOX FILTRE
            // 
            //Label Type
            Label lbl_Type = new Label();
            lbl_Type.Location = new Point(0, 29);
            lbl_Type.AutoSize = true;
            lbl_Type.Text = My_Text.t("l_type");
            Controls.Add(lbl_Type);

            //COMBO BOX Type
            list_Type = new ComboBox();
            // Each control is placed at the right edge of the one before it, so a width set here
            // shifts everything after it.
            list_Type.Location = new Point (lbl_Type.Right,25);
            list_Type.Name = "list_Type";
            list_Type.Size = new System.Drawing.Size(111, 43);
            list_Type.SelectedIndexChanged += new System.EventHandler(listFiltreChanged);
            list_Type.DropDownStyle = ComboBoxStyle.DropDownList;
            Controls.Add(list_Type);

            //Label Module
            Label lbl_Module = new Label();
            lbl_Module.Location = new Point(list_Type.Right, 29);
            lbl_Module.AutoSize = true;
            lbl_Module.Text = My_Text.t("l_module");
            Controls.Add(lbl_Module);

            //COMBO BOX Modules
            list_Module = new ComboBox();
            list_Module.Location = new Point(lbl_Module.Right, 25);
            list_Module.Name = "list_Module";
            list_Module.Size = new System.Drawing.Size(251, 43);
            list_Module.SelectedIndexChanged += new System.EventHandler(listFiltreChanged);
            list_Module.DropDownStyle = ComboBoxStyle.DropDownList;

            Controls.Add(list_Module);

            int lbl_SearchXPoss;
            if (showPatchFilter)
            {
                // Label Patch
                Label lbl_Patch = new Label();
                lbl_Patch.Location = new Point(list_Module.Right + 10, 29);
                lbl_Patch.AutoSize = true;
                lbl_Patch.Text = My_Text.t("l_patch");
                Controls.Add(lbl_Patch);

                // COMBO BOX Patch
                list_Fichier = new ComboBox();
                list_Fichier.Location = new Point(lbl_Patch.Right, 25);
                list_Fichier.Name = "list_Patch";
                list_Fichier.Size = new System.Drawing.Size(111, 43);
                list_Fichier.SelectedIndexChanged += new System.EventHandler(listFiltreChanged);
                list_Fichier.DropDownStyle = ComboBoxStyle.DropDownList;
                Controls.Add(list_Fichier);

                lbl_SearchXPoss = list_Fichier.Right;
            }
            else
            {
                // Without the patch filter a ComboBox still exists but is never added to the page.
                // This lets the filter handler, the close handler and the my_results setter use it
                // without null checks.
                list_Fichier = new ComboBox();
                lbl_SearchXPoss = list_Module.Right;
                
            }

            // Label Search
            Label lbl_Search = new Label();
            lbl_Search.Location = new Point(lbl_SearchXPoss, 29);
            lbl_Search.AutoSize = true;
            lbl_Search.Text =  My_Text.t("l_search");
            Controls.Add(lbl_Search);

            // TEXTBOX recherche
            tbSearchW = new TextBox();
            tbSearchW.Location = new Point(lbl_Search.Right, 25);
            Char[] chars2 = { ' ', '*' };
            // The box starts with the text before the first space or '*'; "ABC*DEF" gives "ABC".
            tbSearchW.Text = searchW.Split(chars2)[0];
            tbSearchW.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PressOnDGV);
            Controls.Add(tbSearchW);

            // Closing of current tab
            Button btn_Close = new Button();
            btn_Close.Name = "btn_close";
            btn_Close.Text = My_Text.t("b_close");
            btn_Close.Click += new EventHandler(ButtonTabClose);
            // The page width at this point sets the starting position; the top-right anchor keeps
            // both buttons at the right edge as the page resizes.
            Int32 btn_closePosX = this.Width - btn_Close.Width;
            btn_Close.Location = new Point(btn_closePosX, 0);
            btn_Close.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_Close.TabIndex = 1;
            Controls.Add(btn_Close);
            // Child index 0 puts the close button in front of the other controls.
            Controls.SetChildIndex(btn_Close, 0);


            Button btn_ExportLines = new Button();
            btn_ExportLines.Name = "btn_export";
            btn_ExportLines.Text = My_Text.t("btn_export");
            btn_ExportLines.Click += new EventHandler(exportLines);
            btn_ExportLines.Location = new Point(btn_closePosX, btn_Close.Bottom);
            btn_ExportLines.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_ExportLines.TabIndex = 1;
            Controls.Add(btn_ExportLines);

            //
            //Grid View
            new_dgv = new ResultatDGV(linkToRD);

            // The grid places itself 50 pixels down, so its height leaves room for the filter row.
            new_dgv.Size = new Size(this.Size.Width, this.Size.Height - 50);
            new_dgv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PressOnDGV);
            Controls.Add(new_dgv);

        }

        private void listFiltreChanged(object sender, EventArgs e)
        {
            String filter = "";
            // Index 0, the first entry of each list, counts as no filter. Single quotes in a value
            // are doubled for the filter expression syntax.
            if (list_Type.SelectedIndex > 0)
            {
                filter += string.Format("{0} LIKE '%{1}%' AND ", "c_typ", list_Type.SelectedItem.ToString().Replace("'", "''"));
            }
            if (list_Module.SelectedIndex > 0)
            {
                filter += string.Format("{0} LIKE '%{1}%' AND ", "c_mod", list_Module.SelectedItem.ToString().Replace("'", "''"));
            }
            if (list_Fichier.SelectedIndex > 0)
            {
                // This clause ends in "AND" with no trailing space, unlike the others' "AND ".
                // Cutting the last four characters removes " AND" here and "AND " there. Example:
                // type X with patch 5 gives "c_typ LIKE '%X%' AND c_patch = '5'".
                filter += string.Format("c_patch = '{0}' AND", list_Fichier.SelectedItem.ToString().Replace("'", "''"));
            }
            // The caption is rebuilt from searchW before the count is added, so counts never pile
            // up.
            updTabText();
            if (filter == "")
            {
                // Setting an empty filter clears any earlier one, and the caption shows the total,
                // e.g. " (40)".
                resultats.DefaultView.RowFilter = filter;
                Text += " (" + resultats.Rows.Count + ")";
            }
            else
            {
                // SUpprimer le "AND" a la fin
                filter = filter.Substring(0, filter.Length - 4);
                resultats.DefaultView.RowFilter = filter;
                
                // With a filter the caption shows visible rows over total rows; 12 of 40 rows
                // gives " (12/40)".
                Text += " (" + resultats.DefaultView.Count + "/" + resultats.Rows.Count + ")";
            }
            // Filtering changes which rows show, so heights are fitted again and focus returns to
            // the grid for keyboard use.
            new_dgv.CustomRowsHeight();
            new_dgv.Focus();
        }

        private void updTabText()
        {
            // Example: a 30-character searchW shows its first 25 characters followed by "... ".
            if (searchW.Length > 25)
            {
                Text = searchW.Substring(0, 25) + "... ";
            }
            else
            {
                Text = searchW;
            }
            if (thisCond != "Tout" && showPatchFilter)
            {
                Text = Text + " [" + thisCond + "]";
            }
        }
        public void resizeGrid()
        {
            new_dgv.CustomRowsHeight();
        }
        /// <summary>
        /// resultats must have been set through my_results, or this throws. The parts are disposed
        /// before the page itself; list_Fichier is not always a child of the page, so it is
        /// disposed here by hand.
        /// </summary>
        private void ButtonTabClose(Object sender, EventArgs e)
        {

            new_dgv.Dispose();
            list_Fichier.Dispose();
            list_Module.Dispose();
            resultats.Dispose();
            // Focus leaves the page before it goes, or Mono's TabControl reads the removed index.
            Parent.Select();
            Dispose();
        }

        private void exportLines(Object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = string.Format(My_Text.t("lbl_exportPath"), searchW);
            dialog.ShowDialog();
            String exportPath = dialog.SelectedPath;
            if (exportPath != "")
            {
                // Each character not allowed in file names becomes '_', and the file is named
                // after searchW with a .csv extension.
                exportPath += "\\" + string.Join("_", searchW.Split(Path.GetInvalidFileNameChars())) + ".csv";

                if (File.Exists(exportPath))
                {
                    // An existing file is deleted only after the user confirms; Cancel ends the
                    // export.
                    if (DialogResult.OK == MessageBox.Show(My_Text.t("export_Del"), "Message", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation))
                    {
                        File.Delete(exportPath);
                    }
                    else
                    {
                        return;
                    }
                }
                // Code page 1250 and ';' separators. Every value is quoted, and quotes inside a
                // value are doubled. Rows are exported in the grid's current order and filter.
                StreamWriter m_sw = new StreamWriter(exportPath, false, Encoding.GetEncoding(1250));
                string preRow = "";
                foreach (DataGridViewColumn col in new_dgv.Columns)
                    preRow += String.Format("\"{0}\";", col.HeaderText);
                m_sw.WriteLine(preRow);

                foreach (DataGridViewRow row in new_dgv.Rows)
                {
                    preRow = "";
                    foreach (DataGridViewCell col in row.Cells)
                        preRow += String.Format("\"{0}\";", Convert.ToString(col.Value).Replace("\"", "\"\""));
                    m_sw.WriteLine(preRow);
                }

                m_sw.Dispose();

                // The count is of grid rows, which with a filter set means only the visible rows.
                MessageBox.Show(string.Format(My_Text.t("export_Done"), searchW, new_dgv.Rows.Count),"Ok");
            }
            dialog.Dispose();
        }

        private void PressOnDGV(Object sender, KeyEventArgs e)
        {
            // Escape closes the page from either the grid or the search box.
            if (e.KeyCode == Keys.Escape)
            {
                ButtonTabClose(null, null);
                return;
            }
            if (e.KeyCode == Keys.F3 && new_dgv.SelectedCells.Count > 0)
            {
                int nbCol = new_dgv.Columns.Count;
                int nbRow = new_dgv.Rows.Count;
                bool found = false;
                //Row debut
                int curRowIndex = new_dgv.SelectedCells[new_dgv.SelectedCells.Count-1].RowIndex;
                //Colonnes debut
                int curColIndex;
                // After a click the whole row is selected, so the search starts at column 0 of
                // that row and switches to single-cell selection so a match can be highlighted.
                // Otherwise it resumes one column past the previous match.
                if (new_dgv.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                {
                    curColIndex = 0;
                    new_dgv.SelectionMode = DataGridViewSelectionMode.CellSelect;
                }
                else { 
                    curColIndex = new_dgv.SelectedCells[new_dgv.SelectedCells.Count-1].ColumnIndex + 1;
                }
                new_dgv.ClearSelection();

                // First row
                for (int i = curRowIndex ; i < nbRow && !found; i++)
                {
                    
                    //First column
                    for (int c = curColIndex; c < nbCol; c++ )
                    {
                        // Case-insensitive substring match. Example: a previous match in the last
                        // of 8 columns makes the start column 8, so that row is skipped and the
                        // next row is scanned from column 0.
                        if (new_dgv.Rows[i].Cells[c].Value.ToString().IndexOf(tbSearchW.Text, StringComparison.OrdinalIgnoreCase) >-1 )
                        {
                            new_dgv.Rows[i].Cells[c].Selected = true;
                            found = true;
                            break;
                        }
                    }
                    if (found) { break; }
                    // Every row after the first is scanned from column 0.
                    curColIndex = 0;
                }
                if (!found)
                {
                    DialogResult res = MessageBox.Show(string.Format(My_Text.t("l_notFound"),tbSearchW.Text),
                                                      My_Text.t("l_search"), 
                                                      MessageBoxButtons.YesNo);
                    if (res == DialogResult.Yes)
                    {
                        // Answering Yes restarts the search from the first cell of the first row by
                        // calling this method again. If the grid has no rows, this line throws.
                        new_dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                        new_dgv.Rows[0].Selected = true;
                        PressOnDGV(sender, e);
                    }
                }
            }
        }


        /// <summary>
        /// Write-only. resultats is stored before any DataSource is set, because binding the combo
        /// boxes raises SelectedIndexChanged, and its handler reads resultats.
        /// </summary>
        public ResultatTable my_results 
        {
            set
            {
                resultats = value;
                list_Type.DataSource = value.demType;
                list_Module.DataSource = value.module;
                list_Fichier.DataSource = value.patch;
                new_dgv.DataSource = value;
                if (!showPatchFilter)
                {
                    // Without the patch filter the label gets a summary from the table: the patch
                    // of the first row, then the maintenance of the last row and of the first row,
                    // e.g. " Patch 7 : 100 -> 120". The table must have at least one row here.
                    l_Info.Text += string.Format(@" Patch {0} : {1} -> {2}", value.Rows[0]["c_patch"], value.Rows[resultats.Rows.Count - 1]["c_maint"], value.Rows[0]["c_maint"]);
                    tbSearchW.Text = "";
                }
            }
        }
    }
}
