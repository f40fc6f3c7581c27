<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Stu_Gca" %>
<html>
<head><title>年级班级</title></head>
<body>
	<form id="Form1" method="post" runat="server">
		<h4>添加年级</h4>
		年级名称：<asp:TextBox id="TextBox1" runat="server"></asp:TextBox>
		<asp:ImageButton id="Imagebutton5" runat="server" AlternateText="添加年级"></asp:ImageButton>
		<asp:Label id="Label1" runat="server" ForeColor="Red"></asp:Label>
		<h4>添加班级</h4>
		年级：<asp:DropDownList id="DdlGrade" runat="server"></asp:DropDownList>
		班级名称：<asp:TextBox id="TextBox2" runat="server"></asp:TextBox>
		<asp:ImageButton id="ImageButton3" runat="server" AlternateText="添加班级"></asp:ImageButton>
		<asp:Label id="Label2" runat="server" ForeColor="Red"></asp:Label>
		<h4>删除班级</h4>
		年级：<asp:DropDownList id="DelGrade" runat="server" AutoPostBack="True"></asp:DropDownList>
		班级：<asp:DropDownList id="DelClass" runat="server"></asp:DropDownList>
		<asp:ImageButton id="Imagebutton4" runat="server" AlternateText="删除"></asp:ImageButton>
		<asp:Label id="Label3" runat="server" ForeColor="Red"></asp:Label>
	</form>
</body>
</html>
