using System;

namespace sbm.App_Code
{
    /// <summary>
    /// A database error, carrying the driver's message to the page.
    /// </summary>
    public class DALException : Exception
    {
        public DALException(string message) : base(message)
        {
        }
    }
}
