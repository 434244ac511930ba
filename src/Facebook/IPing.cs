namespace Facebook
{
    public interface IPing
    {
        /// <summary>
        /// Pings the address and waits up to timeOut seconds; true when the address answered.
        /// </summary>
        bool PingSync(string address, float timeOut);
    }
}
