/*
 * Adds or edits one menu comment for a product level: a default name, three more names and an
 * ordering number. Page_Load sets the session language to 2 if it is unset, opens a MySQL
 * connection from the DBServer and DBName app settings, then fills the control captions from a
 * language XML file. On first load in edit mode, each create method fetches the comment by id and
 * fills one textbox. The submit handler rebuilds one model from the query string and textboxes,
 * calls update or add on the service, and redirects to the list page for the same product level.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Collections.Generic;
using POSMySQL.POSControl;
using ClsModel;
using ClsService;
using MySql.Data.MySqlClient;
using pRoMiSeLanguage;

public partial class MenuCommentSetting_addMenuComment : System.Web.UI.Page
{
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.TextBox txtNameDefault;
    protected System.Web.UI.WebControls.Label Label3;
    protected System.Web.UI.WebControls.TextBox txtName1;
    protected System.Web.UI.WebControls.Label Label4;
    protected System.Web.UI.WebControls.TextBox txtName2;
    protected System.Web.UI.WebControls.Label Label5;
    protected System.Web.UI.WebControls.TextBox txtName3;
    protected System.Web.UI.WebControls.Label Label6;
    protected System.Web.UI.WebControls.TextBox txtGroupOrder;
    protected System.Web.UI.WebControls.Button btnSubmit;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnCancel;
    protected System.Web.UI.HtmlControls.HtmlGenericControl previousPage;
    protected System.Web.UI.HtmlControls.HtmlForm frmAddMenuComment;

    /// <summary>
    /// db and conn are passed to every service call, so connectDB must run before any of them; conn
    /// is replaced on each request.
    /// </summary>
    private CDBUtil db = new CDBUtil();
    private MySqlConnection conn = new MySqlConnection();
    private MenuCommentService commentService = new MenuCommentService();
    private ProductLevelService productLevelService = new ProductLevelService();
    private ProductsService productService = new ProductsService();
    private ClsMenuCommentModel commentModel = new ClsMenuCommentModel();
    private ClsProductLevelModel productLevelModel = new ClsProductLevelModel();
    private ClsProductsModel productModel = new ClsProductsModel();

    /// <summary>
    /// Filled by callLanguageXml and used as the back-link text, so callLanguageXml must run before
    /// the link is built.
    /// </summary>
    private string txtPrevPage = "";

    protected void connectDB()
    {
        string _server = System.Web.Configuration.WebConfigurationManager.AppSettings["DBServer"].ToString();
        string _database = System.Web.Configuration.WebConfigurationManager.AppSettings["DBName"].ToString();
        conn = db.EstablishConnection(_server, _database);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["LangID"] == null)
        {
            Session["LangID"] = 2;
        }

        // Always true, because the block above has just set LangID when it was missing.
        if (Session["LangID"] != null)
        {
            this.connectDB();
            this.callLanguageXml();

            // Fields are filled only on the first request; on a postback the posted textbox values
            // are kept so that btnSubmit_Click reads what the user typed.
            if (!Page.IsPostBack)
            {
                // Initial parameter value
                string _page = "";
                int _id = 0;
                int _productLevelId = 0;

                if (Request.QueryString.Get("page") != null)
                {
                    _page = Request.QueryString.Get("page");
                }

                if (_page == "edit")
                {
                    // A missing id gives 0 from Convert.ToInt32, and a non-numeric id throws a
                    // FormatException.
                    _id = Convert.ToInt32(Request.QueryString.Get("id"));
                }

                if (Request.QueryString.Get("productLevelId") != null)
                {
                    _productLevelId = Convert.ToInt32(Request.QueryString.Get("productLevelId"));
                }

                this.createCommentDefault(_page, _id);
                this.createComment1(_page, _id);
                this.createComment2(_page, _id);
                this.createComment3(_page, _id);
                this.createCommentOrder(_page, _id);
                // With no productLevelId in the query, the link points to productLevelId=0.
                previousPage.InnerHtml = "<a href='listMenuComment.aspx?productLevelId=" + _productLevelId + "'><< " + this.txtPrevPage + "</a>";
            }
        }
    }

    protected void createCommentDefault(string page, int id)
    {
        List<ClsMenuCommentModel> _vw = new List<ClsMenuCommentModel>();

        if (page == "edit")
        {
            // Each create method queries the same row again, so edit mode runs five identical
            // fetches; _vw[0] throws if no comment matches the id.
            _vw = commentService.getMenuComment(db, conn, id);
            txtNameDefault.Text = _vw[0].MenuCommentName_0;
        }
    }

    protected void createComment1(string page, int id)
    {
        List<ClsMenuCommentModel> _vw = new List<ClsMenuCommentModel>();

        if (page == "edit")
        {
            _vw = commentService.getMenuComment(db, conn, id);
            txtName1.Text = _vw[0].MenuCommentName_1;
        }
    }

    protected void createComment2(string page, int id)
    {
        List<ClsMenuCommentModel> _vw = new List<ClsMenuCommentModel>();

        if (page == "edit")
        {
            _vw = commentService.getMenuComment(db, conn, id);
            txtName2.Text = _vw[0].MenuCommentName_2;
        }
    }

    protected void createComment3(string page, int id)
    {
        List<ClsMenuCommentModel> _vw = new List<ClsMenuCommentModel>();

        if (page == "edit")
        {
            _vw = commentService.getMenuComment(db, conn, id);
            txtName3.Text = _vw[0].MenuCommentName_3;
        }
    }

    protected void createCommentOrder(string page, int id)
    {
        List<ClsMenuCommentModel> _vw = new List<ClsMenuCommentModel>();

        // Add mode starts with ordering 0, and edit mode overwrites it with the stored value.
        txtGroupOrder.Text = "0";

        if (page == "edit")
        {
            _vw = commentService.getMenuComment(db, conn, id);
            txtGroupOrder.Text = _vw[0].MenuCommentOrdering.ToString();
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        ClsMenuCommentModel _mc = new ClsMenuCommentModel();
        List<ClsMenuCommentModel> _vw = new List<ClsMenuCommentModel>();

        string _page = "";
        if (Request.QueryString.Get("page") != null)
        {
            _page = Request.QueryString.Get("page");
        }

        string _id = "";
        string _nameDefault = "";
        string _name1 = "";
        string _name2 = "";
        string _name3 = "";
        string _groupOrder = "";
        // Server local time is stored as the update date.
        DateTime _lastupdate = System.DateTime.Now;
        string _productLevelId = "";

        if (Request.QueryString.Get("productLevelId") != null)
        {
            _productLevelId = Request.QueryString.Get("productLevelId");
        }

        if (Request.QueryString.Get("id") != null)
        {
            _id = Request.QueryString.Get("id");
        }

        _nameDefault = txtNameDefault.Text;
        _name1 = txtName1.Text;
        _name2 = txtName2.Text;
        _name3 = txtName3.Text;
        _groupOrder = txtGroupOrder.Text;

        if (_page == "edit")
        {
            // Only edit mode sets the id; add mode leaves the model's default id.
            _mc.MenuCommentID = Convert.ToInt32(_id);
        }

        // An absent productLevelId leaves "" here, and Convert.ToInt32("") throws a
        // FormatException, so the form needs this parameter to save.
        _mc.ProductLevelID = Convert.ToInt32(_productLevelId);
        _mc.MenuCommentName_0 = _nameDefault;
        _mc.MenuCommentName_1 = _name1;
        _mc.MenuCommentName_2 = _name2;
        _mc.MenuCommentName_3 = _name3;
        // A non-numeric ordering such as "abc" throws here, before anything is saved.
        _mc.MenuCommentOrdering = Convert.ToInt32(_groupOrder);
        _mc.UpdateDate = _lastupdate;
        _vw.Add(_mc);

        // Edit mode updates the row of its id; any other mode adds a new row. Both go back to the list.
        if (_page == "edit")
        {
            commentService.updateMenuComment(db, conn, _vw);
        }
        else
        {
            commentService.addMenuComment(db, conn, _vw);
        }
        // The same productLevelId is passed back, so the list reopens on the level being edited.
        Response.Redirect("listMenuComment.aspx?productLevelId=" + _productLevelId);
    }

    protected void callLanguageXml()
    {
        string tmpXmlFile = "Language05.xml";
        string tmpXmlPath = Request.PhysicalApplicationPath;
        int _langID = Convert.ToInt32(Session["LangID"]);

        tmpXmlPath += @"\Resources\";
        tmpXmlPath += tmpXmlFile;
        // The returned entries are used by position, so their order must match the assignments
        // below; fewer than nine entries makes an index throw.
        List<Language_Data> _lg = pRoMiSeLanguage.pRoMiSeLanguage.ListLangInfo(40010, -1, -1, _langID, tmpXmlPath);

        btnSubmit.Text = _lg[0].Lang;
        btnCancel.Value = _lg[1].Lang;
        Label1.Text = _lg[2].Lang;
        Label2.Text = _lg[3].Lang;
        Label3.Text = _lg[4].Lang;
        Label4.Text = _lg[5].Lang;
        Label5.Text = _lg[6].Lang;
        Label6.Text = _lg[7].Lang;
        // Entry 8 is stored rather than shown, because the back link is built later in Page_Load.
        this.txtPrevPage = _lg[8].Lang;
    }
}
