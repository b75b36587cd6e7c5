<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ProductManage.aspx.cs" Inherits="manage_UserShopManage_ProductManage" %>
<%@ Register TagPrefix="ev" Namespace="Controls" Assembly="EvreTix" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品管理</title></head>
<body>
<form id="form1" runat="server">
<p>商品管理<asp:Literal ID="LitAddLinks" runat="server" /></p>
<p>
<asp:DropDownList ID="quicksouch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="quicksouch_SelectedIndexChanged">
<asp:ListItem Value="0">本栏目商品</asp:ListItem>
<asp:ListItem Value="1">全部商品</asp:ListItem>
<asp:ListItem Value="2">销售中的商品</asp:ListItem>
<asp:ListItem Value="3">未销售的商品</asp:ListItem>
<asp:ListItem Value="4">普通销售商品</asp:ListItem>
<asp:ListItem Value="5">团购和竞拍商品</asp:ListItem>
<asp:ListItem Value="6">已售出的商品</asp:ListItem>
<asp:ListItem Value="7">新品</asp:ListItem>
<asp:ListItem Value="8">精品</asp:ListItem>
<asp:ListItem Value="9">预售商品</asp:ListItem>
<asp:ListItem Value="10">库存报警商品</asp:ListItem>
<asp:ListItem Value="11">本栏目及子栏目商品</asp:ListItem>
<asp:ListItem Value="12">缺货商品</asp:ListItem>
<asp:ListItem Value="13">批发商品</asp:ListItem>
</asp:DropDownList>
<asp:DropDownList ID="souchtable" runat="server">
<asp:ListItem Value="0">请选择</asp:ListItem>
<asp:ListItem Value="1">商品名称</asp:ListItem>
<asp:ListItem Value="2">商品简介</asp:ListItem>
<asp:ListItem Value="3">品牌</asp:ListItem>
</asp:DropDownList>
<asp:TextBox ID="souchkey" runat="server" />
<asp:Button ID="souchok" runat="server" Text="搜索" OnClick="souchok_Click" />
</p>
<ev:ExGridView ID="Egv" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="没有商品" OnPageIndexChanging="Egv_PageIndexChanging" OnRowDataBound="Egv_RowDataBound" OnRowCommand="Egv_RowCommand">
<Columns>
<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" name="Item" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="图片"><ItemTemplate><%# getproimg(Eval("Thumbnails").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:BoundField HeaderText="商品名称" DataField="ProductName" />
<asp:TemplateField HeaderText="店铺"><ItemTemplate><%# GetUserStore(Eval("UserID").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="商城"><ItemTemplate><%# GetShopNameByInputer(GetUsername(Eval("UserID").ToString())) %> <%# GetShopIDByInputer(GetUsername(Eval("UserID").ToString())) %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="会员"><ItemTemplate><%# GetUsername(Eval("UserID").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="市场价"><ItemTemplate><%# formatcs(Eval("MarketPrice").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="类型"><ItemTemplate><%# formatnewstype(Eval("ProductType").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="属性"><ItemTemplate><%# forisbest(Eval("IsBest").ToString()) %><%# forishot(Eval("IsHot").ToString()) %><%# forisnew(Eval("IsNew").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="销售"><ItemTemplate><%# formattype(Eval("Sales").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="库存"><ItemTemplate><%# Stockshow(Eval("ID").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="操作"><ItemTemplate><a href='ProductManage.aspx?menu=delete&amp;NodeID=<%# NodeID %>&amp;id=<%# Eval("ID") %>' onclick="return confirm('确定要删除此商品吗?');">删除</a></ItemTemplate></asp:TemplateField>
</Columns>
</ev:ExGridView>
<p>
<asp:Button ID="Button1" runat="server" Text="批量开始销售" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="批量设为热卖" OnClick="Button2_Click" />
<asp:Button ID="Button6" runat="server" Text="批量设为精品" OnClick="Button6_Click" />
<asp:Button ID="Button5" runat="server" Text="批量设为新品" OnClick="Button5_Click" />
<asp:Button ID="Button3" runat="server" Text="批量删除" OnClick="Button3_Click" OnClientClick="return confirm('确定要删除选中的商品吗?');" />
<asp:Button ID="Button4" runat="server" Text="批量停止销售" OnClick="Button4_Click" />
<asp:Button ID="Button7" runat="server" Text="批量取消热卖" OnClick="Button7_Click" />
<asp:Button ID="Button8" runat="server" Text="批量取消精品" OnClick="Button8_Click" />
<asp:Button ID="Button9" runat="server" Text="批量取消新品" OnClick="Button9_Click" />
<asp:Button ID="Button11" runat="server" Text="批量审核" OnClick="Button11_Click" />
<asp:Button ID="Button12" runat="server" Text="批量取消审核" OnClick="Button12_Click" />
<asp:Button ID="btnMove" runat="server" Text="批量移动" OnClick="btnMove_Click" />
</p>
</form>
</body>
</html>
