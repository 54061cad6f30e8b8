/*
 * Runs PostgreSQL work through Npgsql and the WinForms screens around it. Erp keeps one lazily
 * opened connection and binds command values by position to @p0, @p1 and so on. Its static ERP
 * instance is what the other helpers call, so it must be set first. uruchomSchemat runs a scheme
 * row's query and can preview, insert, call a procedure and print labels. Okno is a grid with one
 * confirming button, and subclasses act in Zatwierdz.
 */
namespace DokumentLibrary
{
    using System;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using DokumentLibraryCore;
    using Npgsql;
    using optimaEdi;

    public class Erp
    {
        public static Erp ERP;
        public NpgsqlConnection Polaczenie;

        public Erp(string polaczenie) => Polaczenie = new NpgsqlConnection(polaczenie);

        /// <summary>
        /// Opens only when not already open; every command reuses this connection and nothing here
        /// closes it.
        /// </summary>
        public void PolaczSql()
        {
            if (Polaczenie.State != ConnectionState.Open)
                Polaczenie.Open();
        }

        NpgsqlCommand Polecenie(string sql, object[] parametry)
        {
            PolaczSql();
            var polecenie = new NpgsqlCommand(sql, Polaczenie);
            for (int i = 0; i < parametry.Length; i++)
                polecenie.Parameters.AddWithValue("p" + i, parametry[i]);
            return polecenie;
        }

        public void Wykonaj(string sql, params object[] parametry) => Polecenie(sql, parametry).ExecuteNonQuery();

        public DataTable Pobierz(string sql, params object[] parametry)
        {
            var tabela = new DataTable();
            new NpgsqlDataAdapter(Polecenie(sql, parametry)).Fill(tabela);
            return tabela;
        }

        public void Kopiuj(string tabela, string plik, string prefiks)
        {
            PolaczSql();
            // Each file line is sent as one CSV row with ';' as delimiter, prefixed by prefiks to
            // fill leading columns; disposing the writer finishes the COPY.
            using (var zapis = Polaczenie.BeginTextImport("copy " + tabela + " from stdin (format csv, delimiter ';')"))
                foreach (string linia in File.ReadLines(plik))
                    zapis.WriteLine(prefiks + linia);
        }

        public void Wstaw(DataTable dane, string tabela)
        {
            // One parameter per column: columns a,b,c give insert into t(a,b,c)
            // values(@p0,@p1,@p2), executed once per row.
            string sql = "insert into " + tabela + "(" + string.Join(",", dane.Columns.Cast<DataColumn>()) + ") values(@p" + string.Join(",@p", Enumerable.Range(0, dane.Columns.Count)) + ")";
            foreach (DataRow wiersz in dane.Rows)
                Wykonaj(sql, wiersz.ItemArray);
        }

        public void uruchomSchemat(DataRow schemat, dokForm dok, ImportZdalnyForm ekran, bool pokazform, bool pokazEkran, bool import, bool procedura, string parms)
        {
            // DBNull converts to an empty string, so an empty field means that scheme step is
            // absent.
            string S(string pole) => schemat[pole].ToString();
            // An empty connection string runs the query on this connection, otherwise on a new
            // one; parms is bound whole as @p0.
            DataTable dane = (S("polaczenie") == "" ? this : new Erp(S("polaczenie"))).Pobierz(S("zapytanie"), parms);
            dok.Dane.Tables.Add(dane);
            // Cancelling the preview stops before any insert, procedure call or printing.
            if (pokazform && dok.ShowDialog() != DialogResult.OK)
                return;
            import &= S("tabela") != "";
            if (import)
                Wstaw(dane, S("tabela"));
            if (procedura && S("procedura") != "")
                Wykonaj("call " + S("procedura") + "()");
            if (S("szablon") != "")
                ZebraProcesor.Drukuj(dane, S("szablon"));
            if (pokazEkran)
                MessageBox.Show(ekran, "Odczytano: " + dane.Rows.Count + ", zaimportowano: " + (import ? dane.Rows.Count : 0), S("nazwa"));
        }
    }

    public static class UruchomSchemat
    {
        public static void UruchomSchematZFormularza() => new ImportZdalnyForm().ShowDialog();

        public static void FunkcjaUruchomSchemat(int id, bool pokazform, bool pokazEkran, bool import, bool procedura, dsDokumentOpt ds, string parms) => Erp.ERP.uruchomSchemat(dsSchematyImportu.getSchemat(id), new dokForm(ds), new ImportZdalnyForm(), pokazform, pokazEkran, import, procedura, parms);
    }

    public static class ZebraProcesor
    {
        public static int ileKopi = 1;
        public static string user;

        public static void Drukuj(DataTable dane, string szablon)
        {
            foreach (DataRow wiersz in dane.Rows)
            {
                // Each row restarts from the template, with {user} and then each {column name}
                // replaced: "{kod} x{ilosc}" with kod A1 and ilosc 2 gives "A1 x2".
                string etykieta = szablon.Replace("{user}", user);
                foreach (DataColumn kolumna in dane.Columns)
                    etykieta = etykieta.Replace("{" + kolumna + "}", wiersz[kolumna].ToString());
                for (int i = 0; i < ileKopi; i++)
                    File.AppendAllText(Program.Ustawienie("Drukarka"), etykieta + Environment.NewLine);
            }
        }
    }

    public class Okno : Form
    {
        protected DataGridView Siatka = new DataGridView { Dock = DockStyle.Fill };

        public Okno(string przycisk, object dane)
        {
            var zatwierdz = new Button { Text = przycisk, Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            zatwierdz.Click += (s, e) =>
            {
                // Commits a pending cell edit to the bound source before Zatwierdz reads it; the
                // button's DialogResult then closes the form with OK.
                BindingContext[Siatka.DataSource].EndCurrentEdit();
                Zatwierdz();
            };
            Siatka.DataSource = dane;
            Controls.Add(Siatka);
            Controls.Add(zatwierdz);
            AcceptButton = zatwierdz;
            ActiveControl = zatwierdz;
        }

        protected virtual void Zatwierdz()
        {
        }
    }

    public class dokForm : Okno
    {
        public dsDokumentOpt Dane;

        public dokForm(dsDokumentOpt ds = null) : base("OK", null) => Dane = ds ?? new dsDokumentOpt();

        protected override void OnLoad(EventArgs e)
        {
            // Binds at load, after uruchomSchemat has added its table; a passed DataSet that
            // already has tables shows its first one instead.
            Siatka.DataSource = Dane.Tables[0];
            base.OnLoad(e);
        }
    }

    public class ImportZdalnyForm : Okno
    {
        public ImportZdalnyForm() : base("Uruchom", Erp.ERP.Pobierz("select id, nazwa from schematy"))
        {
        }

        /// <summary>
        /// The first cell holds the scheme id; the scheme runs with every option on and no
        /// parameter.
        /// </summary>
        protected override void Zatwierdz() => UruchomSchemat.FunkcjaUruchomSchemat((int)Siatka.CurrentRow.Cells[0].Value, true, true, true, true, new dsDokumentOpt(), "");
    }
}
