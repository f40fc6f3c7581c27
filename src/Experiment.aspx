<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Experiment" %>
<html>
<head><title><%=PageTitle%></title></head>
<body>
	<form id="Form1" method="post" runat="server">
		<asp:Image id="Image1" runat="server" AlternateText="实验"></asp:Image>
		<h3><%=PageTitle%></h3>
		<object type="application/x-shockwave-flash" data="<%=SwfPath%>" width="800" height="600">
			<param name="movie" value="<%=SwfPath%>">
		</object>
		<br>
		<asp:Button id="Button1" runat="server" Text="关闭"></asp:Button>
	</form>
</body>
</html>
