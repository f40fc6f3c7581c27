<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Scr_Dsp" %>
<html>
<head><title>成绩查询</title></head>
<body>
	<form id="Form1" method="post" runat="server">
		年级：<asp:DropDownList id="DropDownList_Grade" runat="server" AutoPostBack="True"></asp:DropDownList>
		班级：<asp:DropDownList id="DropDownList_Class" runat="server" AutoPostBack="True"></asp:DropDownList>
		实验：<asp:DropDownList id="DropDownList_Exp" runat="server"></asp:DropDownList>
		<asp:Button id="Button1" runat="server" Text="查看成绩"></asp:Button>
		<asp:DataGrid id="DataGrid1" runat="server"></asp:DataGrid>
		<asp:Label id="LblExpEnum" runat="server"></asp:Label>
	</form>
</body>
</html>
