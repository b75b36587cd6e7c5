/*
 * Moves the products whose IDs arrive in the id query value to the node picked in DdlNode, after
 * the IP, login and permission checks. It then alerts and returns to ProductManage for the NodeID
 * it was opened with.
 */
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Components;
using System;

/// <summary>
/// 批量移动商品:把商品列表页勾选的商品(查询串 id)移到所选栏目
/// </summary>
public partial class manage_UserShopManage_ProductMove : CustomerPageAction
{
    B_UserProduct bll = new B_UserProduct();
    protected int NodeID;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Each failing check ends the response, so later checks and the binding below do not run.
        function.AccessRulo();
        B_Admin badmin = new B_Admin();
        badmin.CheckMulitLogin();
        NodeID = DataConverter.CLng(Request.QueryString["NodeID"]);
        if (!badmin.ChkPermissions("StoreStyleAdd"))
        {
            function.WriteErrMsg("没有权限进行此项操作");
        }
        if (!Page.IsPostBack)
        {
            // Bound only on first load, so a postback keeps the node the user selected.
            DdlNode.DataSource = new B_Node().GetNodeList();
            DdlNode.DataBind();
        }
    }

    protected void btnMove_Click(object sender, EventArgs e)
    {
        if (bll.MoveProduct(Request.QueryString["id"], DataConverter.CLng(DdlNode.SelectedValue)))
        {
            Response.Write("<script language=javascript>alert('批量移动成功!');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('批量移动失败!请选择您要移动的数据');location.href='ProductManage.aspx?NodeID=" + NodeID + "';</script>");
        }
    }
}
