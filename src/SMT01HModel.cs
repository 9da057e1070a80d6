namespace Obdalin.Applib.APSMT01
{
    /// <summary>
    /// A header record to import.
    /// </summary>
    public class SMT01HModel
    {
        public string smt_list { get; set; }

        public string sc_prno { get; set; }
    }
}
