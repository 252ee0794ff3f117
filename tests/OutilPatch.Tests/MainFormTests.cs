using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OutilPatch;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OutilPatch.Tests
{
    /// <summary>
    /// Drives a real MainForm on the V7 product, as a user does, and reads the result tabs it opens.
    /// Every case finds something: a message instead fails the test.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        private readonly MainForm form = new MainForm();
        private readonly TabControl tabs;

        // A MessageBox would block the run: the watchdog closes it and the test fails with it.
        private readonly System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer();
        private string message;
        // Answers the dialogs that a test expects, instead of failing on them.
        private Action<Form> answer;

        public MainFormTests()
        {
            watchdog.Interval = 200;
            watchdog.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form && !(f is InputBox)).ToArray())
                {
                    if (answer != null) { answer(open); continue; }
                    message = "a message box opened: " + open.Text;
                    open.Close();
                }
            };
            watchdog.Start();
            form.Show();
            tabs = form.Controls.OfType<TabControl>().Single();
            TreeView tree = find<TreeView>("tvProd");
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
        }

        public void Dispose()
        {
            watchdog.Dispose();
            form.Dispose();
        }

        private T find<T>(string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        // Lets the reader's thread hand its results to the window, until done() holds.
        private void pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && message == null && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(5); }
            Assert.Null(message);
            Assert.True(done());
        }

        private void wait()
        {
            pump(() => !find<ProgressBar>("progress").Visible);
        }

        private ResultatTab lastTab(int tabsBefore)
        {
            pump(() => tabs.TabCount > tabsBefore);
            Assert.Equal(tabsBefore + 1, tabs.TabCount);
            return (ResultatTab)tabs.TabPages[tabs.TabCount - 1];
        }

        private ResultatTab search(string field, string words, bool andMode = true, bool strict = false, int fromPatch = 0)
        {
            tabs.SelectedIndex = 0;
            find<RadioButton>(field).Checked = true;
            wait();
            find<TextBox>("tbSearch").Text = words;
            find<CheckBox>("chchOp").Checked = andMode;
            find<CheckBox>("chchStrict").Checked = strict;
            find<NumericUpDown>("nudPatch").Value = fromPatch;
            int before = tabs.TabCount;
            find<Button>("search_btn").PerformClick();
            Assert.True(find<ProgressBar>("progress").Visible);
            ResultatTab tab = lastTab(before);
            Assert.False(find<ProgressBar>("progress").Visible);
            return tab;
        }

        private static ResultatDGV grid(ResultatTab tab) { return tab.Controls.OfType<ResultatDGV>().Single(); }

        private static string fixes(ResultatTab tab)
        {
            return string.Join(" ", grid(tab).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()));
        }

        [Fact]
        public void Search_AllFields_AndOrModes()
        {
            Assert.Equal("1450", fixes(search("search_all", "ventes remise")));
            Assert.Equal("1450 1448 1447 1446", fixes(search("search_all", "ventes remise", andMode: false)));
            Assert.Equal("1449", fixes(search("search_mod", "stocks achats")));
            Assert.Equal("1449 144", fixes(search("search_mod", "stocks achats", andMode: false)));
        }

        [Fact]
        public void Search_EachField_FindsItsOwnRule()
        {
            // A fix number is exact: 145 is not 1450.
            Assert.Equal("145", fixes(search("search_maint", "145")));
            // The second of two requests.
            Assert.Equal("1449 144", fixes(search("search_dem", "DEM0202")));
            Assert.Equal("1449 144", fixes(search("search_obj", "SPESTO")));
            // Accents are folded on both sides: "Règlement".
            Assert.Equal("1449", fixes(search("search_mot", "reglement")));
            Assert.Equal("145", fixes(search("search_all", "clôture")));
        }

        [Fact]
        public void Search_FullWordAndFromPatch_Narrow()
        {
            Assert.Equal("1449 144", fixes(search("search_all", "stock")));
            Assert.Equal("144", fixes(search("search_all", "stock", strict: true)));
            Assert.Equal("1450", fixes(search("search_obj", "TABSOH", fromPatch: 103)));
        }

        [Fact]
        public void Display_OnePatch_WithItsFixRange()
        {
            find<NumericUpDown>("nudPatch").Value = 103;
            find<Button>("show_btn").PerformClick();
            ResultatTab tab = lastTab(1);
            Assert.Equal("1450 1449", fixes(tab));
            Assert.Equal(string.Format(My_Text.t("show_patch"), 103) + " (2)", tab.Text);
            Assert.Contains(tab.Controls.OfType<Label>(), l => l.Text.EndsWith("Patch 103 : 1449 -> 1450"));
            Assert.Empty(tab.Controls.Find("list_Patch", false));
        }

        [Fact]
        public void ChoosingObjectOrModule_LoadsSuggestions()
        {
            TextBox box = find<TextBox>("tbSearch");
            find<RadioButton>("search_obj").Checked = true;
            wait();
            Assert.Contains("GESPTH", box.AutoCompleteCustomSource.Cast<string>());
            find<RadioButton>("search_mod").Checked = true;
            wait();
            Assert.Equal(new[] { "Ventes", "Stocks", "Achats", "Comptabilité" }, box.AutoCompleteCustomSource.Cast<string>());
        }

        [Fact]
        public void ResultTab_FiltersCountRows()
        {
            ResultatTab tab = search("search_all", "");
            Assert.Equal(" (7)", tab.Text);
            ((ComboBox)tab.Controls.Find("list_Type", false).Single()).SelectedItem = "Evolution";
            Assert.Equal(" (2/7)", tab.Text);
            ((ComboBox)tab.Controls.Find("list_Patch", false).Single()).SelectedItem = "101";
            Assert.Equal("145", fixes(tab));
            ((ComboBox)tab.Controls.Find("list_Module", false).Single()).SelectedItem = "Stocks";
            Assert.Equal(" (0/7)", tab.Text);
        }

        [Fact]
        public void ResultTab_F3FindsWord_EscapeOrCloseRemovesIt()
        {
            ResultatTab tab = search("search_all", "facture");
            Assert.Equal("facture", tab.Controls.OfType<TextBox>().Single().Text);
            ResultatDGV dgv = grid(tab);
            MethodInfo keyDown = typeof(DataGridView).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
            keyDown.Invoke(dgv, new object[] { new KeyEventArgs(Keys.F3) });
            Assert.Equal("Edition de facture", dgv.SelectedCells.Cast<DataGridViewCell>().Single().Value);
            keyDown.Invoke(dgv, new object[] { new KeyEventArgs(Keys.Escape) });
            Assert.Equal(1, tabs.TabCount);
            // Close from the page's own button, where the focus is.
            Button close = (Button)search("search_all", "facture").Controls.Find("btn_close", false).Single();
            close.Select();
            close.PerformClick();
            Assert.Equal(1, tabs.TabCount);
        }

        [Fact]
        public void ResultTab_ExportsRowsToCsv_EvenWithASlashInTheSearch()
        {
            ResultatTab tab = search("search_all", "remise 1/2", andMode: false);
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // The folder dialog gets the folder; the message that tells the count is closed.
            answer = open =>
            {
                FieldInfo owner = open.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
                if (owner != null) { ((FolderBrowserDialog)owner.GetValue(open)).SelectedPath = folder; }
                open.Close();
            };
            ((Button)tab.Controls.Find("btn_export", false).Single()).PerformClick();
            string[] lines = File.ReadAllLines(Path.Combine(folder, "remise 1_2.csv"));
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("\"1450\";", lines[1]);
            Directory.Delete(folder, true);
        }

        // A tab with a tracking link, as config.xml's linkToRD gives it.
        private ResultatTab trackedTab()
        {
            ResultatTable rows = (ResultatTable)grid(search("search_all", "")).DataSource;
            ResultatTab tab = new ResultatTab("", "Tout", "FRA.Norvane_ERP.V7", true, "suivi");
            tabs.TabPages.Add(tab);
            tabs.SelectedTab = tab;
            tab.my_results = rows;
            return tab;
        }

        private static ToolStripItem[] openMenu(ResultatDGV dgv, params int[] rows)
        {
            dgv.ClearSelection();
            foreach (int row in rows) { dgv.Rows[row].Selected = true; }
            dgv.ContextMenuStrip.Show(dgv, 10, 10);
            ToolStripItem[] shown = dgv.ContextMenuStrip.Items.Cast<ToolStripItem>().Where(i => i.Visible).ToArray();
            dgv.ContextMenuStrip.Close();
            return shown;
        }

        [Fact]
        public void GridMenu_OneRowOffersLinkedSearches()
        {
            ResultatDGV dgv = grid(trackedTab());
            Assert.Equal(new[] {
                string.Format(My_Text.t("ts_copy"), 1449),
                string.Format(My_Text.t("ts_copyP"), 1449),
                string.Format(My_Text.t("ts_look"), 1449),
                string.Format(My_Text.t("ts_depend"), 1449),
                string.Format(My_Text.t("ts_SAM"), "DEM0201") }, openMenu(dgv, 1).Select(i => i.Text));
            Assert.Equal(new[] { My_Text.t("ts_copyA") }, openMenu(dgv, 0, 1).Select(i => i.Text));
        }

        [Fact]
        public void GridMenu_RequestsSearch_FindsFixesSharingARequest()
        {
            ResultatDGV dgv = grid(search("search_all", "1449"));
            ToolStripItem look = openMenu(dgv, 0)[2];
            look.PerformClick();
            ResultatTab tab = lastTab(2);
            Assert.Equal("1449 144", fixes(tab));
            Assert.Equal("DEM0201 DEM0202 [Demande] (2)", tab.Text);
        }

        [Fact]
        public void LinkedObjectsDialog_CumulWidensFromFoundObjects()
        {
            InputBox box = new InputBox(form, 1448, "GESSIH TABSOH ", 102);
            box.Show();
            ((Button)box.Controls.Find("search_btn", false).Single()).PerformClick();
            Assert.Equal("1450 1448 1447", fixes(lastTab(1)));

            box = new InputBox(form, 1448, "GESSIH TABSOH ", 102);
            box.Show();
            ((CheckBox)box.Controls.Find("searchCumul", false).Single()).Checked = true;
            ((Button)box.Controls.Find("search_btn", false).Single()).PerformClick();
            Assert.Equal("1448 1447 1446", fixes(lastTab(2)));
        }
    }
}
