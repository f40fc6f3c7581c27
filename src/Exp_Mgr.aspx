<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Exp_Mgr" %>
<html>
<head><title>实验信息</title></head>
<body>
	<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
		<h3><asp:Label id="LblTitle" runat="server">添加实验信息</asp:Label></h3>
		<asp:Label id="LblOldName" runat="server" Visible="False"></asp:Label>
		<table>
			<tr><td>实验名称：</td><td><asp:TextBox id="TxtExpName" runat="server"></asp:TextBox>
				<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="TxtExpName" ErrorMessage="请输入实验名称"></asp:RequiredFieldValidator></td></tr>
			<tr><td>实验目的：</td><td><asp:TextBox id="TxtExpAim" runat="server" Columns="50"></asp:TextBox></td></tr>
			<tr><td>实验说明：</td><td><asp:TextBox id="TxtExpCmt" runat="server" Columns="50"></asp:TextBox></td></tr>
			<tr><td>实验描述：</td><td><asp:TextBox id="TxtExpDes" runat="server" TextMode="MultiLine" Rows="6" Columns="50"></asp:TextBox></td></tr>
			<tr><td>实验文件（.swf）：</td><td><input id="ExpFile" type="file" runat="server">
				<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="ExpFile" ErrorMessage="请选择实验文件"></asp:RequiredFieldValidator>
				<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="ExpFile" ValidationExpression=".*\.[sS][wW][fF]" ErrorMessage="实验文件必须是 .swf 文件"></asp:RegularExpressionValidator></td></tr>
			<tr><td>实验图片（.jpg）：</td><td><input id="ExpImg" type="file" runat="server"></td></tr>
			<tr><td></td><td><asp:ImageButton id="ImageButton1" runat="server" AlternateText="保存"></asp:ImageButton>
				<asp:Label id="Label1" runat="server" ForeColor="Red"></asp:Label>
				<asp:Label id="Label2" runat="server"></asp:Label></td></tr>
		</table>
	</form>
</body>
</html>
