<%@ Page language="c#" %>
<html>
<head><title>网上实验</title></head>
<body>
	<h3>网上实验</h3>
	<a href="Login.aspx">登录</a> | <a href="Register.aspx">注册</a>
</body>
</html>
