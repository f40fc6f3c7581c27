<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Exp_Lst_Mine" %>
<html>
<head><title>我的实验</title></head>
<body>
	<form id="Form1" method="post" runat="server">
		<h3><asp:Label id="LblTitle" runat="server">我的实验</asp:Label></h3>
		<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False">
			<Columns>
				<asp:BoundColumn DataField="ExpName" HeaderText="实验名称"></asp:BoundColumn>
				<asp:BoundColumn DataField="ExpAim" HeaderText="实验目的"></asp:BoundColumn>
				<asp:BoundColumn DataField="Comments" HeaderText="说明"></asp:BoundColumn>
				<asp:HyperLinkColumn Text="做实验" DataNavigateUrlField="ExpName" DataNavigateUrlFormatString="Experiment.aspx?ExpName={0}" Target="_blank"></asp:HyperLinkColumn>
				<asp:HyperLinkColumn Text="实验说明" DataNavigateUrlField="ExpName" DataNavigateUrlFormatString="Exp_Des.aspx?ExpName={0}"></asp:HyperLinkColumn>
			</Columns>
		</asp:DataGrid>
	</form>
</body>
</html>
