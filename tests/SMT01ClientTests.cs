/*
 * Checks the SMT01 client end to end. Header rows are saved, filtered, browsed and deleted; detail
 * lines are saved, loaded by key and deleted; and an import shows through Imported. Assertions
 * filter on the test's own sc_prno or list value rather than counting all rows.
 */
namespace Obdalin.Forms
{
    using Framework;
    using Obdalin.Applib.APSMT01;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using Xunit;

    // One class, so that no two calls overlap on the static ClientParam; each test has keys of its own.
    public class SMT01ClientTests
    {
        private readonly SMT01Client client = SMT01Client.Instance;

        /// <summary>
        /// Loads every column of the header rows with the given key, so Heads("H1") filters on
        /// sc_prno = 'H1'. The table it returns, even when empty, also serves as a template with
        /// the right columns for adding new rows.
        /// </summary>
        private ExchTable Heads(string sc_prno)
        {
            return client.GetDataH("*", TagDBMoveMethod.MoveBegin, "sc_prno = '" + sc_prno + "'");
        }

        [Fact]
        public void SavedHeaderIsLoadedBrowsedAndDeletedOnce()
        {
            ExchTable table = Heads("H1");
            table.DataTable.Rows.Add("", "", "H1");
            // The save must report success and give back, through the out value, the list assigned
            // to the new row; the next two lines check that exactly this value is stored.
            Assert.True(client.SaveDataH(table, out string smt_list));
            DataTable loaded = client.GetDataH("smt_list", TagDBMoveMethod.MoveBegin, "sc_prno = 'H1'").DataTable;
            Assert.Equal(smt_list, Assert.Single(loaded.Select()).ItemArray.Single());
            // Single also proves that no other browsed row shares the list.
            DataRow row = client.GetBrowH().DataTable.Select().Single(browsed => browsed["smt_list"].Equals(smt_list));
            Assert.True(client.DeleteH(row["guid"].ToString()));
            Assert.Empty(Heads("H1").DataTable.Rows);
            // Deleting the same guid a second time must report failure rather than throw.
            Assert.False(client.DeleteH(row["guid"].ToString()));
        }

        [Fact]
        public void FilterOnAnUnknownColumnGivesNullAndShowsTheError()
        {
            StringWriter error = new StringWriter();
            Console.SetError(error);
            // A filter that names an unknown column must give null, and the error text, which
            // names the column, must reach the standard error captured above.
            Assert.Null(client.GetDataH("*", TagDBMoveMethod.MoveBegin, "nosuch = 1"));
            Assert.Contains("nosuch", error.ToString());
        }

        [Fact]
        public void NewRowsGetDifferentListsAndSavingAHeldRowChangesIt()
        {
            ExchTable table = Heads("H2");
            table.DataTable.Rows.Add("", "", "H2");
            table.DataTable.Rows.Add("", "", "H2");
            client.SaveDataH(table, out _);
            table = Heads("H2");
            Assert.NotEqual(table.DataTable.Rows[0]["smt_list"], table.DataTable.Rows[1]["smt_list"]);
            // After the reload the row carries its saved guid, so saving it again must update that
            // record, moving it from H2 to H3, rather than add a copy.
            table.DataTable.Rows[0]["sc_prno"] = "H3";
            client.SaveDataH(table, out _);
            Assert.Single(Heads("H2").DataTable.Rows);
            Assert.Single(Heads("H3").DataTable.Rows);
        }

        [Fact]
        public void ImportedTellsWhetherAListWasImported()
        {
            // Runs before the import, so it proves I1 was not already present.
            Assert.False(client.Imported("I1"));
            Assert.True(client.Import(new List<SMT01HModel> { new SMT01HModel { smt_list = "I1", sc_prno = "I1" } }));
            Assert.True(client.Imported("I1"));
        }

        [Fact]
        public void DetailLinesAreSavedLoadedByKeyAndDeleted()
        {
            ExchTable table = client.GetDataD1("D1");
            table.DataTable.Rows.Add("", "D1");
            table.DataTable.Rows.Add("", "D2");
            Assert.True(client.SaveDataD1(table));
            // Lines for D1 and D2 were saved together, so a single result shows that the load
            // keeps only rows with the requested key.
            DataRow line = Assert.Single(client.GetDataD1("D1", TagDBMoveMethod.MoveBegin).DataTable.Select());
            Assert.True(client.DeleteD1(line["guid"].ToString()));
            Assert.Empty(client.GetDataD1("D1").DataTable.Rows);
            Assert.Single(client.GetDataD1("D2").DataTable.Rows);
            Assert.False(client.DeleteD1(line["guid"].ToString()));
        }
    }
}
