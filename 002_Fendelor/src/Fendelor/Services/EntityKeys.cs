namespace Fendelor.Services
{
    /// <summary>
    /// Keys the follow-up lists are read by.
    /// </summary>
    public static class EntityKeys
    {
        public const string TransactionStatus = "TXNSTATUS";
    }
}
