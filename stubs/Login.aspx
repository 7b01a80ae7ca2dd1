<%-- Stand-in for the portal's sign-in: puts the user's number, name and the menu id into the session,
     then opens the list page. It checks no password; the list's menu permission check still applies. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(Request["UserSysNo"]))
        {
            Session["default_UserSysNo"] = Request["UserSysNo"];
            Session["default_UserName"] = Request["UserName"];
            Response.Redirect("/src/Default.aspx?MenuID=" + Server.UrlEncode(Request["MenuID"]));
        }
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>登入</title></head>
<body>
    <form method="post">
        使用者編號 <input name="UserSysNo" value="1" />
        使用者名稱 <input name="UserName" value="admin" />
        選單代碼 <input name="MenuID" value="PlanRPT" />
        <input type="submit" value="登入" />
    </form>
</body>
</html>
