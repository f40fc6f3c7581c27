<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Stu_Inf" %>
<html>
<head><title>个人信息</title></head>
<body>
	<form id="Form1" method="post" runat="server">
		<table>
			<tr><td>学号：</td><td><asp:TextBox id="TxtUID" runat="server" ReadOnly="True"></asp:TextBox>
				<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="TxtUID" ErrorMessage="请输入学号"></asp:RequiredFieldValidator>
				<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="TxtUID" ValidationExpression="\w+" ErrorMessage="学号只能由字母和数字组成"></asp:RegularExpressionValidator></td></tr>
			<tr><td>姓名：</td><td><asp:TextBox id="TxtName" runat="server" ReadOnly="True"></asp:TextBox>
				<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="TxtName" ErrorMessage="请输入姓名"></asp:RequiredFieldValidator></td></tr>
			<tr><td>性别：</td><td><asp:DropDownList id="DdlSex" runat="server"></asp:DropDownList></td></tr>
			<tr><td>年级：</td><td><asp:DropDownList id="DdlGrade" runat="server"></asp:DropDownList></td></tr>
			<tr><td>班级：</td><td><asp:DropDownList id="DdlClass" runat="server"></asp:DropDownList></td></tr>
			<tr><td>旧密码：</td><td><asp:TextBox id="TxtOldPwd" runat="server" TextMode="Password"></asp:TextBox>
				<asp:RequiredFieldValidator id="RequiredFieldValidator6" runat="server" ControlToValidate="TxtOldPwd" ErrorMessage="请输入旧密码"></asp:RequiredFieldValidator></td></tr>
			<tr><td>新密码：</td><td><asp:TextBox id="TxtPwd" runat="server" TextMode="Password"></asp:TextBox>
				<asp:RequiredFieldValidator id="RequiredFieldValidator3" runat="server" ControlToValidate="TxtPwd" ErrorMessage="请输入新密码"></asp:RequiredFieldValidator></td></tr>
			<tr><td>确认新密码：</td><td><asp:TextBox id="TxtCPwd" runat="server" TextMode="Password"></asp:TextBox>
				<asp:RequiredFieldValidator id="RequiredFieldValidator4" runat="server" ControlToValidate="TxtCPwd" ErrorMessage="请再输入一次新密码"></asp:RequiredFieldValidator>
				<asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="TxtCPwd" ControlToCompare="TxtPwd" ErrorMessage="两次输入的密码不一致"></asp:CompareValidator></td></tr>
			<tr><td>验证码：</td><td><asp:TextBox id="CodetoConfirm" runat="server" ReadOnly="True"></asp:TextBox></td></tr>
			<tr><td>输入验证码：</td><td><asp:TextBox id="Text1" runat="server"></asp:TextBox>
				<asp:RequiredFieldValidator id="Requiredfieldvalidator5" runat="server" ControlToValidate="Text1" ErrorMessage="请输入验证码"></asp:RequiredFieldValidator>
				<asp:CompareValidator id="Comparevalidator2" runat="server" ControlToValidate="Text1" ControlToCompare="CodetoConfirm" ErrorMessage="验证码不正确"></asp:CompareValidator></td></tr>
			<tr><td></td><td><asp:ImageButton id="ImageButton1" runat="server" AlternateText="修改密码"></asp:ImageButton>
				<asp:Label id="Label1" runat="server" ForeColor="Red"></asp:Label></td></tr>
		</table>
	</form>
</body>
</html>
