<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Exp_Des" %>
<html>
<head><title>实验说明</title></head>
<body>
	<h3><asp:Label id="LblTitle" runat="server">实验说明</asp:Label></h3>
	<table>
		<tr><td>实验名称：</td><td><asp:Label id="Label1" runat="server"></asp:Label></td></tr>
		<tr><td>实验目的：</td><td><asp:Label id="Label2" runat="server"></asp:Label></td></tr>
		<tr><td>实验说明：</td><td><asp:Label id="Label3" runat="server"></asp:Label></td></tr>
		<tr><td>实验描述：</td><td><asp:Label id="Label4" runat="server"></asp:Label></td></tr>
		<tr><td>实验图片：</td><td><asp:Image id="Image1" runat="server" AlternateText="实验图片"></asp:Image></td></tr>
	</table>
</body>
</html>
