<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Register" %>
<html>
<head><title>学生注册</title></head>
<body>
	<form id="RegForm" method="post" runat="server">
		<table>
			<tr><td>学号：</td><td><asp:TextBox id="TxtUID" runat="server"></asp:TextBox>
				<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="TxtUID" ErrorMessage="请输入学号"></asp:RequiredFieldValidator>
				<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="TxtUID" ValidationExpression="\w+" ErrorMessage="学号只能由字母和数字组成"></asp:RegularExpressionValidator></td></tr>
			<tr><td>姓名：</td><td><asp:TextBox id="TxtName" runat="server"></asp:TextBox>
				<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="TxtName" ErrorMessage="请输入姓名"></asp:RequiredFieldValidator></td></tr>
			<tr><td>密码：</td><td><asp:TextBox id="TxtPwd" runat="server" TextMode="Password"></asp:TextBox>
				<asp:RequiredFieldValidator id="RequiredFieldValidator3" runat="server" ControlToValidate="TxtPwd" ErrorMessage="请输入密码"></asp:RequiredFieldValidator></td></tr>
			<tr><td>确认密码：</td><td><asp:TextBox id="TxtCPwd" runat="server" TextMode="Password"></asp:TextBox>
				<asp:RequiredFieldValidator id="RequiredFieldValidator4" runat="server" ControlToValidate="TxtCPwd" ErrorMessage="请再输入一次密码"></asp:RequiredFieldValidator>
				<asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="TxtCPwd" ControlToCompare="TxtPwd" ErrorMessage="两次输入的密码不一致"></asp:CompareValidator></td></tr>
			<tr><td>性别：</td><td><asp:DropDownList id="DdlSex" runat="server">
				<asp:ListItem>男</asp:ListItem>
				<asp:ListItem>女</asp:ListItem>
			</asp:DropDownList></td></tr>
			<tr><td>年级：</td><td><asp:DropDownList id="DdlGrade" runat="server" AutoPostBack="True"></asp:DropDownList></td></tr>
			<tr><td>班级：</td><td><asp:DropDownList id="DdlClass" runat="server"></asp:DropDownList></td></tr>
			<tr><td>验证码：</td><td><asp:TextBox id="CodetoConfirm" runat="server" ReadOnly="True"></asp:TextBox></td></tr>
			<tr><td>输入验证码：</td><td><asp:TextBox id="Text1" runat="server"></asp:TextBox>
				<asp:RequiredFieldValidator id="Requiredfieldvalidator5" runat="server" ControlToValidate="Text1" ErrorMessage="请输入验证码"></asp:RequiredFieldValidator>
				<asp:CompareValidator id="Comparevalidator2" runat="server" ControlToValidate="Text1" ControlToCompare="CodetoConfirm" ErrorMessage="验证码不正确"></asp:CompareValidator></td></tr>
			<tr><td></td><td><asp:ImageButton id="ImageButton1" runat="server" AlternateText="注册"></asp:ImageButton></td></tr>
		</table>
	</form>
</body>
</html>
