/*
 * Reads and writes rows of the menucomment table over a MySqlConnection that the caller passes in
 * unopened. The read method and both write methods open that connection themselves and close it in
 * a finally block, so it must be closed when each call starts and can be passed to the next call.
 * Both writes go through saveMenuComment with the same column list and parameter set and differ
 * only in their SQL text.
 */
using System.Collections.Generic;
using ClsModel;
using MySql.Data.MySqlClient;
using POSMySQL.POSControl;

namespace ClsService
{
    public class MenuCommentService
    {
        /// <summary>
        /// Returns the comment with this id as a list of one, or an empty list when there is none.
        /// </summary>
        public List<ClsMenuCommentModel> getMenuComment(CDBUtil db, MySqlConnection conn, int id)
        {
            // Rows are added in the order the reader returns them; the list stays empty when no
            // row has this id.
            List<ClsMenuCommentModel> _vw = new List<ClsMenuCommentModel>();
            MySqlCommand _cmd = new MySqlCommand("SELECT * FROM menucomment WHERE MenuCommentID = @MenuCommentID", conn);
            _cmd.Parameters.AddWithValue("@MenuCommentID", id);

            // Open throws if conn is already open; the finally below closes it even when reading
            // or a column conversion throws.
            conn.Open();
            try
            {
                using (MySqlDataReader _rd = _cmd.ExecuteReader())
                {
                    while (_rd.Read())
                    {
                        ClsMenuCommentModel _mc = new ClsMenuCommentModel();
                        _mc.MenuCommentID = _rd.GetInt32("MenuCommentID");
                        _mc.ProductLevelID = _rd.GetInt32("ProductLevelID");
                        // The typed getters throw on a NULL column value, so every one of these
                        // columns must hold a value in the row.
                        _mc.MenuCommentName_0 = _rd.GetString("MenuCommentName_0");
                        _mc.MenuCommentName_1 = _rd.GetString("MenuCommentName_1");
                        _mc.MenuCommentName_2 = _rd.GetString("MenuCommentName_2");
                        _mc.MenuCommentName_3 = _rd.GetString("MenuCommentName_3");
                        _mc.MenuCommentOrdering = _rd.GetInt32("MenuCommentOrdering");
                        _mc.UpdateDate = _rd.GetDateTime("UpdateDate");
                        _vw.Add(_mc);
                    }
                }
            }
            finally
            {
                conn.Close();
            }
            return _vw;
        }

        // The columns that both updateMenuComment and addMenuComment write.
        private const string _fields = "ProductLevelID = @ProductLevelID, MenuCommentName_0 = @Name0, MenuCommentName_1 = @Name1, "
            + "MenuCommentName_2 = @Name2, MenuCommentName_3 = @Name3, MenuCommentOrdering = @Ordering, UpdateDate = @UpdateDate";

        /// <summary>
        /// Writes each comment's product level, names, display order and update date to the row of its id.
        /// </summary>
        public void updateMenuComment(CDBUtil db, MySqlConnection conn, List<ClsMenuCommentModel> list)
        {
            // An id with no row makes this statement change nothing, and no error is raised.
            this.saveMenuComment(conn, list, "UPDATE menucomment SET " + _fields + " WHERE MenuCommentID = @MenuCommentID");
        }

        /// <summary>
        /// Adds each comment as a new row; the database gives it its id.
        /// </summary>
        public void addMenuComment(CDBUtil db, MySqlConnection conn, List<ClsMenuCommentModel> list)
        {
            // MySQL accepts INSERT with a SET list, so the shared column list serves here too; the
            // model's MenuCommentID plays no part because this text never names @MenuCommentID.
            this.saveMenuComment(conn, list, "INSERT INTO menucomment SET " + _fields);
        }

        /// <summary>
        /// Runs sql once per model on one open connection with no transaction: if a command throws,
        /// the rows already written stay, the rest are skipped, and the connection is still closed.
        /// An empty list just opens and closes.
        /// </summary>
        private void saveMenuComment(MySqlConnection conn, List<ClsMenuCommentModel> list, string sql)
        {
            conn.Open();
            try
            {
                foreach (ClsMenuCommentModel _mc in list)
                {
                    // A new command for each model, so no parameter values carry over from the
                    // previous one.
                    MySqlCommand _cmd = new MySqlCommand(sql, conn);
                    _cmd.Parameters.AddWithValue("@ProductLevelID", _mc.ProductLevelID);
                    _cmd.Parameters.AddWithValue("@Name0", _mc.MenuCommentName_0);
                    _cmd.Parameters.AddWithValue("@Name1", _mc.MenuCommentName_1);
                    _cmd.Parameters.AddWithValue("@Name2", _mc.MenuCommentName_2);
                    _cmd.Parameters.AddWithValue("@Name3", _mc.MenuCommentName_3);
                    _cmd.Parameters.AddWithValue("@Ordering", _mc.MenuCommentOrdering);
                    _cmd.Parameters.AddWithValue("@UpdateDate", _mc.UpdateDate);
                    _cmd.Parameters.AddWithValue("@MenuCommentID", _mc.MenuCommentID);
                    _cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                conn.Close();
            }
        }
    }

    // The page only creates these two.
    public class ProductLevelService
    {
    }

    public class ProductsService
    {
    }
}
