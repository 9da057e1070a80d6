// Stand-in for the SMT01 application server, which cannot be had here: it does the server's
// work on a header and a detail table that it keeps in memory only while the process runs.
namespace Obdalin.Applib.APSMT01
{
    using Framework;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public class AppProxy
    {
        private readonly DataTable head = new DataTable("messmt01h") { Columns = { "guid", "smt_list", "sc_prno" } };
        private readonly DataTable detail = new DataTable("messmt01d1") { Columns = { "guid", "sc_prno" } };
        private int lastList;

        private static DataRow Find(DataTable table, object guid)
        {
            return table.AsEnumerable().FirstOrDefault(row => row["guid"].Equals(guid));
        }

        private static ExchParam Run(Func<ExchParam> call)
        {
            try
            {
                return call();
            }
            catch (Exception e)
            {
                ExchParam reply = new ExchParam();
                reply["ErrorText"] = e.Message;
                return reply;
            }
        }

        private static ExchParam Reply(string key, DataTable table)
        {
            ExchParam reply = new ExchParam();
            reply[key] = new ExchTable { DataTable = table };
            return reply;
        }

        public ExchParam GetDataH(ExchParam param)
        {
            return Run(() =>
            {
                DataView view = new DataView(head, (string)param["SqlWhere"], "", DataViewRowState.CurrentRows);
                string list = (string)param["ValueList"];
                return Reply("messmt01h", string.IsNullOrEmpty(list) || list == "*"
                    ? view.ToTable()
                    : view.ToTable(false, list.Split(',').Select(column => column.Trim()).ToArray()));
            });
        }

        public ExchParam GetBrow(ExchParam param)
        {
            return Reply("DataBrow", head.Copy());
        }

        public ExchParam SaveDataH(ExchParam param)
        {
            return Run(() => Save(param, head));
        }

        public ExchParam DeleteH(ExchParam param)
        {
            return Run(() => Delete(param, head));
        }

        public bool Import(ExchParam param, IList<SMT01HModel> items)
        {
            foreach (SMT01HModel item in items)
            {
                head.Rows.Add(Guid.NewGuid().ToString(), item.smt_list, item.sc_prno);
            }
            return true;
        }

        public bool Imported(ExchParam param, string smt_list)
        {
            return head.AsEnumerable().Any(row => row["smt_list"].Equals(smt_list));
        }

        public ExchParam GetDataD1(ExchParam param)
        {
            DataTable rows = detail.Clone();
            foreach (DataRow row in detail.Select().Where(row => row["sc_prno"].Equals(param["MainKey"])))
            {
                rows.ImportRow(row);
            }
            return Reply("messmt01d1", rows);
        }

        public ExchParam SaveDataD1(ExchParam param)
        {
            return Run(() => Save(param, detail));
        }

        public ExchParam DeleteD1(ExchParam param)
        {
            return Run(() => Delete(param, detail));
        }

        private ExchParam Save(ExchParam param, DataTable target)
        {
            DataTable rows = ((ExchTable)param[target.TableName]).DataTable.Copy();
            foreach (DataRow row in rows.Rows)
            {
                if (row["guid"].ToString() == "")
                {
                    row["guid"] = Guid.NewGuid().ToString();
                }
                while (target == head && row["smt_list"].ToString() == "")
                {
                    string list = (++lastList).ToString();
                    row["smt_list"] = Imported(param, list) ? "" : list;
                }
                DataRow saved = Find(target, row["guid"]) ?? target.Rows.Add();
                foreach (DataColumn column in rows.Columns)
                {
                    saved[column.ColumnName] = row[column];
                }
            }
            return Reply(target.TableName, rows);
        }

        private static ExchParam Delete(ExchParam param, DataTable target)
        {
            target.Rows.Remove(Find(target, param["guid"]) ?? throw new ArgumentException("No record " + param["guid"]));
            return new ExchParam();
        }
    }
}
