<%@ Page language="c#" AutoEventWireup="false" Inherits="Experiment.Score" %>
