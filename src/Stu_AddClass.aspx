<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Stu_AddClass" %>
