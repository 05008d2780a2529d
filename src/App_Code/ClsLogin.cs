using System;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace sbm.App_Code
{
    /// <summary>
    /// Checks a user name and password against USER_MST.
    /// </summary>
    public class ClsLogin : IDisposable
    {
        private readonly MySqlConnection Connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["sbm"].ConnectionString);

        /// <summary>
        /// Returns the USER_MST rows whose USER_NAME and USER_PASS match; a database error is
        /// thrown as a DALException with the driver's message.
        /// </summary>
        public DataTable fncChklogin(string UserName, string UserPass)
        {
            try
            {
                MySqlCommand cmd = new MySqlCommand("SELECT USER_CODE, USER_NAME, USERTYPE, UNITMST_CODE, MAPCODE FROM USER_MST WHERE USER_NAME = @USER_NAME AND USER_PASS = @USER_PASS", Connection);
                cmd.Parameters.AddWithValue("@USER_NAME", UserName);
                cmd.Parameters.AddWithValue("@USER_PASS", UserPass);
                DataTable dt = new DataTable();
                new MySqlDataAdapter(cmd).Fill(dt);
                return dt;
            }
            catch (MySqlException ex)
            {
                throw new DALException(ex.Message);
            }
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
