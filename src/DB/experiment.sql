-- 实验网站的数据库结构（SQLite），start.sh 在 DB/experiment.mdb 不存在时据此生成它
create table Administrator(ID integer primary key autoincrement, UID text, PWD text);
create table Student(ID integer primary key autoincrement, StuID text, StuName text, StuPwd text, StuSex text, StuGrade text, StuClass text, STime datetime default (datetime('now','localtime')));
create table Experiment(ID integer primary key autoincrement, ExpName text, ExpAim text, Author text, Comments text, Description text, ExpPath text, Picture text, CreateTime datetime default (datetime('now','localtime')));
create table Grade(ID integer primary key autoincrement, Grade text);
create table Class(ID integer primary key autoincrement, Grade text, Class text);
create table SelExperiment(ID integer primary key autoincrement, Grade text, Class text, ExpName text);
create table StuMark(ID integer primary key autoincrement, StuID text, ExpName text, StuMark text);
-- 初始管理员，只有已登录的管理员才能添加别的管理员
insert into Administrator(UID, PWD) values ('admin', 'admin');
