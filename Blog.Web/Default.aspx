<%@ Page Language="C#" %>
<% Blog.BLL.review r = new Blog.BLL.review(); %>
<html>
<head><title>Blog</title></head>
<body>
<h3>分类</h3><table><%= r.Rhtmlfl %></table>
<h3>标签</h3><table><%= r.Rhtmlbq %></table>
<h3>留言</h3><table><%= r.Rhtmlly %></table>
<h3>链接</h3><table><%= r.Rhtmllj %></table>
</body>
</html>
