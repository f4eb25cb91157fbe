using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProductDB.Tests
{
    /// <summary>
    /// Each test gets a new database made from the shipped schema in a temporary folder, with three
    /// users, and an empty temporary folder in place of the user's local application data, where
    /// config.xml goes.
    /// </summary>
    public abstract class FormTest : IDisposable
    {
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "ProductDB.Tests." + Guid.NewGuid().ToString("N"));
        protected static readonly string ConfigFile = Path.Combine(Root, "ProductDB", "config.xml");
        protected readonly string Folder = Path.Combine(Root, Guid.NewGuid().ToString("N"));
        private readonly List<Form> forms = new List<Form>();

        static FormTest()
        {
            // Mono takes LocalApplicationData from XDG_DATA_HOME.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
        }

        protected FormTest()
        {
            Directory.CreateDirectory(Folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", Folder);
            if (File.Exists(ConfigFile)) File.Delete(ConfigFile);
            Sql(File.ReadAllText("schema.sql"));
            Sql("INSERT INTO users(email, name, role) VALUES ('admin@example.com', 'Админ', 1), ('ivanov@example.com', 'Иван Иванов', 2), ('viewer@example.com', 'Гость', 3)");
        }

        public void Dispose()
        {
            // Dispose rather than Close: closing a role 3 form calls Application.Exit.
            forms.ForEach(f => f.Dispose());
            Directory.Delete(Folder, true);
        }

        protected object Sql(string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(Folder, "ProductDB.db")))
            {
                connection.Open();
                return new SQLiteCommand(sql, connection).ExecuteScalar();
            }
        }

        /// <summary>Rows with ids 1..count, product codes P1.., dates from 2024-01-02 on.</summary>
        protected void Seed(string table, int count)
        {
            Sql("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < " + count + ") " +
                "INSERT INTO " + table + "(id, product_code, number_of_product, date, note, role) " +
                "SELECT i, 'P' || i, i, datetime('2024-01-01', '+' || i || ' days'), 'note ' || i, 2 FROM n");
        }

        /// <summary>Opens the form as Program does and lets its one-shot formatting timer run.</summary>
        protected BDViewsDG Open(string email)
        {
            var form = new BDViewsDG(email);
            forms.Add(form);
            form.Show();
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return form;
        }

        protected static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        protected static DataGridView Grid(Form form, int tab)
        {
            return Find<DataGridView>(form, "dataGridView" + (tab + 1));
        }

        protected static void Click(Form form, string text)
        {
            Find<TableLayoutPanel>(form, "tableLayoutPanel2").Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();
        }

        protected static int[] Ids(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToInt32(r.Cells["id"].Value)).ToArray();
        }

        protected static int[] Range(int from, int to)
        {
            return Enumerable.Range(to, from - to + 1).Reverse().ToArray();
        }

        /// <summary>
        /// Runs action while a timer answers every modal dialog it opens, by default by closing it.
        /// Returns the texts of the message boxes shown.
        /// </summary>
        protected static List<string> Answering(Action action, Action<Form> answer = null)
        {
            var shown = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    var text = dialog.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    if (text != null)
                    {
                        shown.Add((string)text.GetValue(dialog));
                        dialog.Close();
                    }
                    else
                    {
                        (answer ?? (d => d.Close()))(dialog);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return shown;
        }
    }
}
