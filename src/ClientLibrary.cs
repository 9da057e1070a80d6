namespace Obdalin.ClientLibrary
{
    using Framework;
    using System;

    /// <summary>
    /// The request being built and the server's last reply.
    /// </summary>
    public static class ClientParam
    {
        public static ExchParam SendParam { get; set; } = new ExchParam();

        public static ExchParam GetParam { get; set; }

        /// <summary>
        /// True unless the reply carries an error text.
        /// </summary>
        public static bool IsSuccess
        {
            get { return GetParam["ErrorText"] == null; }
        }

        public static void InitilizeParam()
        {
            SendParam = new ExchParam();
        }
    }

    public static class Clientlib
    {
        /// <summary>
        /// Shows the reply's error text; with no window, on standard error.
        /// </summary>
        public static void ErrorShow(ExchParam reply)
        {
            Console.Error.WriteLine(reply["ErrorText"]);
        }
    }
}
