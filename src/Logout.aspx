<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Logout" %>
