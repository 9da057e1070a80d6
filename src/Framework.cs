namespace Framework
{
    using System.Collections.Generic;
    using System.Data;

    public enum TagDBMoveMethod
    {
        MoveBegin
    }

    public class ExchTable
    {
        public DataTable DataTable { get; set; }
    }

    /// <summary>
    /// Keyed values sent to or got from the server; a key not set reads as null.
    /// </summary>
    public class ExchParam : Dictionary<string, object>
    {
        public new object this[string key]
        {
            get { return TryGetValue(key, out object value) ? value : null; }
            set { base[key] = value; }
        }

        public void AddValueList(string valueList)
        {
            this["ValueList"] = valueList;
        }

        public void AddLoadMethod(TagDBMoveMethod loadMethod)
        {
            this["LoadMethod"] = loadMethod;
        }

        public void AddSqlWhere(string sqlWhere)
        {
            this["SqlWhere"] = sqlWhere;
        }
    }
}
