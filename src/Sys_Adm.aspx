<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Sys_Adm" %>
<html>
<head><title>系统设置</title></head>
<body>
	<form id="Form1" method="post" runat="server">
		当前管理员：<asp:Label id="Label1" runat="server"></asp:Label>
		<h4>修改密码</h4>
		<table>
			<tr><td>旧密码：</td><td><asp:TextBox id="TxtOldPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
			<tr><td>新密码：</td><td><asp:TextBox id="TxtNewPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
			<tr><td>确认新密码：</td><td><asp:TextBox id="TxtCPwd" runat="server" TextMode="Password"></asp:TextBox>
				<asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="TxtCPwd" ControlToCompare="TxtNewPwd" ErrorMessage="两次输入的密码不一致"></asp:CompareValidator></td></tr>
			<tr><td></td><td><asp:ImageButton id="ImageButton3" runat="server" AlternateText="修改密码"></asp:ImageButton>
				<asp:Label id="Label2" runat="server" ForeColor="Red"></asp:Label></td></tr>
		</table>
		<h4>添加管理员</h4>
		<table>
			<tr><td>帐号：</td><td><asp:TextBox id="TxtAddUid" runat="server"></asp:TextBox></td></tr>
			<tr><td>密码：</td><td><asp:TextBox id="TxtAddPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
			<tr><td>确认密码：</td><td><asp:TextBox id="TxtAddCPwd" runat="server" TextMode="Password"></asp:TextBox>
				<asp:CompareValidator id="CompareValidator2" runat="server" ControlToValidate="TxtAddCPwd" ControlToCompare="TxtAddPwd" ErrorMessage="两次输入的密码不一致"></asp:CompareValidator></td></tr>
			<tr><td></td><td><asp:ImageButton id="Imagebutton4" runat="server" AlternateText="添加管理员"></asp:ImageButton>
				<asp:Label id="Label3" runat="server" ForeColor="Red"></asp:Label></td></tr>
		</table>
	</form>
</body>
</html>
