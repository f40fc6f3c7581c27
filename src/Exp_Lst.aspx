<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Exp_Lst" %>
<html>
<head><title>实验列表</title></head>
<body>
	<form id="Form1" method="post" runat="server">
		<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False">
			<Columns>
				<asp:BoundColumn DataField="ID" HeaderText="编号"></asp:BoundColumn>
				<asp:BoundColumn DataField="ExpName" HeaderText="实验名称"></asp:BoundColumn>
				<asp:BoundColumn DataField="Comments" HeaderText="说明"></asp:BoundColumn>
				<asp:BoundColumn DataField="Picture" HeaderText="图片"></asp:BoundColumn>
				<asp:BoundColumn DataField="CreateTime" HeaderText="添加时间"></asp:BoundColumn>
				<asp:HyperLinkColumn Text="编辑" DataNavigateUrlField="ID" DataNavigateUrlFormatString="Exp_Mgr.aspx?Action=Update&amp;ID={0}"></asp:HyperLinkColumn>
				<asp:HyperLinkColumn Text="删除" DataNavigateUrlField="ID" DataNavigateUrlFormatString="Exp_Del.aspx?ID={0}"></asp:HyperLinkColumn>
			</Columns>
		</asp:DataGrid>
	</form>
</body>
</html>
