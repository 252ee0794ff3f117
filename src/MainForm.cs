using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace OutilPatch
{
    /// <summary>
    /// Main window: the product tree, search fields and options on the first tab, then one
    /// ResultatTab per search. Readers run on a background thread and report back through
    /// receive_Search, receive_AutoComplete and progress_search.
    /// </summary>
    public class MainForm : Form
    {
        // Settings from config.xml; these defaults stay when it can't be read.
        private float fontSize = 9f;
        private string phraseModele = "";
        private string defBrowser = "";
        private string linkToRD = "";

        private TabControl tabs;
        private TreeView tvProd;
        private Label l_prodInfo;
        private RadioButton[] rbFields;
        private CheckBox chchOp;
        private CheckBox chchStrict;
        private TextBox tbSearch;
        private Label l_minFile;
        private NumericUpDown nudPatch;
        private ProgressBar progress;

        // The running reader and what it was started with, for the tab it opens.
        private bool searching;
        private string curPath;
        private string curWords;
        private string curCond;
        private bool curPatchFilter;

        public MainForm()
        {
            PatchReader.Frm = this;
            ResultatDGV.Frm = this;
            // The language must be known before any control is built.
            readConfig();

            Text = My_Text.t("title");
            Size = new Size(900, 500);
            ResizeEnd += new EventHandler(resizeTabs);

            tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            TabPage searchPage = new TabPage(My_Text.t("search"));
            tabs.TabPages.Add(searchPage);
            Controls.Add(tabs);

            // 
            // PRODUITS
            // 
            GroupBox g_Prod = new GroupBox();
            g_Prod.Text = My_Text.t("search_prod");
            g_Prod.Location = new Point(10, 10);
            g_Prod.Size = new Size(250, 330);
            searchPage.Controls.Add(g_Prod);

            tvProd = new TreeView();
            tvProd.Name = "tvProd";
            tvProd.PathSeparator = ".";
            tvProd.HideSelection = false;
            tvProd.Dock = DockStyle.Fill;
            XmlDocument products = new XmlDocument();
            products.Load(IncludedReader.getIncludedFile("", "Products.xml"));
            addProducts(tvProd.Nodes, products.DocumentElement);
            tvProd.ExpandAll();
            tvProd.AfterSelect += new TreeViewEventHandler(prodSelected);
            g_Prod.Controls.Add(tvProd);

            l_prodInfo = new Label();
            l_prodInfo.Location = new Point(10, 345);
            l_prodInfo.Size = new Size(250, 20);
            searchPage.Controls.Add(l_prodInfo);

            // 
            // CHAMPS DE RECHERCHE
            // 
            GroupBox g_Fields = new GroupBox();
            g_Fields.Text = My_Text.t("search_title");
            g_Fields.Location = new Point(270, 10);
            g_Fields.Size = new Size(200, 175);
            searchPage.Controls.Add(g_Fields);

            string[] fieldKeys = { "search_all", "search_maint", "search_dem", "search_mod", "search_obj", "search_mot" };
            string[] fieldConds = { "Tout", "Maintenance", "Demande", "Module", "Objet", "Motif" };
            rbFields = new RadioButton[fieldKeys.Length];
            for (int i = 0; i < fieldKeys.Length; i++)
            {
                rbFields[i] = new RadioButton();
                rbFields[i].Name = fieldKeys[i];
                rbFields[i].Text = My_Text.t(fieldKeys[i]);
                rbFields[i].Tag = fieldConds[i];
                rbFields[i].Location = new Point(10, 20 + 25 * i);
                rbFields[i].AutoSize = true;
                rbFields[i].CheckedChanged += new EventHandler(fieldChanged);
                g_Fields.Controls.Add(rbFields[i]);
            }
            rbFields[0].Checked = true;

            // 
            // OPTIONS DE RECHERCHE
            // 
            GroupBox g_Options = new GroupBox();
            g_Options.Text = My_Text.t("word_title");
            g_Options.Location = new Point(480, 10);
            g_Options.Size = new Size(200, 75);
            searchPage.Controls.Add(g_Options);

            chchOp = new CheckBox();
            chchOp.Name = "chchOp";
            chchOp.Text = My_Text.t("chchOp");
            chchOp.Checked = true;
            chchOp.Location = new Point(10, 20);
            chchOp.AutoSize = true;
            g_Options.Controls.Add(chchOp);

            chchStrict = new CheckBox();
            chchStrict.Name = "chchStrict";
            chchStrict.Text = My_Text.t("chchStrict");
            chchStrict.Location = new Point(10, 45);
            chchStrict.AutoSize = true;
            g_Options.Controls.Add(chchStrict);

            // 
            // RECHERCHE
            // 
            tbSearch = new TextBox();
            tbSearch.Name = "tbSearch";
            tbSearch.Location = new Point(270, 200);
            tbSearch.Size = new Size(300, 20);
            tbSearch.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            tbSearch.AutoCompleteSource = AutoCompleteSource.CustomSource;
            searchPage.Controls.Add(tbSearch);

            Button btn_Search = new Button();
            btn_Search.Name = "search_btn";
            btn_Search.Text = My_Text.t("search_btn");
            btn_Search.Location = new Point(580, 198);
            btn_Search.Size = new Size(100, 24);
            btn_Search.Click += new EventHandler(searchClick);
            searchPage.Controls.Add(btn_Search);
            AcceptButton = btn_Search;

            l_minFile = new Label();
            l_minFile.Location = new Point(270, 240);
            l_minFile.AutoSize = true;
            searchPage.Controls.Add(l_minFile);

            nudPatch = new NumericUpDown();
            nudPatch.Name = "nudPatch";
            nudPatch.Location = new Point(270, 265);
            nudPatch.Size = new Size(100, 20);
            nudPatch.Maximum = 0;
            nudPatch.ValueChanged += new EventHandler(patchChanged);
            searchPage.Controls.Add(nudPatch);
            patchChanged(null, null);

            Button btn_Show = new Button();
            btn_Show.Name = "show_btn";
            btn_Show.Text = My_Text.t("show_btn");
            btn_Show.Location = new Point(380, 263);
            btn_Show.Size = new Size(100, 24);
            btn_Show.Click += new EventHandler(showClick);
            searchPage.Controls.Add(btn_Show);

            progress = new ProgressBar();
            progress.Name = "progress";
            progress.Location = new Point(270, 305);
            progress.Size = new Size(410, 20);
            progress.Visible = false;
            searchPage.Controls.Add(progress);
        }

        /// <summary>
        /// Reads config.xml beside the program; a missing file or setting keeps the defaults.
        /// </summary>
        private void readConfig()
        {
            try
            {
                XmlDocument config = new XmlDocument();
                config.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml"));
                foreach (XmlElement setting in config.DocumentElement.SelectNodes("*"))
                {
                    switch (setting.Name)
                    {
                        case "lang": My_Text.local = setting.InnerText; break;
                        case "fontSize": fontSize = float.Parse(setting.InnerText, CultureInfo.InvariantCulture); break;
                        case "phraseModele": phraseModele = setting.InnerText; break;
                        case "browser": defBrowser = setting.InnerText; break;
                        case "linkToRD": linkToRD = setting.InnerText; break;
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// One tree node per element of the product list, so a version node's FullPath is "a.b.c".
        /// </summary>
        private void addProducts(TreeNodeCollection nodes, XmlNode parent)
        {
            foreach (XmlElement item in parent.SelectNodes("*"))
            {
                TreeNode node = nodes.Add(item.GetAttribute("name"));
                node.Tag = item;
                addProducts(node.Nodes, item);
            }
        }

        private void prodSelected(object sender, TreeViewEventArgs e)
        {
            l_prodInfo.Text = "";
            if (e.Node.Level == 2)
            {
                XmlElement version = (XmlElement)e.Node.Tag;
                l_prodInfo.Text = string.Format(My_Text.t("prod_info"), version.GetAttribute("min"), version.GetAttribute("max"));
                // 0 means no lower bound for a search.
                nudPatch.Maximum = Convert.ToInt32(version.GetAttribute("max"));
            }
        }

        private void patchChanged(object sender, EventArgs e)
        {
            l_minFile.Text = string.Format(My_Text.t("minFile"), nudPatch.Value);
        }

        /// <summary>
        /// Checking Module or Objet loads the search box's suggestions for the chosen product.
        /// </summary>
        private void fieldChanged(object sender, EventArgs e)
        {
            RadioButton field = (RadioButton)sender;
            string cond = (string)field.Tag;
            if (field.Checked && (cond == "Module" || cond == "Objet") && tvProd.SelectedNode != null && tvProd.SelectedNode.Level == 2)
            {
                PatchReader reader = new PatchReader(tvProd.SelectedNode.FullPath, cond, null, 0);
                reader.autoCompleteMode();
                startReader(reader, tvProd.SelectedNode.FullPath, "", cond, true);
            }
        }

        /// <summary>
        /// Gives the chosen product path "a.b.c", or null after telling that none is chosen.
        /// </summary>
        private string selectedProduct()
        {
            if (tvProd.SelectedNode == null || tvProd.SelectedNode.Level != 2)
            {
                MessageBox.Show(My_Text.t("no_prod"), My_Text.t("l_erreur"));
                return null;
            }
            return tvProd.SelectedNode.FullPath;
        }

        private List<string> splitWords(string words)
        {
            char[] separators = { ' ', '*' };
            return new List<string>(words.Split(separators, StringSplitOptions.RemoveEmptyEntries));
        }

        private void searchClick(object sender, EventArgs e)
        {
            string path = selectedProduct();
            if (path == null) { return; }
            string cond = "Tout";
            foreach (RadioButton field in rbFields)
            {
                if (field.Checked) { cond = (string)field.Tag; }
            }
            List<string> words = splitWords(tbSearch.Text);
            if (cond == "Maintenance" && words.Count == 0)
            {
                MessageBox.Show(My_Text.t("no_num"), My_Text.t("l_erreur"));
                return;
            }
            PatchReader reader = new PatchReader(path, cond, words, (int)nudPatch.Value);
            reader.DoANDmode = chchOp.Checked;
            reader.DoStrictMode = chchStrict.Checked;
            startReader(reader, path, tbSearch.Text, cond, true);
        }

        private void showClick(object sender, EventArgs e)
        {
            string path = selectedProduct();
            if (path == null) { return; }
            int patch = (int)nudPatch.Value;
            if (patch == 0)
            {
                MessageBox.Show(My_Text.t("no_patch"), My_Text.t("l_erreur"));
                return;
            }
            startReader(new PatchReader(path, null, null, patch), path, string.Format(My_Text.t("show_patch"), patch), null, false);
        }

        /// <summary>
        /// Search started from a result grid, for the product chosen in the tree. OR mode: any of
        /// the requests or objects handed in links a fix.
        /// </summary>
        public void invoked_Search(string words, string cond, int minFile, int maxMaint, bool cumul)
        {
            string path = selectedProduct();
            if (path == null) { return; }
            PatchReader reader = new PatchReader(path, cond, splitWords(words), minFile);
            reader.DoANDmode = false;
            reader.cumulMode(cumul, maxMaint);
            startReader(reader, path, words, cond, true);
        }

        /// <summary>
        /// Runs one reader at a time on a background thread.
        /// </summary>
        private void startReader(PatchReader reader, string path, string words, string cond, bool patchFilter)
        {
            if (searching)
            {
                MessageBox.Show(string.Format(My_Text.t("oneSearch"), curWords, curCond), My_Text.t("l_erreur"));
                return;
            }
            searching = true;
            curPath = path;
            curWords = words;
            curCond = cond;
            curPatchFilter = patchFilter;
            progress.Value = 0;
            progress.Visible = true;
            Thread thread = new Thread(reader.do_analyse);
            thread.IsBackground = true;
            thread.Start();
        }

        public void receive_Search(ResultatTable t)
        {
            searching = false;
            progress.Visible = false;
            if (t == null)
            {
                MessageBox.Show(string.Format(My_Text.t("no_file"), curPath), My_Text.t("l_erreur"));
            }
            else if (t.Rows.Count == 0)
            {
                MessageBox.Show(string.Format(My_Text.t("no_res"), curWords), My_Text.t("l_erreur"));
            }
            else
            {
                ResultatTab tab = new ResultatTab(curWords, curCond, curPath, curPatchFilter, linkToRD);
                tabs.TabPages.Add(tab);
                tabs.SelectedTab = tab;
                tab.my_results = t;
            }
        }

        public void receive_AutoComplete(ResultatTable t)
        {
            searching = false;
            progress.Visible = false;
            AutoCompleteStringCollection suggestions = new AutoCompleteStringCollection();
            if (curCond == "Objet")
            {
                suggestions.AddRange(t.objet.ToArray());
            }
            else
            {
                // The first module is the filter's catch-all entry.
                suggestions.AddRange(t.module.GetRange(1, t.module.Count - 1).ToArray());
            }
            tbSearch.AutoCompleteCustomSource = suggestions;
        }

        public void progress_search(int p)
        {
            progress.Value = p;
        }

        private void resizeTabs(object sender, EventArgs e)
        {
            foreach (TabPage page in tabs.TabPages)
            {
                ResultatTab tab = page as ResultatTab;
                if (tab != null) { tab.resizeGrid(); }
            }
        }

        public float getFontSize() { return fontSize; }
        public string getPhraseModele() { return phraseModele; }
        public string DefBrowser { get { return defBrowser; } }

        public static Font ChangeFont(Font font, float size, FontStyle style)
        {
            return new Font(font.FontFamily, size, style);
        }
    }
}
