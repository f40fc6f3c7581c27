<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Exp_Sel" %>
<html>
<head><title>定制实验</title></head>
<body>
	<form id="Form1" method="post" runat="server">
		年级：<asp:DropDownList id="gradeDropDownList" runat="server" AutoPostBack="True"></asp:DropDownList>
		班级：<asp:DropDownList id="classDropDownList" runat="server" AutoPostBack="True"></asp:DropDownList>
		<table>
			<tr>
				<td>所有实验<br><asp:ListBox id="exp_ListBox" runat="server" Rows="10"></asp:ListBox></td>
				<td><asp:Button id="addButton" runat="server" Text="定制 &gt;&gt;"></asp:Button><br>
					<asp:Button id="delButton" runat="server" Text="&lt;&lt; 移除"></asp:Button></td>
				<td>该班级已定制的实验<br><asp:ListBox id="select_ListBox" runat="server" Rows="10"></asp:ListBox></td>
			</tr>
		</table>
		<asp:Label id="Label3" runat="server" ForeColor="Red"></asp:Label>
	</form>
</body>
</html>
