/*
 * Holds one row of the menucomment table as plain settable properties: its product level, four
 * name texts, display order and update date, which the service reads into and writes back from.
 */
using System;

namespace ClsModel
{
    public class ClsMenuCommentModel
    {
        public int MenuCommentID { get; set; }
        public int ProductLevelID { get; set; }
        public string MenuCommentName_0 { get; set; }
        public string MenuCommentName_1 { get; set; }
        public string MenuCommentName_2 { get; set; }
        public string MenuCommentName_3 { get; set; }
        public int MenuCommentOrdering { get; set; }
        public DateTime UpdateDate { get; set; }
    }

    // The page only creates these two.
    public class ClsProductLevelModel
    {
    }

    public class ClsProductsModel
    {
    }
}
