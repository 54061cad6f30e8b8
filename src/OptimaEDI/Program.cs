/*
 * Loads key=value settings from optimaEdi.txt beside the assembly once into a two-column table,
 * and initLib creates the shared Erp from the Polaczenie setting. UstawieniaForm edits and writes
 * back those settings; SymbolMapForm edits a database table in a grid.
 */
namespace optimaEdi
{
    using System.Data;
    using System.IO;
    using System.Linq;
    using DokumentLibrary;
    using Npgsql;

    public static class Program
    {
        public static Erp ERP;
        public static DataTable Ustawienia;
        public static string Plik = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "optimaEdi.txt");

        public static void checkConfig()
        {
            if (Ustawienia != null)
                return;
            Ustawienia = new DataTable();
            Ustawienia.Columns.Add("Klucz");
            Ustawienia.Columns.Add("Wartosc");
            foreach (string linia in File.ReadAllLines(Plik))
                Ustawienia.Rows.Add(linia.Split(new[] { '=' }, 2));
        }

        /// <summary>
        /// A missing key throws, since [0] indexes an empty result.
        /// </summary>
        public static string Ustawienie(string klucz) => Ustawienia.Select("Klucz='" + klucz + "'")[0][1].ToString();
    }

    public static class OptimaErp
    {
        public static void initLib(CDNBase.ILogin login)
        {
            Program.checkConfig();
            // Created once; both static fields hold the same instance.
            if (Program.ERP == null)
                Program.ERP = Erp.ERP = new Erp(Program.Ustawienie("Polaczenie"));
        }
    }

    public class UstawieniaForm : Okno
    {
        public UstawieniaForm() : base("Zapisz", Program.Ustawienia)
        {
        }

        protected override void Zatwierdz() => File.WriteAllLines(Program.Plik, Program.Ustawienia.Rows.Cast<DataRow>().Select(r => r[0] + "=" + r[1]));
    }

    public class SymbolMapForm : Okno
    {
        NpgsqlDataAdapter adapter;

        public SymbolMapForm(string tabela = "symbole") : base("Zapisz", new DataTable(tabela))
        {
            Text = tabela;
            adapter = new NpgsqlDataAdapter("select * from " + tabela, Erp.ERP.Polaczenie);
            // The builder supplies insert, update and delete commands to the adapter, which needs
            // a primary key in the table.
            new NpgsqlCommandBuilder(adapter);
            adapter.Fill((DataTable)Siatka.DataSource);
        }

        protected override void Zatwierdz() => adapter.Update((DataTable)Siatka.DataSource);
    }

    public class dsKsiegowosc
    {
        public enum RodzajImportu { Dekrety, RejestrVat }
    }
}
