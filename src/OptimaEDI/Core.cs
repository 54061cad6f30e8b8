/*
 * Small shared helpers: append semicolon-joined entries to optimaEdi.log in the working directory,
 * provide an empty DataSet type, and read one import scheme row by id.
 */
namespace DokumentLibraryCore
{
    using System;
    using System.Data;
    using System.IO;
    using DokumentLibrary;

    public static class Log
    {
        public static void LogAdd(string tekst, int typ, string zrodlo, int id) => File.AppendAllText("optimaEdi.log", string.Join(";", DateTime.Now, tekst, typ, zrodlo, id) + Environment.NewLine);
    }

    public class dsDokumentOpt : DataSet
    {
    }

    public static class dsSchematyImportu
    {
        /// <summary>
        /// Rows[0] throws when no scheme has this id.
        /// </summary>
        public static DataRow getSchemat(int id) => Erp.ERP.Pobierz("select * from schematy where id=@p0", id).Rows[0];
    }
}
