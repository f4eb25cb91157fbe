/*
 * Shows the SQLite tables current_repairs, warranty_repair and one_week_check in three tabbed
 * grids, one page of rows at a time in descending id order. Each tab keeps its own offset and page
 * size: a LoadMoreData method fetches a page and moves the offset on, then the matching
 * OutLoadMoreData method sets headers and widths by role and paints yellow each row whose id is
 * above the id ConfigManager saved at the last close. Cell edits and the Delete key write back
 * through the Update and Delete methods, which refuse roles of 3 and above. The text box, combo
 * box and timer1 rerun the filter or reload the first page; the menu saves or prints the shown
 * grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Configuration;
using System.Xml;

namespace ProductDB
{
    public partial class BDViewsDG : Form
    {
        /// <summary>
        /// Per-user folder under the local application data directory. It is a static of the outer
        /// form, and the nested ConfigManager reads it, so both config paths are fixed once per
        /// process.
        /// </summary>
        private static readonly string ConfigFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ProductDB");
        /// <summary>
        /// The single XML file that holds the last seen id of each table between runs of the form.
        /// </summary>
        private static readonly string ConfigFilePath = Path.Combine(ConfigFolder, "config.xml");
        /// <summary>
        /// Keeps one integer per table in an XML document shaped as a root element named config
        /// with one child element per table. SaveConfig writes all three values at once on form
        /// closing; GetConfig reads one value back whenever a grid is restyled, so the file is read
        /// again on every page load, edit, filter and timer tick.
        /// </summary>
        public class ConfigManager
        {
            /// <summary>
            /// These names are used only when a missing element is created. The XPath queries below
            /// spell the same names literally, so a renamed constant would create an element the
            /// queries never find, and setting InnerText on the null result would throw.
            /// </summary>
            private const string TableName1 = "current_repairs";
            private const string TableName2 = "warranty_repair";
            private const string TableName3 = "one_week_check";

            /// <summary>
            /// Loads the existing file or starts a new document, makes sure each of the three table
            /// elements exists, overwrites their text with the given ids and saves. Existing
            /// elements are reused, so calling it repeatedly never duplicates an element.
            /// </summary>
            public static void SaveConfig(int id1, int id2, int id3)
            {
                XmlDocument configDoc = new XmlDocument();

                // The folder is created before saving because XmlDocument.Save cannot create
                // missing directories.
                if (!Directory.Exists(ConfigFolder))
                {
                    Directory.CreateDirectory(ConfigFolder);
                }

                // Loading the old file keeps any other elements it holds. A file that is not
                // well-formed XML makes Load throw, and nothing here catches it, so the exception
                // reaches the FormClosing handler.
                if (File.Exists(ConfigFilePath))
                {
                    configDoc.Load(ConfigFilePath);
                }
                else
                {
                    // A fresh document gets its root element first, since DocumentElement below
                    // would otherwise be null.
                    configDoc.AppendChild(configDoc.CreateElement("config"));
                }

                // All new elements are appended to this root, so the file always has the three
                // elements as children of config after a save.
                XmlNode rootNode = configDoc.DocumentElement;

                // Проверяем и создаем отсутствующие элементы
                if (rootNode.SelectSingleNode("//current_repairs") == null)
                {
                    // The XPath starts with //, so it searches the whole document: an element with
                    // this name anywhere, not only directly under the root, counts as present and
                    // gets the new value.
                    rootNode.AppendChild(configDoc.CreateElement(TableName1));
                }
                if (rootNode.SelectSingleNode("//warranty_repair") == null)
                {
                    rootNode.AppendChild(configDoc.CreateElement(TableName2));
                }
                if (rootNode.SelectSingleNode("//one_week_check") == null)
                {
                    rootNode.AppendChild(configDoc.CreateElement(TableName3));
                }

                // Обновляем значения
                rootNode.SelectSingleNode("//current_repairs").InnerText = id1.ToString();
                // The ids are written as plain decimal digits, which is the form int.Parse in
                // GetConfig expects.
                rootNode.SelectSingleNode("//warranty_repair").InnerText = id2.ToString();
                rootNode.SelectSingleNode("//one_week_check").InnerText = id3.ToString();

                // Save replaces the whole file with the updated document.
                configDoc.Save(ConfigFilePath);
            }

            /// <summary>
            /// Returns the stored id for one table, or 0 when the folder, the file or the element
            /// is missing. With 0, every row with a positive id is painted as new, which is what
            /// the grids show on the first run.
            /// </summary>
            public static int GetConfig(string tableName)
            {
                XmlDocument configDoc = new XmlDocument();

                // No folder means no save has happened yet, so there is nothing to read.
                if (!Directory.Exists(ConfigFolder))
                {
                    return 0;
                }

                // The file is parsed on each call; no value is cached between calls.
                if (File.Exists(ConfigFilePath))
                {
                    configDoc.Load(ConfigFilePath);
                }
                else
                {
                    // A folder without the file gives the same result as a first run.
                    return 0;
                }

                // The table name is joined into the XPath as given; the callers pass only the
                // three fixed table names.
                XmlNode tableNode = configDoc.DocumentElement.SelectSingleNode("//" + tableName);

                if (tableNode != null)
                {
                    // int.Parse throws FormatException for empty or non-numeric text; SaveConfig
                    // always writes digits, so only a file changed by hand could hold such text.
                    return int.Parse(tableNode.InnerText);
                }

                // An element that has never been written, or a name that is not in the file, falls
                // back to 0.
                return 0;
            }

        }

        /// <summary>
        /// Draws the bound grid's visible columns and its rows, the headers at the top of each
        /// page. Rows below the page edge go on the following pages: nextRow remembers where the
        /// last page stopped, and HasMorePages asks for another page.
        /// </summary>
        private class DataGridViewPrinter
        {
            /// <summary>
            /// The grid whose visible columns and rows are printed; its current contents are read
            /// at print time, so the printout matches whatever page or filter is shown.
            /// </summary>
            private readonly DataGridView dataGridView;
            /// <summary>
            /// Index of the first row not yet printed. It survives between PrintPage calls of one
            /// job, and a new printer object is made for each print, so every job starts again from
            /// row 0.
            /// </summary>
            private int nextRow = 0;
            /// <summary>
            /// Keeps only the grid reference; nothing is read from the grid until the first page is
            /// drawn.
            /// </summary>
            public DataGridViewPrinter(DataGridView dataGridView)
            {
                this.dataGridView = dataGridView;
            }
            /// <summary>
            /// PrintPage handler: PrintDocument calls it once per page for as long as the previous
            /// call left HasMorePages true. Each page repeats the header block and then continues
            /// the rows from nextRow.
            /// </summary>
            public void PrintDataGridView(Object sender, PrintPageEventArgs e)
            {
                // All drawing for this page goes through the graphics object the print system
                // supplies.
                Graphics g = e.Graphics;
                // A font is created per page and disposed on both exits of this method.
                Font font = new Font("Arial", 8);
                // Headers and cells start 10 units from the left and top edges, and each wrap
                // returns the x position to 10.
                int xPos = 10;
                int yPos = 10;
                // Each band of headers gives each row a 40-unit band of values.
                int rowHeight = 40;

                // Вывод названий столбцов
                foreach (DataGridViewColumn col in dataGridView.Columns)
                {
                    // Hidden columns are skipped, so for roles other than 1 the id and role
                    // columns, which the OutLoad methods hide, do not appear on paper.
                    if (col.Visible)
                    {
                        StringFormat format = new StringFormat();
                        // LineLimit draws only text lines that fit fully inside the rectangle, so
                        // long header text is cut at the 20-unit height instead of spilling into
                        // the rows.
                        format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.LineLimit;

                        g.DrawString(col.HeaderText, font, Brushes.Black, new RectangleF(xPos, yPos, col.Width, 20), format);
                        format.Dispose();
                        // Each column takes its on-screen width plus a 5-unit gap, so the printed
                        // layout follows the widths set by the OutLoad methods.
                        xPos += col.Width + 5;

                        // The wrap test runs after the column is drawn. Example with widths 300,
                        // 450 and 100: x goes 10, 315, 770; the third column is drawn from 770 to
                        // 870 and only then x becomes 875, which is over 800, so the next header
                        // starts a new line.
                        if (xPos > 800)
                        {
                            xPos = 10;
                            // Each extra header line moves the header block down by 20.
                            yPos += 20;
                            // Each extra header line also makes every printed row 40 units taller,
                            // so the row bands keep one 40-unit line per header line.
                            rowHeight += 40;
                        }
                    }
                }

                // Leaves 20 units between the last header line and the first row.
                yPos += 20;

                // Вывод строк
                int firstRow = nextRow;
                // The loop resumes at nextRow, which is where the previous page stopped, and
                // leaves nextRow equal to the row count once all rows are drawn.
                for (; nextRow < dataGridView.Rows.Count; nextRow++)
                {
                    // If the grid shows a row for adding records, it is counted here too, and its
                    // empty cells print as a blank band.
                    DataGridViewRow row = dataGridView.Rows[nextRow];
                    // A row that does not fit whole goes on the next page; each page takes at
                    // least one row.
                    if (yPos + rowHeight > e.PageBounds.Bottom && nextRow > firstRow)
                    {
                        // nextRow is not advanced before returning, so the row that did not fit is
                        // the first one on the next page.
                        e.HasMorePages = true;
                        font.Dispose();
                        return;
                    }
                    // Each row starts again at the left margin.
                    xPos = 10;
                    // originalYPos moves down inside the row when its cells wrap, while yPos keeps
                    // the row's top for the next row.
                    int originalYPos = yPos;

                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (cell.OwningColumn.Visible)
                        {
                            StringFormat format = new StringFormat();
                            format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.LineLimit;

                            // Values are drawn in a 40-unit rectangle, so with LineLimit only the
                            // lines that fit fully in 40 units show; Convert.ToString turns null
                            // into an empty string.
                            g.DrawString(Convert.ToString(cell.Value), font, Brushes.Black, new RectangleF(xPos, originalYPos, cell.OwningColumn.Width, 40), format);
                            format.Dispose();
                            // The same width plus 5 is used as for the header, so each value lines
                            // up with its header.
                            xPos += cell.OwningColumn.Width + 5;

                            // Values wrap where their headers do, so each stays under its header.
                            if (xPos > 800)
                            {
                                xPos = 10;
                                // A wrapped line of values moves down 40, matching the 40 added to
                                // rowHeight for each header wrap.
                                originalYPos += 40;
                            }
                        }
                    }
                    // The row band is always rowHeight tall, however many text lines the values
                    // actually needed.
                    yPos += rowHeight;
                }
                // Reaching here leaves HasMorePages false, which ends the print job after this
                // page.
                font.Dispose();
            }
        }

        /// <summary>
        /// One instance serves every GetRole and GetName call in this form; each call is given an
        /// open connection by the caller.
        /// </summary>
        private public_method pm = new public_method();
        /// <summary>
        /// Used only inside the constructor for the role and name lookups and closed before the
        /// constructor returns; later work opens its own connections.
        /// </summary>
        private SQLiteConnection sqliteConnection;

        /// <summary>
        /// Assigned at the end of the constructor; every handler that looks up the role passes this
        /// value, so it must be set before any event can fire.
        /// </summary>
        private string Email = String.Empty;
        /// <summary>
        /// Refreshed by the paging and tab handlers and read by OnTick; it is separate from Role
        /// below, which is set once.
        /// </summary>
        private int role;
        /// <summary>
        /// Role read once in the constructor and used only at FormClosed to decide whether closing
        /// this form ends the application.
        /// </summary>
        private int Role;

        /// <summary>
        /// Each offset points at the first row of the page after the one shown. Example: after the
        /// first load offsetCR is 50 while rows 0 to 49 are shown.
        /// </summary>
        private int offsetCR = 0;
        private int offsetWR = 0;
        private int offsetOW = 0;

        /// <summary>
        /// Rows per page for each tab; the tab change handler sets them back to 50.
        /// </summary>
        private int rowsCR = 50;
        private int rowsWR = 50;
        private int rowsOW = 50;

        /// <summary>
        /// A second timer, separate from the designer's timer1, used once to style the first page
        /// after the constructor returns.
        /// </summary>
        private Timer timer = new Timer();
        /// <summary>
        /// Sets up the form for the user with the given email: opens a connection, reads role and
        /// name, wires the grid events, fills the filter list, loads the first page of
        /// current_repairs and adds the paging buttons.
        /// </summary>
        public BDViewsDG(string email)
        {
            // Creates every designer control; all code below uses those controls, so this call has
            // to come first.
            InitializeComponent();




            // The connection string named PDATA comes from the application configuration file; if
            // that entry is missing, ConnectionStrings returns null and reading ConnectionString
            // throws.
            string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
            sqliteConnection = new SQLiteConnection(connectionString);
            sqliteConnection.Open();

            // Role is read while the connection is open and kept for FormClosed.
            Role = pm.GetRole(email, sqliteConnection);

            // One handler serves all three grids and tells them apart by the sender, so each
            // grid's edits go to its own table.
            dataGridView1.CellValueChanged += new DataGridViewCellEventHandler(dataGridView_CellValueChanged);
            dataGridView2.CellValueChanged += new DataGridViewCellEventHandler(dataGridView_CellValueChanged);
            dataGridView3.CellValueChanged += new DataGridViewCellEventHandler(dataGridView_CellValueChanged);

            // Delete key presses in any grid go to the shared handler, which deletes from the
            // table that matches the sender.
            dataGridView1.KeyDown += new KeyEventHandler(DataGridView_KeyDown);
            dataGridView2.KeyDown += new KeyEventHandler(DataGridView_KeyDown);
            dataGridView3.KeyDown += new KeyEventHandler(DataGridView_KeyDown);

            //Настройка comboBox для фильтрации
            int tabIndex = tabControl1.SelectedIndex;
            // The designer leaves tab 0 selected, so this fills the filter choices for
            // current_repairs.
            var collection = GetCollection(tabIndex);

            // The combo box shows only the labels; GetColumnName later maps the selected label
            // back to its SQL expression through the same list.
            comboBox1.DataSource = collection.Select(x => x.Item1).ToList();

            // The status label shows the full connection string as read from the configuration.
            label2.Text = "Подключен к БД: " + sqliteConnection.ConnectionString;
            // The greeting uses the name looked up by email while the connection is still open.
            label3.Text = "Здравствуйте " + pm.GetName(email, sqliteConnection);



            // Tab 0 is the designer's selected tab, so this block runs on construction; only
            // current_repairs is loaded here, and the other tabs load when they are selected.
            if (tabControl1.SelectedIndex == 0)
            {
                tabControl1.SelectedIndex = 0;
                // Loads rows 0 to 49 and moves offsetCR to 50.
                LoadMoreDataCurrentRepairs();
                // The role stored in the field is what OnTick passes to the styling of the first
                // page.
                role = pm.GetRole(email, sqliteConnection);

                // The styling is done on the first tick, 100 ms later, after the constructor has
                // returned and the form is running its message loop.
                timer.Interval = 100;
                timer.Tick += OnTick;
                timer.Start();

                // The paging buttons are created in code; their handlers check the selected tab,
                // so one pair serves all three tabs.
                Button btnPrevPage = new Button();
                btnPrevPage.Text = "Предыдущая страница";
                btnPrevPage.Click += btnPrevPage_Click;

                Button btnNextPage = new Button();
                btnNextPage.Text = "Следующая страница";
                btnNextPage.Click += btnNextPage_Click;

                // A control can have only one parent, so the later add to tableLayoutPanel2 takes
                // the buttons out of the form's own collection.
                Controls.Add(btnPrevPage);
                Controls.Add(btnNextPage);

                // Columns 3 and 4 of tableLayoutPanel2 take 10 percent each of the filter bar,
                // beside the label, combo box and text box.
                tableLayoutPanel2.Controls.Add(btnPrevPage, 3, 0);
                tableLayoutPanel2.Controls.Add(btnNextPage, 4, 0);

                // Docked to fill, the buttons take the whole width and height of their cells.
                btnPrevPage.Dock = DockStyle.Fill;
                btnNextPage.Dock = DockStyle.Fill;


            }


            // The shared connection is closed here; every later handler opens and disposes its own
            // connection.
            sqliteConnection.Close();
            Email = email;
        }

        /// <summary>
        /// Runs once: it styles the first page of current_repairs with the role read in the
        /// constructor and then stops the timer, so it never runs again.
        /// </summary>
        private void OnTick(object sender, EventArgs e)
        {
            OutLoadMoreDataCurrentRepairs(role);
            timer.Stop();
        }

        /// <summary>
        /// Fetches one page of current_repairs at offsetCR and replaces the grid's data with it.
        /// Despite the name, rows are not appended: each call binds a new DataTable, so the grid
        /// always shows a single page. Example: offsetCR 50 with 50 rows gives the 51st to 100th
        /// highest ids, and offsetCR becomes 100.
        /// </summary>
        private void LoadMoreDataCurrentRepairs()
        {
            // Выполняем запрос к базе данных для получения следующей порции данных с учетом текущего смещения (offset) и количества строк (rows), DESC - обратный порядок
            string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                connection.Open();

                // LIMIT and OFFSET are bound as parameters, so the page size and offset never
                // change the SQL text.
                SQLiteCommand command = new SQLiteCommand("SELECT * FROM current_repairs ORDER BY id DESC LIMIT @rows OFFSET @offset", connection);
                command.Parameters.AddWithValue("@offset", offsetCR);
                command.Parameters.AddWithValue("@rows", rowsCR);
                // The reader is used only for this page and is closed before the table is bound.
                SQLiteDataReader reader = command.ExecuteReader();

                // Создаем объект DataTable для заполнения данными из базы данных
                DataTable dataTable = new DataTable();
                // Создайте столбцы вручную
                dataTable.Columns.Add("id", typeof(int));
                // The column names must match the names the OutLoad method and the highlighting
                // look up; id is added first, because the Update and Delete methods read the id
                // from cell 0.
                dataTable.Columns.Add("product_code", typeof(string));
                dataTable.Columns.Add("number_of_product", typeof(int));
                dataTable.Columns.Add("delivery", typeof(string));
                dataTable.Columns.Add("elimination", typeof(string));
                dataTable.Columns.Add("date", typeof(DateTime));
                dataTable.Columns.Add("person", typeof(string));
                dataTable.Columns.Add("note", typeof(string));
                // role is the last column; the save routine skips the first and last columns,
                // which here are id and role.
                dataTable.Columns.Add("role", typeof(int));

                // Заполняем DataTable данными из базы данных
                while (reader.Read())
                {
                    // Rows.Add converts each reader value to the typed column; a value that cannot
                    // be converted, such as text that is not a date in the date column, makes
                    // Rows.Add throw.
                    dataTable.Rows.Add(
                        reader["id"],
                        reader["product_code"],
                        reader["number_of_product"],
                        reader["delivery"],
                        reader["elimination"],
                        reader["date"],
                        reader["person"],
                        reader["note"],
                        reader["role"]
                    );
                }
                // The reader is closed before the connection is disposed at the end of the using
                // block.
                reader.Close();

                // Past the last page the shown page stays and the offset does not move on.
                if (dataTable.Rows.Count == 0 && offsetCR > 0)
                {
                    return;
                }
                // A page with rows, or an empty first page, replaces the grid's previous page; an
                // empty first page shows an empty grid and still moves offsetCR to 50.
                dataGridView1.DataSource = dataTable;
                // After binding, the offset points past the shown page, which is the value
                // btnPrevPage_Click relies on.
                offsetCR += rowsCR; // Обновляем смещение для следующего запроса
            }

        }

        /// <summary>
        /// Same paging as LoadMoreDataCurrentRepairs for warranty_repair, using offsetWR and rowsWR
        /// and its own fixed column list.
        /// </summary>
        private void LoadMoreDataWarrantyRepair()
        {
            // Выполняем запрос к базе данных для получения следующей порции данных с учетом текущего смещения (offset) и количества строк (rows), DESC - обратный порядок
            string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                connection.Open();

                // Newest rows come first because of the descending id order.
                SQLiteCommand command = new SQLiteCommand("SELECT * FROM warranty_repair ORDER BY id DESC LIMIT @rows OFFSET @offset", connection);
                command.Parameters.AddWithValue("@offset", offsetWR);
                command.Parameters.AddWithValue("@rows", rowsWR);
                SQLiteDataReader reader = command.ExecuteReader();

                // Создаем объект DataTable для заполнения данными из базы данных
                DataTable dataTable = new DataTable();
                // Создайте столбцы вручную
                dataTable.Columns.Add("id", typeof(int));
                dataTable.Columns.Add("product_code", typeof(string));
                dataTable.Columns.Add("number_of_product", typeof(int));
                // year_of_release is typed DateTime, so stored values have to convert to dates for
                // Rows.Add to accept them.
                dataTable.Columns.Add("year_of_release", typeof(DateTime));
                dataTable.Columns.Add("act_number", typeof(string));
                dataTable.Columns.Add("date", typeof(DateTime));
                dataTable.Columns.Add("person", typeof(string));
                dataTable.Columns.Add("organization", typeof(string));
                dataTable.Columns.Add("note", typeof(string));
                // Here too id is first and role last, the positions the save routine and the id
                // lookups depend on.
                dataTable.Columns.Add("role", typeof(int));

                // Заполняем DataTable данными из базы данных
                while (reader.Read())
                {
                    // Values are added in the same order as the columns were created, so the order
                    // of both lists must stay in step.
                    dataTable.Rows.Add(
                    reader["id"],
                    reader["product_code"],
                    reader["number_of_product"],
                    reader["year_of_release"],
                    reader["act_number"],
                    reader["date"],
                    reader["person"],
                    reader["organization"],
                    reader["note"],
                    reader["role"]
                    );
                }
                // Closing the reader releases the command before the connection is disposed.
                reader.Close();

                // Past the last page, the shown page and offsetWR both stay as they were.
                if (dataTable.Rows.Count == 0 && offsetWR > 0)
                {
                    return;
                }
                // The new table replaces the grid's data, so only the fetched page is shown.
                dataGridView2.DataSource = dataTable;
                // offsetWR now points at the page after the shown one.
                offsetWR += rowsWR; // Обновляем смещение для следующего запроса
            }
        }

        /// <summary>
        /// Same paging for one_week_check, with offsetOW and rowsOW and two date columns, date and
        /// date_make.
        /// </summary>
        private void LoadMoreDataOneWeekCheck()
        {
            // Выполняем запрос к базе данных для получения следующей порции данных с учетом текущего смещения (offset) и количества строк (rows), DESC - обратный порядок
            string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                connection.Open();

                // Each call reads at most rowsOW rows starting at offsetOW in descending id order.
                SQLiteCommand command = new SQLiteCommand("SELECT * FROM one_week_check ORDER BY id DESC LIMIT @rows OFFSET @offset", connection);
                command.Parameters.AddWithValue("@offset", offsetOW);
                command.Parameters.AddWithValue("@rows", rowsOW);
                SQLiteDataReader reader = command.ExecuteReader();

                // Создаем объект DataTable для заполнения данными из базы данных
                DataTable dataTable = new DataTable();
                // Создайте столбцы вручную
                dataTable.Columns.Add("id", typeof(int));
                dataTable.Columns.Add("product_code", typeof(string));
                dataTable.Columns.Add("number_of_product", typeof(int));
                dataTable.Columns.Add("date", typeof(DateTime));
                // date_make is typed DateTime like date, so both columns need convertible stored
                // values.
                dataTable.Columns.Add("date_make", typeof(DateTime));
                dataTable.Columns.Add("corresponds", typeof(string));
                dataTable.Columns.Add("person", typeof(string));
                dataTable.Columns.Add("note", typeof(string));
                // role is again last and id first, matching the assumptions of save, update and
                // delete.
                dataTable.Columns.Add("role", typeof(int));

                // Заполняем DataTable данными из базы данных
                while (reader.Read())
                {
                    // The argument order mirrors the column order defined above.
                    dataTable.Rows.Add(
                    reader["id"],
                    reader["product_code"],
                    reader["number_of_product"],
                    reader["date"],
                    reader["date_make"],
                    reader["corresponds"],
                    reader["person"],
                    reader["note"],
                    reader["role"]
                    );
                }
                // The reader is closed before the emptiness check so it is released on both paths.
                reader.Close();

                // An empty result after the first page leaves the shown page and offsetOW
                // unchanged.
                if (dataTable.Rows.Count == 0 && offsetOW > 0)
                {
                    return;
                }
                // Binding replaces the previous page.
                dataGridView3.DataSource = dataTable;
                // offsetOW now marks the start of the following page.
                offsetOW += rowsOW; // Обновляем смещение для следующего запроса
            }
        }

        /// <summary>
        /// Shows every row of tableName whose columnName expression contains filterValue, newest id
        /// first, with no paging. The table name and column expression are joined into the SQL
        /// text, while the typed value is bound as a parameter. The columns come from the query
        /// result, not a fixed list, and the same role rule as the OutLoad methods decides whether
        /// id and role are hidden.
        /// </summary>
        private void FilterData(string tableName, string columnName, string filterValue, DataGridView dataGridView, int role)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                // Each filter run uses its own connection, closed when the using block ends.
                connection.Open();
                // The grid is cleared first, so if the query fails it is left empty rather than
                // showing old rows.
                dataGridView.DataSource = null;
                // Выполняем фильтрацию на основе выбранных значений
                SQLiteDataReader dataReader = null;
                try
                {
                    // columnName may be a plain column or an strftime expression from
                    // GetCollection; LIKE in SQLite ignores case only for ASCII letters.
                    SQLiteCommand command = new SQLiteCommand("SELECT * FROM " + tableName + " WHERE " + columnName + " LIKE @filter ORDER BY id DESC", connection);
                    // The value is wrapped in percent signs, so it matches anywhere. Example: 12
                    // against number_of_product matches 12, 112 and 1203, since SQLite compares
                    // the numbers as text.
                    command.Parameters.AddWithValue("@filter", "%" + filterValue + "%");
                    dataReader = command.ExecuteReader();

                    DataTable dataTable = new DataTable();
                    // Создаем столбцы динамически на основе данных из DataReader
                    for (int i = 0; i < dataReader.FieldCount; i++)
                    {
                        // Each column takes its name and .NET type from the reader, so the grid
                        // gets the database's own column order and names.
                        dataTable.Columns.Add(dataReader.GetName(i), dataReader.GetFieldType(i));
                    }

                    // Заполняем DataTable данными из DataReader
                    while (dataReader.Read())
                    {
                        DataRow dataRow = dataTable.NewRow();
                        for (int i = 0; i < dataReader.FieldCount; i++)
                        {
                            // Values are copied by position, in the same order as the columns were
                            // created.
                            dataRow[i] = dataReader[i];
                        }
                        dataTable.Rows.Add(dataRow);
                    }
                    // All matching rows are bound at once; the paging offsets are not changed by
                    // filtering.
                    dataGridView.DataSource = dataTable;

                    // Roles other than 1 do not see the id and role columns; role 1 sees every
                    // column.
                    if (role != 1)
                    {
                        for (int i = 0; i < dataGridView.Columns.Count; i++)
                        {
                            if (dataGridView.Columns[i].HeaderText == "id")
                            {
                                // A hidden column still keeps its cells, so the id is still
                                // available for highlighting and for the Update and Delete
                                // methods.
                                dataGridView.Columns[i].Visible = false;
                            }
                            else if (dataGridView.Columns[i].HeaderText == "role")
                            {
                                dataGridView.Columns[i].Visible = false;
                            }
                            else if (dataGridView.Columns[i].HeaderText == "note")
                            {
                                // A fixed 400-unit width with autosizing turned off keeps the note
                                // column from being shrunk by the Fill mode set below.
                                dataGridView.Columns[i].Width = 400;
                                dataGridView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < dataGridView.Columns.Count; i++)
                        {
                            if (dataGridView.Columns[i].HeaderText == "note")
                            {
                                // Role 1 gets the same fixed note width, with id and role left
                                // visible.
                                dataGridView.Columns[i].Width = 400;
                                dataGridView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                            }
                        }
                    }
                    // Заполняем пустое пространство у dataGridView
                    dataGridView.Dock = DockStyle.Fill;
                    // Устанавливаем ширину столбцов таким образом, чтобы они занимали всю доступную ширину таблицы
                    dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                    // Устанавливаем автоматическое изменение высоты строк при переносе слов
                    dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

                    // Разрешаем перенос слов в ячейках
                    dataGridView.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                    // Устанавливаем выравнивание текста в ячейках
                    dataGridView.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;

                    // Устанавливаем высоту строк
                    dataGridView.RowTemplate.Height = 50;

                    // The per-column style is set as well as the grid default, so each column
                    // wraps and aligns the same way.
                    foreach (DataGridViewColumn column in dataGridView.Columns)
                    {
                        // Разрешаем перенос слов в столбцах
                        column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                        // Устанавливаем выравнивание текста в столбцах
                        column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                    }
                }
                catch (Exception ex)
                {
                    // Выводим сообщение об ошибке
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    // Закрываем DataReader, если она был открыт
                    if (dataReader != null && !dataReader.IsClosed)
                    {
                        // The connection's using block still runs after this finally block, so the
                        // connection is closed on both the success and the failure path.
                        dataReader.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Styles dataGridView1 for the given role and repaints its rows as new or seen. It expects
        /// the column names LoadMoreDataCurrentRepairs creates; a missing name makes the column
        /// lookup return null and the next property access throw. It changes no data, so it can run
        /// after any load, filter, edit or delete.
        /// </summary>
        private void OutLoadMoreDataCurrentRepairs(int role)
        {
            // Roles other than 1 get Russian headers for all columns but id and role, which are
            // hidden.
            if (role != 1)
            {
                dataGridView1.Columns["product_code"].HeaderText = "Код продукта";
                dataGridView1.Columns["number_of_product"].HeaderText = "П/п № продукта";
                dataGridView1.Columns["delivery"].HeaderText = "Доставка";
                dataGridView1.Columns["elimination"].HeaderText = "Устранение";
                dataGridView1.Columns["date"].HeaderText = "Дата";
                dataGridView1.Columns["person"].HeaderText = "Инженер испытатель";
                dataGridView1.Columns["note"].HeaderText = "Описание причины отказа";

                // product_code and note get fixed widths with autosizing off; the remaining
                // columns share what is left under the Fill mode.
                dataGridView1.Columns["product_code"].Width = 300;
                dataGridView1.Columns["product_code"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGridView1.Columns["note"].Width = 450;
                dataGridView1.Columns["note"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                // Hiding id and role leaves their cells readable, which the highlighting loop
                // below needs.
                dataGridView1.Columns["id"].Visible = false;
                dataGridView1.Columns["role"].Visible = false;

                // Заполняем пустое пространство в dataGridView
                dataGridView1.Dock = DockStyle.Fill;

                // Устанавливаем ширину столбцов таким образом, чтобы они занимали всю доступную ширину таблицы
                dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                // Устанавливаем автоматическое изменение высоты строк при переносе слов
                dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

                // Разрешаем перенос слов в ячейках
                dataGridView1.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                // Устанавливаем выравнивание текста в ячейках
                dataGridView1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;

                // Устанавливаем высоту строк
                dataGridView1.RowTemplate.Height = 50;

                // Column-level styles repeat the grid defaults, so every column wraps and aligns
                // the same way.
                foreach (DataGridViewColumn column in dataGridView1.Columns)
                {
                    // Разрешаем перенос слов в столбцах
                    column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                    // Устанавливаем выравнивание текста в столбцах
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                }
            }
            else
            {
                // Role 1 gets the same headers and also sees the role column under its own header.
                dataGridView1.Columns["product_code"].HeaderText = "Код продукта";
                dataGridView1.Columns["number_of_product"].HeaderText = "П/п № продукта";
                dataGridView1.Columns["delivery"].HeaderText = "Доставка";
                dataGridView1.Columns["elimination"].HeaderText = "Устранение";
                dataGridView1.Columns["date"].HeaderText = "Дата";
                dataGridView1.Columns["person"].HeaderText = "Инженер испытатель";
                dataGridView1.Columns["note"].HeaderText = "Описание причины отказа";
                // Only role 1 sees this header, since the other branch hides the role column.
                dataGridView1.Columns["role"].HeaderText = "Роль в БД";

                // Role 1 gets narrower fixed widths than other roles, leaving room for the visible
                // id and role columns.
                dataGridView1.Columns["product_code"].Width = 250;
                dataGridView1.Columns["product_code"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGridView1.Columns["note"].Width = 400;
                dataGridView1.Columns["note"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

                // Заполняем пустое пространство в dataGridView
                dataGridView1.Dock = DockStyle.Fill;

                // Устанавливаем ширину столбцов таким образом, чтобы они занимали всю доступную ширину таблицы
                dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                // Устанавливаем автоматическое изменение высоты строк при переносе слов
                dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

                // Разрешаем перенос слов в ячейках
                dataGridView1.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                // Устанавливаем выравнивание текста в ячейках
                dataGridView1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;

                foreach (DataGridViewColumn column in dataGridView1.Columns)
                {
                    // Разрешаем перенос слов в столбцах
                    column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                    // Устанавливаем выравнивание текста в столбцах
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                }
            }

            // The stored id comes from the XML file at each call. Example: with 120 stored, a row
            // with id 125 turns yellow and a row with id 120 or less turns white.
            int lastIdCR = ConfigManager.GetConfig("current_repairs");
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                // Convert.ToInt32 turns a null id into 0, so a row without an id value is painted
                // white unless the stored id is below 0.
                if (Convert.ToInt32(row.Cells["id"].Value) > lastIdCR)
                {
                    // Yellow marks rows added after the id that was saved when the form was last
                    // closed.
                    row.DefaultCellStyle.BackColor = Color.Yellow;
                }
                else
                {
                    // Rows are painted white explicitly, so a row that was yellow on an earlier
                    // pass is reset when the stored id changes.
                    row.DefaultCellStyle.BackColor = Color.White;
                }
            }

        }
        /// <summary>
        /// Same styling and highlighting as OutLoadMoreDataCurrentRepairs for dataGridView2, with
        /// the warranty columns year_of_release, act_number and organization.
        /// </summary>
        private void OutLoadMoreDataWarrantyRepair(int role)
        {

            // For roles other than 1 the date header names it as the repair date, and id and role
            // are hidden.
            if (role != 1)
            {
                dataGridView2.Columns["product_code"].HeaderText = "Код продукта";
                dataGridView2.Columns["number_of_product"].HeaderText = "П/п № продукта";
                dataGridView2.Columns["year_of_release"].HeaderText = "Год выпуска";
                dataGridView2.Columns["act_number"].HeaderText = "Номер акта";
                dataGridView2.Columns["date"].HeaderText = "Дата Ремонта";
                dataGridView2.Columns["person"].HeaderText = "Инженер испытатель";
                dataGridView2.Columns["organization"].HeaderText = "Организация";
                dataGridView2.Columns["note"].HeaderText = "Описание причины отказа";

                // Fixed widths of 250 and 400 are used for roles other than 1.
                dataGridView2.Columns["product_code"].Width = 250;
                dataGridView2.Columns["product_code"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGridView2.Columns["note"].Width = 400;
                dataGridView2.Columns["note"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                // The hidden id column still feeds the highlighting below.
                dataGridView2.Columns["id"].Visible = false;
                dataGridView2.Columns["role"].Visible = false;

                // Заполняем пустое пространство в dataGridView
                dataGridView2.Dock = DockStyle.Fill;

                // Устанавливаем ширину столбцов таким образом, чтобы они занимали всю доступную ширину таблицы
                dataGridView2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                // Устанавливаем автоматическое изменение высоты строк при переносе слов
                dataGridView2.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

                // Разрешаем перенос слов в ячейках
                dataGridView2.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                // Устанавливаем выравнивание текста в ячейках
                dataGridView2.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;

                // Устанавливаем высоту строк
                dataGridView2.RowTemplate.Height = 50;

                // Column styles mirror the grid defaults so every column wraps.
                foreach (DataGridViewColumn column in dataGridView2.Columns)
                {
                    // Разрешаем перенос слов в столбцах
                    column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                    // Устанавливаем выравнивание текста в столбцах
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                }
            }
            else
            {
                // Role 1 sees all columns, with a plain date header and the role column shown.
                dataGridView2.Columns["product_code"].HeaderText = "Код продукта";
                dataGridView2.Columns["number_of_product"].HeaderText = "П/п № продукта";
                dataGridView2.Columns["year_of_release"].HeaderText = "Год выпуска";
                dataGridView2.Columns["act_number"].HeaderText = "Номер акта";
                dataGridView2.Columns["date"].HeaderText = "Дата";
                dataGridView2.Columns["person"].HeaderText = "Инженер испытатель";
                dataGridView2.Columns["organization"].HeaderText = "Организация";
                dataGridView2.Columns["note"].HeaderText = "Описание причины отказа";
                dataGridView2.Columns["role"].HeaderText = "Роль в БД";

                // Role 1 gets fixed widths of 200 and 350.
                dataGridView2.Columns["product_code"].Width = 200;
                dataGridView2.Columns["product_code"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGridView2.Columns["note"].Width = 350;
                dataGridView2.Columns["note"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

                // Заполняем пустое пространство в dataGridView
                dataGridView2.Dock = DockStyle.Fill;

                // Устанавливаем ширину столбцов таким образом, чтобы они занимали всю доступную ширину таблицы
                dataGridView2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                // Устанавливаем автоматическое изменение высоты строк при переносе слов
                dataGridView2.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

                // Разрешаем перенос слов в ячейках
                dataGridView2.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                // Устанавливаем выравнивание текста в ячейках
                dataGridView2.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;

                // Same per-column wrapping and alignment as the other branch.
                foreach (DataGridViewColumn column in dataGridView2.Columns)
                {
                    // Разрешаем перенос слов в столбцах
                    column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                    // Устанавливаем выравнивание текста в столбцах
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                }
            }

            // The highlight uses the id stored for warranty_repair; with no saved file it is 0 and
            // every row with a positive id turns yellow.
            int lastIdWR = ConfigManager.GetConfig("warranty_repair");
            foreach (DataGridViewRow row in dataGridView2.Rows)
            {
                // The id is compared as an integer, so text ids like 9 and 10 are ordered as
                // numbers, not as text.
                if (Convert.ToInt32(row.Cells["id"].Value) > lastIdWR)
                {
                    // Yellow marks warranty rows newer than the saved id.
                    row.DefaultCellStyle.BackColor = Color.Yellow;
                }
                else
                {
                    // Other rows are reset to white.
                    row.DefaultCellStyle.BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Same styling and highlighting for dataGridView3, whose columns include the check date,
        /// date_make and corresponds.
        /// </summary>
        private void OutLoadMoreDataOneWeekCheck(int role)
        {
            // For roles other than 1, id and role are hidden and note keeps the same header as in
            // the other tabs.
            if (role != 1)
            {
                dataGridView3.Columns["product_code"].HeaderText = "Код продукта";
                dataGridView3.Columns["number_of_product"].HeaderText = "П/п № продукта";
                dataGridView3.Columns["date"].HeaderText = "Дата выполнения проверки";
                dataGridView3.Columns["date_make"].HeaderText = "Дата изготовления";
                dataGridView3.Columns["corresponds"].HeaderText = "Соответствует";
                dataGridView3.Columns["person"].HeaderText = "Инженер испытатель";
                dataGridView3.Columns["note"].HeaderText = "Описание причины отказа";

                // Fixed widths of 250 and 400 for roles other than 1.
                dataGridView3.Columns["product_code"].Width = 250;
                dataGridView3.Columns["product_code"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGridView3.Columns["note"].Width = 400;
                dataGridView3.Columns["note"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                // Hidden id cells remain readable for the highlight loop.
                dataGridView3.Columns["id"].Visible = false;
                dataGridView3.Columns["role"].Visible = false;

                // Заполняем пустое пространство в dataGridView
                dataGridView3.Dock = DockStyle.Fill;

                // Устанавливаем ширину столбцов таким образом, чтобы они занимали всю доступную ширину таблицы
                dataGridView3.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                // Устанавливаем автоматическое изменение высоты строк при переносе слов
                dataGridView3.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

                // Разрешаем перенос слов в ячейках
                dataGridView3.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                // Устанавливаем выравнивание текста в ячейках
                dataGridView3.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;

                // Устанавливаем высоту строк
                dataGridView3.RowTemplate.Height = 50;

                // Column styles repeat the grid defaults.
                foreach (DataGridViewColumn column in dataGridView3.Columns)
                {
                    // Разрешаем перенос слов в столбцах
                    column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                    // Устанавливаем выравнивание текста в столбцах
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                }
            }
            else
            {
                // Role 1 sees every column, and here the note column has its own header, different
                // from the one used for other roles.
                dataGridView3.Columns["product_code"].HeaderText = "Код продукта";
                dataGridView3.Columns["number_of_product"].HeaderText = "П/п № продукта";
                dataGridView3.Columns["date"].HeaderText = "Дата выполнения проверки";
                dataGridView3.Columns["date_make"].HeaderText = "Дата изготовления";
                dataGridView3.Columns["corresponds"].HeaderText = "Соответствует";
                dataGridView3.Columns["person"].HeaderText = "Инженер испытатель";
                // Only this branch uses this note header; the other branch uses the failure
                // description header shared with the other tabs.
                dataGridView3.Columns["note"].HeaderText = "Примечание";
                dataGridView3.Columns["role"].HeaderText = "Роль в БД";

                // Role 1 widths are 200 and 350, as in the warranty tab.
                dataGridView3.Columns["product_code"].Width = 200;
                dataGridView3.Columns["product_code"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGridView3.Columns["note"].Width = 350;
                dataGridView3.Columns["note"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

                // Заполняем пустое пространство в dataGridView
                dataGridView3.Dock = DockStyle.Fill;

                // Устанавливаем ширину столбцов таким образом, чтобы они занимали всю доступную ширину таблицы
                dataGridView3.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                // Устанавливаем автоматическое изменение высоты строк при переносе слов
                dataGridView3.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

                // Разрешаем перенос слов в ячейках
                dataGridView3.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                // Устанавливаем выравнивание текста в ячейках
                dataGridView3.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;

                // Per-column wrapping and alignment again.
                foreach (DataGridViewColumn column in dataGridView3.Columns)
                {
                    // Разрешаем перенос слов в столбцах
                    column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                    // Устанавливаем выравнивание текста в столбцах
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                }
            }


            // Uses the id stored for one_week_check.
            int lastIdOW = ConfigManager.GetConfig("one_week_check");
            foreach (DataGridViewRow row in dataGridView3.Rows)
            {
                // Rows with an id above the stored one are painted as new.
                if (Convert.ToInt32(row.Cells["id"].Value) > lastIdOW)
                {
                    // Yellow marks a row added since the last save.
                    row.DefaultCellStyle.BackColor = Color.Yellow;
                }
                else
                {
                    // White resets rows that are not new.
                    row.DefaultCellStyle.BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Drops a filter by reloading the first page of the given tab and styling it. Only the
        /// offset is reset here, not the page size; any index other than 0, 1 or 2 does nothing.
        /// </summary>
        private void ResetFilter(int tabIndex, int role)
        {
            // Сбрасываем все фильтры и загружаем начальные данные
            if (tabIndex == 0)
            {
                // With the offset at 0 the load shows rows 0 to 49 and leaves offsetCR at 50.
                offsetCR = 0;
                LoadMoreDataCurrentRepairs();
                OutLoadMoreDataCurrentRepairs(role);
            }
            else if (tabIndex == 1)
            {
                // Same reset for warranty_repair.
                offsetWR = 0;
                LoadMoreDataWarrantyRepair();
                OutLoadMoreDataWarrantyRepair(role);
            }
            else if (tabIndex == 2)
            {
                // Same reset for one_week_check.
                offsetOW = 0;
                LoadMoreDataOneWeekCheck();
                OutLoadMoreDataOneWeekCheck(role);
            }
        }

        /// <summary>
        /// Writes one edited dataGridView1 cell back to current_repairs. Roles below 3 may write;
        /// others get a message only. In both cases the grid keeps the value the user typed,
        /// because nothing is reloaded here.
        /// </summary>
        private void UpdateCurrentRepairs(int rowIndex, int columnIndex, int role)
        {
            // Any role below 3, including 0 or a negative value, passes this check.
            if (role < 3)
            {
                // The try block covers opening the connection as well as the update.
                try
                {// Получаем новое значение из ячейки DataGridView
                    // A new connection is used for each edit and disposed at the end of the using
                    // block.
                    string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
                    using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                    {
                        connection.Open();
                        // The cell's value itself is bound, so a DateTime is stored in the form
                        // the provider reads back and strftime understands.
                        object newValue = dataGridView1.Rows[rowIndex].Cells[columnIndex].Value;
                        // Cell 0 is the id column, because the load methods add id first and
                        // FilterData keeps the database's order.
                        string idValue = dataGridView1.Rows[rowIndex].Cells[0].Value.ToString();
                        // Создаем запрос на обновление данных в БД
                        SQLiteCommand updateCommand = new SQLiteCommand("UPDATE current_repairs SET " + dataGridView1.Columns[columnIndex].Name + " = @newValue WHERE id = @idValue", connection);
                        // The column name is taken from the grid column, which for bound columns
                        // is the data column name, and joined into the SQL; only the value and the
                        // id are parameters.
                        updateCommand.Parameters.AddWithValue("@newValue", newValue);
                        // The id is passed as text from the cell.
                        updateCommand.Parameters.AddWithValue("@idValue", idValue);
                        // Выполняем обновление данных
                        updateCommand.ExecuteNonQuery();
                    }
                }
                catch (SQLiteException e)
                {
                    // Only SQLiteException is caught here. Its message is shown, so the user knows
                    // the value in the grid was not stored.
                    MessageBox.Show("Ошибка: " + e.Message);
                }
            }
            else
            {
                // Roles 3 and above are told they may not change the database; the grid still
                // shows their edit.
                MessageBox.Show("Изменение БД Вам не доступно! Обратитесь к Администратору...");
            }
        }

        /// <summary>
        /// Same write-back as UpdateCurrentRepairs, for dataGridView2 and warranty_repair.
        /// </summary>
        private void UpdateWarrantyRepair(int rowIndex, int columnIndex, int role)
        {
            // Roles below 3 may write.
            if (role < 3)
            {
                // Only SQLiteException is caught below.
                try
                {// Получаем новое значение из ячейки DataGridView
                    // Each edit opens its own connection.
                    string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
                    using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                    {
                        connection.Open();
                        // The bound cell value is sent as is, so its type reaches the provider
                        // unchanged.
                        object newValue = dataGridView2.Rows[rowIndex].Cells[columnIndex].Value;
                        // Cell 0 holds the id used in the WHERE clause.
                        string idValue = dataGridView2.Rows[rowIndex].Cells[0].Value.ToString();
                        // Создаем запрос на обновление данных в БД
                        SQLiteCommand updateCommand = new SQLiteCommand("UPDATE warranty_repair SET " + dataGridView2.Columns[columnIndex].Name + " = @newValue WHERE id = @idValue", connection);
                        // Value and id are parameters; the column name is part of the SQL text.
                        updateCommand.Parameters.AddWithValue("@newValue", newValue);
                        // The id parameter selects the one row to change.
                        updateCommand.Parameters.AddWithValue("@idValue", idValue);
                        // Выполняем обновление данных
                        updateCommand.ExecuteNonQuery();
                    }
                }
                catch (SQLiteException e)
                {
                    // The error message tells the user the edit was not stored.
                    MessageBox.Show("Ошибка: " + e.Message);
                }
            }
            else
            {
                // Refused roles get the same message as in the other tables.
                MessageBox.Show("Изменение БД Вам не доступно! Обратитесь к Администратору...");
            }
        }

        /// <summary>
        /// Same write-back for dataGridView3 and one_week_check.
        /// </summary>
        private void UpdateOneWeekCheck(int rowIndex, int columnIndex, int role)
        {
            // Roles below 3 may write.
            if (role < 3)
            {
                // Only SQLiteException is caught.
                try
                {// Получаем новое значение из ячейки DataGridView
                    // A fresh connection per edit.
                    string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
                    using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                    {
                        connection.Open();
                        // The new cell value is bound as is.
                        object newValue = dataGridView3.Rows[rowIndex].Cells[columnIndex].Value;
                        // The id comes from cell 0.
                        string idValue = dataGridView3.Rows[rowIndex].Cells[0].Value.ToString();
                        // Создаем запрос на обновление данных в БД
                        SQLiteCommand updateCommand = new SQLiteCommand("UPDATE one_week_check SET " + dataGridView3.Columns[columnIndex].Name + " = @newValue WHERE id = @idValue", connection);
                        // Bound parameters for the value and the id.
                        updateCommand.Parameters.AddWithValue("@newValue", newValue);
                        // The WHERE clause limits the update to this id.
                        updateCommand.Parameters.AddWithValue("@idValue", idValue);
                        // Выполняем обновление данных
                        updateCommand.ExecuteNonQuery();
                    }
                }
                catch (SQLiteException e)
                {
                    // The SQLite error is shown to the user.
                    MessageBox.Show("Ошибка: " + e.Message);
                }
            }
            else
            {
                // Roles 3 and above cannot change the table.
                MessageBox.Show("Изменение БД Вам не доступно! Обратитесь к Администратору...");
            }
        }
        /// <summary>
        /// Deletes the current_repairs row whose id is in cell 0 of the given grid row, for roles
        /// below 3. The shown page is not queried again here.
        /// </summary>
        private void DeleteCurrentRepairs(int rowIndex, int role)
        {
            // Same role rule as the update methods.
            if (role < 3)
            {
                // Only SQLiteException is caught.
                try
                {
                    // Its own connection, disposed after the delete.
                    string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
                    using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                    {
                        connection.Open();
                        // The id is taken from the grid row before the delete runs.
                        string idValue = dataGridView1.Rows[rowIndex].Cells[0].Value.ToString();
                        // One statement removes the matching row; with no matching id nothing is
                        // removed and no error is raised.
                        SQLiteCommand deleteCommand = new SQLiteCommand("DELETE FROM current_repairs WHERE id = @idValue", connection);
                        // The id is bound as a parameter.
                        deleteCommand.Parameters.AddWithValue("@idValue", idValue);
                        // ExecuteNonQuery runs the delete; its row count is not checked.
                        deleteCommand.ExecuteNonQuery();
                    }
                }
                catch (SQLiteException ex)
                {
                    // The message shows the SQLite error.
                    MessageBox.Show("Ошибка " + ex.Message);
                }
            }
            else
            {
                // Refused roles see the same message as for edits.
                MessageBox.Show("Изменение БД Вам не доступно! Обратитесь к Администратору...");
            }
        }
        /// <summary>
        /// Same delete for warranty_repair, using dataGridView2.
        /// </summary>
        private void DeleteWarrantyRepair(int rowIndex, int role)
        {
            // Roles below 3 may delete.
            if (role < 3)
            {
                // Only SQLiteException is caught.
                try
                {
                    // A fresh connection for the delete.
                    string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
                    using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                    {
                        // Opened inside the try, so an open failure of SQLite type is also
                        // reported.
                        connection.Open();
                        // The id is read from cell 0 of the chosen row.
                        string idValue = dataGridView2.Rows[rowIndex].Cells[0].Value.ToString();
                        // Deletes only the row with that id.
                        SQLiteCommand deleteCommand = new SQLiteCommand("DELETE FROM warranty_repair WHERE id = @idValue", connection);
                        // Bound id parameter.
                        deleteCommand.Parameters.AddWithValue("@idValue", idValue);
                        // The affected row count is not used.
                        deleteCommand.ExecuteNonQuery();
                    }
                }
                catch (SQLiteException ex)
                {
                    // Shows the SQLite error text.
                    MessageBox.Show("Ошибка " + ex.Message);
                }
            }
            else
            {
                // Message for roles 3 and above.
                MessageBox.Show("Изменение БД Вам не доступно! Обратитесь к Администратору...");
            }
        }
        /// <summary>
        /// Same delete for one_week_check, using dataGridView3.
        /// </summary>
        private void DeleteOneWeekCheck(int rowIndex, int role)
        {
            // Roles below 3 may delete.
            if (role < 3)
            {
                // Only SQLiteException is caught.
                try
                {
                    // A fresh connection per delete.
                    string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
                    using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                    {
                        // Opened inside the try block.
                        connection.Open();
                        // The id of the chosen row, read from cell 0.
                        string idValue = dataGridView3.Rows[rowIndex].Cells[0].Value.ToString();
                        // Deletes the row with that id from one_week_check.
                        SQLiteCommand deleteCommand = new SQLiteCommand("DELETE FROM one_week_check WHERE id = @idValue", connection);
                        // The id is bound, not joined into the SQL.
                        deleteCommand.Parameters.AddWithValue("@idValue", idValue);
                        // Runs the delete without checking how many rows went.
                        deleteCommand.ExecuteNonQuery();
                    }
                }
                catch (SQLiteException ex)
                {
                    // Shows the SQLite error.
                    MessageBox.Show("Ошибка " + ex.Message);
                }
            }
            else
            {
                // Message for refused roles.
                MessageBox.Show("Изменение БД Вам не доступно! Обратитесь к Администратору...");
            }
        }

        // Обработчик события CellValueChanged
        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Negative indexes belong to header cells, which carry no stored value, so they are
            // ignored.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                // The connection here serves only the role lookup; the update opens its own.
                string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
                using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                {
                    connection.Open();
                    // The role is looked up again on each edit, so a role change in the database
                    // takes effect without reopening the form.
                    int role = pm.GetRole(Email, connection);

                    // The sender tells which grid, and so which table, the edit belongs to.
                    DataGridView dataGridView = (DataGridView)sender;
                    if (dataGridView == dataGridView1)
                    {
                        UpdateCurrentRepairs(e.RowIndex, e.ColumnIndex, role);
                        // Restyling after the write repaints rows against the stored id; it does
                        // not reload the data.
                        OutLoadMoreDataCurrentRepairs(role);
                    }
                    else if (dataGridView == dataGridView2)
                    {
                        UpdateWarrantyRepair(e.RowIndex, e.ColumnIndex, role);
                        // Warranty edits go to warranty_repair and then restyle dataGridView2.
                        OutLoadMoreDataWarrantyRepair(role);
                    }
                    else if (dataGridView == dataGridView3)
                    {
                        UpdateOneWeekCheck(e.RowIndex, e.ColumnIndex, role);
                        // One-week-check edits go to one_week_check and then restyle
                        // dataGridView3.
                        OutLoadMoreDataOneWeekCheck(role);
                    }
                }
            }
        }
        /// <summary>
        /// Handles the Delete key in any of the three grids by deleting the first selected row from
        /// the matching table and restyling that grid.
        /// </summary>
        private void DataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Other keys are ignored.
            if (e.KeyCode == Keys.Delete)
            {
                DataGridView dataGridView = (DataGridView)sender;
                // SelectedRows holds only rows that are fully selected, so a single selected cell
                // does not lead to a delete.
                if (dataGridView.SelectedRows.Count > 0)
                {
                    string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
                    using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                    {
                        // Used for the role lookups only; the delete opens its own connection.
                        connection.Open();
                        // Only the first entry of SelectedRows is deleted, even when several rows
                        // are selected.
                        int rowIndex = dataGridView.SelectedRows[0].Index;

                        if (dataGridView == dataGridView1)
                        {
                            // The role is looked up once for the delete and again for the restyle.
                            DeleteCurrentRepairs(rowIndex, pm.GetRole(Email, connection));
                            OutLoadMoreDataCurrentRepairs(pm.GetRole(Email, connection));
                        }
                        else if (dataGridView == dataGridView2)
                        {
                            // Same for warranty_repair and dataGridView2.
                            DeleteWarrantyRepair(rowIndex, pm.GetRole(Email, connection));
                            OutLoadMoreDataWarrantyRepair(pm.GetRole(Email, connection));
                        }
                        else if (dataGridView == dataGridView3)
                        {
                            // Same for one_week_check and dataGridView3.
                            DeleteOneWeekCheck(rowIndex, pm.GetRole(Email, connection));
                            OutLoadMoreDataOneWeekCheck(pm.GetRole(Email, connection));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the grid to a tab-separated text file chosen by the user. The first and last
        /// columns are left out by position, whatever their visibility; for grids filled by the
        /// load methods these are id and role. Each value, including the last in a line, is
        /// followed by a tab, and each grid row ends with a line break.
        /// </summary>
        private void SaveTableDataGridView(DataGridView dataGridView)
        {
            // Cancelling the dialog writes nothing and shows no message.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Текстовый файл (*.txt)|*.txt";
            // The suggested name is the current date and time, with dashes and an underscore so it
            // contains no characters Windows forbids in file names.
            saveFileDialog.FileName = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".txt";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The writer creates or overwrites the file with UTF-8 text and closes it at the
                // end of the using block.
                using (StreamWriter outputFile = new StreamWriter(saveFileDialog.FileName))
                {
                    // Запись названия столбцов
                    for (int i = 1; i < dataGridView.Columns.Count - 1; i++)
                    {
                        // Example with columns id, product_code and then on to note and role:
                        // indexes 1 to 7 are written, from product_code to note.
                        outputFile.Write(dataGridView.Columns[i].HeaderText + "\t");
                    }
                    // Ends the header line.
                    outputFile.WriteLine();

                    // Запись данных из таблицы
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        // Cells use the same index range as the headers, so values stay under
                        // their headers.
                        for (int i = 1; i < row.Cells.Count - 1; i++)
                        {
                            // Convert.ToString turns a null cell into an empty string, so empty
                            // cells still keep their tab.
                            outputFile.Write(Convert.ToString(row.Cells[i].Value) + "\t");
                        }
                        // Ends the line for this grid row.
                        outputFile.WriteLine();
                    }
                }
                // The success message is shown only after the file has been written and closed.
                MessageBox.Show("Файл сохранен успешно!", "Сохранение файла", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Prints the grid on landscape pages after the user confirms the print dialog. A new
        /// DataGridViewPrinter is made for each call, so the row position starts at 0 for each job.
        /// </summary>
        private void PrintTableDataGridView(DataGridView dataGridView)
        {
            PrintDocument printDocument = new PrintDocument();

            // The printer object's handler is called once per page and carries nextRow from one
            // page to the next.
            printDocument.PrintPage += new PrintPageEventHandler(new DataGridViewPrinter(dataGridView).PrintDataGridView);

            // Используем альбомную ориентацию страницы
            printDocument.DefaultPageSettings.Landscape = true;

            // The dialog edits the printer settings of this document, so the chosen printer and
            // options apply to Print below.
            PrintDialog printDialog = new PrintDialog { Document = printDocument };

            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                // Print calls the PrintPage handler until it leaves HasMorePages false.
                printDocument.Print();
            }
        }
        /// <summary>
        /// Returns the filter choices of one tab as pairs of a label and the SQL expression that is
        /// matched with LIKE. Date columns are wrapped in strftime with day.month.year, so the user
        /// types dates that way; example: 05.03 matches any date on the 5th of March. A stored
        /// value strftime cannot read gives NULL, which never matches. Any other tab index gives an
        /// empty list.
        /// </summary>
        private List<Tuple<string, string>> GetCollection(int tabIndex)
        {
            List<Tuple<string, string>> collection = new List<Tuple<string, string>>();

            switch (tabIndex)
            {
                case 0:
                    // Plain columns are compared as stored.
                    collection.Add(Tuple.Create("По Коду продукта", "product_code"));
                    collection.Add(Tuple.Create("По № п/п продукта", "number_of_product"));
                    // The repair date is matched in dd.mm.yyyy form.
                    collection.Add(Tuple.Create("По Дате ремонта", "strftime('%d.%m.%Y', date)"));
                    break;
                case 1:
                    collection.Add(Tuple.Create("По Коду продукта", "product_code"));
                    collection.Add(Tuple.Create("По № п/п продукта", "number_of_product"));
                    // year_of_release is matched as a full date in the same form, not as a bare
                    // year.
                    collection.Add(Tuple.Create("По Году выпуска", "strftime('%d.%m.%Y', year_of_release)"));
                    collection.Add(Tuple.Create("По Номеру Акта", "act_number"));
                    collection.Add(Tuple.Create("По Названию организации", "organization"));
                    // The warranty tab also offers act number, organization and repair date.
                    collection.Add(Tuple.Create("По Дате ремонта", "strftime('%d.%m.%Y', date)"));
                    break;
                case 2:
                    collection.Add(Tuple.Create("По Коду продукта", "product_code"));
                    collection.Add(Tuple.Create("По № п/п продукта", "number_of_product"));
                    // The one-week-check tab filters on date_make, not on the check date.
                    collection.Add(Tuple.Create("По Дате изготовления", "strftime('%d.%m.%Y', date_make)"));
                    break;
            }

            // The list order is the order the combo box shows.
            return collection;
        }
        /// <summary>
        /// Maps a combo box label back to its SQL expression for the given tab. The label must be
        /// one of that tab's labels; otherwise FirstOrDefault gives null and reading Item2 throws.
        /// </summary>
        private string GetColumnName(int tabIndex, string selectedValue)
        {
            var collection = GetCollection(tabIndex);          

            // Labels are matched exactly, so the labels in GetCollection act as keys.
            return collection.FirstOrDefault(x => x.Item1 == selectedValue).Item2;
        }
        /// <summary>
        /// Returns the largest id in the table, or 0 when the table is empty. The table name is
        /// joined into the SQL; the only caller passes the three fixed table names.
        /// </summary>
        private int GetLastId(SQLiteConnection connection, string tableName)
        {
            string query = "SELECT MAX(id) FROM " + tableName;
            SQLiteCommand command = new SQLiteCommand(query, connection);
            // MAX over an empty table gives NULL, which arrives as DBNull.
            object result = command.ExecuteScalar();

            if (result != null && result != DBNull.Value)
            {
                // Convert.ToInt32 accepts the 64-bit integer SQLite returns, as long as it fits in
                // an int.
                return Convert.ToInt32(result);
            }
            else
            {
                return 0; // Значение по умолчанию, если таблица пустая
            }
        }

        /// <summary>
        /// Shows the page before the current one on the selected tab by querying directly and then
        /// setting the offset as the load methods would leave it. The same steps are repeated for
        /// each tab with that tab's offset, page size, column list and grid.
        /// </summary>
        private void btnPrevPage_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
            {
                // Only pages after the first can go back, since the offset is over one page size
                // only then.
                if (offsetCR > rowsCR)
                {
                    // offsetCR points at the page after the shown one. Example: offsetCR 100
                    // (rows 50 to 99 shown) becomes 0, the query reads rows 0 to 49 in
                    // id-descending order, and offsetCR is left at 50. On the first page the click
                    // does nothing, so the offset never goes below 0.
                    int tempOffset = offsetCR;
                    offsetCR -= 2 * rowsCR;
                    // Выполняем запрос к базе данных для получения предыдущей порции данных с учетом нового смещения и количества строк
                    // Создаем DataTable и заполняем его данными
                    DataTable dataTable = new DataTable();
                    string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
                    using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                    {
                        connection.Open();
                        // The role field is refreshed here, and the restyle at the end uses it.
                        role = pm.GetRole(Email, connection);

                        // The query and columns match LoadMoreDataCurrentRepairs, so the page
                        // looks the same whichever way it was reached.
                        SQLiteCommand command = new SQLiteCommand("SELECT * FROM current_repairs ORDER BY id DESC LIMIT @rows OFFSET @offset", connection);
                        command.Parameters.AddWithValue("@offset", offsetCR);
                        // The page size stays as it was; only the offset changes.
                        command.Parameters.AddWithValue("@rows", rowsCR);
                        // Rows are read into the DataTable created before the using block.
                        SQLiteDataReader reader = command.ExecuteReader();

                        // Создайте столбцы вручную
                        dataTable.Columns.Add("id", typeof(int));
                        dataTable.Columns.Add("product_code", typeof(string));
                        dataTable.Columns.Add("number_of_product", typeof(int));
                        dataTable.Columns.Add("delivery", typeof(string));
                        dataTable.Columns.Add("elimination", typeof(string));
                        dataTable.Columns.Add("date", typeof(DateTime));
                        dataTable.Columns.Add("person", typeof(string));
                        dataTable.Columns.Add("note", typeof(string));
                        // role is last and id first here too.
                        dataTable.Columns.Add("role", typeof(int));

                        // Заполняем DataTable данными из базы данных
                        while (reader.Read())
                        {
                            // The same value order as the columns above.
                            dataTable.Rows.Add(
                                reader["id"],
                                reader["product_code"],
                                reader["number_of_product"],
                                reader["delivery"],
                                reader["elimination"],
                                reader["date"],
                                reader["person"],
                                reader["note"],
                                reader["role"]
                            );
                        }
                        // Closed before the connection is disposed.
                        reader.Close();
                    }
                    
                    // The table is bound after the connection is closed; it holds copies of the
                    // values, so it needs no open connection.
                    dataGridView1.DataSource = dataTable;
                    // tempOffset - rowsCR is the start of the page after the one now shown, as the
                    // load methods leave it.
                    offsetCR = (tempOffset - rowsCR);
                    // Restyles and repaints the highlight for the page now shown.
                    OutLoadMoreDataCurrentRepairs(role);
                }
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                // Same test for the warranty tab: the first page cannot go back.
                if (offsetWR > rowsWR)
                {
                    // The old offset is kept to set the new one after the query.
                    int tempOffset = offsetWR;
                    // Two pages back gives the start of the page before the shown one.
                    offsetWR -= 2 * rowsWR;
                    // Выполняем запрос к базе данных для получения предыдущей порции данных с учетом нового смещения и количества строк
                    // Создаем DataTable и заполняем его данными
                    DataTable dataTable = new DataTable();
                    string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
                    using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                    {
                        connection.Open();
                        // Refreshes the role field for the restyle below.
                        role = pm.GetRole(Email, connection);

                        // Same query as LoadMoreDataWarrantyRepair.
                        SQLiteCommand command = new SQLiteCommand("SELECT * FROM warranty_repair ORDER BY id DESC LIMIT @rows OFFSET @offset", connection);
                        command.Parameters.AddWithValue("@offset", offsetWR);
                        command.Parameters.AddWithValue("@rows", rowsWR);
                        // Rows go into the table created above.
                        SQLiteDataReader reader = command.ExecuteReader();

                        // Создайте столбцы вручную
                        dataTable.Columns.Add("id", typeof(int));
                        dataTable.Columns.Add("product_code", typeof(string));
                        dataTable.Columns.Add("number_of_product", typeof(int));
                        dataTable.Columns.Add("year_of_release", typeof(DateTime));
                        dataTable.Columns.Add("act_number", typeof(string));
                        dataTable.Columns.Add("date", typeof(DateTime));
                        dataTable.Columns.Add("person", typeof(string));
                        dataTable.Columns.Add("organization", typeof(string));
                        dataTable.Columns.Add("note", typeof(string));
                        // Same columns as the warranty load, with id first and role last.
                        dataTable.Columns.Add("role", typeof(int));

                        // Заполняем DataTable данными из базы данных
                        while (reader.Read())
                        {
                            // Values in column order.
                            dataTable.Rows.Add(
                            reader["id"],
                            reader["product_code"],
                            reader["number_of_product"],
                            reader["year_of_release"],
                            reader["act_number"],
                            reader["date"],
                            reader["person"],
                            reader["organization"],
                            reader["note"],
                            reader["role"]
                            );
                        }
                        // Reader closed before the connection.
                        reader.Close();
                    }
                    
                    // Binding shows the previous page.
                    dataGridView2.DataSource = dataTable;
                    // The offset again points at the page after the one shown.
                    offsetWR = (tempOffset - rowsWR);
                    // Restyles with the refreshed role.
                    OutLoadMoreDataWarrantyRepair(role);
                }
            }
            else if (tabControl1.SelectedIndex == 2)
            {
                // Same first-page test for the one-week-check tab.
                if (offsetOW > rowsOW)
                {
                    // Keeps the old offset.
                    int tempOffset = offsetOW;
                    // Two pages back.
                    offsetOW -= 2 * rowsOW;
                    // Выполняем запрос к базе данных для получения предыдущей порции данных с учетом нового смещения и количества строк
                    // Создаем DataTable и заполняем его данными
                    DataTable dataTable = new DataTable();
                    string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
                    using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                    {
                        connection.Open();
                        // Refreshes the role field.
                        role = pm.GetRole(Email, connection);

                        // Same query as LoadMoreDataOneWeekCheck.
                        SQLiteCommand command = new SQLiteCommand("SELECT * FROM one_week_check ORDER BY id DESC LIMIT @rows OFFSET @offset", connection);
                        command.Parameters.AddWithValue("@offset", offsetOW);
                        command.Parameters.AddWithValue("@rows", rowsOW);
                        // Rows go into the table created above.
                        SQLiteDataReader reader = command.ExecuteReader();

                        // Создайте столбцы вручную
                        dataTable.Columns.Add("id", typeof(int));
                        dataTable.Columns.Add("product_code", typeof(string));
                        dataTable.Columns.Add("number_of_product", typeof(int));
                        dataTable.Columns.Add("date", typeof(DateTime));
                        dataTable.Columns.Add("date_make", typeof(DateTime));
                        dataTable.Columns.Add("corresponds", typeof(string));
                        dataTable.Columns.Add("person", typeof(string));
                        dataTable.Columns.Add("note", typeof(string));
                        // Same columns as the one-week-check load.
                        dataTable.Columns.Add("role", typeof(int));

                        // Заполняем DataTable данными из базы данных
                        while (reader.Read())
                        {
                            // Values in column order.
                            dataTable.Rows.Add(
                            reader["id"],
                            reader["product_code"],
                            reader["number_of_product"],
                            reader["date"],
                            reader["date_make"],
                            reader["corresponds"],
                            reader["person"],
                            reader["note"],
                            reader["role"]
                            );
                        }
                        // Reader closed before the connection.
                        reader.Close();
                    }
                    
                    // Shows the previous page.
                    dataGridView3.DataSource = dataTable;
                    // Offset set to the page after the one shown.
                    offsetOW = (tempOffset - rowsOW);
                    // Restyles the grid for the role.
                    OutLoadMoreDataOneWeekCheck(role);
                }
            }
        }
        /// <summary>
        /// Loads the next page of the selected tab and restyles it. Past the last page the load
        /// method keeps the current page and offset, so only the restyle runs again.
        /// </summary>
        private void btnNextPage_Click(object sender, EventArgs e)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                // The connection here serves only the role lookup.
                connection.Open();
                // The role field is refreshed before the restyle.
                role = pm.GetRole(Email, connection);
                if (tabControl1.SelectedIndex == 0)
                {
                    // The load uses offsetCR as left by the last load or by the previous-page
                    // handler.
                    LoadMoreDataCurrentRepairs();
                    OutLoadMoreDataCurrentRepairs(role);
                }
                else if (tabControl1.SelectedIndex == 1)
                {

                    // Same for the warranty tab.
                    LoadMoreDataWarrantyRepair();
                    OutLoadMoreDataWarrantyRepair(role);
                }
                else if (tabControl1.SelectedIndex == 2)
                {

                    // Same for the one-week-check tab.
                    LoadMoreDataOneWeekCheck();
                    OutLoadMoreDataOneWeekCheck(role);
                }
            }
        }
        /// <summary>
        /// When the tab changes, reloads the first page of the new tab with 50 rows, restyles it
        /// and refills the filter choices. The filter text is not applied to the new tab; its first
        /// page is shown unfiltered until the text changes or timer1 fires.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                // The connection is used only for the role lookup.
                connection.Open();
                // Refreshes the role field for the restyle.
                role = pm.GetRole(Email, connection);
                // Обработчик события SelectedIndexChanged для TabControl      
                if (tabControl1.SelectedIndex == 0)
                {
                    // Both offset and page size are reset, so the new tab always opens at its
                    // newest 50 rows.
                    offsetCR = 0;
                    rowsCR = 50;
                    LoadMoreDataCurrentRepairs();
                    OutLoadMoreDataCurrentRepairs(role);
                }
                else if (tabControl1.SelectedIndex == 1)
                {
                    // Same reset for the warranty tab.
                    offsetWR = 0;
                    rowsWR = 50;
                    LoadMoreDataWarrantyRepair();
                    OutLoadMoreDataWarrantyRepair(role);
                }
                else if (tabControl1.SelectedIndex == 2)
                {
                    // Same reset for the one-week-check tab.
                    offsetOW = 0;
                    rowsOW = 50;
                    LoadMoreDataOneWeekCheck();
                    OutLoadMoreDataOneWeekCheck(role);
                }

                //обновление при смене вкладки для comboBox1
                int tabIndex = tabControl1.SelectedIndex;
                // The new list of labels belongs to the tab now selected.
                var collection = GetCollection(tabIndex);
                // Setting a new data source also changes the selected label, so a filter column
                // chosen on another tab is not kept.
                comboBox1.DataSource = collection.Select(x => x.Item1).ToList();
            }
        }

        /// <summary>
        /// Reruns the filter on each change of the text. Blank or whitespace text reloads the first
        /// page; one character does nothing, so the grid keeps what it showed; two or more
        /// characters filter the selected tab on the chosen column.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                // Opened for the role lookup; FilterData and the load methods open their own
                // connections.
                connection.Open();
                // The role decides both the visible columns and the headers.
                int role = pm.GetRole(Email, connection);

                // Clearing the text brings back the first page, not the page that was shown before
                // filtering.
                if (string.IsNullOrWhiteSpace(textBox1.Text))
                {
                    ResetFilter(tabControl1.SelectedIndex, role); // Сбрасываем фильтры и загружаем все данные   
                }
                else if (textBox1.Text.Length >= 2)
                {
                    // Получение значения по индексу
                    string columnName = GetColumnName(tabControl1.SelectedIndex, comboBox1.SelectedItem.ToString());

                    // FilterData binds all matching rows, and the OutLoad call then applies
                    // headers, widths and highlighting by role.
                    if (tabControl1.SelectedIndex == 0)
                    {
                        // Filtered rows replace the page; the offsets are left as they were, so
                        // the next page button continues from the last unfiltered page.
                        FilterData("current_repairs", columnName, textBox1.Text, dataGridView1, role);
                        OutLoadMoreDataCurrentRepairs(role);
                    }
                    else if (tabControl1.SelectedIndex == 1)
                    {
                        // Same for warranty_repair.
                        FilterData("warranty_repair", columnName, textBox1.Text, dataGridView2, role);
                        OutLoadMoreDataWarrantyRepair(role);
                    }
                    else if (tabControl1.SelectedIndex == 2)
                    {
                        // Same for one_week_check.
                        FilterData("one_week_check", columnName, textBox1.Text, dataGridView3, role);
                        OutLoadMoreDataOneWeekCheck(role);
                    }
                }
            }

        }

        /// <summary>
        /// Saves the grid of the selected tab. SelectedIndex is -1 only when no tab is selected,
        /// which leads to the error message.
        /// </summary>
        private void ToolStripMenuItemSave_Click(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    SaveTableDataGridView(dataGridView1);
                    break;
                case 1:
                    SaveTableDataGridView(dataGridView2);
                    break;
                case 2:
                    SaveTableDataGridView(dataGridView3);
                    break;
                default:
                    MessageBox.Show("Не выбрана вкладка с таблицей!", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        /// <summary>
        /// Prints the grid of the selected tab, or shows an error when no tab is selected.
        /// </summary>
        private void ToolStripMenuItemPrint_Click(object sender, EventArgs e)
        {
            DataGridView dataGridView = null;

            switch (tabControl1.SelectedIndex)
            {
                case 0:                  
                    dataGridView = dataGridView1;
                    break;
                case 1:
                    dataGridView = dataGridView2;
                    break;
                case 2:
                    dataGridView = dataGridView3;
                    break;
                default:
                    MessageBox.Show("Не выбрана вкладка с таблицей!", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Returns before printing, so PrintTableDataGridView never gets a null grid.
                    return;
            }

            // Printing runs only after the dialog is confirmed inside PrintTableDataGridView.
            PrintTableDataGridView(dataGridView);
        }

        /// <summary>
        /// With the role read in the constructor equal to 3, closing this form ends the whole
        /// application; for other roles only this form closes.
        /// </summary>
        private void BDViewsDG_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Проверяем, является ли пользователь аутентифицированным и имеет ли он соответствующую роль
            if (Role == 3)
            {
                // Закрываем главное окно программы
                Application.Exit();
            }
        }

        /// <summary>
        /// Saves the current largest id of each table so the next opening paints only rows added
        /// after this close. It runs before FormClosed. Rows added by others while the form was
        /// open count as seen, even if they were never shown.
        /// </summary>
        private void BDViewsDG_FormClosing(object sender, FormClosingEventArgs e)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                // A fresh connection is used, since the constructor's connection was closed at the
                // end of construction.
                connection.Open();
                // Each call to GetLastId returns 0 for an empty table, and SaveConfig writes all
                // three values in one save.
                ConfigManager.SaveConfig(GetLastId(connection, "current_repairs"), GetLastId(connection, "warranty_repair"), GetLastId(connection, "one_week_check"));
            }
        }

        /// <summary>
        /// Wired up in the designer but has no body; all setup happens in the constructor.
        /// </summary>
        private void BDViewsDG_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs on each tick of the designer's timer1, whose Interval is 100000 ms, and repeats the
        /// text box logic. With blank text it reloads the first page, so a user on a later page is
        /// sent back to the first one on each tick.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["PDATA"].ConnectionString;
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                // Opened for the role lookup only.
                connection.Open();
                // The role is read again on each tick.
                int role = pm.GetRole(Email, connection);

                // Blank text reloads the first page of the selected tab.
                if (string.IsNullOrWhiteSpace(textBox1.Text))
                {
                    ResetFilter(tabControl1.SelectedIndex, role); // Сбрасываем фильтры и загружаем все данные   
                }
                else if (textBox1.Text.Length >= 2)
                {
                    // Получение значения по индексу
                    string columnName = GetColumnName(tabControl1.SelectedIndex, comboBox1.SelectedItem.ToString());

                    // With a filter of two or more characters, the filter is rerun so new matching
                    // rows appear.
                    if (tabControl1.SelectedIndex == 0)
                    {
                        // Filters current_repairs and then restyles.
                        FilterData("current_repairs", columnName, textBox1.Text, dataGridView1, role);
                        OutLoadMoreDataCurrentRepairs(role);
                    }
                    else if (tabControl1.SelectedIndex == 1)
                    {
                        // Filters warranty_repair and then restyles.
                        FilterData("warranty_repair", columnName, textBox1.Text, dataGridView2, role);
                        OutLoadMoreDataWarrantyRepair(role);
                    }
                    else if (tabControl1.SelectedIndex == 2)
                    {
                        // Filters one_week_check and then restyles.
                        FilterData("one_week_check", columnName, textBox1.Text, dataGridView3, role);
                        OutLoadMoreDataOneWeekCheck(role);
                    }
                }
            }
        }
    }
}
