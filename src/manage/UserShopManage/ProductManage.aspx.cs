/*
 * Code-behind for an admin page that lists the user-shop products under one node, filters them,
 * and applies bulk changes to the rows ticked in the grid. Page_Load runs on every request before
 * the button handlers: it checks access and the "StoreStyleAdd" permission and reads NodeID from
 * the query string into a field. On the first request only, it also handles a single delete,
 * builds the "add" links, and binds the grid. DataBind picks one DataTable from B_UserProduct by
 * search key or quick filter, and paging, search and filter changes all rebind through it. The
 * format helpers turn raw column values into short HTML fragments, and each bulk button sends the
 * posted "Item" list to setproduct with its own action code, then reloads the page through a
 * script alert.
 */
using Controls;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Components;
using EvreTix.Model;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.Profile;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class manage_UserShopManage_ProductManage : CustomerPageAction
{
    /// <summary>
    /// Business-layer objects are created per page instance, so each request gets fresh ones.
    /// </summary>
    B_User buser = new B_User();
    B_UserProduct bll = new B_UserProduct();
    B_Node bNode = new B_Node();
    B_Model bmode = new B_Model();
    B_UserStoreTable ustbll = new B_UserStoreTable();
    B_Content bcontent = new B_Content();
    /// <summary>
    /// Set from the query string on every request in Page_Load, which runs before click handlers,
    /// so the handlers always see the current node for filters and reload links.
    /// </summary>
    protected int NodeID;
    protected string flag;

    protected void Page_Load(object sender, EventArgs e)
    {
        Egv.txtFunc = txtPageFunc;
        function.AccessRulo();
        B_Admin badmin = new B_Admin();
        badmin.CheckMulitLogin();
        NodeID = DataConverter.CLng(Request.QueryString["NodeID"]);
        // NodeID is kept in ViewState as a string.
        ViewState["NodeID"] = NodeID.ToString();
        ViewState["flag"] = flag;
        // The permission check runs on postbacks as well as the first load.
        if (!badmin.ChkPermissions("StoreStyleAdd"))
        {
            function.WriteErrMsg("没有权限进行此项操作");
        }

        // Deleting and link building happen only on a plain GET. Postbacks rely on the handlers
        // below to rebind.
        if (!Page.IsPostBack)
        {
            // A null ContentModel leaves modelIds null, so no add links are built and LitAddLinks
            // becomes empty.
            M_Node node = bNode.GetNodeXML(NodeID);
            string[] modelIds = null;
            if (node.ContentModel != null)
            {
                modelIds = node.ContentModel.Split(',');
            }
            string addLinks = "";
            string menu = Request.QueryString["menu"];
            if (menu != null)
            {
                if (menu == "delete")
                {
                    int id = DataConverter.CLng(Request.QueryString["id"]);
                    // The product is looked up first and passed to DeleteByID together with its
                    // ID.
                    bool success = bll.DeleteByID(id, bll.GetproductByid(id));
                    string message = "";
                    if (success)
                    {
                        message = "操作成功!";
                    }
                    else
                    {
                        message = "操作失败!";
                    }
                    // Response.Write does not end the request, so the add links and the grid below
                    // are still built before the script reloads the list for the same node.
                    Response.Write("<script language='javascript'>alert('" + message + "');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
                }
            }
            // ContentModel is a comma-separated list of model IDs, and each one becomes an "add"
            // link. For example, "3,7" yields two links with ModelID=3 and ModelID=7. The built
            // string is shown in LitAddLinks.
            if (modelIds != null)
            {
                for (int i = 0; i < modelIds.Length; i++)
                {
                    // Each model ID costs one GetModelById lookup to get the name shown after
                    // "添加".
                    addLinks = addLinks + "&nbsp;|&nbsp;<a href=\"ProductAdd.aspx?ModelID=" + modelIds[i] + "&NodeID=" + NodeID + "\">添加" + bmode.GetModelById(DataConverter.CLng(modelIds[i])).ItemName + "</a>";
                }
            }
            LitAddLinks.Text = addLinks;
            DataBind("");
        }
    }

    /// <summary>
    /// Calls written as DataBind() with no argument resolve to this overload through the optional
    /// parameter, so they take the quick filter branch. The first GetProductAll result is replaced
    /// in every branch.
    /// </summary>
    public void DataBind(string key = "")
    {
        DataTable dt = bll.GetProductAll();
        if (!string.IsNullOrEmpty(key))
        {
            // A non-empty key ignores the quick filter, and souchtable's value is converted to
            // int, so a non-numeric value throws FormatException.
            dt = bll.ProductSearch(Convert.ToInt32(souchtable.SelectedValue), key, NodeID);
        }
        else
        {
            switch (Convert.ToInt32(quicksouch.SelectedValue))
            {
                // Case 1 is the only branch that does not pass NodeID. Any value outside 1 to 13
                // falls to GetUserProductAll for the node.
                case 1:
                    dt = bll.GetProductAll();
                    break;
                case 2:
                    dt = bll.ProductSalesare(1, NodeID);
                    break;
                case 3:
                    dt = bll.ProductNotsale(NodeID);
                    break;
                case 4:
                    dt = bll.Normalsales(NodeID);
                    break;
                case 5:
                    dt = bll.Special(NodeID);
                    break;
                case 6:
                    dt = bll.ProductSold(0, NodeID);
                    break;
                case 7:
                    dt = bll.ProductNew(0, NodeID);
                    break;
                case 8:
                    dt = bll.ProductFine(0, NodeID);
                    break;
                case 9:
                    dt = bll.ProductPreset(NodeID);
                    break;
                case 10:
                    dt = bll.ProductAlarm(NodeID);
                    break;
                case 11:
                    dt = bll.ProductCategory(NodeID);
                    break;
                case 12:
                    dt = bll.Productsoldout(0, NodeID);
                    break;
                case 13:
                    dt = bll.ProductWholesale(NodeID);
                    break;
                default:
                    dt = bll.GetUserProductAll(NodeID);
                    break;
            }
        }
        // The grid keeps no data of its own between requests, so every paging or filter change has
        // to set DataSource again.
        Egv.DataSource = dt;
        Egv.DataBind();
    }
    /// <summary>
    /// Page size from the pager box. For example, "20" sets 20, while "abc", "0" or "-5" keep the
    /// current PageSize.
    /// </summary>
    protected void txtPageFunc(string size)
    {
        int pagesize = 0;
        if (!int.TryParse(size, out pagesize))
        {
            pagesize = Egv.PageSize;
        }
        else if (pagesize < 1)
        {
            pagesize = Egv.PageSize;
        }
        Egv.PageSize = pagesize;
        // Going back to the first page keeps the index inside the new page count.
        Egv.PageIndex = 0;
        // The rebind has no key, so after a search the list comes from the quick filter choice.
        DataBind();
    }

    /// <summary>
    /// Only the index is stored, then the data is fetched again, with no search key.
    /// </summary>
    protected void Egv_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        Egv.PageIndex = e.NewPageIndex;
        DataBind();
    }

    protected void Egv_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }

    protected void Egv_RowCommand(object sender, GridViewCommandEventArgs e)
    {
    }
    /// <summary>
    /// 是否上架
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string formattype(string type)
    {
        // 1 gives a blue tick and 0 a red cross. Any other number returns an empty string.
        int i;
        string t = "";
        i = DataConverter.CLng(type);
        if (i == 1)
        {
            t = "<font color=blue>√</font>";
        }
        else if (i == 0)
        {
            t = "<font color=red>×</font>";
        }
        return t;
    }
    /// <summary>
    /// 得到用户名
    /// </summary>
    /// <param name="userid"></param>
    /// <returns></returns>
    protected string GetUsername(string userid)
    {
        // int.Parse throws FormatException when userid is not an integer string.
        M_UserInfo model = buser.GetUserByUserID(int.Parse(userid));
        return model.UserName;
    }
    /// <summary>
    /// 通过用户ID去得到商店名
    /// </summary>
    /// <param name="userid"></param>
    /// <returns></returns>
    protected string GetUserStore(string userid)
    {
        // Same parsing rule as GetUsername: a non-integer userid throws before the lookup.
        M_UserStoreTable model = ustbll.GetStoreTableByUserID(int.Parse(userid));
        return model.StoreName;
    }
    /// <summary>
    /// 通过发布人得到商城名字
    /// </summary>
    /// <param name="inputer"></param>
    /// <returns></returns>
    protected string GetShopNameByInputer(string inputer)
    {
        M_CommonData storeContent;
        SafeSC.CheckDataEx(inputer);
        // Single quotes are doubled before the value is placed inside the quoted WHERE text.
        string safeInputer = inputer == null ? inputer : inputer.Replace("'", "''");
        // In the LIKE pattern, each [_] matches a literal underscore rather than any one
        // character.
        storeContent = bcontent.SelReturnModel("where Inputer='" + safeInputer + "' And  tablename like '%ZL[_]Store[_]%'");
        // When no content model comes back, an empty string is returned instead of a title.
        if (storeContent != null)
        {
            return storeContent.Title;
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// 通过发布人得到商城的ID
    /// </summary>
    /// <param name="inputer"></param>
    /// <returns></returns>
    protected string GetShopIDByInputer(string inputer)
    {
        // The inputer string is passed through as is, and the result comes straight from
        // GetGeneralID.
        return bcontent.GetGeneralID(inputer);
    }
    public string Stockshow(string id)
    {
        // One product lookup runs for each call, so a page of N rows costs N lookups.
        int i;
        string t = "";
        i = DataConverter.CLng(id);
        M_UserProduct model = bll.GetproductByid(i);
        // Equality already warns. For example, Stock 5 with StockDown 5 shows "5 [警]" in red,
        // while Stock 6 shows plain "6".
        if (model.Stock <= model.StockDown)
        {
            t = "<font color=red>" + model.Stock.ToString() + " [警]</font>";
        }
        else
        {
            t = model.Stock.ToString();
        }
        return t;
    }
    /// <summary>
    /// 是否团购
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string formatnewstype(string type)
    {
        // "1" is group buy, "2" is auction, and any other value, null included, reads as normal
        // sale.
        string t = "";
        // The switch compares the raw string, so " 1" or "01" falls to the default "销售" label.
        switch (type)
        {
            case "1":
                t = "<font color=blue>团购</font>";
                break;
            case "2":
                t = "<font color=red>竞拍</font>";
                break;
            default:
                t = "销售";
                break;
        }
        return t;
    }
    /// <summary>
    /// 格式化市场价
    /// </summary>
    /// <param name="money"></param>
    /// <returns></returns>
    public string formatcs(string money)
    {
        string MarketPrice;
        // Math.Round defaults to round-half-to-even, and the "0.00" format always writes two
        // decimals, so 7.5 becomes "7.50".
        double value = DataConverter.CDouble(money);
        MarketPrice = Math.Round(value, 2).ToString("0.00");
        // The check only looks for a dot, so ".00" is added when the formatted text has no "." in
        // it.
        if (MarketPrice.IndexOf(".") == -1)
        {
            MarketPrice += ".00";
        }
        return MarketPrice;
    }
    /// <summary>
    /// 是否推送新商品
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string forisnew(string type)
    {
        // 1 shows the green "新" mark and 0 shows two non-breaking spaces to keep the column width.
        // Other numbers return an empty string.
        int i;
        string t = "";
        i = DataConverter.CLng(type);
        if (i == 1)
        {
            t = "<font color=green>新</font>";
        }
        else if (i == 0)
        {
            t = "&nbsp;&nbsp;";
        }
        return t;
    }
    /// <summary>
    /// 是否性热销
    /// </summary>
    /// <param name="type"></param>
    public string forishot(string type)
    {
        // Same pattern as forisnew, with a red "热" for 1.
        int i;
        string t = "";
        i = DataConverter.CLng(type);
        if (i == 1)
        {
            t = "<font color=red>热</font>";
        }
        else if (i == 0)
        {
            t = "&nbsp;&nbsp;";
        }
        return t;
    }
    /// <summary>
    /// 推荐商品
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string forisbest(string type)
    {
        // Same pattern again, with a blue "精" for 1.
        int i;
        string t = "";
        i = DataConverter.CLng(type);
        if (i == 1)
        {
            t = "<font color=blue>精</font>";
        }
        else if (i == 0)
        {
            t = "&nbsp;&nbsp;";
        }
        return t;
    }
    /// <summary>
    /// 获取上传以后的图片的地址
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string getproimg(string type)
    {
        // An empty value, or one without .gif, .jpg or .png, gets the fixed nopic.gif placeholder.
        string myurl = "";
        // The lower-case copy is only for the checks below. The image link keeps the stored case.
        string path = type;
        if (!string.IsNullOrEmpty(type))
        {
            type = type.ToLower();
        }
        if (!string.IsNullOrEmpty(type))
        {
            // These are substring tests, so an extension anywhere in the path counts, for example
            // "a.jpg.bak".
            if (type.IndexOf(".gif") > -1 || type.IndexOf(".jpg") > -1 || type.IndexOf(".png") > -1)
            {
                // Every slash is removed from UploadDir and one is added at the end. For example,
                // "/UploadFiles/" becomes "UploadFiles/".
                string tempDir = SiteConfig.SiteOption.UploadDir.Replace("/", "") + "/";
                // Absolute URLs and site-rooted paths are used as given, and paths that already begin
                // with the upload directory are put under "../../". Bare file names are put under
                // "../../" and UploadDir. The path is encoded into a quoted attribute.
                if (type.StartsWith("http://", true, System.Globalization.CultureInfo.CurrentCulture) || type.StartsWith("/", true, System.Globalization.CultureInfo.CurrentCulture) || type.StartsWith(tempDir, true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    myurl = "<img src=\"" + (type.StartsWith(tempDir, true, System.Globalization.CultureInfo.CurrentCulture) ? "../../" : "") + HttpUtility.HtmlAttributeEncode(path) + "\" width=60 height=45>";
                }
                else
                {
                    // For example, UploadDir "UploadFiles" and path "a.png" give src
                    // "../../UploadFiles/a.png".
                    myurl = "<img src=\"../../" + SiteConfig.SiteOption.UploadDir + "/" + HttpUtility.HtmlAttributeEncode(path) + "\" width=60 height=45>";
                }
            }
            else
            {
                myurl = "<img src=../../UploadFiles/nopic.gif width=60 height=45>";
            }
        }
        else
        {
            myurl = "<img src=../../UploadFiles/nopic.gif width=60 height=45>";
        }
        return myurl;
    }

    protected void souchok_Click(object sender, EventArgs e)
    {
        // An empty box gives an empty key, and DataBind then uses the quick filter rather than the
        // search.
        string key = souchkey.Text;
        DataBind(key);
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // The browser posts every ticked "Item" box under one name, and Request.Form joins their
        // values with commas. That joined list is what setproduct receives.
        string itemboxarr = Request.Form["Item"];
        // setproduct is only called when something is ticked, and the same failure alert covers
        // both "nothing ticked" and "setproduct returned false". Code 1 goes with the start-sale
        // message.
        if ((!string.IsNullOrEmpty(itemboxarr)) && bll.setproduct(1, itemboxarr))
        {
            Response.Write("<script language=javascript>alert('批量设置为开始销售成功!');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('批量设置为开始销售失败!请选择您要设置的数据');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        string itemboxarr = Request.Form["Item"];
        // Code 2 goes with the set-as-hot message. The flow is the same as Button1_Click.
        if ((!string.IsNullOrEmpty(itemboxarr)) && bll.setproduct(2, itemboxarr))
        {
            Response.Write("<script language=javascript>alert('批量设置为热卖成功!');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('批量设置为热卖失败!请选择您要设置的数据');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }

    }

    protected void Button6_Click(object sender, EventArgs e)
    {
        string itemboxarr = Request.Form["Item"];
        // Code 3 goes with the set-as-fine message.
        if ((!string.IsNullOrEmpty(itemboxarr)) && bll.setproduct(3, itemboxarr))
        {
            Response.Write("<script language=javascript>alert('批量设为精品成功!');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('批量设为精品失败!请选择您要设置的数据');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
    }

    protected void Button5_Click(object sender, EventArgs e)
    {
        string itemboxarr = Request.Form["Item"];
        // Code 4 goes with the set-as-new message.
        if ((!string.IsNullOrEmpty(itemboxarr)) && bll.setproduct(4, itemboxarr))
        {
            Response.Write("<script language=javascript>alert('批量设为新品成功!');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('批量设为新品失败!请选择您要设置的数据');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
    }

    protected void Button3_Click(object sender, EventArgs e)
    {
        string itemboxarr = Request.Form["Item"];
        // Code 5 goes with the bulk-delete message, so this delete goes through setproduct and not
        // DeleteByID.
        if ((!string.IsNullOrEmpty(itemboxarr)) && bll.setproduct(5, itemboxarr))
        {
            Response.Write("<script language=javascript>alert('批量删除成功!');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('批量删除失败!请选择您要删除的数据');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
    }

    protected void Button4_Click(object sender, EventArgs e)
    {
        string itemboxarr = Request.Form["Item"];
        // Code 6 goes with the stop-sale message.
        if ((!string.IsNullOrEmpty(itemboxarr)) && bll.setproduct(6, itemboxarr))
        {
            Response.Write("<script language=javascript>alert('批量停止销售成功!');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('批量停止销售失败!请选择您要设置的数据');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
    }

    protected void Button7_Click(object sender, EventArgs e)
    {
        string itemboxarr = Request.Form["Item"];
        // Code 7 goes with the cancel-hot message.
        if ((!string.IsNullOrEmpty(itemboxarr)) && bll.setproduct(7, itemboxarr))
        {
            Response.Write("<script language=javascript>alert('批量取消热卖成功!');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('批量取消热卖失败!请选择您要设置的数据');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
    }

    protected void Button8_Click(object sender, EventArgs e)
    {
        string itemboxarr = Request.Form["Item"];
        // Code 8 goes with the cancel-fine message.
        if ((!string.IsNullOrEmpty(itemboxarr)) && bll.setproduct(8, itemboxarr))
        {
            Response.Write("<script language=javascript>alert('批量取消精品成功!');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('批量取消精品失败!请选择您要设置的数据');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
    }

    protected void Button9_Click(object sender, EventArgs e)
    {
        string itemboxarr = Request.Form["Item"];
        // Code 9 goes with the cancel-new message.
        if ((!string.IsNullOrEmpty(itemboxarr)) && bll.setproduct(9, itemboxarr))
        {
            Response.Write("<script language=javascript>alert('批量取消新品成功!');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('批量取消新品失败!请选择您要设置的数据');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
    }

    /// <summary>
    /// This redirects to ProductMove.aspx with the selected ID list and NodeID in the query
    /// string, and the target node is chosen there.
    /// </summary>
    protected void btnMove_Click(object sender, EventArgs e)
    {
        string itemboxarr = Request.Form["Item"];
        // When nothing is ticked, the postback ends with no message and no redirect.
        if (!string.IsNullOrEmpty(itemboxarr))
        {
            Response.Redirect("ProductMove.aspx?NodeID=" + NodeID + "&id=" + itemboxarr);
        }
    }

    protected void Button11_Click(object sender, EventArgs e)
    {
        string itemboxarr = Request.Form["Item"];
        // Code 10 goes with the bulk audit message.
        if ((!string.IsNullOrEmpty(itemboxarr)) && bll.setproduct(10, itemboxarr))
        {
            Response.Write("<script language=javascript>alert('批量审核成功!');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('批量审核失败!请选择您要设置的数据');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
    }

    protected void Button12_Click(object sender, EventArgs e)
    {
        string itemboxarr = Request.Form["Item"];
        // Code 11 goes with the cancel-audit message.
        if ((!string.IsNullOrEmpty(itemboxarr)) && bll.setproduct(11, itemboxarr))
        {
            Response.Write("<script language=javascript>alert('批量取消审核成功!');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('批量取消审核失败!请选择您要设置的数据');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
    }

    /// <summary>
    /// PageIndex is not reset here, so a filter change keeps the page number from before.
    /// </summary>
    protected void quicksouch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The rebind carries no key, so any text left in the search box is not applied to this
        // list.
        DataBind();
    }
}
