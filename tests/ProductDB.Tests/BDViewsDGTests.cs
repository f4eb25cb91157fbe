/*
 * Drives the BDViewsDG form end to end through the FormTest helpers: each test seeds tables, opens
 * the form for one of the seeded users, works its controls by name and checks grid ids, headers,
 * row colours, saved files, printed pages and the texts of the message boxes that Answering
 * captures. Seeding has to come before Open, since the grid is filled while the form opens. Each
 * test starts with a new database and no config.xml, so every row counts as new unless a test
 * writes the config first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ProductDB.Tests
{
    public class BDViewsDGTests : FormTest
    {
        /// <summary>
        /// The one message box text a viewer or unknown user gets when trying to change or delete a
        /// row.
        /// </summary>
        private const string Refusal = "Изменение БД Вам не доступно! Обратитесь к Администратору...";

        [Fact]
        public void OpensOnGreetingAndNewestPageOfCurrentRepairs()
        {
            Seed("current_repairs", 60);
            var form = Open("ivanov@example.com");
            var grid = Grid(form, 0);

            Assert.Equal("Здравствуйте Иван Иванов", Find<Label>(form, "label3").Text);
            Assert.StartsWith("Подключен к БД: Data Source=", Find<Label>(form, "label2").Text);
            // Range(60, 11) gives 60, 59 … 11: the first page holds 50 rows, newest id first.
            Assert.Equal(Range(60, 11), Ids(grid));
            Assert.Equal("Код продукта", grid.Columns["product_code"].HeaderText);
            Assert.Equal("Описание причины отказа", grid.Columns["note"].HeaderText);
            // Users with role 2 do not see the id and role columns.
            Assert.False(grid.Columns["id"].Visible);
            Assert.False(grid.Columns["role"].Visible);
        }

        [Fact]
        public void AdministratorSeesIdAndRoleColumns()
        {
            Seed("current_repairs", 3);
            var grid = Grid(Open("admin@example.com"), 0);

            Assert.True(grid.Columns["id"].Visible);
            Assert.True(grid.Columns["role"].Visible);
            Assert.Equal("Роль в БД", grid.Columns["role"].HeaderText);
        }

        [Fact]
        public void TabChangeLoadsFirstPageAndFilterChoices()
        {
            Seed("warranty_repair", 55);
            Seed("one_week_check", 3);
            var form = Open("ivanov@example.com");
            var tabs = Find<TabControl>(form, "tabControl1");
            var filterBy = Find<ComboBox>(form, "comboBox1");

            // Selecting a tab loads its first page: 55 rows give ids 55 … 6, and the filter list
            // is swapped for that table's columns.
            tabs.SelectedIndex = 1;
            Assert.Equal(Range(55, 6), Ids(Grid(form, 1)));
            Assert.Equal("Год выпуска", Grid(form, 1).Columns["year_of_release"].HeaderText);
            Assert.Contains("По Номеру Акта", filterBy.Items.Cast<string>());

            tabs.SelectedIndex = 2;
            // Fewer rows than a page: all three are shown, 3, 2, 1.
            Assert.Equal(Range(3, 1), Ids(Grid(form, 2)));
            Assert.Equal(new[] { "По Коду продукта", "По № п/п продукта", "По Дате изготовления" }, filterBy.Items.Cast<string>());
        }

        [Fact]
        public void NextAndPreviousPageOnEveryTab()
        {
            string[] tables = { "current_repairs", "warranty_repair", "one_week_check" };
            // Each tab pages a different table, so each one is seeded once with 120 rows and gets
            // a fresh form.
            for (int tab = 0; tab < 3; tab++)
            {
                Seed(tables[tab], 120);
                var form = Open("ivanov@example.com");
                Find<TabControl>(form, "tabControl1").SelectedIndex = tab;
                var grid = Grid(form, tab);

                Click(form, "Следующая страница");
                // With 120 rows the second page is 70 … 21 and the first is 120 … 71.
                Assert.Equal(Range(70, 21), Ids(grid));
                Click(form, "Предыдущая страница");
                Assert.Equal(Range(120, 71), Ids(grid));
                Assert.False(grid.Columns["id"].Visible);
                Assert.False(grid.Columns["role"].Visible);
                Assert.Equal("Код продукта", grid.Columns["product_code"].HeaderText);
                // With no config.xml the last seen id is taken as 0 here, so the top row is
                // yellow.
                Assert.Equal(Color.Yellow, grid.Rows[0].DefaultCellStyle.BackColor);
                // Previous on the first page stays on it, and the next Next still goes to the
                // second page.
                Click(form, "Предыдущая страница");
                Assert.Equal(Range(120, 71), Ids(grid));
                Click(form, "Следующая страница");
                Assert.Equal(Range(70, 21), Ids(grid));
            }
        }

        [Fact]
        public void FilterSearchesWholeTableByChosenColumn()
        {
            Seed("current_repairs", 120);
            var form = Open("ivanov@example.com");
            var grid = Grid(form, 0);
            var text = Find<TextBox>(form, "textBox1");
            var filterBy = Find<ComboBox>(form, "comboBox1");

            // Typing filters the whole table, not the page shown: "P12" matches P12 and P120,
            // newest first, although id 12 is on no loaded page.
            text.Text = "P12";
            Assert.Equal(new[] { 120, 12 }, Ids(grid));
            Assert.False(grid.Columns["id"].Visible);
            // The text "P" leaves the previous result in place rather than matching every row.
            text.Text = "P";
            Assert.Equal(new[] { 120, 12 }, Ids(grid));
            filterBy.SelectedItem = "По Дате ремонта";
            // Seed gives id i the date 2024-01-01 plus i days, so 05.01.2024 matches only id 4.
            text.Text = "05.01.2024";
            Assert.Equal(new[] { 4 }, Ids(grid));
            // Clearing the text brings back the first page.
            text.Text = "";
            Assert.Equal(Range(120, 71), Ids(grid));
        }

        [Fact]
        public void EditedCellsAreWrittenBack()
        {
            Seed("current_repairs", 3);
            var form = Open("ivanov@example.com");
            var grid = Grid(form, 0);
            var date = new DateTime(2024, 12, 31, 9, 30, 0);

            // Row 0 is id 3; a changed cell is written to the database at once.
            grid.Rows[0].Cells["note"].Value = "новая причина";
            grid.Rows[1].Cells["date"].Value = date;
            Assert.Equal("новая причина", Sql("SELECT note FROM current_repairs WHERE id = 3"));

            Find<ComboBox>(form, "comboBox1").SelectedItem = "По Дате ремонта";
            // Finding id 2 by the new date, with no message box, shows the date was written back.
            Assert.Empty(Answering(() => Find<TextBox>(form, "textBox1").Text = "31.12.2024"));
            Assert.Equal(new[] { 2 }, Ids(grid));
            Find<TextBox>(form, "textBox1").Text = "";
            // After the reload the cell holds the same DateTime, time of day included.
            Assert.Equal(date, grid.Rows[1].Cells["date"].Value);

            // The trigger makes the database reject any change to person, so the form's error path
            // is reached.
            Sql("CREATE TRIGGER refuse BEFORE UPDATE OF person ON current_repairs BEGIN SELECT RAISE(ABORT, 'person is locked'); END");
            var shown = Answering(() => grid.Rows[0].Cells["person"].Value = "Петров");
            Assert.StartsWith("Ошибка", Assert.Single(shown));
            Assert.Contains("person is locked", shown[0]);
        }

        [Fact]
        public void ViewerAndUnknownUserMayNotEdit()
        {
            // An email not in users gets role 3 from GetRole, the same as the viewer.
            foreach (var email in new[] { "viewer@example.com", "nobody@example.com" })
            {
                Seed("current_repairs", 3);
                var grid = Grid(Open(email), 0);

                Assert.Equal(new[] { Refusal }, Answering(() => grid.Rows[0].Cells["note"].Value = "x"));
                Assert.Equal("note 3", Sql("SELECT note FROM current_repairs WHERE id = 3"));
                // Emptied so the next iteration's Seed starts from the same three rows.
                Sql("DELETE FROM current_repairs");
            }
        }

        [Fact]
        public void DeleteKeyDeletesSelectedRowUnlessViewer()
        {
            // Seeded once: the viewer's attempt must leave all three rows, then the editor's
            // removes one.
            Seed("current_repairs", 3);
            foreach (var email in new[] { "viewer@example.com", "ivanov@example.com" })
            {
                var grid = Grid(Open(email), 0);
                grid.Rows[0].Selected = true;
                // OnKeyDown is protected, so Delete is delivered through reflection.
                var shown = Answering(() => typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Delete) }));
                Assert.Equal(email.StartsWith("viewer") ? new[] { Refusal } : new string[0], shown);
            }
            // Only one row is gone: the viewer deleted nothing and the editor deleted row 0, which
            // is id 3.
            Assert.Equal(2L, Sql("SELECT COUNT(*) FROM current_repairs"));
            Assert.Null(Sql("SELECT id FROM current_repairs WHERE id = 3"));
        }

        [Fact]
        public void RowsAddedSinceLastCloseAreYellowAndCloseSavesHighestIds()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
            // The saved id 55 marks rows up to 55 as seen; the extra element checks that saving
            // leaves unknown settings alone.
            File.WriteAllText(ConfigFile, "<config><current_repairs>55</current_repairs><other>kept</other></config>");
            Seed("current_repairs", 60);
            Seed("one_week_check", 4);
            var form = Open("ivanov@example.com");
            var rows = Grid(form, 0).Rows;

            // Rows 0 to 4 are ids 60 … 56, newer than 55, so yellow; row 5 is id 55.
            Assert.Equal(Color.Yellow, rows[4].DefaultCellStyle.BackColor);
            Assert.Equal(Color.White, rows[5].DefaultCellStyle.BackColor);
            // Closing stores each table's highest id: 60, 4, and 0 for the empty warranty table.
            form.Close();
            Assert.Equal(60, BDViewsDG.ConfigManager.GetConfig("current_repairs"));
            Assert.Equal(0, BDViewsDG.ConfigManager.GetConfig("warranty_repair"));
            Assert.Equal(4, BDViewsDG.ConfigManager.GetConfig("one_week_check"));
            Assert.Contains("<other>kept</other>", File.ReadAllText(ConfigFile));
        }

        [Fact]
        public void SaveWritesHeadersAndRowsWithoutIdAndRole()
        {
            Seed("current_repairs", 2);
            var form = Open("ivanov@example.com");
            var file = Path.Combine(Folder, "saved.txt");

            // The save dialog is answered by typing the path into its file name box and pressing
            // Save.
            var shown = Answering(() => form.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Сохранить таблицу").PerformClick(), dialog =>
            {
                dialog.Controls.OfType<ComboBox>().Single(c => c.Text.EndsWith(".txt")).Text = file;
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            });

            Assert.Equal(new[] { "Файл сохранен успешно!" }, shown);
            var lines = File.ReadAllLines(file);
            // Seven headers, each followed by a tab; id and role are left out.
            Assert.Equal("Код продукта\tП/п № продукта\tДоставка\tУстранение\tДата\tИнженер испытатель\tОписание причины отказа\t", lines[0]);
            Assert.StartsWith("P2\t2\t\t\t", lines[1]);
            Assert.EndsWith("\t\tnote 2\t", lines[1]);
            // Seven values and a trailing tab split into eight fields.
            Assert.Equal(8, lines[2].Split('\t').Length);
        }

        [Fact]
        public void PrintPutsEveryRowOnceOnPagesWithHeaders()
        {
            Seed("current_repairs", 50);
            var grid = Grid(Open("ivanov@example.com"), 0);
            foreach (DataGridViewColumn column in grid.Columns)
            {
                column.Visible = column.Name == "product_code";
            }

            // With only product_code visible each page has one header line and then one line per
            // row.
            var pages = PrintedLineTops(grid);
            Assert.True(pages.Count > 1);
            Assert.All(pages, tops => Assert.True(tops[0] < 20));
            // Summing lines after the header on every page gives 50, so each row is printed
            // exactly once.
            Assert.Equal(50, pages.Sum(tops => tops.Count - 1));

            // Past x 800 the headers go on to a second band, and so must each row's values: here
            // the note goes under its header at x 10, and nothing is drawn right of x 815.
            grid.Columns["product_code"].Width = 800;
            grid.Columns["note"].Visible = true;
            pages = PrintedLineTops(grid, inkFrom: 815);
            // Each page now opens with two header bands, at the top and under it.
            Assert.All(pages, tops => Assert.True(tops[0] < 20 && tops[1] < 40));
            // Every row takes two lines, one per band: 50 rows give 100.
            Assert.Equal(100, pages.Sum(tops => tops.Count - 2));
        }

        /// <summary>
        /// Prints the grid with the form's own printer onto A4 landscape bitmaps, as PrintDocument
        /// would (under Mono it needs an installed printer), and returns each page's text line tops.
        /// Fails if anything is drawn at or right of inkFrom.
        /// </summary>
        private static List<List<int>> PrintedLineTops(DataGridView grid, int inkFrom = 1169)
        {
            // The printer is a private nested type built on the grid, and PrintDataGridView is its
            // page handler.
            var printer = Activator.CreateInstance(typeof(BDViewsDG).GetNestedType("DataGridViewPrinter", BindingFlags.NonPublic), grid);
            var print = (PrintPageEventHandler)Delegate.CreateDelegate(typeof(PrintPageEventHandler), printer, "PrintDataGridView");
            var lines = new List<List<int>>();
            // A4 landscape in hundredths of an inch, 11.69 by 8.27 inches.
            var a4Landscape = new Rectangle(0, 0, 1169, 827);
            PrintPageEventArgs page;
            do
            {
                using (var bitmap = new Bitmap(a4Landscape.Width, a4Landscape.Height))
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    // Margin and page bounds are both the whole page, so the printer may draw from
                    // the top left corner.
                    page = new PrintPageEventArgs(graphics, a4Landscape, a4Landscape, null);
                    print(null, page);
                    lines.Add(TextLineTops(bitmap, inkFrom));
                }
            } while (page.HasMorePages && lines.Count < 10);
            return lines;
        }

        /// <summary>The top of each run of pixel lines that hold ink.</summary>
        private static List<int> TextLineTops(Bitmap page, int inkFrom)
        {
            var tops = new List<int>();
            bool inLine = false;
            for (int y = 0; y < page.Height; y++)
            {
                // A pixel row holds ink if any pixel in it is darker than half brightness.
                bool ink = Enumerable.Range(0, page.Width).Any(x => page.GetPixel(x, y).GetBrightness() < 0.5f);
                // With the default inkFrom equal to the width this range is empty and nothing is
                // checked.
                Assert.False(ink && Enumerable.Range(inkFrom, page.Width - inkFrom).Any(x => page.GetPixel(x, y).GetBrightness() < 0.5f));
                // Only the first inked row after a blank one is recorded, giving one top per text
                // line.
                if (ink && !inLine) tops.Add(y);
                inLine = ink;
            }
            return tops;
        }

        [Fact]
        public void RefreshTimerReloadsFirstPageOrRerunsFilter()
        {
            Seed("current_repairs", 120);
            var form = Open("ivanov@example.com");
            var grid = Grid(form, 0);
            // timer1_Tick is private, so the refresh is invoked through reflection.
            Action tick = () => typeof(BDViewsDG).GetMethod("timer1_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });

            Click(form, "Следующая страница");
            // A refresh while on the second page goes back to the first.
            tick();
            Assert.Equal(Range(120, 71), Ids(grid));
            Find<TextBox>(form, "textBox1").Text = "P12";
            Sql("INSERT INTO current_repairs(id, product_code) VALUES (121, 'P121')");
            // With a filter set, the refresh reruns it and finds the new row 121, whose code P121
            // contains P12.
            tick();
            Assert.Equal(new[] { 121, 120, 12 }, Ids(grid));
        }
    }
}
