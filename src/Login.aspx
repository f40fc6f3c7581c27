<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Login" %>
<html>
<head><title>登录</title></head>
<body>
	<form id="myForm" method="post" runat="server">
		<table>
			<tr><td>帐号：</td><td><asp:TextBox id="Account" runat="server"></asp:TextBox>
				<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="Account" ErrorMessage="请输入帐号"></asp:RequiredFieldValidator></td></tr>
			<tr><td>密码：</td><td><asp:TextBox id="Password" runat="server" TextMode="Password"></asp:TextBox>
				<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="Password" ErrorMessage="请输入密码"></asp:RequiredFieldValidator></td></tr>
			<tr><td>验证码：</td><td><asp:TextBox id="CodetoConfirm" runat="server" ReadOnly="True"></asp:TextBox></td></tr>
			<tr><td>输入验证码：</td><td><asp:TextBox id="Text1" runat="server"></asp:TextBox>
				<asp:RequiredFieldValidator id="RequiredFieldValidator3" runat="server" ControlToValidate="Text1" ErrorMessage="请输入验证码"></asp:RequiredFieldValidator>
				<asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="Text1" ControlToCompare="CodetoConfirm" ErrorMessage="验证码不正确"></asp:CompareValidator></td></tr>
			<tr><td>身份：</td><td><asp:RadioButtonList id="RadioButtonList1" runat="server" RepeatDirection="Horizontal">
				<asp:ListItem Selected="True">学生</asp:ListItem>
				<asp:ListItem>管理员</asp:ListItem>
			</asp:RadioButtonList></td></tr>
			<tr><td></td><td><input id="Image1" type="image" alt="登录" runat="server">
				<asp:Label id="Label1" runat="server" ForeColor="Red"></asp:Label></td></tr>
		</table>
		<a href="Register.aspx">注册</a>
	</form>
</body>
</html>
