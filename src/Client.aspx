<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Client" %>
<html>
<head>
	<title>学生主页</title>
	<script type="text/javascript">
	function BoxInnerAdd2(name,link,target)
	{
		document.getElementById("ExpBox").innerHTML+="<a href=\""+link+"\" target=\""+target+"\">"+name+"</a><br>";
	}
	</script>
</head>
<body>
	<table width="100%">
		<tr>
			<td valign="top" width="160">
				<b>我的实验</b>
				<div id="ExpBox"></div>
				<script type="text/javascript"><%=ResponseStr%></script>
				<hr>
				<a href="Exp_Lst_Mine.aspx" target="main">实验列表</a><br>
				<a href="Scr_Dsp.aspx?StuID=<%=StuID%>" target="main">我的成绩</a><br>
				<a href="Stu_Inf.aspx" target="main">个人信息</a><br>
				<a href="Logout.aspx" target="main">退出</a>
			</td>
			<td><iframe name="main" width="100%" height="600" frameborder="0"></iframe></td>
		</tr>
	</table>
</body>
</html>
