<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ProductMove.aspx.cs" Inherits="manage_UserShopManage_ProductMove" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>批量移动商品</title></head>
<body>
<form id="form1" runat="server">
<p>把选中的商品移动到栏目
<asp:DropDownList ID="DdlNode" runat="server" DataTextField="NodeName" DataValueField="NodeID" />
<asp:Button ID="btnMove" runat="server" Text="移动" OnClick="btnMove_Click" /></p>
</form>
</body>
</html>
