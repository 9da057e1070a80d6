/*
 * Wraps each SMT01 head- and detail-table operation in a round trip through one AppProxy, with
 * requests and replies passed through the static ClientParam. Most methods reset ClientParam, fill
 * its SendParam with keyed values, pass it to the matching proxy call and store the reply in
 * ClientParam.GetParam. When IsSuccess is false, the reply goes to Clientlib.ErrorShow and the
 * method returns null or false instead of throwing. Because SendParam and GetParam are shared
 * static state, each call overwrites the previous reply, so callers must read a result before
 * making the next call.
 */
namespace Obdalin.Forms
{
    using Framework;
    using Obdalin.ClientLibrary;
    using Obdalin.Applib.APSMT01;
    using System.Collections.Generic;
    using System.Data;
    internal class SMT01Client
    {
        /// <summary>
        /// Single shared instance; the private constructor stops other code from creating more, so
        /// every caller uses the same proxy.
        /// </summary>
        public static readonly SMT01Client Instance = new SMT01Client();

        /// <summary>
        /// Created once in the constructor and reused by every call.
        /// </summary>
        private AppProxy smt01Proxy;

        private SMT01Client()
        {
            this.smt01Proxy = new AppProxy();
        }

        /// <summary>
        /// 与后台通信，获取头表记录列表
        /// </summary>
        public ExchTable GetDataH(string valueList, TagDBMoveMethod LoadMethod, string SqlWhere)
        {
            ExchTable dataExch = null;
            // Resetting ClientParam first keeps values from an earlier request out of this one's
            // SendParam.
            ClientParam.InitilizeParam();
            ClientParam.SendParam.AddValueList(valueList);
            ClientParam.SendParam.AddLoadMethod(LoadMethod);
            ClientParam.SendParam.AddSqlWhere(SqlWhere);
            // The reply replaces GetParam, and IsSuccess is then read from it.
            ClientParam.GetParam = smt01Proxy.GetDataH(ClientParam.SendParam);
            if (ClientParam.IsSuccess)
            {
                // Head rows come back under the "messmt01h" key, the same key SaveDataH uses to
                // send rows.
                dataExch = (ExchTable)ClientParam.GetParam["messmt01h"];
            }
            else
            {
                Clientlib.ErrorShow( ClientParam.GetParam  );
            }
            return dataExch;
        }

        /// <summary>
        /// 获取浏览记录列表
        /// </summary>
        public ExchTable GetBrowH()
        {
            ClientParam.InitilizeParam();
            // SendParam is sent just after being reset, so the browse list takes no filter from
            // the caller.
            ClientParam.GetParam = smt01Proxy.GetBrow(ClientParam.SendParam);
            ExchTable dataBrow = null;
            if (ClientParam.IsSuccess)
            {
                dataBrow = (ExchTable)ClientParam.GetParam["DataBrow"];
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
            }

            return dataBrow;
        }

        /// <summary>
        /// 删除一条记录
        /// </summary>
        public bool DeleteH(string guid)
        {
            bool result = false;
            ClientParam.InitilizeParam();
            // Deletion is keyed only by the row's guid.
            ClientParam.SendParam["guid"] = guid;
            ClientParam.GetParam = smt01Proxy.DeleteH(ClientParam.SendParam);
            if (ClientParam.IsSuccess)
            {
                result = true;
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
            }
            return result;
        }

        /// <summary>
        /// 保存头表数据，更新或增加记录
        /// </summary>
        public bool SaveDataH(ExchTable dt, out string smt_list )
        {
            bool result = false ;
            ClientParam.InitilizeParam();
            ClientParam.SendParam["messmt01h"] = dt;
            ClientParam.GetParam = smt01Proxy.SaveDataH(ClientParam.SendParam);
            if (ClientParam.IsSuccess)
            {
                result = true;
                ExchTable dataExch= (ExchTable)ClientParam.GetParam["messmt01h"];
                // Reads the smt_list value from the first returned row, so a successful reply must
                // hold at least one row or this indexing throws.
                smt_list = dataExch.DataTable.Rows[0]["smt_list"].ToString();

            }
            else
            {
                // The out parameter must be assigned on every path, so a failed save yields an
                // empty string.
                smt_list = "";
                Clientlib.ErrorShow(ClientParam.GetParam);
            }
            return result;
        }

        public bool Import(IList<SMT01HModel> items)
        {
            // This method does not call InitilizeParam, so the proxy receives SendParam as the
            // previous call left it. The proxy's result is returned directly, without ErrorShow.
            return smt01Proxy.Import(ClientParam.SendParam, items);
        }

        public bool Imported(string smt_list)
        {
            // As in Import, SendParam is passed as it stands and a failure is not shown.
            return smt01Proxy.Imported(ClientParam.SendParam, smt_list);
        }

        /// <summary>
        /// 与后台通信，获取明细表数据
        /// </summary>
        public ExchTable GetDataD1(string sc_prno)
        {
            // Defaults the move method to MoveBegin.
            return this.GetDataD1(sc_prno, TagDBMoveMethod.MoveBegin);
        }

        /// <summary>
        /// 与后台通信，获取明细表数据
        /// </summary>
        public ExchTable GetDataD1(string sc_prno, TagDBMoveMethod LoadMethod)
        {
            ExchTable dataExch = null;
            ClientParam.InitilizeParam();
            // Detail rows are selected by the given key sent as "MainKey", and LoadMethod is set
            // by key rather than through AddLoadMethod.
            ClientParam.SendParam["MainKey"] = sc_prno;
            ClientParam.SendParam["LoadMethod"] = LoadMethod;
            ClientParam.GetParam = smt01Proxy.GetDataD1(ClientParam.SendParam);
            if (ClientParam.IsSuccess)
            {
                dataExch = (ExchTable)ClientParam.GetParam["messmt01d1"];
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
            }
            return dataExch;
        }

        /// <summary>
        /// 删除一条记录
        /// </summary>
        public bool DeleteD1(string guid)
        {
            bool result = false;
            ClientParam.InitilizeParam();
            ClientParam.SendParam["guid"] = guid;
            ClientParam.GetParam = smt01Proxy.DeleteD1(ClientParam.SendParam);
            if (ClientParam.IsSuccess)
            {
                result = true;
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
            }
            return result;
        }

        /// <summary>
        /// 保存明细表数据，更新或增加记录
        /// </summary>
        public bool SaveDataD1(ExchTable dt)
        {
            bool result = false;
            ClientParam.InitilizeParam();
            // Detail rows are sent under "messmt01d1", the key GetDataD1 reads them from.
            ClientParam.SendParam["messmt01d1"] = dt;
            ClientParam.GetParam = smt01Proxy.SaveDataD1(ClientParam.SendParam);
            if (ClientParam.IsSuccess)
            {
                result = true;
            }
            else
            {
                Clientlib.ErrorShow(ClientParam.GetParam);
            }
            return result;
        }
    }
}
