/*
 * Walks the client through saving, filtering, importing, browsing and deleting header records,
 * then saving, loading and deleting detail lines, printing each result. Later calls rest on what
 * earlier ones left behind: the browse comes after the saves and the import, and the guids passed
 * to the deletes are read from rows just loaded.
 */
namespace Obdalin.Forms
{
    using Framework;
    using Obdalin.Applib.APSMT01;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    internal class Program
    {
        /// <summary>
        /// Prints the call name and its result on one line. An ExchTable is flattened to its rows,
        /// with fields joined by ", " and rows by "; ", so rows (a, b) and (c, d) print as "a, b;
        /// c, d". A null result prints nothing after the colon.
        /// </summary>
        private static void Print(string call, object result)
        {
            ExchTable table = result as ExchTable;
            Console.WriteLine(call + ": " + (table == null ? result : string.Join("; ", table.DataTable.Select().Select(row => string.Join(", ", row.ItemArray)))));
        }

        private static void Main()
        {
            SMT01Client client = SMT01Client.Instance;
            ExchTable heads = client.GetDataH("*", TagDBMoveMethod.MoveBegin, "");
            // Values fill the columns by position, so they must follow the column order of the
            // table GetDataH returned: empty first and second fields, then the key.
            heads.DataTable.Rows.Add("", "", "PR-1");
            heads.DataTable.Rows.Add("", "", "PR-2");
            Print("SaveDataH", client.SaveDataH(heads, out string smt_list) + ", smt_list " + smt_list);
            Print("GetDataH", client.GetDataH("smt_list,sc_prno", TagDBMoveMethod.MoveBegin, "sc_prno = 'PR-2'"));
            List<SMT01HModel> items = new List<SMT01HModel> { new SMT01HModel { smt_list = "IMP-1" }, new SMT01HModel { smt_list = "IMP-2" } };
            Print("Import", client.Import(items));
            Print("Imported IMP-1, IMP-9", client.Imported("IMP-1") + ", " + client.Imported("IMP-9"));
            ExchTable browse = client.GetBrowH();
            Print("GetBrowH", browse);
            // Rows[0] needs the browse to hold at least one row.
            Print("DeleteH", client.DeleteH(browse.DataTable.Rows[0]["guid"].ToString()));
            Print("DeleteH of a guid not held", client.DeleteH("no-such-guid"));
            ExchTable lines = client.GetDataD1("PR-1");
            lines.DataTable.Rows.Add("", "PR-1");
            lines.DataTable.Rows.Add("", "PR-2");
            Print("SaveDataD1", client.SaveDataD1(lines));
            lines = client.GetDataD1("PR-2", TagDBMoveMethod.MoveBegin);
            Print("GetDataD1 PR-2", lines);
            Print("DeleteD1", client.DeleteD1(lines.DataTable.Rows[0]["guid"].ToString()));
            Print("GetDataD1 PR-1", client.GetDataD1("PR-1"));
        }
    }
}
