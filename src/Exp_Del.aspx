<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Exp_Del" %>
