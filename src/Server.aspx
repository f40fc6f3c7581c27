<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Server" %>
<html>
<head><title>管理员主页</title></head>
<body>
	<table width="100%">
		<tr>
			<td valign="top" width="160">
				<a href="Exp_Lst.aspx" target="main">实验列表</a><br>
				<a href="Exp_Mgr.aspx?Action=AddNew" target="main">添加实验</a><br>
				<a href="Exp_Sel.aspx" target="main">定制实验</a><br>
				<a href="Stu_Gca.aspx" target="main">年级班级</a><br>
				<a href="Stu_Adm.aspx" target="main">学生管理</a><br>
				<a href="Scr_Dsp.aspx" target="main">成绩查询</a><br>
				<a href="Sys_Adm.aspx" target="main">系统设置</a><br>
				<a href="Logout.aspx" target="main">退出</a>
			</td>
			<td><iframe name="main" width="100%" height="600" frameborder="0"></iframe></td>
		</tr>
	</table>
</body>
</html>
