using MySql.Data.MySqlClient;

namespace POSMySQL.POSControl
{
    public class CDBUtil
    {
        // The login that db/schema.sql creates.
        private const string _login = "user id=posuser;password=posuser;";

        /// <summary>
        /// Returns the connection unopened. Each service method opens it and closes it when done.
        /// </summary>
        public MySqlConnection EstablishConnection(string server, string database)
        {
            return new MySqlConnection("server=" + server + ";database=" + database + ";" + _login);
        }
    }
}
