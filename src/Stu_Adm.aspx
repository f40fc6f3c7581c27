<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Stu_Adm" %>
<html>
<head><title>学生管理</title></head>
<body>
	<form id="Form1" method="post" runat="server">
		年级：<asp:DropDownList id="DropDownList_Grade" runat="server" AutoPostBack="True"></asp:DropDownList>
		班级：<asp:DropDownList id="DropDownList_Class" runat="server" AutoPostBack="True"></asp:DropDownList>
		<asp:Label id="Label5" runat="server"></asp:Label>
		<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
			<Columns>
				<asp:TemplateColumn HeaderText="选择">
					<ItemTemplate><asp:CheckBox id="CheckBox1" runat="server"></asp:CheckBox></ItemTemplate>
				</asp:TemplateColumn>
				<asp:TemplateColumn HeaderText="学号">
					<ItemTemplate><asp:Label id="Label1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"StuID") %>'></asp:Label></ItemTemplate>
				</asp:TemplateColumn>
				<asp:BoundColumn DataField="StuName" HeaderText="姓名"></asp:BoundColumn>
				<asp:BoundColumn DataField="StuSex" HeaderText="性别"></asp:BoundColumn>
				<asp:BoundColumn DataField="STime" HeaderText="注册时间"></asp:BoundColumn>
			</Columns>
			<PagerStyle Mode="NumericPages"></PagerStyle>
		</asp:DataGrid>
		<asp:Button id="Button1" runat="server" Text="删除选中的学生"></asp:Button>
	</form>
</body>
</html>
