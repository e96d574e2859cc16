<%@ Page Language="C#" Inherits="MenuCommentSetting_addMenuComment" %>
<!DOCTYPE html>
<html>
<body>
    <form id="frmAddMenuComment" runat="server">
        <h3><asp:Label ID="Label1" runat="server" /></h3>
        <p><asp:Label ID="Label2" runat="server" /> <asp:TextBox ID="txtNameDefault" runat="server" /></p>
        <p><asp:Label ID="Label3" runat="server" /> <asp:TextBox ID="txtName1" runat="server" /></p>
        <p><asp:Label ID="Label4" runat="server" /> <asp:TextBox ID="txtName2" runat="server" /></p>
        <p><asp:Label ID="Label5" runat="server" /> <asp:TextBox ID="txtName3" runat="server" /></p>
        <p><asp:Label ID="Label6" runat="server" /> <asp:TextBox ID="txtGroupOrder" runat="server" /></p>
        <p>
            <asp:Button ID="btnSubmit" runat="server" OnClick="btnSubmit_Click" />
            <input id="btnCancel" type="button" runat="server" onclick="history.back();" />
        </p>
        <div id="previousPage" runat="server"></div>
    </form>
</body>
</html>
