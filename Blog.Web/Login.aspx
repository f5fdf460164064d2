<%@ Page Language="C#" %>
<script runat="server">
    void Login(object sender, EventArgs e)
    {
        msg.Text = Blog.BLL.adminbll.AdminLogin(uname.Text, upwd.Text) ? "登录成功" : "登录失败";
    }
</script>
<html>
<head><title>Login</title></head>
<body>
<form runat="server">
    账号 <asp:TextBox ID="uname" runat="server" />
    密码 <asp:TextBox ID="upwd" TextMode="Password" runat="server" />
    <asp:Button ID="login" Text="登录" OnClick="Login" runat="server" />
    <asp:Label ID="msg" runat="server" />
</form>
</body>
</html>
